/*
 * Runs the player turret around the planet: it sets up stats, the upgrade inventory and the weapon
 * emitters, then each frame steers the turret from controller, mouse or touch input and eases mana
 * toward pending changes. Most stats live in static fields, so they carry from scene to scene
 * until Awake (in "StoryScene") or Reset overwrites them. Awake must run before Start, and Start
 * must finish before FireGun emits. Start creates the emitters, sets `turrentsInitialized`, and
 * only then does FireGun leave its waiting loop. Regen heals once a second. Hits arrive through
 * OnParticleCollision and Hit; kills arrive through AddPoints, which drives the combo multiplier.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.Remoting;


/// <summary>
/// The static fields hold the player's progression and session stats; the instance fields hold
/// per-scene objects and the animated mana and life values.
/// </summary>
public class PlayerScript : MonoBehaviour {	
	public static bool waitImMirroring = false;
	public static int rate = -5;
	public static int rate2 = -5;
	private Renderer fireanim;
	private Renderer fireanim2;
	public static int movFingerID = -112;
	public static int gunNumber=1;
	public static float scaterPercent=1f;
	public static int playerDamage=18;
	public static float fireRate=2f;
	public static int playerSpeed=100;
	public static float fireDmg=1f;
	public static float fireDur=5f;
	public static float iceDmg=60f;
	public static float iceDur=3f;
	public static float ScrambleDmg=1.5f;
	public static float ScrambleDur=10f;
	public static float MaxMana=100f;
	public static float MaxHP=100f;
	public static bool ActiveSupperPower=false;
	/// <summary>
	/// Upgrade list that every stat getter indexes with `equipped`; Reset, setInvertory and the
	/// "StoryScene" branch of Awake fill it.
	/// </summary>
	public static Upgrade[] Invertory;
	public float rotationSpd;
	public float movmentSpd;
	public GameObject projectileEmitter;
	public GameObject Explosion;
	public GameObject Enemy;
	public static int ScatterLevel=0;
	public static bool Gameover=false;
	private GameObject cameraPan;
	private float cameraSize;
	private float life;
	private float mana;
	private bool combo1;
	public static bool Boss=false;
	public static bool DontMove=false;
	private float panFar;
	public static int money=0;
	public static int energyPoints;
	public static int gainedenergyPoints=0;
	private float aspectRatio;
	private float movAngle;
	private GameObject weap; 
	private	bool finishedStart;
	private Transform myTransform;
	public Texture a11;
	public Texture a12;
	public Texture a13;
	public Texture a14;
	public Texture a15;
	public Texture a16;
	public Texture aTrans;
	public static int loadedSave =0;
	public static int enemysKilled=0;
	public static int enemysInaRow=0;
	public static int maxenemysInaRow=0;
	public static int multiplier = 1;
	public static int maxmultiplier = 1;
	public static bool splashDmg=false;
	public static float plscale;
	public static float criticalChance=0f;
	public static float stunChance=0f;
	public static bool clone=false;
	/// <summary>
	/// When true, Start creates no emitters and the turret ignores controller, mouse and smoothed
	/// touch steering.
	/// </summary>
	public bool cloneMov=false;
	public static float cloneDuration=5f;
	public static float cloneDmg=49f;
	public static int gainedPoints=0;
	public static int Number;
	public static float chargedBlast=0.4f;
	public static int equipped=0;
	/// <summary>
	/// Drain target for mana: reduceMana lowers it and Update walks `mana` down toward it. Start
	/// sets it to MaxMana+1, which keeps the drain branch idle.
	/// </summary>
	float newmana=0f;
	/// <summary>
	/// Fill target for mana: AddMana raises it and Update walks `mana` up toward it by 2 per frame.
	/// </summary>
	float newmana2=0f;
	bool isStoping;
	public bool WeaponOn=false;
	private GameObject shootingSound;
	private GameObject ComboSound;
	private GameObject enemiesHitPlanetSound;
	/// <summary>
	/// Life regained per Regen tick, as a percentage of MaxHP; Start adds 0.2 for each generator
	/// slot.
	/// </summary>
	private float regen =0;
	/// <summary>
	/// Mana regen tier chosen in Start from MaxMana; Update adds (1+2*manaregen) mana per second.
	/// </summary>
	private float manaregen=0;
	private Renderer Shield;
	public GameObject generator;
	public GameObject turret;
	private Joystick joystickNov;
	private Moga_ControllerManager mControllerManager;
	private GameObject sndGun;  
	/// <summary>
	/// Toggles between 1 and 2 (then back to 0), so successive animateFire calls alternate between
	/// the two halves of the muzzle flash.
	/// </summary>
	private int count=0;
	private int count2=0;
	/// <summary>
	/// FireGun waits on this flag so it never emits before Start has created the emitters.
	/// </summary>
	private bool turrentsInitialized;
	private void Awake()
	{

		// The controller manager is looked up only when that object exists; Update reads its
		// button and axis names only while Moga_Input reports a connection.
		if(GameObject.Find("MogaControllerManager(Clone)")!=null){
			mControllerManager=GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
		}

		// "StoryScene" overwrites every stat with fixed values and builds its own seven-entry
		// inventory. Where a field is assigned twice, the later line wins, so cloneDmg ends at 120
		// and chargedBlast at 0.
		if(Application.loadedLevelName=="StoryScene")
		{
			playerDamage=50;
			gunNumber=3;
			fireRate=5f;
			playerSpeed=10;
			iceDmg=2f;
			cloneDmg=2f;
			iceDur=4f;
			chargedBlast=0.52f;
			cloneDmg=120f;
			cloneDuration=5f;
			criticalChance=0f;
			stunChance=0f;
			MaxHP=500f;
			life=500;
			equipped=0;
			chargedBlast=0f;
			MaxMana=600f;
			money=0;
			energyPoints=0;
			scaterPercent=0.5f;
			LevelManager.Level=-10;
			Invertory=new Upgrade[7];
			Invertory[0]=new Upgrade("turretsDefault",0f,0,0f,0f,0f,0f,0,true );
			Invertory[1]=new Upgrade("turretsSpeed0",0f,0,0f, 0f, 0f,0.4f,0,false );
			Invertory[2]=new Upgrade("turretsSpeed1" ,0f, 0,0f,  0f, 2f,1.2f,0,false );
			Invertory[3]=new Upgrade("turretsSpeed2",0f,0,0f, 0f, 4f,2f,0,false );
			Invertory[4]=new Upgrade("turretsDamage0",12f,0,0f,0f,0f,0f,0,false );
			Invertory[5]=new Upgrade("turretsDamage1" ,32f,0,4f, 0f, 0f,0f,0,false );
			Invertory[6]=new Upgrade("turretsDamage2",48f,0,6f,0f,0f,0f,0,false );
		}
		else
		{
			// Starting life is MaxHP plus the equipped upgrade's Health bonus. In this branch
			// Invertory must already hold an entry at index `equipped`, because the texture checks
			// below index it unconditionally.
			if(equipped>-1)
			{
				life=MaxHP+Invertory[equipped].Health;
			}else
			{
				life=MaxHP;
			}
			DontMove=false;
			ActiveSupperPower=false;
		}
		projectileEmitter.transform.position=Vector3.zero;
		// The emitter's shared material texture is chosen by the equipped upgrade's name family.
		// The "StoryScene" check runs last, so it overrides the name-based choice.
		if(Invertory[equipped].Name.Contains("Speed"))
		{
			projectileEmitter.GetComponent<Renderer>().sharedMaterial.mainTexture  = Resources.Load("projectileParticleSpeed") as Texture;
		}
		if(Invertory[equipped].Name.Contains("Damage"))
		{
			projectileEmitter.GetComponent<Renderer>().sharedMaterial.mainTexture  = Resources.Load("projectileParticleDamage") as Texture;
		}
		if(Invertory[equipped].Name.Contains("Default"))
		{
			projectileEmitter.GetComponent<Renderer>().sharedMaterial.mainTexture  = Resources.Load("projectileParticleDefault") as Texture;
		}
		if(Application.loadedLevelName=="StoryScene")
		{
			projectileEmitter.GetComponent<Renderer>().sharedMaterial.mainTexture  = Resources.Load("projectileParticleDamage") as Texture;
		}
		myTransform=transform;
		gainedenergyPoints=0;
	}
	/// <summary>
	/// Grows the inventory by one. Each existing Upgrade is copy-constructed into a temporary
	/// array, and the copies are copy-constructed again into the new array. For example, 7 entries
	/// become 8 with `nov` at index 7. An empty inventory becomes a single-entry array.
	/// </summary>
	public static void AddToInvertory(Upgrade nov)
	{
		int oldLegth=Invertory.Length;
		if(oldLegth==0)
		{
			Invertory=new Upgrade[1];
			Invertory[0]=new Upgrade(nov);
		}else{
			Upgrade[] temp=new Upgrade[oldLegth+1];
			for(int i=0;i<oldLegth;i++)
			{
				temp[i]=new Upgrade(Invertory[i]);
			}
			temp[oldLegth]=new Upgrade(nov);
			Invertory=new Upgrade[oldLegth+1];
			for(int i=0;i<=oldLegth;i++)
			{
				Invertory[i]=new Upgrade(temp[i]);
			}
			oldLegth=Invertory.Length;
		}
	}
	/// <summary>
	/// Each stat getter below returns the base static value plus the equipped upgrade's bonus. With
	/// `equipped` at -1 only the base is used. For example, playerDamage 18 with turretsDamage1
	/// (Damage 32) gives 50.
	/// </summary>
	public static int getDmg()
	{
		if(equipped>-1)
			return playerDamage+(int)Invertory[equipped].Damage;
		else return playerDamage;
	}
	public static void incGun()
	{
		
		gunNumber++;
	}
	public static void incDmg()
	{
		playerDamage++;
	}
	public static void incBSpd()
	{
		fireRate++;
	}
	public static void incPlSpd()
	{
		playerSpeed+=10;
	}
	public static void isSplash()
	{
		splashDmg=!splashDmg;
	}
	/// <summary>
	/// Restores new-game values. Several differ from the field initialisers: iceDur becomes 0
	/// instead of 3, cloneDuration 4.5 instead of 5, and cloneDmg 99 instead of 49. It also
	/// rebuilds the default seven-upgrade inventory and sets LevelManager.Level back to 1.
	/// </summary>
	public static void Reset()
	{
		playerSpeed=100;
		fireRate=2f;
		gunNumber=1;
		playerDamage=18;
		money=0;
		ScatterLevel=0;
		MaxHP=100f;
		MaxMana=100f;
		iceDmg=60f;
		iceDur=0f;
		criticalChance=0f;
		stunChance=0f;
		cloneDuration=4.5f;
		cloneDmg=99f;
		chargedBlast=0.4f;
		scaterPercent=1f;
		energyPoints=0;
		LevelManager.Level=1;
		equipped=0;
		Invertory=new Upgrade[7];
		Invertory[0]=new Upgrade("turretsDefault",0f,0,0f,0f,0f,0f,0,true );
		Invertory[1]=new Upgrade("turretsSpeed0",0f,0,0f, 0f, 0f,0.4f,0,false );
		Invertory[2]=new Upgrade("turretsSpeed1" ,0f, 0,0f,  0f, 2f,1.2f,0,false );
		Invertory[3]=new Upgrade("turretsSpeed2",0f,0,0f, 0f, 4f,2f,0,false );
		Invertory[4]=new Upgrade("turretsDamage0",12f,0,0f,0f,0f,0f,0,false );
		Invertory[5]=new Upgrade("turretsDamage1" ,32f,0,4f, 0f, 0f,0f,0,false );
		Invertory[6]=new Upgrade("turretsDamage2",48f,0,6f,0f,0f,0f,0,false );
	}
	public float GetLife()
	{
		return life;
	}
	/// <summary>
	/// Only sets the fill target; Update then raises mana 2 per frame until it reaches the target.
	/// A sum above MaxMana targets MaxMana+2 instead. For example, mana 50 with AddMana(10) climbs
	/// 52, 54 … 60 over five frames.
	/// </summary>
	public void AddMana(int man)
	{
		if((mana+man)>MaxMana)
		{
			newmana2=MaxMana+2f;
		}else{
			newmana2=mana+man;
		}
	}
	public void SetLife(int val)
	{
		life=val;
	}
	public int GetPoints()
	{
		return money;
	}
	public static float GetStun()
	{
		if(equipped>-1)
			return stunChance+Invertory[equipped].Stun;
		else return stunChance;
	}
	public static float GetCritical()
	{
		if(equipped>-1)
			return criticalChance+Invertory[equipped].Critical;
		else return criticalChance;
	}
	public static float GetFireRate()
	{
		if(equipped>-1)
			return fireRate+Invertory[equipped].FireRate;
		else return fireRate;
	}
	public static float GetScater()
	{
		if(equipped>-1)
			return scaterPercent+Invertory[equipped].Scater;
		else return scaterPercent;
	}
	public void SetPoints(int val)
	{
		money=val;
	}
	/// <summary>
	/// Only lowers the drain target; Update lowers mana gradually. Calls accumulate, so two calls
	/// of 10 move the target down by 20.
	/// </summary>
	public void reduceMana(float val)
	{
		newmana=newmana-val;
	}
	public int getBonus()
	{
		return multiplier;
	}
	/// <summary>
	/// Returns the lower of current mana and the drain target, so a pending drain shows at its end
	/// value before mana itself has dropped.
	/// </summary>
	public float GetMana2()
	{
		if(newmana>mana)
			return mana;
		else return newmana;
	}
	public float GetMana()
	{
		return mana;
	}
	void Start () {

		DontMove=false;
		ActiveSupperPower=false;
		clone=false;
		multiplier=1;
		enemysInaRow=0;
		enemysKilled=0;
		// Caps the frame rate at 35; Update's per-frame mana steps of 2 are tied to this rate.
		Application.targetFrameRate=35;
		manaregen=0;
		ComboSound=GameObject.Find("ComboSound");
		enemiesHitPlanetSound=GameObject.Find("enemiesHitPlanetSound");
		if(BeginScript.musicOn)
		{
			GameObject.Find("MusicBasic").GetComponent<AudioSource>().Play();
			GameObject.Find("MusicBoss").GetComponent<AudioSource>().Play();
			GameObject.Find("MusicRegular").GetComponent<AudioSource>().Play();
		}
		int energylevel=(int)Mathf.Clamp(MaxMana/200f,0,5);
		GameObject.Find("MenuSound").GetComponent<AudioSource>().Stop();
		// MaxMana picks the mana regen tier and how many energyGenerator objects are shown and
		// where they are angled: 920 or more gives 1.0 and five, 720 gives 0.8 and four, 520 gives
		// 0.6 and three, 320 gives 0.4 and two, and 120 gives 0.2 and one. Below 120, manaregen
		// stays at 0 and the generators are left untouched.
		if(MaxMana>=120f){ 
			if(MaxMana>=920f){
				manaregen=1f;
					if(Application.loadedLevelName!="StoryScene"){
					GameObject.Find("energyGenerator1").transform.eulerAngles=new Vector3(0,180,180);
					GameObject.Find("energyGenerator1").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator2").transform.eulerAngles=new Vector3 (0,180,252);
					GameObject.Find("energyGenerator2").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator3").transform.eulerAngles=new Vector3 (0,180,324);
					GameObject.Find("energyGenerator3").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator4").transform.eulerAngles=new Vector3 (0,180,108);
					GameObject.Find("energyGenerator4").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator5").transform.eulerAngles=new Vector3(0,180,36);
					GameObject.Find("energyGenerator5").GetComponent<Renderer>().enabled=true;
				}
			}else if(MaxMana>=720f){ 
				manaregen=0.8f; 
				if(Application.loadedLevelName!="StoryScene"){
					GameObject.Find("energyGenerator1").transform.eulerAngles=new Vector3(0,180,135);
					GameObject.Find("energyGenerator1").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator2").transform.eulerAngles=new Vector3 (0,180,45);
					GameObject.Find("energyGenerator2").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator3").transform.eulerAngles=new Vector3 (0,180,-45);
					GameObject.Find("energyGenerator3").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator4").transform.eulerAngles=new Vector3 (0,180,-135);
					GameObject.Find("energyGenerator4").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator5").GetComponent<Renderer>().enabled=false;
					
				}
			}
			else if(MaxMana>=520f)
			{
				manaregen=0.6f; 
				if(Application.loadedLevelName!="StoryScene"){
					GameObject.Find("energyGenerator1").transform.eulerAngles=new Vector3(0,180,180);
					GameObject.Find("energyGenerator1").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator2").transform.eulerAngles=new Vector3 (0,180,45);
					GameObject.Find("energyGenerator2").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator3").transform.eulerAngles=new Vector3 (0,180,-45);
					GameObject.Find("energyGenerator3").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator4").GetComponent<Renderer>().enabled=false;
					GameObject.Find("energyGenerator5").GetComponent<Renderer>().enabled=false;
					}
			}else if(MaxMana>=320f)
			{ 
				manaregen=0.4f;
				if(Application.loadedLevelName!="StoryScene"){
					GameObject.Find("energyGenerator1").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator2").transform.eulerAngles=new Vector3(0,180,180);
					GameObject.Find("energyGenerator2").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator3").GetComponent<Renderer>().enabled=false;
					GameObject.Find("energyGenerator4").GetComponent<Renderer>().enabled=false;
					GameObject.Find("energyGenerator5").GetComponent<Renderer>().enabled=false;
				}
			}else{ 
				manaregen=0.2f; 
				if(Application.loadedLevelName!="StoryScene"){
					GameObject.Find("energyGenerator1").GetComponent<Renderer>().enabled=true;
					GameObject.Find("energyGenerator2").GetComponent<Renderer>().enabled=false;
					GameObject.Find("energyGenerator3").GetComponent<Renderer>().enabled=false;
					GameObject.Find("energyGenerator4").GetComponent<Renderer>().enabled=false;
					GameObject.Find("energyGenerator5").GetComponent<Renderer>().enabled=false;
				}
			}
		}
		Gameover=false;
		Vector3 upperRight=Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,14));
		// Both muzzle-flash quads start hidden by scaling their texture to zero; FireGun restores
		// scale one while firing.
		fireanim= GameObject.Find("fireAnim").transform.GetComponent<Renderer>();
		fireanim.material.mainTextureScale = Vector2.zero;
		fireanim2= GameObject.Find("fireAnim2").transform.GetComponent<Renderer>();
		fireanim2.material.mainTextureScale = Vector2.zero;
		Shield= (GameObject.Find("PlanetShield").transform.GetComponent<Renderer>());
		// Turret body and both gun children are textured from "turrets/" plus the upgrade name,
		// with "Gun" appended for the barrels. "StoryScene" always uses the turretsDamage1 art.
		if(Application.loadedLevelName=="StoryScene")
		{
			turret.GetComponent<MeshRenderer>().material.mainTexture =Resources.Load("turrets/turretsDamage1") as Texture;
			turret.transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = Resources.Load("turrets/turretsDamage1Gun") as Texture;
			turret.transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = Resources.Load("turrets/turretsDamage1Gun") as Texture;;
		}else
		if (equipped>-1)
		{
			
			turret.GetComponent<MeshRenderer>().material.mainTexture =Resources.Load("turrets/"+Invertory[equipped].Name) as Texture;
			turret.transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = Resources.Load("turrets/"+Invertory[equipped].Name+"Gun") as Texture;
			turret.transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = Resources.Load("turrets/"+Invertory[equipped].Name+"Gun") as Texture;
		}else{
			turret.GetComponent<MeshRenderer>().material.mainTexture =Resources.Load("turrets/turretsDefault") as Texture;
			turret.transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = Resources.Load("turrets/turretsDefaultGun") as Texture;
			turret.transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = Resources.Load("turrets/turretsDefaultGun") as Texture;
		}
		
		GameObject whatToRot = GameObject.Find("WhatToRot");       
		GameObject g;       
		int rotationSlave=0;
		// Each full 100 of MaxHP above 110 adds a rotating generator copy and 0.2 regen, up to
		// five. Spacing is 360 divided by the count, or 72 degrees once four or more steps are
		// reached. For example, MaxHP 310 gives (310-110)/100 = 2, so three copies 120 degrees
		// apart and regen 0.6. In "StoryScene" no copies are created, but regen still accumulates.
		if(MaxHP-110f>=0)
		{
			if((MaxHP-110f)/100f<4)
				rotationSlave=360/(int)((MaxHP-110f)/100f+1);
			else rotationSlave=720/10;
			regen=0f;
			if((int)(MaxHP-110f)>=0)
			{
				
				for (int i =0; i<= (int)((MaxHP-110f)/100f) && i<5; i++) 				
				{
					if(Application.loadedLevelName!="StoryScene")
					{
						g = Instantiate(whatToRot);         
						g.transform.position = generator.transform.position;          
						g.transform.Rotate(0, 0, rotationSlave * i);         
						g.transform.parent = generator.transform;                               
					}
					regen+=0.2f;			
				}			
			}	
		}
		// The firing sound follows the same name families as the textures. Names with neither
		// "Damage" nor "Speed" use shooting3Sound.
		if(Invertory[equipped].Name.Contains("Damage"))
		{
			shootingSound=GameObject.Find("shooting2Sound");
		}
		else if(Invertory[equipped].Name.Contains("Speed"))
		{
			shootingSound=GameObject.Find("shootingSound");
		}
		else shootingSound=GameObject.Find("shooting3Sound");
		if(Application.loadedLevelName=="StoryScene")
		{
			shootingSound=GameObject.Find("shooting2Sound");;
		}
		StartCoroutine("Regen");
		string nm="Default";
		if(Invertory[equipped].Name.Contains("Speed"))
		{
			nm="Speed";
		}
		if(Invertory[equipped].Name.Contains("Damage"))
		{
			nm="Damage";
		}
		if(Application.loadedLevelName=="StoryScene")
		{
			nm="Damage";
		}
		// Loads six muzzle-flash frames for the chosen family; animateFire plays 1–3 and 4–6 on
		// alternating shots.
		a11 = Resources.Load("muzzleFlash/turretMuzzle"+nm+"Flash01") as Texture;
		a12 = Resources.Load("muzzleFlash/turretMuzzle"+nm+"Flash02") as Texture;
		a13 = Resources.Load("muzzleFlash/turretMuzzle"+nm+"Flash03") as Texture;
		a14 = Resources.Load("muzzleFlash/turretMuzzle"+nm+"Flash04") as Texture;
		a15 = Resources.Load("muzzleFlash/turretMuzzle"+nm+"Flash05") as Texture;
		a16 = Resources.Load("muzzleFlash/turretMuzzle"+nm+"Flash06") as Texture;
		aTrans = GameObject.Find ("Cube7").GetComponent<Renderer> ().material.mainTexture;
		Input.multiTouchEnabled = true;
		plscale=transform.localScale.y+0.5f;
		cameraPan=GameObject.Find("Main Camera");
		cameraSize=cameraPan.GetComponent<Camera>().orthographicSize;
		aspectRatio=Screen.height/(cameraSize*2);
		// Life is recomputed here after the scene objects are set up. For non-story scenes this
		// repeats Awake's value.
		if(Application.loadedLevelName!="StoryScene")
		{
			if(equipped>-1)
			{
				life=MaxHP+Invertory[equipped].Health;
			}else
			{
				life=MaxHP;
			}
		}
		panFar=cameraSize*1f/16;
		// Mana starts full. The drain target sits one above mana and the fill target at zero, so
		// neither easing branch in Update moves mana until AddMana or reduceMana is called.
		mana=MaxMana;
		newmana=MaxMana+1f;
		newmana2=0f;
		// Shield alpha is reset to 0 on the shared material, which affects every renderer using
		// that material. FireShield animates it from here.
		Shield.GetComponent<Renderer>().sharedMaterial.color = new Color(Shield.GetComponent<Renderer>().sharedMaterial.color.r,Shield.GetComponent<Renderer>().sharedMaterial.color.g,Shield.GetComponent<Renderer>().sharedMaterial.color.b,0f);
		ActiveSupperPower=false;
		StartCoroutine(FireGun());
		// The on-screen joystick starts hidden. It is disabled unless JoyPosition is positive, and
		// with JoyPosition 1 it is anchored at 15% of the screen width and height.
		joystickNov=GameObject.Find ("Single Joystick").GetComponent<Joystick>();
		GameObject.Find ("Single Joystick").GetComponent<GUITexture>().enabled=false;
		GameObject.Find ("joypad_Base").transform.GetChild (0).GetComponent<Renderer> ().enabled = false;
		if(BeginScript.JoyPosition>0)
		{
		}else{
			joystickNov.Disable();
		}
		if(BeginScript.JoyPosition==1)
		{
			GameObject.Find("Single Joystick").GetComponent<Joystick>().EnableL(new Vector2(Screen.width*0.15f,Screen.height*0.15f));
			GameObject.Find ("joypad_Base").transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width*0.15f, Screen.height*0.15f, 1));
		}
		// Barrel count is gunNumber capped at 8, plus the upgrade's GunNum.
		if(equipped>-1)
		{
			Number=(((gunNumber<9)?(gunNumber):8)+Invertory[equipped].GunNum);
		}else  Number=((gunNumber<9)?(gunNumber):8);
		// The starting angle spreads the barrels 5 degrees apart, centred on zero. For example,
		// Number 4 starts at -7.5, giving -7.5, -2.5, 2.5 and 7.5; Number 3 starts at -5, giving
		// -5, 0 and 5. Each emitter is rotated by the negated angle.
		float angle=0;
		if(Number==1)angle=0;
		if(Number==2)angle=-2.5f;else
		if(Number%2==0)angle=-2.5f*(Number-1);
		else angle=-5*(Number/2);
		for(int i=0;i<Number;i++)
		{
			if(!cloneMov)
			{
				weap =Instantiate(projectileEmitter);
				weap.transform.position=myTransform.GetChild(0).position;
				weap.transform.parent=transform.GetChild(0);
				weap.transform.Rotate(new Vector3(0,0,-angle),Space.Self);
				weap.GetComponent<ParticleEmitter>().minEmission=fireRate;
				weap.GetComponent<ParticleEmitter>().maxEmission=fireRate;
				// Particle size grows with damage and is clamped to 0–1: damage 50 gives 0.3 +
				// 32/200 = 0.46. Speed is 15 + 2·fireRate, so fireRate 5 gives 25.
				weap.GetComponent<ParticleEmitter>().minSize=Mathf.Clamp(0.3f+(playerDamage-18f)/200f,0f,1f);
				weap.GetComponent<ParticleEmitter>().maxSize=Mathf.Clamp(0.3f+(playerDamage-18f)/200f,0f,1f);
				weap.GetComponent<ParticleEmitter>().localVelocity=new Vector3(0f,15f+fireRate*2f,0f);
				// Automatic emission is off, so these emitters fire only through the Emit(1) calls
				// in FireGun.
				weap.GetComponent<ParticleEmitter>().emit=false;
			}angle+=5;
		}
		// Set last, after all emitters exist; FireGun started earlier and has been yielding until
		// this point.
		turrentsInitialized=true;

		finishedStart=true;
	}
	/// <summary>
	/// Once a second, unless paused or game over, heals MaxHP·regen/100 and clamps to MaxHP plus
	/// the equipped Health bonus. For example, MaxHP 310 with regen 0.6 heals about 1.86 per
	/// second.
	/// </summary>
	IEnumerator Regen()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			if(!LevelManager.paused&&(!Gameover))
			
			life=Mathf.Clamp(life+(MaxHP)*regen/100f,0,MaxHP+((equipped>-1)?(Invertory[equipped].Health):(0f)));
		}
	}
	/// <summary>
	/// Inverse of saveInvertory. Because every entry is written with a trailing '#', the last split
	/// token is empty and is skipped. For example, "a#b#" splits into three tokens and yields two
	/// upgrades.
	/// </summary>
	public static void setInvertory(string inv)
	{
		string []tok=inv.Split('#');
		Invertory=new Upgrade[tok.Length-1];
		for(int i=0;i<tok.Length-1;i++)
		{
			Invertory[i]=new Upgrade();
			Invertory[i].parseString(tok[i]);
		}
	}
	public static string saveInvertory()
	{
		string inv=string.Empty;
		int numberOfGuns=Invertory.Length;
		for(int i=0;i<numberOfGuns;i++)
		{
			inv+=Invertory[i].toString()+"#";
		}
		return inv;
	}
	/// <summary>
	/// Tests whether a screen point lies strictly inside a box centred on pos2, with half-widths
	/// given by `tolerance`; z is ignored. Update uses it to keep touches on the three corner
	/// buttons from steering or firing.
	/// </summary>
	bool isInside(Vector2 pos,Vector3 pos2,Vector2 tolerance)
	{
		float pos_x=pos.x;
		float pos_y=pos.y;
		if(pos2.x-tolerance.x<pos_x && pos_x< pos2.x+tolerance.x &&
		   pos2.y+tolerance.y>pos_y && pos_y>pos2.y-tolerance.y)
			return true;
		return false;
	}
	/// <summary>
	/// Copies the "turet" child and places the copy on the opposite side: it is rotated 180 degrees
	/// from the player and moved 0.89 along its own up axis from the origin. Unity names the copy
	/// "turet(Clone)", which FireGun looks up while `clone` is true.
	/// </summary>
	void SecondGun()
	{		
		fireanim2.enabled=true;
		GameObject.Find("gun2").GetComponent<Renderer>().enabled=true;
		sndGun       = Instantiate(myTransform.Find("turet").gameObject) as GameObject; 
		sndGun.transform.parent = transform;
		sndGun.transform.rotation=Quaternion.Euler (0,0,180+transform.rotation.eulerAngles.z);
		sndGun.transform.position=new Vector3(0,0,0);
		sndGun.transform.Translate(new Vector3(0,0.89f,0),Space.Self);
		clone=true;
		StartCoroutine("DestroyClone");
		
	}
	/// <summary>
	/// After cloneDuration seconds, hides the second flash and gun and destroys the copied turret.
	/// </summary>
	IEnumerator DestroyClone()
	{
		yield return new WaitForSeconds(cloneDuration);
		clone=false;
		fireanim2.enabled=false;
		GameObject.Find("gun2").GetComponent<Renderer>().enabled=false;
		Destroy(sndGun);
		clone=false;
		fireanim2.enabled=false;
	}
	/// <summary>
	/// Flashes the planet shield. Alpha rises from 0 in steps of 0.1 every 0.008 s until it reaches
	/// 1, then falls until it drops to -0.2 or below, which takes about 22 steps in total.
	/// </summary>
	IEnumerator FireShield()
	{
		if(BeginScript.soundOn)
			enemiesHitPlanetSound.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.001f);
		
		Shield.GetComponent<Renderer>().sharedMaterial.color = new Color(Shield.GetComponent<Renderer>().sharedMaterial.color.r,Shield.GetComponent<Renderer>().sharedMaterial.color.g,Shield.GetComponent<Renderer>().sharedMaterial.color.b,0f);
		while(Shield.GetComponent<Renderer>().sharedMaterial.color.a<1f)
		{

			yield return new WaitForSeconds(0.008f);
			Shield.GetComponent<Renderer>().sharedMaterial.color = new Color(Shield.GetComponent<Renderer>().sharedMaterial.color.r,Shield.GetComponent<Renderer>().sharedMaterial.color.g,Shield.GetComponent<Renderer>().sharedMaterial.color.b,Shield.GetComponent<Renderer>().sharedMaterial.color.a+0.1f);
		}

		while(Shield.GetComponent<Renderer>().sharedMaterial.color.a>-0.2f)
		{
			
			yield return new WaitForSeconds(0.008f);
			Shield.GetComponent<Renderer>().sharedMaterial.color = new Color(Shield.GetComponent<Renderer>().sharedMaterial.color.r,Shield.GetComponent<Renderer>().sharedMaterial.color.g,Shield.GetComponent<Renderer>().sharedMaterial.color.b,Shield.GetComponent<Renderer>().sharedMaterial.color.a-0.1f);
		}
		yield return new WaitForSeconds(0.2f);
		
	}
	/// <summary>
	/// Odd-numbered calls play frames 1–3 and then hide the quad by zero texture scale;
	/// even-numbered calls play frames 4–6. Each frame lasts 0.02 s.
	/// </summary>
	IEnumerator animateFire()
	{
		if(++count==1)
		{
			fireanim.material.mainTexture=aTrans;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=a11;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=a12;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=a13;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTextureScale = Vector2.zero;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=aTrans;
		}else
			if(count==2)
		{
			count=0;
			fireanim.material.mainTexture=aTrans;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=a14;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=a15;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=a16;
			yield return new WaitForSeconds(0.02f); 
			fireanim.material.mainTexture=aTrans;
		} 
		
	}
	/// <summary>
	/// Same alternating flash as animateFire, for the cloned turret's quad, with its own counter.
	/// </summary>
	IEnumerator animateFire2()
	{
		if(++count2==1)
		{
			fireanim2.material.mainTexture=aTrans;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=a11;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=a12;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=a13;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTextureScale = Vector2.zero;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=aTrans;
		}else
			if(count2==2)
		{
			count2=0;
			fireanim2.material.mainTexture=aTrans;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=a14;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=a15;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=a16;
			yield return new WaitForSeconds(0.02f); 
			fireanim2.material.mainTexture=aTrans;
		} 
	}
	/// <summary>
	/// Firing loop. While the weapon is on and no super power is active, each pass shows the
	/// flashes, plays the turret animation at fireRate/4 speed, and emits one particle from each of
	/// the first Number children of "turet" and, while `clone` is set, of "turet(Clone)".
	/// </summary>
	IEnumerator FireGun()
	{
		while(!turrentsInitialized) yield return null;
		
		while(true)
		{

			if(!ActiveSupperPower&&WeaponOn)
			{
				fireanim2.material.mainTextureScale= Vector2.one;
				fireanim.material.mainTextureScale = Vector2.one;
				turret.GetComponent<Animation>()["TurretAnim"].speed=fireRate/4;
				turret.GetComponent<Animation>().Play("TurretAnim");
				if(BeginScript.soundOn)
					shootingSound.GetComponent<AudioSource>().Play();
				
				StartCoroutine("animateFire");
				if(clone)StartCoroutine("animateFire2");
				
				
				for(int i=0;i<Number;i++)
				{
					
					myTransform.Find("turet").GetChild(i).GetComponent<ParticleEmitter>().Emit (1);
					if(clone)
					{
						
						myTransform.Find("turet(Clone)").GetChild(i).GetComponent<ParticleEmitter>().Emit (1);
					}
				}
				
				
			}
			// The shot interval is 1 divided by the total fire rate. For example, fireRate 2 with
			// the turretsSpeed1 bonus of 1.2 waits 1/3.2 ≈ 0.31 s.
			if(equipped>-1)
			yield return new WaitForSeconds(1/(fireRate+Invertory[equipped].FireRate)); 
			else
			yield return new WaitForSeconds(1/fireRate); 

		}
	}
	// Update is called once per frame
	void Update () { 
		if(finishedStart&&(!LevelManager.paused))
		{
			
			// Fill easing: mana climbs 2 per frame while below the fill target. Once it gets
			// there, the target is parked 5 below mana so this branch stays idle.
			if(mana<newmana2)mana=mana+2f;
			else newmana2=mana-5f;
			// Drain easing: while mana is 5 or more above the drain target it drops 2 per frame.
			// Otherwise the target is re-parked at mana+1. For example, mana 100 with target 70
			// steps down 98, 96 … until mana is less than 75.
			if(newmana<MaxMana)
			{
				if(mana>=(newmana+5f))mana=mana-2f;
				else newmana=mana+1f;
			}
			// Passive regen adds (1+2·manaregen) per second. Keeping newmana at mana+1 stops the
			// drain branch from treating the regen gain as a pending drain.
			if(mana<MaxMana&&(!Gameover))
			{
				if(newmana>mana)
				{
					mana+=(1f+2f*manaregen)*Time.deltaTime;
					newmana=mana+1f;
				}
				else mana+=(1f+2f*manaregen)*Time.deltaTime;
			}
			generator.transform.Rotate(0,0,45*Time.deltaTime);
			// Button A held on the controller turns the weapon on; releasing it turns the weapon
			// off.
			if(Moga_Input.isConnected)
			{
				
				if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonA))
				WeaponOn=true;
				if (Moga_Input.GetKeyUp(mControllerManager.p1ButtonA))
				WeaponOn=false;
				
				float h = Moga_Input.GetAxis(mControllerManager.p1AxisHorizontal);
				float v = -Moga_Input.GetAxis(mControllerManager.p1AxisVertical);
				
				
				
				// Circle joystick Controls ------------------------------------------
				if (h != 0 || v!=0)
				{
					// Converts stick direction to turret rotation. The Atan2 result is brought
					// into 0–360 and shifted by -90, so straight up maps to 0. For example, a
					// stick pushed right gives 0 → 270. The turn is limited to 1500 degrees per
					// second and is skipped while DontMove is set.
					float angle=Mathf.Atan2(v, h) * Mathf.Rad2Deg;
					if(angle<0)angle=360+angle;
					
					if(angle>=90f)angle=angle-90;
					else angle=270f+angle;
					
					if(!cloneMov)
					{
						float rotation=Mathf.MoveTowardsAngle(myTransform.eulerAngles.z,angle, 1500f*Time.deltaTime);
						
						if(!DontMove)myTransform.eulerAngles=new Vector3(0f,0f,rotation);
					}
				}
			}
			// Holding "t" fires and aims the turret toward the mouse position in world space,
			// using the same angle conversion.
			if(Input.GetKey("t"))
			{
				WeaponOn=true;
				
				float angle=0f;
				
				Vector3 tempPos= Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,2f));
				angle=Mathf.Atan2(tempPos.y, tempPos.x) *Mathf.Rad2Deg;
				if(angle<0)angle=360+angle;
				
				if(angle>=90f)angle=angle-90;
				else angle=270f+angle;
				
				if(!cloneMov)
				{
					float rotation=Mathf.MoveTowardsAngle(myTransform.eulerAngles.z,angle, 1500f*Time.deltaTime);
					
					if(!DontMove)myTransform.eulerAngles=new Vector3(0f,0f,rotation);
				}
			}
			if (Input.GetKeyUp("t"))
				WeaponOn=false;
			if (Input.touchCount > 0)
			{
				foreach (Touch touch in Input.touches)
				{
					if (touch.phase == TouchPhase.Began) 
					{ 
						// With JoyPosition 1, a new touch outside the three button zones shows the
						// joystick at the touch point and starts firing.
						if(BeginScript.JoyPosition==1)
						{
							if(!isInside(touch.position,new Vector3(Screen.width*0.07f,Screen.height*0.25f,1),new Vector2(50,50))
					   		   && !isInside(touch.position,new Vector3(Screen.width*0.16f, Screen.height*0.1f,1),new Vector2(50,50))
							    && !isInside(touch.position,new Vector3(Screen.width*0.93f, Screen.height*0.1f,1),new Vector2(50,50))) 
							{
								GameObject.Find ("Single Joystick").GetComponent<GUITexture>().enabled=true;
								GameObject.Find ("joypad_Base").transform.GetChild (0).GetComponent<Renderer> ().enabled = true;
								WeaponOn=true;
								GameObject.Find ("joypad_Base").transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (touch.position.x, touch.position.y, 10));
								GameObject.Find("Single Joystick").GetComponent<Joystick>().EnableL(touch.position);
							}
						}
						
					} else if (touch.phase == TouchPhase.Ended)
					{ 
						// Lifting a finger hides the joystick graphics; firing stops on the next
						// frame with no touches.
						if(BeginScript.JoyPosition==1){
						GameObject.Find("Single Joystick").GetComponent<GUITexture>().enabled=false;
						GameObject.Find ("joypad_Base").transform.GetChild (0).GetComponent<Renderer> ().enabled = false;
						}
					}else 
						
					
					if(!isInside(touch.position,new Vector3(Screen.width*0.07f,Screen.height*0.25f,1),new Vector2(50,50))
					   && 	!isInside(touch.position,new Vector3(Screen.width*0.16f, Screen.height*0.1f,1),new Vector2(50,50))
						&& !isInside(touch.position,new Vector3(Screen.width*0.93f, Screen.height*0.1f,1),new Vector2(50,50))
					   )
					{
						if(BeginScript.JoyPosition==0)
						WeaponOn=true;
						isStoping=false;
						Vector3 tempPos= Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,2f));
						float angle=0f;
						bool stick=false;
						if(BeginScript.JoyPosition>0)
						{
							angle=Mathf.Atan2(joystickNov.position.y, joystickNov.position.x) * Mathf.Rad2Deg;
						}else
						{
							if(!isInside(touch.position,new Vector3(Screen.width*0.07f,Screen.height*0.25f,1),new Vector2(50,50)))
								stick=true;
							angle = Mathf.Atan2(tempPos.y+cameraPan.transform.position.y, tempPos.x) *Mathf.Rad2Deg;
						}
						if(stick)
						{
							
							if(angle<0)angle=360+angle;
							
							if(angle>=90f)angle=angle-90;
							else angle=270f+angle;
							if(!cloneMov)
							{
								float rotation=Mathf.MoveTowardsAngle(myTransform.eulerAngles.z,angle, 1500f*Time.deltaTime);
								
								if(!DontMove)myTransform.eulerAngles=new Vector3(0f,0f,rotation);
							}
						}else{
							myTransform.eulerAngles=new Vector3(0f,0f,angle-90);
						}
					}
				}
			}else{
				// With no touches, the weapon stops unless a controller is connected or "t" is
				// held, since those inputs manage WeaponOn themselves.
				if(!Moga_Input.isConnected && !Input.GetKey("t"))
				{
					
					WeaponOn=false;
				}
				
			}
			
		}
	}

	/// <summary>
	/// Counts a kill. From the second kill in a row, the multiplier rises by one per kill, so after
	/// a reset kills give ×1, ×2, ×3 and so on. Points are added unless Survival is 1.
	/// </summary>
	public void AddPoints(int x)
	{

		if(BeginScript.Survival!=1)
			gainedPoints+=x;
		enemysInaRow=enemysInaRow+1;
		enemysKilled=enemysKilled+1;
		if(enemysInaRow>1){
			
			multiplier=multiplier+1;
			// Tracks the best multiplier in achievements[1] outside "StoryScene" and Survival -1.
			// The record only grows by one at a time, so each popup at 25, 100 and 500 fires
			// exactly once as the record passes it.
			if(Application.loadedLevelName!="StoryScene" && BeginScript.Survival!=-1 &&BeginScript.achievements[1]<multiplier)
			{
				BeginScript.achievements[1]=multiplier;
				if(BeginScript.achievements[1]==25)
				{
					GameObject.Find ("Achivment").transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width*0.1f,Screen.height*0.6f, 1));
					GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh=GameObject.Find("AchIcon3").GetComponent<MeshFilter>().mesh;
					GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
					GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text= "Combolicious!";
					if(BeginScript.soundOn)
						GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
				}
				if(BeginScript.achievements[1]==100)
				{
					GameObject.Find ("Achivment").transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width*0.1f,Screen.height*0.6f, 1));
					GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh=GameObject.Find("AchIcon4").GetComponent<MeshFilter>().mesh;
					GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
					GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text= "Chain\nReaction!!";
					if(BeginScript.soundOn)
						GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
				}
				if(BeginScript.achievements[1]==500)
				{
					GameObject.Find ("Achivment").transform.position=Camera.main.ScreenToWorldPoint (new Vector3 (Screen.width*0.1f,Screen.height*0.6f, 1));
					GameObject.Find("AchivmentNot").GetComponent<MeshFilter>().mesh=GameObject.Find("AchIcon5").GetComponent<MeshFilter>().mesh;
					GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
					GameObject.Find("AchivmentHolder").GetComponent<Animation>().Play();
					GameObject.Find("AchivmentTExt").GetComponent<TextMesh>().text= "Combo\nBreaker!!";
					if(BeginScript.soundOn)
						GameObject.Find("UnlockSound").GetComponent<AudioSource>().Play();
				}
			}
			// Restarts the combo animation so repeated kills replay it, with the label set to the
			// current multiplier.
			GameObject.Find("Combo").GetComponent<Animation>().Stop();
			GameObject.Find("ComboHolder").transform.GetComponentInChildren<TextMesh>().text="X"+multiplier;
			GameObject.Find("Combo").GetComponent<Animation>().Play("Combo");
			GameObject.Find("WaveText233").GetComponent<Animation>().Stop("comboText");
			GameObject.Find("WaveText233").GetComponent<Animation>().Play("comboText");
		}

		if(multiplier>maxmultiplier){
			maxmultiplier=multiplier;
		}
		if(enemysInaRow>maxenemysInaRow){
			maxenemysInaRow=enemysInaRow;
		}
	}

	/// <summary>
	/// Enemy-tagged particles flash the shield and subtract the firing enemy's weapon damage if it
	/// has an EnemyScript. The finally block always runs, so each such hit also costs 2 more life
	/// and resets the combo. For example, weapon damage 10 takes life from 100 to 88.
	/// </summary>
	void OnParticleCollision (GameObject som){
		if(som.tag=="Enemy")
		{
			StartCoroutine("FireShield");
			try{
				if(som!=null && som.transform.parent!=null && som.transform.parent.GetComponent<EnemyScript>()!=null)
					life=Mathf.Clamp(life-som.transform.parent.GetComponent<EnemyScript>().getWeaponDmg(),0,MaxHP+((equipped>-1)?(Invertory[equipped].Health):(0f)));
				enemysInaRow = 0;
				multiplier=1;
				enemysInaRow=0;
				GameObject.Find("WaveText233").GetComponent<Animation>().Stop("comboText");
				GameObject.Find("Combo").GetComponent<Animation>().Stop("Combo");
				GameObject.Find("WaveText233").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Combo").GetComponent<Renderer>().enabled=false;
				
			}finally{
				multiplier=1;
				enemysInaRow=0;
				GameObject.Find("WaveText233").GetComponent<Animation>().Stop("comboText");
				GameObject.Find("Combo").GetComponent<Animation>().Stop("Combo");
				GameObject.Find("WaveText233").GetComponent<Renderer>().enabled=false;
				GameObject.Find("Combo").GetComponent<Renderer>().enabled=false;
				multiplier = 1;
				life=Mathf.Clamp(life-2f,0,MaxHP+((equipped>-1)?(Invertory[equipped].Health):(0f)));
				if(BeginScript.soundOn)
					enemiesHitPlanetSound.GetComponent<AudioSource>().Play();
			}
		}
		else{
			// Other particle tags read EnemyScript from the particle's parent directly, then apply
			// the damage and reset the combo.
			life=Mathf.Clamp(life-som.transform.parent.GetComponent<EnemyScript>().getWeaponDmg(),0,MaxHP+((equipped>-1)?(Invertory[equipped].Health):(0f)));
			if(BeginScript.soundOn)
				enemiesHitPlanetSound.GetComponent<AudioSource>().Play();
			enemysInaRow = 0;
			multiplier = 1;
			GameObject.Find("WaveText233").GetComponent<Animation>().Stop("comboText");
			GameObject.Find("Combo").GetComponent<Animation>().Stop("Combo");
			GameObject.Find("WaveText233").GetComponent<Renderer>().enabled=false;
			GameObject.Find("Combo").GetComponent<Renderer>().enabled=false;
			multiplier = 1;
		}
		
	}
	/// <summary>
	/// Outside "StoryScene", damage is clamped to the life range. In "StoryScene" a hit that would
	/// bring life to zero or below is ignored: with life 5, Hit(10) leaves it at 5. Either way the
	/// combo resets and its display is hidden.
	/// </summary>
	public void Hit(int x)
	{
		StartCoroutine("FireShield");
		if(Application.loadedLevelName!="StoryScene")
			life=Mathf.Clamp(life-x,0,MaxHP+((equipped>-1)?(Invertory[equipped].Health):(0f)));
		else{
			if(life-x>0f)life=life-x;
		}
		multiplier=1;
		enemysInaRow=0;
		GameObject.Find("WaveText233").GetComponent<Animation>().Stop("comboText");
		GameObject.Find("Combo").GetComponent<Animation>().Stop("Combo");
		GameObject.Find("WaveText233").GetComponent<Renderer>().enabled=false;
		GameObject.Find("Combo").GetComponent<Renderer>().enabled=false;
		
	}
}
