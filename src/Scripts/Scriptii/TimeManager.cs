using System;
using UnityEngine;

// Holds the current date once it is known (year 1 until then): the device's clock, read when the scene starts.
public class TimeManager : MonoBehaviour
{
	public static DateTime currentDate;

	void Start()
	{
		currentDate = DateTime.Now;
	}
}
