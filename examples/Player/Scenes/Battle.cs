/*
 * Builds the battle scene as data: the camera with its game-over clips, the sound sources, the
 * backdrop, and the planet's pivot with PlayerScript and its bullet prefab. Then come the HUD, the
 * spawning points, the Bezier paths, and the LevelManager that receives the paths together with
 * every enemy and boss prefab. StoryScene builds the same battle first, then finds its pivot to
 * add the tutorial hands, a laser and a homing launcher. Paths are made of four-point segments
 * placed with Turn, which rotates a vector about the origin where the pivot sits.
 */
using UnityEngine;

static partial class Scenes
{
	// The battle: LevelManager on "Manager", PlayerScript on "pivot" (the planet and its turret), the HUD,
	// the sounds, the spawning points and paths, and the enemy prefabs LevelManager clones.
	static void FirstScene() { Battle(); }

	// The tutorial: the battle with the tutorial's pointing hands.
	static void StoryScene()
	{
		// The battle must exist first, since the lines below find its pivot by name.
		Battle();
		// The hands start at y 50, far outside the battle camera's half-height of 7.
		Kit.Obj("TutorialHand", 0, 50, -6).Clip("HandTutorail1", 1f).Clip("HandTutorail42", 1f);
		Kit.Obj("TutorialHand2", 0, 50, -6).Clip("HandTutorail3", 1f);
		// The training range's extra weapons on the turret: a laser beam (its trigger stretches the beam to what
		// it touches and hurts it) and homing particles that bend toward the first enemy.
		Transform pivot = GameObject.Find("pivot").transform;
		// The Laser's 1-unit box, centred 0.5 up the beam, covers beam-space y from 0 to 1. The
		// beam's scale of 8 and the pivot's 1.5 stretch that to 12 world units, starting 1.8 units
		// above the planet's centre.
		GameObject beam = pivot.gameObject.Child("LaserBeam", 0, 1.2f).Scaled(1, 8);
		GameObject laser = beam.Child("Laser", 0, 0.5f).Tagged("Laser");
		laser.AddComponent<BoxCollider>().isTrigger = true;
		laser.GetComponent<BoxCollider>().size = new Vector3(0.2f, 1f, 1f);
		laser.AddComponent<LaserScript>();
		GameObject homing = pivot.gameObject.Child("HomingLauncher");
		// Turning -90 degrees about x sends local +z to world +y. The rotation is set in world
		// space, while the pivot is still unrotated.
		homing.transform.rotation = Quaternion.Euler(-90, 0, 0);
		ParticleSystem missiles = homing.AddComponent<ParticleSystem>();
		// Two missiles a second, each living 4 s, gives about 8 in flight once it is running.
		missiles.emissionRate = 2f;
		missiles.startLifetime = 4f;
		missiles.Play();
		homing.AddComponent<HomingSystem>();
	}

	static LevelManager Battle()
	{
		GameObject cam = MainCamera(7f);
		// Each Clip returns the camera, so all three clips chain onto one Animation.
		cam.Clip("GameOver", 2f).Clip("GameOver 1", 0.5f).Clip("GameOver 2", 0.5f);

		GameObject sounds = Kit.Obj("Sounds");
		// Each name becomes a child with its own AudioSource under "Sounds"; the boss builder
		// later finds this object and adds its own sounds to it.
		foreach (string s in new[] { "MusicBasic", "MusicRegular", "MusicBoss", "ComboSound", "enemiesHitPlanetSound", "shootingSound",
			"shooting2Sound", "shooting3Sound", "LowHealthSound", "GameOverSound", "EndLevelSound", "ProximityAlertSound", "ExplosionSound",
			"HittingSound", "StunSound", "UnlockSound" })
			sounds.Child(s).AddComponent<AudioSource>();

		// The camera sits at z -10 looking along +z, so z 2 places these behind the play plane,
		// and the particle layers at z 5 lie further back still.
		foreach (string s in new[] { "space", "planet0", "planet1", "planetBGD", "fogBelt", "PlanetShield", "WhatToRot", "RedScreen", "Cube7",
			"LowHealthHorizontalDown", "LowHealthHorizontalTop", "LowHealthVerticalLeft", "LowHealthVerticalRight" })
			Kit.Obj(s, 0, 0, 2);
		foreach (string s in new[] { "stars", "AtmoSpace", "godRays" }) Kit.Obj(s, 0, 0, 5).AddComponent<ParticleSystem>();
		Kit.Obj("planetAsteroidParticle").Clip("AsteroidsAround", 10f).AddComponent<ParticleSystem>();
		GameObject generator = Kit.Obj("generator", 0, 0, 1);
		for (int i = 1; i <= 5; i++) Kit.Obj("energyGenerator" + i, 0, 0, 1);

		GameObject pivot = Kit.Obj("pivot").Scaled(1.5f, 1.5f);
		// Enemy cannons collide with 1 << PlayerLayer, so this layer is what enemy fire hits.
		pivot.layer = PlayerLayer;
		// The radius is 1 before the pivot's 1.5 scale.
		pivot.Sphere(1f);
		pivot.Child("turet", 0, 0.6f);
		GameObject turretModel = pivot.Child("turretModel", 0, 0.4f).Clip("TurretAnim", 0.25f);
		turretModel.AddComponent<MeshRenderer>();
		turretModel.Child("barrelLeft", -0.1f, 0.3f);
		turretModel.Child("barrelRight", 0.1f, 0.3f);
		pivot.Child("fireAnim", 0, 0.9f);
		pivot.Child("fireAnim2", 0, -0.9f);
		pivot.Child("gun2", 0, -0.5f).GetComponent<Renderer>().enabled = false;
		PlayerScript player = pivot.AddComponent<PlayerScript>();
		player.generator = generator;
		player.turret = turretModel;
		// Bullets collide only with layer 8 (1 << 8 = 256). Equal min and max energy give every
		// bullet the same 1 s life.
		player.projectileEmitter = Kit.Prefab("projectileEmitter", go =>
		{
			go.Tagged("Player").AddComponent<MeshRenderer>();
			ParticleEmitter bullets = go.AddComponent<ParticleEmitter>();
			bullets.collidesWith = 1 << EnemyLayer;
			bullets.minEnergy = bullets.maxEnergy = 1f;
		});

		// The HUD; LevelManager places most of it on the screen.
		GameObject hud = Kit.Obj("AnotherHolder");
		// HealthText and ManaText sit under Text, which LevelManager receives as level.Text.
		GameObject text = hud.Child("Text");
		text.Child("HealthText").AddComponent<TextMesh>();
		text.Child("ManaText", 0, -0.5f).AddComponent<TextMesh>();
		hud.Child("HPHolder", 0, -1).Child("HPBar");
		hud.Child("EnergyHolder", 0, -1.5f).Child("EnergyBar");
		Kit.Obj("ComboHolder").Child("ComboText").AddComponent<TextMesh>();
		Kit.Obj("Combo").Clip("Combo", 0.5f);
		Kit.Obj("WaveText233").Clip("comboText", 0.5f);
		foreach (string b in new[] { "FireImg", "CloneImg", "MegaImg" }) Kit.Obj(b).Box(1.2f, 1.2f);
		// z -8 puts the pause button just in front of the camera at -10, ahead of the other HUD
		// objects.
		Kit.Obj("ButtonPause", 11, 6, -8).Box(1, 1);
		Kit.Obj("PauseMenu", 0, 30, -4.4f);
		Kit.Obj("LowHP").Clip("LowHPBlink", 1f);
		Kit.Obj("NewWave", 0, 3, -5).Clip("NewWaveShow", 2f).Child("NewWaveText").AddComponent<TextMesh>();
		Kit.Obj("Alert", 0, 4, -5).Clip("AlertBlink", 2f);
		GameObject tutorial = Kit.Obj("Tutorail", 0, -3, -5).Clip("TutorailAnim", 0.6f).Clip("TutorialAnim2", 0.6f);
		tutorial.Child("TutorailText").AddComponent<TextMesh>();
		GameObject notification = Kit.Obj("Notification", 0, -40, -5).Clip("NotificationAway2", 1f);
		notification.Child("NotificationRotate").Clip("New Animation", 1f).Clip("New Animation 12", 1f);
		notification.Child("NotificationRotate2").Clip("New Animation 1", 1f).Clip("New Animation 12", 1f);
		notification.Child("NotificationRotate3").Clip("New Animation 2", 1f).Clip("New Animation 12", 1f);
		notification.Child("New Text").Clip("NewTextShow", 1f);
		Kit.Obj("WellDone", 0, 0, -5).Clip("WellDoneShow", 2f).Child("WellDoneText").AddComponent<TextMesh>();
		Kit.Obj("GameOver", 0, 0, -5).Clip("GAmeoverrStart", 1f).Clip("GAmeoverr", 1f);
		GameObject achievement = Kit.Obj("Achivment", 0, 40, -5);
		achievement.Child("AchivmentHolder").Clip("AchivmentPop", 2f);
		achievement.Child("AchivmentNot").AddComponent<MeshFilter>();
		achievement.Child("AchivmentTExt").AddComponent<TextMesh>();
		GameObject icons = Kit.Obj("AchIcons", 0, 60);
		// The bound is inclusive, giving 21 icons, AchIcon0 to AchIcon20.
		for (int i = 0; i <= 20; i++) icons.Child("AchIcon" + i).AddComponent<MeshFilter>();
		// .gameObject lets the chain put HUDFPS on the same object as the GUIText.
		Kit.Obj("FPS").AddComponent<GUIText>().gameObject.AddComponent<HUDFPS>();
		GameObject stick = Kit.Obj("Single Joystick");
		stick.AddComponent<GUITexture>();
		stick.AddComponent<Joystick>();
		Kit.Obj("joypad_Base").Child("joypadImage");

		// Where enemies come from and the Bezier paths they fly: each path segment is start, two controls, end.
		GameObject points = Kit.Obj("SpawningPoints");
		Vector2[] spawn = { new Vector2(15, 5), new Vector2(9, -11), new Vector2(-15, 6), new Vector2(-8, 11) };
		for (int i = 0; i < 4; i++) points.Child("SpawningPoint" + i, spawn[i].x, spawn[i].y);
		GameObject[] paths = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// Paths 0 to 3 start from the spawning points. Paths 4 and 5 flip the y of points 0
			// and 1, and paths 6 and 7 flip the x of points 2 and 3. For example, i = 4 gives (15,
			// -5) and i = 6 gives (15, 6).
			Vector2 from = i < 4 ? spawn[i] : new Vector2((i < 6 ? 1 : -1) * spawn[i - 4].x, (i < 6 ? -1 : 1) * spawn[i - 4].y);
			paths[i] = DivePath("path" + i, from);
		}

		GameObject manager = Kit.Obj("Manager");
		LevelManager level = manager.AddComponent<LevelManager>();
		level.Text = text;
		level.paths = paths;
		// Four copter loops at radii 5.5, 6, 5 and 6.5, starting a quarter turn apart.
		level.path1 = LoopPath("copterPath1", 5.5f, 0f);
		level.path2 = LoopPath("copterPath2", 6f, 90f);
		level.path3 = LoopPath("copterPath3", 5f, 180f);
		level.path4 = LoopPath("copterPath4", 6.5f, 270f);
		level.emiiter = Kit.Obj("TrailEmitter1");
		level.emiiter.AddComponent<ParticleSystem>();
		level.emiiter2 = Kit.Obj("TrailEmitter2");
		level.emiiter2.AddComponent<ParticleSystem>();
		level.gameOveerExpl = Kit.Prefab("GameOverExplosion", go => go.AddComponent<ParticleSystem>());
		level.EndExplos = Kit.Prefab("EndExplosion", go => go.AddComponent<ParticleSystem>());
		// One set of shared parts serves every enemy prefab, so all of them clone the same
		// explosion, money and text prefabs.
		EnemyParts parts = SharedEnemyParts();
		level.Swarmers = Swarmer<SwarmerScript>("SwarmerPrefab", parts);
		level.SwarmersHard = Swarmer<SwarmerScriptHard>("SwarmerPrefabHard", parts);
		level.Direktor = Charger<ChargerScript>("NewEnemyPrefab", parts);
		level.DirektorHard = Charger<ChargerScriptHard>("NewEnemyPrefabHard", parts);
		level.Copters = Copter<CopterScript>("CopterPrefab", parts);
		level.CoptersHard = Copter<CopterScriptHard>("CopterPrefabHard", parts);
		level.ProBombers = Bomber<ProBomber>("ProBomberPrefab", parts);
		level.ProBombersHard = Bomber<ProBomberHard>("ProBomberPrefabHard", parts);
		// Bosses reads the swarmer, copter and charger prefabs from level, so it has to come after
		// they are assigned.
		Bosses(level, parts);
		GameObject super = Kit.Obj("SuperWeapon");
		super.AddComponent<SuperWeapons>();
		GameObject chain = super.Child("ChainLightning");
		chain.AddComponent<TrailRenderer>();
		chain.AddComponent<ChainLightningScript>();
		return level;
	}

	static GameObject Segment(GameObject path, Vector2 a, Vector2 b, Vector2 c, Vector2 d)
	{
		// Only segments are direct children of the path, since the points are children of the
		// segment, so the first call names segment0 and the second segment1.
		GameObject s = path.Child("segment" + path.transform.childCount);
		s.Child("start", a.x, a.y);
		s.Child("control1", b.x, b.y);
		s.Child("control2", c.x, c.y);
		s.Child("end", d.x, d.y);
		return s;
	}

	static Vector2 Turn(Vector2 v, float degrees)
	{
		float r = degrees * Mathf.Deg2Rad;
		// A counterclockwise rotation by the given degrees: Turn((1, 0), 90) gives (0, 1), up to
		// rounding.
		return new Vector2(v.x * Mathf.Cos(r) - v.y * Mathf.Sin(r), v.x * Mathf.Sin(r) + v.y * Mathf.Cos(r));
	}

	// A swarmer's path: from near its spawning point it curls around the planet and dives into it.
	static GameObject DivePath(string name, Vector2 from)
	{
		GameObject path = Kit.Obj(name);
		// For a spawn at (15, 5), a is (10.5, 3.5). The later points move inward to 0.6, 0.5 and
		// 0.35 of that distance while turning 40, 80 and 110 degrees counterclockwise.
		Vector2 a = from * 0.7f, b = Turn(from * 0.6f, 40f), c = Turn(from * 0.5f, 80f), d = Turn(from * 0.35f, 110f);
		Segment(path, a, b, c, d);
		// The second segment starts at d, so the curve is continuous, and it ends at the origin,
		// the planet's centre.
		Segment(path, d, Turn(d, 40f) * 0.7f, Turn(d, 60f) * 0.3f, Vector2.zero);
		return path;
	}

	// A copter's path: a closed loop around the planet at the given radius.
	static GameObject LoopPath(string name, float radius, float startDegrees)
	{
		GameObject path = Kit.Obj(name);
		for (int i = 0; i < 4; i++)
		{
			// Each segment is a quarter arc. For radius 5 and a0 = 0 it runs from (5, 0) through
			// the controls (5.5, 2.75) and (2.75, 5.5) to (0, 5). The fourth segment ends where
			// the first began, which closes the loop.
			float a0 = startDegrees + 90f * i;
			Vector2 p0 = Turn(new Vector2(radius, 0), a0), p3 = Turn(new Vector2(radius, 0), a0 + 90f);
			Segment(path, p0, Turn(new Vector2(radius * 1.1f, radius * 0.55f), a0), Turn(new Vector2(radius * 0.55f, radius * 1.1f), a0), p3);
		}
		return path;
	}
}
