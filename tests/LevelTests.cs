/*
 * Checks level-flow scripts: alternating ad slots, the level countdown, the bomb defuse meter, the
 * wall runner, the prison trigger, the distance slider, the train stop and the wheel drive. Most
 * tests build a level through DogScene and drive frames with Play. They then read the complete and
 * fail panels and the list of recorded ad requests, which the base class empties before each test.
 * In several tests the result panel is expected about two seconds after the deciding event.
 */
using System;
using System.IO;
using SelteMex;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Scene
{
	[Fact]
	public void EachScreenAlternatesBetweenItsPrimaryAndAlternateSlot ()
	{
		// Two calls per screen record the primary slot, then the alternate one. Shop adds no
		// request. PauseMainMenu, coming after MainMenu's two calls, records the primary MainMenu
		// slot again.
		foreach (var place in new [] { "MainMenu", "LevelSelection", "Gameplay", "Pause", "LevelSuccess", "LevelFail", "AdFail", "Shop" }) {
			AlternateAdCall.CallInterstitialAd (place);
			AlternateAdCall.CallInterstitialAd (place);
		}
		AlternateAdCall.CallInterstitialAd ("PauseMainMenu");
		Assert.Equal (new [] { "MainMenu", "MainMenuAlternate", "LevelSelection", "LevelSelectionAlternate",
			"Gameplay", "GameplayAlternate", "Pause", "PauseAlternate", "LevelSuccess", "LevelSuccessAlternate",
			"LevelFail", "LevelFailAlternate", "AdFail", "AdFailAlternate", "MainMenu" }, MelrovikAds.requested);
	}

	[Fact]
	public void CountdownRunsOnlyWhileAllowedAndFailsTheLevelAtZero ()
	{
		var gameManager = DogScene.Level ("MeetingRoom");
		gameManager.levelTime = 1;
		gameManager.allowTimer = false;
		// With allowTimer off, 75 frames leave levelTime at 1. Once it is allowed, the timer still
		// runs at 0.9 s and has stopped by 1.1 s.
		Play (1.5f);
		Assert.Equal (1, gameManager.levelTime);
		gameManager.allowTimer = true;
		Play (0.9f);
		Assert.True (gameManager.allowTimer);
		Play (0.2f);
		Assert.False (gameManager.allowTimer);
		// The fail panel shows between 1.9 and 2.1 s after the timer stopped, with a single
		// LevelFail request.
		Play (1.9f);
		Assert.False (gameManager.uiController.LevelFailedPanel.activeSelf);
		Play (0.2f);
		Assert.True (gameManager.uiController.LevelFailedPanel.activeSelf);
		Assert.False (gameManager.uiController.LevelCompletePanel.activeSelf);
		Assert.Equal (new [] { "LevelFail" }, MelrovikAds.requested);
	}

	[Fact]
	public void DefuseMeterFillsInAHundredAndTwelveFramesAndCompletesTheLevelOnce ()
	{
		var gameManager = DogScene.Level ("BombDefuse");
		var police = Add<Animator> ("Policeman");
		police.SetBool ("PlantBomb", true);
		var defuse = Add<DefuseScript> ("DefuseMeter");
		defuse._image = defuse.gameObject.AddComponent<Image> ();
		defuse._image.fillAmount = 0;
		defuse.gameObject.AddComponent<AudioSource> ().Play ();
		defuse.uiController = gameManager.uiController;
		defuse.PoliceMan = police.gameObject;
		defuse.Bomb = new GameObject ("Bomb");
		defuse.defuseButton = new GameObject ("DefuseButton");
		// 111 * 0.02 rounds back to exactly 111 frames, one short of defusing. The 112th frame
		// defuses, shows the complete panel and hides the bomb, button and meter.
		Play (111 * 0.02f);
		Assert.False (defuse.isDefused);
		Play (0.02f);
		Assert.True (defuse.isDefused);
		Assert.True (gameManager.uiController.LevelCompletePanel.activeSelf);
		Assert.False (police.GetBool ("PlantBomb"));
		Assert.False (defuse.Bomb.activeSelf);
		Assert.False (defuse.defuseButton.activeSelf);
		Assert.False (defuse.gameObject.activeSelf);
		Assert.False (defuse.GetComponent<AudioSource> ().isPlaying);
		// Within 1.1 s the LevelSuccess request is recorded and the policeman's Animator is gone.
		Play (1.1f);
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);
		Assert.Null (police.GetComponent<Animator> ());
	}

	// The wall runner: its animator, the EnemyRunMechAnim it drives and the run script.
	static run Runner (DogScene scene)
	{
		var runner = Add<Animator> ("Runner");
		runner.gameObject.AddComponent<EnemyRunMechAnim> ().waypoints = new [] { new GameObject ("Waypoint").transform };
		var run = runner.gameObject.AddComponent<run> ();
		run.dog = scene.dog.gameObject;
		run.gm = scene.gameManager;
		return run;
	}

	[Fact]
	public void WallRunnerStopsToClimbAndFailsTheLevelAtTheTop ()
	{
		var scene = new DogScene ("Wall");
		var run = Runner (scene);
		var animator = run.GetComponent<Animator> ();
		Play (0.1f);
		// Touching the bottom sets Speed to 0, turns EnemyRunMechAnim off and starts Climb, and it
		// stays off 0.1 s later. The top trigger swaps Climb for Jump, and the level fails 2.1 s
		// later.
		run.gameObject.SendMessage ("OnTriggerEnter", Add<BoxCollider> ("WallBottom"));
		Assert.Equal (0, animator.GetFloat ("Speed"));
		Assert.False (run.GetComponent<EnemyRunMechAnim> ().enabled);
		Assert.True (animator.GetBool ("Climb"));
		Play (0.1f);
		Assert.False (run.GetComponent<EnemyRunMechAnim> ().enabled);
		run.gameObject.SendMessage ("OnTriggerEnter", Add<BoxCollider> ("WallTop"));
		Assert.False (animator.GetBool ("Climb"));
		Assert.True (animator.GetBool ("Jump"));
		Play (2.1f);
		Assert.True (scene.ui.LevelFailedPanel.activeSelf);
	}

	[Fact]
	public void WallRunnerFallsOnlyWhenTheDogAttacksIt ()
	{
		var scene = new DogScene ("Wall");
		var run = Runner (scene);
		var dog = scene.dog.GetComponent<CapsuleCollider> ();
		Play (0.1f);
		// A stay by the dog before it attacks leaves Fall off. After Attack and one frame, the
		// same message sets it. A third stay still yields only one LevelSuccess request.
		run.gameObject.SendMessage ("OnTriggerStay", dog);
		Assert.False (run.GetComponent<Animator> ().GetBool ("Fall"));
		scene.dog.Attack ();
		Play (0.02f);
		run.gameObject.SendMessage ("OnTriggerStay", dog);
		Assert.True (run.GetComponent<Animator> ().GetBool ("Fall"));
		Play (0.02f);
		run.gameObject.SendMessage ("OnTriggerStay", dog);
		Play (2.1f);
		Assert.True (scene.ui.LevelCompletePanel.activeSelf);
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);
	}

	[Fact]
	public void PrisonLogsATargetItemEntering ()
	{
		var prison = Add<prison> ("Prison");
		var log = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (log);
		// Console output is restored in finally, so an exception cannot leave later tests writing
		// into the StringWriter. Only the TargetItem entry writes a line.
		try {
			prison.gameObject.SendMessage ("OnTriggerEnter", Add<BoxCollider> ("Dog", "Player"));
			prison.gameObject.SendMessage ("OnTriggerEnter", Add<BoxCollider> ("Suspect", "TargetItem"));
		} finally {
			Console.SetOut (console);
		}
		Assert.Equal ("prison" + Environment.NewLine, log.ToString ());
	}

	[Fact]
	public void DistanceSliderAndTheDogsVolumeFollowTheGap ()
	{
		var dog = Add<AudioSource> ("Dog");
		dog.volume = 0.5f;
		dog.transform.position = At (0, 25);
		var gap = Add<distance> ("Thief");
		gap.dog = dog.gameObject;
		gap.s = DogScene.Hidden ("Slider").AddComponent<Slider> ();
		// At 25 away the slider reads 0.75, and at 20 away it reads 0.8; both fit one minus the
		// gap over 100. Volume goes from 0.5 to 0.495 on the first frame, back to 0.5 on the frame
		// the dog comes 5 closer, and to 0.495 on the next frame with the gap unchanged.
		Play (0.02f);
		Assert.True (gap.s.gameObject.activeSelf);
		Assert.Equal (0.75f, gap.s.value, 4);
		Assert.Equal (0.495f, dog.volume, 4);
		dog.transform.position = At (0, 20);
		Play (0.02f);
		Assert.Equal (0.8f, gap.s.value, 4);
		Assert.Equal (0.5f, dog.volume, 4);
		Play (0.02f);
		Assert.Equal (0.495f, dog.volume, 4);
	}

	[Fact]
	public void TrainCompletesOnceStoppedAtTheStopPointAndFailsOnAnObstacle ()
	{
		var gameManager = DogScene.Level ("Train");
		var body = Add<Rigidbody> ("Train");
		body.gameObject.AddComponent<TrainScript> ().gameManager = gameManager;
		var stop = Trigger ("TrainStopPoint");
		// A stay at speed 2 completes nothing within 2.1 s. At speed 0.5, two stays complete the
		// level with one LevelSuccess request.
		Play (0.1f);
		body.velocity = At (0, 2);
		body.gameObject.SendMessage ("OnTriggerStay", stop);
		Play (2.1f);
		Assert.Empty (MelrovikAds.requested);
		body.velocity = At (0, 0.5f);
		body.gameObject.SendMessage ("OnTriggerStay", stop);
		body.gameObject.SendMessage ("OnTriggerStay", stop);
		Play (2.1f);
		Assert.True (gameManager.uiController.LevelCompletePanel.activeSelf);
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);

		// Even after completion, an Obstacle-tagged collision shows the fail panel 2.1 s later.
		body.gameObject.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("Rock") { tag = "Obstacle" }));
		Play (2.1f);
		Assert.True (gameManager.uiController.LevelFailedPanel.activeSelf);
	}

	[Fact]
	public void WheelTorqueFollowsTheSpeedSlider ()
	{
		DogScene.Level ("Wheel");
		var slider = Add<Slider> ("Slider");
		var wheel = Add<Rigidbody> ("Wheel");
		var drive = wheel.gameObject.AddComponent<Drive_Wheel> ();
		// The spin that one frame's torque gives the wheel from rest: torque times 0.02 s.
		Func<float> spin = () => {
			wheel.angularVelocity = new Vector3 ();
			Host.Frame (0.02f);
			return wheel.angularVelocity.x;
		};
		Assert.Equal (0, spin ());
		Assert.Same (slider, drive.speedSlider);
		Assert.Equal (8, wheel.gameObject.layer);
		Assert.True (Physics.GetIgnoreLayerCollision (0, 8));
		Assert.False (Physics.GetIgnoreLayerCollision (8, 8));
		Assert.Equal (50, wheel.maxAngularVelocity);

		slider.value = 0.5f;
		Play (1f);
		// At slider 0.5 a frame's spin is 4 after 1 s and 8 after 3 s, a torque of 200 then 400,
		// so the push grows while the slider is held.
		Assert.Equal (4, spin (), 3);
		Play (2f);
		Assert.Equal (8, spin (), 3);
		slider.value = 0.25f;
		// After each slider change one reading is discarded. The next gives 4 for 0.25 and 0 for
		// 0.
		spin ();
		Assert.Equal (4, spin (), 3);
		slider.value = 0;
		spin ();
		Assert.Equal (0, spin ());
	}
}
