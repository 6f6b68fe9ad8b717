/*
 * Holds a level's saved state and rebuilds it from a '!'-separated string of eight fields: the
 * unlocked flag, eventable flag, star count, active-event flag, unlocks string, expiry date, then
 * two nested mission strings. The string constructor and ParseString read the same layout.
 */
using UnityEngine;
using System;

public class LevelInfo  {
	private bool unlocked;
	private bool eventable;
	private int starNumber;
	private bool hasActiveEvent;

	private MissionInfo firstMission;
	private MissionInfo activeEvent;
	private string unlocksLevels;
	private DateTime expires;

	/// <summary>
	/// Leaves activeEvent null; ParseString creates it when it runs.
	/// </summary>
	public LevelInfo(){
		firstMission=new MissionInfo();
	}
	public LevelInfo(string str){
		firstMission=new MissionInfo();
		// Fields 6 and 7 are passed whole to MissionInfo.ParseString, so a mission string must
		// itself hold no '!' or later indices shift; fewer than eight parts throws
		// IndexOutOfRangeException.
		string[] parsedString=str.Split('!');
		unlocked=bool.Parse(parsedString[0]);
		eventable=bool.Parse(parsedString[1]);
		starNumber=int.Parse(parsedString[2]);
		hasActiveEvent=bool.Parse(parsedString[3]);
		unlocksLevels=parsedString[4];
		// A date that fails to parse sets expires to DateTime.MinValue and does not throw.
		DateTime.TryParse(parsedString[5], out expires);
		firstMission.ParseString(parsedString[6]);
		activeEvent=new MissionInfo();
		activeEvent.ParseString(parsedString[7]);
	}



	public bool Unlocked {
		get {
			return unlocked;
		}
		set {
			unlocked = value;
		}
	}
	
	public bool Eventable {
		get {
			return eventable;
		}
		set {
			eventable = value;
		}
	}
	
	public int StarNumber {
		get {
			return starNumber;
		}
		set {
			starNumber = value;
		}
	}
	
	public bool HasActiveEvent {
		get {
			return hasActiveEvent;
		}
		set {
			hasActiveEvent = value;
		}
	}
	
	public MissionInfo FirstMission {
		get {
			return firstMission;
		}
		set {
			firstMission = value;
		}
	}
	
	public MissionInfo ActiveEvent {
		get {
			return activeEvent;
		}
		set {
			activeEvent = value;
		}
	}
	
	public string UnlocksLevels {
		get {
			return unlocksLevels;
		}
		set {
			unlocksLevels = value;
		}
	}
	
	public DateTime Expires {
		get {
			return expires;
		}
		set {
			expires = value;
		}
	}
	/// <summary>
	/// Reuses any existing mission objects and creates only the missing ones, so references handed
	/// out through FirstMission and ActiveEvent stay valid.
	/// </summary>
	public void ParseString(string str){
		if(activeEvent==null){
			activeEvent=new MissionInfo();
		}
		if(firstMission==null){
			firstMission=new MissionInfo();
		}
		string[] parsedString=str.Split('!');
		unlocked=bool.Parse(parsedString[0]);
		eventable=bool.Parse(parsedString[1]);
		starNumber=int.Parse(parsedString[2]);
		hasActiveEvent=bool.Parse(parsedString[3]);
		unlocksLevels=parsedString[4];
		DateTime.TryParse( parsedString[5], out expires);
		firstMission.ParseString(parsedString[6]);
		activeEvent.ParseString(parsedString[7]);
	}
}
