/*
 * Plays the tutorial in StoryScene from start to end in real time, answering each prompt by its
 * opening words, then checks the scene it ends in and what it leaves in prefs and the statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static string Said
	{
		// Empty while no Tutorail object exists, so StartsWith waits just keep waiting.
		get { GameObject t = GameObject.Find("Tutorail"); return t == null ? string.Empty : t.GetComponentInChildren<TextMesh>().text; }
	}

	// Taps (on the screen, or on a button) until the tutorial moves past the text it shows now.
	static void Answer(Game game, string text, string button = null)
	{
		game.Until(() => Said.StartsWith(text), 90f, "\"" + text + "\"");
		// At most 20 taps, each after 1.5 s, while the same text is still shown; the loop stops as
		// soon as the text changes.
		for (int i = 0; i < 20 && Said.StartsWith(text); i++)
		{
			game.Run(1.5f);
			if (button == null) game.Host.Touch(new Vector2(640, 600));
			else game.Host.Tap(button);
			game.Run(0.2f);
		}
	}

	[Fact]
	public void TheTutorialTeachesShootingAndTheThreeWeaponsAndEndsInTheLoadingScene()
	{
		// The save slot, level 3 and 200 money are seeded first; after the lesson the level is
		// still 3, money is 500 and energy 50.
		using (var game = new Game("StoryScene", prepare: () => { PlayerPrefs.SetString("Save1", "Level 3"); PlayerPrefs.SetInt("0Level", 3); PlayerPrefs.SetInt("0Money", 200); }))
		{
			game.Host.Realtime = true;
			Answer(game, "Ten-hut soldier!");
			game.Until(() => Said.StartsWith("Enemys incoming!"), 30f, "the enemies");
			Answer(game, "Large cluster of enemies", "FireImg");
			Answer(game, "They are trying to", "CloneImg");
			Answer(game, "Huge wave of enemies", "MegaImg");
			game.Until(() => Said.StartsWith("Now, let's see"), 30f, "the last lesson");
			game.Host.Aim(120f);
			game.Until(() => Said.StartsWith("Well done! You're ready"), 120f, "the end of the lesson");
			Answer(game, "Well done! You're ready");
			game.Until(() => Application.loadedLevelName == "LoadingScene", 10f, "the loading scene");

			Game.NoErrors();
			// Only one wave banner, Virtual Traning, may appear during the whole lesson.
			Assert.Equal(new[] { "Virtual Traning" }, game.Lines("text").Where(l => l.StartsWith("NewWaveText: ")).Select(l => l.Substring(13)));
			Assert.Contains("Tutorial = 1", game.Lines("prefs"));
			Assert.Equal(3, LevelManager.Level);
			Assert.Equal(500, PlayerScript.money);
			Assert.Equal(50, PlayerScript.energyPoints);
		}
	}
}
