 /*
  * Hides the first N level locks, where N is UnLockedLevels (default 1). Locks needs at least N
  * entries.
  */
 using UnityEngine;

public class Unlockedlevels : MonoBehaviour {
	public GameObject[] Locks;
	int unlocks;
	// Use this for initialization
	void Start () {
		unlocks = PlayerPrefs.GetInt("UnLockedLevels",1); 
		print("unlocks selection "+unlocks);
		 
		for (int i = 0; i < unlocks; i++) {
			Locks[i].SetActive(false);
		}
	}
	
 

	void Update () {
	
	}
}
