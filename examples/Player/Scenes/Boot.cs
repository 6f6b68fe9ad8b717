using UnityEngine;

static partial class Scenes
{
	// The boot scene (its name is the example's; no script names it): PrepareScript with its background, the
	// turret data, the player's info and the clock. When the date and the turrets are known it loads NewLoadingScene.
	static void BootScene()
	{
		MainCamera();
		GameObject boot = Kit.Obj("Boot");
		boot.Child("Background").AddComponent<GUITexture>().texture = new Texture2D(1024, 512) { name = "bootBackground" };
		boot.AddComponent<PrepareScript>();
		Kit.Obj("Turrets").AddComponent<TurretManager>();
		Kit.Obj("Player").AddComponent<PlayerInfo>();
		Kit.Obj("Clock").AddComponent<TimeManager>();
	}

	// Nothing of the level-select scene is among the scripts: it is an empty scene.
	static void LevelSelectScene() { MainCamera(); }
}
