/*
 * Drives the results scene and the win scene through a Game session whose prepare callback seeds
 * the statics shared by LevelManager, PlayerScript and BeginScript. Each test then steps simulated
 * time and reads back text meshes, texture names, prefs and logged lines. The results tests cover
 * payment, the count-up of the totals, the grade and its achievement digit, the skip tap, the
 * game-over case and the rating prompt. The win-screen tests cover the achievement list, the level
 * advance, turret unlocks, and the saved data that a later BeginScene start resumes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	// The results of a level as LevelManager leaves them.
	static Game Results(float remHealth, int killed, int enemies, bool gameOver = false, int level = 3, int points = 200, int multiplier = 10)
	{
		// Seeds the statics the results scene reads; energy points are fixed at 140 in every case,
		// so only health, kills, points, multiplier, level and the game-over flag vary between
		// tests.
		return new Game("FirstWinScene", prepare: () =>
		{
			LevelManager.Level = level;
			LevelManager.remHealth = remHealth;
			LevelManager.maxEnemys = enemies;
			PlayerScript.enemysKilled = killed;
			PlayerScript.gainedPoints = points;
			PlayerScript.maxmultiplier = multiplier;
			PlayerScript.gainedenergyPoints = 140;
			PlayerScript.Gameover = gameOver;
		});
	}

	/// <summary>
	/// The grade is told apart by the texture name on the GradeL renderer, such as gradeA or
	/// gradeF.
	/// </summary>
	static string Texture(string name) { return GameObject.Find(name).GetComponent<Renderer>().material.mainTexture.name; }
	static string Text(string name) { return Game.Find<TextMesh>(name).text; }
	/// <summary>
	/// Touches one screen point, then runs 0.3 s so the tap is handled before the next assertion.
	/// </summary>
	static void TapScreen(Game game) { game.Host.Touch(new Vector2(640, 600)); game.Run(0.3f); }

	[Fact]
	public void AWonLevelPaysCountsUpGradesAndTheTapsGoOnToTheWinScreen()
	{
		using (var game = Results(90f, 20, 20))
		{
			// Money and energy already hold their final values after 0.1 s, while the totals on
			// screen are still counting up.
			game.Run(0.1f);
			Assert.Equal(238, PlayerScript.money);
			Assert.Equal(153, PlayerScript.energyPoints);
			Assert.Equal("90%", Text("Barrier"));
			// CalcValue stays empty until the count-up ends, so waiting for it to fill is how
			// these tests know the grade is shown.
			game.Until(() => Text("CalcValue") != string.Empty, 10f, "the grade");
			// Each value TotalPoints showed is logged; more than two entries shows it counted up
			// rather than jumping, and the last must equal the money paid.
			var totals = game.Lines("text").Where(l => l.StartsWith("TotalPoints: ")).ToList();
			Assert.True(totals.Count > 2);
			Assert.Equal("TotalPoints: 238", totals.Last());
			Assert.Equal("153", Text("TotalEnergy"));
			Assert.Equal("gradeA", Texture("GradeL"));
			// 90% health and 20 of 20 kills give grade A: LevelA becomes 1 and LevelAllA gets its
			// A digit, 10000; the theory below gives B, C and D the lower digits 1000, 100 and 10,
			// and game over gives F the digit 1.
			Assert.Equal(1, BeginScript.achievements[(int)Achievements.LevelA]);
			Assert.Equal(10000, BeginScript.achievements[(int)Achievements.LevelAllA]);
			// After three more seconds the particle system must be playing and nothing may have
			// been logged under cms; only then does a tap lead on to WinScene.
			game.Run(3f);
			Assert.True(GameObject.Find("Particle System").GetComponent<ParticleSystem>().isPlaying);
			Assert.Empty(game.Lines("cms"));
			TapScreen(game);
			game.Until(() => Application.loadedLevelName == "WinScene", 3f, "the win screen");
			Game.NoErrors();
		}
	}

	/// <summary>
	/// Each row lowers health and kills together; the grade falls one step, LevelAllA gets the
	/// matching digit, and LevelA stays 0 for anything below A.
	/// </summary>
	[Theory]
	[InlineData(80f, 14, "gradeB", 1000)]
	[InlineData(70f, 11, "gradeC", 100)]
	[InlineData(20f, 2, "gradeD", 10)]
	public void TheGradeFollowsTheRemainingHealthAndTheKills(float health, int killed, string grade, int digit)
	{
		using (var game = Results(health, killed, 20))
		{
			game.Until(() => Text("CalcValue") != string.Empty, 10f, "the grade");
			Assert.Equal(grade, Texture("GradeL"));
			Assert.Equal(digit, BeginScript.achievements[(int)Achievements.LevelAllA]);
			Assert.Equal(0, BeginScript.achievements[(int)Achievements.LevelA]);
		}
	}

	[Fact]
	public void ATapSkipsTheCountToTheTotalsPaid()
	{
		// Points of 100000 with multiplier 100 make the count-up long enough that it is still
		// running after 3.2 s, which the empty CalcValue confirms before the tap.
		using (var game = Results(90f, 20, 20, points: 100000, multiplier: 100))
		{
			game.Run(3.2f);
			Assert.Equal(string.Empty, Text("CalcValue"));
			// The tap jumps both totals to their final values, 209000 and 216, and pays the money
			// at once; once the grade appears the totals are checked again to show the count did
			// not move them.
			TapScreen(game);
			Assert.Equal(209000, PlayerScript.money);
			Assert.Equal("209000", Text("TotalPoints"));
			Assert.Equal("216", Text("TotalEnergy"));
			game.Until(() => Text("CalcValue") != string.Empty, 5f, "the grade");
			Assert.Equal("209000", Text("TotalPoints"));
			Assert.Equal("216", Text("TotalEnergy"));
		}
	}

	[Fact]
	public void AfterAGameOverTheFlatAmountsArePaidAndTheGradeIsF()
	{
		// Game over gives 200 money, 50 energy, grade F with LevelAllA digit 1, and 0% shown for
		// the barrier.
		using (var game = Results(0f, 5, 20, gameOver: true))
		{
			game.Run(1.5f);
			Assert.Equal(200, PlayerScript.money);
			Assert.Equal(50, PlayerScript.energyPoints);
			Assert.Equal("gradeF", Texture("GradeL"));
			Assert.Equal(1, BeginScript.achievements[(int)Achievements.LevelAllA]);
			Assert.Equal("0%", Text("Barrier"));
		}
	}

	[Fact]
	public void EveryFifthLevelAsksForARating()
	{
		// Levels 5 and 10 both bring the rating prompt. Yes stores rate 5000 in prefs and opens
		// the store page once; No leaves rate at 10, opens nothing and stores no 5000.
		using (var game = Results(90f, 20, 20, level: 5))
		{
			game.Until(() => GameObject.Find("RateApp").GetComponent<Animation>().IsPlaying("rateAppAnimation"), 10f, "the rating prompt");
			game.Tap("RateAppYes");
			Assert.Contains("rate = 5000", game.Lines("prefs"));
			Assert.Equal(5000, PlayerScript.rate);
			Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.Defender3" }, game.Lines("url"));
		}
		using (var game = Results(90f, 20, 20, level: 10))
		{
			game.Until(() => GameObject.Find("RateApp").GetComponent<Animation>().IsPlaying("rateAppAnimation"), 10f, "the rating prompt");
			game.Tap("RateAppNo");
			Assert.Equal(10, PlayerScript.rate);
			Assert.Empty(game.Lines("url"));
			Assert.DoesNotContain("rate = 5000", game.Lines("prefs"));
		}
	}

	/// <summary>
	/// Seeds the level just played, the game-over flag, 250 Blast kills and 11111 in LevelAllA, one
	/// digit set for each grade, which the win screen's achievement list reads.
	/// </summary>
	static Game WinScreen(int level, bool gameOver = false)
	{
		return new Game("WinScene", prepare: () =>
		{
			LevelManager.Level = level;
			PlayerScript.Gameover = gameOver;
			BeginScript.achievements[(int)Achievements.KillsBlast] = 250;
			BeginScript.achievements[(int)Achievements.LevelAllA] = 11111;
		});
	}

	[Fact]
	public void TheWinScreenShowsTheAchievementsAndTheLevelAndSavesTheSlot()
	{
		using (var game = WinScreen(3))
		{
			// The same 250 Blast kills fill the first tier, shown capped at 200/200 with that
			// progress renderer hidden, and count toward the second at 250/400.
			game.Run(0.1f);
			Assert.Equal("200/200", Text("progress0"));
			Assert.Equal("250/400", Text("progress1"));
			Assert.Equal("You have killed\n200 enemies\nwith Blast", Text("text0"));
			Assert.Equal("", Text("text1"));
			Material on = Camera.main.GetComponent<Win>().Maton;
			Assert.Same(on, GameObject.Find("AchIcon0").GetComponent<Renderer>().material);
			Assert.Same(on, GameObject.Find("AchIcon21").GetComponent<Renderer>().material);
			Assert.False(GameObject.Find("progress0").GetComponent<Renderer>().enabled);
			// LeveNumber shows the level just played, 3, while LevelManager.Level has already
			// moved to 4 and the save slot records Level 3.
			Assert.Equal("3", Text("LeveNumber"));
			Assert.Equal(4, LevelManager.Level);
			Assert.Equal("Unlocked 1/7", Text("UnlockedText"));
			Assert.Contains("Save1 = Level 3", game.Lines("prefs"));
			// After 1.5 s the inventory help text appears and Tutorial2 is stored; Item1 is drawn
			// white and equipped, Item2 dimmed to 0.4 and not equipped.
			game.Run(1.5f);
			Assert.StartsWith("Spend your money", Text("DescriptionText"));
			Assert.Contains("Tutorial2 = 1", game.Lines("prefs"));
			Assert.Equal(Color.white.r, GameObject.Find("InvertoryMenu").transform.Find("Item1").GetComponent<Renderer>().sharedMaterial.color.r);
			Assert.Equal(0.4f, GameObject.Find("InvertoryMenu").transform.Find("Item2").GetComponent<Renderer>().sharedMaterial.color.r);
			Assert.True(GameObject.Find("InvertoryMenu").transform.Find("Item1Equip").GetComponent<Renderer>().enabled);
			Assert.False(GameObject.Find("InvertoryMenu").transform.Find("Item2Equip").GetComponent<Renderer>().enabled);
			Game.NoErrors();
		}
	}

	/// <summary>
	/// Each multiple of 5 up to 30 unlocks one inventory item, at indices 4, 1, 5, 2, 6, 3 in turn;
	/// exactly two items are unlocked afterwards, the new one and one other, and the notification
	/// moves to its shown position.
	/// </summary>
	[Theory]
	[InlineData(5, 4)]
	[InlineData(10, 1)]
	[InlineData(15, 5)]
	[InlineData(20, 2)]
	[InlineData(25, 6)]
	[InlineData(30, 3)]
	public void ATurretIsUnlockedAtItsLevel(int level, int item)
	{
		using (var game = WinScreen(level))
		{
			game.Run(0.1f);
			Assert.True(PlayerScript.Invertory[item].Unlocked);
			Assert.Equal(2, PlayerScript.Invertory.Count(i => i.Unlocked));
			Assert.Equal(Vector3.forward * -3.399379f, GameObject.Find("Notification").transform.position);
		}
	}

	[Fact]
	public void AfterALostLevelTheLevelStaysAndNothingIsUnlocked()
	{
		// A game over keeps level 10, unlocks nothing, clears the Gameover flag and stores no
		// Tutorial2.
		using (var game = WinScreen(10, gameOver: true))
		{
			game.Run(0.1f);
			Assert.Equal(10, LevelManager.Level);
			Assert.False(PlayerScript.Invertory[1].Unlocked);
			Assert.False(PlayerScript.Gameover);
			Assert.DoesNotContain("Tutorial2 = 1", game.Lines("prefs"));
		}
	}

	[Fact]
	public void TapsHideTheNotificationThenSaveAndGoThroughTheLoadingSceneToTheNextLevelWhichANewStartResumes()
	{
		string data;
		using (var game = WinScreen(10))
		{
			// Keeps the session's data folder so a second Game can start from what this one saved.
			data = game.Data;
			game.Run(1.2f);
			// The first tap only moves the notification away, with the count now 2/7, and the
			// scene stays WinScene; the second tap goes through LoadingScene to FirstScene with
			// level 11 saved.
			TapScreen(game);
			Assert.NotEqual(Vector3.forward * -3.399379f, GameObject.Find("Notification").transform.position);
			Assert.Equal("Unlocked 2/7", Text("UnlockedText"));
			Assert.Equal("WinScene", Application.loadedLevelName);
			TapScreen(game);
			Assert.Contains("loaded LoadingScene", game.Lines("scene"));
			game.Until(() => Application.loadedLevelName == "FirstScene", 2f, "the next battle");
			Assert.Contains("0Level = 11", game.Lines("prefs"));
			game.Run(3f);
			Assert.Contains("NewWaveText: Level 11", game.Lines("text"));
			Game.NoErrors();
		}
		// A new BeginScene start on the same data restores level 11, the unlocked item and the
		// Blast kills, and enables the Survival collider.
		using (var again = new Game("BeginScene", data))
		{
			again.Run(0.1f);
			Assert.Equal(11, LevelManager.Level);
			Assert.True(PlayerScript.Invertory[1].Unlocked);
			Assert.Equal(250, BeginScript.achievements[(int)Achievements.KillsBlast]);
			Assert.True(Game.Find<Collider>("Survival").enabled);
		}
	}
}
