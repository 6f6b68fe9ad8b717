/*
 * Finds the object named Particle System by name and plays its particles.
 */
using UnityEngine;

public class GradeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void PlayPArticle () {
		GameObject.Find("Particle System").transform.GetComponent<ParticleSystem>().Play();
	}
}
