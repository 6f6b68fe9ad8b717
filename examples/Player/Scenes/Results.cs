/*
 * Builds three scenes from plain objects for the player host: the first-win results screen, the
 * achievements, inventory and store page, and the loading scene. Each builder places named objects
 * with text meshes, audio sources, particle systems and hit boxes, and gives some of them
 * animation clips whose timed events name a method to call. Each builder ends by adding the
 * scene's driving script to the camera or a holder object.
 */
using UnityEngine;

static partial class Scenes
{
	// The results of a level: FirstWin on the camera counts the rewards and grades the level; its "MovLeft" ends in Load.
	static void FirstWinScene()
	{
		GameObject cam = MainCamera();
		// MovLeft1 and MovLeft are both one second long, so MovLeft's Load event at 1 second fires
		// at the very end of the clip.
		cam.Clip("MovLeft1", 1f).Clip("MovLeft", 1f, (1f, "Load"));
		foreach (string t in new[] { "enmykilled", "Level", "Barrier", "TotalPoints", "TotalEnergy", "CalcValue" })
			Kit.Obj(t, -3, 0, 2).AddComponent<TextMesh>();
		GameObject sounds = Kit.Obj("ResultSounds");
		foreach (string s in new[] { "UnlockSound", "CountSound", "GradeASound", "GradeBSound", "GradeCSound", "GradeDSound", "GradeFSound" })
			sounds.Child(s).AddComponent<AudioSource>();
		// PlayPArticle is called halfway through the one-second GradeL clip.
		GameObject grade = Kit.Obj("GradeL", 3, 0, 2).Clip("GradeL", 1f, (0.5f, "PlayPArticle"));
		grade.AddComponent<GradeScript>();
		Kit.Obj("Grade2", 3, 0, 2).Clip("GradeL2", 1f);
		// The glow's clip bursts its particles (EmitParticle's events); the rays behind the grade turn.
		GameObject glow = Kit.Obj("GradeGlow", 3, 0, 3).Clip("Grade", 1f, (0.2f, "funkcija"), (0.4f, "funkcija1"), (0.6f, "funkcija3"), (0.8f, "funkcija4"));
		EmitParticle bursts = glow.AddComponent<EmitParticle>();
		bursts.sistem1 = glow.Child("Burst1").AddComponent<ParticleSystem>();
		bursts.sistem2 = glow.Child("Burst2").AddComponent<ParticleSystem>();
		bursts.sistem3 = glow.Child("Burst3").AddComponent<ParticleSystem>();
		bursts.sistem4 = glow.Child("Burst4").AddComponent<ParticleSystem>();
		bursts.sistem5 = glow.Child("Sparkles1").AddComponent<ParticleSystem>();
		bursts.sistem6 = glow.Child("Sparkles2").AddComponent<ParticleSystem>();
		GameObject rays = Kit.Obj("Rays", 3, 0, 4).Clip("RaysTurn", 4f, (4f, "RotateRays"));
		// RaysTurn starts without a Play call; its RotateRays event sits at 4 seconds, the clip's
		// last moment.
		rays.GetComponent<Animation>().playAutomatically = true;
		rays.AddComponent<Rays>();
		Kit.Obj("Particle System", 3, 0, 1).AddComponent<ParticleSystem>();
		Kit.Obj("Particle System 2", 3, 0, 1).AddComponent<ParticleSystem>();
		GameObject rate = Kit.Obj("RateApp", 0, -2, 0).Clip("rateAppAnimation", 0.5f);
		rate.Child("RateAppYes", -1.5f, 0).Box(2, 0.8f);
		rate.Child("RateAppNo", 1.5f, 0).Box(2, 0.8f);
		Kit.Obj("Blender", 0, -30, 0).Clip("rateAppAnimation", 0.5f);
		Kit.Obj("TapMessage", 0, -4, 0).Clip("TapMessageBlink", 1f);
		cam.AddComponent<FirstWin>();
	}

	// The achievements page, the unlocks by level and the inventory: Win on the camera.
	static void WinScene()
	{
		GameObject cam = MainCamera().Clip("MovLeft1", 1f);
		Kit.Obj("moreApps").Box(1.2f, 1.2f);
		GameObject page = Kit.Obj("achivments vlada", 0, 0, 5);
		// Twenty-two slots, seven to a row: x is i % 7 - 3, from -3 to 3, and the row is 2 - i / 7
		// with integer division, so slot 9 sits at x -1 in row 1, with its text at 0.7 and its
		// progress at 0.4.
		for (int i = 0; i <= 21; i++)
		{
			page.Child("AchIcon" + i, i % 7 - 3, 2 - i / 7);
			page.Child("text" + i, i % 7 - 3, 1.7f - i / 7).AddComponent<TextMesh>();
			// Slot 21 is alone on the fourth row and gets no progress text.
			if (i <= 20) page.Child("progress" + i, i % 7 - 3, 1.4f - i / 7).AddComponent<TextMesh>();
		}
		foreach (string t in new[] { "LeveNumber", "CategoryText", "CostText", "MoneyText", "EnergyText", "Line1Text", "Line2Text",
			"Line11Text", "Line22Text", "UnlockedText", "DescriptionText" })
			Kit.Obj(t, 0, -3, 2).AddComponent<TextMesh>();
		foreach (string o in new[] { "MoneyHolder", "AchIcon", "Invertory", "Skills" }) Kit.Obj(o);
		GameObject note = Kit.Obj("Notification", 0, -40, -3.4f);
		note.Child("NotificationRotate").Clip("New Animation", 1f).Clip("New Animation 12", 1f);
		note.Child("NotificationRotate2").Clip("New Animation 1", 1f).Clip("New Animation 12", 1f);
		note.Child("NotificationRotate3").Clip("New Animation 2", 1f);
		note.Child("NotificationIcon").Clip("NotificationIconPop", 1f);
		Kit.Obj("NotificationText", 0, -40, -3.5f).Clip("NotificationText", 1f).Clip("NotificationTextEnters", 1f);
		Kit.Obj("UnlockedBack", 0, -40, -3.3f).Clip("AnimBackIn", 1f);
		Kit.Obj("NotificationSound").AddComponent<AudioSource>();
		GameObject inventory = Kit.Obj("InvertoryMenu", 6, 0, 2);
		// For i from 1 to 7, item rows run from y 2 down to -4, each with plain, selected and
		// equipped copies, the equipped one 0.5 to the right.
		for (int i = 1; i <= 7; i++)
		{
			inventory.Child("Item" + i, 0, 3 - i).Visible();
			inventory.Child("Item" + i + "Sel", 0, 3 - i).Visible();
			inventory.Child("Item" + i + "Equip", 0.5f, 3 - i).Visible();
		}
		// The store's packs: a press (a uGUI button) plays what a purchase plays; no purchase happens here.
		Kit.Obj("MoniHolder", -6, 3, 2).Clip("MoneyShake", 0.5f);
		foreach (string pack in new[] { "Coins", "Atoms" })
		{
			// Coins sits at x -6 and Atoms at x -4, each with its own number texture.
			GameObject go = Kit.Obj(pack + "Pack", pack == "Coins" ? -6 : -4, -3, 2);
			go.Child("Number").Texture("texts/number" + pack);
			InAppBuy buy = go.AddComponent<InAppBuy>();
			buy.coins = Kit.Prefab("coin", c => c.Visible());
			buy.atoms = Kit.Prefab("atom", c => c.Visible());
			buy.Discharge = go.Child("Discharge").AddComponent<ParticleSystem>().gameObject;
			buy.Discharge1 = go.Child("Discharge1").AddComponent<ParticleSystem>().gameObject;
			buy.Discharge2 = go.Child("Discharge2").AddComponent<ParticleSystem>().gameObject;
			var button = go.AddComponent<UnityEngine.UI.Button>();
			// A press calls Coins, Partikli, Partikli1 and Partikli2 by name on the pack object.
			foreach (string call in new[] { "Coins", "Partikli", "Partikli1", "Partikli2" }) button.onClick.Add(System.Tuple.Create(go, call));
		}
		cam.AddComponent<Win>().Maton = new Material { name = "achievementOn" };
	}

	// The loading scenes: LoadingManager loads the next scene.
	static void LoadingScene()
	{
		MainCamera();
		Kit.Obj("Loading").AddComponent<LoadingManager>();
	}
}
