using UnityEngine;

public class TextEffectScript : MonoBehaviour {
	Color c;
	GameObject camera2;
	float ypos;
	float ratio;
	float Cypos;
	Vector2 pos;
	GUIText txt;
	Material savee;
	Material Changee;
	// Use this for initialization
	void Awake () {
		Invoke ("Function", .35f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void Function() {
		Destroy(transform.gameObject);
	}
}
