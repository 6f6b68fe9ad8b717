/*
 * Steers the particles of the attached ParticleSystem toward the first object tagged "Enemy" each
 * frame. Live particles are copied into a reused 1000-slot buffer, get their velocity nudged
 * toward the target, and are written back.
 */
using UnityEngine;

public class HomingSystem : MonoBehaviour {

	// Function Start() called before any Update function
	private void Start ()
	{	
		GetComponent<ParticleSystem>().startSpeed = 5f;
	}

	private ParticleSystem.Particle[] arrayOfParticles = 
		new ParticleSystem.Particle[1000];
	
	void Update(){
		GameObject target =GameObject.FindGameObjectWithTag("Enemy");
		if(target!=null){
			int _length=GetComponent<ParticleSystem>().GetParticles(arrayOfParticles);
			Debug.Log(_length+"###"+target.name);
			for(int i = 0; i < _length; i++)
			{
				Vector3 _direction = 
					(target.transform.position - arrayOfParticles[i].position).normalized;
				// Z is dropped after normalizing, so the push gets weaker when the target sits off
				// the particle's plane.
				_direction=new Vector3(_direction.x,_direction.y,0);
				arrayOfParticles[i].velocity += _direction * Time.deltaTime * 2.0f;
			}      
			GetComponent<ParticleSystem>().SetParticles(arrayOfParticles, _length);
		}
	}
}
