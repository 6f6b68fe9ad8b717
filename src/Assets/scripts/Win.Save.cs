using UnityEngine;
using System.Collections;

// The indices into BeginScript.achievements that EnemyScript, PlayerScript and FirstWin use.
public enum Achievements
{
	/// <summary>
	/// These values index the saved achievements list, so renumbering one mixes up earlier saves.
	/// </summary>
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

	// The save slot LevelManager.LoadSave reads back: the keys prefixed with PlayerScript.loadedSave, the
	// inventory, the achievements, and the slot's mark that the menu's Save1..Save3 check sees.
	void Save()
	{
		// The slot index as text prefixes each key, so slot 0 writes "0Money" and marks "Save1".
		string slot = PlayerScript.loadedSave.ToString();
		// Keys keep their spellings ("Scater", "Invertory"); a renamed key leaves existing saves'
		// value under the old name.
		PlayerPrefs.SetInt(slot + "ScaterLevel", PlayerScript.ScatterLevel);
		PlayerPrefs.SetInt(slot + "PlayerDamage", PlayerScript.playerDamage);
		PlayerPrefs.SetInt(slot + "NumberofGuns", PlayerScript.gunNumber);
		// The "BulletSpeed" key holds fireRate.
		PlayerPrefs.SetFloat(slot + "BulletSpeed", PlayerScript.fireRate);
		PlayerPrefs.SetInt(slot + "PlayerSpeed", PlayerScript.playerSpeed);
		PlayerPrefs.SetFloat(slot + "IceDmg", PlayerScript.iceDmg);
		PlayerPrefs.SetFloat(slot + "IceDur", PlayerScript.iceDur);
		PlayerPrefs.SetFloat(slot + "ChargedBlast", PlayerScript.chargedBlast);
		PlayerPrefs.SetFloat(slot + "CloneDmg", PlayerScript.cloneDmg);
		PlayerPrefs.SetFloat(slot + "CloneDur", PlayerScript.cloneDuration);
		PlayerPrefs.SetFloat(slot + "Critical", PlayerScript.criticalChance);
		PlayerPrefs.SetFloat(slot + "Stun", PlayerScript.stunChance);
		PlayerPrefs.SetFloat(slot + "MaxHP", PlayerScript.MaxHP);
		PlayerPrefs.SetFloat(slot + "MaxMana", PlayerScript.MaxMana);
		PlayerPrefs.SetInt(slot + "Money", PlayerScript.money);
		PlayerPrefs.SetInt(slot + "EnergyPoints", PlayerScript.energyPoints);
		PlayerPrefs.SetFloat(slot + "ScaterPercente", PlayerScript.scaterPercent);
		PlayerPrefs.SetInt(slot + "Level", LevelManager.Level);
		PlayerPrefs.SetString(slot + "Invertory", PlayerScript.saveInvertory());
		PlayerPrefs.SetInt(slot + "Equipped", PlayerScript.equipped);
		// Achievements are not slot-prefixed, so every slot shares them.
		PlayerPrefs.SetString("achievements", string.Join("|", BeginScript.achievements));
		PlayerPrefs.SetString("Save" + (PlayerScript.loadedSave + 1), "Level " + LevelManager.Level);
		// Flushed to disk before the scene change.
		PlayerPrefs.Save();
	}

	// Shows how much of the inventory is unlocked, next to the money and energy.
	void UnlockStuff()
	{
		int unlocked = 0;
		foreach (Upgrade item in PlayerScript.Invertory)
			if (item.Unlocked) unlocked++;
		UnlockedText.text = "Unlocked " + unlocked + "/" + PlayerScript.Invertory.Length;
	}

	// The first visit's hint about upgrades; the "Tutorial2" key keeps it from coming again.
	IEnumerator UpgradeTutorail()
	{
		yield return new WaitForSeconds(1f);
		DescriptionText.text = "Spend your money and energy\non upgrades before the\nnext battle!";
		// The key is set only once the hint shows, a second in, so leaving sooner shows it again.
		PlayerPrefs.SetInt("Tutorial2", 1);
	}

	// A tap hides a shown notification; the next saves and goes on to the next battle.
	void Update()
	{
		// The first second's taps and any tap while loading are ignored, so the tap that led here
		// or a second release cannot save twice.
		if (loading || Time.time < startTime + 1f || !(Input.GetMouseButtonUp(0) || MogaCursorScript.simulateMouseButtonUp))
			return;
		if (NeedToHideNotification)
		{
			NeedToHideNotification = false;
			GameObject.Find("Notification").transform.Translate(0, 50, 0);
			UnlockStuff();
			return;
		}
		// loading is set before Save so later frames stop at the first check.
		loading = true;
		Save();
		LoadingManager.nextLevel = "FirstScene";
		Application.LoadLevel("LoadingScene");
	}
}
