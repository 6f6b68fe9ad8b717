/*
 * Shared base behaviour for enemies that close in on a player at the world origin. Awake and Start
 * cache scene objects, register the enemy with LevelManager's counters and size its health bar;
 * while the game runs, Update then drives the hit flash, the freeze and stun timers and the
 * subclass's Move. Damage arrives through OnParticleCollision, RegularBlast, chainDmg and
 * SuperIce, which subtract from lifePoints with per-name special cases and then either run a
 * near-identical death sequence or rescale the health bar. The `destruction` flag is the shared
 * guard: true means the enemy is alive and may move or take damage. Enemy kinds are told apart by
 * substrings of the GameObject name. Reaching the player's radius runs Destroyy instead, which
 * explodes the enemy and sends hitDmg to the player without awarding points.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Subclasses supply stats and behaviour through the four abstract members; everything else runs
/// from Unity's message callbacks (Awake, Start, Update, LateUpdate, OnBecameVisible,
/// OnParticleCollision) and the public entry points RegularBlast's callers, chainDmg and SuperIce.
/// </summary>
public abstract class EnemyScript : MonoBehaviour {

    /// <summary>
    /// Explosion prefab: each death first moves this prefab to the enemy's position and then
    /// instantiates it, so the clone appears where the enemy was and is destroyed five seconds
    /// later.
    /// </summary>
    public GameObject expPreff;
    public GameObject ArrowPr;
	public GameObject DefPath;

    /// <summary>
    /// Found by name in Start; every Play on these sound objects is skipped when
    /// BeginScript.soundOn is false.
    /// </summary>
    protected GameObject ExplosionSound;
    protected GameObject HittingSound;
    protected GameObject StunSound;
	/// <summary>
	/// Main camera's GameObject, cached in Awake and read in Start for its orthographic size.
	/// </summary>
	protected GameObject cameraP;

    /// <summary>
    /// Taken from Manager.pivot in Start; it receives AddPoints when this enemy is killed and Hit
    /// when the enemy reaches the player.
    /// </summary>
    protected GameObject player;
	/// <summary>
	/// False after Start and set true by OnBecameVisible; RegularBlast and OnParticleCollision
	/// ignore hits until then, so an enemy cannot be damaged before a camera has seen one of its
	/// renderers.
	/// </summary>
	public bool Colission;

    /// <summary>
    /// Current health; an enemy dies at zero or below, and the bar shows lifePoints / startLife
    /// clamped to 0..1, so 30 of 120 gives a quarter-width bar.
    /// </summary>
    public float lifePoints;

    /// <summary>
    /// Set in Start right after Manager.numberOfEnemys is incremented; every death path decrements
    /// that count only when this is true, which keeps the increments and decrements paired.
    /// </summary>
    protected bool addedNumber;
    /// <summary>
    /// Amount sent with the Hit message in Destroyy when the enemy reaches the player.
    /// </summary>
    protected float hitDmg;
    protected int WeaponDmg;
    /// <summary>
    /// Recomputed every running frame in Update as the straight-line distance from the world origin
    /// in the XY plane.
    /// </summary>
    public float distance;
    /// <summary>
    /// Reward passed to the money pickup's TheStart and to the player's AddPoints on a kill.
    /// </summary>
    protected float pointValue;
    /// <summary>
    /// Half the visible height in world units, since an orthographic camera's size is half its view
    /// height.
    /// </summary>
    private float cameraH;
    /// <summary>
    /// Half the visible width: half height times the screen aspect, e.g. size 5 on a 1920 by 1080
    /// screen gives 5 * 1.78, about 8.9.
    /// </summary>
    private float cameraW;
    protected Transform myTransform;
    protected bool hiteffectshield;
	/// <summary>
	/// Money pickup prefab spawned at the enemy on each kill and destroyed two seconds later.
	/// </summary>
	public GameObject Moneyy;
    protected LevelManager Manager;

    protected bool burned;
    protected bool burning;
    protected bool iced;
    protected bool freezed;
    protected bool scrambled;
	public GameObject particle;
    protected bool Splashed;
	/// <summary>
	/// Alive-and-accepting-hits flag. Most damage handlers clear it while they work and set it back
	/// only if lifePoints is still above zero; once it stays false, Move, the bar tracking in
	/// LateUpdate and every damage handler stop acting on this enemy.
	/// </summary>
	public bool destruction=true;
    protected float startBurn;
    /// <summary>
    /// Time.time when the current freeze began; Update ends the freeze once PlayerScript.iceDur
    /// seconds have passed.
    /// </summary>
    protected float startIce;
    protected float startScrambled;
    /// <summary>
    /// Time.time when the current stun began; Update ends the stun two seconds later.
    /// </summary>
    protected float startStun;
    /// <summary>
    /// Time.time of the last player-shot hit, driving the 0.2 second flash in Update; zero means no
    /// flash is running.
    /// </summary>
    protected float hiteffect;
    /// <summary>
    /// Movement speed used by the subclass's Move; StuningStop lowers it in steps and later writes
    /// the saved value back.
    /// </summary>
    public float Speed = 0.5f;
    protected bool stunned;
    /// <summary>
    /// Speed as it was when the first of any overlapping StuningStop runs began, so later
    /// overlapping runs restore that value instead of an already lowered one.
    /// </summary>
    private float stunSpeed;
    /// <summary>
    /// Number of StuningStop coroutines between their start and their speed restore.
    /// </summary>
    private int stuningStops;

	/// <summary>
	/// Prefab instantiated at the enemy's position on a critical hit.
	/// </summary>
	public GameObject criticaltext;
    /// <summary>
    /// Prefab instantiated at the enemy's position when a shot stuns it.
    /// </summary>
    public GameObject stuntxt;

    private GameObject insttext;
    private GameObject cann;

    protected Transform Effects;
    /// <summary>
    /// Set true in Start; Update, RegularBlast and OnParticleCollision do nothing while it is
    /// false.
    /// </summary>
    public bool state=true;
	/// <summary>
	/// Full-health reference used for the bar ratio and for the fixed-fraction damage that some
	/// enemy kinds take.
	/// </summary>
	public float startLife;

	/// <summary>
	/// The "HealthHolder" child of FullHP; its x scale and its first child's texture scale both
	/// show the health ratio.
	/// </summary>
	protected Transform enemyHealth;
	/// <summary>
	/// The "fullHP" child holding the bar; LateUpdate keeps it upright and placed while the enemy
	/// is alive, and every death path destroys it.
	/// </summary>
	protected Transform FullHP;
    /// <summary>
    /// Identity rotation reapplied to the bar in LateUpdate so it does not turn with the enemy.
    /// </summary>
    protected Quaternion fixedrot;
    /// <summary>
    /// Offset of the bar from the enemy, or, for names containing "mother", its absolute world
    /// position.
    /// </summary>
    protected Vector3 textPos;


    /// <summary>
    /// Material put back on renderers at death so a hidden body is not left holding the hit-flash
    /// copy.
    /// </summary>
    protected Material originalMat;
    Material hitMat;

    // The hit flash tints one copy of originalMat, made on the first hit and reused after.
    protected Material HitMaterial()
    {
        // Later calls return the same cached instance, so changes a subclass makes to it stay in
        // place for the next hit while this method leaves originalMat as it was.
        if (hitMat == null) hitMat = new Material(originalMat);
        return hitMat;
    }
    /// <summary>
    /// Particle effect under the "Stuned" child, found in Start; played when a stun or freeze
    /// begins and stopped by Update when it ends.
    /// </summary>
    protected ParticleSystem StunedAnim;

    /// <summary>
    /// Called from Start after FullHP is found and before the bar is first sized, so a subclass can
    /// set lifePoints, startLife and its other stats here.
    /// </summary>
    protected abstract void SetVariables();
    /// <summary>
    /// Called by Update every running frame while the enemy is alive and neither frozen nor
    /// stunned.
    /// </summary>
    public abstract void Move();
    /// <summary>
    /// Called by Update when a freeze or stun ends, to restart the routines that the stun and
    /// freeze code stops by name.
    /// </summary>
    public abstract void StartCorutines();
    /// <summary>
    /// Receives the seconds since the last hit while that is under 0.2, then -1 once when the flash
    /// ends.
    /// </summary>
    public abstract void AnimateHit(float val);



    public int getWeaponDmg() {return WeaponDmg;  }


    /// <summary>
    /// Halts every coroutine and pending Invoke on this component. A StuningStop cut off here never
    /// reaches its restore step, so Speed stays lowered and stuningStops stays raised.
    /// </summary>
    public void Stop()
    {
        StopAllCoroutines();
        CancelInvoke();
    }
    /// <summary>
    /// Runs before Start, which depends on Manager and cameraP; the scene needs an object named
    /// "Manager" carrying a LevelManager and a camera tagged as main.
    /// </summary>
    void Awake()
    {
        Manager = GameObject.Find("Manager").GetComponent<LevelManager>();

        cameraP = Camera.main.gameObject;

        myTransform = transform;
    }
    /// <summary>
    /// Damages the enemy if it lies within 45 degrees of the blast direction Someangle, measured
    /// around the origin.
    /// </summary>
    protected void RegularBlast(float Someangle)
    {
        // Returns at once after death, since most kinds' death branches disable the collider.
        if (!myTransform.GetComponent<Collider>().enabled)
            return;
        // Converts the position to a bearing counted anticlockwise from the +Y axis in 0..360:
        // atan2 gives -180..180, negatives get 360 added, then 90 is taken off with wrap-around.
        // Enemy at (0,5): 90 becomes 0; at (-5,0): 180 becomes 90; at (5,0): 0 becomes 270.
        float angles = Mathf.Atan2(myTransform.position.y, myTransform.position.x) * Mathf.Rad2Deg;
        if (angles < 0)
        {
            angles = 360 + angles;
        }
        if (angles < 90)
        {
            angles = 270 + angles;
        }
        else
        {
            angles -= 90;
        }
        // DeltaAngle handles the wrap at 360, so a bearing of 350 against a blast at 10 differs by
        // 20 and is hit, while 100 against 10 differs by 90 and is not.
        if (Mathf.Abs(Mathf.DeltaAngle(angles, Someangle)) < 45)
            if (state)
            {
                // The enemy must already have been seen and still be alive; destruction is cleared
                // while damage is applied and set back at the end only if the enemy survives.
                if (Colission && destruction)
                {
                    if (BeginScript.soundOn)
                        HittingSound.GetComponent<AudioSource>().Play();
                    float cloneDamage = 1f;
                    if (PlayerScript.clone)
                        cloneDamage = PlayerScript.cloneDmg / 100f;
                    destruction = false;
                    // Damage by kind: Dopler mirror images lose a third of startLife,
                    // NewEnemyPrefabHard half of it, everything else PlayerScript.iceDmg. A
                    // 90-life image therefore dies on its third blast whatever iceDmg is.
                    if (myTransform.name.Contains("DoplerPrefab"))
                    {
                        if (myTransform.name.Contains("Hard"))
                        {
                            if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                lifePoints -= startLife / 3;
                            else
                                lifePoints -= PlayerScript.iceDmg;
                        }
                        else
                        {
                            if (myTransform.GetComponent<DoplerScript>().isImage)
                                lifePoints -= startLife / 3;
                            else
                                lifePoints -= PlayerScript.iceDmg;
                        }
                    }
                    else
                        if (myTransform.name.Contains("NewEnemyPrefabHard"))
                            lifePoints -= startLife / 2;
                        else

                            lifePoints -= PlayerScript.iceDmg;
                    // The test holds whenever iceDur is positive. Names containing "other" take
                    // the damage but are not frozen here; the rest start a StuningStop freeze and
                    // have their attack routines stopped by name until StartCorutines restarts
                    // them.
                    if (PlayerScript.iceDur / 0.5f > 0)
                    {
                        if (!name.Contains("other"))
                        {
                            StartCoroutine(StuningStop(2));
                            StopCoroutine("FireWeapon");
                            StopCoroutine("Teleporter");
                            StopCoroutine("SpawnHelpers");
                            StopCoroutine("ChargeFlash");
                            StunedAnim.Play();
                            if (BeginScript.soundOn)
                                StunSound.GetComponent<AudioSource>().Play();
                        }
                    }
                    // Death sequence; the other damage handlers repeat it in near-identical form.
                    if (lifePoints <= 0)
                    {
                        // Tag cleared at once, while the object itself stays for two more seconds
                        // before the delayed Destroy removes it.
                        myTransform.tag = "Untagged";
                        // Achievement counters are only advanced outside the "StoryScene" level.
                        if (Application.loadedLevelName != "StoryScene")
                        {

                            // Counter of kills by this blast. Each threshold is tested with ==, so
                            // its popup fires once, on the kill that reaches exactly 200, 400 or
                            // 600.
                            BeginScript.achievements[0]++;
                            if (BeginScript.achievements[0] == 200)
                            {
                                // The popup places the "Achivment" object 10% across and 60% up
                                // the screen, one unit in front of the camera, sets its text,
                                // copies the icon mesh from the matching AchIcon object and plays
                                // the holder's animation.
                                GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Blaster!";
                                GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon0").GetComponent<MeshFilter>().mesh;
                                GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                if (BeginScript.soundOn)
                                    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                            }
                            if (BeginScript.achievements[0] == 400)
                            {
                                GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Mega\nBlaster";
                                GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon1").GetComponent<MeshFilter>().mesh;
                                GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                if (BeginScript.soundOn)
                                    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                            }
                            if (BeginScript.achievements[0] == 600)
                            {
                                GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Master\nBlaster";
                                GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon2").GetComponent<MeshFilter>().mesh;
                                GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                if (BeginScript.soundOn)
                                    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                            }
                        }
                        destruction = false;

                        // Swarmer, Dopler, Copter, Dirig and NewEnemy deaths reset the body
                        // renderer to originalMat, hide it and disable the collider, which also
                        // makes later RegularBlast and SuperIce calls return early.
                        if (myTransform.name.Contains("Swarmer"))
                        {
                            // Releases the LevelManager.inUse flag held while a Swarmer is alive.
                            LevelManager.inUse = false;
                            myTransform.Find("swarmer").GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("swarmer").GetComponent<Renderer>().enabled = false;
                            myTransform.GetComponent<Collider>().enabled = false;
                        }
                        // A dying Dopler mirror image lowers its parent's imageNumber by one
                        // before its body is hidden.
                        if (myTransform.name.Contains("Dopler"))
                        {
                            StopCoroutine("FireWeapon");
                            if (myTransform.name.Contains("Hard"))
                            {
                                if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                    myTransform.GetComponent<DoplerScriptHard>().parent.imageNumber--;
                            }
                            else
                            {
                                if (myTransform.GetComponent<DoplerScript>().isImage)
                                    myTransform.GetComponent<DoplerScript>().parent.imageNumber--;
                            }



                            myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                            myTransform.GetComponent<Collider>().enabled = false;
                        }
                        if (myTransform.name.Contains("Copter"))
                        {
                            StopCoroutine("FireWeapon");
                            myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                            myTransform.GetComponent<Collider>().enabled = false;
                        }
                        // Names containing "Dirig" also hide every renderer in the hierarchy,
                        // cannons included.
                        if (myTransform.name.Contains("Dirig"))
                        {
                            myTransform.Find("phazer").GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("phazer").GetComponent<Renderer>().enabled = false;
                            myTransform.GetComponent<Collider>().enabled = false;
                            foreach (Renderer kids in myTransform.GetComponentsInChildren<Renderer>())
                                kids.enabled = false;
                        }
                        if (myTransform.name.Contains("NewEnemy"))
                        {
                            // NewEnemy also stops both its particle systems and hides their
                            // renderers along with the chargerBot body.
                            myTransform.Find("Particle System").GetComponent<ParticleSystem>().Stop();
                            myTransform.Find("Particle System").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
                            myTransform.Find("Particle System2").GetComponent<ParticleSystem>().Stop();
                            myTransform.Find("Particle System2").GetComponent<ParticleSystem>().GetComponent<Renderer>().enabled = false;
                            myTransform.Find("chargerBot").GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("chargerBot").GetComponent<Renderer>().enabled = false;
                            myTransform.GetComponent<Collider>().enabled = false;
                        }
                        // ProBomber releases LevelManager.inUse2, restores originalMat on the
                        // bomberBot body and its first child and hides the body and a grandchild
                        // renderer; its collider stays enabled.
                        if (myTransform.name.Contains("ProBomber"))
                        {
                            LevelManager.inUse2 = false;
                            myTransform.Find("bomberBot").GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("bomberBot").GetChild(0).GetComponent<Renderer>().material = originalMat;
                            myTransform.Find("bomberBot").GetComponent<Renderer>().enabled = false;
                            myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;
                            myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;




                        }
                        if (myTransform.name.Contains("Copter"))
                        {
                            // Cannons are unparented before the body is moved away, so they stay
                            // where the enemy died; each is destroyed after two seconds.
                            cann = myTransform.Find("Cannon").gameObject;
                            if (cann != null)
                            {
                                cann.transform.parent = null;
                                Destroy(cann, 2);
                            }

                        }
                        if (myTransform.name.Contains("Dirigible"))
                        {
                            // Dirigibles detach both of their cannons the same way.
                            cann = myTransform.Find("Cannon1").gameObject;
                            GameObject cann2 = myTransform.Find("Cannon2").gameObject;
                            if (cann != null)
                            {
                                cann.transform.parent = null;
                                cann2.transform.parent = null;
                                Destroy(cann, 2);
                                Destroy(cann2, 2);
                            }

                        }






                        destruction = false;

                        // Moving the prefab first means the Instantiate further down copies it at
                        // the enemy's position.
                        expPreff.transform.position = myTransform.position;
                        // The pickup gets pointValue through TheStart and is destroyed after two
                        // seconds; the player receives the same value through AddPoints.
                        GameObject money = (GameObject)Instantiate(Moneyy, transform.position, Quaternion.identity);
                        money.SendMessage("TheStart", pointValue);
                        Destroy(money, 2);
                        player.SendMessage("AddPoints", pointValue);

                        // Camera animation on boss deaths: "GameOver 1" for Dirig names and for a
                        // real Dopler or "other" enemy, "GameOver 2" when the one dying is a
                        // mirror image.
                        if (name.Contains("Diri"))
                            Camera.main.GetComponent<Animation>().Play("GameOver 1");
                        if (name.Contains("Dopl"))
                        {
                            if (name.Contains("Hard"))
                            {
                                if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                    Camera.main.GetComponent<Animation>().Play("GameOver 2");
                                else
                                    Camera.main.GetComponent<Animation>().Play("GameOver 1");
                            }
                            else
                            {

                                if (myTransform.GetComponent<DoplerScript>().isImage)
                                    Camera.main.GetComponent<Animation>().Play("GameOver 2");
                                else
                                    Camera.main.GetComponent<Animation>().Play("GameOver 1");
                            }
                        }
                        if (name.Contains("other"))
                        {
                            if (name.Contains("Hard"))
                            {
                                if (myTransform.GetComponent<MothershipScriptHard>().isImage)
                                    Camera.main.GetComponent<Animation>().Play("GameOver 2");
                                else
                                    Camera.main.GetComponent<Animation>().Play("GameOver 1");
                            }
                            else
                            {

                                if (myTransform.GetComponent<MothershipScript>().isImage)
                                    Camera.main.GetComponent<Animation>().Play("GameOver 2");
                                else
                                    Camera.main.GetComponent<Animation>().Play("GameOver 1");
                            }
                        }
                        // Explosion clone lasts five seconds; the enemy is pushed 50 units along
                        // its local z, destroyed after two seconds, and its bar is destroyed right
                        // away.
                        Destroy(Instantiate(expPreff), 5f);
                        if (BeginScript.soundOn)
                            ExplosionSound.GetComponent<AudioSource>().Play();
                        myTransform.Translate(0, 0, -50f);
                        Destroy(gameObject, 2f);

                        Destroy(myTransform.Find("fullHP").gameObject);

                        // Pairs with the increment made in Start.
                        if (addedNumber)
                        {
                            Manager.numberOfEnemys--;
                        }
                    }
                    else
                        destruction = true;
                }
                // Only a surviving enemy gets its bar rescaled, e.g. 45 of 60 life gives an x
                // scale of 0.75. The x scale is clamped to 0..1, the texture scale is not.
                if (destruction)
                    if (enemyHealth != null)
                    {
                        enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                        enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / (startLife), 1);
                    }
            }
    }
	/// <summary>
	/// Since state is set true just before it is tested, every enemy adds itself to
	/// Manager.numberOfEnemys and to LevelManager.maxEnemys here.
	/// </summary>
	void Start () {
        ExplosionSound = GameObject.Find("ExplosionSound");
        HittingSound = GameObject.Find("HittingSound");
        StunSound = GameObject.Find("StunSound");

		state = true;
		Colission = false;
		if (state)
		{
            Manager.numberOfEnemys++;
            addedNumber = true;
            LevelManager.maxEnemys++;

			
		}
        cameraH = cameraP.GetComponent<Camera>().orthographicSize;
        cameraW = cameraP.GetComponent<Camera>().orthographicSize * ((float)Screen.width / (float)Screen.height);
        // The player object comes from the manager rather than a scene search.
        player = Manager.pivot;
      
		// Order matters: FullHP is found before SetVariables runs, and enemyHealth is sized after
		// it, so the first bar reflects the subclass's lifePoints and startLife.
		FullHP = myTransform.Find("fullHP").transform;
        fixedrot = Quaternion.identity;
        SetVariables();

		enemyHealth = FullHP.Find("HealthHolder").transform;
		enemyHealth.localScale = new Vector3 (Mathf.Clamp01(lifePoints / startLife),1,1);
		enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2 (lifePoints /startLife, 1);
        // The stun effect must exist under a child named "Stuned" before any stun or freeze
        // starts, since those call Play on it.
        StunedAnim =myTransform.Find("Stuned").transform.GetComponent<ParticleSystem>();

		// Swarmers switch on the renderer of their first child particle system and of that
		// system's own first child.
		if (name.Contains("Swarmer"))
		{
			GetComponentInChildren<ParticleSystem> ().GetComponent<Renderer> ().enabled = true;
			GetComponentInChildren<ParticleSystem> ().transform.GetChild(0).GetComponent<Renderer>().enabled = true;
		}
	}
    protected void HideArrow()
    {

       
    }
    protected void ShowArrow()
    {
       
    }

	void OnBecameInvisible()
	{
	}
	/// <summary>
	/// Unity sends this when any renderer on this object becomes visible to a camera; from then on
	/// hits count. Colission is not set back when the enemy leaves view.
	/// </summary>
	void OnBecameVisible()
	{
		Colission = true;
	}
    /// <summary>
    /// Per-frame driver; it does nothing during game over, while paused, or while state is false.
    /// </summary>
    void Update()
    {
        if (!PlayerScript.Gameover)
            if (state)
                if (!LevelManager.paused)
                {
                    // Hit flash: with a hit at 10.0 s, a frame at 10.1 s calls AnimateHit(0.1);
                    // the first frame at or after 10.2 s resets hiteffect to zero and calls
                    // AnimateHit(-1).
                    if (hiteffect != 0)
                    {
                        if (Time.time - hiteffect < 0.2f)
                            AnimateHit(Time.time - hiteffect);
                        else
                        {
                            hiteffect = 0;
                            AnimateHit(-1);
                        }
                    }

                    // Once the distance from the origin drops below PlayerScript.plscale the enemy
                    // has reached the player and Destroyy runs. This repeats every frame until the
                    // object is gone; the destruction check inside Destroyy lets the explosion,
                    // count decrement and Hit happen once.
                    distance = Mathf.Sqrt(Mathf.Pow(myTransform.position.x, 2) + Mathf.Pow(myTransform.position.y, 2));
                    if (distance < PlayerScript.plscale)
                    {
                        Destroyy();
                    }
                    // A freeze ends PlayerScript.iceDur seconds after startIce, a stun two seconds
                    // after startStun; each stops the stun effect and calls StartCorutines.
                    if (freezed)
                        if (Time.time - startIce > PlayerScript.iceDur)
                        {
                            StunedAnim.Stop();
                            freezed = false;
                            StartCorutines();
                        }
                    if (stunned)
                        if (Time.time - startStun > 2f)
                        {
                            StunedAnim.Stop();
                            stunned = false;
                            StartCorutines();
                        }
                    // Movement only for a living enemy that is neither frozen nor stunned. During
                    // StuningStop's slowdown neither flag is set yet, so the enemy keeps moving at
                    // a falling Speed until it halts.
                    if (destruction == true && freezed == false && stunned == false)
                        Move();
                }
    }

    /// <summary>
    /// Slows the enemy to a halt, then starts a stun (val 1) or freeze (val 2), and half a second
    /// later writes the saved speed back.
    /// </summary>
    IEnumerator StuningStop(int val)
    {
        // Only the first of overlapping runs saves Speed; the post-increment lets the comparison
        // see the count before this run. A second stun during a slowdown then restores the
        // original speed, not the lowered one.
        float helpSpeed = (stuningStops++ == 0) ? (stunSpeed = Speed) : stunSpeed;
        // The step is a tenth of Speed when this run starts. From 0.5 with step 0.05, Speed drops
        // every 0.1 s to 0.45, 0.40 and so on down to 0.05, and the loop ends when one more step
        // would reach zero, about one second in all.
        float step = Speed * 0.1f;
        bool someboolean = true;
        while (someboolean)
        {
            if (Speed - step > 0)
            {
                Speed -= step;
            }
            else
            {

                someboolean = false;
            }
            yield return new WaitForSeconds(0.1f);
        }
        // Update reads the flag set here; the restored Speed only matters once Update clears the
        // flag after two seconds or iceDur, since Move is blocked until then.
        if (val == 1)
        {
            stunned = true;
            startStun = Time.time;
            yield return new WaitForSeconds(0.5f);
            Speed = helpSpeed;
            stuningStops--;
        }
        if (val == 2)
        {

            startIce = Time.time;
            freezed = true;
            yield return new WaitForSeconds(0.5f);
            Speed = helpSpeed;
            stuningStops--;
        }
    }

    /// <summary>
    /// Runs after movement each frame so the bar keeps a fixed rotation and follows the enemy; it
    /// stops once the enemy is dead.
    /// </summary>
    void LateUpdate()
    {
        if (destruction)
        {
            // Bars of names containing "mother" sit at the fixed position textPos; all others sit
            // at textPos relative to the enemy.
            if (name.Contains("mother"))
            {
                FullHP.gameObject.transform.rotation = fixedrot;
                FullHP.gameObject.transform.position = textPos;
            }
            else
            {
                FullHP.gameObject.transform.rotation = fixedrot;
                FullHP.gameObject.transform.position = myTransform.position + textPos;
            }
        }
    }

    /// <summary>
    /// Spawns a copy of the particle prefab at the enemy, emits 150 particles through its legacy
    /// ParticleEmitter, removes it after a second and then clears Splashed.
    /// </summary>
    IEnumerator ExplosionDmg()
    {
        particle.transform.position = myTransform.position;
		GameObject effect = (GameObject)Instantiate(particle);
        effect.GetComponent<ParticleEmitter>().Emit(150);
        yield return new WaitForSeconds(1);
        Destroy(effect);
        Splashed = false;
        yield return new WaitForSeconds(0.00001f);
    }
    /// <summary>
    /// Takes half of the player's damage value, then clears Splashed a second later.
    /// </summary>
    IEnumerator ExplosionHit()
    {
        lifePoints -= PlayerScript.getDmg() / 2;
        yield return new WaitForSeconds(1);
        Splashed = false;
        yield return new WaitForSeconds(0.00001f);
    }

    /// <summary>
    /// Unity calls this when a particle from som hits this object. The outcome depends on som's
    /// tag: "Laser" costs a flat 0.5, "Player" shots roll for critical and stun, and "Ice" and
    /// "SuperIce" damage and freeze enemies that are not already frozen.
    /// </summary>
    void OnParticleCollision(GameObject som)
    {
        bool achivmentComeback = false;
        if (state)
        {
            if (Colission)
                if (destruction)
                {
                    if (BeginScript.soundOn)
                        HittingSound.GetComponent<AudioSource>().Play();
                    // With a clone active, player-shot damage is scaled by cloneDmg as a
                    // percentage, e.g. 50 gives 0.5. A shot whose emitter's parent is named
                    // "turet(Clone)" marks the kill for the achievements[5] counter.
                    float cloneDamage = 1f;
                    if (PlayerScript.clone)
                    {
                        cloneDamage = (PlayerScript.cloneDmg / 100f);
                        if (som.transform.parent.name == "turet(Clone)")
                        {
                            achivmentComeback = true;
                        }
                    }
                    destruction = false;
                    if (som.tag == "Laser")
                        lifePoints -= 0.5f;
                    if (som.tag == "Player")
                    {
                        // Random.Range with ints excludes the upper bound, so the roll is 1..99; a
                        // critical chance of 10 succeeds on rolls 1 through 10.
                        int criticalHit = Random.Range(1, 100);
                        if (PlayerScript.GetCritical() >= criticalHit)
                        {
                            if (Application.loadedLevelName != "StoryScene")
                            {
                                // Counts critical hits, with popups at exactly 50, 250 and 500.
                                BeginScript.achievements[7]++;
                                if (BeginScript.achievements[7] == 50)
                                {
                                    GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                    GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Deadly\nStriker!";
                                    GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon18").GetComponent<MeshFilter>().mesh;
                                    GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                    if (BeginScript.soundOn)
                                        GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                                }
                                if (BeginScript.achievements[7] == 250)
                                {
                                    GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                    GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Sniper!";
                                    GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon19").GetComponent<MeshFilter>().mesh;
                                    GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                    if (BeginScript.soundOn)
                                        GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                                }
                                if (BeginScript.achievements[7] == 500)
                                {
                                    GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                    GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "One In The\nMillon!";
                                    GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon20").GetComponent<MeshFilter>().mesh;
                                    GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                    if (BeginScript.soundOn)
                                        GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                                }
                            }
                          
                            // Critical damage is twice the normal getDmg * cloneDamage *
                            // GetScater, e.g. getDmg 4, no clone and scatter 1 gives 8 instead of
                            // 4. Dopler mirror images and NewEnemyPrefabHard ignore the formula
                            // and lose a third or half of startLife.
                            if (myTransform.name.Contains("DoplerPrefab"))
                            {
                                if (myTransform.name.Contains("Hard"))
                                {
                                    if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                        lifePoints -= startLife / 3;
                                    else
                                        lifePoints -= PlayerScript.getDmg() * 2 * cloneDamage * PlayerScript.GetScater();
                                }
                                else
                                {
                                    if (myTransform.GetComponent<DoplerScript>().isImage)
                                        lifePoints -= startLife / 3;
                                    else
                                        lifePoints -= PlayerScript.getDmg() * 2 * cloneDamage * PlayerScript.GetScater();
                                }
                            }
                            else
                                if (myTransform.name.Contains("NewEnemyPrefabHard"))
                                    lifePoints -= startLife / 2;
                                else
                                    lifePoints -= PlayerScript.getDmg() * 2 * cloneDamage * PlayerScript.GetScater();




                            // The critical text prefab is moved to the enemy and then copied, so
                            // the text appears at the hit.
                            criticaltext.transform.position = myTransform.position;
                            Instantiate(criticaltext);
                        }
                        else
                        {
                            if (myTransform.name.Contains("DoplerPrefab"))
                            {
                                if (myTransform.name.Contains("Hard"))
                                {
                                    if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                        lifePoints -= startLife / 3;
                                    else
                                        lifePoints -= PlayerScript.getDmg() * cloneDamage * PlayerScript.GetScater();
                                }
                                else
                                {
                                    if (myTransform.GetComponent<DoplerScript>().isImage)
                                        lifePoints -= startLife / 3;
                                    else
                                        lifePoints -= PlayerScript.getDmg() * cloneDamage * PlayerScript.GetScater();
                                }
                            }
                            else
                                if (myTransform.name.Contains("NewEnemyPrefabHard"))
                                    lifePoints -= startLife / 2;
                                else
                                    lifePoints -= PlayerScript.getDmg() * cloneDamage * PlayerScript.GetScater();
                        }
                        // Separate stun roll on the same 1..99 scale against GetStun; success
                        // slows then stuns the enemy, counts toward achievements[2] with popups at
                        // 50, 100 and 250, and stops its attack routines by name.
                        criticalHit = Random.Range(1, 100);
                        if (PlayerScript.GetStun() >= criticalHit)
                        {
                            StartCoroutine(StuningStop(1));
                            if (Application.loadedLevelName != "StoryScene")
                            {
                                BeginScript.achievements[2]++;
                                if (BeginScript.achievements[2] == 50)
                                {
                                    GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                    GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Shocking!";
                                    GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon6").GetComponent<MeshFilter>().mesh;
                                    GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                    if (BeginScript.soundOn)
                                        GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                                }
                                if (BeginScript.achievements[2] == 100)
                                {
                                    GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                    GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Storm is\nComing!";
                                    GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon7").GetComponent<MeshFilter>().mesh;
                                    GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                    if (BeginScript.soundOn)
                                        GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                                }
                                if (BeginScript.achievements[2] == 250)
                                {
                                    GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                    GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "God of\nThunder!";
                                    GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon8").GetComponent<MeshFilter>().mesh;
                                    GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                    if (BeginScript.soundOn)
                                        GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                                }
                            }
                            stuntxt.transform.position = myTransform.position;
                            StunedAnim.Play();

                            if (BeginScript.soundOn)
                                StunSound.GetComponent<AudioSource>().Play();
                            StopCoroutine("FireWeapon");
                            StopCoroutine("Teleporter");
                            StopCoroutine("SpawnHelpers");
                            StopCoroutine("ChargeFlash");
                            Instantiate(stuntxt);
                        }
                      
						// Only player shots start the hit flash.
						hiteffect = Time.time;
                        hiteffectshield = false;
					} 
				else if (som.tag == "Ice") {
					// An enemy already frozen ignores further Ice hits completely, taking no
					// damage until its freeze ends.
					if(!freezed)
					{
                        if (myTransform.name.Contains("DoplerPrefab"))
                        {
                            if (myTransform.name.Contains("Hard"))
                            {
                                if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                    lifePoints -= startLife / 3;
                                else
                                    lifePoints -= PlayerScript.iceDmg;
                            }
                            else
                            {
                                if (myTransform.GetComponent<DoplerScript>().isImage)
                                    lifePoints -= startLife / 3;
                                else
                                    lifePoints -= PlayerScript.iceDmg;
                            }
                        }
                        else
                            if (myTransform.name.Contains("NewEnemyPrefabHard"))
                                lifePoints -= startLife / 2;
                            else
                                lifePoints -= PlayerScript.iceDmg;
                        
                       
						// Holds whenever iceDur is positive; unlike RegularBlast, names containing
						// "other" are frozen here too.
						if(PlayerScript.iceDur / 0.5f >0)
						{
							StartCoroutine( StuningStop(2));
							StopCoroutine("FireWeapon");
							StopCoroutine("Teleporter");
							StopCoroutine("SpawnHelpers");
							StopCoroutine("ChargeFlash");
							StunedAnim.Play();
							if(BeginScript.soundOn)
								StunSound.GetComponent<AudioSource>().Play();
						}
					}
				}
                else if (som.tag == "SuperIce")
                    if (!freezed)
                    {
                        // Damage is iceDmg multiplied by chargedBlast, e.g. 10 and 3 give 30;
                        // Dopler images and NewEnemyPrefabHard still lose their fixed fractions of
                        // startLife.
                        if (myTransform.name.Contains("DoplerPrefab"))
                        {
                            if (myTransform.name.Contains("Hard") ? myTransform.GetComponent<DoplerScriptHard>().isImage : myTransform.GetComponent<DoplerScript>().isImage)
                                lifePoints -= startLife / 3;
                            else
                                lifePoints -= PlayerScript.iceDmg * PlayerScript.chargedBlast;
                        }
                        else
                            if (myTransform.name.Contains("NewEnemyPrefabHard"))
                                lifePoints -= startLife / 2;
                            else
                                lifePoints -= PlayerScript.iceDmg * PlayerScript.chargedBlast;

                        if (PlayerScript.iceDur / 0.5f > 0)
                        {
                            StartCoroutine(StuningStop(2));
                            StopCoroutine("FireWeapon");
                            StopCoroutine("Teleporter");
                            StopCoroutine("SpawnHelpers");
                            StopCoroutine("ChargeFlash");
                            StunedAnim.Play();
                            if (BeginScript.soundOn)
                                StunSound.GetComponent<AudioSource>().Play();
                        }
                    }

                // Same death sequence as in RegularBlast, with differences: this NewEnemy branch
                // leaves its particle systems running, the Dirig branch stops all coroutines, and
                // a turret-clone kill counts in achievements[5].
                if (lifePoints <= 0)
                {
                    myTransform.tag = "Untagged";
                    // Counter only for kills marked by a turret clone's shot, with popups at
                    // exactly 100, 250 and 500.
                    if (achivmentComeback)
                        if (Application.loadedLevelName != "StoryScene")
                        {
                            BeginScript.achievements[5]++;
                            if (BeginScript.achievements[5] == 100)
                            {
                                GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Watch\nYour Back!";
                                GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon15").GetComponent<MeshFilter>().mesh;
                                GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                if (BeginScript.soundOn)
                                    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                            }
                            if (BeginScript.achievements[5] == 250)
                            {
                                GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Gunslinger!";
                                GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon16").GetComponent<MeshFilter>().mesh;
                                GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                if (BeginScript.soundOn)
                                    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                            }
                            if (BeginScript.achievements[5] == 500)
                            {
                                GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                                GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Whirlwind!";
                                GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon17").GetComponent<MeshFilter>().mesh;
                                GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                                if (BeginScript.soundOn)
                                    GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                            }
                        }
                    destruction = false;

                    if (myTransform.name.Contains("Swarmer"))
                    {
                        LevelManager.inUse = false;
                        myTransform.Find("swarmer").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("swarmer").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Dopler"))
                    {
                        StopCoroutine("FireWeapon");
                        if (myTransform.name.Contains("Hard"))
                        {
                            if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                myTransform.GetComponent<DoplerScriptHard>().parent.imageNumber--;
                        }
                        else
                        {
                            if (myTransform.GetComponent<DoplerScript>().isImage)
                            myTransform.GetComponent<DoplerScript>().parent.imageNumber--;
                        }


                        myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Copter"))
                    {
                        StopCoroutine("FireWeapon");
                        myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Dirig"))
                    {
                        myTransform.Find("phazer").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("phazer").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
						foreach(Renderer kids in myTransform.GetComponentsInChildren<Renderer>())
							kids.enabled = false;
                        StopAllCoroutines();
                    }
                    if (myTransform.name.Contains("NewEnemy"))
                    {

                        myTransform.Find("chargerBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("chargerBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("ProBomber"))
                    {
                        LevelManager.inUse2 = false;
                        myTransform.Find("bomberBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("bomberBot").GetChild(0).GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("bomberBot").GetComponent<Renderer>().enabled = false;
                        myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;
                        myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;


                       
                      
                    }
                    if (myTransform.name.Contains("Copter"))
                    {
                        cann = myTransform.Find("Cannon").gameObject;
                        if (cann != null)
                        {
                            cann.transform.parent = null;
                            Destroy(cann, 2);
                        }

                    }
                    if (myTransform.name.Contains("Dirigible"))
                    {
                        cann = myTransform.Find("Cannon1").gameObject;
                        GameObject cann2 = myTransform.Find("Cannon2").gameObject;
                        if (cann != null)
                        {
                            cann.transform.parent = null;
                            cann2.transform.parent = null;
                            Destroy(cann, 2);
                            Destroy(cann2, 2); 
                        }
                    
                    }


                    


                    destruction = false;

                    expPreff.transform.position = myTransform.position;
					GameObject money = (GameObject)Instantiate(Moneyy, transform.position, Quaternion.identity);
					money.SendMessage("TheStart", pointValue);
                    Destroy(money, 2);
                    // Chooses the camera animation in one expression: a Dopl name uses its Dopler
                    // image flag, otherwise an "other" name uses its mothership image flag; true
                    // plays "GameOver 2", false "GameOver 1". A Dirigible matches neither inner
                    // test and gets "GameOver 1".
                    if(name.Contains("Diri") || name.Contains("Dopl") ||name.Contains("other"))
                    Camera.main.GetComponent<Animation>().Play((name.Contains("Dopl") ? (name.Contains("Hard") ? myTransform.GetComponent<DoplerScriptHard>().isImage : myTransform.GetComponent<DoplerScript>().isImage) : name.Contains("other") && (name.Contains("Hard") ? myTransform.GetComponent<MothershipScriptHard>().isImage : myTransform.GetComponent<MothershipScript>().isImage)) ? "GameOver 2" : "GameOver 1");
					player.SendMessage("AddPoints", pointValue);
                    Destroy(Instantiate(expPreff), 5f);
					if (BeginScript.soundOn)
						ExplosionSound.GetComponent<AudioSource>().Play();
                    myTransform.Translate(0, 0, -50f);
                    Destroy(gameObject, 2f);
                    
                    Destroy(myTransform.Find("fullHP").gameObject);

                    if (addedNumber)
                        Manager.numberOfEnemys--;
                }
                else
                    destruction = true;
            }
            // Runs for a surviving enemy even when the hit was ignored because it had not yet been
            // seen; unlike RegularBlast there is no null check on enemyHealth here.
            if (destruction)
            {
                enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / (startLife), 1);
            }
        }
                
      
    }

    /// <summary>
    /// Chain-damage entry point. It checks neither Colission, state nor the collider, and Dopler
    /// and "other" enemies are skipped entirely while PlayerScript.waitImMirroring is set.
    /// </summary>
    public void chainDmg()
    {
        {
            if (myTransform.name.Contains("other") || myTransform.name.Contains("DoplerPrefab"))
            {
                if (PlayerScript.waitImMirroring)
                    return;
            }
        }
        if (destruction)
        {
            // For names without "other", Dopler images and NewEnemyPrefabHard lose all their life
            // and die on one chain hit; every other kind loses a flat 20. destruction stays set
            // while this damage is applied.
            if (!myTransform.name.Contains("other"))
            {
                if (myTransform.name.Contains("DoplerPrefab"))
                {
                    if (!PlayerScript.waitImMirroring)
                    {
                        if (myTransform.name.Contains("Hard"))
                        {
                            if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                lifePoints -= (lifePoints);
                            else
                                lifePoints -= 20f;
                        }
                        else
                        {
                            if (myTransform.GetComponent<DoplerScript>().isImage)
                                lifePoints -= (lifePoints);
                            else
                                lifePoints -= 20f;
                        }
                    }
                }
                else
                    if (myTransform.name.Contains("NewEnemyPrefabHard"))
                        lifePoints -= (lifePoints);
                    else

                        lifePoints -= 20f;
                // Chain kills count in achievements[4], with popups at exactly 250, 500 and 999.
                if (lifePoints <= 0)
                {
                   
                    myTransform.tag = "Untagged";
                    if (Application.loadedLevelName != "StoryScene")
                    {
                        BeginScript.achievements[4]++;
                        if (BeginScript.achievements[4] == 250)
                        {
                            GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                            GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Destroyer!";
                            GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon12").GetComponent<MeshFilter>().mesh;
                            GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                                GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                        }
                        if (BeginScript.achievements[4] == 500)
                        {
                            GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                            GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Devastation!";
                            GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon13").GetComponent<MeshFilter>().mesh;
                            GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                                GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                        }
                        if (BeginScript.achievements[4] == 999)
                        {
                            GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                            GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Armageddon!";
                            GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon14").GetComponent<MeshFilter>().mesh;
                            GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                                GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                        }
                    }
                    destruction = false;

                    // From here the death sequence matches the one in OnParticleCollision,
                    // including the Dirig hiding of every child renderer.
                    if (myTransform.name.Contains("Swarmer"))
                    {
                        LevelManager.inUse = false;
                        myTransform.Find("swarmer").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("swarmer").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Dopler"))
                    {
                        StopCoroutine("FireWeapon");

                        if (myTransform.name.Contains("Hard"))
                        {
                            if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                myTransform.GetComponent<DoplerScriptHard>().parent.imageNumber--;
                        }
                        else
                        {
                            if (myTransform.GetComponent<DoplerScript>().isImage)
                            myTransform.GetComponent<DoplerScript>().parent.imageNumber--;
                        }


                        myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Copter"))
                    {
                        StopCoroutine("FireWeapon");
                        myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Dirig"))
                    {
                        myTransform.Find("phazer").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("phazer").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
						foreach(Renderer kids in myTransform.GetComponentsInChildren<Renderer>())
							kids.enabled = false;
                    }
                    if (myTransform.name.Contains("NewEnemy"))
                    {

                        myTransform.Find("chargerBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("chargerBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("ProBomber"))
                    {
                        LevelManager.inUse2 = false;
                        myTransform.Find("bomberBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("bomberBot").GetChild(0).GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("bomberBot").GetComponent<Renderer>().enabled = false;
                        myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;
                        myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;




                    }
                    if (myTransform.name.Contains("Copter"))
                    {
                        cann = myTransform.Find("Cannon").gameObject;
                        if (cann != null)
                        {
                            cann.transform.parent = null;
                            Destroy(cann, 2);
                        }

                    }
                    if (myTransform.name.Contains("Dirigible"))
                    {
                        cann = myTransform.Find("Cannon1").gameObject;
                        GameObject cann2 = myTransform.Find("Cannon2").gameObject;
                        if (cann != null)
                        {
                            cann.transform.parent = null;
                            cann2.transform.parent = null;
                            Destroy(cann, 2);
                            Destroy(cann2, 2);
                        }

                    }


                    destruction = false;

                    expPreff.transform.position = myTransform.position;
                    GameObject money = (GameObject)Instantiate(Moneyy, transform.position, Quaternion.identity);
                    money.SendMessage("TheStart", pointValue);
                    Destroy(money, 2);
                    player.SendMessage("AddPoints", pointValue);

                    Destroy(Instantiate(expPreff), 5f);
                    if (BeginScript.soundOn)
                        ExplosionSound.GetComponent<AudioSource>().Play();
                    myTransform.Translate(0, 0, -50f);
                    Destroy(gameObject, 2f);

                    Destroy(myTransform.Find("fullHP").gameObject);

                    if (addedNumber)
                        Manager.numberOfEnemys--;
                }
                else
                    destruction = true;

                if (destruction)
                {
                    enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                    enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / (startLife), 1);
                }
            }
            else
            {
                // "other" enemies do not take damage here; they hand the hit to their mothership
                // script's SuperIceM and then rescale the bar if still alive.
                if (!PlayerScript.waitImMirroring)
                {
                    if (!myTransform.name.Contains("Hard"))
                        myTransform.GetComponent<MothershipScript>().SuperIceM();
                    else
                        myTransform.GetComponent<MothershipScriptHard>().SuperIceM();
                    if (destruction)
                    {
                        enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                        enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / (startLife), 1);
                    }
                }
            }
                 
        }
          
       

    }
    /// <summary>
    /// Charged-ice entry point: like chainDmg in its name checks, but it returns once the collider
    /// is disabled, deals iceDmg * chargedBlast, and freezes the target.
    /// </summary>
    public void SuperIce()
    {
        if (!myTransform.GetComponent<Collider>().enabled)
            return;
        {
            if (myTransform.name.Contains("other") || myTransform.name.Contains("DoplerPrefab"))
            {
                if (PlayerScript.waitImMirroring)
                    return;
            }
        }
        if (destruction)
        {
            if (!myTransform.name.Contains("other"))
            {
                if (myTransform.name.Contains("DoplerPrefab"))
                {
                    if (!PlayerScript.waitImMirroring)
                    {
                        if (myTransform.name.Contains("Hard"))
                        {
                            if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                lifePoints -= (lifePoints);
                            else
                                lifePoints -= (1 * PlayerScript.iceDmg * PlayerScript.chargedBlast);
                        }
                        else
                        {
                            if (myTransform.GetComponent<DoplerScript>().isImage)
                                lifePoints -= (lifePoints);
                            else
                                lifePoints -= (1 * PlayerScript.iceDmg * PlayerScript.chargedBlast);
                        }
                    }
                }
                else
                    if (myTransform.name.Contains("NewEnemyPrefabHard"))
                        lifePoints -= (lifePoints);
                    else

                        lifePoints -= (1 * PlayerScript.iceDmg * PlayerScript.chargedBlast);
                // The freeze starts before the death check and without any iceDur or freezed test,
                // so a repeat hit starts another overlapping StuningStop; "MotherShipStuff" is
                // stopped along with the usual attack routines.
                StartCoroutine(StuningStop(2));
                StunedAnim.Play();

                if (BeginScript.soundOn)
                    StunSound.GetComponent<AudioSource>().Play();
                StopCoroutine("MotherShipStuff");
                StopCoroutine("FireWeapon");
                StopCoroutine("Teleporter");
                StopCoroutine("SpawnHelpers");
                StopCoroutine("ChargeFlash");

                // Kills here share the achievements[4] counter and its 250, 500 and 999 popups
                // with chainDmg.
                if (lifePoints <= 0)
                {
                    myTransform.tag = "Untagged";
                    if (Application.loadedLevelName != "StoryScene")
                    {
                        BeginScript.achievements[4]++;
                        if (BeginScript.achievements[4] == 250)
                        {
                            GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                            GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Destroyer!";
                            GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon12").GetComponent<MeshFilter>().mesh;
                            GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                                GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                        }
                        if (BeginScript.achievements[4] == 500)
                        {
                            GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                            GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Devastation!";
                            GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon13").GetComponent<MeshFilter>().mesh;
                            GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                                GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                        }
                        if (BeginScript.achievements[4] == 999)
                        {
                            GameObject.Find("Achivment").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.6f, 1));
                            GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text = "Armageddon!";
                            GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh = GameObject.Find("AchIcon14").GetComponent<MeshFilter>().mesh;
                            GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
                            if (BeginScript.soundOn)
                                GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
                        }
                    }
                    destruction = false;

                    if (myTransform.name.Contains("Swarmer"))
                    {
                        LevelManager.inUse = false;
                        myTransform.Find("swarmer").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("swarmer").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Dopler"))
                    {
                        StopCoroutine("FireWeapon");

                        if (myTransform.name.Contains("Hard"))
                        {
                            if (myTransform.GetComponent<DoplerScriptHard>().isImage)
                                myTransform.GetComponent<DoplerScriptHard>().parent.imageNumber--;
                        }
                        else
                        {
                            if (myTransform.GetComponent<DoplerScript>().isImage)
                            myTransform.GetComponent<DoplerScript>().parent.imageNumber--;
                        }


                        myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Copter"))
                    {
                        StopCoroutine("FireWeapon");
                        myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("Dirig"))
                    {
                        myTransform.Find("phazer").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("phazer").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
						foreach(Renderer kids in myTransform.GetComponentsInChildren<Renderer>())
							kids.enabled = false;
                    }
                    if (myTransform.name.Contains("NewEnemy"))
                    {

                        myTransform.Find("chargerBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("chargerBot").GetComponent<Renderer>().enabled = false;
                        myTransform.GetComponent<Collider>().enabled = false;
                    }
                    if (myTransform.name.Contains("ProBomber"))
                    {
                        LevelManager.inUse2 = false;
                        myTransform.Find("bomberBot").GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("bomberBot").GetChild(0).GetComponent<Renderer>().material = originalMat;
                        myTransform.Find("bomberBot").GetComponent<Renderer>().enabled = false;
                        myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;
                        myTransform.Find("bomberBot").GetChild(0).GetChild(0).GetComponent<Renderer>().enabled = false;




                    }
                    if (myTransform.name.Contains("Copter"))
                    {
                        cann = myTransform.Find("Cannon").gameObject;
                        if (cann != null)
                        {
                            cann.transform.parent = null;
                            Destroy(cann, 2);
                        }

                    }
                    if (myTransform.name.Contains("Dirigible"))
                    {
                        cann = myTransform.Find("Cannon1").gameObject;
                        GameObject cann2 = myTransform.Find("Cannon2").gameObject;
                        if (cann != null)
                        {
                            cann.transform.parent = null;
                            cann2.transform.parent = null;
                            Destroy(cann, 2);
                            Destroy(cann2, 2);
                        }

                    }


                    destruction = false;

                    expPreff.transform.position = myTransform.position;
                    GameObject money = (GameObject)Instantiate(Moneyy, transform.position, Quaternion.identity);
                    money.SendMessage("TheStart", pointValue);
                    Destroy(money, 2);
                    player.SendMessage("AddPoints", pointValue);

                    Destroy(Instantiate(expPreff), 5f);
                    
                    if (BeginScript.soundOn)
                        ExplosionSound.GetComponent<AudioSource>().Play();
                    myTransform.Translate(0, 0, -50f);
                    Destroy(gameObject, 2f);

                    Destroy(myTransform.Find("fullHP").gameObject);

                    if (addedNumber)
                        Manager.numberOfEnemys--;
                }
                else
                    destruction = true;
                if (destruction)
                {
                    enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                    enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / (startLife), 1);

                }
            }
            else
            {
                if (!PlayerScript.waitImMirroring)
                {
                    if (!myTransform.name.Contains("Hard"))
                        myTransform.GetComponent<MothershipScript>().SuperIceM();
                    else
                        myTransform.GetComponent<MothershipScriptHard>().SuperIceM();
                    if (destruction)
                    {
                        enemyHealth.localScale = new Vector3(Mathf.Clamp01(lifePoints / startLife), 1, 1);
                        enemyHealth.GetChild(0).transform.GetComponent<Renderer>().material.mainTextureScale = new Vector2(lifePoints / (startLife), 1);
                    }
                }
            }
        }
       
    }

	/// <summary>
	/// Called from Update when the enemy reaches the player. ProBomber and Dopler names are skipped
	/// entirely. For the rest it hides the body, and once, under the destruction guard, explodes,
	/// decrements the count, sends Hit with hitDmg to the player and removes the enemy, awarding no
	/// money or points.
	/// </summary>
	protected void Destroyy()
	{
		if (!myTransform.name.Contains ("ProBomber") && !myTransform.name.Contains ("Dopler"))
		{
			
            // A mothership mirror image lowers its parent's imageNumber; the destruction guard
            // keeps the repeated calls from Update from lowering it again.
            if (myTransform.name.Contains("Mother") && destruction) {
                if (myTransform.name.Contains("Hard"))
                {
                    if (myTransform.GetComponent<MothershipScriptHard>().isImage)
                        myTransform.GetComponent<MothershipScriptHard>().parent.imageNumber--;
                }
                else
                {
                    if (myTransform.GetComponent<MothershipScript>().isImage)
                    myTransform.GetComponent<MothershipScript>().parent.imageNumber--;
                }
            }
			// These hides are repeated on each call until the object is destroyed; the guarded
			// block below runs only once.
			if (myTransform.name.Contains("Swarmer"))
			{
                LevelManager.inUse = false;
                myTransform.Find("swarmer").GetComponent<Renderer>().material = originalMat;
                myTransform.Find("swarmer").GetComponent<Renderer>().enabled = false;
				myTransform.GetComponent<Collider>().enabled = false;
			}
			if (myTransform.name.Contains("Copter"))
			{
                myTransform.Find("assaultBot").GetComponent<Renderer>().material = originalMat;
                myTransform.Find("assaultBot").GetComponent<Renderer>().enabled = false;
				myTransform.GetComponent<Collider>().enabled = false;
			}
			if (myTransform.name.Contains("NewEnemy"))
			{

                myTransform.Find("chargerBot").GetComponent<Renderer>().material = originalMat;
                myTransform.Find("chargerBot").GetComponent<Renderer>().enabled = false;
				myTransform.GetComponent<Collider>().enabled = false;
			}
			if (destruction) {
				destruction = false;
                if (addedNumber)
                {
                    Manager.numberOfEnemys--;
                    Debug.Log("MIIIIINUSSSS");
                }
					
				expPreff.transform.position = myTransform.position;
                Destroy(Instantiate(expPreff), 5f);
				if (BeginScript.soundOn)
					ExplosionSound.GetComponent<AudioSource>().Play();
				// The player is told about the collision through a Hit message carrying hitDmg.
				player.transform.SendMessage("Hit", hitDmg);
                Destroy(myTransform.Find("fullHP").gameObject);
                // Removed after two seconds; meanwhile it is pushed 50 units along its local z,
                // and its bar is destroyed right away.
                Destroy(myTransform.gameObject, 2f);
                myTransform.Translate(0, 0, -50f);
			}
		}
	}
}
