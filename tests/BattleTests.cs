/*
 * Battle tests that start a level, feed it input through game.Host and step frames with Run and
 * Until, then check static game state, scene objects and the lines written under channels such as
 * "text", "prefs" and "cms". Battle sets LevelManager.Level, and any other statics a test needs,
 * in the prepare callback handed to Game. Statics changed in the middle of a run, such as the
 * combo counters or the chances, take effect on the frames stepped after them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// more runs after the level is set, so a test can also change the fire rate, the guns, the
	/// inventory or the game mode.
	/// </summary>
	static Game Battle(int level, System.Action more = null)
	{
		return new Game("FirstScene", prepare: () => { LevelManager.Level = level; more?.Invoke(); });
	}

	/// <summary>
	/// Turns a world point on the z = 0 plane into screen pixels, so touches can be placed in world
	/// units.
	/// </summary>
	static Vector2 Screen(float x, float y) { return Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); }
	static Transform Pivot { get { return GameObject.Find("pivot").transform; } }
	/// <summary>
	/// The first gun under the pivot's "turet"; its particleCount is the number of its bullets
	/// still alive.
	/// </summary>
	static ParticleEmitter Gun { get { return Pivot.Find("turet").GetChild(0).GetComponent<ParticleEmitter>(); } }

	[Fact]
	public void ACampaignLevelFromTheMenuRunsItsWavesAndPassesToTheResults()
	{
		using (var game = new Game("BeginScene", prepare: () => PlayerPrefs.SetInt("Tutorial", 1)))
		{
			game.Run(0.1f);
			game.Tap("Campain");
			game.Until(() => Application.loadedLevelName == "FirstScene", 3f, "the battle");
			// The finger follows the nearest hittable enemy. When the target is gone, the finger
			// lifts but the hold stays until its end, so it lands again on the next enemy.
			game.Host.Aim(200f);
			game.Until(() => Application.loadedLevelName == "FirstWinScene", 200f, "the results screen");

			Game.NoErrors();
			// Substring(13) strips the 13-character prefix "NewWaveText: ", leaving the wave
			// titles in the order they were shown.
			Assert.Equal(new[] { "Level 1", "Wave 1 of 3", "Wave 2 of 3", "Final Wave" },
				game.Lines("text").Where(l => l.StartsWith("NewWaveText: ")).Select(l => l.Substring(13)));
			Assert.Contains(game.Lines("prefs"), l => l.StartsWith("achievements = "));
			Assert.True(PlayerScript.enemysKilled > 0);
			// The run is expected to kill exactly maxEnemys and to end with the planet at full
			// health.
			Assert.Equal(PlayerScript.enemysKilled, LevelManager.maxEnemys);
			Assert.Equal(100f, LevelManager.remHealth);
			Assert.Equal(100 + 20, PlayerScript.gainedenergyPoints);
		}
	}

	/// <summary>
	/// Level 1 has three waves, as the first test shows; level 5 is expected to have four and level
	/// 20 five.
	/// </summary>
	[Theory]
	[InlineData(5, "Wave 1 of 4")]
	[InlineData(20, "Wave 1 of 5")]
	public void TheNumberOfWavesGrowsWithTheLevel(int level, string firstWave)
	{
		using (var game = Battle(level))
		{
			// Waits for a "Wave" line, because the "Level N" title is shown before it.
			game.Until(() => game.Lines("text").Any(l => l.StartsWith("NewWaveText: Wave")), 10f, "the first wave");
			Assert.Contains("NewWaveText: " + firstWave, game.Lines("text"));
			Assert.Contains("NewWaveText: Level " + level, game.Lines("text"));
		}
	}

	[Fact]
	public void ATouchOrTheJoystickTurnsTheTurretAndItFiresAtItsRate()
	{
		using (var game = Battle(1, () => PlayerScript.fireRate = 5f))
		{
			game.Run(0.1f);
			game.Host.Touch(Screen(5, 0), 3f);
			game.Run(3f);
			// A touch to the right of the planet is expected to leave the pivot at 270 degrees
			// about z.
			Assert.Equal(270f, Pivot.eulerAngles.z, 1);
			Assert.InRange(Gun.particleCount, 4, 6);
		}
		using (var game = Battle(1, () => BeginScript.JoyPosition = 1))
		{
			game.Run(0.1f);
			Vector2 at = Screen(3, -3);
			// The finger slides 240 px up over 1 s, so after 0.5 s it is about 120 px above where
			// it landed. With the default radius of 60, Joystick reads 120 / 60 = 2 and clamps the
			// offset to length 1, giving position.y = 1.
			game.Host.Touch(at, at + new Vector2(0, 240), 1f);
			game.Run(0.5f);
			var joystick = Game.Find<Joystick>("Single Joystick");
			Assert.True(joystick.GetComponent<GUITexture>().enabled);
			Assert.Equal(1f, joystick.position.y, 3);
			// 0 degrees about z means the turret points straight up, the same way the stick was
			// pushed.
			Assert.Equal(0f, Pivot.eulerAngles.z, 1);
			Assert.True(Gun.particleCount > 0);
		}
	}

	[Fact]
	public void AnUpgradesExtraGunsFireAndItsExtraHealthOutlastsAHit()
	{
		using (var game = Battle(1, () => { PlayerScript.gunNumber = 2; PlayerScript.Invertory[0] = new Upgrade("turretsDefault", 0f, 50, 0f, 0f, 0f, 0f, 1, true); }))
		{
			game.Run(0.1f);
			// Fires upward, so the assertion can require every one of the three guns to have
			// bullets alive.
			game.Host.Touch(Screen(0, 5), 1f);
			game.Run(1f);
			Transform turret = Pivot.Find("turet");
			Assert.Equal(3, turret.childCount);
			for (int i = 0; i < 3; i++)
				Assert.True(turret.GetChild(i).GetComponent<ParticleEmitter>().particleCount > 0, "gun " + i);

			var player = Game.Find<PlayerScript>("pivot");
			Assert.Equal(150f, player.GetLife());
			game.Until(() => player.GetLife() < 150f, 30f, "a hit on the planet");
			Assert.InRange(player.GetLife(), 140f, 147f);
		}
	}

	/// <summary>
	/// Records, once per frame, the finger ids of all touches present.
	/// </summary>
	sealed class Fingers : MonoBehaviour
	{
		public readonly List<int[]> Seen = new List<int[]>();
		void Update() { Seen.Add(Input.touches.Select(t => t.fingerId).ToArray()); }
	}

	[Fact]
	public void ATouchKeepsItsFingerWhenAnEarlierOneEnds()
	{
		using (var game = Battle(1))
		{
			var fingers = new GameObject("Fingers").AddComponent<Fingers>();
			// The first finger is held 0.3 s and the second lands at 0.1 s, so the first lifts
			// while the second is still down. Host numbers each hold's finger from a static
			// counter, so the ids differ and the second keeps its own.
			game.Host.Touch(Screen(0, 5), 0.3f);
			game.Run(0.1f);
			game.Host.Touch(Screen(5, 0), 1f);
			game.Run(0.5f);
			int[] both = fingers.Seen.First(f => f.Length == 2);
			Assert.NotEqual(both[0], both[1]);
			Assert.All(fingers.Seen.SkipWhile(f => f.Length < 2), f => Assert.Contains(both[1], f));
		}
	}

	[Fact]
	public void TheTKeyAimsAtTheMouseAndTheMogaPadAimsAndFires()
	{
		using (var game = Battle(1))
		{
			game.Run(0.1f);
			// The pointer is only placed above the planet with no button pressed; the held "t" key
			// is expected to turn the turret toward it.
			game.Host.Mouse(Screen(0, 5));
			game.Host.Key("t", 1f);
			game.Run(1f);
			Assert.Equal(0f, Pivot.eulerAngles.z, 1);
			Assert.True(Gun.particleCount > 0);
		}
		using (var game = Battle(1))
		{
			game.Run(0.1f);
			// The Host constructor disconnects the pad, so the test connects it here. The stick
			// pushed left is expected to turn the turret to 90 degrees without firing; only the A
			// button fires.
			Moga_Input.isConnected = true;
			game.Host.Stick(-1f, 0f, 1f);
			game.Run(0.5f);
			Assert.Equal(90f, Pivot.eulerAngles.z, 1);
			Assert.Equal(0, Gun.particleCount);
			game.Host.Moga("A", 1f);
			game.Run(0.5f);
			Assert.True(GameObject.Find("pivot").GetComponent<PlayerScript>().WeaponOn);
			Assert.True(Gun.particleCount > 0);
		}
	}

	[Fact]
	public void BulletsHurtEnemiesAndAKillPaysPointsCountsTheComboAndLowersTheEnemyCount()
	{
		using (var game = Battle(1))
		{
			var manager = Game.Find<LevelManager>("Manager");
			game.Until(() => GameObject.FindGameObjectsWithTag("Enemy").Length > 0, 10f, "a swarmer");
			EnemyScript first = GameObject.FindGameObjectsWithTag("Enemy")[0].GetComponent<EnemyScript>();
			game.Host.Aim(60f);
			game.Until(() => first.lifePoints < first.startLife, 20f, "a hit");
			// A single bullet hit is expected to take 18 points.
			Assert.Equal(first.startLife - 18f, first.lifePoints);
			// The health bar's x scale is the remaining fraction of life.
			Assert.Equal(first.lifePoints / first.startLife, first.transform.Find("fullHP/HealthHolder").localScale.x, 3);
			game.Until(() => PlayerScript.enemysKilled == 2, 30f, "two kills");

			Assert.Equal(Engine.SceneObjects().Count(o => o.GetComponent<EnemyScript>() != null && o.GetComponent<EnemyScript>().destruction), manager.numberOfEnemys);
			Assert.Equal(2, game.Lines("text").Count(l => l.StartsWith("Money(Clone): +")));
			Assert.Contains("ComboText: X2", game.Lines("text"));
			Assert.InRange(PlayerScript.gainedPoints, 20, 24);
			// A dying enemy loses its "Enemy" tag, so Host.NearestEnemy and tag searches no longer
			// find it.
			Assert.Equal("Untagged", first.tag);
			game.Run(2.5f);
			// Unity's == reports a destroyed object as null.
			Assert.True(first == null);
			Game.NoErrors();
		}
	}

	[Fact]
	public void ACriticalHitDoublesTheDamageAndAStunStopsTheEnemy()
	{
		// Copters appear by level 6, and chances of 100 make every hit both critical and stunning.
		using (var game = Battle(6, () => { PlayerScript.criticalChance = 100; PlayerScript.stunChance = 100; }))
		{
			game.Until(() => GameObject.Find("CopterPrefab(Clone)") != null, 20f, "a copter");
			EnemyScript copter = GameObject.Find("CopterPrefab(Clone)").GetComponent<EnemyScript>();
			float speed = copter.Speed;
			game.Host.Aim(60f);
			game.Until(() => copter.lifePoints < copter.startLife, 30f, "a hit");

			// 36 is twice the 18 that a normal hit takes.
			Assert.Equal(copter.startLife - 36f, copter.lifePoints);
			GameObject critical = GameObject.Find("CriticalText(Clone)");
			Assert.NotNull(critical);
			Assert.NotNull(GameObject.Find("StunText(Clone)"));
			Assert.True(BeginScript.achievements[(int)Achievements.CriticalHits] > 0);
			Assert.True(BeginScript.achievements[(int)Achievements.EnemyStunT] > 0);
			game.Run(1f);
			Vector3 stopped = copter.transform.position;
			game.Run(0.3f);
			Assert.Equal(stopped, copter.transform.position);
			Assert.True(critical == null);
			// With no stun and no damage, the finger that keeps aiming can no longer hold the
			// copter. After 3 s its speed is expected back at the value read before the stun.
			PlayerScript.stunChance = 0;
			PlayerScript.playerDamage = 0;
			game.Run(3f);
			Assert.Equal(speed, copter.Speed);
		}
	}

	[Fact]
	public void AComboOf25ShowsItsAchievement()
	{
		using (var game = Battle(1, () => { BeginScript.achievements[1] = 24; }))
		{
			game.Run(0.1f);
			// Both counters sit one below 25, so the single AddPoints is expected to reach the
			// combo of 25.
			PlayerScript.multiplier = 24;
			PlayerScript.enemysInaRow = 24;
			Game.Find<PlayerScript>("pivot").AddPoints(10);

			Assert.Equal(25, BeginScript.achievements[1]);
			Assert.Contains("AchivmentTExt: Combolicious!", game.Lines("text"));
			Assert.True(GameObject.Find("AchivmentHolder").GetComponent<Animation>().isPlaying);
		}
	}

	[Fact]
	public void EnemiesThatReachThePlanetHurtItAndBreakTheComboAndTheHudFollows()
	{
		using (var game = Battle(1))
		{
			var player = Game.Find<PlayerScript>("pivot");
			game.Run(1f);
			// Nothing aims here, so an enemy reaches the planet, and that hit is expected to reset
			// these counters to 1 and 0.
			PlayerScript.multiplier = 5;
			PlayerScript.enemysInaRow = 4;
			game.Until(() => player.GetLife() < 100f, 30f, "a hit on the planet");
			game.Run(0.1f);

			Assert.Equal(1, PlayerScript.multiplier);
			Assert.Equal(0, PlayerScript.enemysInaRow);
			Assert.InRange(player.GetLife(), 90f, 96f);
			Assert.Contains("HealthText: " + player.GetLife().ToString("F0") + "/100", game.Lines("text"));
			Assert.Equal(player.GetLife() / 100f, GameObject.Find("HPHolder").transform.localScale.x, 3);

			// Life at 15 starts the low-health animation and sound, and life at 60 stops them.
			player.SetLife(15);
			game.Run(0.1f);
			Assert.True(GameObject.Find("LowHP").GetComponent<Animation>().isPlaying);
			Assert.True(Game.Find<AudioSource>("LowHealthSound").isPlaying);
			player.SetLife(60);
			game.Run(0.1f);
			Assert.False(GameObject.Find("LowHP").GetComponent<Animation>().isPlaying);
			Assert.False(Game.Find<AudioSource>("LowHealthSound").isPlaying);

			player.reduceMana(30f);
			game.Run(1f);
			float low = player.GetMana();
			Assert.InRange(low, 74f, 77f);
			game.Run(5f);
			// Five more seconds are expected to add five mana, about one point per second.
			Assert.Equal(low + 5f, player.GetMana(), 0);
			Assert.Contains("ManaText: " + player.GetMana().ToString("F0") + "/100", game.Lines("text"));
		}
	}

	static void ToGameOverAndTap(Game game)
	{
		game.Until(() => PlayerScript.Gameover, 200f, "game over");
		// With Realtime on, Host.Frame sleeps whenever simulated time runs ahead of the stopwatch;
		// for example, 30 ms ahead means Thread.Sleep(30).
		game.Host.Realtime = true;
		game.Until(() => game.Lines("cms").Contains("Level"), 10f, "the game-over screen");
		game.Host.Realtime = false;
		game.Host.Touch(new Vector2(640, 360));
		game.Run(0.3f);
	}

	[Fact]
	public void LosingTheCampaignGoesToTheResultsAndLosingSurvivalGoesBackToTheMenu()
	{
		using (var game = Battle(4))
		{
			ToGameOverAndTap(game);
			Assert.Equal("FirstWinScene", Application.loadedLevelName);
			Assert.True(PlayerScript.Gameover);
			Game.NoErrors();
		}
		using (var game = Battle(4, () => BeginScript.Survival = 1))
		{
			ToGameOverAndTap(game);
			Assert.Equal("BeginScene", Application.loadedLevelName);
			Game.NoErrors();
			// A speed of -1 plays the camera's MovLeft clip backwards. After 1.5 s the Back flag
			// is expected to be cleared, with the menu still loaded.
			AnimationState back = Camera.main.GetComponent<Animation>()["MovLeft"];
			Assert.Equal(-1f, back.speed);
			game.Run(1.5f);
			Assert.False(BeginScript.Back);
			Assert.Equal("BeginScene", Application.loadedLevelName);
			Game.NoErrors();
		}
	}

	[Fact]
	public void SurvivalWavesGoOnPastTheCampaignsLast()
	{
		using (var game = Battle(1, () => BeginScript.Survival = 1))
		{
			game.Host.Aim(300f);
			game.Until(() => game.Lines("text").Contains("NewWaveText: Wave 4"), 300f, "a fourth wave");

			// In survival the waves carry no "of N" count and go past the campaign's three.
			Assert.Equal(new[] { "Level 1", "Wave 1", "Wave 2", "Wave 3", "Wave 4" },
				game.Lines("text").Where(l => l.StartsWith("NewWaveText: ")).Select(l => l.Substring(13)));
			Assert.Equal(0, PlayerScript.gainedPoints);
			Game.NoErrors();
		}
	}
}
