/*
 * A boss enemy that never moves through Move and instead repeats a cycle run by the Teleporter
 * coroutine. It jumps to a random spot away from the center, spawns a wave through SpawnHelpers,
 * blinks from spot to spot for about five seconds, launches chargers through FireWeapon, blinks
 * again, and starts over. The private stop flag links these coroutines: Teleporter sets it and
 * yields until SpawnHelpers or FireWeapon clears it. Flash and Flash2 are per-instance copies of
 * the gun and spawner glow materials, animated by changing their alpha. The teleport particles and
 * sound are scene objects looked up by name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DirigibleScript : EnemyScript {
	//Weapon Firing Point
	GameObject weap1;
	GameObject weap2;
	public GameObject minion;
	public GameObject path1; //drone to left (-3,0)
	public GameObject path2; //drone to up (0,2)
	public GameObject path3; //drone to right (3,0)
	public GameObject path4; //drone down (0,-2)
	public GameObject path5; //corner top left
	public GameObject path6; //corner bottom left
	public GameObject path7; //corner top right
	public GameObject path8; //corner bottom right
	public GameObject pathC1; //larger Drone to left (-3,0)
	public GameObject pathC2; //larger Drone to up (0,2)
	public GameObject pathC3; //larger  Drone to right (3,0)
	public GameObject pathC4; //larger  Drone down (0,-2)
	
	public GameObject smallennemy;
	public GameObject biggerennemy;
	public GameObject Chargerennemy; //Charger
	/// <summary>
	/// True while a spawn or fire phase is running; Teleporter waits on it.
	/// </summary>
	private bool stop;
	Material Flash;
	Material Flash2;
	Renderer SpawnerFlash;
	Renderer GunFlash;
	Transform postitionParticle;
	Transform teleportPatricle;
	Transform disapearParticle;
	GameObject PhazerTeleportSound;
	private float timerSpawn;
	
	/// <summary>
	/// Hides the spawner glow, clears stop, starts Teleporter and makes the gun flash fully
	/// transparent.
	/// </summary>
	public override void StartCorutines()
	{
		SpawnerFlash.enabled = false;
		stop = false;
		StartCoroutine("Teleporter");
		Flash.color = new Color(1,1,1,0);
		GunFlash.sharedMaterial = Flash;
		
	}
	
	protected override void SetVariables ()
	{	
		//Properties from the enemyscript
		lifePoints = (400+LevelManager.Level*50 );
		hitDmg = 5+LevelManager.Level;
		SpawnerFlash = myTransform.Find("spawn_glow").GetComponent<Renderer>();
		
		pointValue = 40;
		WeaponDmg = 5+LevelManager.Level*2;
		weap1 = myTransform.Find("Cannon1").gameObject;
		weap2 = myTransform.Find("Cannon2").gameObject;
		
		startLife = lifePoints;
		textPos = Vector3.up;
		originalMat = myTransform.Find("phazer").GetComponent<Renderer>().sharedMaterial;
		GunFlash = myTransform.Find("Flash").GetComponent<Renderer>();
		// Both flash materials are copies, so alpha changes stay on this enemy.
		Flash = new Material(GunFlash.sharedMaterial);
		Flash2 = new Material(SpawnerFlash.sharedMaterial);
		
		StartCoroutine("Teleporter");

		Colission = true;
		// GameObject.Find searches the whole scene by name, so these particle and sound objects
		// are scene objects, not children of the boss.
		teleportPatricle = GameObject.Find("Particle").transform;
		postitionParticle = GameObject.Find("Position").transform;
		disapearParticle = GameObject.Find("Disapear").transform;
		Speed = 1.0f;
		PhazerTeleportSound = GameObject.Find("PhazerTeleportSound");
		SpawnerFlash.enabled = false;
	}
	public override void AnimateHit(float val)
	{

		Material tempMaterial = HitMaterial();
		if (val != -1f)
		{
			// Same tint curve as other enemies: val 0 gives 5 and val 0.25 gives 0; -1 restores
			// the original material.
			float blendVal = (5 - (val * 20f));
			tempMaterial.SetColor("_Color",new Color(blendVal,blendVal,blendVal,1));
			myTransform.Find("phazer").GetComponent<Renderer>().material = tempMaterial;
		}
		else {

			myTransform.Find("phazer").GetComponent<Renderer>().material = originalMat;
		}
		
	}
	
	IEnumerator SpawnHelpers()
	{
		SpawnerFlash.enabled = false;
		// Setting stop before the first yield means it is already true when Teleporter, which
		// started this coroutine, reaches its wait.
		stop = true;
		float Angle = Mathf.Atan2(myTransform.position.y, (myTransform.position.x+5)) * Mathf.Rad2Deg;
		GameObject pathCopter=pathC1;
		GameObject path = path1;
		// Number is in [0,10), so each quadrant picks one of its two drone paths with even odds.
		float Number = Random.Range(0f,10f);
		// The quadrant of the boss picks the paths: x>0,y>0 uses pathC2 with path2 or path7;
		// x>0,y<=0 uses pathC4 with path6 or path4; x<=0,y>0 uses pathC1 with path3 or path5;
		// otherwise pathC3 with path1 or path8.
		if (myTransform.position.x > 0)
		{
			if (myTransform.position.y > 0)
			{
				pathCopter = pathC2;
				if (Number < 5)
					path = path2;
				else
					if (Number >= 5)
					path = path7;
				// Every branch measures the angle from the point (5,0) instead of the origin,
				// replacing the starting value.
				Angle = Mathf.Atan2(myTransform.position.y, (myTransform.position.x-5)) * Mathf.Rad2Deg;
			}
			else
			{
				pathCopter = pathC4;
				if (Number < 5)
					path = path6;
				else
					if (Number >= 5)
					path = path4;
				Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * Mathf.Rad2Deg;
			}
		}
		else
		{
			if (myTransform.position.y> 0)
			{
				pathCopter = pathC1;
				if (Number < 5)
					path = path3;
				else
					if (Number >= 5)
					path = path5;
				Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * Mathf.Rad2Deg;
			}
			else
			{
				pathCopter = pathC3;
				if (Number < 5)
					path = path1;
				else
					if (Number >= 5)
					path = path8;
				Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x-5) * Mathf.Rad2Deg;

			}
		}
		// Equals Angle - 90 wrapped into 0..360, turning the local up axis along the measured
		// direction.
		if (Angle < 0.0f)
			Angle += 360f;
		
		if (Angle >=90)
			Angle -=90;
		else
			Angle= 270+Angle;
		
		StartCoroutine("ChargeSpawner");
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,Angle), 360.0f);
		yield return new WaitForSeconds(0.3f);

		// Three rounds, each spawning one small enemy sent SetPath2, waiting 0.5 - Level/50 s (0.4
		// at level 5), and spawning one larger enemy sent SetPath. The boss holds still meanwhile,
		// because Teleporter is waiting on stop.
		for (int i =0;i <3;i++)
		{
		GameObject n = GameObject.Instantiate(smallennemy)as GameObject;
		n.transform.position = myTransform.position;
		
		n.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
		n.SendMessage("SetPath2", path);
		yield return new WaitForSeconds(0.5f -LevelManager.Level/50f); //depending on game's lvl
		// The sum of |x| and |y| is the boss's taxicab distance from the origin. Teleports always
		// give more than 3, so this test holds only for spots further out, where a charger with
		// chargerL set is added to the round.
		if (Mathf.Abs(myTransform.position.x)+Mathf.Abs(myTransform.position.y) >= 4f)
			{
				GameObject nov = GameObject.Instantiate(Chargerennemy)as GameObject;
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScript>().chargerL = true;
				nov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				nov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(1f -LevelManager.Level/50f);
			}
		GameObject nn = GameObject.Instantiate(biggerennemy)as GameObject;
		nn.transform.position = myTransform.position;
		nn.SendMessage("SetPath", pathCopter);
		}
		// After the wave stop is cleared so Teleporter resumes. The glow coroutine is stopped, but
		// the renderer stays on until FireWeapon or StartCorutines switches it off.
		yield return new WaitForSeconds(1.1f-LevelManager.Level/100f);
		stop = false;
		yield return new WaitForSeconds(0.00001f);
		StopCoroutine("ChargeSpawner");
		timerSpawn = Time.time;
		
	}
	
	/// <summary>
	/// Cycles the spawner glow alpha through 0.3, 0.4 and 0.5 every 0.05 s until it is stopped by
	/// name.
	/// </summary>
	IEnumerator ChargeSpawner()
	{
		SpawnerFlash.enabled = true;

		Flash2.color = new Color(1,1,1,0.2f);
		SpawnerFlash.sharedMaterial = Flash2;

		while(true)
		{
			Flash2.color = new Color(1,1,1,0.3f);
			
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color(1,1,1,0.4f);
			SpawnerFlash.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color(1,1,1,0.5f);
			
			
			
			SpawnerFlash.sharedMaterial = Flash2;
			
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	IEnumerator Teleporter()
	{
		SpawnerFlash.enabled = false;
		SpawnerFlash.enabled = false;
		yield return new WaitForSeconds(0.0001f);
		float pox=0;
		// Rejection sampling: starting at 0 forces at least one draw, and the test equals |pox| >
		// 1, so x ends in (-6,-1) or (1,6). poy is drawn the same way with |poy| > 2 inside
		// (-3,3).
		while (!(((pox>0 && pox >1)||(pox<0 && pox <-1)))){
			pox =Random.Range(-6f,6f);
		}
		float poy=0;
		while (!(((poy>0 && poy >2)||(poy<0 && poy <-2)))){
			poy =Random.Range(-3f,3f);
		}
		// One hop lasts about 0.6 s: the start effect and sound, 0.4 s, the vanish effect, 0.1 s,
		// the move plus the arrival effect, 0.1 s, then the effects stop and the arrival particle
		// object is placed at the new spot.
		teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
		if (BeginScript.soundOn){
		PhazerTeleportSound.GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(0.4f);
		disapearParticle.transform.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.1f);
		myTransform.position = new Vector3(pox,poy,0);
		postitionParticle.transform.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.1f);
		teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
		postitionParticle.position = new Vector3(pox,poy,0);
		postitionParticle.transform.GetComponent<ParticleSystem>().Stop();
		while(true){
			// When stop is true the body is skipped and the loop only yields two tiny waits, so it
			// just idles.
			if (!stop){
			yield return new WaitForSeconds(0.9f);
			pox=0;
			pox =Random.Range(-6f,6f);
			while (!(((pox>0 && pox >1)||(pox<0 && pox <-1)))){
				pox =Random.Range(-6f,6f);
			}
			poy=0;
			poy =Random.Range(-3f,3f);
			while (!(((poy>0 && poy >2)||(poy<0 && poy <-2)))){
				poy =Random.Range(-3f,3f);
			}

			teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
			if (BeginScript.soundOn){
			PhazerTeleportSound.GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds(0.4f);
			disapearParticle.transform.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.1f);
			myTransform.position = new Vector3(pox,poy,0);
			postitionParticle.transform.GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(0.1f);
			teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
			postitionParticle.position = new Vector3(pox,poy,0);
			postitionParticle.transform.GetComponent<ParticleSystem>().Stop();
			timerSpawn = 0;
			// StartCoroutine runs SpawnHelpers up to its first yield right away, which already
			// sets stop; stop is then set again here.
			StartCoroutine("SpawnHelpers");
			stop = true;
			float Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x ) * Mathf.Rad2Deg;
			if (Angle < 0.0f)
				Angle += 360f;
			
			if (Angle >=90)
				Angle -=90;
			else
				Angle= 270+Angle;
			
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,Angle), 360.0f);
			// Resumes only once SpawnHelpers clears stop after the whole wave.
			while(stop){yield return null;} //wait for all helpers spawned
			
			bool blink = true;
			float timee = Time.time;
			// Hops at random with pauses of 0 to 1.5 s. The time is checked only after each hop,
			// so the phase lasts at least 5 s and can run over by up to about 2.1 s.
			while(blink){ //blink a bit
				pox=0;
				pox =Random.Range(-6f,6f);
				while (!(((pox>0 && pox >1)||(pox<0 && pox <-1)))){
					pox =Random.Range(-6f,6f);
				}
				poy=0;
				poy =Random.Range(-3f,3f);
				while (!(((poy>0 && poy >2)||(poy<0 && poy <-2)))){
					poy =Random.Range(-3f,3f);
				}

				teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
				if (BeginScript.soundOn){
				PhazerTeleportSound.GetComponent<AudioSource>().Play();
				}
				yield return new WaitForSeconds(0.4f);
				disapearParticle.transform.GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(0.1f);
				myTransform.position = new Vector3(pox,poy,0);
				postitionParticle.transform.GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(0.1f);
				teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
				postitionParticle.position = new Vector3(pox,poy,0);
				postitionParticle.transform.GetComponent<ParticleSystem>().Stop();
				yield return new WaitForSeconds(Random.Range(0,1.5f));

				if(Time.time>timee+5){
					blink = false;
				}
				
			}
			Angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x ) * Mathf.Rad2Deg;
			if (Angle < 0.0f)
				Angle += 360f;
			
			if (Angle >=90)
				Angle -=90;
			else
				Angle= 270+Angle;
			
			myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0,0,Angle), 360.0f);
			// stop is set before FireWeapon starts, so the wait below holds until FireWeapon
			// clears it.
			stop = true;
			StartCoroutine("FireWeapon");
			while(stop){yield return null;} //wait some time to shoot and start all over again
			blink = true;
			timee = Time.time;
			while(blink){ //blink a bit
				pox=0;
				pox =Random.Range(-6f,6f);
				while (!(((pox>0 && pox >1)||(pox<0 && pox <-1)))){
					pox =Random.Range(-6f,6f);
				}
				poy=0;
				poy =Random.Range(-3f,3f);
				while (!(((poy>0 && poy >2)||(poy<0 && poy <-2)))){
					poy =Random.Range(-3f,3f);
				}

				teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
				if (BeginScript.soundOn){
				PhazerTeleportSound.GetComponent<AudioSource>().Play();
				}
				yield return new WaitForSeconds(0.4f);
				disapearParticle.transform.GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(0.1f);
				myTransform.position = new Vector3(pox,poy,0);
				postitionParticle.transform.GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(0.1f);
				teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
				postitionParticle.position = new Vector3(pox,poy,0);
				postitionParticle.transform.GetComponent<ParticleSystem>().Stop();

				yield return new WaitForSeconds(Random.Range(0,1.5f));

				if(Time.time>timee+5){
					blink = false;
				}

			}
			
			}
			yield return new WaitForSeconds(0.0001f);
			yield return new WaitForSeconds(0.0001f);


		}
	}
	
	/// <summary>
	/// Left empty: the boss moves only by teleporting in Teleporter.
	/// </summary>
	public override void Move()
	{
		
	}
	
	/// <summary>
	/// Loops the gun flash alpha through 0.4, 0.5 and 0.9 every 0.05 s until FireWeapon stops it by
	/// name.
	/// </summary>
	IEnumerator ChargeFlash()
	{
		GunFlash.enabled = true;
		Flash.color = new Color(1,1,1,0.1f);
		GunFlash.sharedMaterial = Flash;
		
		while(true)
		{
			
			Flash.color = new Color(1,1,1,0.4f);
			
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color = new Color(1,1,1,0.5f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color = new Color(1,1,1,0.9f);
			
			
			
			GunFlash.sharedMaterial = Flash;
			
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	IEnumerator FireWeapon()
	{
		SpawnerFlash.enabled = false;
		stop = true;
		// Only from spots far enough out does this phase launch chargers; otherwise stop is
		// cleared at once and Teleporter goes straight on to the next blink phase.
		if (Mathf.Abs(myTransform.position.x)+Mathf.Abs(myTransform.position.y) >= 4f)
		{
			// The wait is drawn between 0.7 and 1 - Level/70, which is 0.7 to 0.9 at level 7.
			yield return new WaitForSeconds(Random.Range(0.7f,1-LevelManager.Level/70f));
			StopCoroutine("ChargeFlash");
			// Three chargers spawn at the boss's position, spaced 1 - Level/50 s apart (0.9 s at
			// level 5).
			for (int i =0;i<3;i++){
				GameObject nov = GameObject.Instantiate(Chargerennemy)as GameObject;
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScript>().chargerL = true;
				nov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				nov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				yield return new WaitForSeconds(1f -LevelManager.Level/50f);
			}
		}
		stop = false;
		yield return new WaitForSeconds(0.0001f);
	}
}
