/*
 * Unity component whose Start and RotateRays methods both have empty bodies.
 */
using UnityEngine;

public class Rays : MonoBehaviour
{
	private void Start()
	{
	}

	public void RotateRays()
	{
	}
}
