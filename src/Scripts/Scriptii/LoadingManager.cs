using UnityEngine;
using System.Collections;

// The loading scenes' script (LoadingScene, NewLoadingScene): it loads the next scene, the battle unless told otherwise.
public class LoadingManager : MonoBehaviour
{
	public static string previousLevel;
	public static string nextLevel = "FirstScene";

	IEnumerator Start()
	{
		yield return null;
		Application.LoadLevelAsync(nextLevel);
	}
}
