/*
 * Carries one turret's stats and flags and converts them to and from a 21-field string joined by
 * '!'. ToString writes the fields in a fixed order, and ParseString reads them back by index,
 * mapping the scatter and turret type names through switches. The full constructor sets every
 * field from arguments. The copy constructor duplicates another instance field by field. The empty
 * constructor leaves defaults for ParseString or the setters to fill in.
 */
using UnityEngine;

public class TurretInfo {
	/// <summary>
	/// Parameters follow the exact field order of ToString's string, so part n of a split string
	/// matches the n-th argument.
	/// </summary>
	public TurretInfo(int bonues, bool buy, int criticalCh, float criticalM, int damageVal, float fireRat, bool homin, int lvl, float maxHP, string nam, float overTimeD, float overTimeDur, ScatterTypes scatt, int scatterNumb, float splashD, float splashR, int stunCh, float stunDur, TurretTypes types, bool unlock, string upgradeData)
	{
		bonusMoney = bonues;
		bought = buy;
		criticalChance = criticalCh;
		criticalMultiplier = criticalM;
		damage = damageVal;
		fireRate = fireRat;
		homing = homin;
		level = lvl;
		maxHealth = maxHP;
		name = nam;
		overTimeDamage = overTimeD;
		overTimeDuration = overTimeDur;
		scatterTip = scatt;
		scatterCount = scatterNumb;
		splashDamage = splashD;
		splashRadius = splashR;
		stunChance = stunCh;
		stunDuration = stunDur;
		type = types;
		unlocked = unlock;
		upgradeInfo = upgradeData;
	}

	/// <summary>
	/// Copies every field of nov, so changing the copy's numbers leaves nov untouched; the two
	/// strings are shared, which has no effect because strings cannot change. A null nov throws
	/// NullReferenceException.
	/// </summary>
	public TurretInfo(TurretInfo nov){
		bonusMoney = nov.bonusMoney;
		bought = nov.bought;
		criticalChance = nov.criticalChance;
		criticalMultiplier = nov.criticalMultiplier;
		damage = nov.damage;
		fireRate = nov.fireRate;
		homing = nov.homing;
		level = nov.level;
		maxHealth = nov.maxHealth;
		name = nov.name;
		overTimeDamage = nov.overTimeDamage;
		overTimeDuration = nov.overTimeDuration;
		scatterTip = nov.scatterTip;
		scatterCount = nov.scatterCount;
		splashDamage = nov.splashDamage;
		splashRadius = nov.splashRadius;
		stunChance = nov.stunChance;
		stunDuration = nov.stunDuration;
		type = nov.type;
		unlocked = nov.unlocked;
		upgradeInfo = nov.upgradeInfo;
	}
	/// <summary>
	/// Numbers stay zero, flags false and enums at their zero value, while name and upgradeInfo
	/// start as empty strings through their initializers.
	/// </summary>
	public TurretInfo(){
	}

	private int level;

	private bool unlocked;
	private bool bought;

	private TurretTypes type;

	private int damage;
	private float fireRate;
	private float splashDamage;
	private float splashRadius;
	private int criticalChance;
	private float criticalMultiplier;
	private int stunChance;
	private float stunDuration;
	private float maxHealth;
	private float overTimeDamage;
	private float overTimeDuration;
	private ScatterTypes scatterTip;
	private int scatterCount;
	/// <summary>
	/// Last of the 21 fields, taken only from index 20, so any '!' inside it cuts off the rest on
	/// parse.
	/// </summary>
	private string upgradeInfo=string.Empty;
	private bool homing;
	/// <summary>
	/// Sits at index 9 of the saved string; a '!' inside it would shift every later field.
	/// </summary>
	private string name=string.Empty;
	private int bonusMoney;
	
	// Accessors
	public int Level
	{
		get {
			return this.level;
		}
		set {
			level = value;
		}
	}
	
	public bool Unlocked
	{
		get {
			return this.unlocked;
		}
		set {
			unlocked = value;
		}
	}
	
	public bool Bought
	{
		get {
			return this.bought;
		}
		set {
			bought = value;
		}
	}
	
	public TurretTypes Type
	{
		get {
			return this.type;
		}
		set {
			type = value;
		}
	}
	
	public int Damage
	{
		get {
			return this.damage;
		}
		set {
			damage = value;
		}
	}
	
	public float FireRate
	{
		get {
			return this.fireRate;
		}
		set {
			fireRate = value;
		}
	}
	
	public float SplashDamage
	{
		get {
			return this.splashDamage;
		}
		set {
			splashDamage = value;
		}
	}
	
	public float SplashRadius
	{
		get {
			return this.splashRadius;
		}
		set {
			splashRadius = value;
		}
	}
	
	public int CriticalChance
	{
		get {
			return this.criticalChance;
		}
		set {
			criticalChance = value;
		}
	}
	
	public float CriticalMultiplier
	{
		get {
			return this.criticalMultiplier;
		}
		set {
			criticalMultiplier = value;
		}
	}
	
	public int StunChance
	{
		get {
			return this.stunChance;
		}
		set {
			stunChance = value;
		}
	}
	
	public float StunDuration
	{
		get {
			return this.stunDuration;
		}
		set {
			stunDuration = value;
		}
	}
	
	public float MaxHealth
	{
		get {
			return this.maxHealth;
		}
		set {
			maxHealth = value;
		}
	}
	
	public float OverTimeDamage
	{
		get {
			return this.overTimeDamage;
		}
		set {
			overTimeDamage = value;
		}
	}
	
	public float OverTimeDuration
	{
		get {
			return this.overTimeDuration;
		}
		set {
			overTimeDuration = value;
		}
	}
	
	public ScatterTypes ScatterTip
	{
		get {
			return this.scatterTip;
		}
		set {
			scatterTip = value;
		}
	}
	
	public int ScatterCount
	{
		get {
			return this.scatterCount;
		}
		set {
			scatterCount = value;
		}
	}
	
	public string UpgradeInfo
	{
		get {
			return this.upgradeInfo;
		}
		set {
			upgradeInfo = value;
		}
	}
	
	public bool Homing
	{
		get {
			return this.homing;
		}
		set {
			homing = value;
		}
	}
	
	public string Name
	{
		get {
			return this.name;
		}
		set {
			name = value;
		}
	}
	
	public int BonusMoney
	{
		get {
			return this.bonusMoney;
		}
		set {
			bonusMoney = value;
		}
	}
	/// <summary>
	/// Formats numbers with the current culture, bools as "True"/"False" and enums by member name;
	/// for example bonusMoney 5 and bought false begin the string as "5!False!".
	/// </summary>
	public override string ToString(){
		return bonusMoney+"!"+bought+"!"+criticalChance+"!"+criticalMultiplier+"!"+damage+"!"+fireRate+"!"+homing+"!"+
		level+"!"+maxHealth+"!"+name+"!"+overTimeDamage+"!"+overTimeDuration+"!"+scatterTip+"!"+scatterCount+"!"+splashDamage+"!"+
			splashRadius+"!"+stunChance+"!"+stunDuration+"!"+type+"!"+unlocked+"!"+upgradeInfo;
	}
	/// <summary>
	/// Reads by fixed index. Fewer than 21 parts throws IndexOutOfRangeException, and a bad number
	/// or bool throws FormatException, leaving the fields set before the failure already changed.
	/// </summary>
	public void ParseString(string pars){
		string[] str=pars.Split('!');

		bonusMoney=int.Parse(str[0]);
		bought=bool.Parse(str[1]);
		criticalChance=int.Parse(str[2]);
		// float.Parse uses the current culture, so a string round-trips only when ToString ran
		// under the same culture.
		criticalMultiplier=float.Parse(str[3]);
		damage=int.Parse(str[4]);
		fireRate=float.Parse(str[5]);
		homing=bool.Parse(str[6]);
		level=int.Parse(str[7]);
		maxHealth=float.Parse(str[8]);
		name=str[9];
		overTimeDamage=float.Parse(str[10]);
		overTimeDuration=float.Parse(str[11]);
		// Index 12 is skipped here and handled by the switch below, after the numeric fields.
		scatterCount=int.Parse(str[13]);
		splashDamage=float.Parse(str[14]);
		splashRadius=float.Parse(str[15]);
		stunChance=int.Parse(str[16]);
		stunDuration=float.Parse(str[17]);
		unlocked=bool.Parse(str[19]);
		upgradeInfo=str[20];
		// Only the four listed names match; any other text leaves scatterTip at its previous
		// value.
		switch (str[12])
		{
		case "AngledOneByOne":
			scatterTip=ScatterTypes.AngledOneByOne;
			break;
		case "AngledSimultaneous":
			scatterTip=ScatterTypes.AngledSimultaneous;
			break;
		case "RowOneByOne":
			scatterTip=ScatterTypes.RowOneByOne;
			break;
		case "RowSimultaneous":
			scatterTip=ScatterTypes.RowSimultaneous;
			break;
		}
		// Index 18 holds the turret type; an unmatched name leaves type unchanged, and index 19
		// was already read as the unlocked flag.
		switch(str[18])
		{
		case "Flak":
			type=TurretTypes.Flak;
			break;
		case "Laser":
			type=TurretTypes.Laser;
			break;
		case "Regular":
			type=TurretTypes.Regular;
			break;
		case "Ultra":
			type=TurretTypes.Ultra;
			break;
		}

	}
}
