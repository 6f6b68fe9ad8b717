using UnityEngine;

public class PrepareScript : MonoBehaviour {
	bool wait=true;

	void Awake(){
		PlayerPrefs.DeleteAll(); //delete all player stats

		///Fit the background to the screen
		GUITexture backG =transform.GetChild(0).GetComponent<GUITexture>();
		Rect text=new Rect(-Screen.width/2,-backG.texture.height*((float)Screen.width/(float)backG.texture.width)/2,Screen.width,backG.texture.height*((float)Screen.width/(float)backG.texture.width));
		backG.pixelInset=text;
	}


	// Use this for initialization
	void Start () {
		LoadingManager.previousLevel = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
		if(TimeManager.currentDate.Year!=1 && wait && TurretManager.loadedTurrets){

			wait=false;
			TurretManager.loadedTurrets=false;
			LoadingManager.nextLevel = "LevelSelectScene";
			Application.LoadLevel("NewLoadingScene");
		}

	}
}
