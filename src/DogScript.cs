/*
 * Drives the player dog. Sniff and Attack play legacy animations and open short timed windows:
 * isSniffing lasts 2 s and isAttacking 0.5 s. The trigger and collision handlers check these
 * windows before they act. Sniffing inside a TargetItem trigger turns that object into the chased
 * enemy, and ItemFoundBool later starts its EnemyRunMechAnim and points the arrow at it. Sniffing
 * at a BagItem sets isGunPicked through BagFound. Attacking an object tagged Enemy, or reaching
 * the bomb, policeman or end point under the matching conditions, stops the gameManager timer,
 * sets ended and hands off to level completion, the defuse UI or the bomb camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DogScript : MonoBehaviour {

	public Image Meter;

	public bool GameEnd; 
	private bool isDone;

	private float DistanceMeter; TouchController leftStick;

	public bool ended;

	public GameObject arrow;
	public GameObject slider;
	public GameObject sniffButton;
	public GameObject attackButton;
	public GameObject jumpButton;

	public GameObject UI_inGame;
	public GameObject bombCam;
	public GameObject policeman;

	public AudioClip sniff;
	public AudioClip attack;
	public AudioClip bark;
	
	private Transform _transform;
	public Slider distanceSlider;

	 /// <summary>
	 /// Turned on by Sniff in the BombChase and KillingSomeone scenes. While it is true, Update
	 /// recomputes distanceSlider every frame.
	 /// </summary>
	 bool updateSlider;

	// Use this for initialization
	void Start ()
	{
		GameEnd=false;
		ended = false;
		_transform = GetComponent<Transform> ();
		updateSlider = false;
		isAttacking = false;
		itemFound = false;
		isSniffing = false;
		
		// When Enemy is already assigned, enemyRun is taken from it here. Otherwise both are
		// filled in by OnTriggerStay once a sniffed TargetItem is found.
		if (Enemy)
		{
			enemyRun =	Enemy.gameObject.GetComponent<EnemyRunMechAnim>();
			Debug.Log("Enemy name "+Enemy.name);
		}
	}

	void LateUpdate() {
	}

	// Update is called once per frame
	void Update ()
	{
		SliderUpdate ();
	}
	
	
	void OnTriggerEnter(Collider col){
		// Turns off the dog's capsule and the bomb's collider so this hand-off to the bomb camera
		// and policeman happens once.
		if (col.CompareTag ("Bomb")) {
			gudjobSound.Play();
			ended = true;
			GetComponent<CapsuleCollider>().enabled = false;
			UI_inGame.SetActive(false);
			bombCam.SetActive(true);
			policeman.SetActive(true);
			col.GetComponent<Collider>().enabled = false;
			
			gameManager.allowTimer = false;
		}
		if (col.CompareTag ("EnemySight")) {
			Debug.Log ("trig");
			// Needs enemyRun to be set, from Start or from OnTriggerStay, or this throws
			// NullReferenceException.
			enemyRun.dogSpotted = true;
			
		}
		
		if (col.CompareTag ("ThiefZone")) {
			Enemy.GetComponent<Animator>().SetBool("PlantBomb",false);
			Enemy.GetComponent<EnemyRunMechAnim> ().enabled = true;
		}
		
		if (col.CompareTag ("Gun")) {
			col.gameObject.SetActive (false);
			PickupGun.SetActive(true);
			
			isGunPicked = true;
			arrow.GetComponent<LookAt> ().i = 1;
			
		}
		// Completes the level only in the SniffGun scene, only after the gun is picked, and isDone
		// stops a second entry from completing it again.
		if (col.CompareTag ("EndPoint") && isGunPicked == true
			&& Application.loadedLevelName == "SniffGun"
			&& isDone == false) {
			print ("Count");
			gameManager.allowTimer = false;
			ended = true;
			DogBaG.SetActive (false);
			UI_inGame.SetActive (false);
			isDone = true;
			FindObjectOfType<UIController> ().LevelComplete ();
		}
		
		// Runs only after a gun or bag has been picked up. It hides the in-game UI, starts the
		// policeman's PlantBomb animation and shows the defuse button and text.
		if (col.CompareTag ("PoliceMan") && isGunPicked == true) {
			gudjobSound.Play();

			if (defuseSound)
				StartCoroutine(PlayDefuseSound());


			arrow.SetActive(false);

			if (col.gameObject.transform.FindChild("BombDefuse")) {
				col.gameObject.transform.FindChild("BombDefuse").gameObject.SetActive(true);
				// Setting parent to null keeps the child's world position while freeing it from
				// the policeman's animated transform. The same happens to Bag, which must exist
				// whenever BombDefuse does.
				col.gameObject.transform.FindChild("BombDefuse").parent = null;
				
				col.gameObject.transform.FindChild("Bag").gameObject.SetActive(true);
				col.gameObject.transform.FindChild("Bag").parent = null;
				
			}
			
			ended = true;
			
			gameManager.allowTimer = false;
			
			DogBaG.SetActive (false);
			UI_inGame.SetActive (false);
			
			col.gameObject.GetComponent<Animator> ().SetBool ("PlantBomb", true);
			
			// Needs a scene object named exactly "UIController" that carries the UIController
			// component.
			GameObject.Find ("UIController").GetComponent<UIController> ().DefuseButton.SetActive (true);
			GameObject.Find ("UIController").GetComponent<UIController> ().DefuseText.SetActive (true);
		}
	}
	
	IEnumerator PlayDefuseSound()
	{
		// Delays the defuse sound 2 s so it follows the gudjobSound played on entry.
		yield return new WaitForSeconds(2f);
		defuseSound.Play();
		
	}
	public AudioSource goSound;
	public AudioSource gotitSound;
	public AudioSource gudjobSound;
	public AudioSource defuseSound;
	
	/// <summary>
	/// Runs on every physics step while the dog stays inside a trigger, so detection happens only
	/// when a step falls inside the 2 s sniff window.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if (col.CompareTag ("TargetItem")) {
			Debug.Log("Mil Gaya?");
			if (isSniffing) {
				Debug.Log("Ek Minute");
				
				itemFound = true;
				StartCoroutine(ItemFoundBool());
				
				col.transform.FindChild("Bag").parent = null;
				tempEnemy = col.gameObject;
				
				col.GetComponent<CapsuleCollider>().enabled = true;
				// The None assignment is replaced at once, so the body ends up with rotation
				// frozen and position free, letting physics move it.
				col.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				col.gameObject.GetComponent<Rigidbody>().constraints =  
					RigidbodyConstraints.FreezeRotation;
				Enemy = col.gameObject.transform;
				// Retagging to "Enemy" is what OnCollisionEnter and OnCollisionStay look for, so
				// only after this can an attack catch it.
				Enemy.gameObject.tag = "Enemy";
				enemyRun = Enemy.GetComponent<EnemyRunMechAnim>();

			}
		}else 		if (col.CompareTag ("BagItem")) {
			Debug.Log("Bag Gaya?");
			if (isSniffing && tempBag != col.gameObject) {
				Debug.Log("Ek Minute");

				tempBag = col.gameObject;
				
				// BagFound starts once for each bag, however long the dog stays in its trigger.
				StartCoroutine(BagFound());
			}
		}
	}

	GameObject tempBag;

	/// <summary>
	/// Waits 2.2 s, then acts on tempBag as it is at that moment. Setting isGunPicked here unlocks
	/// the PoliceMan and EndPoint triggers.
	/// </summary>
	IEnumerator BagFound() {
		yield return new WaitForSeconds (2.2f);

		gotitSound.Play();		
		
		DogBaG.SetActive(true);
		tempBag.SetActive(false);
		
		isGunPicked = true;
		arrow.SetActive(true);
		slider.SetActive(false);
		arrow.GetComponent<LookAt>().i = 1;
		

	}

	/// <summary>
	/// Acts only inside the 0.5 s attack window. In the two named scenes the enemy's Animator is
	/// set to fall directly; elsewhere enemyRun.caught is set, and EnemyRunMechAnim turns that into
	/// its fall. The ended guard starts gameManager's LevelComplete coroutine just once.
	/// </summary>
	void OnCollisionEnter(Collision col){
		print ("collision enter");
	
		if (col.gameObject.CompareTag ("Enemy")) {
			Debug.Log ("coll");
			if (isAttacking) {
				Debug.Log ("coll2");
				if (Application.loadedLevelName == "KillingSomeone" || Application.loadedLevelName == "PoliceShooting") {
					col.gameObject.GetComponent<Animator> ().SetBool ("Walk", false);
					col.gameObject.GetComponent<Animator> ().SetBool ("Shooting", false);
					col.gameObject.GetComponent<Animator> ().SetBool ("Fall", true);

				}
				else {
					enemyRun.caught = true;
				}

				gameManager.allowTimer = false;
				tempEnemy = col.gameObject;
					StartCoroutine("lookAtEnemy");
					UI_inGame.SetActive (false);
				gameManager.timerTickSound.SetActive(false);
				gotitSound.Play();		
				if (!ended) {
						// Pulls the dog 5% of the way toward the enemy. At a distance of 10 units
						// this moves it 0.5 units closer.
						transform.position = Vector3.Lerp (transform.position, col.transform.position, 0.05f);
						gameManager.StartCoroutine("LevelComplete");
						ended = true;
					}
			} 
		}		
	}

	/// <summary>
	/// Mirrors OnCollisionEnter so a contact that began before the attack window opened still
	/// counts. This version adds the HiJacked scene to the direct-fall case and leaves the tick and
	/// gotit sounds alone.
	/// </summary>
	void OnCollisionStay(Collision col){
		print ("collision stay");
		
		if (col.gameObject.CompareTag ("Enemy")) {
			Debug.Log ("collstay");
			
			if (isAttacking) {
				Debug.Log ("collstay2");
				if (Application.loadedLevelName == "KillingSomeone" || Application.loadedLevelName == "PoliceShooting" || Application.loadedLevelName == "HiJacked") {
					col.gameObject.GetComponent<Animator> ().SetBool ("Walk", false);
					col.gameObject.GetComponent<Animator> ().SetBool ("Shooting", false);
					col.gameObject.GetComponent<Animator> ().SetBool ("Fall", true);
					
				}
				else {
					enemyRun.caught = true;
				}

				gameManager.allowTimer = false;
				StartCoroutine("lookAtEnemy");
				UI_inGame.SetActive (false);
				
				tempEnemy = col.gameObject;
				if (!ended) {
					transform.position = Vector3.Lerp (transform.position, col.transform.position, 0.05f);
					gameManager.StartCoroutine("LevelComplete");
					ended = true;
				}
			} 
		}		
	}


	/// <summary>
	/// After 2 s the dog faces tempEnemy. Then the x and z rotation is zeroed so it turns only
	/// around the vertical axis and stays upright.
	/// </summary>
	IEnumerator lookAtEnemy() {
		yield return new WaitForSeconds (2f);
		print ("LOOOKIINNANGG ATTTTT");
		gameObject.transform.LookAt (tempEnemy.transform);
		gameObject.transform.eulerAngles = new Vector3 (0, gameObject.transform.eulerAngles.y, 0);
	}
	IEnumerator LvlComp() {
		yield return new WaitForSeconds(5);
		gameManager.StartCoroutine("LevelComplete");
	}
	GameObject tempEnemy;


	/// <summary>
	/// Ignored while "Jump High2" is playing. The eating clip runs at triple speed, and SniffBool
	/// closes the sniff window 2 s later.
	/// </summary>
	public void Sniff()
	{
	
		if ((GetComponent<Animation> ().IsPlaying (GetComponent<Animation> () ["Jump High2"].name)))
			return;


		if (Application.loadedLevelName == "BombChase" || Application.loadedLevelName == "KillingSomeone") {
			updateSlider = true;
		}
		GetComponent<AudioSource> ().clip = sniff;
		
		if (AppController.IsSound)
			GetComponent<AudioSource> ().Play ();
		
		isSniffing = true;
		GetComponent<Animation> ().clip = GetComponent<Animation> () ["start & End Eating"].clip;
		GetComponent<Animation> () ["start & End Eating"].speed = 3;
		GetComponent<Animation> ().Play ();

		StartCoroutine (SniffBool ());
	}
	
	/// <summary>
	/// Ignored when the dog is inactive or mid-jump. AttackBool closes the attack window 0.5 s
	/// later.
	/// </summary>
	public void Attack()
	{
		if (!gameObject.activeInHierarchy)
			return;

		if ((GetComponent<Animation> ().IsPlaying (GetComponent<Animation> () ["Jump High2"].name)))
			return;
		
		isAttacking = true;
		
		GetComponent<AudioSource> ().clip = attack;
		if (AppController.IsSound)
			GetComponent<AudioSource> ().Play ();
		
		
		GetComponent<Animation> ().clip = GetComponent<Animation> () ["Attack Jump2"].clip;
		GetComponent<Animation> () ["Attack Jump2"].speed = 1;
		GetComponent<Animation> ().Play ();
		
		StartCoroutine (AttackBool ());
}

	public void SliderUpdate() {
		if(updateSlider)
		{
			
			// Fills the slider as the dog nears the bomb. With maxValue 1 and a distance of 357.5,
			// the value is 1 - 0.5 = 0.5. At distance 0 it reaches maxValue.
			distanceSlider.value = distanceSlider.maxValue - Vector3.Distance(_transform.position,bomb.position) / 715f;
		}
	}

IEnumerator SliderUpdateBool()
{
	yield return new WaitForSeconds(10);
	updateSlider = false;
}

IEnumerator AttackBool() {
	
	yield return new WaitForSeconds(0.5f);
	
	Debug.Log("Kha liya");
	isAttacking = false;
}

/// <summary>
/// In the three named scenes, it shows "Nothing found" for 1.5 s if no TargetItem was found during
/// the sniff. itemFound is set in OnTriggerStay and cleared 4.5 s later by ItemFoundBark.
/// </summary>
IEnumerator SniffBool() {
	yield return new WaitForSeconds(2f);
	
	Debug.Log("Done");
	isSniffing = false;

	if (Application.loadedLevelName == "MeetingRoom" || Application.loadedLevelName == "WalkThrough" || Application.loadedLevelName == "WalkThrough1") {
		if (!itemFound) {
			poppupText.text = "Nothing found";
			poppup.SetActive(true);
			
			StartCoroutine(textFalse());
			
		}
	}
}

	public GameObject poppup;
	public Text poppupText;

	IEnumerator textFalse() {
		yield return new WaitForSeconds(1.5f);
		poppup.SetActive(false);
	}

/// <summary>
/// After 4.5 s it clears itemFound and leaves only the attack button visible for the chase.
/// </summary>
IEnumerator ItemFoundBark() {

	yield return new WaitForSeconds(4.5f);
	itemFound = false;

		sniffButton.SetActive(false);
		attackButton.SetActive(true);
		jumpButton.SetActive(false);
}
/// <summary>
/// isAttacking and isSniffing are set by Attack and Sniff and cleared by AttackBool and SniffBool.
/// The trigger and collision handlers act only while they are true.
/// </summary>
public bool isAttacking;
public bool isSniffing;
public bool itemFound;


public Transform Enemy;
public EnemyRunMechAnim enemyRun;

public Transform bomb;
public GameObject PickupGun;
public GameObject PickupBomb;

Vector3 vel;
public GameManager gameManager;
/// <summary>
/// Set by the Gun trigger or by BagFound. It gates the EndPoint and PoliceMan triggers.
/// </summary>
bool isGunPicked;
public GameObject DogBaG;

/// <summary>
/// ItemFoundBark is started first, so its 4.5 s reset lands half a second after this 4 s step. The
/// step starts the enemy's EnemyRunMechAnim, disables its BoxCollider and aims the arrow's first
/// target at tempEnemy.
/// </summary>
IEnumerator ItemFoundBool() {
	StartCoroutine (ItemFoundBark ());
	yield return new WaitForSeconds(4f);

	
		Debug.Log("Han Mil Gaya?");
		
		
		Enemy.gameObject.GetComponent<EnemyRunMechAnim> ().enabled = true;

		Enemy.GetComponent<BoxCollider>().enabled = false;
		
		arrow.GetComponent<LookAt> ().target [0] = tempEnemy;
		
		arrow.SetActive (true);
		
		poppupText.text = "Follow and catch the criminal.";
		poppup.SetActive (true);
		if (Application.loadedLevelName == "MeetingRoom" || Application.loadedLevelName == "WalkThrough" || Application.loadedLevelName == "WalkThrough1") {
			poppupText.text = "Follow and catch the criminal.";
			poppup.SetActive (true);
		}
		goSound.Play();
		}
}
