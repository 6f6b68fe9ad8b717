/*
 * Passes particle hits on a mothership part up to the object two levels above, sending
 * ChildCollision with the part's name and the particle object's tag. It also stores a weapon
 * damage value behind a getter and setter.
 */
using System.Collections;
using UnityEngine;

public class MothershipPartsScript : MonoBehaviour
{
    private bool hit;
    private GameObject stuntxt;
    private GameObject insttext;
    private GameObject cann;
    public GameObject expPreff;
    private int WeaponDmg;

    public int getWeaponDmg()
    {
        return this.WeaponDmg;
    }

    public void setWeaponDmg(int val)
    {
        this.WeaponDmg = val;
    }

    public void SuperIce()
    {
    }

    private void Start()
    {
    }

    /// <summary>
    /// Unity runs this as a coroutine. The hit flag drops any further hits for 0.01 seconds after
    /// one is reported.
    /// </summary>
    private IEnumerator OnParticleCollision(GameObject som)
    {

        if (!this.hit)
        {
            this.hit = true;
                string[] param = new string[2];
                param[0] = this.transform.name;
                param[1] = som.tag;

            // The grandparent must exist, and it receives a two-element array of the part name and
            // the tag.
            transform.parent.parent.SendMessage("ChildCollision", param);
            yield return new WaitForSeconds(0.01f);
            this.hit = false;
        }
        yield return new WaitForSeconds(1E-05f);
    }
}
