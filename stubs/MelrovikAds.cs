// Stand-in for the ad network that AlternateAdCall asks for interstitials: no ad is shown; each
// place asked for is recorded and logged, so the alternation can be seen.
using System.Collections.Generic;
using UnityEngine;

namespace SelteMex
{
	public class MelrovikAds
	{
		public static readonly List<string> requested = new List<string> ();

		public static void getInterestitial (string place)
		{
			requested.Add (place);
			Debug.Log ("interstitial asked for: " + place);
		}
	}
}
