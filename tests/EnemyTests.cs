/*
 * Runs the chase, follower, arrow, camera and thief scripts on fresh game objects, advancing time
 * in 0.02 s frames with Play and sending trigger messages by hand, then checks positions, yaw
 * angles, animation states and flags. Body supplies the clips, animator, rigidbody and audio
 * source the scripts reach for. Waypoints turns positions into tagged trigger transforms.
 * MechRunner adds a Player-tagged dog and two waypoints, of which only the first trigger starts
 * on. Where behavior depends on the level, a test loads a level name before building its objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
	// A character as the scene holds it: its clips, animator, body and sound.
	static GameObject Body (string name, params string[] clips)
	{
		var body = new GameObject (name);
		var animation = body.AddComponent<Animation> ();
		foreach (var clip in clips)
			animation.AddClip (new AnimationClip { name = clip }, clip);
		body.AddComponent<Animator> ();
		body.AddComponent<Rigidbody> ();
		body.AddComponent<AudioSource> ();
		return body;
	}

	static Transform[] Waypoints (params Vector3[] positions)
	{
		return positions.Select (p => {
			var waypoint = Trigger ("Waypoint");
			waypoint.transform.position = p;
			return waypoint.transform;
		}).ToArray ();
	}

	static EnemyRunMechAnim MechRunner ()
	{
		new GameObject ("Dog") { tag = "Player" }.transform.position = At (0, -30);
		var run = Body ("Suspect").AddComponent<EnemyRunMechAnim> ();
		run.waypoints = Waypoints (At (10, 0), At (0, 10));
		// Only the first waypoint's trigger starts on, so the mech test can see reaching a
		// waypoint swap which of the two is enabled.
		run.waypoints [1].GetComponent<BoxCollider> ().enabled = false;
		return run;
	}

	[Fact]
	public void EnemyRunRunsToItsWaypointsInTurnUntilItEscapes ()
	{
		Application.LoadLevel ("ThiefChase");
		var run = Body ("Thief", "run", "fall").AddComponent<EnemyRun> ();
		run.waypoints = Waypoints (At (0, 100), At (100, 0), At (-100, 0));
		Play (1f);
		Assert.True (run.GetComponent<Animation> ().IsPlaying ("run"));
		// Play (1f) runs 50 frames of 0.02 s, and in that time the runner is expected to move 8
		// along z toward (0, 100), checked to two decimals.
		Assert.Equal (8, run.transform.position.z, 2);
		// Three Waypoint hits step the index from 0 to 1 to 2 and wrap it to 0. A LastWaypoint hit
		// then sets it to 1 and switches that trigger off.
		run.gameObject.SendMessage ("OnTriggerEnter", Trigger ("Waypoint"));
		run.gameObject.SendMessage ("OnTriggerEnter", Trigger ("Waypoint"));
		Assert.Equal (2, run.curretTargetNumber);
		run.gameObject.SendMessage ("OnTriggerEnter", Trigger ("Waypoint"));
		Assert.Equal (0, run.curretTargetNumber);
		var last = Trigger ("LastWaypoint");
		run.gameObject.SendMessage ("OnTriggerEnter", last);
		Assert.Equal (1, run.curretTargetNumber);
		Assert.False (last.enabled);

		// The position after the escape trigger is a baseline that must still hold half a second
		// later, so an escaped runner no longer moves.
		var escape = Trigger ("EscapePoint");
		run.gameObject.SendMessage ("OnTriggerEnter", escape);
		var stop = run.transform.position;
		Play (0.5f);
		Assert.True (run.escaped);
		Assert.False (escape.enabled);
		Assert.Equal (stop, run.transform.position);
	}

	[Fact]
	public void CaughtEnemyRunFallsOnceAndTheCatchCameraComesOnTwoSecondsLater ()
	{
		Application.LoadLevel ("MeetingRoom");
		var run = Body ("Thief", "run", "fall").AddComponent<EnemyRun> ();
		var animation = run.GetComponent<Animation> ();
		run.waypoints = Waypoints (At (0, 100));
		run.cam = DogScene.Hidden ("CatchCam");
		Play (0.1f);
		run.caught = true;
		Play (0.1f);
		Assert.True (animation.IsPlaying ("fall"));
		Assert.Equal (WrapMode.Once, animation.wrapMode);
		Assert.True (run.GetComponent<Rigidbody> ().isKinematic);
		Assert.True (run.GetComponent<AudioSource> ().isPlaying);
		// Forcing the run clip back on shows whether the fall is replayed. Because run is still
		// playing 1.7 s later, the fall started only once.
		animation.clip = animation ["run"].clip;
		animation.Play ();
		Play (1.7f);
		Assert.True (animation.IsPlaying ("run"));
		// Caught was set 1.8 s earlier (0.1 + 1.7) and the camera is still off. By 2.1 s it is on.
		Assert.False (run.cam.activeSelf);
		Play (0.3f);
		Assert.True (run.cam.activeSelf);
	}

	[Fact]
	public void MechAnimRunnerRunsAtSpeedSevenFacingTheOneWaypointThatIsOn ()
	{
		Application.LoadLevel ("MeetingRoom");
		var run = MechRunner ();
		Play (0.1f);
		// A yaw of 90 faces +x, toward the enabled waypoint at (10, 0) rather than the disabled
		// one at (0, 10).
		Assert.Equal (7, run.GetComponent<Animator> ().GetFloat ("Speed"));
		Assert.Equal (90, run.transform.eulerAngles.y, 2);
		// Reaching waypoint 0 moves the index to 1 and swaps which trigger is on. One frame later
		// the yaw is 0, facing (0, 10).
		run.gameObject.SendMessage ("OnTriggerEnter", run.waypoints [0].GetComponent<BoxCollider> ());
		Assert.Equal (1, run.curretTargetNumber);
		Assert.False (run.waypoints [0].GetComponent<BoxCollider> ().enabled);
		Assert.True (run.waypoints [1].GetComponent<BoxCollider> ().enabled);
		Play (0.02f);
		Assert.Equal (0, run.transform.eulerAngles.y, 2);
		run.gameObject.SendMessage ("OnTriggerEnter", run.waypoints [1].GetComponent<BoxCollider> ());
		Assert.Equal (0, run.curretTargetNumber);
		Assert.True (run.waypoints [0].GetComponent<BoxCollider> ().enabled);
		Assert.False (run.waypoints [1].GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void MechAnimRunnerWalksSlowlyInPrisonAndFallsSilentlyWithSoundOff ()
	{
		Application.LoadLevel ("prison");
		var run = MechRunner ();
		AppController.IsSound = false;
		Play (0.1f);
		Assert.Equal (1, run.GetComponent<Animator> ().GetFloat ("Speed"));
		run.caught = true;
		Play (0.02f);
		Assert.True (run.GetComponent<Animator> ().GetBool ("Fall"));
		Assert.True (run.GetComponent<Rigidbody> ().isKinematic);
		Assert.False (run.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void WalkThroughSuspectHitsThePolicemanThenRuns ()
	{
		Application.LoadLevel ("WalkThrough");
		var run = MechRunner ();
		var animator = run.GetComponent<Animator> ();
		run.police = Body ("Policeman");
		run.police.transform.position = At (0, 5);
		Play (0.1f);
		// In WalkThrough the speed is 4, and a yaw of 0 shows the runner heading for the policeman
		// at (0, 5) instead of waypoint (10, 0), which would give 90.
		Assert.Equal (4, animator.GetFloat ("Speed"));
		Assert.Equal (0, run.transform.eulerAngles.y, 2);
		Assert.False (animator.GetBool ("Hit"));
		// One unit from the policeman, Hit is set within a frame. 2.1 s later the policeman's fall
		// flag is on, Hit is cleared and the speed is back to 7.
		run.transform.position = At (0, 4);
		Play (0.02f);
		Assert.True (animator.GetBool ("Hit"));
		Play (2.1f);
		Assert.True (run.police.GetComponent<Animator> ().GetBool ("fall"));
		Assert.False (animator.GetBool ("Hit"));
		Assert.Equal (7, animator.GetFloat ("Speed"));
	}

	[Fact]
	public void FollowerWalksTowardTheDogOnlyWhenFartherThanFifteen ()
	{
		var dog = new GameObject ("Dog") { tag = "Player" };
		// With the dog 20 away, one frame gives a speed parameter of 0.3 and a move of 0.1 along
		// z. With the dog 10 away, the speed is 0 and the follower stays at 0.1.
		dog.transform.position = At (0, 20);
		var animator = Add<Animator> ("Follower");
		animator.gameObject.AddComponent<FollowDog> ();
		Play (0.02f);
		Assert.Equal (0.3f, animator.GetFloat ("speed"));
		Assert.Equal (0.1f, animator.transform.position.z, 4);
		dog.transform.position = At (0, 10);
		Play (0.02f);
		Assert.Equal (0, animator.GetFloat ("speed"));
		Assert.Equal (0.1f, animator.transform.position.z, 4);
	}

	[Fact]
	public void ArrowFacesItsCurrentTarget ()
	{
		var arrow = Add<LookAt> ("Arrow");
		arrow.target = new [] { new GameObject ("East"), new GameObject ("South") };
		// East at (10, 0) gives a yaw of 90 and south at (0, -10) gives 180. Moving the second
		// target to (-10, 0) turns the arrow to 270, so the bearing is taken again each frame.
		arrow.target [0].transform.position = At (10, 0);
		arrow.target [1].transform.position = At (0, -10);
		Play (0.02f);
		Assert.Equal (90, arrow.transform.eulerAngles.y, 2);
		arrow.i = 1;
		Play (0.02f);
		Assert.Equal (180, arrow.transform.eulerAngles.y, 2);
		arrow.target [1].transform.position = At (-10, 0);
		Play (0.02f);
		Assert.Equal (270, arrow.transform.eulerAngles.y, 2);
	}

	[Fact]
	public void CameraEasesToItsTargetAndLooksAtTheEnemyFromOneAndAHalfSecondsIn ()
	{
		Application.LoadLevel ("KillingSomeone");
		var cam = Add<LerpCam> ("Camera");
		cam.target = new GameObject ("CameraSpot");
		cam.target.transform.position = At (0, 10);
		cam.tempEnemy = new GameObject ("Killer").transform;
		cam.tempEnemy.position = At (-100, 0);
		Play (0.02f);
		Assert.Equal (0.4f, cam.transform.position.z, 4);
		Play (1.4f);
		// At 1.42 s Enemy is still null and the camera has not turned. By 1.62 s Enemy holds the
		// killer. From a camera near (0, 10), the bearing to (-100, 0) is about 264 degrees,
		// inside the checked 260 to 270.
		Assert.Null (cam.Enemy);
		Assert.Equal (0, cam.transform.eulerAngles.y);
		Play (0.2f);
		Assert.Same (cam.tempEnemy, cam.Enemy);
		Assert.InRange (cam.transform.eulerAngles.y, 260, 270);
	}

	[Fact]
	public void ThiefWalksToTheZoneStealsAndRunsTwoSecondsLater ()
	{
		Application.LoadLevel ("ThiefCutscene");
		var body = Body ("Thief", "pickpocket", "run", "fall");
		var animation = body.GetComponent<Animation> ();
		var run = body.AddComponent<EnemyRun> ();
		run.enabled = false;
		run.waypoints = Waypoints (At (0, -100));
		var thief = body.AddComponent<ThiefCutscene> ();
		thief.zone = new GameObject ("Zone").transform;
		thief.zone.position = At (0, 50);
		thief.leftStick = DogScene.Hidden ("LeftStick");
		Play (1f);
		Assert.Equal (8, body.transform.position.z, 2);
		body.SendMessage ("OnTriggerEnter", Trigger ("StealZone"));
		Assert.True (animation.IsPlaying ("pickpocket"));
		Assert.Equal (WrapMode.Once, animation.wrapMode);
		// For 1.9 s after the steal the thief holds at z 8 with EnemyRun off. By 2.1 s run loops
		// and EnemyRun is on. The left stick stays hidden until 3.1 s.
		Play (1.9f);
		Assert.Equal (8, body.transform.position.z, 2);
		Assert.False (run.enabled);
		Play (0.2f);
		Assert.True (animation.IsPlaying ("run"));
		Assert.Equal (WrapMode.Loop, animation.wrapMode);
		Assert.True (run.enabled);
		Assert.False (thief.leftStick.activeSelf);
		Play (1f);
		Assert.True (thief.leftStick.activeSelf);
	}
}
