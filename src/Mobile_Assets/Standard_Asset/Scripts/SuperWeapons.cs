using UnityEngine;

// The super weapons, on "SuperWeapon": the Energy Blast (FireImg, MOGA B), the Salvo backup turret (CloneImg, X)
// and the Mega, "Mayhem" (MegaImg, Y). Outside the tutorial they are armed from the start; in it LevelManager arms
// each one (ActivateBlast, ActivateSalvo, ActiveSuper). An armed weapon fires on its button when its collider is on
// and the energy is there, and tells LevelManager, which lets the turret move and fire again.
public class SuperWeapons : MonoBehaviour
{
	public const float BlastEnergy = 25f, SalvoEnergy = 40f, MegaEnergy = 100f;
	bool blastArmed, salvoArmed;
	PlayerScript player;
	LevelManager manager;
	Moga_ControllerManager mControllerManager;

	void Start()
	{
		player = GameObject.Find("pivot").GetComponent<PlayerScript>();
		manager = GameObject.Find("Manager").GetComponent<LevelManager>();
		if (GameObject.Find("MogaControllerManager(Clone)") != null)
			mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
		blastArmed = salvoArmed = LevelManager.ReadySuperWeapon = Application.loadedLevelName != "StoryScene";
	}

	void ActivateBlast() { blastArmed = true; }
	void ActivateSalvo() { salvoArmed = true; }
	void ActiveSuper() { LevelManager.ReadySuperWeapon = true; }

	void Update()
	{
		if (LevelManager.paused)
			return;
		string button = string.Empty;
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 30f))
			button = hit.transform.name;
		if (mControllerManager != null && Moga_Input.isConnected)
		{
			if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonB)) button = "FireImg";
			if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonX)) button = "CloneImg";
			if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonY)) button = "MegaImg";
			if (button != string.Empty && !GameObject.Find(button).GetComponent<Collider>().enabled) button = string.Empty;
		}

		if (button == "FireImg" && blastArmed && Spend(BlastEnergy))
		{
			float aim = player.transform.eulerAngles.z;
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
				enemy.SendMessage("RegularBlast", aim, SendMessageOptions.DontRequireReceiver);
			manager.ActivatedBlastOn();
		}
		if (button == "CloneImg" && salvoArmed && !PlayerScript.clone && Spend(SalvoEnergy))
		{
			player.SendMessage("SecondGun");
			manager.ActivatedTurret();
		}
		if (button == "MegaImg" && LevelManager.ReadySuperWeapon && Spend(MegaEnergy))
		{
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
				enemy.SendMessage("SuperIce", SendMessageOptions.DontRequireReceiver);
			GetComponentInChildren<ChainLightningScript>().SendMessage("FireChain");
			manager.ActivatedSuper();
		}
	}

	// The energy is taken through the player's own spending; while a weapon goes off the turret holds still.
	bool Spend(float energy)
	{
		if (player.GetMana2() < energy)
			return false;
		player.reduceMana(energy);
		PlayerScript.ActiveSupperPower = true;
		PlayerScript.DontMove = true;
		return true;
	}
}
