/*
 * Shows a "+amount" label that rises one unit per second while fading, with its child and
 * grandchild renderers copying the same color.
 */
using UnityEngine;

public class MoneyMove : MonoBehaviour {

    public void TheStart(float vall)
    {
        // "F0" rounds to whole numbers, so 12.6 shows as "+13".
        transform.GetComponent<TextMesh>().text = "+" + vall.ToString("F0");
        transform.GetComponent<Renderer>().enabled = true;
        transform.GetChild(0).GetComponent<Renderer>().enabled = true;
    }
        
        // Update is called once per frame
        void Update () {
        transform.Translate(Vector3.up * Time.deltaTime);

        // Alpha drops by one per second from its current value, so a label starting at alpha 1 is
        // invisible after about one second.
        transform.GetComponent<Renderer>().material.color = new Color(transform.GetComponent<Renderer> ().material.color.r, transform.GetComponent<Renderer> ().material.color.g, transform.GetComponent<Renderer> ().material.color.b, transform.GetComponent<Renderer> ().material.color.a - 1*Time.deltaTime);
        transform.GetChild(0).GetComponent<Renderer>().material.color = transform.GetComponent<Renderer>().material.color;
        transform.GetChild(0).GetChild(0).GetComponent<Renderer>().material.color = transform.GetComponent<Renderer>().material.color;
    }
}
