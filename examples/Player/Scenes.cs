using UnityEngine;

// The scenes and Resources prefabs the scripts load, registered with the engine. Each builder holds only
// scene data: names, hierarchy, cameras, colliders, tags, inspector values, clip lengths and animation events.
static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("BeginScene", BeginScene);
		Engine.RegisterScene("FirstScene", FirstScene);
		Engine.RegisterScene("StoryScene", StoryScene);
		Engine.RegisterScene("FirstWinScene", FirstWinScene);
		Engine.RegisterScene("WinScene", WinScene);
		Engine.RegisterScene("LoadingScene", LoadingScene);
		Engine.RegisterScene("NewLoadingScene", LoadingScene);
		Engine.RegisterScene("BootScene", BootScene);
		Engine.RegisterScene("LevelSelectScene", LevelSelectScene);
		Engine.RegisterPrefab("MogaControllerManager", () => Kit.Prefab("MogaControllerManager", go => go.AddComponent<Moga_ControllerManager>()));
		Engine.RegisterPrefab("StartUpGameObject", () => Kit.Prefab("StartUpGameObject", go => go.AddComponent<ZenvirixCMS>()));
	}

	// An orthographic main camera looking down +z from z = -10.
	static GameObject MainCamera(float size = 5f)
	{
		GameObject cam = Kit.Obj("Main Camera", 0, 0, -10).Tagged("MainCamera");
		cam.AddComponent<Camera>().orthographicSize = size;
		return cam;
	}
}
