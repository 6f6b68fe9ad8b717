/*
 * Forwards each particle hit on this child to the parent's ChildCollision as its own name and the
 * source's tag, dropping further hits for 0.01 seconds.
 */
using System.Collections;
using UnityEngine;

public class ProBomberDmg : MonoBehaviour
{
	private bool hit;

	private Material originalMat;

	private IEnumerator OnParticleCollision(GameObject som)
	{
		if (!this.hit)
		{
			this.hit = true;
			string[] par = new string[]
			{
				base.transform.name,
				som.tag
			};
			base.transform.parent.SendMessage("ChildCollision", par);
			yield return new WaitForSeconds(0.01f);
			this.hit = false;
		}
		yield return new WaitForSeconds(0.00001f);
	}
}
