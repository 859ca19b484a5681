/*
 * Requests interstitial ads for seven screen categories, switching between a primary and an
 * alternate placement name on each call. CallInterstitialAd checks Adplace for a substring from
 * each category in a fixed order, and the first match wins. That category's static flag picks the
 * primary name when true or the alternate when false, and the flag is then flipped. PLaceToShow
 * keeps a label for the latest choice.
 */
using UnityEngine;

using SelteMex;

public class AlternateAdCall
{
	/// <summary>
	/// Set just before each request. It stays empty until the first matched call and is left
	/// unchanged when Adplace matches no category.
	/// </summary>
	public static string PLaceToShow = string.Empty;

	/// <summary>
	/// A null Adplace throws NullReferenceException at the first Contains. A string that contains
	/// none of the seven fragments requests nothing and changes no flag.
	/// </summary>
	public  static void CallInterstitialAd(string Adplace)
	{
		if (Adplace.Contains("MainM"))
		{
			if (MainMenu)
			{
				PLaceToShow = "MainMenu";
				MelrovikAds.getInterestitial ("MainMenu");
			}
			else
			{
				PLaceToShow = "AlternateMainMenu";
				MelrovikAds.getInterestitial ("MainMenuAlternate");
			}
			// Flipping after the request is what makes calls alternate. For example, the first
			// menu call requests "MainMenu", the second "MainMenuAlternate", and the third
			// "MainMenu" again.
			MainMenu = !MainMenu;
		}
		else if (Adplace.Contains("LevelSelect"))
		{
			if (LevelSelection)
			{
				PLaceToShow = "LEvelselect";
				MelrovikAds.getInterestitial ("LevelSelection");
			}
			else
			{
				PLaceToShow = "AlternateLevelselect";
				MelrovikAds.getInterestitial ("LevelSelectionAlternate");
			}
			LevelSelection = !LevelSelection;
		}
		else if (Adplace.Contains("Gamepl"))
		{
			if (Gameplay)
			{
				PLaceToShow = "Gameplay";
				MelrovikAds.getInterestitial ("Gameplay");
			}
			else
			{
				PLaceToShow = "AlternateGameplay";
				MelrovikAds.getInterestitial ("GameplayAlternate");
			}
			Gameplay = !Gameplay;
		}
		else if (Adplace.Contains("Paus"))
		{
				if (Pause)
				{
					PLaceToShow = "Pause";
					MelrovikAds.getInterestitial ("Pause");
				}
				else
				{
					PLaceToShow = "AlternatePause";
					MelrovikAds.getInterestitial ("PauseAlternate");
				}
				Pause = !Pause;
		}
		else if (Adplace.Contains("LevelSucc"))
		{
				if (LevelSuccess)
				{
					PLaceToShow = "Levelsuccess";
					MelrovikAds.getInterestitial ("LevelSuccess");
				}
				else
				{
					PLaceToShow = "alternateLevelsucc";
					MelrovikAds.getInterestitial ("LevelSuccessAlternate");
				}
				LevelSuccess = !LevelSuccess;
		}
		else if (Adplace.Contains("LevelFai"))
		{
				if (LevelFail)
				{
					PLaceToShow = "levelFail";
					MelrovikAds.getInterestitial ("LevelFail");
				}
				else
				{
					PLaceToShow = "alternateLevelfail";
					MelrovikAds.getInterestitial ("LevelFailAlternate");
				}
				LevelFail = !LevelFail;
		}
		else if (Adplace.Contains("AdFai"))
		{
				if (AdFail)
				{
					PLaceToShow = "adfail";
					MelrovikAds.getInterestitial ("AdFail");
				}
				else
				{
					PLaceToShow = "alternateadfail";
					MelrovikAds.getInterestitial ("AdFailAlternate");
				}
				AdFail = !AdFail;
		}

	}

	/// <summary>
	/// Every flag starts true, so each category's first request uses its primary placement. Being
	/// static, the alternation carries over from scene to scene.
	/// </summary>
	public static bool MainMenu = true;

	public static bool LevelSelection = true;

	public static bool Gameplay = true;

	public static bool Pause = true;

	public static bool LevelSuccess = true;

	public static bool LevelFail = true;

	public static bool AdFail = true;

}
