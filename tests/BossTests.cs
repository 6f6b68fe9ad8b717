/*
 * Drives whole battles and hand-placed bosses through the Game harness and judges boss behaviour
 * only by what shows in the scene: positions, new clones, collider and scale changes, music
 * volumes, logged text lines and life points. Level builds a game whose static level and player
 * settings go to the prepare callback handed to the host at start, and by default aims the host at
 * enemies. WaitFor and Count find objects by their exact clone names. WithoutWaves halts the
 * battle manager so a test can instantiate one boss prefab on its own. Most tests end with
 * Game.NoErrors, so any engine error logged during the run fails them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
	// A level with an upgraded planet shield (and turret, given more guns and damage), a finger on the enemies.
	static Game Level(int level, bool survival = false, int guns = 1, int damage = 18, bool aim = true)
	{
		// These statics go in the callback that the Game constructor passes to Host.Start with the
		// scene name, so they are set as part of starting the scene rather than after it runs.
		var game = new Game("FirstScene", prepare: () =>
		{
			LevelManager.Level = level;
			PlayerScript.gunNumber = guns;
			PlayerScript.playerDamage = damage;
			PlayerScript.MaxHP = 5000;
			if (survival) BeginScript.Survival = 1;
		});
		// Aiming is on unless a test passes aim false; the mothership test calls Aim again once
		// its boss is found.
		if (aim) game.Host.Aim(1000f);
		return game;
	}

	/// <summary>
	/// Gives the screen point of an object so Host.Touch can press on it.
	/// </summary>
	static Vector2 OnScreen(Transform t) { return Camera.main.WorldToScreenPoint(t.position); }

	/// <summary>
	/// Matches the full name exactly, so only instantiated copies named with "(Clone)" are counted;
	/// each call scans every scene object.
	/// </summary>
	static int Count(string name) { return Engine.SceneObjects().Count(o => o.name == name); }

	static GameObject WaitFor(Game game, string name, float timeout)
	{
		// Until throws with the name as its description if nothing by that name appears in time;
		// the object is looked up again afterwards because Until returns only success.
		game.Until(() => GameObject.Find(name) != null, timeout, name);
		return GameObject.Find(name);
	}

	// The battle's manager with its own waves stopped, for bosses put in by hand.
	static LevelManager WithoutWaves(Game game)
	{
		// A short run lets the scene start the manager before its coroutines are stopped;
		// disabling it as well ends its Update calls.
		game.Run(0.1f);
		LevelManager level = Game.Find<LevelManager>("Manager");
		level.StopAllCoroutines();
		level.enabled = false;
		return level;
	}

	[Fact]
	public void TheDirigibleTeleportsSpawnsItsHelpersFiresAndDiesPayingItsPoints()
	{
		using (var game = Level(5))
		{
			// The first wait may cover up to 150 simulated seconds of waves before the boss comes.
			GameObject boss = WaitFor(game, "DirigiblePrefab(Clone)", 150f);
			Assert.Contains("NewWaveText: Final Wave", game.Lines("text"));
			var script = boss.GetComponent<DirigibleScript>();
			// Each poll adds the boss's current position, so more than one distinct position means
			// it moved before a new copter appeared.
			var places = new HashSet<Vector3>();
			// Counts taken now are the baseline, so the later greater-than checks count only
			// helpers spawned after the boss arrived.
			int swarmers = Count("SwarmerPrefab(Clone)"), copters = Count("CopterPrefab(Clone)");
			game.Until(() => { places.Add(boss.transform.position); return Count("CopterPrefab(Clone)") > copters; }, 30f, "its helpers");
			Assert.True(places.Count > 1);
			Assert.True(Count("SwarmerPrefab(Clone)") > swarmers);
			game.Until(() => script.lifePoints < script.startLife, 60f, "a hit");
			// Its end is seen as the tag changing to "Untagged", not as the object being
			// destroyed.
			game.Until(() => boss.tag == "Untagged", 120f, "its end");

			Assert.Contains("Money(Clone): +40", game.Lines("text"));
			game.Until(() => Application.loadedLevelName == "FirstWinScene", 120f, "the level's end");
			Game.NoErrors();
		}
	}

	[Fact]
	public void TheDoplerPassesSpawningChargersHurlsInBitesRunsAwayAndDies()
	{
		using (var game = Level(10))
		{
			GameObject boss = WaitFor(game, "DoplerPrefab(Clone)", 200f);
			var script = boss.GetComponent<DoplerScript>();
			Collider collider = boss.GetComponent<Collider>();
			// A side pass shows as the collider switched off and the x scale shrunk below 1.
			game.Until(() => !collider.enabled && boss.transform.localScale.x < 1f, 10f, "a side pass");
			// Chargers already present are remembered, so only a new one within 1.5 units of the
			// boss counts as spawned by it.
			var before = new HashSet<GameObject>(Engine.SceneObjects().Where(o => o.name == "NewEnemyPrefab(Clone)"));
			game.Until(() => Engine.SceneObjects().Any(o => o.name == "NewEnemyPrefab(Clone)" && !before.Contains(o)
				&& Vector3.Distance(o.transform.position, boss.transform.position) < 1.5f), 10f, "its chargers");
			// The hurl is seen as the collider back on with the boss at y exactly 0 and x within
			// 5.01 of the centre.
			game.Until(() => collider.enabled && Mathf.Abs(boss.transform.position.x) <= 5.01f && boss.transform.position.y == 0f, 60f, "the hurl");
			ParticleEmitter cannon = boss.transform.Find("Cannon").GetComponent<ParticleEmitter>();
			game.Until(() => cannon.particleCount > 0, 20f, "a bite");
			game.Until(() => boss.transform.localScale.x > 1.1f, 60f, "running away after a quarter of its life");
			// Running away must come after at least a quarter of its life is gone: with a
			// startLife of 200, lifePoints must be 150 or less.
			Assert.True(script.lifePoints <= script.startLife * 0.75f);
			game.Until(() => boss.tag == "Untagged", 200f, "its end");
			Game.NoErrors();
		}
	}

	[Fact]
	public void TheMothershipsPartsTakeHitsOnlyWhileOpenAndItTransformsIntoTwoDirigibles()
	{
		// Three guns at 90 damage make the mothership's parts breakable within the test's time
		// limits.
		using (var game = Level(20, guns: 3, damage: 90))
		{
			GameObject boss = WaitFor(game, "MothershipPrefab(Clone)", 400f);
			game.Host.Aim(0f);
			var ship = boss.GetComponent<MothershipScript>();
			AudioSource regular = Game.Find<AudioSource>("MusicRegular"), bossMusic = Game.Find<AudioSource>("MusicBoss");
			// The switch to boss music shows as the regular track at volume 0 and the boss track
			// at 1.
			game.Until(() => regular.volume == 0f, 5f, "the boss music");
			Assert.Equal(1f, bossMusic.volume);

			foreach (string side in new[] { "leftSide1", "rightSide1" })
				game.Until(() =>
				{
					Transform part = boss.transform.Find("BAM1_group/" + side);
					// A part is touched only while the steam sound plays, and it is looked up
					// again each poll because a destroyed part no longer shows under the group,
					// which ends the wait.
					if (part != null && Game.Find<AudioSource>("BossSteamSound").isPlaying) game.Host.Touch(OnScreen(part), 0.2f);
					return part == null;
				}, 200f, side + " destroyed");

			game.Run(0.5f);
			// With both first sides gone, the ship must be destroyed, untagged or moved behind z
			// -10.
			Assert.True(boss == null || boss.tag == "Untagged" || boss.transform.position.z < -10f);
			// Exactly two dirigibles must exist after the transformation.
			Assert.Equal(2, Count("DirigiblePrefab(Clone)"));
			game.Until(() => regular.volume == 1f, 20f, "the regular music");
			Game.NoErrors();
		}
	}

	[Fact]
	public void TheHardBossesRunTheirCyclesToo()
	{
		using (var game = new Game("FirstScene", prepare: () => { LevelManager.Level = 40; PlayerScript.MaxHP = 50000; }))
		{
			LevelManager level = WithoutWaves(game);
			foreach (GameObject prefab in new[] { level.DirigibleHard, level.DoplerHard, level.MothershipHard })
			{
				// Each hard boss is placed by hand at (0, 7, 0), since the manager's waves are
				// stopped.
				var boss = Object.Instantiate(prefab, Vector3.up * 7, Quaternion.identity).GetComponent<EnemyScript>();
				Vector3 from = boss.transform.position;
				// Everything already in the scene is remembered, so any new object carrying an
				// EnemyScript other than the boss itself counts as a helper.
				var before = new HashSet<GameObject>(Engine.SceneObjects());
				bool helpers = false;
				// Forty half-second runs give each boss 20 simulated seconds to move and spawn.
				for (int i = 0; i < 40; i++)
				{
					game.Run(0.5f);
					helpers |= Engine.SceneObjects().Any(o => !before.Contains(o) && o != boss.gameObject && o.GetComponent<EnemyScript>() != null);
				}
				Assert.NotEqual(from, boss.transform.position);
				Assert.True(helpers, prefab.name + " spawned no helpers");
				// Removing the boss keeps it from acting while the next prefab is tested.
				Object.Destroy(boss.gameObject);
			}
			Game.NoErrors();
		}
	}

	[Fact]
	public void AHardDirigibleThatFiresCloseToThePlanetGoesOnTeleporting()
	{
		using (var game = new Game("FirstScene", prepare: () => { LevelManager.Level = 40; PlayerScript.MaxHP = 50000; }))
		{
			LevelManager level = WithoutWaves(game);
			GameObject boss = Object.Instantiate(level.DirigibleHard, Vector3.up * 7, Quaternion.identity);
			Vector3 near = new Vector3(1.5f, 2.2f, 0);
			float lastMove = 0f;
			for (float t = 0f; t < 60f; t += game.Host.FrameTime)
			{
				// The boss is pinned at a point close to the planet before every frame, so any
				// change seen after the frame is a teleport the boss made itself.
				boss.transform.position = near;
				game.Host.Frame();
				if (boss.transform.position != near) lastMove = t;
			}
			// A move later than 40 of the 60 seconds shows that firing close to the planet did not
			// stop its teleports.
			Assert.True(lastMove > 40f, "last teleport at " + lastMove);
		}
	}

	[Fact]
	public void AClosedMothershipOnlyDings()
	{
		using (var game = new Game("FirstScene", prepare: () => LevelManager.Level = 20))
		{
			game.Run(0.1f);
			// A plain Mothership is placed straight after the scene starts, without stopping the
			// waves.
			var ship = Object.Instantiate(Game.Find<LevelManager>("Manager").Mothership, Vector3.up * 7, Quaternion.identity).GetComponent<MothershipScript>();
			game.Run(0.1f);
			float life = ship.lifePoints;
			game.Host.Touch(Camera.main.WorldToScreenPoint(ship.transform.Find("BAM1_group/leftSide1").position), 1f);
			game.Run(1f);

			// A one-second touch on a closed side must leave lifePoints unchanged and play the
			// ding.
			Assert.Equal(life, ship.lifePoints);
			Assert.True(Game.Find<AudioSource>("DingSound").isPlaying);
		}
	}

	[Fact]
	public void CoptersFireBurstsOnceSeenThatHitThePlanet()
	{
		using (var game = new Game("FirstScene"))
		{
			game.Run(0.1f);
			LevelManager level = Game.Find<LevelManager>("Manager");
			var copter = Object.Instantiate(level.Copters, new Vector3(15, 5, 0), Quaternion.identity).GetComponent<EnemyScript>();
			// A hand-made copter has no path until DefPath is set.
			copter.DefPath = level.path1;
			var player = Game.Find<PlayerScript>("pivot");
			ParticleEmitter cannon = copter.transform.Find("Cannon").GetComponent<ParticleEmitter>();
			game.Run(1f);
			// Colission is still false after one second off to the side and must be true by the
			// time the cannon has particles.
			Assert.False(copter.Colission);
			game.Until(() => cannon.particleCount > 0, 20f, "a burst");
			Assert.True(copter.Colission);
			game.Until(() => cannon.particleCount == 0, 3f, "the burst landing");

			// The planet starts at 100 and a burst is expected to land three times at weapon
			// damage plus 2: with a weapon damage of 4, the expected life is 100 - 3 * 6 = 82.
			Assert.Equal(100f - 3 * (copter.getWeaponDmg() + 2), player.GetLife());
			Assert.True(Game.Find<AudioSource>("enemiesHitPlanetSound").isPlaying);
		}
	}

	[Fact]
	public void ABombersDrillerTakesFullDamageItsShieldAThirdAndOnThePlanetItDrills()
	{
		using (var game = new Game("FirstScene"))
		{
			game.Run(0.1f);
			var bomber = Object.Instantiate(Game.Find<LevelManager>("Manager").ProBombers).GetComponent<EnemyScript>();
			game.Run(0.1f);
			var player = Game.Find<PlayerScript>("pivot");
			game.Until(() => bomber.Colission, 30f, "the bomber coming into view");
			float life = bomber.lifePoints;
			game.Host.Touch(OnScreen(bomber.transform), 1f);
			game.Until(() => bomber.lifePoints < life, 5f, "a hit on the driller in front");
			// A hit on the driller at the front costs the full 18 damage.
			Assert.Equal(life - 18f, bomber.lifePoints);

			game.Until(() => bomber.distance < 2.2f, 60f, "the bomber turned round near the planet");
			life = bomber.lifePoints;
			game.Host.Touch(OnScreen(bomber.transform), 1f);
			game.Until(() => bomber.lifePoints < life, 5f, "a hit on the shield");
			// Once the bomber has turned near the planet, a hit lands on the shield and costs 6, a
			// third of 18.
			Assert.Equal(life - 6f, bomber.lifePoints);

			game.Until(() => player.GetLife() < 100f, 60f, "drilling");
			float planet = player.GetLife();
			game.Run(2f);
			// While drilling, two seconds must cost the planet exactly 2 life.
			Assert.Equal(planet - 2f, player.GetLife());
			game.Host.Aim(60f);
			// Comparing with null also succeeds once the engine has destroyed the object.
			game.Until(() => bomber == null, 60f, "its end");
			Game.NoErrors();
		}
	}

	[Fact]
	public void ABomberLeftAloneBlowsUpAtTheEndOfItsRun()
	{
		using (var game = new Game("FirstScene"))
		{
			game.Run(0.1f);
			var bomber = Object.Instantiate(Game.Find<LevelManager>("Manager").ProBombers).GetComponent<EnemyScript>();
			var player = Game.Find<PlayerScript>("pivot");
			// After 39 seconds unhit the bomber must still exist.
			game.Run(39f);
			Assert.NotNull(GameObject.Find("ProBomberPrefab(Clone)"));
			float life = player.GetLife();
			game.Run(1.5f);

			Assert.False(bomber.destruction);
			// Its run ending costs the planet between 10 and 13 life while destruction stays
			// false, and the object is gone 2.5 seconds later.
			Assert.InRange(player.GetLife(), life - 13f, life - 10f);
			game.Run(2.5f);
			Assert.True(bomber == null);
			Game.NoErrors();
		}
	}

	[Fact]
	public void SurvivalBringsTheDirigibleOnTheFifthWave()
	{
		using (var game = Level(1, survival: true))
		{
			WaitFor(game, "DirigiblePrefab(Clone)", 300f);
			// In survival the wave 5 banner must have been logged by the time the dirigible
			// appears.
			Assert.Contains("NewWaveText: Wave 5", game.Lines("text"));
			Game.NoErrors();
		}
	}
}
