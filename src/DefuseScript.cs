using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DefuseScript : MonoBehaviour {

	public GameObject defuseButton;

	public Image _image;

	public UIController uiController;

	public bool isDefused;

	public GameObject PoliceMan;
	public GameObject Bomb;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The meter grows a fixed 0.009 per frame, not per second, so defuse time depends on frame
		// rate; about 112 frames to fill.
		if(!isDefused)
		{
			_image.fillAmount +=0.009f;
		}

		if(_image.fillAmount == 1f)
		{
			isDefused = true;
			// Deactivating this object below also stops Update, so completion fires only once.
			uiController.LevelComplete();
			PoliceMan.GetComponent<Animator>().SetBool("PlantBomb",false);

			uiController.StartCoroutine(RemoveAnimator());
			Bomb.SetActive (false);
			defuseButton.SetActive(false);
			gameObject.SetActive (false);
			gameObject.GetComponent<AudioSource>().Stop();
		}
	}

	IEnumerator RemoveAnimator()
	{
		// The animator is destroyed after a one-second delay so the PlantBomb=false transition can
		// play first; it runs on the UIController, as the meter hides its own object.
		yield return new WaitForSeconds(1f);
		Destroy(PoliceMan.GetComponent<Animator>());
	}
}
