using SelteMex;
using UnityEngine;
using Xunit;

public class DogTests : Scene
{
	[Fact]
	public void MeetingRoomIsPlayedToTheLevelCompletePanel ()
	{
		AlternateAdCall.LevelSuccess = true;
		var scene = new DogScene ("MeetingRoom");
		var suspect = scene.suspect;
		Play (0.5f);
		scene.dog.Sniff ();
		scene.dog.gameObject.SendMessage ("OnTriggerStay", suspect.GetComponent<BoxCollider> ());
		Play (4.2f);
		Assert.Equal (7f, suspect.GetComponent<Animator> ().GetFloat ("Speed"));
		Assert.Same (suspect, scene.arrow.target [0]);
		Play (0.5f);
		Assert.True (scene.dog.attackButton.activeSelf);

		scene.dog.Attack ();
		scene.dog.gameObject.SendMessage ("OnCollisionEnter", new Collision (suspect));
		Play (0.1f);
		Assert.True (suspect.GetComponent<Animator> ().GetBool ("Fall"));
		Assert.False (scene.ui.LevelCompletePanel.activeSelf);
		Play (2f);
		Assert.True (scene.ui.LevelCompletePanel.activeSelf);
		Assert.Equal (new [] { "LevelSuccess" }, MelrovikAds.requested);
	}
}
