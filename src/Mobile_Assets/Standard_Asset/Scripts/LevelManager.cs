/*
 * Drives a single play scene. Awake and Start place HUD pieces at screen fractions, pick the
 * backdrop by Level and cache scene objects. Update then checks pause taps, player life and the
 * enemy count on every frame. When a wave is over and nothing is spawning, Update raises wave and
 * starts the Spawn coroutine, which announces the wave, schedules boss spawns and releases enemy
 * groups whose size and hard/normal mix grow with Level; after the last wave, LevelPassed grants
 * rewards and loads the next scene. Life at or below zero starts GameOver instead, which plays an
 * explosion sequence and waits for a tap. A Level of zero or below makes Spawn run a scripted
 * training run driven by Tutorial. Every spawner must set the shared Spawning and waveSpawned
 * flags back when it finishes, or Update never starts another wave.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Scene controller for one level. Many of its fields are static, so they keep their values across
/// scene loads and other scripts can read or set them without a reference to this component.
/// </summary>
public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// Set back to false, together with inUse2, at the start of every regular wave in Spawn.
    /// </summary>
    public static bool inUse = false;
    /// <summary>
    /// Latch that lets GameOver start only once, because Update sees life at or below zero on every
    /// frame after death.
    /// </summary>
    private bool gameoverBool = false;
    /// <summary>
    /// Counts GameOver runs since the last LevelPassed, which sets it back to 0. Being static, it
    /// keeps its count across scene reloads.
    /// </summary>
    public static int repeat = 0;
    /// <summary>
    /// Stays false until Tutorial sets it. From then on, the training swarm loop in Spawn also
    /// releases a burst of chargers at most every 3 seconds.
    /// </summary>
    private bool startSpawning = false;
    public static bool inUse2 = false;
    /// <summary>
    /// Enemy count. Update starts the next wave only when it is zero or below, and the end of
    /// Tutorial waits for the same condition. Start sets it to 0.
    /// </summary>
    public int numberOfEnemys;
    /// <summary>
    /// One-based index of the current wave. Update increments it before starting Spawn, so the
    /// first call of Spawn sees 1. In StoryScene, Start sets it to 1 directly.
    /// </summary>
    public int wave;
    /// <summary>
    /// Objects whose ParticleSystems Start caches as TrailEmmiter1 and TrailEmmiter2 for the Trail
    /// coroutine.
    /// </summary>
    public GameObject emiiter;
    public GameObject emiiter2;
    /// <summary>
    /// Chooses which of the two trail emitters Trail uses next. Trail flips it after each emitted
    /// particle.
    /// </summary>
    bool trailSwitch;
    private ParticleSystem TrailEmmiter1;
    private ParticleSystem TrailEmmiter2;
    /// <summary>
    /// Set in Start to 100 + Level * 5, so Level 4 gives 120.
    /// </summary>
    public static int clearStageEnergyBonus;
    /// <summary>
    /// Current level number, static and starting at 1, so it carries across scene loads. LoadSave
    /// overwrites it from the save slot. Values above 0 select the regular waves in Spawn; 0 or
    /// below selects the training script.
    /// </summary>
    public static int Level = 1;
    /// <summary>
    /// Start replaces the inspector value with the scene object named "SpawningPoints". Its
    /// children 0 to 3 are the spawn positions for swarmers and copters.
    /// </summary>
    public GameObject SpawningPoints;
    /// <summary>
    /// Paths handed only to copters. Each one is paired with a fixed spawn-point child in Spawn.
    /// </summary>
    public GameObject path1, path2, path3, path4;
    /// <summary>
    /// Player life as a percentage of full health, including equipped item health. Update records
    /// it when the final wave of a level is cleared.
    /// </summary>
    public static float remHealth;
    /// <summary>
    /// Set to 0 in Start.
    /// </summary>
    public static int maxEnemys;
    /// <summary>
    /// Enemy prefabs. The Hard variants take over a growing share of each group once Level passes
    /// the thresholds in Spawn.
    /// </summary>
    public GameObject Swarmers;
    public GameObject Copters;
    public GameObject ProBombers;
    /// <summary>
    /// Charger prefab. Spawners move its own transform before each Instantiate, so the clone starts
    /// at that spot. The prefab object is left at the last position used.
    /// </summary>
    public GameObject Direktor;
    public GameObject Dopler;
    public GameObject SwarmersHard;
    public GameObject CoptersHard;
    public GameObject ProBombersHard;
    public GameObject DirektorHard;
    public GameObject DoplerHard;
    /// <summary>
    /// Explosion prefabs that GameOver instantiates at the world origin.
    /// </summary>
    public GameObject gameOveerExpl;
    public GameObject EndExplos;
    /// <summary>
    /// Boss prefabs. Spawn and the Invoke targets below create them above the play area.
    /// </summary>
    public GameObject Mothership;
    public GameObject MothershipHard;
    public GameObject Dirigible;
    public GameObject DirigibleHard;
    public GUISkin ds;
    public GUISkin ds2;
    GUIStyle d;
    /// <summary>
    /// Parent object whose children "HealthText" and "ManaText" hold the HUD text meshes that
    /// Update rewrites every frame.
    /// </summary>
    public GameObject Text;
    private TextMesh pointstxt;
    private TextMesh healttxt;
    private TextMesh manatxt;
    private TextMesh energytxt;
    /// <summary>
    /// True while a spawner coroutine is still releasing enemies. Update does not start another
    /// wave while it is set.
    /// </summary>
    bool Spawning = false;
    /// <summary>
    /// PlayerScript on the "pivot" object. It is the source of the life and mana values that Update
    /// reads.
    /// </summary>
    PlayerScript plscript;
    /// <summary>
    /// Swarmer paths. Spawn indexes them with pos (0 to 3) and with pos + 4, so at least eight
    /// entries are needed.
    /// </summary>
    public GameObject[] paths;

    /// <summary>
    /// HUD bar roots. Update scales them along x by the life or mana fraction.
    /// </summary>
    Transform HPbar;
    Transform Manabar;
    GUITexture plus;

    /// <summary>
    /// Static pause state that Update toggles. Start sets it to false because a static value would
    /// otherwise carry over from the previous scene.
    /// </summary>
    public static bool paused;
    /// <summary>
    /// Number of waves in a level: 3, 4 from Level 5, 5 from Level 20. In survival mode Update
    /// keeps it equal to wave.
    /// </summary>
    int waveNum;
    /// <summary>
    /// Tutorial hand pointers, found only when the scene is StoryScene. Tutorial moves them next to
    /// the power icons.
    /// </summary>
    private GameObject TutorialHand1;
    private GameObject TutorialHand2;
    float timescal;
    /// <summary>
    /// Pause menu object and its starting position. Update slides the menu between that position
    /// and the shown position.
    /// </summary>
    GameObject pausedMenu;
    Vector3 pausedMenuStart;
    public GameObject pivot;
    Joystick joystickNov;
    /// <summary>
    /// True once the last spawner has finished releasing its wave. It starts true so that the first
    /// Update can begin wave 1. Update clears it when it starts the next wave.
    /// </summary>
    bool waveSpawned = true;
    /// <summary>
    /// Latch so the low-health sound and animation start only on the frame life first drops under
    /// 20 percent.
    /// </summary>
    bool isplayingLowHP;
    /// <summary>
    /// Material whose texture offset ChargerJetAnim cycles. Because it is a shared material asset,
    /// every renderer using it shows the change.
    /// </summary>
    public Material chargerJet;
    /// <summary>
    /// Scene objects looked up by name in Awake or Start, because they are not inspector
    /// references.
    /// </summary>
    private GameObject RedScreen;
    private GameObject LowHealthSound;
    private GameObject GameOverSound;
    private GameObject EndLevelSound;
    private GameObject FireImg;
    private GameObject SuperPowerNotifier;
    private GameObject CloneImg;
    private GameObject MegaImg;
    /// <summary>
    /// Set by ActivatedTurret, ActivatedBlastOn and ActivatedSuper. Tutorial loops until the
    /// matching flag becomes true before it moves past each power prompt.
    /// </summary>
    bool SalvoOn = false;
    bool BlastOn = false;
    /// <summary>
    /// The training swarm loop in Spawn runs while this is true. Tutorial sets it false near its
    /// end, which stops that loop.
    /// </summary>
    bool stopSpawning = true;
    /// <summary>
    /// Static flag that Tutorial sets true only during the Mayhem prompt and false again once the
    /// power is used.
    /// </summary>
    public static bool ReadySuperWeapon;
    bool SuperPOn = false;

    /// <summary>
    /// Runs before any Start in the scene. It places HUD objects relative to the screen, caches the
    /// power icons and sounds, and picks the backdrop for the current Level. Start relies on
    /// FireImg and CloneImg, which are cached here.
    /// </summary>
    void Awake()
    {
        // Hiding and disabling the pause button's collider in StoryScene means the raycast in
        // Update can never hit it there.
        if (Application.loadedLevelName == "StoryScene")
        {
            GameObject.Find("ButtonPause").GetComponent<Collider>().enabled = false;
            GameObject.Find("ButtonPause").GetComponent<Renderer>().enabled = false;
        }
        // ScreenToWorldPoint takes pixel x and y plus a distance in front of the camera as z. On a
        // 1280 by 720 screen, (0.1w, 0.93h, 1) is pixel (128, 669.6), one unit in front of the
        // camera, which places the object near the top-left corner at any resolution.
        GameObject.Find("AnotherHolder").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.1f, Screen.height * 0.93f, 1));
        GameObject.Find("ComboHolder").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, Screen.height * 0.89f, 3));
        CloneImg = GameObject.Find("CloneImg");
        FireImg = GameObject.Find("FireImg");
        MegaImg = GameObject.Find("MegaImg");
        // The three power icons go bottom-left (FireImg, CloneImg) and bottom-right (MegaImg).
        // Tutorial places its hand pointers just below these same screen spots.
        FireImg.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.07f, Screen.height * 0.25f, 3));
        CloneImg.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.16f, Screen.height * 0.1f, 3));
        MegaImg.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, Screen.height * 0.1f, 3));
        LowHealthSound = GameObject.Find("LowHealthSound");
        GameOverSound = GameObject.Find("GameOverSound");
        EndLevelSound = GameObject.Find("EndLevelSound");

        // Caps the frame rate at 35 frames per second. Start sets the same value again.
        Application.targetFrameRate = 35;

        // Levels 21 and up switch to the second planet and the "space1" texture from Resources.
        // Level 20 and below use planet0, the fog belt and the "space" texture.
        if (Level > 20)
        {
            GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
            GameObject.Find("AtmoSpace").GetComponent<ParticleSystem>().Play();
            GameObject.Find("planet0").GetComponent<Renderer>().enabled = false;
            GameObject.Find("planetBGD").GetComponent<Renderer>().enabled = false;
            GameObject.Find("planet1").GetComponent<Renderer>().enabled = true;
            GameObject.Find("fogBelt").GetComponent<Renderer>().enabled = false;
            GameObject.Find("space").GetComponent<Renderer>().material.mainTexture = Resources.Load("space1") as Texture;
        }
        else
        {
            GameObject.Find("fogBelt").GetComponent<Renderer>().enabled = true;
            // godRays and AtmoSpace are stopped only outside StoryScene. In StoryScene they keep
            // whatever play state the scene gave them.
            if (Application.loadedLevelName != "StoryScene")
            GameObject.Find("godRays").GetComponent<ParticleSystem>().Stop();
            GameObject.Find("stars").GetComponent<ParticleSystem>().Play();
            if (Application.loadedLevelName != "StoryScene")
            GameObject.Find("AtmoSpace").GetComponent<ParticleSystem>().Stop();
            GameObject.Find("planetAsteroidParticle").GetComponent<ParticleSystem>().Play();
            GameObject.Find("planetAsteroidParticle").GetComponent<Animation>().Play();
            GameObject.Find("planet0").GetComponent<Renderer>().enabled = true;
            GameObject.Find("planet1").GetComponent<Renderer>().enabled = false;
            GameObject.Find("planetBGD").GetComponent<Renderer>().enabled = true;
            GameObject.Find("space").GetComponent<Renderer>().material.mainTexture = Resources.Load("space") as Texture;
        }
    }

    /// <summary>
    /// Runs after every Awake in the scene. It caches HUD and scene objects, resets the per-level
    /// counters, chooses waveNum from Level and, in StoryScene, starts the first wave directly,
    /// because Update never advances waves in that scene.
    /// </summary>
    void Start()
    {
        // Power icon colliders start disabled in StoryScene, so taps cannot fire a power until
        // Tutorial enables each one at its prompt.
        if (Application.loadedLevelName == "StoryScene") {
            FireImg.GetComponent<Collider>().enabled = false;
            CloneImg.GetComponent<Collider>().enabled = false;
            TutorialHand1 = GameObject.Find("TutorialHand");
            TutorialHand2 = GameObject.Find("TutorialHand2");
        }
        maxEnemys = 0;
        // Places the four low-health edge bars at the bottom centre, top centre, right middle and
        // left middle of the screen, one unit in front of the camera.
        GameObject.Find("LowHealthHorizontalDown").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 1));
        GameObject.Find("LowHealthHorizontalTop").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height, 1));
        GameObject.Find("LowHealthVerticalRight").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height * 0.5f, 1));
        GameObject.Find("LowHealthVerticalLeft").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 0.5f, 1));

        RedScreen = GameObject.Find("RedScreen");
            Application.targetFrameRate = 35;
        // Caches the two trail particle systems. Trail moves them to enemy positions and emits
        // from them.
        TrailEmmiter1 = emiiter.transform.GetComponent<ParticleSystem>();
        TrailEmmiter2 = emiiter2.transform.GetComponent<ParticleSystem>();
        // Replaces any inspector value with the scene object named "pivot". GameOver and Tutorial
        // also look this object up by name.
        pivot = GameObject.Find("pivot");
        clearStageEnergyBonus = 100+Level*5;
        waveSpawned = true;
        pausedMenu = GameObject.Find("PauseMenu");
        // Starting position of the pause menu. Update slides the menu back to it when the game is
        // unpaused.
        pausedMenuStart = pausedMenu.transform.position;
        Manabar = GameObject.Find("EnergyHolder").transform;
        HPbar = GameObject.Find("HPHolder").transform;
        // The child names must match exactly. Transform.Find returns null for a missing name, and
        // the GetComponent call on that result would then fail.
        healttxt = Text.transform.Find("HealthText").gameObject.GetComponent<TextMesh>();
        manatxt = Text.transform.Find("ManaText").gameObject.GetComponent<TextMesh>();
        numberOfEnemys = 0;
        wave = 0;
        plscript = GameObject.Find("pivot").GetComponent<PlayerScript>();
        SpawningPoints = GameObject.Find("SpawningPoints");

        // paused is static, so a pause left on in the previous scene is cleared here.
        paused = false;
        // Levels 1 to 4 get 3 waves, 5 to 19 get 4, and 20 and up get 5. For example, Level 7 has
        // 4 waves and Level 20 has 5.
        waveNum = 3;
        if (Level >= 5)
        {
            waveNum = 4;
        }
        if (Level >= 20)
        {
            waveNum = 5;
        }
        // Starting Spawn by name with wave set to 1 begins the scripted first wave. Update's wave
        // check excludes StoryScene, so this call is the only way a wave starts there.
        if (Application.loadedLevelName == "StoryScene") {
            PlayerScript.ActiveSupperPower = true;
            wave = 1;
            StartCoroutine ("Spawn");
        }
    }

    /// <summary>
    /// Sets SalvoOn, which releases the Salvo prompt's wait in Tutorial. It also clears DontMove
    /// and ActiveSupperPower on PlayerScript.
    /// </summary>
    public void ActivatedTurret() { 
        SalvoOn = true;
        PlayerScript.DontMove = false;
        PlayerScript.ActiveSupperPower = false;
    }

    /// <summary>
    /// Sets BlastOn, which releases the Energy Blast prompt's wait in Tutorial. It also clears the
    /// same two PlayerScript flags.
    /// </summary>
    public void ActivatedBlastOn() {
        BlastOn = true;
        PlayerScript.DontMove = false;
        PlayerScript.ActiveSupperPower = false;
    }

    /// <summary>
    /// Sets SuperPOn, which releases the Mayhem prompt's wait in Tutorial. It also clears the same
    /// two PlayerScript flags.
    /// </summary>
    public void ActivatedSuper() {
        SuperPOn = true;
        PlayerScript.ActiveSupperPower = false;
        PlayerScript.DontMove = false;
    }

    /// <summary>
    /// Scripted training sequence. Each step sets the panel text, starts the panel animation with a
    /// callback that sets helpBool, and polls helpBool once per frame. Waits use
    /// System.DateTime.Now instead of WaitForSeconds because Time.timeScale is set to 0 while each
    /// panel is shown, and WaitForSeconds counts scaled time, so it would never finish.
    /// </summary>
    IEnumerator Tutorial(int switchVal) {
		// This first wait runs before anything is frozen, so it uses normal scaled time.
		yield return new WaitForSeconds (2f);

        // Disables the pause button and the power icons' colliders so that taps can neither pause
        // nor trigger a power. The script enables one icon at a time at its prompt.
        GameObject.Find("ButtonPause").GetComponent<Collider>().enabled = false;
        GameObject.Find("ButtonPause").GetComponent<Renderer>().enabled = false;
        FireImg.GetComponent<Collider>().enabled = false;
        CloneImg.GetComponent<Collider>().enabled = false;
        PlayerScript.ActiveSupperPower = false;
        bool helpBool = false;
        // Freezes gameplay while the welcome panel is shown. Every wait below that must pass
        // during a freeze therefore uses real time.
        Time.timeScale = 0f;
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Ten-hut soldier! What you\nlearn today may very well\nsave your hide on the field\nof battle!";
        // The Play overload with a callback is started as a coroutine. Its callback sets helpBool,
        // and the loop below waits for that.
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        // helpBool is reused for every panel animation, so it is set back to false after each
        // wait, before the next callback can set it.
        helpBool = false;
        // Sets PlayerScript.iceDmg to 100 before the training fights.
        PlayerScript.iceDmg = 100;
        // A one-second real-time delay passes before any tap is accepted, so a tap made during the
        // panel's entrance does not dismiss it.
        System.DateTime timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        // Waits for a screen tap or the controller cursor's simulated press. GetMouseButtonDown is
        // true only in the frame of the press, so the loop checks it once per frame.
        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return 0;
        }
        Debug.Log(1);
        // Retracts the panel and waits for the reverse animation's callback before the game is
        // unfrozen.
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        // Restores normal time so the player can practise shooting while the next hint shows.
        Time.timeScale = 1f;
        yield return new WaitForSeconds (0.1f);
        // The hint text depends on whether a gamepad is connected, switching between touch and
        // button instructions.
        if (!Moga_Input.isConnected)
        {
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Touch the screen to shoot. \nSlide to fire continuously.";
        }
        else {
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Hold button \"A\" to shoot.";
        }
       StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
       // The hand's callback does nothing. Only the panel animation's callback sets helpBool.
       StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail1", false, (funk) => {  }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        // While the panel retracts, the hand animation is restarted whenever it stops, so the
        // pointer keeps looping until the panel is gone.
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
            if (!TutorialHand1.GetComponent<Animation>().IsPlaying("HandTutorail1"))
            {
                StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail1", false, (funk) => { }));
            }
        }
        helpBool = false;
        // Announces incoming enemies. The panel comes in, stays 2 real seconds, then retracts, all
        // without freezing time.
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Enemys incoming!\nDestroy them all!";
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        PlayerScript.ActiveSupperPower = false;
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        Time.timeScale = 1f;

        // The game runs unfrozen for 10 real seconds (2 + 8) before the first power demonstration.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2+8);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // SendMessage calls a method named ActivateBlast on any component of the SuperWeapon
        // object.
        GameObject.Find("SuperWeapon").GetComponent<SuperWeapons>().SendMessage("ActivateBlast");
        
        // Formation 1 of SpawnMore, a tight cluster on the right side, is released only in
        // StoryScene.
        if (Application.loadedLevelName == "StoryScene")
            StartCoroutine(SpawnMore(1));

        // Gives the cluster 2 real seconds to approach before play freezes for the prompt.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // Freezes play and enables only the FireImg collider, so the Energy Blast icon is the one
        // power that can be tapped.
        Time.timeScale = 0f;
        FireImg.GetComponent<Collider>().enabled = true;
        CloneImg.GetComponent<Collider>().enabled = false;
        if (!Moga_Input.isConnected)
        {
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Large cluster of enemies \nin sight,use \"Energy Blast\" \nto obliterate them!";
        } else{
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Large cluster of enemies \nin sight,use \"Energy Blast\" \n \"Button B\"to obliterate \nthem!";
        }
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        // Turns the player pivot to -90 degrees about z before the blast prompt.
        GameObject.Find("pivot").transform.eulerAngles = new Vector3(0, 0, -90);
        // Puts the hand at (0.07w, 0.21h), just below the FireImg icon placed at (0.07w, 0.25h) in
        // Awake.
        TutorialHand1.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.07f, Screen.height * 0.21f, 1f));
        GameObject.Find("pivot").transform.eulerAngles = new Vector3(0, 0, -90);
        StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => {}));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        // Keeps the hand looping for a further real-time second after the panel is in.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
            if (!TutorialHand1.GetComponent<Animation>().IsPlaying("HandTutorail42"))
            {
                StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => { }));
            }
        }

        // Waits, with the hand still looping, until ActivatedBlastOn sets BlastOn. There is no
        // timeout, so the script stays here until the power is used.
        while (!BlastOn)
        {
            yield return 0;
            if (!TutorialHand1.GetComponent<Animation>().IsPlaying("HandTutorail42"))
            {
                StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => { }));
            }
        }

        // Stops the hand and parks it 50 units up, off screen.
        TutorialHand1.GetComponent<Animation>().Stop();
        TutorialHand1.transform.position = Vector3.up * 50;
        // Disables FireImg again so the blast cannot be repeated before the next prompt.
        FireImg.GetComponent<Collider>().enabled = false;
        PlayerScript.ActiveSupperPower = false;
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        Time.timeScale = 1f;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // Starts the Salvo demonstration and releases formation 2, which has chargers on both
        // sides.
        GameObject.Find("SuperWeapon").GetComponent<SuperWeapons>().SendMessage("ActivateSalvo");
        StartCoroutine(SpawnMore(2));

        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        // Sets PlayerScript.cloneDmg to 120 before the Salvo prompt.
        PlayerScript.cloneDmg = 120;
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // Freezes play and enables only CloneImg, so the Salvo icon is the one that can be tapped.
        Time.timeScale = 0f;

        FireImg.GetComponent<Collider>().enabled = false;
        CloneImg.GetComponent<Collider>().enabled = true;
        if (!Moga_Input.isConnected)
        {
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "They are trying to \nsurround you! Let's even \nthe odds with \"Salvo\" \nbackup turret.";
        } else {
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "They are trying to \nsurround you! Let's even \nthe odds with \"Salvo\" \n \"Button X\"backup turret.";
        }
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        // Places the second hand at (0.16w, 0.05h), just below CloneImg at (0.16w, 0.1h).
        TutorialHand2.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.16f, Screen.height * 0.05f, 1f));
        StartCoroutine(TutorialHand2.GetComponent<Animation>().Play("HandTutorail3", false, (funk) => { }));
        while (!helpBool)
        {
            yield return 0;
            if (!TutorialHand2.GetComponent<Animation>().IsPlaying("HandTutorail3"))
            {
                StartCoroutine(TutorialHand2.GetComponent<Animation>().Play("HandTutorail3", false, (funk) => { }));
            }
        }
        helpBool = false;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
            if (!TutorialHand2.GetComponent<Animation>().IsPlaying("HandTutorail3"))
            {
                StartCoroutine(TutorialHand2.GetComponent<Animation>().Play("HandTutorail3", false, (funk) => { }));
            }
        }
        PlayerScript.ActiveSupperPower = false;
        // Waits until ActivatedTurret sets SalvoOn. Meanwhile the second hand's animation is
        // restarted each time it ends.
        while (!SalvoOn)
        {
            yield return 0;
            if (!TutorialHand2.GetComponent<Animation>().IsPlaying("HandTutorail3"))
            {
                StartCoroutine(TutorialHand2.GetComponent<Animation>().Play("HandTutorail3", false, (funk) => { }));
            }
        }
        PlayerScript.ActiveSupperPower = false;
        // Stops the second hand and parks it off screen, as was done with the first hand after the
        // blast prompt.
        TutorialHand2.GetComponent<Animation>().Stop();
        TutorialHand2.transform.position = Vector3.up*50;
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        Time.timeScale = 1f;

        // Runs 5 real seconds unfrozen, with both power icons disabled, before the final power
        // demonstration.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(5);
        CloneImg.GetComponent<Collider>().enabled = false;
        FireImg.GetComponent<Collider>().enabled = false;
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // Starts the Mayhem demonstration and releases formation 3, the largest formation, which
        // approaches from all sides.
        GameObject.Find("SuperWeapon").GetComponent<SuperWeapons>().SendMessage("ActiveSuper");
        StartCoroutine(SpawnMore(3));

        // Waits 1.4 real seconds (1 * 1.4) before freezing for the Mayhem prompt.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1*1.4f);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        Time.timeScale = 0f;

        // Only MegaImg is enabled, because FireImg and CloneImg were disabled just above.
        // ReadySuperWeapon stays true until the power is used.
        ReadySuperWeapon = true;
        MegaImg.GetComponent<Collider>().enabled = true;
        if (!Moga_Input.isConnected)
        {
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Huge wave of enemies\nincoming! Wipe them out with\n\"Mayhem\"!";
        } else{
            GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Huge wave of enemies\nincoming! Wipe them out with\n\"Mayhem\" \"Button Y\"!";
        }
        // Moves the first hand to (0.9w, 0.05h), just below MegaImg at (0.9w, 0.1h).
        TutorialHand1.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, Screen.height * 0.05f, 1f));
        StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => { }));
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
            if (!TutorialHand1.GetComponent<Animation>().IsPlaying("HandTutorail42"))
            {
                StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => { }));
            }
        }
        helpBool = false;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
            if (!TutorialHand1.GetComponent<Animation>().IsPlaying("HandTutorail42"))
            {
                StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => { }));
            }
        }

        // Waits until ActivatedSuper sets SuperPOn, keeping the hand animation looping.
        while (!SuperPOn)
        {
            yield return 0;
            if (!TutorialHand1.GetComponent<Animation>().IsPlaying("HandTutorail42"))
            {
                StartCoroutine(TutorialHand1.GetComponent<Animation>().Play("HandTutorail42", false, (funk) => { }));
            }
        }


        // Unfreezes play and clears ReadySuperWeapon before retracting the panel.
        Time.timeScale = 1f;
        ReadySuperWeapon = false;
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;

        // Stops and parks both hands, since no further pointer prompts follow.
        TutorialHand1.GetComponent<Animation>().Stop();
        TutorialHand2.GetComponent<Animation>().Stop();
        TutorialHand1.transform.position = Vector3.up * 50;
        TutorialHand2.transform.position = Vector3.up * 50;

        // Lets the Mayhem effect play for 4.5 real seconds before the congratulation panel.
        timeToShowNextElement = System.DateTime.Now.AddSeconds(4.5);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        Time.timeScale = 1f;
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Wooohooo! Now those were\nsome fireworks!\nGood job! ";

        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));

        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(3);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        // Enables all three power icons for the free-play finale.
        FireImg.GetComponent<Collider>().enabled = true;
        CloneImg.GetComponent<Collider>().enabled = true;
        MegaImg.GetComponent<Collider>().enabled = true;
        PlayerScript.ActiveSupperPower = false;
        // This reverse animation is not awaited. A fixed 2-second real-time wait follows, and
        // helpBool is then set back to false.
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        helpBool = false;
		Time.timeScale = 1f;
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Now, let's see what\nhave you learned today.\nGive them Hell!";
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        // Enables charger bursts in the training swarm loop of Spawn, making the free-play finale
        // harder.
        startSpawning = true;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(4);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Reverse("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(4);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        Time.timeScale = 1f;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        // Ends the training swarm loop in Spawn. The next loop then waits until numberOfEnemys
        // falls to zero or below.
        stopSpawning = false;
        while (numberOfEnemys > 0)
        {
            yield return 0;
        }
        timeToShowNextElement = System.DateTime.Now.AddSeconds(2);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        Time.timeScale = 1f;
        // Final panel, shown once the finale's enemies are gone. It waits for one more tap, after
        // a one-second guard.
        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Well done! You're ready for \nduty. Your first assignment \nis on planetoid x5-9z6lt5 \nin Delta Quadrant. Make \nyour homeworld proud!";
        StartCoroutine(GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorailAnim", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;
        startSpawning = true;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
        {
            yield return 0;
        }
        Time.timeScale = 1f;
        // Disables the icons and starts LevelPassed, whose StoryScene branch records the tutorial
        // as done and loads the next scene.
        FireImg.GetComponent<Collider>().enabled = false;
        CloneImg.GetComponent<Collider>().enabled = false;
        StartCoroutine("LevelPassed");
    }

    /// <summary>
    /// Moves the chargerJet texture offset back and forth along x in steps of 0.2, one step every
    /// 0.03 seconds. When the offset passes 0.8 it is set to 0.6 and the direction flips. When it
    /// drops below 0 it is set to 0.2 and the direction flips. The offset therefore covers 0 to 0.8
    /// and back without stopping.
    /// </summary>
    IEnumerator ChargerJetAnim()
    {
        float step = 0;
        float step2 = 0.2f;
        yield return new WaitForSeconds(0.2f);
        while (true)
        {
            chargerJet.mainTextureOffset = Vector2.right * step;
            step += step2;
            if (step > 0.8f)
            {
                step = 0.6f;
                step2 = -step2;
            }
            if (step < 0)
            {
                step = 0.2f;
                step2 = -step2;
            }
            yield return new WaitForSeconds(0.03f);
        }
    }

    /// <summary>
    /// Death sequence. It locks the player, plays explosions, camera shake and music fade, hides
    /// the planet objects, shows the game-over panel, freezes time and then waits for a tap to save
    /// achievements and leave the scene. Update starts it once, guarded by gameoverBool.
    /// </summary>
    IEnumerator GameOver()
    {
        // Counts one more failure. LevelPassed sets the count back to 0.
        repeat++;
        bool helpBool = false;
        LowHealthSound.GetComponent<AudioSource>().Stop();
        // Turns off the weapon and sets PlayerScript's Gameover and DontMove flags, along with
        // ActiveSupperPower, before the effects run. The power icons' colliders are also disabled,
        // so no power can be tapped during the sequence.
        plscript.WeaponOn = false;
        PlayerScript.Gameover = true;
        PlayerScript.DontMove = true;
        PlayerScript.ActiveSupperPower = true;
        FireImg.GetComponent<Collider>().enabled = false;
        CloneImg.GetComponent<Collider>().enabled = false;
        // The explosion clone is placed at the world origin and its particle system is started by
        // hand.
        GameObject tempNov = (GameObject)Object.Instantiate(gameOveerExpl);
        tempNov.transform.position = Vector3.zero;
        // The game-over sound plays only when BeginScript.soundOn is set.
        if(BeginScript.soundOn)
            GameOverSound.GetComponent<AudioSource>().Play();
        tempNov.transform.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.5f);
        // Starts the music fade and the camera's "GameOver" animation, and vibrates the device,
        // half a second after the first explosion.
        StartCoroutine("FadeInOut");
        Camera.main.GetComponent<Animation>().Play("GameOver");
        Handheld.Vibrate();
        yield return new WaitForSeconds(1.0f);

		GameObject tempNov2 = (GameObject)Object.Instantiate(EndExplos);
		tempNov2.transform.position = Vector3.zero;
		tempNov2.transform.GetComponent<ParticleSystem>().Play();

		// Moves the player to (300, 300, 300) and the planet, generators and shield 300 units
		// along z, taking them out of view without destroying them.
		GameObject.Find("pivot").transform.position = Vector3.one*300;
		GameObject.Find("planet0").transform.position = Vector3.forward*300;
		GameObject.Find("energyGenerator1").transform.position = Vector3.forward*300;
		GameObject.Find("energyGenerator2").transform.position = Vector3.forward*300;
		GameObject.Find("energyGenerator3").transform.position = Vector3.forward*300;
		GameObject.Find("energyGenerator4").transform.position = Vector3.forward*300;
		GameObject.Find("energyGenerator5").transform.position = Vector3.forward*300;
		GameObject.Find("PlanetShield").transform.position = Vector3.forward*300;
		GameObject.Find("generator").transform.position = Vector3.forward*300;

        // From here on, waits use real time, because Time.timeScale is set to 0 below and
        // WaitForSeconds would stop advancing.
        System.DateTime timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // Plays the panel's start animation and waits for its callback before the looping panel
        // animation begins.
        StartCoroutine(GameObject.Find("GameOver").GetComponent<Animation>().Play("GAmeoverrStart", false, (what) => { helpBool = true; }));
        while (!helpBool)
        {
            yield return 0;
        }
        helpBool = false;

        timeToShowNextElement = System.DateTime.Now.AddSeconds(0.5f);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }

        // Starts the second panel animation without waiting for it, then freezes gameplay with
        // timeScale 0.
        StartCoroutine(GameObject.Find("GameOver").GetComponent<Animation>().Play("GAmeoverr", false, (what) => { helpBool = true; }));

        Time.timeScale = 0f;
        timeToShowNextElement = System.DateTime.Now.AddSeconds(1);
        while (System.DateTime.Now < timeToShowNextElement)
        {
            yield return 0;
        }
        // Starts the "Level" action on the CMS singleton a real-time second after the freeze,
        // before the wait for a tap.
        ZenvirixCMS.Instance.StartCMSAction("Level");
        // Waits for a tap or a simulated press. The 0.0001-second real-time wait makes each pass
        // yield at least one frame, so the press flag is checked once per frame.
        while(true) {
            timeToShowNextElement = System.DateTime.Now.AddSeconds(0.0001f);
            while (System.DateTime.Now < timeToShowNextElement)
            {
                yield return 0;
            }
            if (Input.GetMouseButtonDown(0) || MogaCursorScript.simulateMouseButtonDown)
            {
				// Change achievements
				string newAchiev = string.Empty;
				// Joins the achievement values with "|". The loop writes every element except the
				// last with a trailing bar, and index 7 is written without one, so eight values
				// 1,0,0,1,0,0,0,1 become "1|0|0|1|0|0|0|1".
				for(int i=0;i<BeginScript.achievements.Length-1;i++)
					newAchiev += BeginScript.achievements[i].ToString()+"|";
				newAchiev += BeginScript.achievements[7].ToString();
				PlayerPrefs.SetString("achievements", newAchiev);

                // Outside survival mode the game continues to FirstWinScene. In survival mode
                // (Survival == 1) it returns to BeginScene with BeginScript.Back set and time
                // scale restored to 1.
                if (BeginScript.Survival != 1)
                {
                    Application.LoadLevelAsync("FirstWinScene");
                }
                else
                {
                    BeginScript.Back = true;
                    Time.timeScale = 1f;
                    Application.LoadLevelAsync("BeginScene");
                }
                // Ends the coroutine, and with it the otherwise endless wait loop, after the scene
                // load has been requested.
                yield break;
            }
        }
    }

    /// <summary>
    /// Lowers the three music sources by 0.5 per second until MusicBasic reaches 0.
    /// AudioSource.volume is clamped to 0 to 1, so repeated subtraction ends exactly at 0, and from
    /// full volume the fade takes about 2 seconds. Each source is looked up by name on every step.
    /// </summary>
    IEnumerator FadeInOut()
    {
        // Only MusicBasic's volume ends the loop. The other two sources are lowered by the same
        // amount on each pass.
        while (GameObject.Find("MusicBasic").GetComponent<AudioSource>().volume != 0)
        {
            GameObject.Find("MusicBasic").GetComponent<AudioSource>().volume -= 0.5f*Time.deltaTime;
            GameObject.Find("MusicRegular").GetComponent<AudioSource>().volume -= 0.5f*Time.deltaTime;
            GameObject.Find("MusicBoss").GetComponent<AudioSource>().volume -= 0.5f*Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Level-complete sequence. It saves achievements, plays the notification animation (except in
    /// StoryScene), plays the end sound and music fade, shows an extra message after Level 20, and
    /// then loads the next scene. In StoryScene it instead marks the tutorial as done, reloads the
    /// save slot and adds starting rewards.
    /// </summary>
    IEnumerator LevelPassed()
    {
        // A cleared level sets the failure counter that GameOver increments back to 0.
        repeat = 0;
		// Change achievements
		string newAchiev = string.Empty;
		// Same achievement string as in GameOver: values joined with "|", with index 7 written
		// last without a trailing bar.
		for(int i=0;i<BeginScript.achievements.Length-1;i++)
			newAchiev += BeginScript.achievements[i].ToString()+"|";
		newAchiev += BeginScript.achievements[7].ToString();
		PlayerPrefs.SetString("achievements", newAchiev);

        if (Application.loadedLevelName != "StoryScene")
        {
            // Speed -1 with time set to the clip's length plays "NotificationAway2" backwards from
            // its end.
            GameObject.Find("Notification").GetComponent<Animation>()["NotificationAway2"].speed = -1f;
            GameObject.Find("Notification").GetComponent<Animation>()["NotificationAway2"].time = GameObject.Find("Notification").GetComponent<Animation>()["NotificationAway2"].length;
            GameObject.Find("Notification").GetComponent<Animation>().Play("NotificationAway2");
            // Translate uses local space by default, so the notification moves 50 units along its
            // own y axis.
            GameObject.Find("Notification").transform.Translate(0, 50, 0);
            // Animation.Play stops other clips on the same layer, so each clip gets its own layer
            // here. That lets each rotating child play "New Animation 12" alongside its other clip
            // instead of replacing it.
            GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
            GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
            GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
            GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
            GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 12"].layer = 5;
            // Slows the rotation clips (0.5 for the first child, 0.25 for the other two) before
            // they start.
            GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
            GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
            GameObject.Find("Notification").transform.Find("New Text").GetComponent<Animation>().Play();
            GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
            GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
            GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
            GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
            GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
            GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
            GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 12");
        }
        yield return new WaitForSeconds(0.5f);
        // The level-end sound plays only when sound is enabled. The music fade starts either way.
        if (BeginScript.soundOn)
        {
            EndLevelSound.GetComponent<AudioSource>().Play();
        }
        StartCoroutine("FadeInOut");
        // Only Level 20 shows this extra message. The player must tap to continue after it has
        // played for at least 2 seconds.
        if (Level == 20)
        {
            GameObject.Find("WellDone").GetComponentInChildren<TextMesh>().text = "Good job soldier! Delta \nquadrant is safe! Your next \nassignment is on planetoid\nt2-Hl9001 in Sigma Quadrant.\nKeep up the good work!";
            GameObject.Find("WellDone").GetComponent<Animation>().Play();
            yield return new WaitForSeconds(2);
        while (!Input.GetMouseButtonDown(0) && !MogaCursorScript.simulateMouseButtonDown)
			yield return 0;
        }
        // A 2-second scaled-time pause comes before the scene change.
        yield return new WaitForSeconds(2);
        if (Application.loadedLevelName != "StoryScene")
        {
            // Regular levels continue to FirstWinScene.
            Application.LoadLevelAsync("FirstWinScene");
        }
        else
        {
            // StoryScene branch. PlayerScript.Reset clears the state, the "Tutorial" key is set to
            // 1, and LoadSave restores the selected slot if it exists. Points are then cleared,
            // 300 money and 50 energy points are added on top of the loaded values, and
            // PlayerPrefs.Save writes everything to disk before LoadingScene loads. For example, a
            // slot holding 500 money ends at 800.
            PlayerScript.Reset();
            PlayerPrefs.SetInt("Tutorial", 1);
            LoadSave();
            PlayerScript.gainedPoints = 0;
            PlayerScript.money += 300;
            PlayerScript.energyPoints += 50;
            PlayerPrefs.Save();
            Application.LoadLevelAsync("LoadingScene");
        }
    }

    // The player's run state from the save slot Win.Save() writes, or a new run when there is none.
    public static void LoadSave()
    {
        // Starts from a reset state, so a missing slot leaves the defaults from
        // PlayerScript.Reset, including whatever Level is at that moment.
        PlayerScript.Reset();
        // The presence key is numbered one higher than the field prefix. With loadedSave 2, the
        // method checks "Save3" and then reads keys such as "2Money" and "2Level".
        if (!PlayerPrefs.HasKey("Save" + (PlayerScript.loadedSave + 1)))
            return;
        // Key names must match the writer character for character, including spellings such as
        // "ScaterLevel" and "Invertory". PlayerPrefs returns 0 or an empty string for a missing
        // key.
        PlayerScript.ScatterLevel = PlayerPrefs.GetInt(PlayerScript.loadedSave + "ScaterLevel");
        PlayerScript.playerDamage = PlayerPrefs.GetInt(PlayerScript.loadedSave + "PlayerDamage");
        PlayerScript.gunNumber = PlayerPrefs.GetInt(PlayerScript.loadedSave + "NumberofGuns");
        PlayerScript.fireRate = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "BulletSpeed");
        PlayerScript.playerSpeed = PlayerPrefs.GetInt(PlayerScript.loadedSave + "PlayerSpeed");
        PlayerScript.iceDmg = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "IceDmg");
        PlayerScript.iceDur = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "IceDur");
        PlayerScript.chargedBlast = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "ChargedBlast");
        PlayerScript.cloneDmg = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "CloneDmg");
        PlayerScript.cloneDuration = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "CloneDur");
        PlayerScript.criticalChance = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "Critical");
        PlayerScript.stunChance = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "Stun");
        PlayerScript.MaxHP = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "MaxHP");
        PlayerScript.MaxMana = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "MaxMana");
        PlayerScript.money = PlayerPrefs.GetInt(PlayerScript.loadedSave + "Money");
        PlayerScript.energyPoints = PlayerPrefs.GetInt(PlayerScript.loadedSave + "EnergyPoints");
        PlayerScript.scaterPercent = PlayerPrefs.GetFloat(PlayerScript.loadedSave + "ScaterPercente");
        // Restores the static Level. Awake and Start read it to pick the backdrop, wave count and
        // energy bonus.
        Level = PlayerPrefs.GetInt(PlayerScript.loadedSave + "Level");
        // The inventory is stored as one string and decoded by PlayerScript.setInvertory. The
        // equipped index that follows is read by Update as an index into that inventory, where -1
        // means nothing is equipped.
        PlayerScript.setInvertory(PlayerPrefs.GetString(PlayerScript.loadedSave + "Invertory"));
        PlayerScript.equipped = PlayerPrefs.GetInt(PlayerScript.loadedSave + "Equipped");
    }

    /// <summary>
    /// Per-frame driver. It handles pause taps and the pause menu slide, starts GameOver once when
    /// life reaches zero, drives the low-health alarm, and advances waves or finishes the level
    /// when the enemy count is at or below zero. It then refreshes the HP and mana text and bars.
    /// </summary>
    void Update()
    {
        RaycastHit pauseHit;
        // The pause toggles only in the frame a press starts, and only when a ray from that screen
        // point hits an object named "ButtonPause" within 30 units.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out pauseHit, 30f) && pauseHit.transform.name == "ButtonPause")
        {
            paused = !paused;
            Time.timeScale = paused ? 0f : 1f;
        }
        // The menu moves 1 unit per frame towards (0, -0.5, -4.4) while paused, and back to its
        // stored start otherwise. The step does not use deltaTime, so the menu still moves while
        // timeScale is 0.
        if (paused)
        {
            pausedMenu.transform.position = Vector3.MoveTowards(pausedMenu.transform.position, new Vector3(0, -0.5f, -4.4f), 1.0f);
        }
        else
            pausedMenu.transform.position = Vector3.MoveTowards(pausedMenu.transform.position, pausedMenuStart, 1.0f);
        // While life is at or below zero, the wave and low-health logic below is skipped, and
        // gameoverBool keeps GameOver from starting more than once.
        if (plscript.GetLife() <= 0)
        {
            if (!gameoverBool)
            {
                gameoverBool = true;
                StartCoroutine("GameOver");

            }
        }
        else
        {
            // Life is compared with MaxHP plus the equipped item's Health, and equipped -1 adds 0.
            // For example, life 30 against 150 + 50 is 15 percent, which is under 20 and triggers
            // the alarm; life 45 against the same total is 22.5 percent, which clears it.
            if (100f * plscript.GetLife() / (PlayerScript.MaxHP + (PlayerScript.equipped > -1 ? PlayerScript.Invertory[PlayerScript.equipped].Health : 0)) < 20f)
            {
                if (!isplayingLowHP)
                {
                    isplayingLowHP = true;
                    if(BeginScript.soundOn)
                        LowHealthSound.GetComponent<AudioSource>().Play();
                    GameObject.Find("LowHP").GetComponent<Animation>().Play();
                }
            }
            else
            {
                // Above 20 percent, the low-health animation is stopped and the four edge bars are
                // hidden on every frame, not just on the change.
                if(BeginScript.soundOn)
                    LowHealthSound.GetComponent<AudioSource>().Stop();
                isplayingLowHP = false;
                GameObject.Find("LowHP").GetComponent<Animation>().Stop();
                GameObject.Find("LowHealthHorizontalDown").GetComponent<Renderer>().enabled = false;
                GameObject.Find("LowHealthHorizontalTop").GetComponent<Renderer>().enabled = false;
                GameObject.Find("LowHealthVerticalLeft").GetComponent<Renderer>().enabled = false;
                GameObject.Find("LowHealthVerticalRight").GetComponent<Renderer>().enabled = false;
            }
            // A new wave starts only when no spawner is running, the previous wave has finished
            // spawning, the scene is not StoryScene and the enemy count is at or below zero.
            // Clearing waveSpawned at once keeps this block from running again before the spawner
            // finishes.
            if (!Spawning && waveSpawned && Application.loadedLevelName != "StoryScene" && numberOfEnemys <= 0)
            {
                waveSpawned = false;
                wave++;
                if (BeginScript.Survival != 1)
                {
                    // Outside survival mode, waves up to waveNum spawn. The next increment ends
                    // the level. With Level 7 (waveNum 4), reaching wave 5 starts LevelPassed
                    // instead of Spawn.
                    if (wave <= waveNum)
                    {
                        if (!Spawning)
                        {

                            Spawning = true;
                            StartCoroutine("Spawn");
                        }
                    }
                    else
                    {
                        // Records remaining health as a percentage, the same ratio as the alarm.
                        // For example, 120 of 200 stores 60.
                        remHealth = 100f * plscript.GetLife() / (PlayerScript.MaxHP + (PlayerScript.equipped > -1 ? PlayerScript.Invertory[PlayerScript.equipped].Health : 0));
                        // Adds 100 + 20 * Level energy points, for example 160 at Level 3.
                        // waveSpawned stays false after this, so the block does not run again and
                        // LevelPassed starts only once.
                        PlayerScript.gainedenergyPoints += 100 + 20 * Level;
                        StartCoroutine("LevelPassed");
                    }
                }
                else
                {
                    // Survival mode has no final wave. waveNum simply follows wave, and every
                    // cleared wave starts the next one.
                    waveNum = wave;
                    Spawning = true;
                    StartCoroutine("Spawn");
                }
            }

        }
        // "F0" rounds life to a whole number for display. Life 87.6 with a total of 200 shows
        // "88/200".
        healttxt.text = plscript.GetLife().ToString("F0") + "/" + (PlayerScript.MaxHP + (PlayerScript.equipped > -1 ? PlayerScript.Invertory[PlayerScript.equipped].Health : 0));
        manatxt.text = plscript.GetMana().ToString("F0") + "/" + (PlayerScript.MaxMana);
        // The bar's x scale is clamped to 0 to 1. The texture scale uses the same ratio unclamped,
        // and since it changes the shared material, every renderer using that material is
        // affected.
        HPbar.localScale = new Vector3(Mathf.Clamp01(plscript.GetLife() / (PlayerScript.MaxHP + (PlayerScript.equipped > -1 ? PlayerScript.Invertory[PlayerScript.equipped].Health : 0))), 1, 1);
        HPbar.GetChild(0).transform.GetComponent<Renderer>().sharedMaterial.mainTextureScale = new Vector2(plscript.GetLife() / (PlayerScript.MaxHP + (PlayerScript.equipped > -1 ? PlayerScript.Invertory[PlayerScript.equipped].Health : 0)), 1);
        // The mana bar uses MaxMana alone. No equipment bonus is added on this side.
        Manabar.localScale = new Vector3(plscript.GetMana() / PlayerScript.MaxMana, 1, 1);
        Manabar.GetChild(0).transform.GetComponent<Renderer>().sharedMaterial.mainTextureScale = new Vector2(plscript.GetMana() / PlayerScript.MaxMana, 1);

    }

    /// <summary>
    /// Releases one of three fixed charger formations chosen by val (1, 2 or 3); any other value
    /// spawns nothing and leaves the flags alone. Every clone gets chargerL true, Speed 0.5 and
    /// both particle systems started. The 0.001-second waits spread the instantiations over several
    /// frames. Each formation ends with a one-second wait, then sets waveSpawned true and Spawning
    /// false.
    /// </summary>
    IEnumerator SpawnMore(int val) {
        if (val == 2)
        {
            // Formation 2 starts with chargers clustered at x of about 8 to 8.5 on the right, then
            // continues with a larger group at x of about -8 to -9.7 on the left.
            Direktor.transform.position = new Vector3(8f, 0, 0);
            GameObject tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.4f, -0.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.5f, 0.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8f, 0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(8.4f, -0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.5f, 1.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8f, 1.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(8.4f, -1.5f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.5f, 1.6f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.4f, 0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-8.6f, -0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8f, 0, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8f, 0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-8.4f, -0.7f, 0);

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-9f, 1.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-9f, 1.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(-9.2f, -2, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8f, 2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.1f, -1.5f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-9.2f, -1.62f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.1f, 1.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.4f, -2, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-8.3f, 2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8f, 1.9f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-9.2f, -1.62f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-9.7f, 1.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            // Waits one second after the last clone before handing wave control back through the
            // shared flags.
            yield return new WaitForSeconds(1);
            waveSpawned = true;
            Spawning = false;
        }

        // Formation 1 places every charger on the right, at x from 7.9 to 9.2, with y spread over
        // roughly -4.3 to 1.8.
        if (val == 1)
        {
            Direktor.transform.position = new Vector3(8f, 0, 0);
            GameObject tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.4f, -0.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.5f, 0.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.4f, 0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.6f, -0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(9f, 0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(9f, -0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(9f, -1.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(9f, 1f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(9.2f, 1.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(9f, -1.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(9f, 1.6f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(9f, -1.4f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(9f, -1.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(9f, 1f, 0);

            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(8, -1.7f, 0);

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(8.4f, 1f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8, 1.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8, -1.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.1f, 1.8f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.2f, -2, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(7.9f, -4.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            // Hands wave control back the same way as formation 2.
            yield return new WaitForSeconds(1);
            waveSpawned = true;
            Spawning = false;
        }

        // Formation 3 puts clusters on the right and left, then adds pairs above and below at y of
        // about ±5, and finally scattered positions up to y of about ±8. The formation closes in
        // from all directions.
        if (val == 3)
        {
            Direktor.transform.position = new Vector3(8f, 0, 0);
            GameObject tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.4f, -0.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.5f, 0.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8f, 0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.4f, -0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(8.5f, 1.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8f, 1.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.4f, -1.5f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(8.5f, 1.6f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-8.4f, 0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.6f, -0.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8f, 0, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-8f, 0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.4f, -0.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.5f, 1.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8f, 1.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-8.4f, -1.5f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.5f, 1.6f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            // From here on the chargers come from above and below, mostly in mirrored pairs such
            // as (0.3, 5.3) and (-0.3, -5.3).
            Direktor.transform.position = new Vector3(0, 5, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(0, -5, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(0.3f, 5.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-0.3f, -5.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(0.3f, 5.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(-0.3f, -5.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();





            Direktor.transform.position = new Vector3(1.2f, 5, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-1.3f, -5.1f, 0);

            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(1.63f, 5.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(-1.73f, -5.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(2.3f, 5.9f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-2.3f, -6.3f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-2.4f, -7, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-3.3f, 4, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-2, 7.9f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-2.2f, -4.62f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-2.1f, 6.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-2.4f, -4.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.3f, 4.2f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-8.1f, 3.9f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            yield return new WaitForSeconds(0.001f);
            Direktor.transform.position = new Vector3(-4.2f, -3.62f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-6.1f, 7.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            Direktor.transform.position = new Vector3(-4.2f, -3.62f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



            Direktor.transform.position = new Vector3(-7f, 7.7f, 0);
            tempObj = (GameObject)Object.Instantiate(Direktor);
            tempObj.GetComponent<ChargerScript>().chargerL = true;
            tempObj.GetComponent<ChargerScript>().Speed = 0.5f;
            tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
            tempObj.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();

            // Same hand-back of the flags after a one-second wait.
            yield return new WaitForSeconds(1);
            waveSpawned = true;
            Spawning = false;
        }
    }

    /// <summary>
    /// Shows the dialog panel for 6 seconds of scaled time. It plays "TutorialAnim2" forward from
    /// time 0, then backward from the clip's end with speed -1. Spawn sets the panel text before
    /// starting this.
    /// </summary>
    IEnumerator DialogMenu()
    {
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorialAnim2"].speed = 1f;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorialAnim2"].time = 0;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorialAnim2");
        yield return new WaitForSeconds(6f);
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorialAnim2"].speed = -1;
        GameObject.Find("Tutorail").GetComponent<Animation>()["TutorialAnim2"].time = GameObject.Find("Tutorail").GetComponent<Animation>()["TutorialAnim2"].length;
        GameObject.Find("Tutorail").GetComponent<Animation>().Play("TutorialAnim2");
    }

    /// <summary>
    /// Invoke targets from Spawn. Each one spawns a single boss prefab at (0, 7, 0), or at (0, 8,
    /// 0) for the Dopler variants.
    /// </summary>
    void DirigibleSpawn()
    {
        GameObject tempObj = (GameObject)Object.Instantiate(Dirigible);
        tempObj.transform.position = Vector3.up * 7;
    }

    void DirigibleSpawnH()
    {
        GameObject tempObj = (GameObject)Object.Instantiate(DirigibleHard);
        tempObj.transform.position = Vector3.up * 7;
    }

    void DoplerSpawn()
    {
        GameObject tempObj = (GameObject)Object.Instantiate(Dopler);
        tempObj.transform.position = Vector3.up * 8;
    }

    void DoplerSpawnH()
    {
        GameObject tempObj = (GameObject)Object.Instantiate(DoplerHard);
        tempObj.transform.position = Vector3.up * 8;
    }

    /// <summary>
    /// Level 20 gets the normal mothership, and every other level the hard one. Hard dirigibles are
    /// added for each step of 20 from 40 up to below Level: Level 60 adds one, Level 80 adds two,
    /// and Level 40 adds none.
    /// </summary>
    void MothershipSpawn()
    {
        GameObject tempObj;

        if (Level == 20)
        {
            tempObj = (GameObject)Object.Instantiate(Mothership);
        }
        else
        {
            tempObj = (GameObject)Object.Instantiate(MothershipHard);
        }

        tempObj.transform.position = Vector3.up * 7;
        for (int i = 20 * 2; i < Level; i += 20)
        {
            tempObj = (GameObject)Object.Instantiate(DirigibleHard);
            tempObj.transform.position = Vector3.up * 7;
        }
    }


    /// <summary>
    /// Spawns one wave. When Level is above 0, it shows taunts and banners, schedules bosses on the
    /// final wave (or on fixed survival waves) and releases the counted groups, then frees the
    /// flags. Otherwise it runs the training wave for the current wave number, alongside Tutorial.
    /// </summary>
    IEnumerator Spawn()
    {
        if (Level > 0)
        {
            // On the first wave of every fifth level a taunt is shown. Levels 5, 10 and 20 have
            // fixed lines. Other multiples of 5 draw a random line: the first with probability
            // 0.4, the second 0.6 × 0.4 = 0.24, the third 0.36.
            if (wave == 1 && Level % 5 == 0)
            {
                if (Level == 5)
                {
                    GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "You inconsequential speck \nof dust! You haven't seen \nnothing! Get ready to feel \nthe real power!";
                    StartCoroutine("DialogMenu");
                }
                else if (Level == 10)
                {
                    GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "You insolent fool! Get \nready to feel the real \npower...\nfor real this time!";
                    StartCoroutine("DialogMenu");
                }
                else if (Level == 20)
                {
                    GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "You.. \nYou have a stupid face!\nStupid... green... face!";
                    StartCoroutine("DialogMenu");
                }
                else
                {
                    if (Random.Range(0, 10) > 5)
                    {
                        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Graaaaaaaah!";
                    }
                    else if (Random.Range(0, 10) > 5)
                    {
                        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Ugh!!";
                    }
                    else
                    {
                        GameObject.Find("Tutorail").GetComponentInChildren<TextMesh>().text = "Arrrrrrrr!!";
                    }
                    StartCoroutine("DialogMenu");
                }
            }
            Spawning = true;
            // The first wave of a level begins with a "Level N" banner and a 1.5-second pause.
            if (wave == 1)
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Level " + Level;
                GameObject.Find("NewWave").GetComponent<Animation>().Play();
                yield return new WaitForSeconds(1.5f);
            }
            int totalSoFar = 0;
            int bomberNum = 0;
            int copterNum = 0;
            int chargerNum = 0;
            int swarmNum = 0;

            int bomberSoFar = 0;
            int copterSoFar = 0;
            int chargerSoFar = 0;
            int swarmSoFar = 0;

            int bomberHardNum = 0;
            int copterHardNum = 0;
            int chargerHardNum = 0;
            int swarmHardNum = 0;

            int bomberHardSoFar = 0;
            int copterHardSoFar = 0;
            int chargerHardSoFar = 0;
            int swarmHardSoFar = 0;
            // Clears the two static flags before each wave.
            inUse = false;
            inUse2 = false;
            yield return new WaitForSeconds(1);
            // The banner reads "Final Wave" on the last wave and "Wave 2 of 4" before it. In
            // survival mode it reads just "Wave 7". Rewind restarts the banner animation even if
            // it played earlier.
            if (BeginScript.Survival != 1)
            {
                if (wave == waveNum)
                {
                    GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Final Wave";
                }
                else
                {
                    GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Wave " + wave + " of " + waveNum;
                }
            }
            else
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Wave " + wave;
            }
            GameObject.Find("NewWave").GetComponent<Animation>().Rewind();
            GameObject.Find("NewWave").GetComponent<Animation>().Play();
            yield return new WaitForSeconds(2);
            Spawning = true;
            GameObject tempObj;
            if (BeginScript.Survival != 1)
            {
                // Boss events on the final wave are scheduled with Invoke, which counts scaled
                // time, so pausing delays them. Every 20th level gets MothershipSpawn after 7
                // seconds, and Level 10 gets the Dopler after 5 seconds.
                if (wave == waveNum && Level % 20 == 0)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    Invoke("MothershipSpawn", 7);
                }
                if (wave == waveNum && Level == 10)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    Invoke("DoplerSpawn", 5);
                }
                // The hard Dopler comes on Levels 30, 50, 70 and so on, where Level - 10 is a
                // multiple of 20.
                if (wave == waveNum && Level > 20 && (Level - 10) % 20 == 0)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    Invoke("DoplerSpawnH", 5);
                }
                // Levels 5 and 15 get the normal dirigible after 5 seconds.
                if (wave == waveNum && (Level == 5 || Level == 15))
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    Invoke("DirigibleSpawn", 5);
                }
                // Levels 25, 35, 45 and so on get hard dirigibles. The loop issues one Invoke per
                // step of 25 below Level: Level 25 gets one, 35 gets two, 55 gets three.
                if (wave == waveNum && Level > 20 && (Level - 25) % 10 == 0)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    for (int i = 0; i < Level; i += 25)
                        Invoke("DirigibleSpawnH", 7);
                }
            }
            else
            {
                // Survival dirigibles come on waves 5, 15, 25 and so on: one normal below Level
                // 20, one hard below 40, two hard from 40 up.
                if ((wave - 5) % 10
                == 0)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    if (Level < 20)
                    {
                        tempObj = (GameObject)Object.Instantiate(Dirigible);
                        tempObj.transform.position = Vector3.up * 7;
                    }
                    else if (Level < 40)
                    {
                        tempObj = (GameObject)Object.Instantiate(DirigibleHard);
                        tempObj.transform.position = Vector3.up * 7;
                    }
                    else
                    {
                        tempObj = (GameObject)Object.Instantiate(DirigibleHard);
                        tempObj.transform.position = Vector3.up * 7;
                        tempObj = (GameObject)Object.Instantiate(DirigibleHard);
                        tempObj.transform.position = Vector3.up * 7;
                    }
                }

                // Survival Doplers come on waves 10, 30, 50 and so on, in the hard version from
                // Level 20 up.
                if ((wave + 10) % 20 == 0)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    if (Level < 20)
                    {

                        tempObj = (GameObject)Object.Instantiate(Dopler);
                        tempObj.transform.position = Vector3.up * 6;
                    }
                    else
                    {
                        tempObj = (GameObject)Object.Instantiate(DoplerHard);
                        tempObj.transform.position = Vector3.up * 6;
                    }
                }

                // Survival motherships come on waves 20, 40 and so on, in the hard version from
                // Level 21 up. Extra dirigibles are added for each step of 20 from 40 up to below
                // wave: wave 60 adds one, wave 80 adds two.
                if (wave % 20 == 0)
                {
                    GameObject.Find("Alert").GetComponent<Animation>().Play();
                    if (BeginScript.soundOn)
                    {
                        GameObject.Find("ProximityAlertSound").GetComponent<AudioSource>().Play();
                    }
                    if (Level < 21)
                    {
                        tempObj = (GameObject)Object.Instantiate(Mothership);
                        tempObj.transform.position = Vector3.up * 7;
                    }
                    else
                    {
                        tempObj = (GameObject)Object.Instantiate(MothershipHard);
                        tempObj.transform.position = Vector3.up * 6;
                    }
                    for (int i = 20 * 2; i < wave; i += 20)
                    {
                        if (wave < 20)
                        {
                            tempObj = (GameObject)Object.Instantiate(Dirigible);

                        }
                        else
                        {
                            tempObj = (GameObject)Object.Instantiate(DirigibleHard);
                        }
                        tempObj.transform.position = Vector3.up * 7;
                    }
                }
            }
            // The outer loop body runs exactly once per wave. Each run recomputes the group sizes.
            int i2 = 0;
            while (i2 < 1)
            {
                int Check = 1;
                int pos = 0;

                totalSoFar = 0;
                bomberSoFar = 0;
                copterSoFar = 0;
                chargerSoFar = 0;
                swarmSoFar = 0;


                bomberNum = 0;
                copterNum = 0;
                chargerNum = 0;
                // Random.Range with int bounds excludes the upper bound. At Level 12 this gives
                // swarmers 3 to 4 + 2, chargers 5 to 7 + 1, copters 1 to 2 + 1 and bombers 1 to 2
                // + 0. Chargers start above Level 1, copters above 5 and bombers above 10.
                swarmNum = Random.Range(3, 5) + Level / 6;
                if (Level > 1)
                {
                    chargerNum = Random.Range(5, 8) + Level / 8;
                }
                if (Level > 5)
                {
                    copterNum = Random.Range(1, 3) + Level / 8;
                }
                if (Level > 10)
                {
                    bomberNum = Random.Range(1, 3) + Level / 15;
                }
                // totalNum is taken before the hard split. Moving units to hard counts does not
                // change the total the loop below aims for.
                int totalNum = swarmNum + copterNum + chargerNum + bomberNum;
                if (Level > 20)
                {
                    // Hard share = count × (Level - threshold) / 10, truncated. At Level 24 with 7
                    // swarmers, 7 × 0.5 = 3.5 gives 3 hard and 4 normal. Chargers split above
                    // Level 21, bombers above 25 and copters above 30.
                    swarmHardNum = (int)(swarmNum * ((Level - 19) / 10f));
                    swarmNum -= swarmHardNum;
                }
                if (Level > 21)
                {
                    chargerHardNum = (int)(chargerNum * ((Level - 20) / 10f));
                    chargerNum -= chargerHardNum;
                }
                if (Level > 25)
                {
                    bomberHardNum = (int)(bomberNum * ((Level - 25) / 10f));
                    bomberNum -= bomberHardNum;
                }
                if (Level > 30)
                {
                    copterHardNum = (int)(copterNum * ((Level - 30) / 10f));
                    copterNum -= copterHardNum;
                }

                int j = 0;
                // Each pass spawns at most one of each non-charger type and one burst of each
                // charger type. Check counts what the pass spawned. A pass that spawns nothing, or
                // reaching totalNum, ends the loop.
                while (j < totalNum && Check != 0)
                {
                    Check = 0;
                    // Swarmers pick spawn child pos 0 to 3. With probability 0.4 (Range(0, 10) >
                    // 5) they use that point and paths[pos]. Otherwise the point is mirrored,
                    // flipping y for pos 0 and 1 or x for pos 2 and 3, and they use paths[pos +
                    // 4]. For example, child 1 at (5, 3) becomes (5, -3).
                    if (swarmNum > swarmSoFar)
                    {
                        pos = Random.Range(0, 4);
                        if (Random.Range(0, 10) > 5)
                        {
                            tempObj = (GameObject)Object.Instantiate(Swarmers);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(pos).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = paths[pos];
                        }
                        else
                        {
                            tempObj = (GameObject)Object.Instantiate(Swarmers);
                            tempObj.transform.position = new Vector3((pos < 2 ? 1 : -1) * SpawningPoints.transform.GetChild(pos).position.x, (pos < 2 ? -1 : 1) * SpawningPoints.transform.GetChild(pos).position.y, SpawningPoints.transform.GetChild(pos).position.z);
                            tempObj.GetComponent<EnemyScript>().DefPath = paths[pos + 4];
                        }
                        tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                        swarmSoFar++;
                        totalSoFar++;
                        j++;
                        Check++;
                    }

                    if (swarmHardNum > swarmHardSoFar)
                    {
                        pos = Random.Range(0, 4);
                        if (Random.Range(0, 10) > 5)
                        {
                            tempObj = (GameObject)Object.Instantiate(SwarmersHard);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(pos).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = paths[pos];
                        }
                        else
                        {
                            tempObj = (GameObject)Object.Instantiate(SwarmersHard);
                            tempObj.transform.position = new Vector3((pos < 2 ? 1 : -1) * SpawningPoints.transform.GetChild(pos).position.x, (pos < 2 ? -1 : 1) * SpawningPoints.transform.GetChild(pos).position.y, SpawningPoints.transform.GetChild(pos).position.z);
                            tempObj.GetComponent<EnemyScript>().DefPath = paths[pos + 4];
                        }
                        tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                        swarmHardSoFar++;
                        totalSoFar++;
                        j++;
                        Check++;
                    }

                    // Bombers are instantiated without a position or path, so they start wherever
                    // their prefab is placed.
                    if (bomberNum > bomberSoFar)
                    {
                        tempObj = (GameObject)Object.Instantiate(ProBombers);
                        bomberSoFar++;
                        totalSoFar++;
                        j++;
                        Check++;
                    }

                    if (bomberHardNum > bomberHardSoFar)
                    {
                        tempObj = (GameObject)Object.Instantiate(ProBombersHard);
                        bomberHardSoFar++;
                        totalSoFar++;
                        j++;
                        Check++;
                    }

                    // Copters choose one of four spawn points with equal chance, each tied to a
                    // fixed path: child 1 with path2, child 2 with path1, child 0 with path3,
                    // child 3 with path4.
                    if (copterNum > copterSoFar)
                    {
                        float da = Random.Range(0f, 10f);
                        if (da < 2.5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(Copters);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(1).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path2;
                        }
                        else if (da < 5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(Copters);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(2).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path1;
                        }
                        else if (da < 7.5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(Copters);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(0).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path3;
                        }
                        else if (da >= 7.5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(Copters);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(3).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path4;
                        }
                        copterSoFar++;
                        totalSoFar++;
                        j++;
                        Check++;
                    }

                    if (copterHardNum > copterHardSoFar)
                    {
                        float da = Random.Range(0f, 10f);
                        if (da < 2.5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(CoptersHard);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(1).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path2;
                        }
                        else if (da < 5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(CoptersHard);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(2).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path1;
                        }
                        else if (da < 7.5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(CoptersHard);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(0).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path3;
                        }
                        else if (da >= 7.5f)
                        {
                            tempObj = (GameObject)Object.Instantiate(CoptersHard);
                            tempObj.transform.position = SpawningPoints.transform.GetChild(3).position;
                            tempObj.GetComponent<EnemyScript>().DefPath = path4;
                        }
                        copterHardSoFar++;
                        totalSoFar++;
                        j++;
                        Check++;
                    }

                    if (chargerNum > chargerSoFar)
                    {
                        // A burst has 3 or 4 chargers (int Range excludes 5) while more than 5
                        // remain. Otherwise the bounds shrink to what is left. With 8 wanted and 4
                        // already spawned, both bounds become 4, so exactly 4 more are spawned.
                        int someVal = Random.Range(chargerSoFar + 3 < chargerNum ? 3 : chargerNum - chargerSoFar, chargerSoFar + 5 < chargerNum ? 5 : chargerNum - chargerSoFar);
                        // The burst anchor lies 9 to 17 units left or right (each side with
                        // probability 0.5) and anywhere from -15 to 15 in y.
                        float x = Random.Range(9f, 17f);
                        if (Random.Range(0, 10) > 4)
                            x *= -1;
                        float y = Random.Range(-15f, 15f);
                        for (int i = 0; i < someVal; i++)
                        {
                            if (chargerNum > chargerSoFar )
                            {
                                // Each charger in a burst steps outward from the anchor. The x
                                // jitter is only ±0.5, so the sign never changes for |x| ≥ 9. With
                                // x = -12, y = 4 and i = 2, it lands at x = -14 with y between 3
                                // and 9.
                                Direktor.transform.position = new Vector3(x + Mathf.Sign(x + Random.Range(-0.5f, 0.5f)) * i, y + Mathf.Sign(y) * (i + Random.Range(-3f, 3f)), 0);
                                GameObject tempNov = (GameObject)Object.Instantiate(Direktor);
                                tempNov.GetComponent<ChargerScript>().chargerL = true;
                                // Charger speed grows with level: 1.2 + Level / 40, so Level 20
                                // gives 1.7.
                                tempNov.GetComponent<ChargerScript>().Speed = 1.2f + Level / 40f;
                                chargerSoFar++;
                                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                                totalSoFar++;
                                j++;
                                Check++;
                            }
                            // A 0.1 to 0.2 second gap follows each charger in the burst.
                            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
                        }
                    }

                    // Hard chargers use the same burst rule but a separate counter and the
                    // ChargerScriptHard component.
                    if (chargerHardNum > chargerHardSoFar)
                    {
                        int someVal = Random.Range(chargerHardSoFar + 3 < chargerHardNum ? 3 : chargerHardNum - chargerHardSoFar, chargerHardSoFar + 5 < chargerHardNum ? 5 : chargerHardNum - chargerHardSoFar);
                        float x = Random.Range(9f, 17f);
                        if (Random.Range(0, 10) > 4)
                            x *= -1;
                        float y = Random.Range(-15f, 15f);
                        for (int i = 0; i < someVal; i++)
                        {
                            if (chargerHardNum > chargerHardSoFar)
                            {
                                DirektorHard.transform.position = new Vector3(x + Mathf.Sign(x + Random.Range(-0.5f, 0.5f)) * i, y + Mathf.Sign(y) * (i + Random.Range(-3f, 3f)), 0);
                                GameObject tempNov = (GameObject)Object.Instantiate(DirektorHard);
                                tempNov.GetComponent<ChargerScriptHard>().chargerL = true;
                                tempNov.GetComponent<ChargerScriptHard>().Speed = 1.2f + Level / 40f;
                                chargerHardSoFar++;
                                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                                totalSoFar++;
                                j++;
                                Check++;
                            }
                            yield return new WaitForSeconds(Random.Range(0.1f, 0.2f));
                        }
                    }

                    // Each pass is followed by a 0.3 to 1.2 second pause.
                    yield return new WaitForSeconds(Random.Range(0.3f, 1.2f));
                }
                // (Level + wave) / 20 is integer division. Level 15 wave 3 gives 18 / 20 = 0, so
                // the wait is 2 seconds. Level 25 wave 1 gives 1 second. Level 39 wave 2 gives 0
                // seconds.
                yield return new WaitForSeconds(2 - (Level + wave) / 20);
                i2++;

            }

            // Frees the flags so Update can start the next wave once the enemy count reaches zero
            // or below.
            Spawning = false;
            waveSpawned = true;
        }
        else
        {
            // Training branch for Level 0 or below. The banner names the drill for each wave, and
            // Tutorial is started with that wave number.
            PlayerScript.ActiveSupperPower = true;
            if (wave == 1)
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Virtual Traning";
                GameObject.Find("NewWave").GetComponent<Animation>().Play();
                yield return new WaitForSeconds(2.5f);
                StartCoroutine(Tutorial(1));
                yield return new WaitForSeconds(1);
                float vreme = 0;
                // Adds one swarmer every 0.5 seconds of scaled time until Tutorial clears
                // stopSpawning. Whenever Tutorial holds timeScale at 0, the wait does not pass, so
                // no swarmers are added during frozen steps.
                while (stopSpawning)
                {
                    int pos = Random.Range(0, 4);
                    GameObject tempObj;
                    if (Random.Range(0, 10) > 5)
                    {
                        tempObj = (GameObject)Object.Instantiate(Swarmers);
                        tempObj.transform.position = SpawningPoints.transform.GetChild(pos).position;
                        tempObj.GetComponent<EnemyScript>().DefPath = paths[pos];
                    }
                    else
                    {
                        tempObj = (GameObject)Object.Instantiate(Swarmers);
                        tempObj.transform.position = new Vector3((pos < 2 ? 1 : -1) * SpawningPoints.transform.GetChild(pos).position.x, (pos < 2 ? -1 : 1) * SpawningPoints.transform.GetChild(pos).position.y, SpawningPoints.transform.GetChild(pos).position.z);
                        tempObj.GetComponent<EnemyScript>().DefPath = paths[pos + 4];
                    }
                    tempObj.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                    // Once Tutorial sets startSpawning, a burst of 3 to 5 chargers is added
                    // whenever at least 3 seconds of Time.time have passed since the last burst.
                    // vreme starts at 0, so the first burst comes on the next pass.
                    if (startSpawning)
                        if (Time.time > vreme + 3)
                        {
                            vreme = Time.time;
                            float x = Random.Range(9f, 17f);
                            int someVal = Random.Range(3, 6);
                            if (Random.Range(0, 10) > 4)
                                x *= -1;
                            float y = Random.Range(-15f, 15f);
                            for (int i = 0; i < someVal; i++)
                            {
                                Direktor.transform.position = new Vector3(x + Mathf.Sign(x + Random.Range(-0.5f, 0.5f)) * i, y + Mathf.Sign(y) * (i + Random.Range(-3f, 3f)), 0);
                                GameObject tempNov = (GameObject)Object.Instantiate(Direktor);
                                tempNov.GetComponent<ChargerScript>().chargerL = true;
                                tempNov.GetComponent<ChargerScript>().Speed = 1.2f + Level / 40f;
                                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                            }
                        }
                    yield return new WaitForSeconds(0.5f);
                }
            }
            // Training wave 2 sends 15 swarmers, 0.5 seconds apart, then frees the flags.
            if (wave == 2)
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Shooting Drill";
                GameObject.Find("NewWave").GetComponent<Animation>().Play();
                yield return new WaitForSeconds(3);
                StartCoroutine(Tutorial(2));
                yield return new WaitForSeconds(1);
                int pos = 0;
                GameObject tempObj;
                for (int i = 0; i < 15; i++)
                {
                    pos = Random.Range(0, 4);
                    if (Random.Range(0, 10) > 5)
                    {
                        tempObj = (GameObject)Object.Instantiate(Swarmers);
                        tempObj.transform.position = SpawningPoints.transform.GetChild(pos).position;
                        tempObj.GetComponent<EnemyScript>().DefPath = paths[pos];
                    }
                    else
                    {
                        tempObj = (GameObject)Object.Instantiate(Swarmers);
                        tempObj.transform.position = new Vector3((pos < 2 ? 1 : -1) * SpawningPoints.transform.GetChild(pos).position.x, (pos < 2 ? -1 : 1) * SpawningPoints.transform.GetChild(pos).position.y, SpawningPoints.transform.GetChild(pos).position.z);
                        tempObj.GetComponent<EnemyScript>().DefPath = paths[pos + 4];
                    }
                    yield return new WaitForSeconds(0.5f);
                }
                waveSpawned = true;
                Spawning = false;
            }
            // Training wave 3 places nine slow chargers on each side, at x of about ±8 to ±8.6,
            // and frees the flags one second later.
            if (wave == 3)
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Salvo Test";
                GameObject.Find("NewWave").GetComponent<Animation>().Play();
                yield return new WaitForSeconds(3);
                StartCoroutine(Tutorial(3));
                yield return new WaitForSeconds(1);
                Direktor.transform.position = new Vector3(8f, 0, 0);
                GameObject tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -0.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 0.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8f, 0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 1.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8f, 1.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -1.5f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 1.6f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.4f, 0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.6f, -0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8f, 0, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8f, 0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.4f, -0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.5f, 1.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8f, 1.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.4f, -1.5f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.5f, 1.6f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                yield return new WaitForSeconds(1);
                waveSpawned = true;
                Spawning = false;
            }
            // Training wave 4 places every charger on the right, at x from 8 to 9, and frees the
            // flags one second later.
            if (wave == 4)
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Blaster Test";
                GameObject.Find("NewWave").GetComponent<Animation>().Play();
                yield return new WaitForSeconds(3);
                StartCoroutine(Tutorial(4));
                yield return new WaitForSeconds(0);
                Direktor.transform.position = new Vector3(8f, 0, 0);
                GameObject tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -0.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 0.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, 0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.6f, -0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(9f, 0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(9f, -0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(9f, 0, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(9f, 1.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(9f, -1.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(9f, 1f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                yield return new WaitForSeconds(1);
                waveSpawned = true;
                Spawning = false;
            }
            // Training wave 5 uses the two side clusters of wave 3 and adds chargers above and
            // below at y of about ±5.
            if (wave == 5)
            {
                GameObject.Find("NewWave").GetComponentInChildren<TextMesh>().text = "Blaster Test";
                GameObject.Find("NewWave").GetComponent<Animation>().Play();
                yield return new WaitForSeconds(3);
                StartCoroutine(Tutorial(5));
                yield return new WaitForSeconds(1);
        yield return new WaitForSeconds(0);
                Direktor.transform.position = new Vector3(8f, 0, 0);
                GameObject tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;



                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -0.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 0.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8f, 0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 1.2f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8f, 1.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.4f, -1.5f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(8.5f, 1.6f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;



                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.4f, 0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.6f, -0.3f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8f, 0, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8f, 0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();



                Direktor.transform.position = new Vector3(-8.4f, -0.7f, 0);
                tempNov = (GameObject)Object.Instantiate(Direktor);
                tempNov.GetComponent<ChargerScript>().chargerL = true;
                tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
                tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
                tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				Direktor.transform.position = new Vector3(-8.5f, 1.2f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				
				
				Direktor.transform.position = new Vector3(-8f, 1.3f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				
				
				Direktor.transform.position = new Vector3(-8.4f, -1.5f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				
				
				Direktor.transform.position = new Vector3(-8.5f, 1.6f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				Direktor.transform.position = new Vector3(0, 5, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				Direktor.transform.position = new Vector3(0, -5, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				Direktor.transform.position = new Vector3(0.3f, 5.3f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				Direktor.transform.position = new Vector3(-0.3f, -5.3f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				Direktor.transform.position = new Vector3(0.3f, 5.3f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
				
				Direktor.transform.position = new Vector3(-0.3f, -5.3f, 0);
				tempNov = (GameObject)Object.Instantiate(Direktor);
				tempNov.GetComponent<ChargerScript>().chargerL = true;
				tempNov.GetComponent<ChargerScript>().Speed = 0.5f;
				tempNov.transform.Find("Particle System").GetComponent<ParticleSystem>().Play();
				tempNov.transform.Find("Particle System2").GetComponent<ParticleSystem>().Play();
                // The same one-second hand-back as the other fixed waves.
                yield return new WaitForSeconds(1);
                waveSpawned = true;
                Spawning = false;
            }
        }
    }

    /// <summary>
    /// Endless loop that visits every object tagged "EnemySwarmer" and emits one particle at its
    /// position. The two trail emitters alternate, and there is a wait after each particle. The
    /// near-zero waits make each step resume on the next frame.
    /// </summary>
    IEnumerator Trail()
    {
        while (true)
        {
            // The tagged list is fetched once per sweep. Enemies created during the sweep wait for
            // the next one.
            GameObject[] ts = GameObject.FindGameObjectsWithTag("EnemySwarmer");
            for (int i = 0; i < ts.Length; i++)
            {
                if (trailSwitch)
                {
                    // An enemy can be destroyed during the yields. Unity objects that have been
                    // destroyed test as false, so they are skipped without emitting and without
                    // flipping trailSwitch.
                    if (ts[i])
                    {
                        TrailEmmiter1.transform.position = ts[i].transform.position;
                        TrailEmmiter1.Emit(1);
                        trailSwitch = false;
                        yield return new WaitForSeconds(1e-20f);
                    }
                }
                else
                {
                    if (ts[i])
                    {
                        TrailEmmiter2.transform.position = ts[i].transform.position;
                        TrailEmmiter2.Emit(1);
                        trailSwitch = true;
                        yield return new WaitForSeconds(1e-20f);
                    }
                }
            }
            yield return new WaitForSeconds(1e-10f);
        }
    }
}
