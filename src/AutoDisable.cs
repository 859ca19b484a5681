using UnityEngine;
using System.Collections;

public class AutoDisable : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(Disable());

		}

	}

	IEnumerator Disable()
	{
		// Deactivation stops coroutines, so each reactivation starts a fresh three-second
		// countdown.
		yield return new WaitForSeconds (3); 
		gameObject.SetActive (false);
	}
}
