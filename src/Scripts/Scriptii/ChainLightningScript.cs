/*
 * Sends a trail-rendered bolt from its parent through up to five Enemy-tagged objects in turn,
 * telling each to take chain damage. FireChain picks the targets and arms the chain; Update steers
 * the bolt each frame and resets the counters once every target is passed.
 */
using UnityEngine;



public class ChainLightningScript : MonoBehaviour {

	TrailRenderer chainLighting;
	GameObject[] enemyToDie;
	bool chainActive=false;
	int currentEnemy=0;
	int enemysToBeChained=0;

	// Use this for initialization
	void Start () {
		chainLighting = transform.GetComponent<TrailRenderer>();
	}
	/// <summary>
	/// Ignored while a chain runs. Setting the trail time to zero hides the jump back to the
	/// parent, and 0.5 is restored only if at least one enemy was found.
	/// </summary>
	void FireChain(){
		Debug.Log(chainActive+"dsdsds"+enemysToBeChained+"##"+currentEnemy);
		if(!chainActive){
			chainLighting.time=0;
			this.transform.position=this.transform.parent.position;
			chainLighting.transform.position=this.transform.position;
			enemyToDie = new GameObject[5];
			GameObject[] allEnemys=GameObject.FindGameObjectsWithTag("Enemy");
			enemysToBeChained=0;
			for(int i=0;i<5;i++){
				if(allEnemys.Length>i && allEnemys[i]!=null){
					enemysToBeChained++;
					enemyToDie[i]=allEnemys[i];
				}
			}
			if(enemysToBeChained>0){
				chainActive=true;
				chainLighting.time=0.5f;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if(chainActive){
			if(enemysToBeChained > currentEnemy){
				if(enemyToDie[currentEnemy]!=null){
					// Steps 0.7 units per frame, not scaled by frame time; a destroyed target
					// reads as null and is skipped through the else branch.
					transform.position=Vector3.MoveTowards(transform.position,enemyToDie[currentEnemy].transform.position,.7f);
					if(Vector3.Distance(transform.position,enemyToDie[currentEnemy].transform.position)<.5f){
						if(enemysToBeChained>=currentEnemy+1){
							if(enemyToDie[currentEnemy]!=null){
								enemyToDie[currentEnemy].SendMessage("chainDmg",SendMessageOptions.DontRequireReceiver);
							}
							currentEnemy+=1;
						}
						else{
							currentEnemy=0;
							enemysToBeChained=0;
							chainActive=false;

						}
					}
				}
				else{
					if(enemysToBeChained>=currentEnemy+1){
						currentEnemy+=1;
					}
					else{
						currentEnemy=0;
						enemysToBeChained=0;
						chainActive=false;
						
					}
				}
			}
			else{
				currentEnemy=0;
				enemysToBeChained=0;
				chainActive=false;
			}
		}
	}
}
