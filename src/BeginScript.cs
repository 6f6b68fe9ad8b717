/*
 * Drives the camera-mounted main menu. It places menu objects relative to the screen, restores
 * settings and achievements from PlayerPrefs, and turns pointer or simulated-cursor presses into
 * menu actions. Update records the object under the pointer on press and dims it through
 * AnimateButton. It acts only if the release hits the same object. Campaign and survival choices
 * set the static Survival flag and play the MovLeft camera animation, and Load then opens the next
 * scene. Static fields such as Back, Survival, soundOn and JoyPosition carry state between scenes
 * and other scripts.
 */
using UnityEngine;
public class BeginScript : MonoBehaviour
{
    public static bool soundOn = false;
    public static bool musicOn;
    public GameObject musicTextOn;
    public GameObject musicTextOff;
    /// <summary>
    /// When true, the scene is being returned to. Start then plays MovLeft backward, and Load
    /// clears the flag without loading anything.
    /// </summary>
    public static bool Back;
    public static int JoyPosition;
    public GameObject SoundsHolder;
    GameObject MenuSound;
	/// <summary>
	/// Holds the button's original shared material between press and release so AnimateButton can
	/// put it back.
	/// </summary>
	Material save;
	/// <summary>
	/// Name of the object hit on the last press. It is compared with the release hit to decide
	/// whether a click happened.
	/// </summary>
	string rez = string.Empty;
    /// <summary>
    /// When true, presses are ignored and Escape starts FlickerOut instead of exiting.
    /// </summary>
    public bool NotClickable = false;
    public static int[] achievements;
    public static bool[] syncAchivements;
    float timeClicked;
    public TextMesh novitekst;
    float scrnCntrY;
    float aspectRatio;

    public GameObject HolderLogo;

    public static int Survival;

    /// <summary>
    /// Cleared while the privacy policy panel is open, so RaycastFunct reports no hit.
    /// </summary>
    public bool clickable;

    /// <summary>
    /// Latches the first Escape so later presses do nothing. Nothing in this class clears it.
    /// </summary>
    bool backingUp = false;

    void Awake()
    {
        float ScreenMiddleY = Screen.height / 2;
        float ScreenMiddleX = Screen.width / 2;
        // aspectRatio is pixels per world unit: screen height over the orthographic view height.
        // For example, 1080 px with orthographicSize 5 gives 108, so a point 100 px left of centre
        // lands about 0.93 units left.
        float aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
        GameObject.Find("moreApps").transform.position = new Vector3((Screen.width * 0.075f - ScreenMiddleX) / aspectRatio, (Screen.height * 0.12f - ScreenMiddleY) / aspectRatio, 3.5f);
        // Both rating values start at -1, and Start overwrites them with saved values when the
        // rate keys exist.
        PlayerScript.rate = -1;
        PlayerScript.rate2 = -1;
         clickable = true;
    }
    
	private static string HexConverter(Color color)
	{
		int r = (int)(color.r*255);
		int g = (int)(color.g*255);
		int b = (int)(color.b*255);
		
		return "#"+r.ToString("X2")+g.ToString("X2")+b.ToString("X2");
	}

    void Start()
    {
        string Save1 = string.Empty;
        string Save2 = string.Empty;
        string Save3 = string.Empty;
        
        Save1 = PlayerPrefs.GetString("Save1");
        Save2 = PlayerPrefs.GetString("Save2");
        Save3 = PlayerPrefs.GetString("Save3");

        // Survival can be chosen only when at least one of the three save slots holds data.
        // Otherwise it is greyed out and its collider is disabled, so raycasts miss it.
        if (Save1 == string.Empty && Save2 == string.Empty && Save3 == string.Empty)
        {
            GameObject.Find("Survival").GetComponent<Collider>().enabled = false;
            GameObject.Find("Survival").GetComponent<Renderer>().material.color = new Color(0.4f,0.4f,0.4f,1);
        }
        else
        {
            GameObject.Find("Survival").GetComponent<Collider>().enabled = true;
            GameObject.Find("Survival").GetComponent<Renderer>().material.color = Color.white;
        }

        Time.timeScale = 1;
        // The save is loaded only when the inventory does not exist yet, so coming back to the
        // menu does not reload it.
        if (PlayerScript.Invertory == null) LevelManager.LoadSave();
        if (PlayerPrefs.HasKey("rate"))
        {
            PlayerScript.rate = PlayerPrefs.GetInt("rate");
        }
        if (PlayerPrefs.HasKey("rate2"))
        {
            PlayerScript.rate2 = PlayerPrefs.GetInt("rate2");
        }
        Debug.Log(PlayerScript.rate + "");
        scrnCntrY = Screen.height / 2;
        aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
        
        achievements = new int[8];
        syncAchivements = new bool[10];
        if (PlayerPrefs.HasKey("achievements"))
        {
            // Each bar-separated entry must parse as an integer, or int.Parse throws. There may be
            // no more than eight entries, the array size.
            string[] sAchievements = PlayerPrefs.GetString("achievements").Split('|');
            int i = 0;
            foreach (string s in sAchievements)
            {
                achievements[i] = int.Parse(s);
                i++;
            }

            sAchievements = PlayerPrefs.GetString("syncAchivements").Split('|');
            i=0;
            foreach (string s in sAchievements)
            {
                // Only the exact entry "1" counts as synced; anything else is false.
                syncAchivements[i] = s == "1";
                i++;
            }
        }
        else
        {
            // On first run, eight zeros are written to both keys and the arrays are cleared.
            PlayerPrefs.SetString("achievements", "0|0|0|0|0|0|0|0");
            PlayerPrefs.SetString("syncAchivements", "0|0|0|0|0|0|0|0");
            for (int i = 0; i < achievements.Length; i++)
            {
                achievements[i] = 0;
                syncAchivements[i] = false;
            }
        }
        
        // The logo is anchored near the top-right corner, at 96% across and 96% up.
        // ScreenToWorldPoint with z 0 returns a point at the camera's own depth, so the next line
        // pushes the logo 7 units forward.
        HolderLogo.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.96f,Screen.height*0.96f));
        HolderLogo.transform.Translate(0,0,7);
        GameObject.Find("All").transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width*0.7f,Screen.height*0.4f));
        GameObject.Find("All").transform.Translate(0,0,5);
        if(Back)
        {
            GetComponent<Animation>()["MovLeft"].time = GetComponent<Animation>()["MovLeft"].length;
            GetComponent<Animation>()["MovLeft"].speed = -1f;
            GetComponent<Animation>().Play("MovLeft");
        }
        else
        {
            GetComponent<Animation>().Play("MoveRight");
            // SoundsHolder is kept across scene loads only on first entry; a return through Back
            // skips this call.
            DontDestroyOnLoad(SoundsHolder);
        }
        MenuSound = GameObject.Find("MenuSound");
        // Unity appends "(Clone)" to instantiated names. Finding a clone means a persistent object
        // from an earlier visit still exists, so no duplicate is made.
        if(GameObject.Find("MogaControllerManager(Clone)")==null)
        {
            Object temp = Instantiate(Resources.Load("MogaControllerManager"));
            DontDestroyOnLoad(temp);
        }
       if(GameObject.Find("StartUpGameObject(Clone)")==null)
        {
            Object temp1 = Instantiate(Resources.Load("StartUpGameObject"));
            DontDestroyOnLoad(temp1);
        }

        // SettingsExpand starts at speed -1, so the first Settings click flips it to +1 and
        // expands the panel.
        GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].speed = -1;
        // Missing keys default music and sound to on and JoyPosition to 0, and the defaults are
        // written back.
        if (PlayerPrefs.HasKey("musicOn"))
        {
            musicOn = PlayerPrefs.GetInt("musicOn") != 0;
        }
        else
        {
            musicOn = true;
            PlayerPrefs.SetInt("musicOn", (musicOn) ? 1 : 0);
        }
        if (PlayerPrefs.HasKey("soundOn"))
        {
            soundOn = PlayerPrefs.GetInt("soundOn") != 0;
        }
        else
        {
            soundOn = true;
            PlayerPrefs.SetInt("soundOn", (soundOn) ? 1 : 0);
        }
        if (PlayerPrefs.HasKey("JoyPosition"))
        {
            JoyPosition = PlayerPrefs.GetInt("JoyPosition");
        }
        else
        {
            JoyPosition = 0;
            PlayerPrefs.SetInt("JoyPosition", JoyPosition);
        }
        
        if (musicOn)
        {
            // Setting sharedMaterial.mainTexture changes the material asset itself, so every
            // renderer that shares it shows the new texture.
            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
        }
        else
        {
            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
        }
        if (soundOn)
        {
            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
        }
        else
        {
            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
        }
        // JoyPosition 0 shows the off texture and 1 the on texture; any other value leaves the
        // texture as it is.
        if (JoyPosition == 0)
        {
            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
        }
        if (JoyPosition == 1)
        {
            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
        }

        if (musicOn)
        {
            MenuSound.GetComponent<AudioSource>().Play();
        }
    }
    public void Load()
    {
        if (!Back)
        {
            // Campaign without the Tutorial key opens StoryScene; survival, or campaign after the
            // tutorial, opens FirstScene. When Back is set, nothing loads and the flag is only
            // cleared.
            Application.LoadLevelAsync(Survival == 0 && !PlayerPrefs.HasKey("Tutorial") ? "StoryScene" : "FirstScene");
        }
        Back = false;
    }
    string RaycastFunct(Vector3 tach)
    {
        // Returns the hit transform's name, or empty when nothing is hit within 30 units or when
        // clicks are blocked.
        if (clickable)
        {
            // During a simulated press or release, the ray starts at the cursor object and points
            // along world forward instead of using the screen position.
            if (MogaCursorScript.simulateMouseButtonUp || MogaCursorScript.simulateMouseButtonDown)
            {
                RaycastHit hit1;
                if (Physics.Raycast(GameObject.Find("cursor").transform.position, Vector3.forward, out hit1, 30f))
                {
                    return hit1.transform.name;
                }
                return string.Empty;
            }
            Ray ray1 = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);
            RaycastHit hit;
            if (Physics.Raycast(ray1, out hit, 30f))
            {
                return hit.transform.name;
            }
            return string.Empty;
        }
        return string.Empty;
    }
    void SaveAchievements()
    {
        string achievementsText = string.Empty;
        // Joins entries with bars and appends index 7 without one, so 1,0,...,0 becomes
        // "1|0|0|0|0|0|0|0". This layout relies on exactly eight entries. Sync flags are not saved
        // here.
        for (int i = 0; i < achievements.Length - 1; i++)
        {
            achievementsText += achievements[i] + "|";
        }
        achievementsText += achievements[7];
        PlayerPrefs.SetString("achievements", achievementsText);
    }
    void StartMovingLeft()
    {
        GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Stop();
        GameObject.Find("triGlow_0").GetComponent<Animation>().Stop();
        // Time and speed are reset because a Back entry leaves MovLeft at speed -1.
        GetComponent<Animation>()["MovLeft"].time = 0f;
        GetComponent<Animation>()["MovLeft"].speed = 1f;
        GetComponent<Animation>().Play("MovLeft");
    }
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) || MogaCursorScript.simulateEscapeUp)
        {
            if (!backingUp)
            {
                backingUp = true;
                SaveAchievements();
                if (NotClickable)
                {
                    StartCoroutine("FlickerOut");
                }
                else
                {
                    Debug.Log("ExitCalled");
                    ZenvirixCMS.Instance.StartCMSAction("Exit");
                }
            }
        }
        if (Input.GetMouseButtonDown(0) || MogaCursorScript.simulateMouseButtonDown)
        {
            if (!NotClickable)
            {
                rez = RaycastFunct(Input.mousePosition);
                if (rez != string.Empty)
                {
                    AnimateButton(GameObject.Find(rez), 1);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp)
        {
            if (rez != string.Empty)
            {
                AnimateButton(GameObject.Find(rez), 2);
                string released = RaycastFunct(Input.mousePosition);
                if (rez == released)
                {
                    if (rez == "Quit")
                    {
                        Debug.Log("ExitCalled");
                        SaveAchievements();
                        ZenvirixCMS.Instance.StartCMSAction("Exit");
                    }
                    if (rez == "Campain")
                    {
                        Survival = 0;
                        StartMovingLeft();
                    }
                    if (rez == "Survival")
                    {
                        Survival = 1;
                        StartMovingLeft();
                    }
                    if (rez == "Settings")
                    {
                        Animation settingsAnimation = GameObject.Find("All").GetComponent<Animation>();
                        // Each click flips the direction. Speed +1 plays from time 0 and expands;
                        // speed -1 plays from the end and collapses.
                        settingsAnimation["SettingsExpand"].speed = -settingsAnimation["SettingsExpand"].speed;
                        if (settingsAnimation["SettingsExpand"].speed < 0f)
                        {
                            settingsAnimation["SettingsExpand"].time = settingsAnimation["SettingsExpand"].length;
                        }
                        else
                        {
                            settingsAnimation["SettingsExpand"].time = 0f;
                        }
                        settingsAnimation.Play();
                    }
                    if (rez == "moreApps")
                    {
                        ZenvirixCMS.Instance.StartCMSAction("Level");
                    }
                    if (rez == "PrivacyPolicy")
                    {
                        GameObject.Find("PrivacyPolicyPanel").GetComponent<PrivacyPolicyLoader>().EnablePanel();
                    }
                    if (rez == "SettingsMusic")
                    {
                        musicOn = !musicOn;
                        PlayerPrefs.SetInt("musicOn", (musicOn) ? 1 : 0);
                        if (musicOn)
                        {
                            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
                            MenuSound.GetComponent<AudioSource>().Play();
                        }
                        else
                        {
                            GameObject.Find("SettingsMusicText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
                            MenuSound.GetComponent<AudioSource>().Stop();
                        }
                    }
                    if (rez == "SettingsSound")
                    {
                        soundOn = !soundOn;
                        PlayerPrefs.SetInt("soundOn", (soundOn) ? 1 : 0);
                        if (soundOn)
                        {
                            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
                        }
                        else
                        {
                            GameObject.Find("SettingsSoundText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
                        }
                        // Turning sounds off also silences the looping logo sound.
                        if (!soundOn)
                        {
                            GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Stop();
                        }
                    }
                    if (rez == "SettingsJoyPad")
                    {
                        // Toggles between 0 and 1: (0+1)%2 = 1 and (1+1)%2 = 0.
                        JoyPosition = (JoyPosition + 1) % 2;
                        PlayerPrefs.SetInt("JoyPosition", JoyPosition);
                        if (JoyPosition == 0)
                        {
                            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOff.GetComponent<Renderer>().material.mainTexture;
                        }
                        if (JoyPosition == 1)
                        {
                            GameObject.Find("SettingsJoyPadText").GetComponent<Renderer>().sharedMaterial.mainTexture = musicTextOn.GetComponent<Renderer>().material.mainTexture;
                        }
                    }
                }
                // The click sound plays after any release that follows a recorded press, even when
                // the action was cancelled.
                if (soundOn)
                {
                    GameObject.Find("ClickSounds").GetComponent<AudioSource>().Play();
                }
            }
        }
    }
	/// <summary>
	/// Onoff 1 dims the button: it stores the shared material and swaps in a copy with alpha 0.6,
	/// so white (1,1,1,1) becomes (1,1,1,0.6). Any other value restores the stored material and
	/// destroys the copy, because materials created with new are not freed automatically. The
	/// object named achivments vlada is left untouched.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff)
	{
		if (btn.name != "achivments vlada")
		{
			if (Onoff != 1)
			{
				if (btn.GetComponent<Renderer>().sharedMaterial != save)
					Destroy(btn.GetComponent<Renderer>().sharedMaterial);
				btn.GetComponent<Renderer>().sharedMaterial = save;
			}
			else
			{
				this.save = btn.GetComponent<Renderer>().sharedMaterial;
				Material material = new Material(btn.GetComponent<Renderer>().sharedMaterial);
				material.color = new Color(this.save.color.r, this.save.color.g, this.save.color.b, 0.6f);
				btn.GetComponent<Renderer>().sharedMaterial = material;
			}
		}
	}
}
