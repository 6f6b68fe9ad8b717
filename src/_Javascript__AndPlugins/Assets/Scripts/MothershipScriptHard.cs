/*
 * Runs a hard-mode boss that has three health pools (left side, right side and body) plus a
 * mirror-image phase. SetVariables sets up the pools and starts MotherShipStuff, which repeats an
 * attack cycle. While either side has health, the cycle runs SpawnHelpers, which opens the sides
 * to damage and launches waves of enemies. Once both sides are gone, it runs FireWeapon and opens
 * the body instead. Move carries the ship along cubic Bezier segments that GetNewPoints reads from
 * DefPath. ChildCollision and ASD apply damage only to parts named in the shared vurnable string,
 * which the coroutines set and clear. MirrorImage clones the ship, and setLots turns each clone
 * into an image.
 */
using UnityEngine;
using System.Collections;

public class MothershipScriptHard : EnemyScript {
	
	/// <summary>
	/// Names of the parts that can take damage right now. Callers test it with Contains, so
	/// "leftSide1rightSide1" opens both sides at once and an empty string opens nothing.
	/// </summary>
	private string vurnable = string.Empty;

	/// <summary>
	/// Index of the next DefPath segment to load. -1 means the ship is still heading to the first
	/// start point.
	/// </summary>
	private int currentPoint = -1;
	/// <summary>
	/// Part struck by the last damaging hit. AnimateHit uses it to pick which renderers to tint,
	/// and it is cleared when that part is destroyed.
	/// </summary>
	private string hitPart=string.Empty;
	
	public GameObject WeaponPrefab;
	private GameObject BossSteamSound, DingSound, BossMusic, weap;
	private ParticleSystem SteamRight, SteamLeft;
	
	/// <summary>
	/// Separate health pools for the left side, right side and body. After each hit, lifePoints is
	/// recomputed as their sum plus 1.
	/// </summary>
	private float lifePointsL = 0f, lifePointsR = 0f, lifePointsB = 0f;
	
	public GameObject path1, path2, path3, path4, path5, path6, path7, path8;
	public GameObject pathC1, pathC2, pathC3, pathC4;
	private GameObject pathChargL, pathChargR;
	
	public GameObject smallennemy, DoplerHard;
	public ParticleSystem Poz, Poz2;
	
	/// <summary>
	/// One-shot flags, so each health threshold in Move starts MirrorImage once at most.
	/// </summary>
	private bool life90 = false, life60 = false, life30 = false;
	
	public GameObject biggerennemy;
	
	private Transform spawnR, spawnL;
	private Renderer SpawnerLeft, SpawnerRight;
	
	public GameObject Chargerennemy, DirigibleHard;
	
	private float OldSpeed;
	private bool runAway = false;
	
	/// <summary>
	/// Set by MotherShipStuff before it starts FireWeapon, and cleared at the end of FireWeapon;
	/// MotherShipStuff waits on it.
	/// </summary>
	private bool firing = true;
	
	private Transform spn1, spn2;
	
	/// <summary>
	/// Must be true for Move to start MirrorImage.
	/// </summary>
	private bool dontDuplicate = false;
	
	/// <summary>
	/// True on clones configured by setLots. Images skip the health and speed setup in
	/// SetVariables, and ASD destroys their body outright.
	/// </summary>
	public bool isImage = false;
	
	private float angle;

	/// <summary>
	/// Set for the whole run of SpawnHelpers. While it is set, Move freezes Bezier travel and
	/// MotherShipStuff holds its loop; FireWeapon and StartCorutines clear it.
	/// </summary>
	private bool stop = false;
	
	/// <summary>
	/// Control points of the current Bezier segment, with their x/y cached by SetPoints so the
	/// per-frame curve math reads plain floats.
	/// </summary>
	private Transform StartP, ControlP, ControlP2, EndP;
	private float StartX, StartY, ControlX, ControlY, ControlX2, ControlY2, EndX, EndY;

	private float CurveX, CurveY;
	/// <summary>
	/// BezierTime runs from 0 to 1 along the current segment. Move resets it to 0 and loads the
	/// next segment when it reaches 1.
	/// </summary>
	private float BezierDistance, BezierTime, OneMinus;
	
	private ParticleSystem StunedAnim2;
	
	private Material Flash, Flash2, originalMat1, originalMat2;

	private Renderer GunFlash;
	
	private MothershipScriptHard skripta;
	
	private float stunTimer = 0f;
	
	public GameObject in1, in2;
	
	public GameObject DefPath2;
	
	/// <summary>
	/// Move only starts MirrorImage while this is zero or below; MirrorImage sets it to 4.
	/// </summary>
	public int imageNumber;
	public MothershipScriptHard parent;
	
	/// <summary>
	/// Sets the static waitImMirroring flag, which makes ChildCollision ignore every hit. It then
	/// hides the gun flash, stops firing, disables both colliders and plays crazyAnim. Next it
	/// spawns four clones while the ship races along its path. Afterwards it plays DopplerSpawn,
	/// restores the colliders, resumes FireWeapon and reopens the body.
	/// </summary>
	private IEnumerator MirrorImage(){
		PlayerScript.waitImMirroring = true;
		vurnable = string.Empty;
		OldSpeed = Speed;
		Flash.color = new Color (1, 1, 1, 0);
		GunFlash.sharedMaterial = Flash;
		yield return new WaitForSeconds (1f);
		// FireWeapon is stopped by name, so it must have been started with the string form of
		// StartCoroutine.
		StopCoroutine("FireWeapon");
		Flash.color = new Color (1, 1, 1, 0);
		myTransform.GetComponent<Collider>().enabled = false;
		myTransform.Find("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = false;
		GunFlash.sharedMaterial = Flash;
		
		Speed=0;
		myTransform.Find("Holder").GetComponent<Animation>().Play("crazyAnim");
		Poz.Play();
		yield return new WaitForSeconds(1);
		imageNumber = 4;
		yield return new WaitForSeconds(0.4f);
		Poz.Stop();
		
		// With a typical OldSpeed of 2 this gives 94, so each clone below is instantiated at a
		// noticeably different point along the path.
		Speed= OldSpeed * 47;
		GameObject help;
		// Clones the whole ship, this component included. setLots then marks the clone as an image
		// and gives it the current segment index and curve state, taken from skripta (this
		// component).
		help = Instantiate(myTransform.gameObject);
		help.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		yield return new WaitForSeconds(0.4f);
		help = Instantiate(myTransform.gameObject);
		help.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		yield return new WaitForSeconds(0.4f);
		help = Instantiate(myTransform.gameObject);
		help.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		// The clone gaps are 0.4, 0.4, 0.2 and 0.2 s, so all four are out about 1.2 s after the
		// speed boost.
		yield return new WaitForSeconds(0.2f);
		help = Instantiate(myTransform.gameObject);
		help.GetComponent<MothershipScriptHard>().setLots(currentPoint, true, skripta);
		yield return new WaitForSeconds(0.2f);
		Poz2.Play();
		myTransform.Find("Holder").GetComponent<Animation>().Stop();
		myTransform.Find("Holder").GetComponent<Animation>().Play("DopplerSpawn");
		Speed = OldSpeed; 
		// Polls until the DopplerSpawn clip stops, waiting one frame plus 0.01 s per check.
		for(;myTransform.Find("Holder").GetComponent<Animation>().IsPlaying("DopplerSpawn");){ yield return null; yield return new WaitForSeconds(0.01f); };
		myTransform.GetComponent<Collider>().enabled = true;
		myTransform.Find("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;
		// The integer overload of Random.Range excludes the max, so this waits 1, 2 or 3 s.
		yield return new WaitForSeconds(Random.Range (1,4));
		StartCoroutine("FireWeapon");
		vurnable = "BodyHead";
		PlayerScript.waitImMirroring = false;
		yield return new WaitForSeconds(Random.Range (1,4));
		vurnable = "BodyHead";
	}
	
	Material hitMat2;
	/// <summary>
	/// Tints the struck part while val is not -1, using brightness = 5 - 20*val. For example, val 0
	/// gives 5 (overbright), 0.2 gives 1 and 0.25 gives 0. A val of -1 puts the original materials
	/// back. Nothing happens while hitPart is empty.
	/// </summary>
	public override void AnimateHit(float val){
		
		if (hitPart != string.Empty) {
			if(hitPart=="leftSide1"){
				Material matHave = HitMaterial();
				if(val!=-1){
					float brightness = 5-20*val;
					matHave.SetColor("_Color",new Color(brightness,brightness,brightness,1));
					myTransform.Find("BAM1_group").Find("leftSide1").Find("bodyBackLeft").GetComponent<Renderer>().material = matHave;
					myTransform.Find("BAM1_group").Find("leftSide1").Find("bodySideLeft").GetComponent<Renderer>().material = matHave;
				}else{
					// Side parts are restored to originalMat, which SetVariables takes from the
					// BodyHead renderer.
					myTransform.Find("BAM1_group").Find("leftSide1").Find("bodyBackLeft").GetComponent<Renderer>().material = originalMat;
					myTransform.Find("BAM1_group").Find("leftSide1").Find("bodySideLeft").GetComponent<Renderer>().material = originalMat;
				}
			}else if(hitPart=="rightSide1"){
				Material matHave = HitMaterial();
				if(val!=-1){
					float brightness = 5-20*val;
					matHave.SetColor("_Color",new Color(brightness,brightness,brightness,1));
					myTransform.Find("BAM1_group").Find("rightSide1").Find("bodyBackRight").GetComponent<Renderer>().material = matHave;
					myTransform.Find("BAM1_group").Find("rightSide1").Find("bodySideRight").GetComponent<Renderer>().material = matHave;
				}else{
					myTransform.Find("BAM1_group").Find("rightSide1").Find("bodyBackRight").GetComponent<Renderer>().material = originalMat;
					myTransform.Find("BAM1_group").Find("rightSide1").Find("bodySideRight").GetComponent<Renderer>().material = originalMat;
				}
			}else{
				// The body tint material is copied from originalMat2 once, then reused for every
				// later hit.
				if (hitMat2 == null) hitMat2 = new Material(originalMat2);
				Material matHave = hitMat2;
				if(val!=-1){
					float brightness = 5-20*val;
					matHave.SetColor("_Color",new Color(brightness,brightness,brightness,1));
					myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().material = matHave;
				}else{
					myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().material = originalMat2;
				}
			}  
		}
	}
	/// <summary>
	/// Runs ASD one second later. Invoke looks the method up by name, so ASD must keep that name.
	/// </summary>
	public void SuperIceM(){
		Invoke ("ASD",1);
	}
	/// <summary>
	/// Applies iceDmg * chargedBlast to every part named in vurnable. With "leftSide1rightSide1",
	/// both sides lose the full amount. For images it ignores vurnable and destroys the body
	/// immediately.
	/// </summary>
	private void ASD(){
		if (!isImage) {
			SpawnerLeft.enabled = false;
			SpawnerRight.enabled = false;
			if (vurnable != string.Empty) {
				float DmgHere = 1 * PlayerScript.iceDmg * PlayerScript.chargedBlast;
				if (vurnable.Contains ("leftSide1")) {
					lifePointsL -= DmgHere;
					// spn1 is the SpawnL child. Once it has been destroyed this Find fails, which
					// stops the side from being blown up again.
					if (lifePointsL <= 0 && myTransform.Find ("SpawnL") != null) {
						// Reaching zero on this side while the other side is already at zero
						// starts Transformation.
						if (lifePointsR <= 0) {
							Speed = 2;
							StartCoroutine ("Transformation");
						}
						lifePointsL = 0f;
						expPreff.transform.position = myTransform.Find ("SpawnL").position;
						if (vurnable.Contains ("leftSide1")) {
							hitPart = string.Empty;
						}	
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						Destroy(spn1.gameObject);
						Destroy (myTransform.Find ("BAM1_group").Find ("leftSide1").gameObject);
						Destroy (Instantiate (expPreff), 5);
					}	
				}
				if (vurnable.Contains ("rightSide1")) {
					lifePointsR -= DmgHere;
					if (lifePointsR <= 0 && myTransform.Find ("SpawnR") != null) {
						if (lifePointsL <= 0) {
							Speed = 2;
							StartCoroutine ("Transformation");
						}
						lifePointsR = 0f;
						expPreff.transform.position = myTransform.Find ("SpawnR").position;
						if (vurnable.Contains ("rightSide1")) {
							hitPart = string.Empty;
						}
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						Destroy(spn2.gameObject);
						Destroy (myTransform.Find ("BAM1_group").Find ("rightSide1").gameObject);
						Destroy (Instantiate (expPreff), 5);
					}	
				}
				if (vurnable.Contains ("BodyHead")) {
					lifePointsB -= DmgHere;
					if (lifePointsB <= 0) {
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						
						myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().enabled = false;
						lifePointsB = 0f;
						expPreff.transform.position = myTransform.Find("BAM1_group").Find("BodyHead").position;
						if(vurnable.Contains("BodyHead")){
							hitPart=string.Empty;
						}
						Destroy(myTransform.Find("BAM1_group").Find("BodyHead").gameObject);
						Destroy(Instantiate(expPreff),5);
					}
				}
				// For example, at level 1 with both sides gone and the body untouched, this gives
				// 0 + 0 + 1570 + 1 = 1571.
				lifePoints = lifePointsL+lifePointsR+lifePointsB+1;
			}
		} else {
			// Zeroes the total. It is rebuilt below from the pools, and setLots left both side
			// pools at 0 on images, so the total ends at 1.
			lifePoints -= lifePoints;
			lifePointsB=0;
			
			myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().enabled = false;
			
			expPreff.transform.position = myTransform.Find("BAM1_group").Find("BodyHead").position;
			if(hitPart=="BodyHead"){
				hitPart=string.Empty;
			}

			StopCoroutine("ChargeSpawn");
			
			Destroy(myTransform.Find("BAM1_group").Find("BodyHead").gameObject);
			if(BeginScript.soundOn){ExplosionSound.GetComponent<AudioSource>().Play();}
			
			Destroy(Instantiate(expPreff),5);	
			
			lifePoints = lifePointsL+lifePointsR+lifePointsB+1;
			// The bar scales by lifePoints/startLife. The startLife check avoids dividing by zero,
			// and the ratio is clamped to 0..1 for the scale.
			if(enemyHealth!= null && startLife != 0 && enemyHealth.GetChild(0) != null) {
				enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife),1,1);
				enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);	
			}
		}
	}
	
	/// <summary>
	/// Restarts the attack cycle and closes the side panels by playing their idle clips backward
	/// from the end. ClampForever makes them hold at the first frame. A side is skipped only if
	/// vurnable equals exactly its name, so the combined string set by SpawnHelpers closes both
	/// sides.
	/// </summary>
	public override void StartCorutines(){
		stop = false;
		StartCoroutine("MotherShipStuff");
		if (vurnable != "leftSide1") {
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].speed = -1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].time = myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].length;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle0");
		}
		if (vurnable != "rightSide1") {
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].speed = -1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].time = myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].length;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle1");
		}
		if(vurnable != "BodyHead"){
			vurnable = string.Empty;
		}
	}
	/// <summary>
	/// Pulses the gun flash alpha through 0.4, 0.5 and 0.9 every 0.05 s. The loop has no exit, so
	/// FireWeapon must stop it by name.
	/// </summary>
	private IEnumerator ChargeFlash() {
		GunFlash.enabled = true;
		Flash.color = new Color (1, 1, 1, 0.1f);
		GunFlash.sharedMaterial = Flash;
		while (true) {
			Flash.color = new Color (1, 1, 1, 0.4f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color = new Color (1, 1, 1, 0.5f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color = new Color (1, 1, 1, 0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Only acts on a spawner glow that is currently hidden. It shows the glow and ramps its alpha
	/// from 0.2 to 1 in 0.05 s steps, about 0.25 s in total. Each run writes a new material copy
	/// into Flash2.
	/// </summary>
	private IEnumerator ChargeSpawn(Renderer wwhat) {
		if (!wwhat.GetComponent<Renderer>().enabled) {
			wwhat.enabled = true;
			Flash2 = new Material (wwhat.sharedMaterial);
			Flash2.color = new Color (1, 1, 1, 0.1f);
			wwhat.sharedMaterial = Flash2;
			Flash2.color = new Color (1, 1, 1, 0.2f);
			wwhat.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color (1, 1, 1, 0.4f);
			wwhat.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color (1, 1, 1, 0.6f);
			wwhat.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color (1, 1, 1, 0.8f);
			wwhat.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color = new Color (1, 1, 1, 1);
			wwhat.sharedMaterial = Flash2;
			yield return new WaitForSeconds(0.05f);
		}
	}
	
	/// <summary>
	/// Cross-fades from regular to boss music. AudioSource volume is clamped to 0..1, so the first
	/// loop lands exactly on 0. At the given rates, the fade out takes about 2 s and the fade in
	/// about 4 s.
	/// </summary>
	private IEnumerator FadeInOut() {
		while (GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume != 0) {
			GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume -= 0.5f*Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		while (GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume < 1) {
			GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume += 0.25f*Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	/// <summary>
	/// Mirror of FadeInOut: fades the boss music out, then fades the regular track back up.
	/// </summary>
	private IEnumerator FadeInOut2() {
		while (GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume != 0) {
			GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume -= 0.5f*Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
		while (GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume < 1) {
			GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume += 0.25f*Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	/// <summary>
	/// Caches child parts by name and scales stats by level. At Level 1 each side gets 71, the body
	/// 1570, startLife 1712 and WeaponDmg 27. Images skip health, speed and starting the music;
	/// setLots supplies those values instead.
	/// </summary>
	protected override void SetVariables(){
		skripta = myTransform.GetComponent<MothershipScriptHard>();
		StunedAnim2 = myTransform.Find("Stuned2").transform.GetComponent<ParticleSystem>();

		SpawnerLeft = myTransform.Find ("spawn_glowL").GetComponent<Renderer> ();
		SpawnerRight = myTransform.Find ("spawn_glowR").GetComponent<Renderer> ();
		
		
		PlayerScript.Boss = true;
		
		if (!isImage) {
			StartCoroutine ("FadeInOut");
		}
		
		pathChargL = GameObject.Find ("PathMotherL");
		pathChargR = GameObject.Find ("PathMotherR");
		
		spawnL = myTransform.Find ("SpawnL");
		spawnR = myTransform.Find ("SpawnR");
		
		SteamRight = myTransform.Find ("SteamRight").transform.GetComponent<ParticleSystem>();
		SteamLeft = myTransform.Find ("SteamLeft").transform.GetComponent<ParticleSystem>();
		
		BossMusic = GameObject.Find ("MusicBoss");
		
		BossSteamSound = GameObject.Find ("BossSteamSound");
		DingSound = GameObject.Find ("DingSound");
		
		GunFlash = myTransform.Find ("Flash").GetComponent<Renderer>();
		Flash = new Material (GunFlash.sharedMaterial);
		
		Flash2 = new Material (SpawnerRight.sharedMaterial);
		
		pointValue = 150;
		WeaponDmg = 25 + LevelManager.Level*2;
		if (!isImage) {
			Speed = 2;
		}
		hitDmg = 2;
		// currentPoint is still -1 here, so GetNewPoints only sets StartP, the point Move heads to
		// first.
		GetNewPoints();
		if (!isImage) {
			lifePointsR = lifePointsL = 1 + LevelManager.Level*70;
		}
		if (!isImage) {
			lifePointsB = 1500 + LevelManager.Level*70;
		}
		if (!isImage) {
			lifePoints = lifePointsB + lifePointsL + lifePointsR;
		}
		if (!isImage) {
			startLife = lifePoints;
			myTransform.GetComponent<Collider>().enabled = true;
		}
		originalMat2 = myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().sharedMaterial;
		originalMat = myTransform.Find("BAM1_group").Find("BodyHead").GetComponent<Renderer>().sharedMaterial;
		
		spn1 = myTransform.Find("SpawnL");
		spn2 = myTransform.Find("SpawnR");
		// Started for images as well as the original.
		StartCoroutine("MotherShipStuff");
		
		weap = myTransform.Find("Cannon").gameObject;
		textPos = new Vector3(0.6f, 3.82f, -5.251973f);
		
		if (!isImage) {
			myTransform.GetComponent<Collider>().enabled = true;
			myTransform.Find("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;
		}
	}
	
	/// <summary>
	/// Runs when both sides reach zero. It ends this ship through Destroyy, snaps the music back to
	/// the regular track and spawns two DirigibleHard at height 7.
	/// </summary>
	private IEnumerator Transformation(){
		Destroyy();
		GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume = 0;
		GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume = 1;
		GameObject tempObj = (GameObject) Instantiate (DirigibleHard);
		tempObj.transform.position = Vector3.up*7;
		tempObj = (GameObject) Instantiate (DirigibleHard);
		tempObj.transform.position = Vector3.up*7;
		yield return new WaitForSeconds(1);
	}
	
	/// <summary>
	/// Checks the mirror thresholds and the run-away condition, then moves the ship. With no
	/// DefPath it moves toward the origin. With a DefPath it moves to StartP and then follows
	/// Bezier segments.
	/// </summary>
	public override void Move(){
		
		if ((lifePointsL <= 0) && (lifePointsR <= 0) && dontDuplicate && !isImage && imageNumber <= 0) {
			// With startLife 1712, the thresholds fall at 684.8, 342.4 and 171.2 total health.
			if (lifePoints < startLife * 0.4f && !life90) {
				life90 = true;
				StartCoroutine("MirrorImage");
			}
			if (lifePoints < startLife * 0.2f && !life60) {
				life60 = true;
				StartCoroutine("MirrorImage");
			}
			if (lifePoints < startLife * 0.1f && !life30) {
				life30 = true;
				StartCoroutine("MirrorImage");
			}
		}

		// An empty BAM1_group means every damageable part has been destroyed.
		if (myTransform.Find ("BAM1_group").GetChildCount () <= 0) {
			runAway = true;
			StopAllCoroutines();
			StartCoroutine("FadeInOut2");
		}
		if (runAway) {
			GameObject.Find ("MusicBoss").GetComponent<AudioSource>().volume = 0;
			GameObject.Find ("MusicRegular").GetComponent<AudioSource>().volume = 1;
			
			// The position is set with y = 9 just above, so the check that follows holds and
			// Destroyy is called.
			myTransform.position = new Vector3(0,9,20);
			if(myTransform.position.y == 9){
				
				Destroyy();
			}
			StopCoroutine("MotherShipStuff");	
		}else{
			if(freezed){
				StopCoroutine("MotherShipStuff");	
			}
			
			if(!LevelManager.paused){
				if (DefPath == null) {
					myTransform.position = Vector3.MoveTowards (myTransform.position, Vector3.zero, Speed * Time.deltaTime);
				
					// Converts the atan2 angle of the position into a Z rotation of angle minus 90
					// (mod 360), which points the transform's up axis away from the origin. For
					// example, position (0,5) gives 0°, (5,0) gives 270° and (-5,0) gives 90°. A
					// 360° step makes RotateTowards snap.
					float angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
					if (angle < 0) {
						angle = 360f + angle;
					}
					if (angle >= 90f) {
						angle = angle - 90;
					} else {
						angle = 270f + angle;
					}
					myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0, 0, angle), 360);
				} else {
					if (currentPoint == -1) {// move to start position
						myTransform.position = Vector3.MoveTowards (myTransform.position, StartP.position, Speed * Time.deltaTime);
						if (myTransform.position == StartP.position) {
							// On arrival, GetNewPoints loads segment 0 and advances currentPoint
							// to 1.
							currentPoint = 0;
							GetNewPoints ();
						}
						float angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
						if (angle < 0) {
							angle = 360f + angle;
						}
						if (angle >= 90f) {
							angle = angle - 90;
						} else {
							angle = 270f + angle;
						}
						myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0, 0, angle), 360);
					} else {
						if (!stop) {
							bool goOn = true;
							while (goOn) {
								// Advances the curve parameter in tiny steps of deltaTime²·Speed
								// until the curve point is about Speed·deltaTime away. This keeps
								// on-screen speed steady whatever the curve's parameterization.
								// For example, Speed 2 and dt 0.02 give steps of 0.0008 and a
								// target distance of 0.035.
								BezierTime = BezierTime + Time.deltaTime * Speed * Time.deltaTime;
								// Finishing a segment loads the next one, and the search continues
								// from its start.
								if (BezierTime >= 1) {
									BezierTime = 0;
									GetNewPoints ();
								}
								OneMinus = (1 - BezierTime);
								CurveX = Mathf.Pow (OneMinus, 3) * StartX + 3 * Mathf.Pow (OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow (BezierTime, 2) * ControlX2
									+ Mathf.Pow (BezierTime, 3) * EndX;
								CurveY = Mathf.Pow (OneMinus, 3) * StartY + 3 * Mathf.Pow (OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow (BezierTime, 2) * ControlY2
									+ Mathf.Pow (BezierTime, 3) * EndY;
					
								float dist = Mathf.Sqrt (Mathf.Pow (myTransform.position.x - CurveX, 2) + Mathf.Pow (myTransform.position.y - CurveY, 2));
								if (dist < Speed * Time.deltaTime - 0.005f) {
									goOn = true;
								} else {
									goOn = false;
								}
							}
				
							float angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
							if (angle < 0) {
								angle = 360f + angle;
							}
							if (angle >= 90f) {
								angle = angle - 90;
							} else {
								angle = 270f + angle;
							}
							myTransform.position = new Vector3 (CurveX, CurveY, 0);
							myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0, 0, angle), 360);
						}
					}
				}
			}else{
				// While the level is paused, any charging shot is cancelled.
				StopCoroutine("FireWeapon");
			}
		}
	}
	
	/// <summary>
	/// The boss cycle: wait 4 s, then loop. Each pass waits 2–3 s and, unless frozen or stunned,
	/// either spawns helpers (while a side lives) or fires at the player (once both sides are
	/// gone). It then closes vurnable and rests for 7 s.
	/// </summary>
	private IEnumerator MotherShipStuff(){
		yield return new WaitForSeconds(4);
		while (true) {
			yield return new WaitForSeconds(Random.Range (2f,3f));
			if(!freezed && !stunned){
				if (lifePointsR <= 0 && lifePointsL <= 0) {
					vurnable = "BodyHead";
					// For example, Level 20 gives a speed of 2.5.
					Speed = 2 + LevelManager.Level/40f;
				}
				if (lifePointsR > 0 || lifePointsL > 0) {
					StartCoroutine ("SpawnHelpers");
					while(stop){ yield return null; yield return new WaitForSeconds(0.01f); };
					yield return new WaitForSeconds(Random.Range(3,6));
				} else {
					firing = true;
					StartCoroutine("FireWeapon");
					while (firing) {
						yield return null;
						yield return new WaitForSeconds(0.01f);
					}
				}
			}
			vurnable = string.Empty;
			yield return new WaitForSeconds(7f);
			yield return new WaitForSeconds(0.00001f);
		}
	}
	/// <summary>
	/// Charges the flash for 1–2 s, then fires one particle from the Cannon's ParticleEmitter
	/// unless scrambled is set. It then clears stop and firing, which releases MotherShipStuff.
	/// </summary>
	private IEnumerator FireWeapon(){
		StartCoroutine("ChargeFlash");
		yield return new WaitForSeconds(Random.Range(1f,2f));
		StopCoroutine("ChargeFlash");

		Flash.color = new Color (1, 1, 1, 0);
		GunFlash.sharedMaterial = Flash;
		
		if(!scrambled){weap.GetComponent<ParticleEmitter>().Emit(1);}
		
		stop = false;
		yield return new WaitForSeconds(0.0001f);
		firing = false;
	}
	
	/// <summary>
	/// Turns an instantiated copy into a mirror image. It hides its extra parts, opens only the
	/// body and starts at zero speed. It copies the path index, start and end points, curve time
	/// and health from d, and zeroes both side pools so the image behaves as body-only.
	/// </summary>
	public void setLots(int a1, bool b2, MothershipScriptHard d){
		Poz.Stop();
		Speed=0;
		transform.Find("Holder").GetComponent<Animation>().Play("DopplerSpawn");
		
		in1.GetComponent<Renderer>().enabled = false;
		in2.GetComponent<Renderer>().enabled = false;
		
		myTransform.Find("BAM1_group").Find("BodyHead").GetComponent<Renderer>().enabled = false;
		
		vurnable = "BodyHead";
		
		currentPoint = a1;
		isImage = b2;
		if (b2) {
			parent = d;
		}
		
		OneMinus = d.OneMinus;
		
		CurveX = d.CurveX; CurveY = d.CurveY;
		BezierTime = d.BezierTime;
		BezierDistance = d.BezierDistance;
		StartX = d.StartX; StartY = d.StartY; StartP = d.StartP;
		EndX = d.EndX; EndY = d.EndY; EndP = d.EndP;
		lifePoints = d.lifePoints; startLife = d.startLife;
		
		lifePointsL = lifePointsR = 0;
		// The integer Range gives 0–9, so values 6 to 9 send the image along DefPath2, a 40%
		// chance.
		if (Random.Range (0,10) > 5) {
			DefPath = DefPath2;
			Colission = true;
		}
		myTransform.GetComponent<Collider>().enabled = true;
		Poz2.Play();
		// The image's own health bar starts at the same fraction as the source's.
		myTransform.Find("fullHP").Find("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints/startLife),1,1);
		myTransform.Find("fullHP").Find("HealthHolder").GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints/startLife,1);
		
		StartCoroutine("SpeedFunk");
		myTransform.GetComponent<Collider>().enabled = true;
		myTransform.Find("BAM1_group").GetChild(0).GetComponent<Collider>().enabled = true;
	}
	
	/// <summary>
	/// Waits until DopplerSpawn has finished, then sets the image's speed and starts firing. Speed
	/// is 2.1 + Level/25, capped at 5. For example, Level 10 gives 2.5 and Level 80 would give 5.3,
	/// clamped to 5.
	/// </summary>
	private IEnumerator SpeedFunk(){
		for(;myTransform.Find("Holder").GetComponent<Animation>().IsPlaying("DopplerSpawn");){ yield return null; yield return new WaitForSeconds(0.01f); };
		Speed = 2.1f + LevelManager.Level/25f;
		OldSpeed = Speed = Mathf.Clamp (Speed,0,5);
		StartCoroutine("FireWeapon");
	}
	
	/// <summary>
	/// Receives the struck part name in who[0] and the source in who[1]. Damage is 1 unless the
	/// source is "Player". In that case it is getDmg × clone multiplier × GetScater, doubled when
	/// GetCritical() is at least a 1–99 roll. All hits are ignored while a mirror sequence runs.
	/// </summary>
	private void ChildCollision(string[] who){
		if(!PlayerScript.waitImMirroring){
		if(vurnable.Contains(who[0])){
			// Get Damage
		    hiteffect = Time.time;
			hitPart = who[0];
		    float tempScoreVal = 1f;
		    if(who[1] == "Player"){
				float dmgMulti = 1;
				if(BeginScript.soundOn){HittingSound.GetComponent<AudioSource>().Play();}
				if(PlayerScript.clone){dmgMulti = PlayerScript.cloneDmg/100;}
				
				int randomChance = Random.Range(1, 100);
				if(PlayerScript.GetCritical()>=randomChance){
					tempScoreVal = PlayerScript.getDmg()*2*dmgMulti*PlayerScript.GetScater();
					criticaltext.transform.position = transform.position;
					Instantiate(criticaltext);
				}else{
					tempScoreVal = PlayerScript.getDmg()*dmgMulti*PlayerScript.GetScater();
				}
				randomChance = Random.Range(1, 100);
			}
			
			hiteffectshield = false;
			if(hitPart=="leftSide1"){
				lifePointsL -= tempScoreVal;
				if(lifePointsL<=0){
					if(lifePointsR <= 0){
						Speed = 2;
						// The other side is already at zero, so losing this one starts
						// Transformation.
						StartCoroutine("Transformation");
					}
					lifePointsL = 0;
					expPreff.transform.position = myTransform.Find("SpawnL").position;
					if(hitPart=="leftSide1"){
						hitPart=string.Empty;
					}	
					SpawnerLeft.enabled = false;
					SpawnerRight.enabled = false;
					// Destroying the SpawnL child also makes the Find checks in SpawnHelpers fail,
					// so no more waves come from this side.
					Destroy(spn1.gameObject);

					StopCoroutine("ChargeSpawn");
					SpawnerLeft.enabled = false;
					Destroy(myTransform.Find("BAM1_group").Find("leftSide1").gameObject);
					if(BeginScript.soundOn){ExplosionSound.GetComponent<AudioSource>().Play();}
					Destroy(Instantiate(expPreff),5);
					SpawnerLeft.GetComponent<Renderer>().enabled = false;
				}
			}else if(hitPart == "rightSide1"){
				lifePointsR -= tempScoreVal;
				if(lifePointsR<=0){
					if(lifePointsL <= 0){
						Speed = 2;
						StartCoroutine("Transformation");
					}
					SpawnerLeft.enabled = false;
					SpawnerRight.enabled = false;
					
					lifePointsR = 0;
					expPreff.transform.position = myTransform.Find("SpawnR").position;
					if(hitPart=="rightSide1"){
						hitPart=string.Empty;
					}
					Destroy(spn2.gameObject);

					StopCoroutine("ChargeSpawn");
					SpawnerRight.enabled = false;
					Destroy(myTransform.Find("BAM1_group").Find("rightSide1").gameObject);
					if(BeginScript.soundOn){ExplosionSound.GetComponent<AudioSource>().Play();}
					Destroy(Instantiate(expPreff),5);
					SpawnerRight.GetComponent<Renderer>().enabled = false;
				}
			}else if(hitPart=="BodyHead"){
				lifePointsB -= tempScoreVal;
				if(lifePointsB<=0){
					lifePointsB = 0;
					myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().enabled = false;
					expPreff.transform.position = myTransform.Find("BAM1_group").Find("BodyHead").position;
					if(hitPart=="BodyHead"){
						hitPart=string.Empty;
					}
					StopCoroutine("ChargeSpawn");
					Destroy(myTransform.Find("BAM1_group").Find("BodyHead").gameObject);
					if(BeginScript.soundOn){ExplosionSound.GetComponent<AudioSource>().Play();}
					Destroy(Instantiate(expPreff),5);
						 
				}
			}
			lifePoints = lifePointsL+lifePointsR+lifePointsB+1;
			if(enemyHealth!= null && startLife != 0 && enemyHealth.GetChild(0) != null) {
				enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife),1,1);
				enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
			}
		}else if(lifePointsL <= 0 && lifePointsR <= 0 && who[0] == "BodyHead"){
			vurnable = "BodyHead";
			Speed = 2 + LevelManager.Level/40f;
					
			// Get Damage
		    hiteffect = Time.time;
			hitPart = who[0];
		    float tempScoreVal = 1f;
		    if(who[1] == "Player"){
				float dmgMulti = 1;
				if(BeginScript.soundOn){HittingSound.GetComponent<AudioSource>().Play();}
				if(PlayerScript.clone){dmgMulti = PlayerScript.cloneDmg/100;}
				
				int randomChance = Random.Range(1, 100);
				if(PlayerScript.GetCritical()>=randomChance){
					tempScoreVal = PlayerScript.getDmg()*2*dmgMulti*PlayerScript.GetScater();
					criticaltext.transform.position = transform.position;
					Instantiate(criticaltext);
				}else{
					tempScoreVal = PlayerScript.getDmg()*dmgMulti*PlayerScript.GetScater();
				}
				randomChance = Random.Range(1, 100);
			}
			
			hiteffectshield = false;
			if(hitPart=="leftSide1"){
				lifePointsL -= tempScoreVal;
				if(lifePointsL<=0){
					if(lifePointsR <= 0 && lifePointsL <= 0){
						Debug.Log(11111);
						GameObject.Find("TransformBamToDoppler").GetComponent<Animation>().Play();
					}
					lifePointsL = 0;
					expPreff.transform.position = myTransform.Find("BAM1_group").Find("leftSide1").position;

					Destroy(spn1.gameObject);
					Destroy(myTransform.Find("BAM1_group").Find("leftSide1").gameObject);
					Destroy(Instantiate(expPreff),5);
				}
			}else if(hitPart == "rightSide1"){
				lifePointsR -= tempScoreVal;
				if(lifePointsR<=0){
					if(lifePointsR <= 0 && lifePointsL <= 0){
						Debug.Log(11111);
						GameObject.Find("TransformBamToDoppler").GetComponent<Animation>().Play();
					}
					lifePointsR = 0;
					expPreff.transform.position = myTransform.Find("BAM1_group").Find("rightSide1").position;

					Destroy(spn2.gameObject);
					Destroy(myTransform.Find("BAM1_group").Find("rightSide1").gameObject);
					Destroy(Instantiate(expPreff),5);
				}
			}else if(hitPart=="BodyHead"){
				lifePointsB -= tempScoreVal;
				if(lifePointsB<=0){
					lifePointsB = 0;
					myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().enabled = false;
					expPreff.transform.position = myTransform.Find("BAM1_group").Find("BodyHead").position;

					Destroy(myTransform.Find("BAM1_group").Find("BodyHead").gameObject);
					Destroy(Instantiate(expPreff),5);
				}
			}
			lifePoints = lifePointsL+lifePointsR+lifePointsB+1;
			if(enemyHealth!= null && startLife != 0 && enemyHealth.GetChild(0) != null) {
				enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife),1,1);
				enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
			}
		}else{
			// Hits on closed parts only play a ding.
			if(BeginScript.soundOn){DingSound.GetComponent<AudioSource>().Play();}
		}
		}
	}
	/// <summary>
	/// When the ship has no children left, it switches to running away and fades the music back.
	/// </summary>
	private void OnParticleCollision(GameObject som){
		if (transform.childCount == 0) {
			runAway = true;
			StartCoroutine("FadeInOut2");
		}
		
	}
	/// <summary>
	/// Caches the current segment's coordinates for Move's curve math.
	/// </summary>
	private void SetPoints(){
		StartX=StartP.position.x; StartY=StartP.position.y;
		EndX=EndP.position.x; EndY=EndP.position.y;
		ControlX=ControlP.position.x; ControlY=ControlP.position.y;
		ControlX2=ControlP2.position.x; ControlY2=ControlP2.position.y;
		calculateDistance();
	}
	
	/// <summary>
	/// Each DefPath child is one segment whose children 0–3 are start, first control, second
	/// control and end. The index wraps, so with 3 segments a currentPoint of 3 loads segment 0
	/// again.
	/// </summary>
	private void GetNewPoints(){
		if(DefPath != null){
			if ( currentPoint == -1 ){
				StartP = DefPath.transform.GetChild(0).GetChild(0);
			}else{
				if(DefPath.transform.GetChildCount() <= currentPoint){currentPoint = 0;}
				StartP = DefPath.transform.GetChild(currentPoint).GetChild(0);
				ControlP = DefPath.transform.GetChild(currentPoint).GetChild(1);
				ControlP2 = DefPath.transform.GetChild(currentPoint).GetChild(2);
				EndP = DefPath.transform.GetChild(currentPoint).GetChild(3);
				SetPoints();
				currentPoint++;
			}
		}
	}
	
	/// <summary>
	/// Approximates the Bezier arc length by sampling t = 0, 0.05, …, 1 and summing the 20 chord
	/// lengths. dd0 and dt0 hold the previous sample's x and y.
	/// </summary>
	private float calculateDistance(){
		float val1;
		int node,nodes;
		float xx,yy;
		float dt0=0f,dd0=0f,dtemp=0f;
		float slength=0f;
		
		nodes=20;
		for (node=0;node<=nodes;node++)
		{
			val1= (float)node/(float)nodes;
			xx=Mathf.Pow ((1-val1),3)*StartX+3*Mathf.Pow((1-val1),2)*(val1)*ControlX+3*(1-val1)*(Mathf.Pow(val1,2))*ControlX2+(Mathf.Pow(val1,3))*EndX;
			yy=Mathf.Pow ((1-val1),3)*StartY+3*Mathf.Pow((1-val1),2)*(val1)*ControlY+3*(1-val1)*(Mathf.Pow(val1,2))*ControlY2+(Mathf.Pow(val1,3))*EndY;
			if(node>0)
			{
				float dx=xx-dd0;
				dtemp=yy-dt0;
				slength=slength+Mathf.Sqrt((dx*dx)+(dtemp*dtemp));
			}
			dd0=xx;
			dt0=yy;
		}
		return slength;
	}
	/// <summary>
	/// Replaces the followed path; currentPoint keeps its value.
	/// </summary>
	private void SetPath(GameObject path){
		DefPath = path;
		
		
	}
		
	/// <summary>
	/// Opens the side panels that still have health, then launches five waves from a randomly
	/// chosen side. Each wave spawns a small enemy, a charger and a bigger enemy. After 4–7 s it
	/// closes the panels, clears vurnable and releases stop.
	/// </summary>
	IEnumerator SpawnHelpers(){
		stop = true;
		
		GameObject pathCopter = pathC1;
		GameObject path = path1;
		float Number = Random.Range(0f,10f);
		yield return new WaitForSeconds(1);

		if(lifePointsR > 0){
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].speed = 1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].time = 0;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].layer = 1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle0");
			SteamRight.Play();
		}
		if(lifePointsL > 0){
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].speed = 1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].time = 0;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].layer = 2;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle1");
			SteamLeft.Play();	
		}
		if(BeginScript.soundOn){BossSteamSound.GetComponent<AudioSource>().Play();}
		for (int i = 0; i < 5; i++) {
			// Each wave waits out stun or freeze before spawning.
			while(stunned || freezed){yield return null;}
			Number = Random.Range(0f,10f);
			// A dead side forces the roll onto the other one: 6–10 selects the right spawner, 0–4
			// the left.
			if (lifePointsL <= 0) {
				Number = Random.Range(6f,10f);
			}
			if (lifePointsR <= 0) {
				Number = Random.Range(0f,4f);
			}
			Vector3 spawnPosition = myTransform.position;
			Quaternion rott = myTransform.rotation;
			if (Number > 5) {
				if(vurnable == string.Empty && BeginScript.soundOn){BossSteamSound.GetComponent<AudioSource>().Play();}
				vurnable = "leftSide1rightSide1";
				StartCoroutine ("ChargeSpawn",SpawnerRight);
				if (myTransform.Find ("SpawnR") != null) {
					SpawnerLeft.enabled = false;
					spawnPosition = spawnR.position;
					rott = spawnR.rotation;
					angle = Mathf.Atan2(myTransform.Find ("SpawnR").position.y, myTransform.Find ("SpawnR").position.x) * Mathf.Rad2Deg;	
					// The quadrant of the spawn point picks the paths. For example, SpawnR at
					// (3,2) uses pathC4 and path2.
					if(myTransform.Find ("SpawnR").position.x > 0){
						if(myTransform.Find ("SpawnR").position.y > 0){
							pathCopter = pathC4;
							path = path2;
						}else{
							pathCopter = pathC3;
							path = path4;
						}		
					}else{
						if(myTransform.Find ("SpawnR").position.y > 0){
							pathCopter = pathC2;
							path = path3;
						}else{
							pathCopter = pathC1;
							path = path1;
						}
					}
				}
			} else {
				vurnable = "leftSide1rightSide1";
				stunTimer = Time.time;
				StartCoroutine ("ChargeSpawn",SpawnerLeft);
				if (myTransform.Find ("SpawnL") != null) {
					SpawnerRight.enabled = false;
					angle = Mathf.Atan2(myTransform.Find ("SpawnL").position.y, myTransform.Find ("SpawnL").position.x) * Mathf.Rad2Deg;	
					spawnPosition = spawnL.position;
					rott = spawnL.rotation;
					if(myTransform.Find ("SpawnL").position.x > 0){
						if(myTransform.Find ("SpawnL").position.y > 0){
							pathCopter = pathC1;
							path = path7;
						}else{
							pathCopter = pathC2;
							path = path6;
						}		
					}else{
						if(myTransform.Find ("SpawnL").position.y > 0){
							pathCopter = pathC3;
							path = path5;
						}else{
							pathCopter = pathC4;
							path = path8;
						}
					}	
				}
			}
			GameObject nn = (GameObject)Instantiate(smallennemy);
			nn.transform.position = spawnPosition;
			if (angle < 0) {
				angle = 360f + angle;
			}
			if (angle >= 90f) {
				angle = angle - 90;
			} else {
				angle = 270f + angle;
			}
			// Path objects are shared scene objects, so moving their first start point to the
			// spawn position makes each new helper's path begin where it appears.
			path.transform.GetChild(0).GetChild(0).position = spawnPosition;
			nn.SendMessage("SetPath",path);
			yield return new WaitForSeconds(0.01f);
			/// Attacking Enemy
			Chargerennemy.transform.position = spawnPosition;
			GameObject pathtoBe;
			if (Number > 5) {
				if(myTransform.Find ("SpawnR") != null){
					angle = Mathf.Atan2(myTransform.Find ("SpawnR").position.y, myTransform.Find ("SpawnR").position.x) * Mathf.Rad2Deg;	
					if (angle < 0) {
						angle = 360f + angle;
					}
					if (angle >= 90f) {
						angle = angle - 90;
					} else {
						angle = 270f + angle;
					}
					// Turns the charger path outward from the origin using the same angle mapping
					// as Move, then anchors its start on the spawner.
					pathChargR.transform.rotation = Quaternion.RotateTowards(pathChargR.transform.rotation, Quaternion.Euler(0,0,angle), 360);
					pathChargR.transform.GetChild(0).GetChild(0).position = myTransform.Find ("SpawnR").position;
				}
				pathtoBe = pathChargR;
			}else{
				if(myTransform.Find ("SpawnL") != null){
					angle = Mathf.Atan2(myTransform.Find ("SpawnL").position.y, myTransform.Find ("SpawnL").position.x) * Mathf.Rad2Deg;	
					if (angle < 0) {
						angle = 360f + angle;
					}
					if (angle >= 90f) {
						angle = angle - 90;
					} else {
						angle = 270f + angle;
					}
					pathChargL.transform.rotation = Quaternion.RotateTowards(pathChargL.transform.rotation, Quaternion.Euler(0,0,angle), 360);
					pathChargL.transform.GetChild(0).GetChild(0).position = myTransform.Find ("SpawnL").position;
				}
				pathtoBe = pathChargL;
			}
			GameObject nov = (GameObject)Instantiate (Chargerennemy);
			nov.GetComponent<ChargerScriptHard>().SettPath(pathtoBe,rott);
			yield return new WaitForSeconds(0.01f);
			// End
			GameObject n = (GameObject)Instantiate(biggerennemy);
			n.transform.position = spawnPosition;
			n.SendMessage("SetPath",pathCopter);
			yield return new WaitForSeconds(1.2f);
		}
		yield return new WaitForSeconds(Random.Range(4f,7f));
		/// Restore
		if(lifePointsR > 0){
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].speed = -1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].time = myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].length;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].layer = 1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode = WrapMode.ClampForever;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle0");
		}
		if(lifePointsL > 0){
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].speed = -1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].time = myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].length;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].layer = 2;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode = WrapMode.ClampForever;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle1");
		}
		// Clearing stop lets Move resume Bezier travel and lets MotherShipStuff continue its
		// cycle.
		vurnable = string.Empty;
		stop = false;
		yield return new WaitForSeconds(0.00001f);
		SpawnerLeft.enabled = false;
		SpawnerRight.enabled = false;
	}
	
}
