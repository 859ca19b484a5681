/*
 * Checks the menu scripts: dog selection and coin unlocking, level locks, level buttons and back
 * navigation, the auto-hiding popup, the intro loading timer and the video ad sample. State passes
 * through PlayerPrefs keys such as Coins, the Dog keys and UnLockedLevels, and through static
 * fields on AppController, LoadingTimer and Advertisement. So tests set those before building
 * objects and reset the statics the base class leaves alone.
 */
using System.Linq;
using SelteMex;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Scene
{
	static GameObject[] Objects (string name)
	{
		return Enumerable.Range (0, 4).Select (i => new GameObject (name + i)).ToArray ();
	}

	// The two panels with four dogs; dog 0 has neither lock nor unlock button showing.
	static SelectionMenu Menu ()
	{
		var menu = Add<SelectionMenu> ("Menu");
		menu.Nextbtn = DogScene.Hidden ("Next");
		menu.LevelSelect = new GameObject ("LevelSelect");
		menu.DogSelection = DogScene.Hidden ("DogSelection");
		menu.Loading = DogScene.Hidden ("Loading");
		menu.Circles = Objects ("Circle");
		menu.DogsDescription = Objects ("Description");
		menu.Dogs = Objects ("Dog");
		menu.DogLocks = Objects ("Lock");
		menu.UnLockBtns = Objects ("UnlockButton");
		menu.DogLocks [0].SetActive (false);
		menu.UnLockBtns [0].SetActive (false);
		return menu;
	}

	[Fact]
	public void MenuOpensTheLocksOfBoughtDogsAndSelectsOnlyUnlockedOnes ()
	{
		// Dog 2 is bought and unbought dog 3 is preselected. The first frame resets the choice to
		// 0, requests LevelSelection and leaves locks only on dogs 1 and 3.
		PlayerPrefs.SetInt ("Dog2", 1);
		AppController.DogNumber = 3;
		var menu = Menu ();
		Play (0.02f);
		Assert.Equal (new [] { "LevelSelection" }, MelrovikAds.requested);
		Assert.Equal (0, AppController.DogNumber);
		Assert.Equal (new [] { false, true, false, true }, menu.DogLocks.Select (l => l.activeSelf));
		Assert.True (menu.Nextbtn.activeSelf);

		menu.SelectDog (2);
		Assert.Equal (2, AppController.DogNumber);
		Assert.Equal (new [] { false, false, true, false }, menu.Dogs.Select (d => d.activeSelf));
		Assert.Equal (new [] { false, false, true, false }, menu.Circles.Select (c => c.activeSelf));
		Assert.Equal (new [] { false, false, true, false }, menu.DogsDescription.Select (d => d.activeSelf));
		Assert.False (menu.UnLockBtns [2].activeSelf);
		Assert.True (menu.Nextbtn.activeSelf);

		// Selecting locked dog 1 shows it but keeps DogNumber at 2 and hides Next.
		menu.SelectDog (1);
		Assert.Equal (2, AppController.DogNumber);
		Assert.True (menu.Dogs [1].activeSelf);
		Assert.False (menu.Nextbtn.activeSelf);
	}

	[Fact]
	public void MenuLoadsTheClickedLevelOrGoesBack ()
	{
		var menu = Menu ();
		var button = new GameObject ("LevelButton");
		var label = Add<Text> ("Label");
		label.text = "BombChase";
		label.transform.parent = button.transform;
		Play (0.02f);
		// Click takes the level name from the button's child Text, and nextBtn later shows Loading
		// and loads that level.
		menu.Click (button);
		Assert.True (menu.DogSelection.activeSelf);
		Assert.False (menu.LevelSelect.activeSelf);
		// backBtn (1) returns from dog selection to the level list, while backBtn (0) loads level
		// index 0.
		menu.backBtn (1);
		Assert.False (menu.DogSelection.activeSelf);
		Assert.True (menu.LevelSelect.activeSelf);
		menu.backBtn (0);
		Assert.Equal (0, Application.loadedLevel);

		menu.nextBtn ();
		Assert.True (menu.Loading.activeSelf);
		Assert.Equal ("BombChase", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingADogTakesItsPriceOrShowsNotEnough ()
	{
		PlayerPrefs.SetInt ("Coins", 3000);
		var button = Add<UnLockBtn> ("UnlockDog2");
		button.Type = 2;
		button.NotEnough = DogScene.Hidden ("NotEnough");
		var dogLock = new GameObject ("Lock2");
		// 3000 coins less the price leaves 500, so dog 2 costs 2500. The purchase stores Dog2 as 1
		// and hides the lock and button.
		button.Unlock (dogLock);
		Assert.Equal (500, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Dog2"));
		Assert.False (dogLock.activeSelf);
		Assert.False (button.gameObject.activeSelf);
		Assert.False (button.NotEnough.activeSelf);

		button.gameObject.SetActive (true);
		dogLock.SetActive (true);
		// With 500 coins dog 1 shows NotEnough and leaves coins, Dog1 and the lock unchanged.
		button.Type = 1;
		button.Unlock (dogLock);
		Assert.True (button.NotEnough.activeSelf);
		Assert.Equal (500, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Dog1"));
		Assert.True (dogLock.activeSelf);

		PlayerPrefs.SetInt ("Coins", 9000);
		button.NotEnough.SetActive (false);
		// Even with 9000 coins, type 4 shows NotEnough and takes nothing.
		button.Type = 4;
		button.Unlock (dogLock);
		Assert.True (button.NotEnough.activeSelf);
		Assert.Equal (9000, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void UnlockedLevelsOpenTheirLocksAndTheFirstWhenUnset ()
	{
		var levels = Add<Unlockedlevels> ("Levels");
		levels.Locks = Objects ("Lock");
		// With UnLockedLevels unset only the first lock opens. Set to 3, the first three open.
		Play (0.02f);
		Assert.Equal (new [] { false, true, true, true }, levels.Locks.Select (l => l.activeSelf));
		PlayerPrefs.SetInt ("UnLockedLevels", 3);
		var more = Add<Unlockedlevels> ("MoreLevels");
		more.Locks = Objects ("MoreLock");
		Play (0.02f);
		Assert.Equal (new [] { false, false, false, true }, more.Locks.Select (l => l.activeSelf));
	}

	[Fact]
	public void AutoDisableHidesItsObjectThreeSecondsAfterEachShowing ()
	{
		var popup = Add<AutoDisable> ("Popup").gameObject;
		// The popup hides between 2.9 and 3.1 s after it appears. Shown again, it hides after the
		// same wait, so the wait restarts with each activation.
		Play (2.9f);
		Assert.True (popup.activeSelf);
		Play (0.2f);
		Assert.False (popup.activeSelf);
		popup.SetActive (true);
		Play (2.9f);
		Assert.True (popup.activeSelf);
		Play (0.2f);
		Assert.False (popup.activeSelf);
	}

	[Fact]
	public void LoadingTimerPlaysTheIntroSoundsThenOpensTheMenu ()
	{
		// The static iterator outlives each test, so it is set to 0 here. After EndAnimation it is
		// 1, and a second timer then hides its parent Intro on its first frame.
		LoadingTimer.iterator = 0;
		var intro = new GameObject ("Intro");
		var timer = Add<LoadingTimer> ("Timer");
		timer.transform.parent = intro.transform;
		var audio = timer.gameObject.AddComponent<AudioSource> ();
		timer.Sound = new AudioClip { name = "intro2" };
		timer.SoundObj = DogScene.Hidden ("MenuSound");
		var menuSound = timer.SoundObj.AddComponent<AudioSource> ();
		Play (0.02f);
		Assert.True (intro.activeSelf);
		timer.Sound1 ();
		Assert.True (audio.isPlaying);
		timer.Sound2 ();
		Assert.Same (timer.Sound, audio.clip);
		timer.SlowVolume ();
		Assert.Equal (0.3f, audio.volume);
		timer.Stop ();
		Assert.False (audio.isPlaying);
		timer.EndAnimation ();
		Assert.False (intro.activeSelf);
		Assert.True (menuSound.gameObject.activeSelf);
		Assert.True (menuSound.isPlaying);
		Assert.Equal (1, LoadingTimer.iterator);

		var again = new GameObject ("Intro");
		Add<LoadingTimer> ("Timer").transform.parent = again.transform;
		Play (0.02f);
		Assert.False (again.activeSelf);
	}

	[Fact]
	public void VideoAdIsShownOnceWhenReadyAndTheSampleOutlivesLevelLoads ()
	{
		// A show asked for before initialization is not counted. After 0.1 s initialization has
		// run and exactly one show is recorded.
		Advertisement.isInitialized = false;
		Advertisement.shown = 0;
		var ads = Add<UnityAdsSample> ("Ads");
		var other = new GameObject ("Other");
		ads.ShowUnityVideo ();
		Assert.Equal (0, Advertisement.shown);
		Play (0.1f);
		Assert.True (Advertisement.isInitialized);
		Assert.Equal (1, Advertisement.shown);
		Application.LoadLevel ("MainMenu");
		// A destroyed Unity object converts to false, so after the level load the sample survives
		// and the other object is gone.
		Assert.True (ads);
		Assert.False (other);
	}
}
