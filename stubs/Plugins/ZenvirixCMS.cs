// Stand-in for ZenvirixCMS, the publisher's ads and cross-promotion service (not rebuilt): it prints the
// action asked for, and "Exit" ends the game the way Application.Quit would. It lives on StartUpGameObject.
using UnityEngine;

public class ZenvirixCMS : MonoBehaviour
{
	static ZenvirixCMS instance;

	public static ZenvirixCMS Instance
	{
		get
		{
			if (instance == null) instance = new GameObject("ZenvirixCMS").AddComponent<ZenvirixCMS>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public void StartCMSAction(string action)
	{
		Engine.Write("cms", action);
		if (action == "Exit") Application.Quit();
	}
}
