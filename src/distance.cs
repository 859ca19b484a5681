/*
 * Each frame maps the distance to the dog onto the slider and nudges the dog's volume up when
 * closer or down otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class distance : MonoBehaviour {
	public GameObject dog; 
	private float dist;
	private float previousDist;
	public Slider s; 
	void Start () { 
		s.gameObject.SetActive (true);
	}
	
	void Update () {
		dist = Vector3.Distance (transform.position, dog.transform.position);
		// Example: a distance of 25 gives 0.75, and anything beyond 100 goes negative.
		s.value = (1 - dist / 100);
		if (dist < previousDist) {
			AdjustVolume( 0.005f );
		} else {
			AdjustVolume( -0.005f );
		}  
		previousDist = dist;
	}

	void AdjustVolume(float vol)
	{ 
		dog.GetComponent<AudioSource> ().volume += vol;
		print (dog.GetComponent<AudioSource>().volume);
	}
}
