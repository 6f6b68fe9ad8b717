using UnityEngine;

// The loading scene's script. Its loading of nextLevel comes with the results-screens issue; declared only.
public class LoadingManager : MonoBehaviour
{
	public static string previousLevel;
	public static string nextLevel;
}
