using UnityEngine;
using System.Collections;

// The indices into BeginScript.achievements that EnemyScript, PlayerScript and FirstWin use.
public enum Achievements
{
	KillsBlast = 0,
	MultiplierClock = 1,
	EnemyStunT = 2,
	LevelA = 3,
	KillsMayhem = 4,
	KillsSalvo = 5,
	LevelAllA = 6,
	CriticalHits = 7
}

public partial class Win : MonoBehaviour
{
	public Material Maton;
	float aspectRatio;
	Color greenish, cyanish, redish;
	Color Grayish = new Color(0.4f, 0.4f, 0.4f, 1f);
	float startTime;
	bool showInvertory, hideInvertory;
	bool loading;
	bool NeedToHideNotification;
	Font Red, Level1, Level2, RedCost, RedCost2, Upgrade, Green, Green2, Normal, Description;
	TextMesh CategoryText, costText, MoneyText, EnergyText, Line1Text, Line2Text, Line11Text, Line22Text, UnlockedText, DescriptionText;

	// Save, UnlockStuff and UpgradeTutorail get their behaviour with the results-screens issue; declared only.
	void Save()
	{
	}

	void UnlockStuff()
	{
	}

	IEnumerator UpgradeTutorail()
	{
		yield break;
	}
}
