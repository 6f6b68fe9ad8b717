/*
 * An enemy that teleports between random spots and cycles through a spawn phase, a blink phase, a
 * charger phase and a second blink phase. Teleporter drives the cycle. It starts SpawnHelpers and
 * FireWeapon, then waits on the shared stop flag, which each of those sets true while busy and
 * false when finished. ChargeSpawner and ChargeFlash are endless glow loops that fade two
 * renderers using copied materials. SetVariables scales stats by LevelManager.Level, and
 * StartCorutines resets the flags and restarts the cycle.
 */
using System;
using UnityEngine;

public class DirigibleScriptHard : EnemyScript
{
    private GameObject weap1;
    private GameObject weap2;
	/// <summary>
	/// SpawnHelpers picks by quadrant: path1 to path8 go to small enemies through SetPath2, and
	/// pathC1 to pathC4 go to bigger enemies through SetPath.
	/// </summary>
	public GameObject path1 = null, path2 = null, path3 = null, path4 = null, path5 = null, path6 = null, path7 = null, path8 = null, pathC1= null, pathC2= null, pathC3= null, pathC4= null;
    public GameObject smallennemy = null, biggerennemy, Chargerennemy;
	/// <summary>
	/// Shared phase flag: true while SpawnHelpers or FireWeapon runs. Teleporter polls it frame by
	/// frame and does nothing else while it is true.
	/// </summary>
	private bool stop;
	/// <summary>
	/// Private copies of the glow materials, so changing their alpha affects only the renderers
	/// given these copies.
	/// </summary>
	private Material Flash, Flash2;
	private Renderer SpawnerFlash;
	private Renderer GunFlash;
    private Transform postitionParticle, teleportPatricle, disapearParticle;
    private GameObject PhazerTeleportSound;
    private float timerSpawn;

    protected override void SetVariables()
    {
        
        // Stats grow linearly with level, e.g. level 3 gives 710 life, hit damage 16 and weapon
        // damage 11.
        lifePoints = 500 +LevelManager.Level *70;
        hitDmg = 10 +LevelManager.Level *2;
        SpawnerFlash = myTransform.Find("spawn_glow").GetComponent<Renderer>();
        pointValue = 40f;
        WeaponDmg = 5 +LevelManager.Level *2;
        weap1 = myTransform.Find("Cannon1").gameObject;
        weap2 = myTransform.Find("Cannon2").gameObject;
        startLife = lifePoints;
        textPos = Vector3.up;
        originalMat = myTransform.Find("phazer").GetComponent<Renderer>().sharedMaterial;
        GunFlash = myTransform.Find("Flash").GetComponent<Renderer>();
        // new Material copies the shared asset, so the alpha changes in ChargeFlash and
        // StartCorutines do not touch the asset itself.
        Flash = new Material(GunFlash.sharedMaterial);
        Flash2 = new Material(SpawnerFlash.sharedMaterial);
        StartCoroutine("Teleporter");
        Colission = true;
        // These effects are found by name anywhere in the scene, not among this enemy's children.
        teleportPatricle = GameObject.Find("Particle").transform;
        postitionParticle = GameObject.Find("Position").transform;
        disapearParticle = GameObject.Find("Disapear").transform;
        Speed = 1f;
        PhazerTeleportSound = GameObject.Find("PhazerTeleportSound");
        // The spawner glow stays hidden until ChargeSpawner enables it.
        SpawnerFlash.enabled = false;
    }

    /// <summary>
    /// Clears stop so Teleporter's loop runs its cycle, and makes the gun flash fully transparent.
    /// </summary>
    public override void StartCorutines()
    {
        SpawnerFlash.enabled = false;
        stop = false;
        StartCoroutine("Teleporter");
        Flash.color = new Color(1f, 1f, 1f, 0f);
        GunFlash.sharedMaterial = Flash;
    }

    /// <summary>
    /// A val of -1 restores the original material. Otherwise brightness is 5 - 20*val: val 0 gives
    /// 5 (overbright), 0.2 gives 1 and 0.25 gives 0.
    /// </summary>
    public override void AnimateHit(float val)
    {
        Material mat = HitMaterial();
        if (val != -1f)
        {
            float col = 5f - (20f * val);
            mat.SetColor("_Color", new Color(col, col, col, 1f));
            myTransform.Find("phazer").GetComponent<Renderer>().material = mat;
        }
        else
        {
            myTransform.Find("phazer").GetComponent<Renderer>().material = originalMat;
        }
    }

	/// <summary>
	/// Chooses paths from the current quadrant, turns to face, starts the spawner glow, releases
	/// three rounds of helpers, then clears stop.
	/// </summary>
	private System.Collections.IEnumerator SpawnHelpers()
	{
		SpawnerFlash.enabled = false;
		stop = true;
        // Every branch below overwrites this default, so the facing always comes from atan2(y, x -
        // 5).
        float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x+5f) * Mathf.Rad2Deg ;
        GameObject pathCopter = pathC1, path = path1;
        // A value below 5 picks the first path of the quadrant and anything else the second, a
        // roughly even split.
        float Number = UnityEngine.Random.Range(0f, 10f);
        // Quadrants: x>0,y>0 uses pathC2 and path2/path7; x>0,y<=0 uses pathC4 and path6/path4;
        // x<=0,y>0 uses pathC1 and path3/path5; otherwise pathC3 and path1/path8.
        if (myTransform.position.x>0)
        {
            if (myTransform.position.y > 0)
            {
                pathCopter = pathC2;
                if (Number < 5)
                    path = path2;
                else if(Number>=5)
                    path = path7;
               angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg;
            }
            else
            {
                pathCopter = pathC4;
                if (Number < 5)
                    path = path6;
                else if (Number >= 5)
                    path = path4;
                angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x -5f) * Mathf.Rad2Deg;
            }
        }
        else if (myTransform.position.y > 0)
        {
            pathCopter = pathC1;
            if (Number < 5)
                path = path3;
            else if (Number >= 5)
                path = path5;
            angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg ;
        }
        else
        {
            pathCopter = pathC3;
            if (Number < 5)
                path = path1;
            else if (Number >= 5)
                path = path8;
            angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x - 5f) * Mathf.Rad2Deg ;
        }
        // Normalizes to [0,360), then subtracts 90 with wrap-around. For example (2,3) gives
        // atan2(3,-3)=135, so 45, and 30 becomes 300.
        if (angle < 0)
            angle = 360 + angle;
        if (angle >= 90f)
            angle -= 90f;
        else
            angle = 270f + angle;
        StartCoroutine("ChargeSpawner");
        // A 360-degree step limit reaches the target in one call, so this sets the rotation
        // outright.
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360f);

        yield return new UnityEngine.WaitForSeconds( 0.3f);
		// Each round spawns a small enemy, waits, may add a charger, then spawns a bigger enemy on
		// the quadrant's copter path.
		for (int i = 0; i < 3; i++)
		{
			GameObject nn = (GameObject)Instantiate(smallennemy);
			nn.transform.position = myTransform.position;

            nn.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
			nn.SendMessage("SetPath2", path);
            
            // Shrinks with level: level 5 waits 0.4 s, and the wait reaches zero at level 25.
            yield return new UnityEngine.WaitForSeconds(0.5f - (LevelManager.Level / 50f));
            // Chargers appear only when |x|+|y| is at least 4. For example (1.5, 2.2) sums to 3.7,
            // so no charger is spawned.
            if (Mathf.Abs(myTransform.position.x ) + Mathf.Abs(myTransform.position.y ) >= 4f)
            {
                GameObject nov = (GameObject)Instantiate(Chargerennemy);
                nov.transform.position = myTransform.position;
                nov.GetComponent<ChargerScriptHard>().chargerL = true;
                nov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                nov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                yield return new UnityEngine.WaitForSeconds(1f - (LevelManager.Level / 50f));
            }
            GameObject n = (GameObject)Instantiate(biggerennemy);
            n.transform.position = myTransform.position;
            n.SendMessage("SetPath", pathCopter);
        }

		// Cool-down before releasing Teleporter, e.g. 1.0 s at level 10.
		yield return new UnityEngine.WaitForSeconds(1.1f - (LevelManager.Level/100f));
		stop = false;
		yield return new UnityEngine.WaitForSeconds(0.00001f);
		// ChargeSpawner loops forever and ends only here. The glow renderer stays enabled until
		// FireWeapon or Teleporter disables it.
		StopCoroutine("ChargeSpawner");
	}

    /// <summary>
    /// Starts at alpha 0.2, then cycles 0.3, 0.4, 0.5 with 0.05 s per step until stopped.
    /// </summary>
    private System.Collections.IEnumerator ChargeSpawner()
    {
        SpawnerFlash.enabled = true;
        Flash2.color = new Color(1f, 1f, 1f, 0.2f);
        SpawnerFlash.sharedMaterial = Flash2;

        while (true)
        {
            Flash2.color = new Color(1f, 1f, 1f, 0.3f);
            SpawnerFlash.sharedMaterial = Flash2;
            yield return new UnityEngine.WaitForSeconds( 0.05f);
            Flash2.color = new Color(1f, 1f, 1f, 0.4f);
            SpawnerFlash.sharedMaterial = Flash2;
            yield return new UnityEngine.WaitForSeconds( 0.05f);
            Flash2.color = new Color(1f, 1f, 1f, 0.5f);
            SpawnerFlash.sharedMaterial = Flash2;
            yield return new UnityEngine.WaitForSeconds( 0.05f);
        }
    }

    /// <summary>
    /// The first jump happens at once. After that the loop repeats: wait 0.9 s, jump, spawn phase,
    /// about 5 s of blinking, charger phase, about 5 s of blinking.
    /// </summary>
    private System.Collections.IEnumerator Teleporter()
    {
        SpawnerFlash.enabled = false;
        SpawnerFlash.enabled = false;
        yield return new UnityEngine.WaitForSeconds( 0.0001f);
        float pox = 0;
        // Starting at 0 forces at least one draw. The test reduces to |pox| > 1, so x ends up in
        // [-6,-1) or (1,6].
        while (!((pox > 0 && pox > 1) || (pox < 0 && pox < -1)))
        { 
            pox = UnityEngine.Random.Range(-6f, 6f);
        }
        float poy = 0;
        // Same rule with |poy| > 2, which keeps y in [-3,-2) or (2,3].
        while (!((poy > 0 && poy > 2) || (poy < 0 && poy < -2)))
        {
            poy = UnityEngine.Random.Range(-3f, 3f);
        }

        // Every jump has the same sequence: teleport effect and sound, 0.4 s, vanish effect, 0.1
        // s, move, arrival effect, 0.1 s, stop effects. That is about 0.6 s per jump.
        teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
        if (BeginScript.soundOn == true)
        {
            PhazerTeleportSound.GetComponent<AudioSource>().Play();
        }
        yield return new UnityEngine.WaitForSeconds(0.4f);
        disapearParticle.transform.GetComponent<ParticleSystem>().Play();
        yield return new UnityEngine.WaitForSeconds(0.1f);
        myTransform.position = new Vector3(pox, poy, 0);
        postitionParticle.transform.GetComponent<ParticleSystem>().Play();
        yield return new UnityEngine.WaitForSeconds(0.1f);
        teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
        postitionParticle.position = new Vector3(pox, poy, 0);
        postitionParticle.GetComponent<ParticleSystem>().Stop();
        while (true)
        {
            // While stop is already true, a pass only runs the tiny wait at the bottom, so the
            // loop polls until it clears.
            if (stop == false)
            {
                yield return new UnityEngine.WaitForSeconds( 0.9f);

                pox = 0;
                pox = UnityEngine.Random.Range(-6f, 6f);
                while (!((pox > 0 && pox > 1) || (pox < 0 && pox < -1)))
                {
                    pox = UnityEngine.Random.Range(-6f, 6f);
                }
                poy = 0;
                poy = UnityEngine.Random.Range(-3f, 3f);
                while (!((poy > 0 && poy > 2) || (poy < 0 && poy < -2)))
                {
                    poy = UnityEngine.Random.Range(-3f, 3f);
                }
                teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
                if (BeginScript.soundOn == true)
                {
                    PhazerTeleportSound.GetComponent<AudioSource>().Play();
                }
                yield return new UnityEngine.WaitForSeconds(0.4f);
                disapearParticle.transform.GetComponent<ParticleSystem>().Play();
                yield return new UnityEngine.WaitForSeconds(0.1f);
                myTransform.position = new Vector3(pox, poy, 0);
                postitionParticle.transform.GetComponent<ParticleSystem>().Play();
                yield return new UnityEngine.WaitForSeconds(0.1f);
                teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
                postitionParticle.position = new Vector3(pox, poy, 0);
                postitionParticle.GetComponent<ParticleSystem>().Stop();


                // The spawn coroutine runs to its first yield inside this call, setting stop and
                // its own rotation before control returns here.
                timerSpawn = 0f;
                StartCoroutine("SpawnHelpers");
                stop = true;
                // This facing uses atan2(y, x) with no offset and runs after SpawnHelpers'
                // rotation, so it is the one left in place.
                float angle = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
                if (angle < 0)
                    angle = 360 + angle;
                if (angle >= 90f)
                    angle -= 90f;
                else
                    angle = 270f + angle;
                myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.Euler(0, 0, angle), 360f);
                // Yields one frame at a time until SpawnHelpers clears stop after its last round.
                while (stop == true)
                    yield return null;
                // Blink phase: repeated jumps with random pauses of 0 to 1.5 s. The elapsed-time
                // check comes after each jump, so at least one jump occurs and the phase can run
                // past 5 s by up to about 2.1 s.
                bool blink = true;
                float timee = Time.time;
                while (blink)
                {
                    pox = 0;
                    pox = UnityEngine.Random.Range(-6f, 6f);
                    while (!((pox > 0 && pox > 1) || (pox < 0 && pox < -1)))
                    {
                        pox = UnityEngine.Random.Range(-6f, 6f);
                    }
                    poy = 0;
                    poy = UnityEngine.Random.Range(-3f, 3f);
                    while (!((poy > 0 && poy > 2) || (poy < 0 && poy < -2)))
                    {
                        poy = UnityEngine.Random.Range(-3f, 3f);
                    }


                    teleportPatricle.transform.GetComponent<ParticleSystem>().Play();
                    
                        if (BeginScript.soundOn == true)
                        {
                            PhazerTeleportSound.GetComponent<AudioSource>().Play();
                        }
                    yield return new UnityEngine.WaitForSeconds(0.4f);


                    disapearParticle.transform.GetComponent<ParticleSystem>().Play();
                    yield return new UnityEngine.WaitForSeconds(0.1f);


                    myTransform.position = new Vector3(pox, poy, 0);
                    postitionParticle.transform.GetComponent<ParticleSystem>().Play();
                    yield return new UnityEngine.WaitForSeconds(0.1f);

                    teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
                    postitionParticle.position = new Vector3(pox, poy, 0);
                    postitionParticle.GetComponent<ParticleSystem>().Stop();


                    yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0f, 1.5f));
                    if (Time.time > timee + 5f)
                        blink = false;
                }
                // FireWeapon also sets stop itself. The wait below ends when it clears stop, which
                // happens at once if the enemy is too close to the centre.
                stop = true;
                StartCoroutine("FireWeapon");
                while (stop == true)
                    yield return null;
                // Second blink phase, identical to the first. Afterwards the outer loop returns to
                // the 0.9 s wait.
                blink = true;
                timee = Time.time;
                while (blink)
                {
                    pox = 0;
                    pox = UnityEngine.Random.Range(-6f, 6f);
                    while (!((pox > 0 && pox > 1) || (pox < 0 && pox < -1)))
                    {
                        pox = UnityEngine.Random.Range(-6f, 6f);
                    }
                    poy = 0;
                    poy = UnityEngine.Random.Range(-3f, 3f);
                    while (!((poy > 0 && poy > 2) || (poy < 0 && poy < -2)))
                    {
                        poy = UnityEngine.Random.Range(-3f, 3f);
                    }


                    teleportPatricle.transform.GetComponent<ParticleSystem>().Play();

                    if (BeginScript.soundOn == true)
                    {
                        PhazerTeleportSound.GetComponent<AudioSource>().Play();
                    }
                    yield return new UnityEngine.WaitForSeconds(0.4f);


                    disapearParticle.transform.GetComponent<ParticleSystem>().Play();
                    yield return new UnityEngine.WaitForSeconds(0.1f);


                    myTransform.position = new Vector3(pox, poy, 0);
                    postitionParticle.transform.GetComponent<ParticleSystem>().Play();
                    yield return new UnityEngine.WaitForSeconds(0.1f);

                    teleportPatricle.transform.GetComponent<ParticleSystem>().Stop();
                    postitionParticle.position = new Vector3(pox, poy, 0);
                    postitionParticle.GetComponent<ParticleSystem>().Stop();

                    yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0f, 1.5f));
                    if (Time.time > timee + 5f)
                        blink = false;
                }
            }
            yield return new UnityEngine.WaitForSeconds( 0.0001f);
        }
    }

    /// <summary>
    /// Left empty because all movement comes from Teleporter's jumps.
    /// </summary>
    public override void Move()
    {
        
    }

    /// <summary>
    /// Enables the gun flash at alpha 0.1, then cycles 0.4, 0.5, 0.9 every 0.05 s until stopped.
    /// </summary>
    private System.Collections.IEnumerator ChargeFlash()
    {
        GunFlash.enabled = true;
        Flash.color = new Color(1f, 1f, 1f, 0.1f);
        GunFlash.sharedMaterial = Flash;
        while (true)
        {
            Flash.color = new Color(1f, 1f, 1f, 0.4f);
            GunFlash.sharedMaterial = Flash;
            yield return new UnityEngine.WaitForSeconds( 0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.5f);
            GunFlash.sharedMaterial = Flash;
            yield return new UnityEngine.WaitForSeconds( 0.05f);
            Flash.color = new Color(1f, 1f, 1f, 0.9f);
            GunFlash.sharedMaterial = Flash;
            yield return new UnityEngine.WaitForSeconds( 0.05f);
        }
    }

    /// <summary>
    /// Releases three chargers only when |x|+|y| is at least 4. Otherwise it clears stop straight
    /// away.
    /// </summary>
    private System.Collections.IEnumerator FireWeapon()
    {
        SpawnerFlash.enabled = false;
		stop = true;
        if (Mathf.Abs(myTransform.position.x) + Mathf.Abs(myTransform.position.y) >= 4f)
        {
            // The random delay's upper bound falls with level, e.g. 0.3 to 0.9 s at level 7.
            yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(0.3f, 1f - (LevelManager.Level / 70f)));
            StopCoroutine("ChargeFlash");
            for (int i = 0; i < 3; i++)
            {
                GameObject nov = (GameObject)Instantiate(Chargerennemy);
                nov.transform.position = myTransform.position;
                // chargerL is set on each charger right after it is created.
                nov.GetComponent<ChargerScriptHard>().chargerL = true;
                nov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                nov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                // Interval between chargers: 0.4 s at level 5, falling to zero by level 25.
                yield return new UnityEngine.WaitForSeconds(0.5f - (LevelManager.Level / 50f));

            }
        }
        // Clearing stop releases Teleporter into its second blink phase.
        stop = false;
        yield return new UnityEngine.WaitForSeconds( 0.0001f);
    }
}
