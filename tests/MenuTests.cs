/*
 * Exercises the begin scene's menu through the Game harness: the defaults written on a first
 * start, settings that persist into a later run on the same data folder, mode choice and scene
 * loads, the quit and escape exits, the privacy panel, the controller cursor and presses that are
 * cancelled. Most evidence comes from the logged output lines of kinds "prefs", "cms", "url" and
 * "scene", together with collider, renderer, audio and animation state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void AFirstStartWritesTheDefaultSettingsPlaysTheMusicAndDisablesSurvival()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);

			Game.NoErrors();
			// Each of the five first-start defaults must appear among the preference lines.
			foreach (string line in new[] { "musicOn = 1", "soundOn = 1", "JoyPosition = 0", "achievements = 0|0|0|0|0|0|0|0", "syncAchivements = 0|0|0|0|0|0|0|0" })
				Assert.Contains(line, game.Lines("prefs"));
			Assert.Equal(new int[8], BeginScript.achievements);
			Assert.True(Game.Find<AudioSource>("MenuSound").isPlaying);
			Assert.False(Game.Find<Collider>("Survival").enabled);
			// A disabled Survival button is dimmed so its red channel is 0.4.
			Assert.Equal(0.4f, Game.Find<Renderer>("Survival").material.color.r, 3);
			Assert.NotNull(GameObject.Find("MogaControllerManager(Clone)"));
			Assert.NotNull(GameObject.Find("StartUpGameObject(Clone)"));
		}
	}

	[Fact]
	public void ASaveSlotEnablesSurvivalAndTheMenuObjectsAreMadeOnceAcrossLoads()
	{
		// With a save slot present, Survival is enabled and drawn at full white.
		using (var game = new Game("BeginScene", prepare: () => PlayerPrefs.SetString("Save2", "1")))
		{
			game.Run(0.1f);
			Engine.LoadScene("BeginScene");
			game.Run(0.1f);

			Assert.True(Game.Find<Collider>("Survival").enabled);
			Assert.Equal(Color.white.r, Game.Find<Renderer>("Survival").material.color.r);
			// Loading the scene again must not duplicate these objects.
			Assert.Single(Engine.SceneObjects(), o => o.name == "MogaControllerManager(Clone)");
			Assert.Single(Engine.SceneObjects(), o => o.name == "StartUpGameObject(Clone)");
		}
	}

	[Fact]
	public void SettingsTapsFlipTheSavedValuesLabelsAndMusicAndANewRunReadsThem()
	{
		string data;
		using (var game = new Game("BeginScene"))
		{
			// The data folder is kept so the second run reads the settings this run saved.
			data = game.Data;
			game.Run(0.1f);
			Texture on = Game.Find<Renderer>("musicTextOn").material.mainTexture;
			Texture off = Game.Find<Renderer>("musicTextOff").material.mainTexture;
			Assert.Same(on, Game.Find<Renderer>("SettingsMusicText").sharedMaterial.mainTexture);

			game.Tap("Settings");
			game.Tap("SettingsMusic");
			game.Tap("SettingsSound");
			game.Tap("SettingsJoyPad");

			Assert.Equal(1f, GameObject.Find("All").GetComponent<Animation>()["SettingsExpand"].speed);
			// Skipping the five first-start lines leaves only the writes made by the three taps,
			// in tap order.
			Assert.Equal(new[] { "musicOn = 0", "soundOn = 0", "JoyPosition = 1" }, game.Lines("prefs").Skip(5));
			Assert.Same(off, Game.Find<Renderer>("SettingsMusicText").sharedMaterial.mainTexture);
			Assert.Same(off, Game.Find<Renderer>("SettingsSoundText").sharedMaterial.mainTexture);
			Assert.Same(on, Game.Find<Renderer>("SettingsJoyPadText").sharedMaterial.mainTexture);
			Assert.False(Game.Find<AudioSource>("MenuSound").isPlaying);
		}
		// The second run shares the first run's data folder, so it starts with the flipped
		// settings.
		using (var again = new Game("BeginScene", data))
		{
			again.Run(0.1f);
			Assert.False(BeginScript.musicOn);
			Assert.False(BeginScript.soundOn);
			Assert.Equal(1, BeginScript.JoyPosition);
			Assert.False(Game.Find<AudioSource>("MenuSound").isPlaying);
		}
	}

	[Fact]
	public void SurvivalSetsTheModeAndLoadsTheBattleWhenMovLeftEnds()
	{
		using (var game = new Game("BeginScene", prepare: () => PlayerPrefs.SetString("Save1", "1")))
		{
			game.Run(0.1f);
			game.Tap("Survival", after: 0.1f);
			Assert.Equal(1, BeginScript.Survival);
			// Survival starts the camera's MovLeft animation, and the battle loads once it has
			// played.
			Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("MovLeft"));
			game.Until(() => Application.loadedLevelName == "FirstScene", 3f, "the battle");
			Assert.Contains("loaded FirstScene", game.Lines("scene"));
		}
	}

	[Fact]
	public void ANewPlayersCampaignIsTheTutorialAndOnceItIsDoneTheBattle()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);
			// Without the Tutorial preference the campaign opens the story scene; with it set to 1
			// it opens the battle.
			game.Tap("Campain");
			Assert.Equal(0, BeginScript.Survival);
			game.Until(() => Application.loadedLevelName == "StoryScene", 3f, "the tutorial");
		}
		using (var game = new Game("BeginScene", prepare: () => PlayerPrefs.SetInt("Tutorial", 1)))
		{
			game.Run(0.1f);
			game.Tap("Campain");
			game.Until(() => Application.loadedLevelName == "FirstScene", 3f, "the battle");
		}
	}

	[Fact]
	public void QuitAndEscapeSaveTheAchievementsAndExitThroughTheCms()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);
			game.Tap("moreApps");
			// moreApps sends "Level" but does not ask to quit.
			Assert.Contains("Level", game.Lines("cms"));
			Assert.False(Engine.QuitRequested);
			BeginScript.achievements[0] = 12;

			game.Tap("Quit");

			// Quit saves the changed achievements before it exits.
			Assert.Contains("achievements = 12|0|0|0|0|0|0|0", game.Lines("prefs"));
			Assert.Contains("Exit", game.Lines("cms"));
			Assert.True(Engine.QuitRequested);
		}
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);
			game.Host.Key("Escape");
			game.Run(0.1f);
			Assert.Contains("Exit", game.Lines("cms"));
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void ThePrivacyPanelShowsThePolicyBlocksTheMenuAndOpensItsLinks()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);
			var panel = Game.Find<PrivacyPolicyLoader>("PrivacyPolicyPanel");
			Assert.StartsWith("Defender keeps its settings", panel.privacyPolicyText.text);
			Assert.Equal("privacy@example.com", panel.privacyPolicyEmail.text);
			// The link button cannot be clicked before the panel is opened.
			Assert.False(game.Host.Click("LinkButton"));

			game.Tap("PrivacyPolicy");
			Assert.Equal(1f, panel.privacyPanel.alpha);
			game.Tap("SettingsMusic");
			// While the panel is open a tap on the music setting must not change it.
			Assert.DoesNotContain("musicOn = 0", game.Lines("prefs"));
			Assert.True(game.Host.Click("LinkButton"));
			Assert.True(game.Host.Click("EmailButton"));
			Assert.True(game.Host.Click("Close"));
			// After Close the same tap must save musicOn = 0.
			game.Tap("SettingsMusic");

			Assert.Equal(new[] { "https://example.com/defender/privacy", "mailto:privacy@example.com" }, game.Lines("url"));
			Assert.Equal(0f, panel.privacyPanel.alpha);
			Assert.Contains("musicOn = 0", game.Lines("prefs"));
		}
	}

	[Fact]
	public void TheMogaStickMovesTheCursorButtonAPressesWhatIsUnderItAndBIsEscape()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);
			Transform cursor = GameObject.Find("cursor").transform;
			// The controller is marked connected after the scene has started.
			Moga_Input.isConnected = true;
			Vector3 target = GameObject.Find("SettingsMusic").transform.position;
			game.Host.Stick(1f, 0f, 10f);
			game.Until(() => cursor.position.x >= target.x, 5f, "the cursor reaching the button");
			game.Host.Stick(0f, -1f, 10f);
			game.Until(() => cursor.position.y >= target.y, 5f, "the cursor reaching the button");
			game.Host.Stick(0f, 0f, 0.1f);
			game.Run(0.2f);
			// The cursor's first child renderer is enabled once it rests on the button.
			Assert.True(cursor.GetChild(0).GetComponent<Renderer>().enabled);

			game.Host.Moga("A");
			game.Run(0.3f);
			// Button A presses the music setting under the cursor.
			Assert.Contains("musicOn = 0", game.Lines("prefs"));

			game.Host.Stick(10f, 10f, 1f);
			game.Run(1f);
			// A large push must leave the cursor within half the view's width, orthographicSize
			// times aspect, allowing 0.001.
			Assert.True(cursor.localPosition.x <= Camera.main.orthographicSize * Camera.main.aspect + 1e-3f);
			game.Host.Moga("B");
			game.Run(0.3f);
			Assert.True(Engine.QuitRequested);
		}
	}

	[Fact]
	public void APressReleasedOverAnotherButtonDoesNothing()
	{
		using (var game = new Game("BeginScene"))
		{
			game.Run(0.1f);
			// The press starts on Quit and is released over Campain, so neither button acts: no
			// exit, the scene stays and Quit returns to full alpha.
			game.Tap("Quit", releaseOn: "Campain");
			game.Run(2f);

			Assert.Empty(game.Lines("cms"));
			Assert.Equal("BeginScene", Application.loadedLevelName);
			Assert.Equal(1f, Game.Find<Renderer>("Quit").sharedMaterial.color.a);
		}
	}
}
