/*
 * Runs a three-part boss whose left side, right side and body each hold their own health pool,
 * with the vurnable string naming which parts a hit may damage at a given moment. SetVariables
 * sizes the pools and starts the MotherShipStuff loop. In the first phase, Move walks the boss
 * along a chain of cubic Bezier segments while the loop alternates SpawnHelpers waves, which open
 * both sides to damage, with pauses. ChildCollision and ASD subtract damage, destroy parts that
 * reach zero and refresh the health bar. Once both sides are gone, Move switches to
 * screen-crossing passes that spawn chargers, broken up by Hurl attacks that end after a quarter
 * of startLife is lost; the flags stop, firing and dontMove and the Goal marker carry state
 * between Move and the coroutines.
 */
using UnityEngine;
using System.Collections;

public class MothershipScript : EnemyScript {
	public GameObject WeaponPrefab;
	private GameObject BossSteamSound;
	private GameObject DingSound;
	private GameObject BossMusic;
	GameObject weap;
	private ParticleSystem SteamRight;
	private ParticleSystem SteamLeft;
	/// <summary>
	/// Separate health for the left side, right side and body; ChildCollision and ASD set each to 0
	/// when it runs out, and lifePoints is rebuilt from their sum.
	/// </summary>
	float lifePointsL;
	float lifePointsR;
	float lifePointsB;
	/// <summary>
	/// Destination paths for small enemies, picked in SpawnHelpers by which spawner fires and the
	/// quadrant its spawn point is in.
	/// </summary>
	public GameObject path1;public GameObject path2;public GameObject path3;public GameObject path4;public GameObject path5;public GameObject path6;public GameObject path7;public GameObject path8;
	/// <summary>
	/// Paths for the bigger enemy, picked in SpawnHelpers by the same spawner and quadrant test as
	/// path1 to path8.
	/// </summary>
	public GameObject pathC1;public GameObject pathC2;public GameObject pathC3;public GameObject pathC4;
	GameObject pathChargL;
	GameObject pathChargR;
	public GameObject smallennemy;
	public GameObject biggerennemy;
	Transform spawnR;
	Transform spawnL;
	Renderer SpawnerLeft;Renderer SpawnerRight;
	public ParticleSystem Poz;
	public ParticleSystem Poz2;
	bool life90;
	bool life60;
	bool life30;
	public GameObject Chargerennemy;
	public GameObject Dopler;
	ParticleSystem StunedAnim2;
	bool runAway;
	private Transform spn1;
	private Transform spn2;
	public bool dontDuplicate;
	public bool isImage;
	float OldSpeed;
	float angle;
	/// <summary>
	/// Set by SpawnHelpers for the length of a spawn wave; while it is true Move leaves the boss
	/// where it is on its path, and MotherShipStuff waits. FireWeapon also clears it.
	/// </summary>
	bool stop;
	Transform StartP;
	Transform ControlP;
	Transform ControlP2;
	Transform EndP;
	/// <summary>
	/// Points of the current Bezier segment, copied from the path transforms by SetPoints so Move
	/// can evaluate the curve without reading transforms at each step.
	/// </summary>
	float StartX;
	float StartY;
	float ControlX;
	float ControlY;
	float ControlX2;
	float ControlY2;
	float EndX;
	float EndY;
	float CurveX;
	float CurveY;
	float BezierDistance;
	/// <summary>
	/// Curve parameter in 0..1 for the current segment; Move resets it to 0 and loads the next
	/// segment when it reaches 1.
	/// </summary>
	float BezierTime;
	float OneMinus;
	Material Flash;
	Material Flash2;
	Material originalMat1;
	Material originalMat2;
	Renderer GunFlash;
	public GameObject Dirigible;
	MothershipScript skripta;
	public int imageNumber;
	/// <summary>
	/// Part names that may take damage, tested with Contains: "leftSide1rightSide1" opens both
	/// sides at once, "BodyHead" opens the body, and an empty string opens nothing.
	/// </summary>
	string vurnable=string.Empty;
	/// <summary>
	/// Number of crossing passes Move makes before a Hurl; it grows by one after each Hurl, so the
	/// cycles run 2, 3, 4 passes and so on.
	/// </summary>
	int actionRepeatCount=2;
	int actionRepeatCurrent;
	/// <summary>
	/// (0, 0, 723) serves as the "no goal" marker in Move; any other value is a destination the
	/// boss is flying to.
	/// </summary>
	public Vector3 Goal = Vector3.back * -723;

	/// <summary>
	/// Gates all second-phase movement in Move; READI sets it.
	/// </summary>
	bool readyToStart;
	/// <summary>
	/// Set by Hurl so Move does not drive the boss while Hurl positions it; runAway2 clears it.
	/// </summary>
	bool dontMove;
	bool sombool;
	/// <summary>
	/// Set once both sides are destroyed; it switches Move from path following to second-phase
	/// passes and is not cleared again here.
	/// </summary>
	bool movingCrazy;
	float stunTimer;
	public GameObject in1; public GameObject in2;
	public GameObject DefPath2;
	public MothershipScript parent;
	/// <summary>
	/// Index of the next path segment GetNewPoints will load; -1 means the boss is still flying to
	/// the path's first point.
	/// </summary>
	int currentPoint = -1;
	string hitPart = string.Empty;
	/// <summary>
	/// Set by MotherShipStuff before it starts FireWeapon and cleared by FireWeapon at its end; the
	/// loop waits on it.
	/// </summary>
	bool firing = true;
	/// <summary>
	/// Body flash material, made once from originalMat2 when first needed and reused for every
	/// later body hit.
	/// </summary>
	Material hitMat2;
	/// <summary>
	/// Tints the part named by hitPart: val is turned into a brightness gg, and -1 restores the
	/// original material. Both side branches restore originalMat, which SetVariables takes from
	/// BodyHead. An empty hitPart, as left after a part is destroyed, returns at once.
	/// </summary>
	public override void AnimateHit(float val){
		if (hitPart == string.Empty)
			return;
		if (hitPart== "leftSide1") {
			Material mt = HitMaterial();
			if(val!=-1){
				// Brightness falls as val rises: val 0 gives 5, val 0.2 gives 1 and val 0.25 gives
				// 0.
				float gg=5-20*val;
				mt.SetColor("_Color",new Color(gg,gg,gg,1));
				myTransform.Find("BAM1_group").Find("leftSide1").Find("bodyBackLeft").GetComponent<Renderer>().material=mt;
				myTransform.Find("BAM1_group").Find("leftSide1").Find("bodySideLeft").GetComponent<Renderer>().material=mt;
			}else{
				myTransform.Find("BAM1_group").Find("leftSide1").Find("bodyBackLeft").GetComponent<Renderer>().material=originalMat;
				myTransform.Find("BAM1_group").Find("leftSide1").Find("bodySideLeft").GetComponent<Renderer>().material=originalMat;
			}
			return;
		}else if (hitPart== "rightSide1") {
			Material mt = HitMaterial();
			if(val!=-1){
				float gg=5-20*val;
				mt.SetColor("_Color",new Color(gg,gg,gg,1));
				myTransform.Find("BAM1_group").Find("rightSide1").Find("bodyBackRight").GetComponent<Renderer>().material=mt;
				myTransform.Find("BAM1_group").Find("rightSide1").Find("bodySideRight").GetComponent<Renderer>().material=mt;
			}else{
				myTransform.Find("BAM1_group").Find("rightSide1").Find("bodyBackRight").GetComponent<Renderer>().material=originalMat;
				myTransform.Find("BAM1_group").Find("rightSide1").Find("bodySideRight").GetComponent<Renderer>().material=originalMat;
			}
			return;
		}else{
			if (hitMat2 == null) hitMat2 = new Material(originalMat2);
			Material mt = hitMat2;
			if(val!=-1){
				float gg=5-20*val;
				mt.SetColor("_Color",new Color(gg,gg,gg,1));
				myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().material=mt;
			}else{
				myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().material=originalMat2;
			}
		}
	}
	/// <summary>
	/// Delays the ice blast: ASD applies its damage one second later.
	/// </summary>
	public void SuperIceM(){
		Invoke("ASD", 1f);
	}
	/// <summary>
	/// Applies one ice blast. For the boss itself, damage of iceDmg times chargedBlast goes to
	/// every part named in vurnable, so during a spawn wave both sides take it. For a mirror image,
	/// the body is destroyed outright whatever vurnable holds.
	/// </summary>
	private void ASD(){
		if (!isImage) {
			SpawnerLeft.enabled = false;
			SpawnerRight.enabled = false;
			if (vurnable != string.Empty) {
				float damage = 1f * PlayerScript.iceDmg * PlayerScript.chargedBlast;

				if (vurnable.Contains ("leftSide1")) {
					lifePointsL -= damage;
					// The SpawnL check keeps a later blast from destroying a side again, since its
					// spawn point is destroyed along with it.
					if (lifePointsL <= 0 && myTransform.Find ("SpawnL") != null) {
						// Whichever side falls last sets Speed to 2 and starts Transformation.
						if (lifePointsR <= 0) {
							Speed = 2f;
							StartCoroutine ("Transformation");
						}
						lifePointsL = 0;
						expPreff.transform.position = myTransform.Find ("SpawnL").transform.position;
						if (vurnable.Contains ("leftSide1")) {
							hitPart = string.Empty;
						}
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;

						Destroy (spn1.gameObject);
						Destroy (myTransform.Find ("BAM1_group").Find ("leftSide1").gameObject);
						Destroy (Instantiate (expPreff), 5f);
					}
				}
				if (vurnable.Contains ("rightSide1")) {
					lifePointsR -= damage;
					if (lifePointsR <= 0 && myTransform.Find ("SpawnR") != null) {
						if (lifePointsL <= 0) {
							Speed = 2f;
							StartCoroutine ("Transformation");
						}
						lifePointsR = 0f;
						expPreff.transform.position = myTransform.Find ("SpawnR").transform.position;
						if (vurnable.Contains ("rightSide1")) {
							hitPart = string.Empty;
						}
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						Destroy (spn2.gameObject);
						Destroy (myTransform.Find ("BAM1_group").Find ("rightSide1").gameObject);
						Destroy (Instantiate (expPreff), 5f);
					}
				}
				if (vurnable.Contains ("BodyHead")) {	
					lifePointsB -= damage;
					if (lifePointsB <= 0) {
						SpawnerLeft.enabled = false;
						SpawnerRight.enabled = false;
						lifePointsB = 0;
						myTransform.Find ("Holder").Find ("assaultBot").GetComponent<Renderer> ().enabled = false;

						expPreff.transform.position = myTransform.Find ("BAM1_group").Find ("BodyHead").transform.position;
						if (vurnable.Contains ("BodyHead")) {
							hitPart = string.Empty;
						}
						Destroy (myTransform.Find ("BAM1_group").Find ("BodyHead").gameObject);
						Destroy (Instantiate (expPreff), 5f);
					}
				}
				// The +1 keeps the total above zero when all three pools are at zero; for example
				// L 0, R 0 and B 200 give 201.
				lifePoints = lifePointsL + lifePointsR + lifePointsB + 1;
			}
		} else {
			// Images hold no side health, since setLots zeroes both sides, so this empties
			// lifePoints before the body is removed.
			lifePoints -= lifePoints;
			lifePointsB = 0;
			myTransform.Find ("Holder").Find ("assaultBot").GetComponent<Renderer> ().enabled = false;
			expPreff.transform.position = myTransform.Find ("BAM1_group").Find ("BodyHead").transform.position;
			if (hitPart == "BodyHead") {
				hitPart = string.Empty;
			}
			StopCoroutine ("ChargeSpawn");
			Destroy (myTransform.Find ("BAM1_group").Find ("BodyHead").gameObject);
			if (BeginScript.soundOn)
				ExplosionSound.GetComponent<AudioSource> ().Play ();

			Destroy (Instantiate (expPreff), 5f);


			// With all pools at zero this sets lifePoints to 1, so the bar below shows
			// 1/startLife.
			lifePoints = lifePointsL + lifePointsR + lifePointsB + 1;
			// Bar width is lifePoints/startLife clamped to 0..1, and the texture is scaled by the
			// same ratio; startLife 3002 and lifePoints 1501 give a half-width bar. The startLife
			// test keeps the ratio from dividing by zero.
			if (enemyHealth != null && startLife != 0 && enemyHealth.GetChild (0) != null) {
				enemyHealth.localScale = new Vector3 (Mathf.Clamp01 (lifePoints / startLife), 1, 1);
				enemyHealth.GetChild (0).transform.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (lifePoints / startLife, 1);
			}	

		}
	}
	/// <summary>
	/// Restarts the main loop and closes each side by playing its idle animation backwards from the
	/// last frame, the reverse of the opening in SpawnHelpers. vurnable is cleared unless it is
	/// exactly "BodyHead".
	/// </summary>
	public override void StartCorutines(){
		StartCoroutine ("MotherShipStuff");
		// The combined "leftSide1rightSide1" that SpawnHelpers writes is not equal to "leftSide1",
		// so it passes this test.
		if (vurnable != "leftSide1") {
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].speed = -1.0F;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].time = myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].length;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].wrapMode = WrapMode.PingPong;
			myTransform.Find ("BAM1_group").GetComponent<Animation> ().Play ("idle0", PlayMode.StopAll);
		}
		if (vurnable != "rightSide1") {
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].speed = -1.0F;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].time = myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].length;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].wrapMode = WrapMode.PingPong;
			// StopSameLayer leaves idle0 running once SpawnHelpers has put the two idle animations
			// on layers 1 and 2.
			myTransform.Find ("BAM1_group").GetComponent<Animation> ().Play ("idle1", PlayMode.StopSameLayer);
		}
		if (vurnable != "BodyHead") {
			vurnable = string.Empty;
		}
	}


	/// <summary>
	/// Loops the cannon flash through alphas 0.4, 0.5 and 0.9 every 0.05 s; it never ends by
	/// itself, and FireWeapon stops it by name.
	/// </summary>
	IEnumerator ChargeFlash(){
		GunFlash.enabled=true;
		Flash.color=new Color(1,1,1,0.1f);
		GunFlash.sharedMaterial=Flash;

		while(true){
			Flash.color=new Color(1,1,1,0.4f);
			GunFlash.sharedMaterial=Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color=new Color(1,1,1,0.5f);
			GunFlash.sharedMaterial=Flash;
			yield return new WaitForSeconds(0.05f);
			Flash.color=new Color(1,1,1,0.9f);
			GunFlash.sharedMaterial=Flash;
			yield return new WaitForSeconds(0.05f);
		}
	}
	/// <summary>
	/// Fades a spawner glow in from alpha 0.2 to 1 over five 0.05 s steps, on a fresh copy of its
	/// material. A glow that is already visible is left as it is, but the first BAM1_group child's
	/// collider is enabled either way.
	/// </summary>
	IEnumerator ChargeSpawn(Renderer wwhat){
		myTransform.Find ("BAM1_group").GetChild (0).GetComponent<Collider>().enabled=true;
		if(!wwhat.GetComponent<Renderer>().enabled){
			wwhat.enabled=true;
			Flash2=new Material(wwhat.sharedMaterial);
			Flash2.color=new Color(1,1,1,0.1f);
			wwhat.sharedMaterial=Flash2;
			Flash2.color=new Color(1,1,1,0.2f);
			wwhat.sharedMaterial=Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color=new Color(1,1,1,0.4f);
			wwhat.sharedMaterial=Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color=new Color(1,1,1,0.6f);
			wwhat.sharedMaterial=Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color=new Color(1,1,1,0.8f);
			wwhat.sharedMaterial=Flash2;
			yield return new WaitForSeconds(0.05f);
			Flash2.color=new Color(1,1,1,1);
			wwhat.sharedMaterial=Flash2;
			yield return new WaitForSeconds(0.05f);
		}
	}
	/// <summary>
	/// Cross-fades from the regular music to the boss music. AudioSource.volume is clamped to 0..1,
	/// so the first loop ends when the subtraction reaches 0: a full-volume track takes about 2 s
	/// at 0.5 per second, and the boss track then needs about 4 s at 0.25 per second. Both objects
	/// are looked up by name on every step.
	/// </summary>
	IEnumerator FadeInOut(){
		while (GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume != 0) {
			GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume -= 0.5f * Time.deltaTime;
			yield return new WaitForSeconds (Time.deltaTime);
		}
		while (GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume < 1.0f) {
			GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume += 0.25f * Time.deltaTime;
			yield return new WaitForSeconds (Time.deltaTime);
		}
	}
	/// <summary>
	/// Reverse of FadeInOut, started when the boss loses all its parts or is hit by particles with
	/// no children left.
	/// </summary>
	IEnumerator FadeInOut2(){
		while (GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume != 0) {
			GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume -= 0.5f * Time.deltaTime;;
			yield return new WaitForSeconds (Time.deltaTime);
		}
		while (GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume < 1.0f) {
			GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume += 0.25f * Time.deltaTime;;
			yield return new WaitForSeconds (Time.deltaTime);
		}

	}
	/// <summary>
	/// Caches child parts and scene objects, sizes the health pools from LevelManager.Level and
	/// starts the main loop. Images skip the health setup and the music fade, because setLots gives
	/// them their parent's values.
	/// </summary>
	protected override void SetVariables ()
	{
		skripta=myTransform.GetComponent<MothershipScript>();
		StunedAnim2 = myTransform.Find ("Stuned2").transform.GetComponent<ParticleSystem> ();
		SpawnerLeft=myTransform.Find ("spawn_glowL").GetComponent<Renderer> ();
		SpawnerRight=myTransform.Find ("spawn_glowR").GetComponent<Renderer> ();
		PlayerScript.Boss = true;
		if (!isImage) {
			StartCoroutine ("FadeInOut");
		}
		pathChargL = GameObject.Find("PathMotherL");
		pathChargR = GameObject.Find("PathMotherR");
		spawnL = myTransform.Find ("SpawnL");
		spawnR = myTransform.Find ("SpawnR");
		SteamRight = myTransform.Find ("SteamRight").transform.GetComponent<ParticleSystem> ();
		SteamLeft = myTransform.Find ("SteamLeft").transform.GetComponent<ParticleSystem> ();
		BossMusic = GameObject.Find ("MusicBoss");
		BossSteamSound = GameObject.Find ("BossSteamSound");
		DingSound = GameObject.Find ("DingSound");
		GunFlash=myTransform.Find("Flash").GetComponent<Renderer>();
		Flash=new Material(GunFlash.sharedMaterial);
		Flash2=new Material(SpawnerRight.sharedMaterial);
		pointValue = 100f;

		WeaponDmg = LevelManager.Level;
		// Speed rises by 0.025 per level: level 20 gives 1.3.
		Speed = 0.8f + LevelManager.Level / 40f;
	
		if (!isImage) {
			// Level 5 gives 501 for each side and 2000 for the body, so lifePoints and startLife
			// become 3002.
			lifePointsR = lifePointsL = 1 + LevelManager.Level * 100;
		}
		if (!isImage) {
			lifePointsB = 1500 + LevelManager.Level * 100; }
		
	if(!isImage){
			lifePoints = lifePointsB + lifePointsL + lifePointsR;
		}
		
		if (!isImage) {
			startLife = lifePoints;
			hitDmg = 2;	}
		GetNewPoints ();
		if (!isImage)
			GetComponent<Collider> ().enabled = true;
		// originalMat comes from BodyHead but is also what AnimateHit restores on both sides.
		originalMat=myTransform.Find("BAM1_group").Find("BodyHead").GetComponent<Renderer>().sharedMaterial;
		originalMat2=myTransform.Find("Holder").Find("assaultBot").GetComponent<Renderer>().sharedMaterial;

		spn1 = myTransform.Find ("SpawnL");
		spn2 = myTransform.Find ("SpawnR");
		StartCoroutine ("MotherShipStuff");
		weap = myTransform.Find ("Cannon").gameObject;
		textPos = new Vector3 (0.6f, 3.82f, -5.251973f);
		if (!isImage) {
			GetComponent<Collider> ().enabled = true;
			myTransform.Find ("BAM1_group").GetChild (0).GetComponent<Collider> ().enabled = true;
		}

	}
	/// <summary>
	/// Turns on second-phase movement in Move and hides the full health bar.
	/// </summary>
	void READI(){
		readyToStart=true;
		FullHP.gameObject.SetActive (false);
	}
	/// <summary>
	/// After a 2 s delay, spawns 3 + Level/20 chargers from the boss's current position, 1 to 3.1 s
	/// apart; level 40 gives 5. Move stops it as soon as the boss reaches its Goal, so a short pass
	/// may spawn fewer.
	/// </summary>
	IEnumerator SpawnMinions(){
		yield return new WaitForSeconds (2);
		int spawnn=0;
		while(spawnn<3+LevelManager.Level/20){
				GameObject nov = Instantiate (Chargerennemy);
				nov.transform.position = myTransform.position;
				nov.GetComponent<ChargerScript> ().chargerL = true;
				nov.transform.Find("Particle System").GetComponent<ParticleSystem> ().Play ();
				nov.transform.Find("Particle System2").GetComponent<ParticleSystem> ().Play ();
			spawnn++;
				yield return new WaitForSeconds(Random.Range(1.0f,3.1f));
		}
	}
	/// <summary>
	/// Second-phase attack. The boss appears at x = 7 or -7 facing inward, flies in to x = ±5,
	/// holds for 100 frames and then fires Bite bursts. runAway2, started here, ends the attack.
	/// </summary>
	IEnumerator Hurl(){
		FullHP.gameObject.SetActive (true);FullHP.transform.localPosition = new Vector3 (0.0177f, 1.01f, -0.3229f);
		Effects.GetComponent<Renderer> ().material.color = Color.white;
		myTransform.localScale = Vector3.one;
		dontMove = true;
		float helpY=0;

		// Equal odds of entering from the right (7) or the left (-7); the z rotation is 90 on the
		// left and 270 on the right.
		float helpX=(Random.Range(0,10)<5?1:-1)*7;
		Vector3 newPosition=new Vector3(helpX,helpY,0);
		myTransform.position=newPosition;
		myTransform.eulerAngles=new Vector3(0,0,(helpX<0?90:270));
		// Goal is the far side; Move only flies there after runAway2 clears dontMove.
		Goal= new Vector3(-helpX,helpY,0);
		GetComponent<Collider> ().enabled = false;
		StartCoroutine ("runAway2");
		// Stops at |x| = 5 on the entry side; Mathf.Sign(helpX) picks which side.
		while (Mathf.Abs(myTransform.position.x)>5) {
			myTransform.position = Vector3.MoveTowards (myTransform.position,Vector3.right*5*Mathf.Sign(helpX), Speed * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}

		// Counts 100 frames rather than seconds, so the pause is shorter at higher frame rates.
		float cnamt = 0;
		while (cnamt < 100) {
			yield return new WaitForEndOfFrame ();
			cnamt++;
		}
		StartCoroutine ("Bite");
	}
	/// <summary>
	/// Repeats forever: three cannon shots, each flashing up to alpha 0.9 and emitting one
	/// particle, then the flash fades to 0 and is hidden, followed by about a second of quiet.
	/// runAway2 or the StopAllCoroutines in Move stops it.
	/// </summary>
	IEnumerator Bite(){
		while (true) {
			GunFlash.enabled = true;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.6f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.03f);
			weap.GetComponent<ParticleEmitter> ().Emit (1);
			Flash.color = new Color (1, 1, 1, 0.6f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.3f);
			GunFlash.sharedMaterial = Flash;
			Flash.color = new Color (1, 1, 1, 0.6f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.03f);
			weap.GetComponent<ParticleEmitter> ().Emit (1);
			Flash.color = new Color (1, 1, 1, 0.6f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.3f);
			GunFlash.sharedMaterial = Flash;
			Flash.color = new Color (1, 1, 1, 0.6f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.9f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.03f);
			weap.GetComponent<ParticleEmitter> ().Emit (1);
			Flash.color = new Color (1, 1, 1, 0.6f);
			GunFlash.sharedMaterial = Flash;	
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0.3f);
			GunFlash.sharedMaterial = Flash;
			yield return new WaitForSeconds (0.05f);
			Flash.color = new Color (1, 1, 1, 0);
			GunFlash.sharedMaterial = Flash;
			GunFlash.enabled = false;

			yield return new WaitForEndOfFrame ();

			yield return new WaitForSeconds (1f);
		}
	}
	/// <summary>
	/// Ends a Hurl once the boss has lost a quarter of startLife since the Hurl began; startLife
	/// 3002 needs 750.5 damage. If the boss is still alive, it drops its collider and health bar,
	/// stops the attack and lets Move fly it to Goal.
	/// </summary>
	IEnumerator runAway2(){
		float lifeVal=lifePoints;
		while (lifeVal - lifePoints < startLife * 0.25f) {
			yield return null;
		}
		if (lifePoints > 0) {
			GetComponent<Collider> ().enabled = false;
			FullHP.gameObject.SetActive (false);
			StopCoroutine ("Hurl");
			StopCoroutine ("Bite");
			dontMove = false;
			float maxHu = 1;
			Effects.GetComponent<Renderer> ().material.color = Color.white;
			// Darkens and shrinks the boss by 0.03 every two frames, from 1 down to the last value
			// above 0.7.
			while (maxHu > 0.7f) {
				Effects.GetComponent<Renderer> ().material.color = new Color (maxHu, maxHu, maxHu, 1);
				myTransform.localScale = Vector3.one * maxHu;
				maxHu -= 0.03f;
				yield return new WaitForEndOfFrame ();
				yield return new WaitForEndOfFrame ();
			}
		}

	}
	/// <summary>
	/// Per-frame movement, by phase. While either side lives, the boss follows its path; with both
	/// sides gone, it makes timed passes across the screen and Hurls. Once every BAM1_group child
	/// is destroyed, it is sent off screen and destroyed.
	/// </summary>
	public override void Move () {
		if (lifePointsL <= 0 && lifePointsR <= 0) {
			movingCrazy = true;
			if (readyToStart && !dontMove) {
				// A real Goal means a pass is under way: on arrival minion spawning stops and the
				// marker value is restored, so the next frame picks the next action.
				if (Goal != Vector3.back *-723) {
					if (!sombool) {
						myTransform.position = Vector3.MoveTowards (myTransform.position, Goal, Speed * Time.deltaTime);
						if (myTransform.position == Goal) {
								Debug.Log ("End" + Goal);
							StopCoroutine ("SpawnMinions");
								Goal = Vector3.back *-723;
							
						}
					}
				} else if (actionRepeatCount != actionRepeatCurrent) {
					// One crossing pass. Half the time it is horizontal, from x = ±10 at height
					// ±2.2..4.2 to the mirrored x; otherwise it is vertical, from y = ±10 at x
					// ±2.5..5 to the mirrored y. The main collider is off for the pass.
					actionRepeatCurrent++;
					Vector3 newPosition;
					int spawnpos = Random.Range (0, 10);
					if (spawnpos < 5) {
						float helpY = (Random.Range (0, 10) < 5 ? 1 : -1) * Random.Range (2.2f, 4.2f);
						float helpX = (Random.Range (0, 10) < 5 ? 1 : -1) * 10;
						newPosition = new Vector3 (helpX, helpY, 0);
						myTransform.position = newPosition;
						myTransform.eulerAngles = new Vector3 (0, 0, (helpX < 0 ? 90 : 270));
						Goal = new Vector3 (-helpX, helpY, 0);
						StartCoroutine ("SpawnMinions");
						Debug.Log ("st" + Goal);
						Debug.Log ("st" + Goal);

						GetComponent<Collider> ().enabled = false;
					} else {
						float helpX = (Random.Range (0, 10) < 5 ? 1 : -1) * 10;
						float helpY = (Random.Range (0, 10) < 5 ? 1 : -1) * Random.Range (2.5f, 5f);
						newPosition = new Vector3 (helpY, helpX, 0);
						myTransform.position = newPosition;
						myTransform.eulerAngles = new Vector3 (0, 0, (helpX < 0 ? 180 : 0));
						Goal = new Vector3 (helpY, -helpX, 0);
						StartCoroutine ("SpawnMinions");

						Debug.Log ("st" + Goal);
						GetComponent<Collider> ().enabled = false;
					}
				} else {
					Debug.Log("hurrrl");
					// After actionRepeatCount passes comes a Hurl, and the next cycle needs one
					// more pass.
					actionRepeatCount++;
					actionRepeatCurrent=0;
					StartCoroutine ("Hurl");
					// Hurl disables the collider before its first yield, which runs inside
					// StartCoroutine above, so this line leaves the collider on during the Hurl.
					GetComponent<Collider> ().enabled = true;
				}

			}
		}
		// With every BAM1_group child destroyed, the boss stops all coroutines and leaves; images
		// skip the music fade.
		if (myTransform.Find ("BAM1_group").GetChildCount() <= 0) {
			runAway = true;
			StopAllCoroutines ();
			if (!isImage)
				StartCoroutine ("FadeInOut2");
		}
		if (runAway) {
			GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume = 0;
			GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume = 1;
			// Moves the boss to (0, 9, 20) after setting the music volumes at once, then calls
			// Destroyy.
			myTransform.position = new Vector3 (0, 9, 20);
			if (myTransform.position.y == 9) {
				Destroyy ();
			}
			StopCoroutine ("MotherShipStuff");
		} else if (!movingCrazy) {
			// First phase. Freezing stops the main loop, and pausing stops the weapon.
			if (freezed)
				StopCoroutine ("MotherShipStuff");
			if (!LevelManager.paused) {
				// With no path, the boss closes on the origin at Speed units per second.
				if (DefPath == null) {
					//move in center
					myTransform.position = Vector3.MoveTowards (myTransform.position, Vector3.zero, Speed * Time.deltaTime);

					// The same conversion appears in each branch: the polar angle is mapped into
					// 0..360 and then lowered by 90 with wrap-around, so a boss at (0, 5) gets 0
					// and one at (5, 0) gets 270. RotateTowards with a 360-degree limit turns it
					// in one step.
					float angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
					if (angle < 0f) {
						angle = 360 + angle;
					}
					if (angle >= 90.0f) {
						angle -= 90f;
					} else {
						angle = 270f + angle;
					}
					myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0, 0, angle), 360);
				} else if (currentPoint == -1) {
					//move on path;
					myTransform.position = Vector3.MoveTowards (myTransform.position, StartP.position, Speed * Time.deltaTime);
					// Reaching the path's first point starts segment 0.
					if (myTransform.position == StartP.position) {
						currentPoint = 0;
						GetNewPoints ();
					}
					float angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
					if (angle < 0f) {
						angle = 360 + angle;
					}
					if (angle >= 90.0f) {
						angle -= 90f;
					} else {
						angle = 270f + angle;
					}
					myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0, 0, angle), 360);
				} else if (!stop) {
					// Advances the curve parameter until the next point is at least
					// Speed·deltaTime − 0.005 from the boss, so each frame covers about the same
					// distance however unevenly t maps onto the curve.
					bool crr = true;
					while (crr) {
						// The step is deltaTime squared times Speed; at 60 frames per second and
						// Speed 1, each pass of the loop adds about 1/3600.
						BezierTime = BezierTime + Time.deltaTime * Speed * Time.deltaTime;
						if (BezierTime >= 1) {
							BezierTime = 0;
							GetNewPoints ();
						}
						OneMinus = 1 - BezierTime;

						// Cubic Bezier in Bernstein form, the same formula calculateDistance uses.
						CurveX = Mathf.Pow (OneMinus, 3) * StartX + 3 * Mathf.Pow (OneMinus, 2) * BezierTime * ControlX + 3 * OneMinus * Mathf.Pow (BezierTime, 2) * ControlX2 + Mathf.Pow (BezierTime, 3) * EndX;
						CurveY = Mathf.Pow (OneMinus, 3) * StartY + 3 * Mathf.Pow (OneMinus, 2) * BezierTime * ControlY + 3 * OneMinus * Mathf.Pow (BezierTime, 2) * ControlY2 + Mathf.Pow (BezierTime, 3) * EndY;
						float checkDist = Mathf.Sqrt (Mathf.Pow (myTransform.position.x - CurveX, 2) + Mathf.Pow (myTransform.position.y - CurveY, 2));
						if (checkDist < Speed * Time.deltaTime - 0.005f) {
							crr = true;
						} else {
							crr = false;
						}
					}
					float angle = Mathf.Atan2 (myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
					if (angle < 0f) {
						angle = 360 + angle;
					}
					if (angle >= 90.0f) {
						angle -= 90f;
					} else {
						angle = 270f + angle;
					}
					// The facing angle was taken from the position before this move.
					myTransform.position = new Vector3 (CurveX, CurveY, 0);
					myTransform.rotation = Quaternion.RotateTowards (myTransform.rotation, Quaternion.Euler (0, 0, angle), 360);
				}
			} else {
				StopCoroutine ("FireWeapon");
			}
		}
	}
	/// <summary>
	/// Splits the boss into images. Hits are ignored while waitImMirroring is set. After a spin,
	/// the boss clones itself four times, each clone set up by setLots from this object. It then
	/// plays DopplerSpawn and waits it out before turning the colliders back on, firing and opening
	/// the body to damage.
	/// </summary>
	IEnumerator MirrorImage(){
		PlayerScript.waitImMirroring	=true;
		vurnable = string.Empty;
		OldSpeed = Speed;
		Flash.color = new Color (1, 1, 1, 0);
		GunFlash.sharedMaterial = Flash;
		yield return new WaitForSeconds (1f);
		StopCoroutine ("FireWeapon");
		Flash.color = new Color (1, 1, 1, 0);
		GetComponent<Collider> ().enabled = false;
		myTransform.Find ("BAM1_group").GetChild (0).GetComponent<Collider>().enabled=false;
		GunFlash.sharedMaterial = Flash;
		Speed = 0;
		myTransform.Find ("Holder").GetComponent<Animation> ().Play("crazyAnim");
		Poz.Play ();
		yield return new WaitForSeconds(1f);

		imageNumber = 4;
		yield return new WaitForSeconds (0.4f);
		Poz.Stop ();
		// The clones are made while Speed is raised; setLots sets each clone's Speed to 0 straight
		// away.
		Speed = OldSpeed*47;
		{
			GameObject help = Instantiate (gameObject);
			help.GetComponent<MothershipScript> ().setLots (currentPoint, true, skripta);
				yield return new WaitForSeconds (0.4f);
		help = Instantiate (gameObject);
		help.GetComponent<MothershipScript> ().setLots (currentPoint, true, skripta);
			yield return new WaitForSeconds (0.4f);
		help = Instantiate (gameObject);
		help.GetComponent<MothershipScript> ().setLots (currentPoint, true, skripta);
			yield return new WaitForSeconds (0.2f);
		help = Instantiate (gameObject);
		help.GetComponent<MothershipScript> ().setLots (currentPoint, true, skripta);
		}
		yield return new WaitForSeconds (0.2f);
		Poz2.Play ();
		myTransform.Find ("Holder").GetComponent<Animation> ().Stop ();
		myTransform.Find ("Holder").GetComponent<Animation> ().Play ("DopplerSpawn");
		Speed=OldSpeed;
		while (myTransform.Find ("Holder").GetComponent<Animation> ().IsPlaying ("DopplerSpawn")) {
			yield return null;
			yield return new WaitForSeconds (0.01f);
		}
		GetComponent<Collider> ().enabled = true;
		myTransform.Find ("BAM1_group").GetChild (0).GetComponent<Collider>().enabled=true;
		// The int overload of Random.Range excludes its upper bound, so this waits 1, 2 or 3
		// seconds.
		yield return new WaitForSeconds (Random.Range (1, 4));




		StartCoroutine ("FireWeapon");
		vurnable = "BodyHead";
		PlayerScript.waitImMirroring = false;

		yield return new WaitForSeconds (Random.Range (1, 4));
		vurnable = "BodyHead";
	}
	/// <summary>
	/// Main first-phase cycle. After 4 s, each round waits 2–3 s, then runs a spawn wave while a
	/// side lives or fires the cannon once both are gone, and finally closes the parts to damage
	/// and rests 7 s. Frozen or stunned rounds skip the action but still clear vurnable.
	/// </summary>
	private IEnumerator MotherShipStuff () {
		yield return new WaitForSeconds(4);

		while (true) {
			yield return new WaitForSeconds (Random.Range (2f, 3f));
			if (!freezed && !stunned) {

				if (lifePointsR <= 0 && lifePointsL <= 0) {
					vurnable = "BodyHead";
					Speed = 2f + LevelManager.Level / 40f;
				}

				if (lifePointsR > 0 || lifePointsL > 0) {
					StartCoroutine ("SpawnHelpers");
					// SpawnHelpers sets stop before its first yield, inside StartCoroutine, so
					// this wait already sees it true.
					while(stop){
						yield return null;
						yield return new WaitForSeconds (0.01f);
					}
					// Waits 3, 4 or 5 s, as the int Random.Range excludes the top.
					yield return new WaitForSeconds (Random.Range (3, 6));
				} else {
					// FireWeapon clears firing at its end, which releases this loop.
					firing = true;
						StartCoroutine ("FireWeapon");
					while(firing){
						yield return new WaitForSeconds (0.01f);
						yield return null;
					}
			}
			}
			// After a body attack this closes the body again; once both sides are gone,
			// ChildCollision reopens it with the first hit on BodyHead.
			vurnable = string.Empty;

			yield return new WaitForSeconds (7);
			yield return new WaitForSeconds (0.00001f);
		}
	}
		
	/// <summary>
	/// Charges for 1–2.5 s with ChargeFlash, hides the flash and fires one cannon particle unless
	/// scrambled; a second later it clears stop and then firing, so the code waiting on them moves
	/// on.
	/// </summary>
	private IEnumerator FireWeapon () {
		StartCoroutine ("ChargeFlash");
			yield return new WaitForSeconds(Random.Range(1f,2.5f));
		StopCoroutine ("ChargeFlash");
	
			Flash.color = new Color (1, 1, 1, 0);
			GunFlash.sharedMaterial = Flash;
			if(!scrambled)
			weap.GetComponent<ParticleEmitter> ().Emit (1);
			
		yield return new WaitForSeconds(1f);

		
		stop = false;
		yield return new WaitForSeconds(0.0001f);
		firing=false;

	}




	/// <summary>
	/// Ends a stun or freeze after forlong seconds.
	/// </summary>
	IEnumerator StunCo(int forlong){
		yield return new WaitForSeconds (forlong);
		freezed = stunned = false;

	}
	/// <summary>
	/// Handles a hit reported for a child part: who[0] is the part name and who[1] the source. A
	/// hit on a part listed in vurnable takes damage; a body hit after both sides are gone opens
	/// the body and takes damage; anything else plays the ding. Nothing happens while
	/// waitImMirroring is set.
	/// </summary>
	private void ChildCollision (string[] who) {

		if (!PlayerScript.waitImMirroring) {
			if (vurnable.Contains (who [0])) {

				hiteffect = Time.time;
				hitPart = who [0];
				// Sources other than the player deal 1 damage.
				float damage = 1;
				if (who [1] == "Player") {
					float clonefire = 1;
					if (BeginScript.soundOn)
						HittingSound.GetComponent<AudioSource> ().Play ();
					if (PlayerScript.clone) {
						// With a clone active, damage is scaled by cloneDmg / 100.
						clonefire = PlayerScript.cloneDmg / 100;
					}
					// The roll is 1..99, so a GetCritical() of 25 gives a critical on 25 of the 99
					// rolls, which doubles the damage.
					int crt = Random.Range (1, 100);
					if (PlayerScript.GetCritical () >= crt) {
						damage = PlayerScript.getDmg () * 2 * clonefire * PlayerScript.GetScater();
						criticaltext.transform.position = transform.position;
						Instantiate (criticaltext);
					} else {
						damage = PlayerScript.getDmg () * clonefire * PlayerScript.GetScater();
					}


					crt = Random.Range (1, 100);
				}
				hiteffectshield = false;
				if (hitPart == "leftSide1") {
					lifePointsL -= damage;
					if (lifePointsL <= 0) {


						// The side that falls last sets Speed to 2 and starts Transformation.
						if (lifePointsR <= 0) {
							Speed = 2f;
							StartCoroutine ("Transformation");
						}



						lifePointsL = 0;
						expPreff.transform.position = myTransform.Find ("SpawnL").transform.position;
						if (hitPart == "leftSide1")
							hitPart = string.Empty;
						
						// Destroying the spawn point and the side mesh removes the part; the
						// cleared hitPart keeps AnimateHit from reaching for it.
						Destroy (spn1.gameObject);
						StopCoroutine ("ChargeSpawn");
						SpawnerLeft.enabled = false;
						Destroy (myTransform.Find ("BAM1_group").Find ("leftSide1").gameObject);
						if (BeginScript.soundOn)
							ExplosionSound.GetComponent<AudioSource> ().Play ();
						Destroy (Instantiate (expPreff), 5f);
										SpawnerLeft.enabled = false;
					}
				}
				if (hitPart == "rightSide1") {
					lifePointsR -= damage;
					if (lifePointsR <= 0) {
	


						if (lifePointsL <= 0) {
							Speed = 2f;
							StartCoroutine ("Transformation");
						}



						lifePointsR = 0;
						expPreff.transform.position = myTransform.Find ("SpawnR").transform.position;
						if (hitPart == "rightSide1")
							hitPart = string.Empty;
						Destroy (spn2.gameObject);
						StopCoroutine ("ChargeSpawn");
						SpawnerRight.enabled = false;
						Destroy (myTransform.Find ("BAM1_group").Find ("rightSide1").gameObject);
						if (BeginScript.soundOn)
							ExplosionSound.GetComponent<AudioSource> ().Play ();
						Destroy (Instantiate (expPreff), 5f);	
						SpawnerRight.enabled = false;
					}
				}
				// The body at zero hides the body renderer and removes BodyHead from BAM1_group.
				if (hitPart == "BodyHead") {	
					lifePointsB -= damage;
					if (lifePointsB <= 0) {
						
						lifePointsB = 0;
						myTransform.Find ("Holder").Find ("assaultBot").GetComponent<Renderer> ().enabled = false;

						expPreff.transform.position = myTransform.Find ("BAM1_group").Find ("BodyHead").transform.position;
						if (hitPart == "BodyHead")
							hitPart = string.Empty;
						StopCoroutine ("ChargeSpawn");
						Destroy (myTransform.Find ("BAM1_group").Find ("BodyHead").gameObject);
						if (BeginScript.soundOn)
							ExplosionSound.GetComponent<AudioSource> ().Play ();
						Destroy (Instantiate (expPreff), 5f);	
					}
				}
				lifePoints = lifePointsL + lifePointsR + lifePointsB + 1;
				if (enemyHealth != null&& startLife!=0&&enemyHealth.GetChild (0) != null) {
					enemyHealth.localScale = new Vector3 (Mathf.Clamp01 (lifePoints / startLife), 1, 1);
					enemyHealth.GetChild (0).transform.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (lifePoints / startLife, 1);
				}
			} else if (lifePointsL <= 0 && lifePointsR <= 0 && who[0] == "BodyHead") {
				// With both sides gone, the body opens on contact and Speed rises to 2 + Level/40,
				// even if MotherShipStuff has just cleared vurnable.
				vurnable = "BodyHead";
				Speed = 2f + LevelManager.Level / 40f;
				hiteffect = Time.time;
				hitPart = who [0];
				float damage = 1;
				if (who [1] == "Player") {
					float clonefire = 1;
					if (BeginScript.soundOn)
						HittingSound.GetComponent<AudioSource> ().Play ();
					if (PlayerScript.clone) {
						clonefire = PlayerScript.cloneDmg / 100;
					}
					int crt = Random.Range (1, 100);
					if (PlayerScript.GetCritical () >= crt) {
						damage = PlayerScript.getDmg () * 2 * clonefire * PlayerScript.GetScater();
						criticaltext.transform.position = transform.position;
						Instantiate (criticaltext);
					} else {
						damage = PlayerScript.getDmg () * clonefire * PlayerScript.GetScater();
					}
					crt = Random.Range (1, 100);
				}
				hiteffectshield = false;
				if (hitPart == "leftSide1") {
					lifePointsL -= damage;
					if (lifePointsL <= 0) {
						if (lifePointsR <= 0&& lifePointsL<=0) {
							Debug.Log (11111);
							GameObject.Find ("TransformBamToDoppler").GetComponent<Animation> ().Play ();
						}
						lifePointsL = 0;
						expPreff.transform.position = myTransform.Find ("BAM1_group").Find ("leftSide1").transform.position;
						Destroy (spn1.gameObject);
						Destroy (myTransform.Find ("BAM1_group").Find ("leftSide1").gameObject);
						Destroy (Instantiate (expPreff), 5f);	
					}
				}
				if (hitPart == "rightSide1") {
					lifePointsR -= damage;
					if (lifePointsR <= 0) {
						if (lifePointsR <= 0&& lifePointsL<=0) {
							Debug.Log (11111);
							GameObject.Find ("TransformBamToDoppler").GetComponent<Animation> ().Play ();
						}
						lifePointsR = 0;
						expPreff.transform.position = myTransform.Find ("BAM1_group").Find ("rightSide1").transform.position;
						Destroy (spn2.gameObject);
						Destroy (myTransform.Find ("BAM1_group").Find ("rightSide1").gameObject);
						Destroy (Instantiate (expPreff), 5f);	
					}
				}
				if (hitPart == "BodyHead") {	
					lifePointsB -= damage;
					if (lifePointsB <= 0) {
						lifePointsB = 0;
						myTransform.Find ("Holder").Find ("assaultBot").GetComponent<Renderer> ().enabled = false;

						expPreff.transform.position = myTransform.Find ("BAM1_group").Find ("BodyHead").transform.position;
						Destroy (myTransform.Find ("BAM1_group").Find ("BodyHead").gameObject);
						Destroy (Instantiate (expPreff), 5f);	
					}
				}
				lifePoints = lifePointsL + lifePointsR + lifePointsB + 1;
				if (enemyHealth != null&& startLife!=0&&enemyHealth.GetChild (0) != null) {
					enemyHealth.localScale = new Vector3 (Mathf.Clamp01 (lifePoints / startLife), 1, 1);
					enemyHealth.GetChild (0).transform.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (lifePoints / startLife, 1);
				}
			} else if (BeginScript.soundOn) {
				// Hits on closed parts only play the ding.
				DingSound.GetComponent<AudioSource> ().Play ();
			} 
		}
	}
	/// <summary>
	/// Sets up a fresh clone as a mirror image of d. Instantiate carries over only serialized
	/// fields, so the curve position, path points and health listed here are copied from d. Both
	/// sides are zeroed, which Move treats as the sides being lost.
	/// </summary>
	public void setLots(int a1,bool b2,MothershipScript d){
		Poz.Stop ();
		Speed = 0;
		myTransform.Find ("Holder").GetComponent<Animation> ().Play ("DopplerSpawn");
		in1.GetComponent<Renderer> ().enabled =false;
		in2.GetComponent<Renderer> ().enabled =false;
		myTransform.Find("BAM1_group").Find("BodyHead").GetComponent<Renderer> ().enabled =false;
		vurnable = "BodyHead";
		currentPoint = a1;
		isImage = b2;
		if (b2)
			parent = d;
		OneMinus=d.OneMinus;
		CurveX=d.CurveX;
		CurveY=d.CurveY;
		BezierTime=d.BezierTime;
		BezierDistance=d.BezierDistance;
		StartX=d.StartX;
		StartY=d.StartY;
		StartP=d.StartP;
		EndX=d.EndX;
		EndY=d.EndY;
		EndP=d.EndP;
		lifePoints = d.lifePoints;
		startLife = d.startLife;
		lifePointsL=lifePointsR=0;
		// Random.Range(0, 10) > 5 holds for 6 to 9, so four clones in ten switch to DefPath2 and
		// set Colission.
		if (Random.Range (0, 10) > 5) {
			DefPath = DefPath2;
			Colission=true;
		}
		GetComponent<Collider> ().enabled = true;
		Poz2.Play ();
		// The clone's own bar shows d's health fraction.
		myTransform.Find("fullHP").Find("HealthHolder").localScale=new Vector3(Mathf.Clamp01(lifePoints/startLife),1,1);
		myTransform.Find("fullHP").Find("HealthHolder").GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale=new Vector2(lifePoints/startLife,1);
		StartCoroutine ("SpeedFunk");
		GetComponent<Collider> ().enabled = true;
		myTransform.Find ("BAM1_group").GetChild (0).GetComponent<Collider>().enabled=true;

	}
	/// <summary>
	/// Waits for DopplerSpawn to finish, then gives the image Speed 2.1 + Level/25 clamped to 0..5
	/// and starts its weapon; level 50 gives 4.1, and level 100 reaches the cap of 5.
	/// </summary>
	IEnumerator SpeedFunk(){
		while (myTransform.Find ("Holder").GetComponent<Animation> ().IsPlaying ("DopplerSpawn")) {
			yield return null;
			yield return new WaitForSeconds (0.01f);
		}
		Speed = 2.1f + LevelManager.Level / 25f;
		OldSpeed = Speed = Mathf.Clamp (Speed, 0, 5);
		StartCoroutine ("FireWeapon");
	}
	/// <summary>
	/// Runs when the second side falls: calls Destroyy, switches the music back at once and spawns
	/// two Dirigible objects at (0, 7, 0).
	/// </summary>
	IEnumerator Transformation(){

		Destroyy ();
		GameObject.Find ("MusicBoss").GetComponent<AudioSource> ().volume = 0;
		GameObject.Find ("MusicRegular").GetComponent<AudioSource> ().volume = 1;
		GameObject tempObj = Instantiate (Dirigible);
		tempObj.transform.position = Vector3.up * 7;
		tempObj = Instantiate (Dirigible);
		tempObj.transform.position = Vector3.up * 7;
		yield return new WaitForSeconds(1);
	}
	/// <summary>
	/// Any particle hit on a boss with no children left starts the exit Move performs when runAway
	/// is set.
	/// </summary>
	void OnParticleCollision(GameObject som){
		if (transform.childCount == 0) {
			runAway = true;
			if(!isImage)
				StartCoroutine ("FadeInOut2");
		}
	}




	/// <summary>
	/// Copies x and y of the four point transforms into the float fields the curve uses; z is
	/// ignored.
	/// </summary>
	private void SetPoints () {
		StartX = StartP.position.x;
		StartY = StartP.position.y;
		EndX = EndP.position.x;
		EndY = EndP.position.y;
		ControlX = ControlP.position.x;
		ControlY = ControlP.position.y;
		ControlX2 = ControlP2.position.x;
		ControlY2 = ControlP2.position.y;

		calculateDistance ();
	}
	/// <summary>
	/// DefPath holds one child per segment, each with four children in order: start, first control,
	/// second control, end. With currentPoint -1 only the start of segment 0 is read, as a target.
	/// Otherwise the segment is loaded and currentPoint moves on, wrapping to 0 after the last, so
	/// a three-segment path runs 0, 1, 2, 0 and so on.
	/// </summary>
	private void GetNewPoints () {

		if (DefPath != null) {
			if (currentPoint == -1) {
				StartP = DefPath.transform.GetChild (0).GetChild (0);
			} else {
				if (DefPath.transform.childCount <= currentPoint) {
					currentPoint = 0;
				}
				StartP = DefPath.transform.GetChild (currentPoint).GetChild (0);
				ControlP = DefPath.transform.GetChild (currentPoint).GetChild (1);
				ControlP2 = DefPath.transform.GetChild (currentPoint).GetChild (2);
				EndP = DefPath.transform.GetChild (currentPoint).GetChild (3);
				SetPoints ();
				currentPoint++;
			}
		}
	}
	/// <summary>
	/// Approximates the current segment's length by summing the 20 chords between 21 evenly spaced
	/// samples of t.
	/// </summary>
	private float calculateDistance () {
		float t;
		int i, mx;
		float curvx, curvy;
		float previouscurvx = 0f, previouscurvy = 0f;
		float totalDistance = 0;
		for (mx = 20, i = 0; i <= mx; i++) {
			t = i / (float)mx; // t goes from 0 to 1.0, incrementing by (1 / mx)
			// Cubic Bezier curve calculation
			curvx = ((1 - t) * (1 - t) * (1 - t) * StartX) + (3 * (1 - t) * (1 - t) * t * ControlX) + (3 * (1 - t) * t * t * ControlX2) + (t * t * t * EndX);
			curvy = ((1 - t) * (1 - t) * (1 - t) * StartY) + (3 * (1 - t) * (1 - t) * t * ControlY) + (3 * (1 - t) * t * t * ControlY2) + (t * t * t * EndY);
			if (i > 0) {
				float explen = curvx - previouscurvx;
				float toop = curvy - previouscurvy;
				totalDistance += Mathf.Sqrt ((explen * explen) + (toop * toop));
			}
			previouscurvx = curvx;
			previouscurvy = curvy;
		}
		return totalDistance;
	}
	/// <summary>
	/// Sets the path followed in the first phase; GetNewPoints reads it.
	/// </summary>
	void SetPath(GameObject path){
		DefPath = path;
	}


	/// <summary>
	/// One spawn wave. It sets stop, then opens the living sides with their idle animations and
	/// steam. Five spawns follow, 1.2 s apart, each from one spawner: a small enemy, a charger and
	/// a bigger enemy. After a further 7–10 s it closes the sides, clears vurnable and stop, and
	/// hides both spawner glows.
	/// </summary>
	private IEnumerator SpawnHelpers () {
		stop = true;
		GameObject pathCopter = pathC1;

		GameObject path = path1;
		float Number = Random.Range (0f, 10f);
		yield return new WaitForSeconds (1);
		if (lifePointsR > 0) {
			this.myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].speed = 1.0F;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].time = 0f;

			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].layer = 1;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle0"].wrapMode = WrapMode.PingPong;
			myTransform.Find ("BAM1_group").GetComponent<Animation> ().Play ("idle0", PlayMode.StopAll);
			SteamRight.Play ();
		}
		if (lifePointsL > 0) {
			this.myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].speed = 1.0F;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].time = 0f;

			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].layer = 2;
			myTransform.Find ("BAM1_group").GetComponent<Animation> () ["idle1"].wrapMode = WrapMode.PingPong;
			myTransform.Find ("BAM1_group").GetComponent<Animation> ().Play ("idle1", PlayMode.StopSameLayer);
			SteamLeft.Play ();
		}

		if (BeginScript.soundOn)
			BossSteamSound.GetComponent<AudioSource> ().Play ();
		// Each spawn waits out any stun or freeze first.
		for (int i = 0; i < 5; i++) {
		while(stunned||freezed)
			yield return null;
			
			// A Number above 5 uses the right spawner. With the left side gone, Number is 6..10
			// and always picks the right; with the right gone, it is 0..4 and always picks the
			// left.
			Number = Random.Range (0f, 10f);
			if (lifePointsL <= 0)
				Number = Random.Range (6f, 10f);
			if (lifePointsR <= 0)
				Number = Random.Range (0f, 4f);
			Vector3 spawnPosition = myTransform.position;
			Quaternion rott = myTransform.rotation;
			if (Number > 5f) {
				// vurnable is empty at the start of a wave, so a right-side first spawn plays the
				// steam sound a second time.
				if (vurnable == string.Empty && BeginScript.soundOn)
					BossSteamSound.GetComponent<AudioSource> ().Play ();
				// Both sides take damage during a wave, whichever spawner is firing.
				vurnable = "leftSide1rightSide1";
				StartCoroutine("ChargeSpawn",SpawnerRight);
				SpawnerLeft.enabled = false;
				if (myTransform.Find ("SpawnR") != null) {
					spawnPosition = spawnR.position;
					rott = spawnR.rotation;
					angle = Mathf.Atan2 (myTransform.Find ("SpawnR").transform.position.y, myTransform.Find ("SpawnR").transform.position.x) * Mathf.Rad2Deg;

					// Paths follow the quadrant of the spawn point; for example, SpawnR in the
					// upper right gives pathC4 and path2, while SpawnL in the upper right gives
					// pathC1 and path7.
					if (myTransform.Find ("SpawnR").transform.position.x > 0) {
						if (myTransform.Find ("SpawnR").transform.position.y > 0) {
							pathCopter = pathC4;
							path = path2;
						} else {
							pathCopter = pathC3;
							path = path4;
						}
					} else {
						if (myTransform.Find ("SpawnR").transform.position.y > 0) {
							pathCopter = pathC2;
							path = path3;
						} else {
							pathCopter = pathC1;
							path = path1;
						}
					}
				}
			} else {
				vurnable = "leftSide1rightSide1";
				stunTimer = Time.time;
				StartCoroutine("ChargeSpawn",SpawnerLeft);
				SpawnerRight.enabled = false;
				if (myTransform.Find ("SpawnL") != null) {
					angle = Mathf.Atan2 (myTransform.Find ("SpawnL").transform.position.y, myTransform.Find ("SpawnL").transform.position.x) * Mathf.Rad2Deg;
					spawnPosition = spawnL.position;
					rott = spawnL.rotation;
				
					if (myTransform.Find ("SpawnL").transform.position.x > 0) {
						if (myTransform.Find ("SpawnL").transform.position.y > 0) {
							pathCopter = pathC1;
							path = path7;
						} else {
							pathCopter = pathC2;
							path = path6;
						}
					} else {
						if (myTransform.Find ("SpawnL").transform.position.y > 0) {
							pathCopter = pathC3;
							path = path5;
						} else {
							pathCopter = pathC4;
							path = path8;
						}
					}
				}
			}
			GameObject nn = Instantiate (smallennemy);
			nn.transform.position = spawnPosition;
			if (angle < 0f) {
				angle = 360 + angle;
			}
			if (angle >= 90.0f) {
				angle = angle - 90f;
			} else {
				angle = 270f + angle;
			}
			// Moves the chosen path's first point onto the spawn point before handing the path
			// over with SetPath.
			path.transform.GetChild(0).transform.GetChild(0).transform.position=spawnPosition;
			nn.SendMessage ("SetPath", path);

			yield return new WaitForSeconds (0.01f);
			// Instantiate copies the template's position, so setting it here places the new
			// charger at the spawn point.
			Chargerennemy.transform.position = spawnPosition;
			GameObject pathtoBe = gameObject;
			if (Number > 5f) {
				if (myTransform.Find ("SpawnR") != null) {
					angle = Mathf.Atan2 (myTransform.Find ("SpawnR").transform.position.y, myTransform.Find ("SpawnR").transform.position.x) * Mathf.Rad2Deg;

					if (angle < 0f) {
						angle = 360 + angle;
					}
					if (angle >= 90.0f) {
						angle = angle - 90f;
					} else {
						angle = 270f + angle;
					}
					// The charger path is turned to the angle from the same conversion Move uses,
					// and its first point is moved onto the spawner.
					pathChargR.transform.rotation = Quaternion.RotateTowards (pathChargR.transform.rotation, Quaternion.Euler (0, 0, angle), 360);
					pathChargR.transform.GetChild (0).GetChild (0).transform.position = myTransform.Find("SpawnR").transform.position;
				}
				pathtoBe = pathChargR;
			} else {
				if (myTransform.Find ("SpawnL") != null) {

					angle = Mathf.Atan2 (myTransform.Find ("SpawnL").transform.position.y, myTransform.Find ("SpawnL").transform.position.x) * Mathf.Rad2Deg;

					if (angle < 0f) {
						angle = 360 + angle;
					}
					if (angle >= 90.0f) {
						angle = angle - 90f;
					} else {
						angle = 270f + angle;	
					}
					pathChargL.transform.rotation = Quaternion.RotateTowards (pathChargL.transform.rotation, Quaternion.Euler (0, 0, angle), 360);
					pathChargL.transform.GetChild (0).GetChild (0).transform.position = myTransform.Find("SpawnL").transform.position;
				}
				pathtoBe = pathChargL;
			}
			GameObject nov = Instantiate (Chargerennemy);
			nov.GetComponent<ChargerScript> ().SettPath (pathtoBe,rott);
			yield return new WaitForSeconds (0.01f);

			GameObject n = Instantiate (biggerennemy);
			n.transform.position = spawnPosition;
			n.SendMessage ("SetPath", pathCopter);
			yield return new WaitForSeconds (1.2f);
		}
		// Closing mirrors StartCorutines: each living side's idle animation plays backwards from
		// its last frame.
		yield return new WaitForSeconds(Random.Range(7f,10f));
		if(lifePointsR>0){
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].speed=-1.0F;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].time=myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].length;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].layer=1;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle0"].wrapMode=WrapMode.PingPong;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle0",PlayMode.StopAll);
		
		}
		if(lifePointsL>0){
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].speed=-1.0F;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].time=myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].length;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].layer=2;
			myTransform.Find("BAM1_group").GetComponent<Animation>()["idle1"].wrapMode=WrapMode.PingPong;
			myTransform.Find("BAM1_group").GetComponent<Animation>().Play("idle1",PlayMode.StopSameLayer);
		
		}
		vurnable = string.Empty;
		// Clearing stop lets Move resume the path and lets MotherShipStuff move on.
		stop = false;
		yield return new WaitForSeconds(0.00001f);
		SpawnerLeft.enabled = false;
		SpawnerRight.enabled = false;
	}
}
