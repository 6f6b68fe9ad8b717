// Stand-in for the on-screen Joystick of Unity's mobile standard assets, with the game's EnableL.
// position is the stick's offset from where it was enabled, -1..1 on each axis, while a touch holds it.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public float radius = 60f;
	Vector2 center;
	bool active;

	public void Disable()
	{
		active = false;
		position = Vector2.zero;
		gameObject.SetActive(false);
	}

	public void EnableL(Vector2 screenPos)
	{
		center = screenPos;
		active = true;
	}

	void Update()
	{
		if (!active || Input.touchCount == 0)
		{
			position = Vector2.zero;
			return;
		}
		Vector2 offset = (Input.touches[0].position - center) / radius;
		position = offset.magnitude > 1f ? offset / offset.magnitude : offset;
	}
}
