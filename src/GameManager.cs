using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the level's countdown and hands the end of the level to the UIController. The scripts start
/// LevelComplete and LevelFailed on it by name.
/// </summary>
public class GameManager : MonoBehaviour {

	public bool allowTimer = true;
	public float levelTime = 120;
	public GameObject timerTickSound;
	public UIController uiController;

	// Update is called once per frame
	void Update ()
	{
		// The countdown runs only while allowed; running out fails the level.
		if (allowTimer) {
			levelTime -= Time.deltaTime;
			if (levelTime <= 0) {
				allowTimer = false;
				StartCoroutine ("LevelFailed");
			}
		}
	}

	/// <summary>
	/// Both ends wait two seconds so the catch or the crash can play before the panel shows.
	/// </summary>
	IEnumerator LevelComplete ()
	{
		allowTimer = false;
		yield return new WaitForSeconds (2f);
		uiController.LevelComplete ();
	}

	IEnumerator LevelFailed ()
	{
		allowTimer = false;
		yield return new WaitForSeconds (2f);
		uiController.LevelFailed ();
	}
}
