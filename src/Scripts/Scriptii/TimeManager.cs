using System;
using UnityEngine;

// Holds the current date once it is known (year 1 until then). How it learns the date comes with the boot-scene issue; declared only.
public class TimeManager : MonoBehaviour
{
	public static DateTime currentDate;
}
