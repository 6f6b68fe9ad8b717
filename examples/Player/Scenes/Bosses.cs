using UnityEngine;

static partial class Scenes
{
	// What the bosses share: their helpers (the battle's swarmer, copter and charger prefabs), the paths the
	// helpers fly (path1..8 dive at the planet, pathC1..4 loop around it) and the scene objects they find.
	class BossParts
	{
		public EnemyParts enemy;
		public GameObject swarmer, copter, charger, chargerHard;
		public GameObject[] paths, copterPaths;
		public GameObject motherPath;
	}

	static BossParts SharedBossParts(EnemyParts enemy, LevelManager level)
	{
		var parts = new BossParts { enemy = enemy, swarmer = level.Swarmers, copter = level.Copters, charger = level.Direktor, chargerHard = level.DirektorHard };
		parts.paths = new GameObject[8];
		for (int i = 0; i < 8; i++) parts.paths[i] = DivePath("bossPath" + (i + 1), Turn(new Vector2(9, 0), 45f * i + 20f));
		parts.copterPaths = new GameObject[4];
		for (int i = 0; i < 4; i++) parts.copterPaths[i] = LoopPath("bossCopterPath" + (i + 1), 4.5f + 0.5f * i, 90f * i + 45f);
		// The mothership's own path (part of its prefab): a slow loop across the top of the view.
		parts.motherPath = Kit.Prefab("MotherPath", path =>
		{
			Segment(path, new Vector2(-4, 5.5f), new Vector2(-2, 6.5f), new Vector2(2, 6.5f), new Vector2(4, 5.5f));
			Segment(path, new Vector2(4, 5.5f), new Vector2(2, 4.5f), new Vector2(-2, 4.5f), new Vector2(-4, 5.5f));
		});
		foreach (string s in new[] { "Particle", "Position", "Disapear" }) Kit.Obj(s, 0, 0, -1).AddComponent<ParticleSystem>();
		GameObject sounds = GameObject.Find("Sounds");
		foreach (string s in new[] { "PhazerTeleportSound", "BossSteamSound", "DingSound" }) sounds.Child(s).AddComponent<AudioSource>();
		Kit.Obj("TransformBamToDoppler", 0, 0, -5).Clip("BamToDoppler", 1.5f);
		// The mothership's charger paths: the first point is moved to the spawning side, the path turned to face it.
		foreach (string s in new[] { "PathMotherL", "PathMotherR" })
		{
			GameObject path = Kit.Obj(s);
			Segment(path, new Vector2(0, 8), new Vector2(3, 6), new Vector2(-3, 3), Vector2.zero);
		}
		return parts;
	}

	static void Helpers(dynamic boss, BossParts parts, bool hard)
	{
		boss.path1 = parts.paths[0]; boss.path2 = parts.paths[1]; boss.path3 = parts.paths[2]; boss.path4 = parts.paths[3];
		boss.path5 = parts.paths[4]; boss.path6 = parts.paths[5]; boss.path7 = parts.paths[6]; boss.path8 = parts.paths[7];
		boss.pathC1 = parts.copterPaths[0]; boss.pathC2 = parts.copterPaths[1]; boss.pathC3 = parts.copterPaths[2]; boss.pathC4 = parts.copterPaths[3];
		boss.smallennemy = parts.swarmer;
		boss.biggerennemy = parts.copter;
		boss.Chargerennemy = hard ? parts.chargerHard : parts.charger;
	}

	// The Dirigible teleports around the planet, spawns helpers from its spawn glow and fires chargers.
	static GameObject Dirigible<T>(string name, BossParts parts, bool hard) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			go.Child("phazer");
			go.Child("spawn_glow", 0, -1).GetComponent<Renderer>().enabled = false;
			go.Child("Flash", 0, -1).GetComponent<Renderer>().enabled = false;
			EnemyCannon(go, "Cannon1", -0.8f, -0.8f);
			EnemyCannon(go, "Cannon2", 0.8f, -0.8f);
			T boss = Enemy<T>(go, parts.enemy, 1.2f);
			Helpers(boss, parts, hard);
			if (boss is DirigibleScript normal) normal.minion = parts.charger;
		});
	}

	// The Dopler makes side passes spawning chargers, then hurls in and bites with its Cannon.
	static GameObject Dopler<T>(string name, BossParts parts) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			go.Clip("DopplerSpawn", 1f).Clip("crazyAnim", 1f);
			EnemyCannon(go, "Cannon", 0, -1);
			go.Child("Flash", 0, -1).GetComponent<Renderer>().enabled = false;
			go.Child("assaultBot");
			GameObject poz = go.Child("Poz"), poz2 = go.Child("Poz2");
			T boss = Enemy<T>(go, parts.enemy, 1.2f);
			dynamic d = boss;
			d.minion = parts.charger;
			d.in1 = go.Child("in1");
			d.in2 = go.Child("in2");
			d.in3 = go.Child("in3");
			d.Poz = poz.AddComponent<ParticleSystem>();
			d.Poz2 = poz2.AddComponent<ParticleSystem>();
		});
	}

	// The Mothership: hits reach it through its parts (MothershipPartsScript on BAM1_group's BodyHead, leftSide1
	// and rightSide1); its sides open to spawn helpers from SpawnL and SpawnR. Its own collider is a trigger, as
	// bullets are taken by the parts.
	static GameObject Mothership<T>(string name, BossParts parts, GameObject dirigible, bool hard) where T : EnemyScript
	{
		return Kit.Prefab(name, go =>
		{
			GameObject bam = go.Child("BAM1_group").Clip("idle0", 1f).Clip("idle1", 1f);
			GameObject head = bam.Child("BodyHead", 0, 0).Sphere(1.2f);
			GameObject left = bam.Child("leftSide1", -2.5f, 0).Sphere(1f);
			left.Child("bodyBackLeft");
			left.Child("bodySideLeft");
			GameObject right = bam.Child("rightSide1", 2.5f, 0).Sphere(1f);
			right.Child("bodyBackRight");
			right.Child("bodySideRight");
			foreach (GameObject part in new[] { head, left, right })
			{
				part.layer = EnemyLayer;
				part.tag = "Enemy";
				part.AddComponent<MothershipPartsScript>().expPreff = parts.enemy.explosion;
			}
			go.Child("Holder").Clip("crazyAnim", 1f).Clip("DopplerSpawn", 1f).Child("assaultBot");
			go.Child("Stuned2").AddComponent<ParticleSystem>();
			go.Child("spawn_glowL", -2.5f, -1).GetComponent<Renderer>().enabled = false;
			go.Child("spawn_glowR", 2.5f, -1).GetComponent<Renderer>().enabled = false;
			go.Child("SpawnL", -2.5f, -1.5f);
			go.Child("SpawnR", 2.5f, -1.5f);
			go.Child("SteamLeft", -2.5f, 0).AddComponent<ParticleSystem>();
			go.Child("SteamRight", 2.5f, 0).AddComponent<ParticleSystem>();
			go.Child("Flash", 0, -1.5f).GetComponent<Renderer>().enabled = false;
			EnemyCannon(go, "Cannon", 0, -1.5f);
			GameObject poz = go.Child("Poz"), poz2 = go.Child("Poz2");
			T boss = Enemy<T>(go, parts.enemy, 3f, trigger: true);
			boss.DefPath = parts.motherPath;
			Helpers(boss, parts, hard);
			dynamic d = boss;
			d.in1 = go.Child("in1");
			d.in2 = go.Child("in2");
			d.Poz = poz.AddComponent<ParticleSystem>();
			d.Poz2 = poz2.AddComponent<ParticleSystem>();
			if (hard) d.DirigibleHard = dirigible; else d.Dirigible = dirigible;
		});
	}

	static void Bosses(LevelManager level, EnemyParts enemy)
	{
		BossParts parts = SharedBossParts(enemy, level);
		level.Dirigible = Dirigible<DirigibleScript>("DirigiblePrefab", parts, false);
		level.DirigibleHard = Dirigible<DirigibleScriptHard>("DirigiblePrefabHard", parts, true);
		level.Dopler = Dopler<DoplerScript>("DoplerPrefab", parts);
		level.DoplerHard = Dopler<DoplerScriptHard>("DoplerPrefabHard", parts);
		level.Mothership = Mothership<MothershipScript>("MothershipPrefab", parts, level.Dirigible, false);
		level.MothershipHard = Mothership<MothershipScriptHard>("MothershipPrefabHard", parts, level.DirigibleHard, true);
	}
}
