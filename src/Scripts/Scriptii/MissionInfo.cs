/*
 * Holds one mission's settings and rewards, filled either by hand through its properties or from a
 * single '|'-separated record. The string constructor and ParseString read the record the same
 * way, so a layout change must be made in both; field 13 is never read, and IsActive is set only
 * through its property.
 */
using UnityEngine;

public class MissionInfo  {
	private bool unlocked;
	private int passed;
	/// <summary>
	/// Parameterless construction keeps these defaults; the other fields start at false, 0 or null.
	/// </summary>
	private string name="Default Mission";
	private int coinReward;
	private string specialReward=string.Empty;
	private string description="Default Mission";
	private int[] enemysOnMission;
	private string missionType;
	private int difficulty;
	private bool isEvent;
	private string bonusMissionDescription=string.Empty;
	private string bonusMissionType=string.Empty;
	private string bonusRewards=string.Empty;
	private bool isActive;
	private int levelSet;
	private int levelID;

	public MissionInfo(){
	}
	/// <summary>
	/// Needs at least 16 fields, or it throws IndexOutOfRangeException; a bad number or boolean
	/// throws FormatException.
	/// </summary>
	public MissionInfo(string str){
		string[] parsedString=str.Split('|');

		unlocked=bool.Parse(parsedString[0]);
		passed=int.Parse(parsedString[1]);
		name=parsedString[2];
		coinReward=int.Parse(parsedString[3]);
		specialReward=parsedString[4];
		description=parsedString[5];
		missionType=parsedString[7];
		difficulty=int.Parse(parsedString[8]);
		isEvent=bool.Parse(parsedString[9]);
		bonusMissionType=parsedString[10];
		bonusMissionDescription=parsedString[11];
		bonusRewards=parsedString[12];
		levelSet=int.Parse(parsedString[14]);
		levelID=int.Parse(parsedString[15]);
		// Field 6 is a ';' list of ints, so "2;0;3" gives {2, 0, 3}; an empty field splits into
		// one empty string, and int.Parse throws.
		string[] enemyType=parsedString[6].Split(';');
		enemysOnMission=new int[enemyType.Length];
		for(int i=0;i<enemysOnMission.Length;i++){
			enemysOnMission[i]=int.Parse(enemyType[i]);
		}


	}
	
	public bool Unlocked {
		get {
			return unlocked;
		}
		set {
			unlocked = value;
		}
	}
	
	public int Passed {
		get {
			return passed;
		}
		set {
			passed = value;
		}
	}
	
	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}
	
	public int CoinReward {
		get {
			return coinReward;
		}
		set {
			coinReward = value;
		}
	}
	
	public string SpecialReward {
		get {
			return specialReward;
		}
		set {
			specialReward = value;
		}
	}
	
	public string Description {
		get {
			return description;
		}
		set {
			description = value;
		}
	}
	
	/// <summary>
	/// Returns and stores the array itself, so editing it changes this mission.
	/// </summary>
	public int[] EnemysOnMission {
		get {
			return enemysOnMission;
		}
		set {
			enemysOnMission = value;
		}
	}
	
	public string MissionType {
		get {
			return missionType;
		}
		set {
			missionType = value;
		}
	}
	
	public int Difficulty {
		get {
			return difficulty;
		}
		set {
			difficulty = value;
		}
	}
	
	public bool IsEvent {
		get {
			return isEvent;
		}
		set {
			isEvent = value;
		}
	}
	
	public string BonusMissionDescription {
		get {
			return bonusMissionDescription;
		}
		set {
			bonusMissionDescription = value;
		}
	}
	
	public string BonusMissionType {
		get {
			return bonusMissionType;
		}
		set {
			bonusMissionType = value;
		}
	}
	
	public string BonusRewards {
		get {
			return bonusRewards;
		}
		set {
			bonusRewards = value;
		}
	}
	
	public bool IsActive {
		get {
			return isActive;
		}
		set {
			isActive = value;
		}
	}
	
	public int LevelSet {
		get {
			return levelSet;
		}
		set {
			levelSet = value;
		}
	}
	
	public int LevelID {
		get {
			return levelID;
		}
		set {
			levelID = value;
		}
	}
	/// <summary>
	/// Overwrites every field on this instance except isActive, which keeps its current value, and
	/// throws the same way as the string constructor.
	/// </summary>
	public void ParseString(string str){
		string[] parsedString=str.Split('|');
		unlocked=bool.Parse(parsedString[0]);
		passed=int.Parse(parsedString[1]);
		name=parsedString[2];
		coinReward=int.Parse(parsedString[3]);
		specialReward=parsedString[4];
		description=parsedString[5];
		missionType=parsedString[7];
		difficulty=int.Parse(parsedString[8]);
		isEvent=bool.Parse(parsedString[9]);
		bonusMissionType=parsedString[10];
		bonusMissionDescription=parsedString[11];
		bonusRewards=parsedString[12];
		levelSet=int.Parse(parsedString[14]);
		levelID=int.Parse(parsedString[15]);
		// Parsed last, so if it throws, the earlier fields have already been replaced.
		string[] enemyType=parsedString[6].Split(';');
		enemysOnMission=new int[enemyType.Length];
		for(int i=0;i<enemysOnMission.Length;i++){
			enemysOnMission[i]=int.Parse(enemyType[i]);
		}
	}
}
