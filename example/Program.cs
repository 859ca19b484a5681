// Plays the MeetingRoom level as the host does: the scene set up in code, frames advanced, the
// player's presses made and the contacts that physics would report delivered. Each step is printed
// from the objects' own state as it happens.
using System;
using System.Collections.Generic;
using System.Linq;
using SelteMex;
using UnityEngine;

var scene = new DogScene ("MeetingRoom");
var dog = scene.dog;
var animation = dog.GetComponent<Animation> ();
var suspect = scene.suspect;
var animator = suspect.GetComponent<Animator> ();
var seen = new HashSet<string> ();

void Note (bool happened, Func<string> step)
{
	if (!happened)
		return;
	var text = step ();
	if (seen.Add (text))
		Console.WriteLine ($"{Time.time,5:F2}s  {text}");
}

void Play (float seconds)
{
	for (var end = Time.time + seconds - 0.001f; Time.time < end;) {
		Host.Frame (0.02f);
		Note (dog.isSniffing, () => $"the dog sniffs: \"{animation.clip.name}\" at speed {animation [animation.clip.name].speed}, sound {dog.GetComponent<AudioSource> ().isPlaying}");
		Note (suspect.tag == "Enemy", () => $"the suspect is found: tag {suspect.tag}, bag detached {suspect.transform.FindChild ("Bag") == null}, rigidbody {suspect.GetComponent<Rigidbody> ().constraints}");
		Note (animator.GetFloat ("Speed") > 0, () => $"the suspect runs: Speed {animator.GetFloat ("Speed")}, box collider on {suspect.GetComponent<BoxCollider> ().enabled}");
		Note (scene.arrow.transform.eulerAngles.y > 0, () => $"the arrow points at {scene.arrow.target [0].name}: yaw {scene.arrow.transform.eulerAngles.y:F1}");
		Note (dog.poppup.activeSelf, () => $"popup: \"{dog.poppupText.text}\"");
		Note (dog.attackButton.activeSelf, () => $"the attack button shows; sniff shown {dog.sniffButton.activeSelf}, jump shown {dog.jumpButton.activeSelf}");
		Note (dog.isAttacking, () => $"the dog attacks: \"{animation.clip.name}\"");
		Note (animator.GetBool ("Fall"), () => $"the suspect is caught and falls: kinematic {suspect.GetComponent<Rigidbody> ().isKinematic}, timer running {scene.gameManager.allowTimer}");
		Note (scene.ui.LevelCompletePanel.activeSelf, () => $"the level-complete panel shows; interstitial asked for: {MelrovikAds.requested.LastOrDefault ()}");
	}
}

Console.WriteLine ($"Level {Application.loadedLevelName}: the dog at {dog.transform.position}, the suspect at {suspect.transform.position}");
Play (0.5f);
dog.Sniff ();
Play (0.2f);
// The dog's sniffing trigger overlaps the suspect.
dog.gameObject.SendMessage ("OnTriggerStay", suspect.GetComponent<BoxCollider> ());
Play (5f);
// The player runs the dog up to the suspect and presses attack; the two bodies touch.
dog.transform.position = suspect.transform.position - new Vector3 (0, 0, 1);
dog.Attack ();
dog.gameObject.SendMessage ("OnCollisionEnter", new Collision (suspect));
Play (3f);
