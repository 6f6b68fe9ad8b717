using UnityEngine;
using System.Collections;

public class DoplerScriptHard : EnemyScript
{
    public GameObject DefPath2;
    GameObject weap;

    public GameObject Mee;

    Transform StartP;
    Transform ControlP;
    Transform ControlP2;
    Transform EndP;

    public ParticleSystem Poz;
    public ParticleSystem Poz2;

    public GameObject Effelat;

    public GameObject minion;

    float StartX;
    float StartY;
    float ControlX;
    float ControlY;
    bool life90;
    bool life60;
    bool life30;
    float ControlX2;
    float ControlY2;

    public DoplerScriptHard parent;
    float EndX;
    bool dontDuplicate;
    public bool isImage;
    float OldSpeed;
    float EndY;
    float CurveX;
    float CurveY;
    public int imageNumber;
    float BezierDistance;
    float BezierTime;
    float OneMinus;

    float xMov;
    public GameObject in1;
    public GameObject in2;
    public GameObject in3;

    Material Flash;
    Renderer GunFlash;

    /// <summary>
    /// Number of crossing passes Move runs before it starts a Hurl phase. Move adds one to it each
    /// time a Hurl starts, so the first cycle has two passes, the next three, and so on.
    /// </summary>
    private int actionRepeatCount = 2;
    private int actionRepeatCurrent = 0;     // The number of times the miniloop has repeated the sequence.

    /// <summary>
    /// Set by READI. Move does nothing until this is true, which after SetVariables takes one
    /// second.
    /// </summary>
    private bool readyToStart = false;
    /// <summary>
    /// True while Hurl holds the boss at the side of the screen, so Move leaves its position alone.
    /// runAway sets it back to false.
    /// </summary>
    private bool dontMove = false;
    
    
    /// <summary>
    /// (0, 0, 723) means "no goal". Move compares Goal against this exact value, so a real goal
    /// must never equal it. Move also resets Goal to it on arrival, which triggers the next pass.
    /// </summary>
    public Vector3 Goal = Vector3.back * -723;
    /// <summary>
    /// Index of the DefPath segment that GetNewPoints loads next. At -1, only the first segment's
    /// start point is read.
    /// </summary>
    public int currentPoint = -1;
    private bool sombool = false;
    /// <summary>
    /// This instance's own component. MirrorImage passes it to each copy as the source of path and
    /// health values.
    /// </summary>
    private DoplerScriptHard skripta;


    /// <summary>
    /// A val of -1 puts the original material back. Any other value applies the hit material with a
    /// grey level of 5 - 20 * val: 0 gives 5, 0.2 gives 1, and 0.25 or more gives 0 or below.
    /// </summary>
    public override void AnimateHit(float val)
    {
        Material mat = HitMaterial();

        if (val != -1)
        {
            float col = 5 - 20 * val;
            mat.SetColor("_Color", new Color(col, col, col, 1));
            Effects.GetComponent<Renderer>().material = mat;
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
    /// Prepares a freshly instantiated copy. The copy starts frozen (Speed 0) while playing the
    /// spawn animation, and takes its curve state, endpoints and current and starting health from
    /// d. So d must not be null even when b2 is false. parent is only stored when b2 is true.
    /// </summary>
    public void setLots(int a1, bool b2, DoplerScriptHard d)
    {
        Poz.Stop();
        Speed = 0;
        GetComponent<Animation>().Play("DopplerSpawn");
        this.currentPoint = a1;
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
        // Integer Random.Range excludes the upper bound, so only 6 to 9 out of 0 to 9 pass: a 40%
        // chance of switching to DefPath2.
        if (Random.Range(0, 10) > 5)
        {
            DefPath = DefPath2;
            Colission = true;
        }
        myTransform.GetComponent<Collider>().enabled = true ;
        in1.GetComponent<Renderer>().enabled = true;
        in2.GetComponent<Renderer>().enabled = true;
        in3.GetComponent<Renderer>().enabled = true;
        Poz2.Play();
        // The health bar's width and its texture tiling both follow the lifePoints / startLife
        // ratio. The width is clamped to 0–1.
        myTransform.Find("fullHP").Find("HealthHolder").localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
        myTransform.Find("fullHP").Find("HealthHolder").GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / startLife, 1);
        // With no delay, unlike the one-second wait in SetVariables, the copy can start moving
        // almost at once.
        Invoke("READI", 0);
    

    }

    /// <summary>
    /// Lets Move run and hides the full-health display. It is called through Invoke by name, so
    /// renaming it silently breaks both Invoke calls.
    /// </summary>
    void READI()
    {
        readyToStart = true;
        FullHP.gameObject.SetActive(false);
    }

    protected override void SetVariables()
    {
        skripta = myTransform.GetComponent<DoplerScriptHard>();
        Colission = true;
        xMov = Random.Range(-0.5f, 0.5f);
        // Damage scales with level, e.g. level 40 gives hitDmg 3 and WeaponDmg 41. pointValue is
        // 10, 11 or 12, since the integer upper bound is excluded.
        hitDmg = 2 + LevelManager.Level / 40f;
        pointValue = Random.Range(10, 13);
        WeaponDmg = 1 + LevelManager.Level;

        weap = myTransform.Find("Cannon").gameObject;

        GetNewPoints();

        if (Random.Range(0, 10) > 5)
        {
        }

        // originalMat keeps the renderer's own material instance, and the renderer then gets a
        // copy. This lets AnimateHit tint the copy and later restore originalMat unchanged.
        Effects = myTransform.Find("assaultBot");
        originalMat = Effects.GetComponent<Renderer>().material;
        Effects.GetComponent<Renderer>().material = new Material(originalMat);
        originalMat.color = Color.white;
        textPos = Vector3.up * 1.3f;
        GunFlash = myTransform.Find("Flash").GetComponent<Renderer>();
        // Cloned so that the alpha changes made by the firing coroutines don't alter the shared
        // flash material.
        Flash = new Material(GunFlash.sharedMaterial);
        // Only a non-image boss starts firing and sets its own speed and health. Images keep what
        // setLots copied into them.
        if (!isImage)
        {
            StartCoroutine("FireWeapon");
            Speed = (2.1f + LevelManager.Level / 25f);
            dontDuplicate = true;
            myTransform.GetComponent<Collider>().enabled = true;
            // Speed is 2.1 + Level/25, clamped to 0–5: level 50 gives 4.1, and level 73 or higher
            // is capped at 5.
            OldSpeed = Speed = Mathf.Clamp(Speed, 0, 5);
            // e.g. level 10 gives 1200 starting health.
            lifePoints = 700 + LevelManager.Level * 50;
            startLife = lifePoints;
            if (in1 != null)
            {
                in1.GetComponent<Renderer>().enabled = true;
            }
            if (in2 != null)
            {
                in2.GetComponent<Renderer>().enabled = true;
            }
            if (in3 != null)
            {
                in3.GetComponent<Renderer>().enabled = true;
            }
        }

        // Angle of the position around the origin in degrees, shifted into the 0–360 range.
        float tempRot = Mathf.Atan2(myTransform.position.y, (myTransform.position.x)) * Mathf.Rad2Deg;
        if (tempRot < 0)
        {
            tempRot = 360 + (tempRot);
        }

        // Subtracts 90 modulo 360. Together with the further -90 below, the z rotation becomes the
        // position angle minus 180. For example, at (5, 0) the angle 0 becomes 270, giving z =
        // 180. A maximum step of 360 makes RotateTowards apply the whole turn at once.
        if (tempRot >= 90)
        {
            tempRot = (tempRot) - 90;
        }
        else
        {
            tempRot = 270 + (tempRot);
        }
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, tempRot - 90), 360);
        Invoke("READI", 1);

    }

    /// <summary>
    /// Waits two seconds, then spawns 3 + Level/20 minions at the boss's current position (level 40
    /// gives five), 1 to 3.1 s apart. Move stops this coroutine when a pass reaches its goal, so a
    /// short pass can end before every minion appears.
    /// </summary>
    IEnumerator SpawnMinions()
    {
        yield return new WaitForSeconds(2);

        int spawnn = 0;
        while (spawnn < 3 + LevelManager.Level / 20)
        {
            GameObject nov = (GameObject)Instantiate(minion);
            nov.transform.position = myTransform.position;
            // Only minions that carry a ChargerScript get the chargerL flag.
            if (nov.GetComponent<ChargerScript>() != null)
                nov.GetComponent<ChargerScript>().chargerL = true;
            nov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            nov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            spawnn++;
            yield return new WaitForSeconds(Random.Range(1f, 3.1f));
        }
    }

    /// <summary>
    /// Starts the Hurl phase: shows health, resets tint and scale, and blocks Move. The boss is
    /// placed on the x-axis at x = 7 or -7, with Goal set to the mirrored point for use once
    /// runAway releases Move.
    /// </summary>
    IEnumerator Hurl()
    {
        FullHP.gameObject.SetActive(true);
        FullHP.transform.localPosition = new Vector3(0.0177f, 1.01f, -0.3229f);

        Effects.GetComponent<Renderer>().material.color = Color.white;
        myTransform.localScale = Vector3.one;
        dontMove = true;

        float helpY = 0;
        float helpX = ((Random.Range(0, 10) < 5) ? 1 : -1) * 7;
        Vector3 newPosition = new Vector3(helpX, helpY, 0);

        this.myTransform.position = newPosition;
        this.myTransform.eulerAngles = new Vector3(0, 0, (helpX < 0) ? 90 : 270);
        Goal = new Vector3(-helpX, helpY, 0);

        // StartCoroutine runs this code synchronously up to its first yield. So the collider
        // enable that Move performs right after StartCoroutine("Hurl") runs later and wins, and
        // the boss is hittable during Hurl.
        this.GetComponent<Collider>().enabled = false;

        // From here on, runAway watches how much health is lost.
        StartCoroutine("runAway");


        // Slides inward from x = ±7 to x = ±5, on the same side, at the current Speed.
        while (Mathf.Abs(this.myTransform.position.x) > 5)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, Vector3.right * 5 * Mathf.Sign(helpX), Speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        // Pauses for 100 frames before biting, so the real delay depends on the frame rate.
        float f = 0;
        while (f < 100)
        {
            yield return new WaitForEndOfFrame();
            f++;
        }

        StartCoroutine("Bite");
    }

    /// <summary>
    /// Loops forever, firing bursts of three emits about 0.13 s apart while the flash alpha ramps
    /// up and down. After each burst it fades out and rests one second. It runs until runAway stops
    /// it and, unlike FireWeapon, ignores stun and freeze.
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
            Flash.color = new Color(1, 1, 1, 0);
            GunFlash.sharedMaterial = Flash;
            GunFlash.enabled = false;
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator runAway()
    {
		// Waits one frame at a time until the boss has lost a quarter of its starting health since
		// this coroutine began, e.g. 300 damage when startLife is 1200.
		float lifeVal = lifePoints;
		while (lifeVal - lifePoints < startLife * 0.25f) {
			yield return null;
		}

		// If the boss died in the meantime, nothing more happens.
		if (lifePoints > 0){

		// Ends the Hurl phase: the boss becomes untargetable, Hurl and Bite stop, and clearing
		// dontMove lets Move fly the boss to the far-side Goal that Hurl set.
		myTransform.GetComponent<Collider>().enabled = false;
        FullHP.gameObject.SetActive(false);
        Effects.transform.localPosition = new Vector3(0, 0, -3);
        StopCoroutine("Hurl");
        StopCoroutine("Bite");
        dontMove = false;

        float opacity = 1;
        Effects.GetComponent<Renderer>().material.color = Color.white;

        // Ten steps of 0.03, one every two frames, take opacity from 1 to about 0.7. This darkens
        // the tint and grows the scale from 1 to about 1.3. The next pass in Move resets the scale
        // to 0.7.
        while (opacity > 0.7f)
        {

            Effects.GetComponent<Renderer>().material.color = new Color(opacity, opacity, opacity, 1);
           myTransform.localScale = Vector3.one * (2-opacity);
            opacity -= 0.03f;
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
            }
		}
    }

    /// <summary>
    /// Each frame this either flies toward Goal, starts a new pass, or starts a Hurl. Nothing
    /// happens before READI runs or while Hurl holds the boss.
    /// </summary>
    public override void Move()
    {
        if (readyToStart && !dontMove)
        {
            if (Goal != Vector3.back * -723)
            {
                if (!sombool)
                {



                    // MoveTowards returns Goal exactly once it is within one step, so the exact
                    // equality check below does trigger.
                    myTransform.position = Vector3.MoveTowards(myTransform.position, Goal, Speed * Time.deltaTime);

                    if (myTransform.position == Goal)
                    {
                        Debug.Log("End" + Goal);
                        StopCoroutine("SpawnMinions");
                        // Resetting Goal to the sentinel makes the next call start another pass or
                        // a Hurl.
                        Goal = Vector3.back * -723;
                    }
                }
            }
            
            else if (actionRepeatCount != actionRepeatCurrent)
            {
                //incrememnt
                actionRepeatCurrent++;
                Vector3 newPosition;


                // Values 0–4 (half the time) give a horizontal crossing and 5–9 a vertical one.
                int helpChangingPlaces = Random.Range(0, 10);

                myTransform.localScale = Vector3.one * 0.7f;
                if (helpChangingPlaces < 5)
                {
                    // Here helpYDelta is the x coordinate. The boss starts at x = ±10 with y =
                    // ±2.2–4.2, gets z rotation 90 when starting on the left or 270 on the right,
                    // and aims at the point mirrored in x.
                    float helpYDelta = ((Random.Range(0, 10) < 5) ?1:-1) * 10;
                    float helpXDelta =((Random.Range(0,10) <5)?1:-1)* Random.Range(2.2f, 4.2f);

                    newPosition = new Vector3(helpYDelta, helpXDelta, 0);
                    myTransform.position = newPosition;
                    myTransform.eulerAngles = new Vector3(0, 0,(helpYDelta < 0) ? 90 : 270);
                    Goal = new Vector3(-helpYDelta, helpXDelta, 0);

                    StartCoroutine("SpawnMinions");
                    Debug.Log("st" + Goal);

                    Debug.Log("st" + Goal);

                    // The boss cannot be hit during a pass.
                    GetComponent<Collider>().enabled = false;
                }
                else
                {
                    // Here helpXDelta is the y coordinate. The boss starts at y = ±10 with x =
                    // ±2.5–5, gets z rotation 180 when starting below or 0 above, and aims at the
                    // point mirrored in y.
                    float helpXDelta = ((Random.Range(0, 10) < 5) ? 1 : -1) * 10;
                    float helpYDelta = ((Random.Range(0, 10) < 5) ? 1 : -1) * Random.Range(2.5f, 5.0f);

                    newPosition = new Vector3(helpYDelta, helpXDelta, 0);
                    myTransform.position = newPosition;
                    myTransform.eulerAngles = new Vector3(0, 0, (helpXDelta < 0) ? 180 : 0);
                    Goal = new Vector3(helpYDelta, -helpXDelta, 0);

                    StartCoroutine("SpawnMinions");
                    Debug.Log("st" + Goal);

                    GetComponent<Collider>().enabled = false;
                }
            }
            else
            {
                Debug.Log("hurrrl");
                // Raising the count makes the next cycle one pass longer.
                actionRepeatCount++;
                actionRepeatCurrent = 0;
                StartCoroutine("Hurl");
                GetComponent<Collider>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Flags the player script, then after one second stops firing and turns still and untargetable
    /// while crazyAnim and Poz play. It then creates four copies at 0.4, 0.4 and 0.2 s intervals,
    /// each given this boss's path index, curve and health through setLots. Afterwards it restores
    /// speed, re-enables the collider after 0.7 s, and after 1–3 s clears the flag and resumes
    /// firing.
    /// </summary>
    IEnumerator MirrorImage()
    {
        PlayerScript.waitImMirroring = true;
        OldSpeed = Speed;
        Flash.color = new Color(1, 1, 1, 0);
        GunFlash.sharedMaterial = Flash;
        yield return new WaitForSeconds(1); 
        StopCoroutine("FireWeapon");

        Flash.color = new Color(1, 1, 1, 0);
        myTransform.GetComponent<Collider>().enabled = false;
        GunFlash.sharedMaterial = Flash;
        Speed = 0;
        myTransform.GetComponent<Animation>().Play("crazyAnim");
        Poz.Play();
        yield return new WaitForSeconds(1);
        imageNumber = 4;
        yield return new WaitForSeconds(0.4f);
        Poz.Stop();
        // While the copies spawn, Speed is 47 times the stored value, e.g. 2.1 becomes 98.7.
        Speed = OldSpeed * 47;
        {
            GameObject help = (GameObject)Instantiate(myTransform.gameObject);
            if (help != null)
                help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, this.skripta);
            yield return new WaitForSeconds(0.4f);
            help = (GameObject)Instantiate(myTransform.gameObject);
            if (help != null)
                help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, this.skripta);
            yield return new WaitForSeconds(0.4f);
            help = (GameObject)Instantiate(myTransform.gameObject);
            if (help != null)
                help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, this.skripta);

            yield return new WaitForSeconds(0.2f);
            help = (GameObject)Instantiate(myTransform.gameObject);
            if (help != null)
                help.GetComponent<DoplerScriptHard>().setLots(currentPoint, true, this.skripta);
        }

        yield return new WaitForSeconds(0.2f);
        Poz2.Play();
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play("DopplerSpawn");
        Speed = OldSpeed;
        yield return new WaitForSeconds(0.7f);
        myTransform.GetComponent<Collider>().enabled = true;
        // Integer Random.Range(1, 4) gives 1, 2 or 3 whole seconds.
        yield return new WaitForSeconds(Random.Range(1, 4));
        PlayerScript.waitImMirroring = false;
        StartCoroutine("FireWeapon");
        yield return new WaitForSeconds(Random.Range(1, 4));

    }

    /// <summary>
    /// Repeats forever: a 4.2–7.2 s pause, then Speed is reset to the level formula 2.1 + Level/25.
    /// Unless the boss is stunned or frozen, it then fires a three-shot burst with the gun flash
    /// ramping up and fading.
    /// </summary>
    IEnumerator FireWeapon()
    {

        while (true)
        {
            yield return new WaitForSeconds(Random.Range(4f, 7f));


            yield return new WaitForSeconds(0.2f);
            Speed = (2.1f + LevelManager.Level / 25f);


            if (!stunned && !freezed)
            {
                GunFlash.enabled = true;

                Flash.color = new Color(1, 1, 1, 0.1f);
                GunFlash.sharedMaterial = Flash;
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
                Flash.color = new Color(1, 1, 1, 0);
                GunFlash.sharedMaterial = Flash;
                GunFlash.enabled = false;
            }
        }

    }

    /// <summary>
    /// Unity calls this when any renderer becomes visible to a camera. Colission also serves as the
    /// "firing" flag, so FireWeapon is started only once and stopped when off-screen. SetVariables
    /// already sets Colission and starts firing, so the first visibility does not start a second
    /// loop.
    /// </summary>
    void OnBecameVisible()
    {
        if (!Colission)
        {
            Colission = true;
            StartCoroutine("FireWeapon");
        }
    }

    void OnBecameInvisible()
    {
        if (Colission)
        {
            Colission = false;
            StopCoroutine("FireWeapon");
        }
    }

    /// <summary>
    /// Copies the curve points, adding the same random x offset xMov to each so instances sharing a
    /// path follow shifted versions of it, then measures the curve length.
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
    /// Each child of DefPath is one segment whose four children are the start, first control,
    /// second control and end points. An index past the last segment wraps to 0: with three
    /// segments, currentPoint 3 loads segment 0 and leaves currentPoint at 1.
    /// </summary>
    void GetNewPoints()
    {
        if (DefPath != null)
        {
            // At -1 only StartP is set, and the curve values are not computed.
            if (currentPoint == -1)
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
    /// Approximates the length of the cubic Bezier by sampling 21 points at t = 0, 0.05, …, 1 and
    /// summing the 20 straight chords. Chords cut corners, so curved paths come out slightly short.
    /// Example: start (0,0), controls (1,0) and (2,0), end (3,0) gives x = 3t and a length of 3.
    /// </summary>
    float calculateDistance()
    {
        float time;
        int i;
        int num = 20; //number of lines in curve
        float tX, tY; //stores point of previous iteration
        float cX, cY;

        tX = 0;
        tY = 0;
        float dist = 0; //stores calculated distance

        for (i = 0; i <= num; i++)
        {
            time = (float)i / (float)num; //time goes from 0 to 1

            // Cubic Bezier in Bernstein form: the weights (1-t)³, 3(1-t)²t, 3(1-t)t² and t³ always
            // sum to 1.
            cX = Mathf.Pow(1 - time, 3) * StartX + 3 * Mathf.Pow(1 - time, 2) * time * ControlX + 3 * (1 - time) * Mathf.Pow(time, 2) * ControlX2 + Mathf.Pow(time, 3) * EndX;
            cY = Mathf.Pow(1 - time, 3) * StartY + 3 * Mathf.Pow(1 - time, 2) * time * ControlY + 3 * (1 - time) * Mathf.Pow(time, 2) * ControlY2 + Mathf.Pow(time, 3) * EndY;

            if (i > 0)//i=0 there is no tX or tY
            {
                float dx = cX - tX;
                float dy = cY - tY;
                dist += Mathf.Sqrt(dx * dx + dy * dy);//Pitagora's Rule
            }
            tX = cX;
            tY = cY;
        }
        return dist;
    }

    /// <summary>
    /// Replaces the path. GetNewPoints reads the new path the next time it runs.
    /// </summary>
    void SetPath(GameObject path)
    {
        DefPath = path;
    }
}
