using UnityEngine;


public class PlayerInfo : MonoBehaviour {
	public static int coins; //how much money has the player (could be only bonus money)
	public static bool[] unlockedSpecialGates; //what gates has the player bought
	public static TurretManager playerTurrets; //what turrets has the player 

	void Awake(){
		if (PlayerPrefs.HasKey ("saveFile")) {
		}
		else{	//the starting values
			unlockedSpecialGates=new bool[6];
			for(int i=0;i<unlockedSpecialGates.Length;i++){
				unlockedSpecialGates[i]=false;
			}
		}
		
	}
	public void SaveAllPrefs(){
		string specialGate=string.Empty;
		for(int i=0;i<unlockedSpecialGates.Length-1;i++){
			specialGate+=unlockedSpecialGates[i]+"|";
		}
		specialGate+=unlockedSpecialGates[unlockedSpecialGates.Length-1];
		PlayerPrefs.SetString("unlockedSpecialGates",specialGate); //save the gates
		PlayerPrefs.SetInt("coins",coins); //save the money
		PlayerPrefs.Save();

	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
