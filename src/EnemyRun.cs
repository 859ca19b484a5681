/*
 * Runs a character along a waypoint loop using legacy Animation clips. Update calls EscapeRun
 * every frame. On its first call, EscapeRun starts the run clip, and while the character is
 * neither caught nor escaped it faces the current waypoint and moves forward 8 units per second.
 * Waypoint triggers advance curretTargetNumber, and an EscapePoint sets escaped, which stops
 * movement. Once caught is set from outside, the fall clip plays one time, guarded by fell.
 */
using UnityEngine;
using System.Collections;

public class EnemyRun : MonoBehaviour
{
	
	public GameObject cam;

	public bool caught;
	public bool fell;
	public bool startedRunning;
	public bool escaped;

	public Transform[] waypoints;

	public int previousTargetNumber;
	public int curretTargetNumber;

	private Transform _transform;
	public Transform dog;
	public bool dogSpotted;

	// Use this for initialization
	void Start ()
	{
		caught = false;
		fell = false;
		startedRunning = false;
		previousTargetNumber = 0;
		curretTargetNumber = 0;
		_transform = transform;
		dogSpotted = false;

	}

	// Update is called once per frame
	void Update ()
	{
		EscapeRun ();
	}
	
	void RandomRun() {
		if (!startedRunning) {
			GetComponent<Animation> () .clip = GetComponent<Animation> () ["running_inPlace"].clip;
			GetComponent<Animation> ().Play ();
			
			startedRunning = true;
		}
		if (!caught) {
			if (!escaped) {
				_transform.LookAt (waypoints [curretTargetNumber]);
				// Moves 20 units per second toward the current waypoint; EscapeRun uses 8.
				_transform.Translate (0, 0, 20 * Time.deltaTime);
			} else {

			}
		} else {
			GetComponent<AudioSource>().enabled = true;
			GetComponent<Animation> () .clip = GetComponent<Animation> () ["fall_flat"].clip;
			GetComponent<Animation> ().Play ();


		}
	}
	
	
	void EscapeRun() {
		if (!startedRunning) {
			GetComponent<Animation> () .clip = GetComponent<Animation> () ["run"].clip;
			GetComponent<Animation> ().Play ();
			
			startedRunning = true;
		}
		if (!caught) {
			if (!escaped) {
				_transform.LookAt (waypoints [curretTargetNumber]);
				_transform.Translate (0, 0, 8 * Time.deltaTime);
			} else {
				
			}
		} else {
			if (!fell) {
			// Making the body kinematic keeps physics from pushing it while the fall clip plays.
			GetComponent<Rigidbody>().isKinematic = true;
			
			if (GetComponent<AudioSource>())
				GetComponent<AudioSource>().Play();
			
			GetComponent<Animation> () .clip = GetComponent<Animation> () ["fall"].clip;
			GetComponent<Animation>().wrapMode = WrapMode.Once;
			GetComponent<Animation> ().Play ();
			fell = true;
			}
			

			// In these two scenes, cam is switched on 2 s after the catch.
			if (Application.loadedLevelName == "MeetingRoom" || Application.loadedLevelName == "DiffuseBomb")
			StartCoroutine(ThiefCaughtCam());
			
				
				
		}
	}

	IEnumerator ThiefCaughtCam() {
		yield return new WaitForSeconds(2);
		cam.SetActive(true);
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.CompareTag("Waypoint"))
		{
			// The index wraps back to the start: with three waypoints the targets run 0, 1, 2, 0.
			if(curretTargetNumber < waypoints.Length - 1)
			{
				curretTargetNumber++;
			}
			else{
				curretTargetNumber = 0;
			}
		}
		if (col.gameObject.CompareTag("LastWaypoint"))
		{
			// Disabling its collider makes this waypoint count a single time.
			col.gameObject.GetComponent<Collider>().enabled = false;
			curretTargetNumber++;
		}
		
		if (col.gameObject.CompareTag("EscapePoint"))
		{
			// Disabling the collider makes escaped flip only once; after that the character stands
			// still.
			col.gameObject.GetComponent<Collider>().enabled = false;
			escaped = true;
		}
	}
}
