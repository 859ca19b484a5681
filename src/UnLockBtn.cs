/*
 * Buys a dog by Type with PlayerPrefs coins at 1000, 2500 or 5000, then sets its Dog flag and
 * hides both the lock and this button.
 */
using UnityEngine;


public class UnLockBtn : MonoBehaviour {
	public int Type;
	public GameObject NotEnough;


	void Awake ()
	{ 
	}


	public void Unlock(GameObject Lock)
	{
		// Example: with 1200 coins, Type 1 leaves 200. Type 2 with 1200 coins, or any Type outside
		// 1 to 3, shows NotEnough.
		if(Type == 1 && PlayerPrefs.GetInt("Coins",0) >= 1000)
		{
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins",0)-1000);
			PlayerPrefs.SetInt("Dog1",1);
			Lock.SetActive(false);
			gameObject.SetActive(false); 
			print("name "+gameObject.name);
		}
		else if(Type == 2 && PlayerPrefs.GetInt("Coins",0) >= 2500)
		{
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins",0)-2500);
			PlayerPrefs.SetInt("Dog2",1);
			Lock.SetActive(false);
			gameObject.SetActive(false);
		}
		else if(Type == 3 && PlayerPrefs.GetInt("Coins",0) >= 5000)
		{
			PlayerPrefs.SetInt("Coins",PlayerPrefs.GetInt("Coins",0)-5000);
			PlayerPrefs.SetInt("Dog3",1);
			Lock.SetActive(false);
			gameObject.SetActive(false);
		}
		else
		{
			NotEnough.SetActive(true);
		}
 	}
	

	void Update () {
	
	}
}
