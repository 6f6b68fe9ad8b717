/*
 * Starts a child particle effect, a slowed glow animation and sound sources found by name in the
 * scene, and plays the sounds only while BeginScript.soundOn is true.
 */
using UnityEngine;

public class AnimationPlay1 : MonoBehaviour
{
	public void AnimPlay()
	{
		transform.GetComponentInChildren<ParticleSystem>().Play();

        if(BeginScript.soundOn)
		    GameObject.Find("LogoLoopSounds").GetComponent<AudioSource>().Play();	
	}

    public void AnimPlay3()
    {
        if(BeginScript.soundOn)
        GameObject.Find("LogoHitSounds").GetComponent<AudioSource>().Play();
    }

	public void AnimPlay2()
	{
		// The speed is set before Play, so the clip runs at 0.7x from its start.
		transform.Find("triGlow_0").GetComponent<Animation>()["logoglowmainanim"].speed = 0.7f;
		transform.Find("triGlow_0").GetComponent<Animation>().Play("logoglowmainanim");
	}
}
