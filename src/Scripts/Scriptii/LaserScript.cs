/*
 * Stretches the parent along its Y axis to reach whatever trigger collider this object touches,
 * and snaps it back to length 8 once no contact has been seen for 0.1 seconds.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {
	private float timeHit;
	// Use this for initialization
	void Start () {
	
	}
	void OnTriggerEnter(Collider other){
		// Distance uses x and y only, so an object offset by (3,4) from the parent gives scale
		// (1,5,1).
		float distance=Mathf.Sqrt((other.transform.position.x-transform.parent.position.x)*(other.transform.position.x-transform.parent.position.x)+(other.transform.position.y-transform.parent.position.y)*(other.transform.position.y-transform.parent.position.y));
		transform.parent.localScale=new Vector3(1,distance,1);
		timeHit=Time.time;
	}
	void OnTriggerStay(Collider other){
		float distance=Mathf.Sqrt((other.transform.position.x-transform.parent.position.x)*(other.transform.position.x-transform.parent.position.x)+(other.transform.position.y-transform.parent.position.y)*(other.transform.position.y-transform.parent.position.y));
		Debug.Log(distance);
		transform.parent.localScale=new Vector3(1,distance,1);
		other.gameObject.SendMessage("OnParticleCollision",base.gameObject,SendMessageOptions.DontRequireReceiver);
		timeHit=Time.time;
	}
	// Update is called once per frame
	void Update () {
		// timeHit stays zero until the first contact, so nothing resets before any hit.
		if(timeHit!=0 && timeHit+.1f<Time.time){
			transform.parent.localScale=new Vector3(1,8,1);
		}
	}
}
