/*
 * Runs a loading sequence: public methods play or swap clips on this object's AudioSource, and
 * EndAnimation hides the parent, starts SoundObj's audio and bumps a static counter.
 */
using UnityEngine;
 
public class LoadingTimer : MonoBehaviour {

	public GameObject SoundObj;
	public AudioClip Sound;
	public static int iterator=0;
	private AudioSource Audio;
	// Use this for initialization
	void Start () {
		// The static counter survives scene loads, so a later Start hides the sequence after
		// exactly one EndAnimation.
		if (iterator == 1) {
			gameObject.transform.parent.gameObject.SetActive(false);
		} 
	} 
	

	public void Sound1()
	{
		Audio = gameObject.GetComponent<AudioSource>();
		Audio.Play();
			}
	public void Sound2()
	{
		// Audio is assigned only in Sound1, so Sound1 must run before Sound2 or Stop.
		Audio.clip = Sound;
		Audio.Play();
	}

	 
	public void SlowVolume()
	{
		GetComponent<AudioSource>().volume = .3f;
	}
	public void Stop()
	{
 		Audio.Stop();
	}

	public void EndAnimation()
	{
		gameObject.transform.parent.gameObject.SetActive(false);
		SoundObj.SetActive(true);
		SoundObj.GetComponent<AudioSource>().Play();
		 iterator++;
		print("MenuCall1");
	}
}
