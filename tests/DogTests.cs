/*
 * xUnit tests that each build a level with DogScene, advance the clock with Play, and deliver the
 * contacts physics would report through SendMessage on the dog. They then check the dog, the
 * suspect, the arrow, the panels and the ads asked for. Play, Trigger and At come from the Scene
 * base class. Timed behaviour is pinned by bracketing, with one assertion just before a deadline
 * and one just after it.
 */
using SelteMex;
using UnityEngine;
using Xunit;

public class DogTests : Scene
{
	DogScene scene;
	DogScript dog => scene.dog;
	Animator suspect => scene.suspect.GetComponent<Animator> ();

	/// <summary>
	/// Calls the named handler, private ones too, on each script of the dog object; overlaps and
	/// collisions reach DogScript this way.
	/// </summary>
	void Send (string message, object contact)
	{
		dog.gameObject.SendMessage (message, contact);
	}

	[Fact]
	public void MeetingRoomIsPlayedToTheLevelCompletePanel ()
	{
		scene = new DogScene ("MeetingRoom");
		// The suspect starts running 4.0 to 4.2 s after it is sniffed out, so 4.6 s leaves it
		// running, and 2.1 s covers GameManager's two-second wait.
		Play (0.5f);
		dog.Sniff ();
		Send ("OnTriggerStay", scene.suspect.GetComponent<BoxCollider> ());
		Play (4.6f);
		dog.Attack ();
		Send ("OnCollisionEnter", new Collision (scene.suspect));
		Play (2.1f);
		Assert.True (suspect.GetBool ("Fall"));
		Assert.True (scene.ui.LevelCompletePanel.activeSelf);
		// Asserting exactly one entry needs the static MelrovikAds.requested list to hold nothing
		// from earlier tests when this one starts.
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);
	}

	[Fact]
	public void SniffPlaysForTwoSecondsAndAnEmptySniffSaysNothingFound ()
	{
		scene = new DogScene ("MeetingRoom");
		var animation = dog.GetComponent<Animation> ();
		Play (0.1f);
		dog.Sniff ();
		Assert.True (animation.IsPlaying ("start & End Eating"));
		Assert.Equal (3, animation ["start & End Eating"].speed);
		Assert.Same (dog.sniff, dog.GetComponent<AudioSource> ().clip);
		Assert.True (dog.GetComponent<AudioSource> ().isPlaying);
		// The sniff began at about 0.1 s; it still runs at 2.0 s and is over by 2.2 s, which pins
		// its length near two seconds.
		Play (1.9f);
		Assert.True (dog.isSniffing);
		Play (0.2f);
		Assert.False (dog.isSniffing);
		Assert.Equal ("Nothing found", dog.poppupText.text);
		Assert.True (dog.poppup.activeSelf);
		Play (1.5f);
		Assert.False (dog.poppup.activeSelf);
	}

	[Fact]
	public void SniffIsSilentWithSoundOffQuietOutsideSearchLevelsAndIgnoredDuringTheHighJump ()
	{
		scene = new DogScene ("BombChase");
		var animation = dog.GetComponent<Animation> ();
		AppController.IsSound = false;
		Play (0.1f);
		dog.Sniff ();
		Assert.True (dog.isSniffing);
		Assert.False (dog.GetComponent<AudioSource> ().isPlaying);
		Play (2.1f);
		Assert.False (dog.poppup.activeSelf);

		// In the stub Animation, IsPlaying compares the played clip with the named state's clip,
		// so these two lines make IsPlaying("Jump High2") true.
		animation.clip = animation ["Jump High2"].clip;
		animation.Play ();
		dog.Sniff ();
		dog.Attack ();
		Assert.False (dog.isSniffing);
		Assert.False (dog.isAttacking);
	}

	[Fact]
	public void SniffedSuspectBecomesTheEnemyAndRunsFourSecondsLater ()
	{
		scene = new DogScene ("MeetingRoom");
		var run = scene.suspect.GetComponent<EnemyRunMechAnim> ();
		Play (0.1f);
		// Without a sniff under way, overlapping the suspect leaves its tag unchanged.
		Send ("OnTriggerStay", scene.suspect.GetComponent<BoxCollider> ());
		Assert.Equal ("TargetItem", scene.suspect.tag);

		dog.Sniff ();
		Send ("OnTriggerStay", scene.suspect.GetComponent<BoxCollider> ());
		Assert.Equal ("Enemy", scene.suspect.tag);
		Assert.Same (scene.suspect.transform, dog.Enemy);
		Assert.Same (run, dog.enemyRun);
		Assert.Equal (RigidbodyConstraints.FreezeRotation, scene.suspect.GetComponent<Rigidbody> ().constraints);
		Assert.Null (scene.suspect.transform.FindChild ("Bag"));
		// The contact came at about 0.1 s, so the runner is still off at 4.0 s and on by 4.2 s.
		Play (3.9f);
		Assert.False (run.enabled);
		Assert.False (scene.arrow.gameObject.activeSelf);
		Play (0.2f);
		Assert.True (run.enabled);
		Assert.False (scene.suspect.GetComponent<BoxCollider> ().enabled);
		Assert.True (scene.arrow.gameObject.activeSelf);
		Assert.Same (scene.suspect, scene.arrow.target [0]);
		Assert.Equal ("Follow and catch the criminal.", dog.poppupText.text);
		Assert.True (dog.goSound.isPlaying);
		Assert.True (dog.sniffButton.activeSelf);
		Play (0.5f);
		Assert.False (dog.sniffButton.activeSelf);
		Assert.False (dog.jumpButton.activeSelf);
		Assert.True (dog.attackButton.activeSelf);
	}

	[Fact]
	public void SniffedBagIsOnTheDogAfterTwoSecondsAndTheArrowPointsOn ()
	{
		scene = new DogScene ("SniffBag");
		var bag = Trigger ("BagItem");
		Play (0.1f);
		dog.Sniff ();
		// The bag is overlapped twice, a second apart; it is still there at 2.2 s and gone by 2.4
		// s.
		Send ("OnTriggerStay", bag);
		Play (1f);
		Send ("OnTriggerStay", bag);
		Play (1.1f);
		Assert.True (bag.gameObject.activeSelf);
		Play (0.2f);
		Assert.False (bag.gameObject.activeSelf);
		Assert.True (dog.DogBaG.activeInHierarchy);
		Assert.True (dog.gotitSound.isPlaying);
		Assert.True (scene.arrow.gameObject.activeSelf);
		Assert.Equal (1, scene.arrow.i);
		Assert.False (dog.slider.activeSelf);
		// The got-it sound ends and the bag is not picked up a second time.
		dog.gotitSound.Stop ();
		Play (1f);
		Assert.False (dog.gotitSound.isPlaying);
	}

	[Fact]
	public void AttackLastsHalfASecondAndItsCatchCompletesTheLevelOnce ()
	{
		scene = new DogScene ("KillingSomeone");
		scene.suspect.tag = "Enemy";
		Play (0.1f);
		// A contact while the dog is not attacking does not fell the suspect.
		Send ("OnCollisionEnter", new Collision (scene.suspect));
		Assert.False (suspect.GetBool ("Fall"));
		dog.Attack ();
		Play (0.6f);
		Assert.False (dog.isAttacking);

		suspect.SetBool ("Walk", true);
		dog.Attack ();
		Send ("OnCollisionEnter", new Collision (scene.suspect));
		Send ("OnCollisionStay", new Collision (scene.suspect));
		Assert.True (suspect.GetBool ("Fall"));
		Assert.False (suspect.GetBool ("Walk"));
		Assert.False (scene.gameManager.allowTimer);
		Assert.False (dog.UI_inGame.activeSelf);
		Assert.False (scene.gameManager.timerTickSound.activeSelf);
		// The yaw is still 0 right after the catch; 2.1 s later it is 36.87, atan2(6, 8) in
		// degrees, facing from the origin toward the suspect at (6, 0, 8).
		Assert.Equal (0, dog.transform.eulerAngles.y);
		Play (2.1f);
		Assert.Equal (36.87f, dog.transform.eulerAngles.y, 2);
		// Both the Enter and the Stay contact happened, yet only one LevelSuccess is expected.
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);
	}

	[Fact]
	public void HiJackedEnemyIsToldItIsCaughtOnContactAndFallsOnStay ()
	{
		scene = new DogScene ("HiJacked");
		dog.Enemy = scene.suspect.transform;
		scene.suspect.tag = "Enemy";
		Play (0.1f);
		dog.Attack ();
		// In HiJacked the first contact only marks the runner caught; the fall waits for
		// OnCollisionStay.
		Send ("OnCollisionEnter", new Collision (scene.suspect));
		Assert.True (dog.enemyRun.caught);
		Assert.False (suspect.GetBool ("Fall"));
		Send ("OnCollisionStay", new Collision (scene.suspect));
		Assert.True (suspect.GetBool ("Fall"));
	}

	[Fact]
	public void ReachingTheBombShowsThePolicemanAndEndsTheChase ()
	{
		scene = new DogScene ("BombChase");
		var bomb = Trigger ("Bomb");
		Play (0.1f);
		Send ("OnTriggerEnter", bomb);
		Assert.True (dog.bombCam.activeSelf);
		Assert.True (dog.policeman.activeSelf);
		Assert.False (dog.UI_inGame.activeSelf);
		Assert.False (scene.gameManager.allowTimer);
		Assert.False (dog.GetComponent<CapsuleCollider> ().enabled);
		Assert.False (bomb.enabled);
		Assert.True (dog.gudjobSound.isPlaying);
	}

	[Fact]
	public void PickedGunCompletesSniffGunOnceAtTheEndPoint ()
	{
		scene = new DogScene ("SniffGun");
		var gun = Trigger ("Gun");
		var end = Trigger ("EndPoint");
		Play (0.1f);
		Send ("OnTriggerEnter", end);
		Assert.False (scene.ui.LevelCompletePanel.activeSelf);
		Send ("OnTriggerEnter", gun);
		Assert.False (gun.gameObject.activeSelf);
		Assert.True (dog.PickupGun.activeSelf);
		Assert.Equal (1, scene.arrow.i);
		// A second arrival must not ask for a second ad, and with no frame played the panel has to
		// show at once.
		Send ("OnTriggerEnter", end);
		Send ("OnTriggerEnter", end);
		Assert.True (scene.ui.LevelCompletePanel.activeSelf);
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);
		Assert.False (dog.UI_inGame.activeSelf);
		Assert.False (scene.gameManager.allowTimer);
	}

	[Fact]
	public void GunBroughtToThePolicemanStartsTheDefuse ()
	{
		scene = new DogScene ("BombDefuse");
		var police = Trigger ("PoliceMan");
		var plantBomb = police.gameObject.AddComponent<Animator> ();
		// Both parts start hidden under the policeman; the contact is expected to show them and
		// detach them from it.
		var parts = new [] { DogScene.Hidden ("BombDefuse"), DogScene.Hidden ("Bag") };
		foreach (var part in parts)
			part.transform.parent = police.transform;
		Play (0.1f);
		Send ("OnTriggerEnter", Trigger ("Gun"));
		Send ("OnTriggerEnter", police);
		foreach (var part in parts) {
			Assert.True (part.activeSelf);
			Assert.Null (part.transform.parent);
		}
		Assert.True (plantBomb.GetBool ("PlantBomb"));
		Assert.True (scene.ui.DefuseButton.activeSelf);
		Assert.True (scene.ui.DefuseText.activeSelf);
		Assert.False (scene.arrow.gameObject.activeSelf);
		Assert.False (dog.defuseSound.isPlaying);
		Play (2.1f);
		Assert.True (dog.defuseSound.isPlaying);
	}

	[Fact]
	public void EnemySightAndThiefZoneWakeTheEnemy ()
	{
		scene = new DogScene ("PoliceShooting");
		dog.Enemy = scene.suspect.transform;
		Play (0.1f);
		Send ("OnTriggerEnter", Trigger ("EnemySight"));
		Assert.True (dog.enemyRun.dogSpotted);
		suspect.SetBool ("PlantBomb", true);
		Send ("OnTriggerEnter", Trigger ("ThiefZone"));
		Assert.False (suspect.GetBool ("PlantBomb"));
		Assert.True (dog.enemyRun.enabled);
	}

	[Fact]
	public void AfterASniffInBombChaseTheSliderShowsTheBombsDistance ()
	{
		scene = new DogScene ("BombChase");
		dog.bomb = new GameObject ("Bomb").transform;
		dog.bomb.position = At (0, 143);
		Play (0.1f);
		Assert.Equal (0, dog.distanceSlider.value);
		dog.Sniff ();
		Play (0.02f);
		Assert.Equal (0.8f, dog.distanceSlider.value, 4);
		// Moving the dog from the origin to At(0, 71.5), half of the bomb's At(0, 143), raises the
		// value from 0.8 to 0.9.
		dog.transform.position = At (0, 71.5f);
		Play (0.02f);
		Assert.Equal (0.9f, dog.distanceSlider.value, 4);
	}
}
