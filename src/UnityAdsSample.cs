/*
 * Persists across scene loads, initializes ads, and ShowUnityVideo waits each frame until an ad is
 * ready before showing it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAdsSample : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad(gameObject);
		Advertisement.Initialize("YOUR_GAME_ID", false);
	}

	void Update ()
	{}

	public void ShowUnityVideo()
	{
		StartCoroutine(ShowAdWhenReady());
	}

	IEnumerator ShowAdWhenReady()
	{
		while(!Advertisement.isReady(null))
		{
			yield return null;
		}
		Advertisement.Show();
	}
} 
