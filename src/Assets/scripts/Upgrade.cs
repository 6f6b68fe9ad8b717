/*
 * Holds one upgrade's stats, a name and an unlocked flag, all settable through properties.
 * toString packs them into one pipe-separated line and parseString reads that line back, so both
 * must keep the same field order.
 */
using UnityEngine;

public class Upgrade {

	private bool unlocked;
	private float damage;
	private int health;
	private int gunNum;
	private float stun;
	private float fireRate;
	private float critical;
	private float scater;

	private string name = "Default";

	/// <summary>
	/// Arguments come in a different order from the toString layout: damage comes before health
	/// here, and scatter comes before critical.
	/// </summary>
	public Upgrade(string nam, float dm, int hp, float stu, float scat, float crit, float fir, int gunN, bool unlock) {
		name = nam;
		fireRate = fir;
		damage = dm;
		health = hp;
		stun = stu;
		scater = scat;
		critical = crit;
		gunNum = gunN;
		unlocked = unlock;
	}

	public Upgrade(Upgrade nov) {
		name = nov.name;
		fireRate = nov.FireRate;
		damage = nov.Damage;
		health = nov.Health;
		stun = nov.Stun;
		scater = nov.Scater;
		critical = nov.Critical;
		gunNum = nov.GunNum;
		unlocked = nov.Unlocked;
	}

	/// <summary>
	/// Leaves the numbers at zero, unlocked false and the name "Default", ready for parseString to
	/// fill in.
	/// </summary>
	public Upgrade() {
	}

	public bool Unlocked {
		get {
			return unlocked;
		}
		set {
			unlocked = value;
		}
	}

	public string Name {
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}

	public float Damage {
		get {
			return this.damage;
		}
		set {
			damage = value;
		}
	}
	
	public int Health {
		get {
			return this.health;
		}
		set {
			health = value;
		}
	}

	public int GunNum {
		get {
			return gunNum;
		}
		set {
			gunNum = value;
		}
	}

	public float Stun {
		get {
			return this.stun;
		}
		set {
			stun = value;
		}
	}

	public float FireRate {
		get {
			return fireRate;
		}
		set {
			fireRate = value;
		}
	}

	public float Critical {
		get {
			return critical;
		}
		set {
			critical = value;
		}
	}

	public float Scater {
		get {
			return scater;
		}
		set {
			scater = value;
		}
	}

	public string toString() {
		return name+"|"+health+"|"+damage+"|"+stun+"|"+critical+"|"+fireRate+"|"+scater+"|"+gunNum+"|"+unlocked;
	}

	/// <summary>
	/// Needs at least nine fields in toString order, or indexing throws IndexOutOfRangeException. A
	/// name containing '|' shifts every later field. Example: "Gun|3|1.5|0|0|2|0|1|True" gives
	/// health 3, damage 1.5, fireRate 2, gunNum 1 and unlocked true.
	/// </summary>
	public void parseString(string pars) {
		string[] ups = pars.Split (new char[] {'|'});
		name = ups [0];
		health = System.Convert.ToInt32 (ups [1]);
		damage = (float)System.Convert.ToDouble (ups [2]);
		stun = (float)System.Convert.ToDouble (ups [3]);
		critical = (float)System.Convert.ToDouble (ups [4]);
		fireRate = (float)System.Convert.ToDouble (ups [5]);
		scater = (float)System.Convert.ToDouble (ups [6]);
		gunNum = System.Convert.ToInt32 (ups [7]);
		unlocked = System.Convert.ToBoolean (ups [8]);
	}
}
