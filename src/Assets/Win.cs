using UnityEngine;
using System.Collections;

public partial class Win : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start ()
	{
		yield return new WaitForSeconds (4);

	}
}
