/*
 * Prepares the screen shown after a level ends. Start places corner widgets from screen fractions,
 * fills the achievement panel from the shared BeginScript.achievements counters, resets the
 * per-run PlayerScript stats, saves, and stores fonts and text meshes in fields of this partial
 * class. If the run did not end in game over, it compares the level just played against fixed
 * levels to unlock one inventory slot with an animated notification, then advances
 * LevelManager.Level. It ends by tinting inventory items by unlocked state and showing only the
 * equipped item's marker. Order matters: unlocks are written before the tinting reads them, and
 * the level checks run before the increment.
 */
using UnityEngine;

public partial class Win : MonoBehaviour {

	/// <summary>
	/// Unity calls Start once, before this component's first frame, so every value below is read a
	/// single time when the screen opens and is not refreshed later.
	/// </summary>
	void Start () {	
		// Screen.height and Screen.width are ints, so the halving is integer division done before
		// the float conversion. A height of 1081 gives 540, not 540.5.
		float height = Screen.height / 2;
		float width = Screen.width / 2;
		// Pixels per world unit of this orthographic camera: the screen height divided by the
		// visible world height. At 1080 pixels and orthographicSize 5 this is 1080 / 10 = 108.
		// Dividing a pixel offset by this value turns it into world units.
		aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
		// Each channel is a 0–255 value divided by 255, because Color takes components in the 0–1
		// range. For example 104/255 ≈ 0.408.
		greenish = new Color(104.0f/255.0f,1.0f,0.0f);
		cyanish = new Color(0f, 1.0f, 223.0f/255.0f);
		redish =  new Color(1.0f,129.0f/255.0f,0.0f);
		
		// Maps a screen fraction to world space by shifting the origin to the screen centre and
		// dividing by pixels per unit. At 1920×1080 with 108 px/unit, x = (1776 − 960) / 108 ≈
		// 7.56 and y = (129.6 − 540) / 108 = −3.8. GameObject.Find returns null when no active
		// object has the name, and the member access after it would then throw. Every name looked
		// up in this method must therefore exist and be active in the scene.
		GameObject.Find("moreApps").transform.position = new Vector3(((Screen.width * 0.925f) - width) / aspectRatio,
		                                                             ((Screen.height * 0.12f) - height) / aspectRatio, 3.5f);
		
		// Each achievement group has three tiers that read the same counter. Each label clamps
		// that counter to its own target, so it never reads past the goal. With 250 Blast kills
		// the three labels show "200/200", "250/400" and "250/600".
		GameObject.Find("progress0").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsBlast],0,200).ToString() + "/200";
		GameObject.Find("progress1").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsBlast],0,400).ToString() + "/400";
		GameObject.Find("progress2").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsBlast],0,600).ToString() + "/600";
		
		// Combo multiplier tiers, which follow the same clamp-and-format pattern as the kill
		// tiers.
		GameObject.Find("progress3").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.MultiplierClock],0,25).ToString() + "/25";
		GameObject.Find("progress4").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.MultiplierClock],0,100).ToString() + "/100";
		GameObject.Find("progress5").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.MultiplierClock],0,500).ToString() + "/500";
		
		GameObject.Find("progress6").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.EnemyStunT],0,50).ToString() + "/50";
		GameObject.Find("progress7").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.EnemyStunT],0,100).ToString() + "/100";
		GameObject.Find("progress8").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.EnemyStunT],0,250).ToString() + "/250";
		
		// Rank-A level tiers. They work the same way, clamped at 10, 50 and 100.
		GameObject.Find("progress9").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.LevelA],0,10).ToString() + "/10";
		GameObject.Find("progress10").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.LevelA],0,50).ToString() + "/50";
		GameObject.Find("progress11").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.LevelA],0,100).ToString() + "/100";
		
		GameObject.Find("progress12").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsMayhem],0,250).ToString() + "/250";
		GameObject.Find("progress13").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsMayhem],0,500).ToString() + "/500";
		// The third Mayhem tier uses 999 as its target, and the matching unlock check further down
		// uses the same value.
		GameObject.Find("progress14").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsMayhem],0,999).ToString() + "/999";
		
		GameObject.Find("progress15").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsSalvo],0,100).ToString() + "/100";
		GameObject.Find("progress16").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsSalvo],0,250).ToString() + "/250";
		GameObject.Find("progress17").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.KillsSalvo],0,500).ToString() + "/500";
		
		GameObject.Find("progress18").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.CriticalHits],0,50).ToString() + "/50";
		GameObject.Find("progress19").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.CriticalHits],0,250).ToString() + "/250";
		GameObject.Find("progress20").GetComponent<TextMesh>().text = Mathf.Clamp(BeginScript.achievements[(int)Achievements.CriticalHits],0,500).ToString() + "/500";
		
		// Recomputed from the same screen and camera values as before, so the result matches the
		// earlier assignment.
		aspectRatio = Screen.height / (GetComponent<Camera>().orthographicSize * 2);
		
		// The unlock checks run after the progress labels are written. A completed tier swaps its
		// icon to the Maton material, puts a finished description in its text, and hides its
		// progress label. With 450 Blast kills, tiers 0 and 1 unlock while tier 2 keeps showing
		// "450/600".
		if(BeginScript.achievements[(int)Achievements.KillsBlast] >= 200) { GameObject.Find("AchIcon0").GetComponent<Renderer>().material = Maton; GameObject.Find("text0").GetComponent<TextMesh>().text = "You have killed\n200 enemies\nwith Blast"; GameObject.Find("progress0").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.KillsBlast] >= 400) { GameObject.Find("AchIcon1").GetComponent<Renderer>().material = Maton; GameObject.Find("text1").GetComponent<TextMesh>().text = "You have killed\n400 enemies\nwith Blast"; GameObject.Find("progress1").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.KillsBlast] >= 600) { GameObject.Find("AchIcon2").GetComponent<Renderer>().material = Maton; GameObject.Find("text2").GetComponent<TextMesh>().text = "You have killed\n600 enemies\nwith Blast"; GameObject.Find("progress2").GetComponent<Renderer>().enabled = false; }
		
		// Each threshold here is the same number used as that tier's clamp limit above, so a label
		// is hidden exactly when it would have shown a full count.
		if(BeginScript.achievements[(int)Achievements.MultiplierClock] >= 25) { GameObject.Find("AchIcon3").GetComponent<Renderer>().material = Maton; GameObject.Find("text3").GetComponent<TextMesh>().text = "You have increased\ncombo multiplier\nto 25"; GameObject.Find("progress3").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.MultiplierClock] >= 100) { GameObject.Find("AchIcon4").GetComponent<Renderer>().material = Maton; GameObject.Find("text4").GetComponent<TextMesh>().text = "You have increased\ncombo multiplier\nto 100"; GameObject.Find("progress4").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.MultiplierClock] >= 500) { GameObject.Find("AchIcon5").GetComponent<Renderer>().material = Maton; GameObject.Find("text5").GetComponent<TextMesh>().text = "You have increased\ncombo multiplier\nto 500"; GameObject.Find("progress5").GetComponent<Renderer>().enabled = false; }
		
		if(BeginScript.achievements[(int)Achievements.EnemyStunT] >= 50) { GameObject.Find("AchIcon6").GetComponent<Renderer>().material = Maton; GameObject.Find("text6").GetComponent<TextMesh>().text = "You have stunned\n50 enemies\nwith your turret"; GameObject.Find("progress6").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.EnemyStunT] >= 100) { GameObject.Find("AchIcon7").GetComponent<Renderer>().material = Maton; GameObject.Find("text7").GetComponent<TextMesh>().text = "You have stunned\n100 enemies\nwith your turret"; GameObject.Find("progress7").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.EnemyStunT] >= 250) { GameObject.Find("AchIcon8").GetComponent<Renderer>().material = Maton; GameObject.Find("text8").GetComponent<TextMesh>().text = "You have stunned\n250 enemies\nwith your turret"; GameObject.Find("progress8").GetComponent<Renderer>().enabled = false; }
		
		if(BeginScript.achievements[(int)Achievements.LevelA] >= 10) { GameObject.Find("AchIcon9").GetComponent<Renderer>().material = Maton; GameObject.Find("text9").GetComponent<TextMesh>().text = "You have finished\n10 levels\nwith rank A"; GameObject.Find("progress9").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.LevelA] >= 50) { GameObject.Find("AchIcon10").GetComponent<Renderer>().material = Maton; GameObject.Find("text10").GetComponent<TextMesh>().text = "You have finished\n50 levels\nwith rank A"; GameObject.Find("progress10").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.LevelA] >= 100) { GameObject.Find("AchIcon11").GetComponent<Renderer>().material = Maton; GameObject.Find("text11").GetComponent<TextMesh>().text = "You have finished\n100 levels\nwith rank A"; GameObject.Find("progress11").GetComponent<Renderer>().enabled = false; }
		
		if(BeginScript.achievements[(int)Achievements.KillsMayhem] >= 250) { GameObject.Find("AchIcon12").GetComponent<Renderer>().material = Maton; GameObject.Find("text12").GetComponent<TextMesh>().text = "You have killed\n250 enemies\nwith Mayhem"; GameObject.Find("progress12").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.KillsMayhem] >= 500) { GameObject.Find("AchIcon13").GetComponent<Renderer>().material = Maton; GameObject.Find("text13").GetComponent<TextMesh>().text = "You have killed\n500 enemies\nwith Mayhem"; GameObject.Find("progress13").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.KillsMayhem] >= 999) { GameObject.Find("AchIcon14").GetComponent<Renderer>().material = Maton; GameObject.Find("text14").GetComponent<TextMesh>().text = "You have killed\n999 enemies\nwith Mayhem"; GameObject.Find("progress14").GetComponent<Renderer>().enabled = false; }
		
		if(BeginScript.achievements[(int)Achievements.KillsSalvo] >= 100) { GameObject.Find("AchIcon15").GetComponent<Renderer>().material = Maton; GameObject.Find("text15").GetComponent<TextMesh>().text = "You have killed\n100 enemies\nwith Salvo"; GameObject.Find("progress15").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.KillsSalvo] >= 250) { GameObject.Find("AchIcon16").GetComponent<Renderer>().material = Maton; GameObject.Find("text16").GetComponent<TextMesh>().text = "You have killed\n250 enemies\nwith Salvo"; GameObject.Find("progress16").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.KillsSalvo] >= 500) { GameObject.Find("AchIcon17").GetComponent<Renderer>().material = Maton; GameObject.Find("text17").GetComponent<TextMesh>().text = "You have killed\n500 enemies\nwith Salvo"; GameObject.Find("progress17").GetComponent<Renderer>().enabled = false; }
		
		// Slot 21 has no progress label, so this check only changes the icon and the text. It sits
		// between the Salvo and critical-hit checks even though it uses the last slot index.
		if(BeginScript.achievements[(int)Achievements.LevelAllA] >= 11111) { GameObject.Find("AchIcon21").GetComponent<Renderer>().material = Maton; GameObject.Find("text21").GetComponent<TextMesh>().text = "You have gotten\nevery possible\nrank"; }
		
		// Critical-hit tiers use slots 18 to 20, matching the progress labels written earlier.
		if(BeginScript.achievements[(int)Achievements.CriticalHits] >= 50) { GameObject.Find("AchIcon18").GetComponent<Renderer>().material = Maton; GameObject.Find("text18").GetComponent<TextMesh>().text = "You have\nlanded 50\ncritical strikes"; GameObject.Find("progress18").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.CriticalHits] >= 250) { GameObject.Find("AchIcon19").GetComponent<Renderer>().material = Maton; GameObject.Find("text19").GetComponent<TextMesh>().text = "You have\nlanded 250\ncritical strikes"; GameObject.Find("progress19").GetComponent<Renderer>().enabled = false; }
		if(BeginScript.achievements[(int)Achievements.CriticalHits] >= 500) { GameObject.Find("AchIcon20").GetComponent<Renderer>().material = Maton; GameObject.Find("text20").GetComponent<TextMesh>().text = "You have\nlanded 500\ncritical strikes"; GameObject.Find("progress20").GetComponent<Renderer>().enabled = false; }
		
		// On screens narrower than 1.4:1 the achievements panel is scaled down by the camera
		// aspect. At 4:3 the aspect is about 1.333, so the panel is multiplied by about 0.75.
		if(Camera.main.aspect < 1.4f) { 
			GameObject.Find("achivments vlada").transform.localScale =  GameObject.Find("achivments vlada").transform.localScale / Camera.main.aspect; 
		}
		
		// Written before the increment near the end of Start, so it shows the value
		// LevelManager.Level had when this screen opened.
		GameObject.Find("LeveNumber").GetComponent<TextMesh>().text = LevelManager.Level.ToString();
		// Records Time.time, the seconds since the game started, at the moment this screen began.
		startTime = Time.time;

        // Three more widgets placed with the same screen-fraction-to-world mapping as moreApps:
        // money near the top left, the achievements button near the bottom left and the inventory
        // button near the top right.
        GameObject.Find("MoneyHolder").transform.position = new Vector3(((Screen.width * 0.01f) - width) / aspectRatio, ((Screen.height * 0.90f) - height) / aspectRatio, 3.5f);
        GameObject.Find("AchIcon").transform.position = new Vector3(((Screen.width * 0.014f) - width) / aspectRatio, ((Screen.height * 0.118f) - height) / aspectRatio, 3.5f);
        GameObject.Find("Invertory").transform.position = new Vector3(((Screen.width * 0.88f) - width) / aspectRatio, ((Screen.height * 0.85f) - height) / aspectRatio, 3.5f);
		
		// Plays the MovLeft1 clip on the Animation component of this camera's own GameObject.
		this.GetComponent<Animation>().Play("MovLeft1");
        // Clears the per-run score, combo and streak values before saving. The next level then
        // starts from zero and a multiplier of one.
        PlayerScript.gainedPoints = 0;
		PlayerScript.maxmultiplier = 1;
		PlayerScript.multiplier = 1;
		PlayerScript.maxenemysInaRow = 0;
        // The inventory panel starts in its hidden state.
        showInvertory = false;
        hideInvertory = true;

		// Save runs before the slot unlocks and the level increment below, so those changes happen
		// after this call.
		Save();


        // Resources.Load returns null if no asset exists at the path, and the "as Font" cast also
        // gives null for an asset of another type. Any of these fields can therefore be null.
        Red = Resources.Load("Fonts/Red") as Font;
        Level1 = Resources.Load("Fonts/level1") as Font;
        Level2 = Resources.Load("Fonts/level2") as Font;
        RedCost = Resources.Load("Fonts/RedCost") as Font;
        RedCost2 = Resources.Load("Fonts/RedCost2") as Font;
        Upgrade = Resources.Load("Fonts/UpgradeNeki 3") as Font;
        Green = Resources.Load("Fonts/Green") as Font;


        Green2 = Resources.Load("Fonts/Normal2") as Font;
        Normal = Resources.Load("Fonts/Normal") as Font;
        Description = Resources.Load("Fonts/Description") as Font;

        // Caches the TextMesh components in fields so later code in this class can change the
        // texts without repeating GameObject.Find.
        CategoryText = GameObject.Find("CategoryText").GetComponent<TextMesh>();
        costText = GameObject.Find("CostText").GetComponent<TextMesh>();
        MoneyText = GameObject.Find("MoneyText").GetComponent<TextMesh>();
        EnergyText = GameObject.Find("EnergyText").GetComponent<TextMesh>();
        Line1Text = GameObject.Find("Line1Text").GetComponent<TextMesh>();
        Line2Text = GameObject.Find("Line2Text").GetComponent<TextMesh>();
        Line11Text = GameObject.Find("Line11Text").GetComponent<TextMesh>();
        Line22Text = GameObject.Find("Line22Text").GetComponent<TextMesh>();
        UnlockedText = GameObject.Find("UnlockedText").GetComponent<TextMesh>();
        DescriptionText = GameObject.Find("DescriptionText").GetComponent<TextMesh>();

        loading = false;
        // "F0" formats with no decimal places, rounding the value. For example 1234.7 shows as
        // "1235".
        MoneyText.text = PlayerScript.money.ToString("F0");
        EnergyText.text = PlayerScript.energyPoints.ToString("F0");

        showInvertory = false;
        hideInvertory = true;


        // Runs before the level-based unlock branches below.
        UnlockStuff();

		
		// Slot unlocks and the tutorial prompt apply only to a completed level, never after a game
		// over.
		if(!PlayerScript.Gameover){
			
			//tesla
			if(LevelManager.Level == 10 && PlayerScript.Invertory[1].Unlocked == false){
				
				/*sekvenca za otkljucavanje otvaranja tesle*/
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
				// Each clip is put on its own layer. Animation.Play by default stops only other
				// clips on the same layer, so these clips can run at the same time instead of
				// replacing each other.
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
				// The first rotator plays at half speed, and the other two rotators below run at a
				// quarter speed.
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
				// NotificationText and NotificationTextEnters sit on layers 6 and 5, so starting
				// the second clip does not stop the first.
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
				GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
				// Moves the notification to x = 0, y = 0 at that fixed depth along the camera
				// axis.
				GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
				// The sound plays only while BeginScript.soundOn is set. The animations run either
				// way.
				if(BeginScript.soundOn){	GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play(); }
				
				
				// Set before the inventory tint loop at the end of Start, so this slot already
				// shows as unlocked on this screen. The false check in the condition stops the
				// sequence from playing again on a later visit.
				PlayerScript.Invertory[1].Unlocked = true; //pokazi u invertoryu da je otkljucano
				// Selects the icon texture for this slot from the turrets resource folder. If the
				// load fails, noti is null.
				Texture noti = Resources.Load("turrets/turretSpeedInventory0") as Texture;
				GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = noti;
				GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
				// Starts "New Animation 12" on both rotators. It is on layers 2 and 4, so it runs
				// alongside the clips already started on layers 1 and 3.
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationIcon").GetComponent<Animation>().Play();
				// Set only after a notification has been shown in this Start.
				NeedToHideNotification = true;
				
			}
			// Same sequence as the level 10 branch, for slot 4 with the turretDamageInventory0
			// texture. The levels tested in these branches (5, 10, 15, 20, 25, 30) are all
			// different, so at most one branch runs per visit.
			if(LevelManager.Level == 5 && PlayerScript.Invertory[4].Unlocked == false){ //radar
				
				/*sekvenca za otkljucavanje otvaranja radara*/
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
				GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
				GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
				if(BeginScript.soundOn){	GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play(); }//da se pali i gasi
				
				
				PlayerScript.Invertory[4].Unlocked = true; //pokazi u invertoryu da je otkljucano
				// Only the slot index and this texture differ from the other unlock branches. The
				// animation setup is identical.
				Texture noti = Resources.Load("turrets/turretDamageInventory0") as Texture;
				GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = noti;
				GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationIcon").GetComponent<Animation>().Play();
				NeedToHideNotification = true;
				
			}
			// Level 20 unlocks slot 2 with the turretSpeedInventory1 texture, using the same
			// animation and sound sequence.
			if(LevelManager.Level == 20 && PlayerScript.Invertory[2].Unlocked == false){ // attrack
				
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
				GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
				GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
				if(BeginScript.soundOn){	GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play(); }//da se pali i gasi
				
				
				PlayerScript.Invertory[2].Unlocked = true; //pokazi u invertoryu da je otkljucano
				Texture noti = Resources.Load("turrets/turretSpeedInventory1") as Texture;
				GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = noti;
				GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationIcon").GetComponent<Animation>().Play();
				NeedToHideNotification = true;
			}
			// Level 15 unlocks slot 5 with the turretDamageInventory1 texture.
			if(LevelManager.Level == 15 && PlayerScript.Invertory[5].Unlocked == false){ // scanner
				
				/*sekvenca za otkljucavanje otvaranja skenera*/
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
				GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
				GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
				if(BeginScript.soundOn){	GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play(); }//da se pali i gasi
				
				
				PlayerScript.Invertory[5].Unlocked = true; //pokazi u invertoryu da je otkljucano
				Texture noti = Resources.Load("turrets/turretDamageInventory1") as Texture;
				GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = noti;
				GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationIcon").GetComponent<Animation>().Play();
				NeedToHideNotification = true;
			}
			// Level 30 unlocks slot 3 with the turretSpeedInventory2 texture.
			if(LevelManager.Level == 30 && PlayerScript.Invertory[3].Unlocked == false){ // repulsor
				
				/*sekvenca za otkljucavanje otvaranja repulsora*/
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
				GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
				GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
				if(BeginScript.soundOn){	GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play(); }//da se pali i gasi
				
				
				PlayerScript.Invertory[3].Unlocked = true; //pokazi u invertoryu da je otkljucano
				Texture noti = Resources.Load("turrets/turretSpeedInventory2") as Texture;
				GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = noti;
				GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationIcon").GetComponent<Animation>().Play();
				NeedToHideNotification = true;
			}
			// Level 25 unlocks slot 6 with the turretDamageInventory2 texture.
			if(LevelManager.Level == 25 && PlayerScript.Invertory[6].Unlocked == false){ // pulser
				
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].layer = 1;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation 12"].layer = 2;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].layer = 3;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 12"].layer = 4;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>()["New Animation"].speed = 0.5f;
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation");
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationTextEnters"].layer = 5;
				GameObject.Find("NotificationText").GetComponent<Animation>()["NotificationText"].layer = 6;
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationText");
				GameObject.Find("NotificationText").GetComponent<Animation>().Play("NotificationTextEnters");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>()["New Animation 1"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 1");
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>()["New Animation 2"].speed = 0.25f;
				GameObject.Find("Notification").transform.Find("NotificationRotate3").GetComponent<Animation>().Play("New Animation 2");
				GameObject.Find("UnlockedBack").GetComponent<Animation>().Play("AnimBackIn");
				GameObject.Find("Notification").transform.position = Vector3.forward * -3.399379f;
				if(BeginScript.soundOn){	GameObject.Find("NotificationSound").GetComponent<AudioSource>().Play(); }//da se pali i gasi
				
				
				PlayerScript.Invertory[6].Unlocked = true; //pokazi u invertoryu da je otkljucano
				Texture noti = Resources.Load("turrets/turretDamageInventory2") as Texture;
				GameObject.Find("NotificationIcon").GetComponent<Renderer>().material.mainTexture = noti;
				GameObject.Find("NotificationIcon").GetComponent<Animation>().Play();
				GameObject.Find("Notification").transform.Find("NotificationRotate").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationRotate2").GetComponent<Animation>().Play("New Animation 12");
				GameObject.Find("Notification").transform.Find("NotificationIcon").GetComponent<Animation>().Play();
				NeedToHideNotification = true;
			}

            // Starts the UpgradeTutorail coroutine by name only while PlayerPrefs has no
            // "Tutorial2" key. Starting a coroutine by string needs that exact method name on this
            // MonoBehaviour.
            if (!PlayerPrefs.HasKey("Tutorial2")) { StartCoroutine("UpgradeTutorail"); }
			
		}
		
		// After finishing level 10, the unlock checks above see 10 and the level then becomes 11.
		// After a game over the number stays the same.
		if(!PlayerScript.Gameover) { LevelManager.Level++; } // da se restarta level samo ako je gajms over
		// Cleared here so the next visit to this screen counts as a completed level unless the
		// flag is set again.
		PlayerScript.Gameover = false;
		
		// sharedMaterial is the material asset used by every renderer that references it. Setting
		// its color changes all of those renderers, not just this one.
		GameObject.Find("Invertory").transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;
		GameObject.Find("Skills").transform.GetComponent<Renderer>().sharedMaterial.color = Color.white;

		
        // Slots 0 to 6 map to children Item1 to Item7. Unlocked slots are tinted white and locked
        // ones Grayish. Because this runs after the unlock branches, a slot unlocked in this Start
        // is already white. Each tint goes through sharedMaterial, so items that share a material
        // share a color.
        for (int i = 0; i < 7; i++)
        {
            if (PlayerScript.Invertory[i].Unlocked) { GameObject.Find("InvertoryMenu").transform.Find("Item" + (i + 1)).GetComponent<Renderer>().sharedMaterial.color = Color.white; }
            else { GameObject.Find("InvertoryMenu").transform.Find("Item" + (i + 1)).GetComponent<Renderer>().sharedMaterial.color = Grayish; }
        }
        // Hides every renderer under InvertoryMenu whose name contains "Sel". String.Contains is
        // case-sensitive, so names written as "sel" are left visible.
        foreach (Renderer _renderer in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>())
        {
            if (_renderer.name.Contains("Sel")) { _renderer.enabled = false; }
        }
        // The same pass hides every "Equip" marker, so no marker is left from an earlier visit
        // before the equipped one is shown.
        foreach (Renderer _renderer in GameObject.Find("InvertoryMenu").GetComponentsInChildren<Renderer>()) {
            if (_renderer.name.Contains("Equip")) { _renderer.enabled = false; }
        }
        // An equipped value of −1 or less means nothing is equipped and every marker stays hidden.
        // For equipped = 2 the child "Item3Equip" is shown.
        if (PlayerScript.equipped > -1)
        {
            GameObject.Find("InvertoryMenu").transform.Find("Item" + (PlayerScript.equipped + 1) + "Equip").GetComponent<Renderer>().enabled = true;
        }		
	}
}
