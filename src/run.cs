/*
 * Controls the runner's escape. Touching WallBottom starts a climb, reaching WallTop jumps and
 * starts gm's LevelFailed, and staying against the Player while the dog attacks starts
 * LevelComplete.
 */
using UnityEngine;

public class run : MonoBehaviour {

	bool dogAttacking;
	public GameObject dog;
	bool HitDone=false;
	public GameManager gm;
	void Update () {
		dogAttacking = dog.GetComponent<DogScript>().isAttacking;
		// The run mechanic stays off while the Animator's Climb flag is set.
		GetComponent<EnemyRunMechAnim>().enabled = !GetComponent<Animator>().GetBool("Climb");
		// This resets every frame, so the WallTop guard only blocks repeats within one frame.
		HitDone = false;
	}
	
	void OnTriggerEnter(Collider col)
	{ 
		if(col.name == "WallBottom")
		{
			print("wall bottom");
			gameObject.GetComponent<Animator>().SetFloat("Speed",0);//movement mechanim
			GetComponent<EnemyRunMechAnim>().enabled = false;
			gameObject.GetComponent<Animator>().SetBool("Climb",true);

		}
		if(col.name == "WallTop" && !HitDone)
		{
			print("wall");
			HitDone=true;
			gameObject.GetComponent<Animator>().SetBool("Climb",false);
			gameObject.GetComponent<Animator>().SetBool("Jump",true);
			
			// The coroutine is started by name, so GameManager needs one called LevelFailed.
			gm.StartCoroutine("LevelFailed");
			print("level failed");
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		if(col.tag == "Player")
		{
			print(dogAttacking); 
			// The runner is caught once, while touching the Player as the dog attacks.
			if(dogAttacking && !gameObject.GetComponent<Animator>().GetBool("Fall"))
			{
				gameObject.GetComponent<Animator>().SetBool("Fall",true);
				gm.StartCoroutine("LevelComplete");
				print("complete");
			}
		}
	}
}
