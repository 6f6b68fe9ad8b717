/*
 * Spawns short-lived reward effects: twelve coins parented under MoniHolder, whose animation then
 * plays, or else twelve atoms, chosen by the texture name of the child Number. Three separate
 * methods each start one assigned particle system.
 */
using UnityEngine;

public class InAppBuy : MonoBehaviour {

	public GameObject coins;
	public GameObject Discharge;
	public GameObject Discharge1;
	public GameObject Discharge2;
	public GameObject atoms;
	public void Coins () {
		Transform holder = GameObject.Find("MoniHolder").transform;
		GameObject inst;
		// A texture name containing Coin selects coins; any other name spawns atoms.
		if(transform.Find("Number").GetComponent<Renderer>().material.mainTexture.name.Contains("Coin")) {
		for(int i = 0; i < 12;i++) {
				inst = Instantiate(coins,new Vector3(Random.Range(-2.7f,2.7f),Random.Range(-0.5f,0.5f),-1),Quaternion.identity) as GameObject;
				inst.transform.parent = holder;
				// Each coin is destroyed after 2 seconds; atoms last 4.
				Destroy(inst,2);
			}
			holder.GetComponent<Animation>().Play();
		} else {
			for(int i = 0; i< 12;i++) { 
				Destroy(Instantiate(atoms,transform.position + new Vector3(Random.Range(-2.7f,2.7f),Random.Range(-0.5f,0.5f),-1),Quaternion.identity) as GameObject,4);
			}
		}
	}

	public void Partikli() {
		Discharge.GetComponent<ParticleSystem>().Play();
	}
	public void Partikli1() {
		Discharge1.GetComponent<ParticleSystem>().Play();
	}
	public void Partikli2() {
		Discharge2.GetComponent<ParticleSystem>().Play();
	}
}
