/*
 * Steers a character driven by an Animator. This script only sets Animator parameters and turns
 * the character; it never moves it directly. In the two WalkThrough scenes, the character walks
 * toward police and triggers Hit within 1.09 units, and after 2 s police gets its fall flag and
 * EscapeRun takes over. Every other scene calls EscapeRun each frame: it faces the current
 * waypoint until escaped, or sets Fall once after DogScript sets caught. Waypoint triggers leave
 * only the current target's BoxCollider enabled.
 */
using UnityEngine;
using System.Collections;

public class EnemyRunMechAnim : MonoBehaviour
{
	
	public GameObject cam;
	public GameObject police;
	public bool fell;
	public bool startedRunning;
	public bool escaped;

	public bool caught;
	
	public Transform[] waypoints;
	
	public int previousTargetNumber;
	public int curretTargetNumber;
	
	private Transform _transform;
	private Transform dog;
	public bool dogSpotted;
	Animator animator;
	// Use this for initialization
	void Start ()
	{
		// Needs an object tagged Player to exist at Start, or this throws.
		dog = GameObject.FindGameObjectWithTag ("Player").transform;
		animator = GetComponent<Animator> ();


		caught = false; 
		fell = false;
		startedRunning = false;
		previousTargetNumber = 0;
		curretTargetNumber = 0;
		_transform = transform;
		dogSpotted = false;

	}
	
	// Update is called once per frame
	bool flag;
	void Update ()
	{
		if (Application.loadedLevelName == "WalkThrough" || Application.loadedLevelName == "WalkThrough1")
		{

			// flag switches from the approach phase to the hit phase once police is reached.
			if (flag == false) {
		animator.SetFloat("Speed", 4f);
				_transform.LookAt(police.transform);
				print(Vector3.Distance(transform.position, police.transform.position));
				// With Speed at 4, the character stops approaching once the distance is 1.09 units
				// or less.
				if (Vector3.Distance(transform.position, police.transform.position) <= 1.09f)
				{
					animator.SetBool("Hit", true);
					flag = true;

				}
			}
		else if (flag == true)
			{
				StartCoroutine(hit());
			}
		}
		else
		EscapeRun ();
	}

	IEnumerator hit(){

		yield return new WaitForSeconds(2f);
		// Runs 2 s after contact, so the police fall follows the Hit animation.
		police.GetComponent<Animator>().SetBool("fall", true);

		animator.SetBool("Hit", false);
		EscapeRun();
	}
	
	void RandomRun() {
		if (!startedRunning) {
			animator.SetFloat("Speed", 7f);
			
			startedRunning = true;
		}
		if (!caught) {
			if (!escaped) {
				_transform.LookAt (waypoints [curretTargetNumber]);
			} else {
				
			}
		} else {
				GetComponent<AudioSource> ().enabled = true;
				animator.SetBool("Fall",true);
		}
	}
	
	
	void EscapeRun() {
		
		if (!startedRunning) {
			// The prison scene runs the escape at Speed 1, while every other scene uses 7.
			if (Application.loadedLevelName == "prison")
			animator.SetFloat("Speed", 1f);
			else
			animator.SetFloat("Speed", 7f);

			startedRunning = true;
		}

		if (!caught) {
			if (!escaped) {
				_transform.LookAt (waypoints [curretTargetNumber]);

			} else {
				
			}
		} else {
			if (!fell) {
				GetComponent<Rigidbody>().isKinematic = true;
				
				if (GetComponent<AudioSource>() && AppController.IsSound)
					GetComponent<AudioSource>().Play();
	
				animator.SetBool("Fall",true);
				fell = true;
			}
		}
	}
	
	IEnumerator ThiefCaughtCam() {
		yield return new WaitForSeconds(2);
		cam.SetActive(true);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.CompareTag ("Waypoint")) {
			if (curretTargetNumber < waypoints.Length - 1) {
				print("way");
				// Only the next waypoint's BoxCollider stays enabled, so passing through an
				// earlier waypoint again does not skip ahead. Each waypoint needs a BoxCollider.
				waypoints[curretTargetNumber].GetComponent<BoxCollider>().enabled = false;
				curretTargetNumber++;

				waypoints [curretTargetNumber].GetComponent<BoxCollider> ().enabled = true;
			} else {
				// At the last index the loop returns to waypoint 0. With four waypoints, 3 wraps
				// to 0, and only 0's collider is re-enabled.
				waypoints [curretTargetNumber].GetComponent<BoxCollider> ().enabled = false;
				curretTargetNumber = 0;

				waypoints [curretTargetNumber].GetComponent<BoxCollider> ().enabled = true;
			}
		}
		if (col.gameObject.CompareTag ("EscapePoint")) {
			col.gameObject.GetComponent<Collider> ().enabled = false;
			escaped = true;
		}
	}
}
