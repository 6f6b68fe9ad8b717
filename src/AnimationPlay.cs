/*
 * Plays the default clip of the Animation component on the first child of this object.
 */
using UnityEngine;


public class AnimationPlay : MonoBehaviour {

    public void AnimPlay()
    {
        transform.GetChild(0).GetComponent<Animation>().Play();
    }

}
