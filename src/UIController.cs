using UnityEngine;

/// <summary>
/// The in-game panels; scripts find it by the object name "UIController".
/// </summary>
public class UIController : MonoBehaviour {

	public GameObject DefuseButton;
	public GameObject DefuseText;
	public GameObject LevelCompletePanel;
	public GameObject LevelFailedPanel;

	public void LevelComplete ()
	{
		LevelCompletePanel.SetActive (true);
		AlternateAdCall.CallInterstitialAd ("LevelSuccess");
	}

	public void LevelFailed ()
	{
		LevelFailedPanel.SetActive (true);
		AlternateAdCall.CallInterstitialAd ("LevelFail");
	}
}
