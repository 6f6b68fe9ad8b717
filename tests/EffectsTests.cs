/*
 * Checks visual, audio and small saving behaviours by starting scenes through the Game harness,
 * advancing simulated time and reading component state found by object name. Covered here are the
 * boot scene's preference wipe and its chain of scene loads, the FPS label's colour at three frame
 * rates, laser length and damage, chain lightning reach, homing particles, the menu logo and the
 * results and store effects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	[Fact]
	public void TheBootSceneWipesThePrefsFitsItsBackgroundAndGoesThroughNewLoadingSceneToLevelSelect()
	{
		// A coin count is stored first so the boot scene's wipe of the preferences can be seen.
		using (var game = new Game("BootScene", prepare: () => PlayerPrefs.SetInt("coins", 5)))
		{
			Assert.Equal(new Rect(-640, -320, 1280, 640), GameObject.Find("Background").GetComponent<GUITexture>().pixelInset);
			Assert.False(PlayerPrefs.HasKey("coins"));
			// All six special gates must read false after the wipe.
			Assert.Equal(new bool[6], PlayerInfo.unlockedSpecialGates);
			game.Run(0.1f);
			// A year other than 1 shows the date was set from the clock rather than left at its
			// default.
			Assert.NotEqual(1, TimeManager.currentDate.Year);
			Assert.Equal("BootScene", LoadingManager.previousLevel);
			game.Until(() => Application.loadedLevelName == "LevelSelectScene", 2f, "the level select scene");
			// Scenes must load in exactly this order, one after another.
			Assert.Equal(new[] { "loaded BootScene", "loaded NewLoadingScene", "loaded LevelSelectScene" }, game.Lines("scene"));
			Assert.False(TurretManager.loadedTurrets);
			Game.NoErrors();
		}
	}

	[Fact]
	public void PlayerInfoSavesItsGatesAndCoins()
	{
		using (var game = new Game("BootScene"))
		{
			PlayerInfo.coins = 42;
			PlayerInfo.unlockedSpecialGates[2] = true;
			GameObject.Find("Player").GetComponent<PlayerInfo>().SaveAllPrefs();

			// Gates are saved as their bool values joined with bars, so only the third reads True.
			Assert.Equal("False|False|True|False|False|False", PlayerPrefs.GetString("unlockedSpecialGates"));
			Assert.Equal(42, PlayerPrefs.GetInt("coins"));
		}
	}

	[Theory]
	[InlineData(30f, 0f, 1f, 0f)]
	[InlineData(20f, 1f, 0.92156863f, 0.015686275f)]
	[InlineData(10f, 1f, 0f, 0f)]
	public void TheFpsCounterIsGreenYellowOrRed(float fps, float r, float g, float b)
	{
		using (var game = new Game("FirstScene"))
		{
			// A frame time of 1/30 s gives 30 frames per simulated second.
			game.Host.FrameTime = 1f / fps;
			// A little over a second is run so the label has had time to show a measured rate.
			game.Run(1.1f);
			GUIText text = Game.Find<GUIText>("FPS");
			// The rate is written with two decimals: 30 gives "30.00 FPS".
			Assert.Equal(fps.ToString("F2") + " FPS", text.text);
			// Colours are compared by their text so the check follows the rounding of
			// Color.ToString rather than exact floats.
			Assert.Equal(new Color(r, g, b, 1f).ToString(), text.material.color.ToString());
		}
	}

	[Fact]
	public void TheLaserStretchesToWhatItTouchesHurtsItAndComesBackToItsLength()
	{
		using (var game = new Game("StoryScene"))
		{
			game.Run(0.1f);
			Transform beam = GameObject.Find("LaserBeam").transform;
			// The beam's resting length is its y scale of 8.
			Assert.Equal(8f, beam.localScale.y);
			LevelManager level = Game.Find<LevelManager>("Manager");
			var copter = Object.Instantiate(level.Copters, new Vector3(0, 6, 0), Quaternion.identity).GetComponent<EnemyScript>();
			copter.DefPath = level.path1;
			game.Run(0.2f);
			// With a copter at (0, 6, 0) the beam's y scale must match its distance from the beam
			// to one decimal place.
			Assert.Equal(Vector3.Distance(copter.transform.position, beam.position), beam.localScale.y, 1);
			Assert.True(copter.lifePoints < copter.startLife);
			// The damage taken must be a whole multiple of 0.5.
			Assert.Equal(0f, (copter.startLife - copter.lifePoints) % 0.5f);

			Object.Destroy(copter.gameObject);
			game.Run(0.3f);
			Assert.Equal(8f, beam.localScale.y);
			Game.NoErrors();
		}
	}

	[Fact]
	public void TheChainLightningJumpsThroughFiveEnemies()
	{
		using (var game = new Game("FirstScene"))
		{
			game.Run(0.1f);
			// Seven swarmers stand in a row at y 4, x from -6 to 6 two units apart.
			EnemyScript[] enemies = Enumerable.Range(0, 7).Select(i => Game.Swarmer(-6 + 2 * i, 4)).ToArray();
			game.Run(0.1f);
			GameObject.Find("ChainLightning").SendMessage("FireChain");
			game.Run(3f);

			// Exactly five must lose 20 life each and the other two none.
			Assert.Equal(5, enemies.Count(e => e.lifePoints == e.startLife - 20f));
			Assert.Equal(2, enemies.Count(e => e.lifePoints == e.startLife));
			Assert.Equal(0.5f, Game.Find<TrailRenderer>("ChainLightning").time);
		}
	}

	[Fact]
	public void HomingParticlesBendTowardTheFirstEnemy()
	{
		using (var game = new Game("StoryScene"))
		{
			game.Run(1f);
			EnemyScript swarmer = Game.Swarmer(8, 3);
			game.Run(0.5f);
			// GetParticles copies at most as many particles as the array holds, ten here, and
			// returns how many it copied.
			var particles = new ParticleSystem.Particle[10];
			int n = Game.Find<ParticleSystem>("HomingLauncher").GetParticles(particles);

			Assert.True(n > 1);
			// Every copied particle but the last must move toward +x, the side where the swarmer
			// stands at x 8.
			Assert.All(particles.Take(n - 1), p => Assert.True(p.velocity.x > 0f));
			Assert.Contains(game.Lines("log"), l => l.EndsWith("###SwarmerPrefab(Clone)"));
		}
	}

	[Fact]
	public void TheMenuLogosEventsPlayItsSoundsAndGlow()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(2.5f);
			Assert.True(Game.Find<AudioSource>("LogoHitSounds").isPlaying);
			Assert.True(Game.Find<AudioSource>("LogoLoopSounds").isPlaying);
			Assert.True(Game.Find<ParticleSystem>("logoParticles").isPlaying);
			Assert.Equal(0.7f, GameObject.Find("triGlow_0").GetComponent<Animation>()["logoglowmainanim"].speed);
			Assert.Equal(new Rect(0, 0, 1280, 720), GameObject.Find("Background").GetComponent<GUITexture>().pixelInset);
		}
	}

	[Fact]
	public void TheResultsBurstsAndTheStorePacksPlayTheirEffects()
	{
		using (var game = new Game("WinScene"))
		{
			game.Run(1.2f);
			Assert.True(game.Host.Click("CoinsPack"));
			Assert.True(game.Host.Click("AtomsPack"));
			// Both packs together must put 12 children under MoniHolder and 12 atoms in the scene.
			Assert.Equal(12, GameObject.Find("MoniHolder").transform.childCount);
			Assert.True(GameObject.Find("MoniHolder").GetComponent<Animation>().isPlaying);
			Assert.Equal(12, Engine.SceneObjects().Count(o => o.name == "atom(Clone)"));
			Assert.True(Game.Find<ParticleSystem>("Discharge2").isPlaying);
			game.Run(2.5f);
			// After 2.5 seconds the holder is empty while the atoms remain; after two more seconds
			// they are gone.
			Assert.Equal(0, GameObject.Find("MoniHolder").transform.childCount);
			Assert.Equal(12, Engine.SceneObjects().Count(o => o.name == "atom(Clone)"));
			game.Run(2f);
			Assert.Equal(0, Engine.SceneObjects().Count(o => o.name == "atom(Clone)"));
		}
		// Full health with every enemy killed is set before the win scene starts, so its grade and
		// bursts are computed from these values.
		using (var game = new Game("FirstWinScene", prepare: () => { LevelManager.remHealth = 100; LevelManager.maxEnemys = 1; PlayerScript.enemysKilled = 1; }))
		{
			game.Until(() => Game.Find<TextMesh>("CalcValue").text != string.Empty, 10f, "the grade");
			game.Run(2f);
			// The bursts must hold exactly 3 and 2 particles two seconds after the grade text
			// appears.
			Assert.Equal(3, Game.Find<ParticleSystem>("Burst1").particleCount);
			Assert.Equal(2, Game.Find<ParticleSystem>("Burst3").particleCount);
			Assert.True(Game.Find<ParticleSystem>("Sparkles2").isPlaying);
			Game.NoErrors();
		}
	}
}
