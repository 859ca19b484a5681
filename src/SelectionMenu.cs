/*
 * Drives a two-panel menu: Click stores the level named by a button and opens dog selection,
 * SelectDog shows one dog and sets AppController.DogNumber, and nextBtn loads the stored level.
 * Dog unlock flags come from the PlayerPrefs keys Dog1 to Dog3, which UnLockBtn writes.
 */
using UnityEngine;
using UnityEngine.UI;


 public class SelectionMenu : MonoBehaviour {

	 
	public GameObject Nextbtn;
	string levelName ;		
	public GameObject[] Circles;//the circles which moves on the top of selected dogs.
	public GameObject[] DogsDescription;//all dogs movetext to show their speciality.
	public GameObject[] DogLocks;//dog locks on player dog selection.
	public GameObject[] UnLockBtns;
	public GameObject LevelSelect;
	public GameObject DogSelection;
	public GameObject Loading; 
	public GameObject[] Dogs; 

	void Start ()
	{ 
		AlternateAdCall.CallInterstitialAd("LevelSelection"); 

		AppController.DogNumber = 0;
		// Only indices 1 to 3 are checked for unlock flags, so the dog arrays need at least four
		// entries. Next appears if any of these dogs is unlocked.
		if(PlayerPrefs.GetInt("Dog1") == 1)
		{
			DogLocks[1].SetActive(false);
			Nextbtn.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Dog2") == 1)
		{
			DogLocks[2].SetActive(false);
			Nextbtn.SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("Dog3") == 1)
		{
			DogLocks[3].SetActive(false);
			Nextbtn.SetActive(true);
		}

	}
	
	public void Click(GameObject Sender)
	{ 
		levelName = Sender.transform.GetChild(0).GetComponent<Text>().text;
		DogSelection.SetActive(true);
		LevelSelect.SetActive(false);
			} 
  
	public void SelectDog(int num)
	{
		// A locked dog is still shown, but DogNumber keeps the previous choice.
		if(!DogLocks[num].activeInHierarchy)
		{
			AppController.DogNumber = num;
		}
		
		for(int i = 0;i < DogsDescription.Length;i++)
		{
			DogsDescription[i].SetActive(false);
		}
		
		for(int i = 0;i < Circles.Length;i++)
		{
			Circles[i].SetActive(false);
		}

		for(int i = 0;i < Dogs.Length;i++)
		{
			Dogs[i].SetActive(false);
		}

		Dogs[num].SetActive(true);
		Circles[num].SetActive(true);
		
		
		if(PlayerPrefs.GetInt("Dog1") == 1)
		{
		    UnLockBtns[1].SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("Dog2") == 1)
		{
			UnLockBtns[2].SetActive(false);  
		}
		
		if(PlayerPrefs.GetInt("Dog3") == 1)
		{
			UnLockBtns[3].SetActive(false);
		} 
		DogsDescription[num].SetActive(true);

        // Next shows only when the chosen dog's unlock button is hidden. For example, num 2 with
        // Dog2 set to 1 hides UnLockBtns[2], so Next appears.
        if(UnLockBtns[num].activeInHierarchy)
		{
			Nextbtn.SetActive(false);
		}
		else
		{
			Nextbtn.SetActive(true);
		}
         
	}
	
	public void backBtn(int Type)
	{
		if(Type == 0)
		{
			// Type 0 goes to build index 0, and values other than 0 and 1 do nothing.
			Application.LoadLevel(0);
		}
		else if(Type == 1)
		{
			DogSelection.SetActive(false);
			LevelSelect.SetActive(true); 
		}
	} 
	
	public void nextBtn()
	{
		Loading.SetActive(true);
		// levelName is set only in Click, so Click must run first.
		Application.LoadLevel(levelName);
			}
}
