/*
 * Builds the main menu as data. Each menu and settings entry is a named object with a box collider
 * so it can be tapped. The logo's clips drive its follow-up animations through events. The privacy
 * panel's uGUI texts and buttons are wired to a PrivacyPolicyLoader on the panel. BeginScript goes
 * on the camera last and is handed the sound holder, the logo holder and the two music labels.
 */
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	// The main menu: BeginScript on the camera, its buttons, the settings panel, the logo, the privacy panel.
	static void BeginScene()
	{
		GameObject cam = MainCamera();
		// MovLeft calls Load at 1 s, the end of its clip.
		cam.Clip("MoveRight", 1f).Clip("MovLeft", 1f, (1f, "Load"));
		// As a child of the camera, the cursor moves with it and stays 1 unit in front.
		GameObject cursor = cam.Child("cursor", 0, 0, 1);
		cursor.Child("cursorImage");
		cursor.AddComponent<MogaCursorScript>();

		GameObject background = Kit.Obj("Background", 0, 0, 20);
		background.AddComponent<GUITexture>();
		background.AddComponent<bckgCameraScript>();

		GameObject sounds = Kit.Obj("SoundsHolder");
		foreach (string s in new[] { "MenuSound", "ClickSounds", "LogoLoopSounds", "LogoHitSounds" }) sounds.Child(s).AddComponent<AudioSource>();

		// The logo drops in (AnimationPlay starts the logo's own clip at its end), then its events play its sounds and glow.
		GameObject holderLogo = Kit.Obj("HolderLogo").Clip("LogoDrop", 0.5f, (0.5f, "AnimPlay"));
		// playAutomatically starts LogoDrop with no script involved; its only event fires at 0.5
		// s, its end.
		holderLogo.GetComponent<Animation>().playAutomatically = true;
		holderLogo.AddComponent<AnimationPlay>();
		GameObject logo = holderLogo.Child("Logo", -2, -1);
		// Within the 2 s intro the events fire in time order: AnimPlay3, then AnimPlay, then
		// AnimPlay2.
		logo.Clip("LogoIntro", 2f, (0.5f, "AnimPlay3"), (1f, "AnimPlay"), (1.5f, "AnimPlay2"));
		logo.AddComponent<AnimationPlay1>();
		logo.Child("triGlow_0").Clip("logoglowmainanim", 1f);
		logo.Child("logoParticles").AddComponent<ParticleSystem>();

		// The four main entries are stacked at x -4, 1 unit apart from y 2 down to -1. Their
		// 0.8-high boxes leave 0.2 gaps between them.
		Kit.Obj("moreApps").Box(1.2f, 1.2f);
		Kit.Obj("Campain", -4, 2).Box(3, 0.8f);
		Kit.Obj("Survival", -4, 1).Box(3, 0.8f);
		Kit.Obj("Quit", -4, 0).Box(3, 0.8f);
		Kit.Obj("PrivacyPolicy", -4, -1).Box(3, 0.8f);
		Kit.Obj("Settings", 7, -4).Box(1.2f, 1.2f);
		GameObject all = Kit.Obj("All").Clip("SettingsExpand", 0.5f);
		all.Child("SettingsMusic", 0, 1.2f).Box(2.5f, 0.6f);
		// The label objects carry no collider, so only the rows at x 0 take taps.
		all.Child("SettingsMusicText", 2, 1.2f);
		all.Child("SettingsSound", 0, 0.4f).Box(2.5f, 0.6f);
		all.Child("SettingsSoundText", 2, 0.4f);
		all.Child("SettingsJoyPad", 0, -0.4f).Box(2.5f, 0.6f);
		all.Child("SettingsJoyPadText", 2, -0.4f);
		// At (100, 100) both labels lie far outside the view until something moves them.
		GameObject on = Kit.Obj("musicTextOn", 100, 100).Texture("texts/on");
		GameObject off = Kit.Obj("musicTextOff", 100, 100).Texture("texts/off");

		GameObject panel = Kit.Obj("PrivacyPolicyPanel");
		panel.AddComponent<CanvasGroup>();
		GameObject content = panel.Child("Content");
		PrivacyPolicyLoader loader = panel.AddComponent<PrivacyPolicyLoader>();
		// This is the CanvasGroup added to the panel a few lines above.
		loader.privacyPanel = panel.GetComponent<CanvasGroup>();
		loader.contentHolder = content;
		loader.privacyPolicyTitleText = content.Child("Title").AddComponent<Text>();
		loader.privacyPolicyText = content.Child("Body").AddComponent<Text>();
		loader.privacyPolicyLink = content.Child("Link").AddComponent<Text>();
		loader.privacyPolicyEmail = content.Child("Email").AddComponent<Text>();
		// Each button stores the panel and a method name, and the panel is the object that holds
		// PrivacyPolicyLoader.
		panel.Child("Close").AddComponent<Button>().onClick.Add(System.Tuple.Create(panel, "DisablePanel"));
		content.Child("LinkButton").AddComponent<Button>().onClick.Add(System.Tuple.Create(panel, "GoToSitePrivacyPolicy"));
		content.Child("EmailButton").AddComponent<Button>().onClick.Add(System.Tuple.Create(panel, "GoToEmail"));

		// It is added only after every object it is given exists.
		BeginScript menu = cam.AddComponent<BeginScript>();
		menu.SoundsHolder = sounds;
		menu.HolderLogo = holderLogo;
		menu.musicTextOn = on;
		menu.musicTextOff = off;
	}
}
