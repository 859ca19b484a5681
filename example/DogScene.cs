// A dog level's scene, set up in code as the level's scene holds it: the UIController and the
// GameManager, the dog with its clips, sounds, buttons, popup and guide arrow, and the suspect it
// sniffs out, with its bag and waypoints.
using UnityEngine;
using UnityEngine.UI;

public class DogScene
{
	public readonly UIController ui;
	public readonly GameManager gameManager;
	public readonly LookAt arrow;
	public readonly DogScript dog;
	public readonly GameObject suspect;

	public DogScene (string level)
	{
		gameManager = Level (level);
		ui = gameManager.uiController;

		// target[0] is set to the suspect once found; target[1] is where the bag or the gun goes.
		arrow = Hidden ("Arrow").AddComponent<LookAt> ();
		arrow.target = new [] { null, new GameObject ("Destination") };

		var dogObject = new GameObject ("Dog") { tag = "Player" };
		var animation = dogObject.AddComponent<Animation> ();
		foreach (var clip in new [] { "start & End Eating", "Attack Jump2", "Jump High2" })
			animation.AddClip (new AnimationClip { name = clip }, clip);
		dogObject.AddComponent<AudioSource> ();
		dogObject.AddComponent<CapsuleCollider> ();
		dog = dogObject.AddComponent<DogScript> ();
		dog.sniff = new AudioClip { name = "sniff" };
		dog.attack = new AudioClip { name = "attack" };
		dog.arrow = arrow.gameObject;
		dog.sniffButton = new GameObject ("SniffButton");
		dog.jumpButton = new GameObject ("JumpButton");
		dog.attackButton = Hidden ("AttackButton");
		dog.UI_inGame = new GameObject ("UI_inGame");
		dog.distanceSlider = new GameObject ("Slider").AddComponent<Slider> ();
		dog.slider = dog.distanceSlider.gameObject;
		dog.poppup = Hidden ("Popup");
		dog.poppupText = new GameObject ("PopupText").AddComponent<Text> ();
		dog.goSound = Sound ("GoSound");
		dog.gotitSound = Sound ("GotItSound");
		dog.gudjobSound = Sound ("GoodJobSound");
		dog.defuseSound = Sound ("DefuseSound");
		dog.gameManager = gameManager;
		dog.DogBaG = Hidden ("DogBag");
		dog.DogBaG.transform.parent = dogObject.transform;
		dog.PickupGun = Hidden ("PickupGun");
		dog.bombCam = Hidden ("BombCam");
		dog.policeman = Hidden ("Policeman");

		suspect = new GameObject ("Suspect") { tag = "TargetItem" };
		suspect.transform.position = new Vector3 (6, 0, 8);
		suspect.AddComponent<Animator> ();
		suspect.AddComponent<Rigidbody> ();
		suspect.AddComponent<CapsuleCollider> ().enabled = false;
		suspect.AddComponent<BoxCollider> ();
		suspect.AddComponent<AudioSource> ();
		new GameObject ("Bag").transform.parent = suspect.transform;
		var run = suspect.AddComponent<EnemyRunMechAnim> ();
		run.enabled = false;
		run.waypoints = new [] { Waypoint (new Vector3 (20, 0, 8), true), Waypoint (new Vector3 (20, 0, 30), false) };
	}

	// Loads the level and sets up what each level holds: the UIController and the GameManager.
	public static GameManager Level (string level)
	{
		Application.LoadLevel (level);
		var ui = new GameObject ("UIController").AddComponent<UIController> ();
		ui.DefuseButton = Hidden ("DefuseButton");
		ui.DefuseText = Hidden ("DefuseText");
		ui.LevelCompletePanel = Hidden ("LevelCompletePanel");
		ui.LevelFailedPanel = Hidden ("LevelFailedPanel");
		var gameManager = new GameObject ("GameManager").AddComponent<GameManager> ();
		gameManager.uiController = ui;
		gameManager.timerTickSound = new GameObject ("TimerTickSound");
		return gameManager;
	}

	public static GameObject Hidden (string name)
	{
		var g = new GameObject (name);
		g.SetActive (false);
		return g;
	}

	static AudioSource Sound (string name)
	{
		return new GameObject (name).AddComponent<AudioSource> ();
	}

	// Only the waypoint the runner heads for has its collider on.
	static Transform Waypoint (Vector3 position, bool on)
	{
		var g = new GameObject ("Waypoint") { tag = "Waypoint" };
		g.transform.position = position;
		g.AddComponent<BoxCollider> ().enabled = on;
		return g.transform;
	}
}
