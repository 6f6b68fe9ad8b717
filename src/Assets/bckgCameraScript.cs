/*
 * Stretches the attached GUITexture's pixel inset over the full screen, sized once at startup from
 * the screen dimensions.
 */
using UnityEngine;

public class bckgCameraScript : MonoBehaviour
{
	void Start ()
	{
		transform.GetComponent<GUITexture>().pixelInset = new Rect(0,0,Screen.width, Screen.height);
	}
}
