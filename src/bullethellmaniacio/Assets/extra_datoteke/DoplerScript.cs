/*
 * Runs one enemy that cycles between crossing passes and a stationary firing phase, with helpers
 * for clone images and Bezier paths. Move is the state machine: it glides toward Goal while one is
 * set, otherwise it starts a new crossing pass from a screen edge, and after enough passes it
 * starts Hurl. Hurl enters from the side, fires through Bite, and sets dontMove. runAway ends that
 * phase once enough damage is taken. setLots copies state from another DoplerScript into a freshly
 * instantiated clone. GetNewPoints, SetPoints and calculateDistance load a cubic Bezier segment
 * from DefPath and measure it.
 */
using UnityEngine;
using System.Collections;

public class DoplerScript : EnemyScript
{
	public GameObject DefPath2;
	// MACHINEGUN
	GameObject weap; // Weapon GameObject
    public GameObject Mee;


	// TRANSFORMS

	private Transform StartP; // Beicier Curve - End Point (start)
	private Transform ControlP; // Beicier Curve - Control Point (start)
	private Transform ControlP2; // Beicier Curve - Control Point (end)
	private Transform EndP; // Beicier Curve - End Point (end)

	// PARTICLE SYSTEMS
	public ParticleSystem Poz;
	public ParticleSystem Poz2;

	// GAMEOBJECTS
	public GameObject Effelat;
    public GameObject minion;

	// FLOATS
	private float StartX;
	private float StartY;
	private float ControlX;
	private float ControlY;
	private bool life90;
	private bool life60;
	private bool life30;

	// FLOATS V TOCKAH CONTROL
	private float ControlX2;
	private float ControlY2;
	public DoplerScript parent;

	//TMP
	private float EndX;

	// Booleans
	private bool dontDuplicate;
	/// <summary>
	/// Set true only through setLots on clones; when false, SetVariables gives the object its own
	/// speed and health.
	/// </summary>
	public bool isImage;
	private float OldSpeed;
	private float EndY;

	private float CurveX;
	private float CurveY;
	public int imageNumber;
	private float BezierDistance;
	private float BezierTime;
	private float OneMinus;
	/// <summary>
	/// Random x offset in [-0.5, 0.5] added to every Bezier point in SetPoints, so each instance
	/// follows a slightly shifted path.
	/// </summary>
	private float xMov;
    public GameObject in1;
    public GameObject in2;
    public GameObject in3;
	private Material Flash;
	private Renderer GunFlash;
	/// <summary>
	/// Counts crossing passes done in the current cycle; Move compares it with actionRepeatCount
	/// and resets it to 0 when Hurl starts.
	/// </summary>
	private int actionRepeatCurrent;
    /// <summary>
    /// Move does nothing until READI sets this. That happens 1 s after SetVariables, or when
    /// setLots schedules READI with no delay.
    /// </summary>
    private bool readyToStart;
    /// <summary>
    /// Set while Hurl holds the enemy in place and cleared by runAway, so Move cannot pull the
    /// enemy toward Goal during the firing phase.
    /// </summary>
    private bool dontMove;
    private bool sombool;
    private DoplerScript skripta;
    /// <summary>
    /// -1 means GetNewPoints loads only StartP. Any other value indexes a DefPath child and is
    /// advanced after each load.
    /// </summary>
    public int currentPoint = -1;
    /// <summary>
    /// Passes per cycle. Move increments it at each Hurl, so a cycle runs 2 passes, then 3, then 4,
    /// and so on.
    /// </summary>
    private int actionRepeatCount = 2;
    
    /// <summary>
    /// The value Vector3.back * -723 means no target. Move compares Goal against this exact vector
    /// and writes it back on arrival, so any real target must differ from it.
    /// </summary>
    public Vector3 Goal = Vector3.back * -723;
	public override void AnimateHit(float val)
	{
		Material newMat = HitMaterial();
		if (val != -1)
		{
			// Brightness falls linearly with val: val 0 gives 5 (overbright), 0.1 gives 3 and 0.25
			// gives 0; -1 restores originalMat instead.
			float colVal = 5.0f - 20.0f * val;
			newMat.SetColor("_Color", new Color(colVal, colVal, colVal, 1f));
			Effects.GetComponent<Renderer>().material = newMat;
		}
		else
		{
			Effects.GetComponent<Renderer>().material = originalMat;
		}
	}

	public override void StartCorutines()
	{
	}

	/// <summary>
	/// Turns a fresh Instantiate copy into an image of d. It copies d's curve values, path points
	/// and health, and marks the copy as an image with d as parent when b2 is true.
	/// </summary>
	public void setLots(int a1, bool b2, DoplerScript d)
	{
		Poz.Stop();
		Speed = 0f;
		GetComponent<Animation>().Play("DopplerSpawn");
		currentPoint = a1;
		isImage = b2;
		if (b2)
		{
			parent = d;
		}
		OneMinus = d.OneMinus;
		CurveX = d.CurveX;
		CurveY = d.CurveY;
		BezierTime = d.BezierTime;
		BezierDistance = d.BezierDistance;
		StartX = d.StartX;
		StartY = d.StartY;
		StartP = d.StartP;
		EndX = d.EndX;
		EndY = d.EndY;
		EndP = d.EndP;
		lifePoints = d.lifePoints;
		startLife = d.startLife;
		// The integer Random.Range(0,10) yields 0..9, so values 6..9 give a 40% chance of
		// switching the image to DefPath2.
		if(Random.Range(0,10)>5)
		{
			DefPath = DefPath2;
			Colission = true;
		}
		myTransform.GetComponent<Collider>().enabled = true;
        in1.GetComponent<Renderer>().enabled = true;
        in2.GetComponent<Renderer>().enabled = true;
        in3.GetComponent<Renderer>().enabled = true;
        Poz2.Play();
		// The bar width is the health fraction clamped to 0..1, e.g. 450 of 900 gives 0.5. The
		// texture scale below uses the same ratio unclamped.
		myTransform.Find("fullHP").Find("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1f, 1f);
		myTransform.Find("fullHP").Find("HealthHolder").GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1f);
        Invoke("READI", 0f);
	}
    void READI()
    {
        readyToStart = true;
        FullHP.gameObject.SetActive(false);
    }
	protected override void SetVariables()
	{
        // skripta is passed by MirrorImage to each clone's setLots as the source to copy from.
        skripta = myTransform.GetComponent<DoplerScript>();
        Colission = true;
        xMov = Random.Range(-0.5f, 0.5f);
        // hitDmg and WeaponDmg grow with LevelManager.Level. GetNewPoints must run after weap is
        // found and before the visuals are set up.
        hitDmg = 2f + LevelManager.Level / 40f;
        pointValue = Random.Range(10, 13);
        WeaponDmg = (LevelManager.Level) / 10;
        weap = myTransform.Find("Cannon").gameObject;
        GetNewPoints();
        if(Random.Range(0,10)>5)
        {
        }

        Effects = myTransform.Find("assaultBot");
		originalMat = Effects.GetComponent<Renderer>().material;
		// The renderer gets its own copy of the material, so hit colouring in AnimateHit does not
		// change originalMat, which is kept for the restore.
		Effects.GetComponent<Renderer>().material = new Material(originalMat);
		originalMat.color = Color.white;
		textPos = Vector3.up * 1.3f;

		GunFlash = myTransform.Find("Flash").GetComponent<Renderer>();
		Flash = new Material(GunFlash.sharedMaterial);
		if (!isImage)
		{
            Speed = 2.1f + LevelManager.Level / 25f;
			dontDuplicate = true;
            myTransform.GetComponent<Collider>().enabled = true;
            OldSpeed = Speed = Mathf.Clamp(Speed, 0f, 5f);
			// Health grows 50 per level from 700, e.g. Level 4 gives 900. startLife keeps this
			// value for the health bar and the runAway threshold.
			lifePoints = (LevelManager.Level) * 50 + 700;
			startLife = lifePoints;
            in1.GetComponent<Renderer>().enabled = true;
            in2.GetComponent<Renderer>().enabled = true;
            in3.GetComponent<Renderer>().enabled = true;
		}
		// Takes the polar angle of the spawn position, maps it into 0..360, then subtracts 90
		// modulo 360. For example, (0,5) gives 90, then 0, and the final z rotation is -90. A step
		// of 360 degrees makes RotateTowards reach the target at once.
		float helpRot = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
		if (helpRot < 0f)
		{
			helpRot = 360f + helpRot;
		}
		if (helpRot >= 90f)
		{
			helpRot -= 90f;
		}
		else
		{
			helpRot = 270f + helpRot;
		}
		myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, helpRot - 90), 360.0f);
        Invoke("READI", 1f);
	}
    /// <summary>
    /// Waits 2 s, then spawns 3 + Level/20 chargers (Level 40 gives 5), each 1 to 3.1 s apart. Move
    /// stops this coroutine when the pass reaches Goal, so a short pass can spawn fewer.
    /// </summary>
    IEnumerator SpawnMinions()
    {
        yield return new WaitForSeconds(2f);
        int spawnn = 0;
        while (spawnn < 3 + (LevelManager.Level / 20))
        {
            GameObject nov = (GameObject)Instantiate(minion);
            nov.transform.position = myTransform.position;
            nov.GetComponent<ChargerScript>().chargerL = true;
            nov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            nov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
            spawnn++;
            yield return new WaitForSeconds(Random.Range(1f, 3.1f));
        }
    }
    /// <summary>
    /// Enters from x = 7 or -7 on y = 0, with the collider off, and slides inward until |x| is at
    /// most 5. It then waits 100 frames before starting Bite.
    /// </summary>
    IEnumerator Hurl()
    {
        FullHP.gameObject.SetActive(true);
        FullHP.transform.localPosition = new Vector3(0.0177f, 1.01f, -0.3229f);
        Effects.GetComponent<Renderer>().material.color = Color.white;
        myTransform.localScale = Vector3.one;
        // dontMove keeps Move from pursuing the Goal set below. Goal is the opposite side, and
        // Move pursues it only after runAway clears dontMove.
        dontMove = true;
        float helpY = 0;
        float helpX = (Random.Range(0, 10) < 5 ? 1 : -1) * 7;
        Vector3 newPosition = new Vector3(helpX, helpY,0);
        myTransform.position = newPosition;
        myTransform.eulerAngles = new Vector3(0, 0, helpX < 0 ? 90 : 270);
        Goal = new Vector3(-helpX, helpY, 0);
        GetComponent<Collider>().enabled = false;
        // runAway is started here so it records lifePoints at the start of this phase and measures
        // damage from that point.
        StartCoroutine("runAway");
        while(Mathf.Abs( myTransform.position.x) > 5f)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.right * 5 * Mathf.Sign(helpX), Speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        float t = 0;
        while (t < 100)
        {
            yield return new WaitForEndOfFrame();
            t++;
        }
        StartCoroutine("Bite");
    }
    /// <summary>
    /// Repeats a three-shot volley forever, emitting one particle per shot while the flash alpha
    /// ramps up and down. Each volley ends with the flash hidden and a 1 s pause. Only
    /// StopCoroutine("Bite") ends it.
    /// </summary>
    IEnumerator Bite()
    {
        while (true)
        {
            GunFlash.enabled = true;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.3f);
            GunFlash.sharedMaterial = Flash;
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.3f);
            GunFlash.sharedMaterial = Flash;
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.03f);
            weap.GetComponent<ParticleEmitter>().Emit(1);
            Flash.color = new Color(1, 1, 1, 0.6f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0.3f);
            GunFlash.sharedMaterial = Flash;
            yield return new WaitForSeconds(0.05f);
            Flash.color = new Color(1, 1, 1, 0f);
            GunFlash.sharedMaterial = Flash;
            GunFlash.enabled = false;
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(1f);
        }
    }
    IEnumerator runAway()
    {
        float lifeVal = this.lifePoints;
        // Loops until damage since the snapshot reaches a quarter of startLife, e.g. 225 when
        // startLife is 900.
        while (lifeVal - lifePoints < startLife * 0.25f)
        {
            yield return null;
        }
        // If the enemy is still alive, it ends Hurl and Bite and frees Move. The scale then grows
        // toward about 1.3 while the tint darkens toward 0.7, one step every two frames.
        if (lifePoints > 0)
        {
            myTransform.GetComponent<Collider>().enabled = false;
            FullHP.gameObject.SetActive(false);
            Effects.transform.localPosition = new Vector3(0, 0, -3f);
            StopCoroutine("Hurl");
            StopCoroutine("Bite");
            dontMove = false;
            float t = 1f;
            Effects.GetComponent<Renderer>().material.color = Color.white;
            while (t > 0.7f)
            {
                Effects.GetComponent<Renderer>().material.color = new Color(t, t, t, 1f);
                myTransform.localScale = Vector3.one * (2f - t);
                t -= 0.03f;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
        }
    }
	public override void Move()
	{
        
        if(readyToStart && !dontMove)
        {
            // Phase 1: glide to a set Goal. Reaching it exactly stops minion spawning and clears
            // Goal, which hands control to the pass/Hurl choice on the next frame.
            if (Goal != Vector3.back * -723)
            {
                if(!sombool)
                {
                    myTransform.position = Vector3.MoveTowards(myTransform.position, Goal, Speed * Time.deltaTime);
                    if (myTransform.position == Goal)
                    {
                        Debug.Log("End" + Goal);
                        StopCoroutine("SpawnMinions");
                        Goal = Vector3.back * -723;
                    }
                }
            }
            else if (actionRepeatCount != actionRepeatCurrent)
            {
                //Start stranska runda
                actionRepeatCurrent++;
                Vector3 megaPosic;
                // Half the time the pass is horizontal: start at x = ±10 with a random y of
                // 2.2..4.2 either sign, and Goal at the mirrored x. Otherwise it is vertical:
                // start at y = ±10 with x of 2.5..5 either sign, and Goal at the mirrored y.
                // Facing comes from the start side.
                int rand = Random.Range(0, 10);
                if (rand < 5)
                {
                    myTransform.localScale = Vector3.one * 0.7f;
                    float helpRot = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                    float helpRot2 = (Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.2f, 4.2f);
                    megaPosic = new Vector3(helpRot, helpRot2, 0);
                    myTransform.position = megaPosic;
                    myTransform.eulerAngles = new Vector3(0, 0, helpRot < 0 ? 90 : 270);
                    Goal = new Vector3(-helpRot, helpRot2, 0);
                    StartCoroutine("SpawnMinions");
                    Debug.Log("st" + Goal);
                    Debug.Log("st" + Goal);
                    GetComponent<Collider>().enabled = false;
                    
                }
                else
                {
                    myTransform.localScale = Vector3.one * 0.7f;
                    float helpRot = (Random.Range(0, 10) < 5 ? 1 : -1) * 10;
                    float helpRot2 = (Random.Range(0, 10) < 5 ? 1 : -1) * Random.Range(2.5f, 5);
                    megaPosic = new Vector3(helpRot2, helpRot, 0);
                    myTransform.position = megaPosic;
                    myTransform.eulerAngles = new Vector3(0, 0, helpRot < 0 ? 180 : 0);
                    Goal = new Vector3(helpRot2, -helpRot, 0);
                    StartCoroutine("SpawnMinions");
                    Debug.Log("st" + Goal);
                    GetComponent<Collider>().enabled = false;
                   
                }
            }
            else
            {
                // Every pass of this cycle is done. The next cycle gets one more pass, and Hurl
                // takes over with the collider enabled.
                Debug.Log("hurrrl");
                actionRepeatCount++;
                actionRepeatCurrent = 0;
                StartCoroutine("Hurl");
                GetComponent<Collider>().enabled = true;
            }
        }
	}



	/// <summary>
	/// Sets the player's waitImMirroring flag, halts firing and collision, and plays the effect. It
	/// then creates four clones 0.4, 0.4 and 0.2 s apart, each set up by setLots from this enemy.
	/// Afterwards it restores speed, re-enables collision after 0.7 s, waits 1..3 whole seconds,
	/// clears the flag and restarts FireWeapon.
	/// </summary>
	private IEnumerator MirrorImage()
	{
        PlayerScript.waitImMirroring = true;
		OldSpeed = Speed;
        Flash.color = new Color(1, 1, 1, 0f);
        GunFlash.sharedMaterial = Flash;
		yield return new WaitForSeconds(1f);
        StopCoroutine("FireWeapon");
        Flash.color = new Color(1, 1, 1, 0f);
        myTransform.GetComponent<Collider>().enabled = false;
        GunFlash.sharedMaterial = Flash;
        Speed = 0;
        myTransform.GetComponent<Animation>().Play("crazyAnim");
        Poz.Play();
		yield return new WaitForSeconds(1f);
		imageNumber = 4;
		yield return new WaitForSeconds(0.4f);
		Poz.Stop();
		// While the clones appear, speed is 47 times the value saved at the start, and it is
		// restored after the fourth clone.
		Speed = OldSpeed * 47f;
		{
			GameObject helpP = (GameObject)Instantiate(myTransform.gameObject);
			if (helpP != null)
            {
                helpP.GetComponent<DoplerScript>().setLots(currentPoint, true, this.skripta);
            }
			yield return new WaitForSeconds(0.4f);
			helpP = (GameObject)Instantiate(myTransform.gameObject);
			if (helpP != null)
            {
                helpP.GetComponent<DoplerScript>().setLots(currentPoint, true, this.skripta);
            }
			yield return new WaitForSeconds(0.4f);
			helpP = (GameObject)Instantiate(myTransform.gameObject);
			if (helpP != null)
            {
                helpP.GetComponent<DoplerScript>().setLots(currentPoint, true, this.skripta);
            }
			yield return new WaitForSeconds(0.2f);
			helpP = (GameObject)Instantiate(myTransform.gameObject);
			if (helpP != null)
            {
                helpP.GetComponent<DoplerScript>().setLots(currentPoint, true, this.skripta);
            }
		}
		yield return new WaitForSeconds(0.2f);
		Poz2.Play();
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play("DopplerSpawn");
        Speed = OldSpeed;

		yield return new WaitForSeconds(0.7f);
		myTransform.GetComponent<Collider>().enabled = true;
		// The integer Random.Range(1, 4) gives 1, 2 or 3 seconds.
		yield return new WaitForSeconds(Random.Range(1, 4));
		PlayerScript.waitImMirroring = false;
        StartCoroutine("FireWeapon");
		yield return new WaitForSeconds(Random.Range(1, 4));
	}

	/// <summary>
	/// Every 4.2 to 7.2 s, it resets Speed from the level and fires a three-shot volley, unless the
	/// enemy is stunned or frozen. A skipped volley just waits for the next cycle.
	/// </summary>
	private IEnumerator FireWeapon()
	{
        while (true)
        {

            yield return new WaitForSeconds(Random.Range(4.0f, 7.0f));
            yield return new WaitForSeconds(0.2f);
            Speed = 2.1f + LevelManager.Level / 25f;
            if (!stunned && !freezed)
            {
                GunFlash.enabled = true;
                Flash.color = new Color(1f, 1f, 1f, 0.1f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.9f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.03f);
                weap.GetComponent<ParticleEmitter>().Emit(1);
                Flash.color = new Color(1f, 1f, 1f, 0.6f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0.3f);
                GunFlash.sharedMaterial = Flash;
                yield return new WaitForSeconds(0.05f);
                Flash.color = new Color(1f, 1f, 1f, 0f);
                GunFlash.sharedMaterial = Flash;
                GunFlash.enabled = false;
            }
        }
	}

	private void OnBecameVisible()
	{
		if (!Colission)
		{
			Colission = true;
		}
	}

	// Making the WeaponeScripts Stop firing if this EnemyScript is not on Screen.
	private void OnBecameInvisible()
	{
		if (Colission)
		{
			Colission = false;
			StopCoroutine("FireWeapon");
		}
	}

   

	/// <summary>
	/// Caches the four Bezier points of the current segment as floats, each x shifted by xMov, then
	/// calls calculateDistance over them.
	/// </summary>
	void SetPoints()
	{
		StartX = StartP.position.x + xMov;
		StartY = StartP.position.y;

		EndX = EndP.position.x + xMov;
		EndY = EndP.position.y;

		ControlX = ControlP.position.x + xMov;
		ControlY = ControlP.position.y;

		ControlX2 = ControlP2.position.x + xMov;
		ControlY2 = ControlP2.position.y;

		calculateDistance();
	}

	/// <summary>
	/// Loads path segment currentPoint from DefPath, whose children each hold start, control,
	/// control and end points. An index past the end wraps to 0: with 3 segments, index 3 loads
	/// segment 0 and moves on to 1.
	/// </summary>
	void GetNewPoints()
	{
		if (DefPath != null)
		{
            if(currentPoint == -1)
            {
                StartP = DefPath.transform.GetChild(0).GetChild(0);
            }
            else
            {
                if (DefPath.transform.childCount <= currentPoint)
                {
                    currentPoint = 0;
                }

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
	/// Estimates the arc length of the cubic Bezier by sampling 21 points at t = 0, 0.05 … 1 and
	/// summing the 20 chord lengths. Evenly spaced points from (0,0) to (3,0) give exactly 3.
	/// </summary>
	float calculateDistance()
	{
		float t;
		int i;
		float prevX = 0f;
		float prevY = 0f;
		float distance = 0f;
		int numberOfStepsInCurve = 20;

		for (i = 0; i <= numberOfStepsInCurve; i++)
		{
			t = (float)i / (float)numberOfStepsInCurve;

			// calculate the position on the curve between the four points
			float curX = Mathf.Pow((1 - t), 3) * StartX + 3 * Mathf.Pow((1 - t), 2) * t * ControlX + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlX2 + Mathf.Pow(t, 3) * EndX;
			float curY = Mathf.Pow((1 - t), 3) * StartY + 3 * Mathf.Pow((1 - t), 2) * t * ControlY + 3 * (1 - t) * Mathf.Pow(t, 2) * ControlY2 + Mathf.Pow(t, 3) * EndY;

			if (i > 0)
			{
				float dfX = curX - prevX;
				float dfY = curY - prevY;
				distance += Mathf.Sqrt(dfX * dfX + dfY * dfY);
			}
			prevX = curX;
			prevY = curY;
		}
		return distance;
	}

	void SetPath(GameObject path)
	{
		DefPath = path;
	}
}
