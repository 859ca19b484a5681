// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or shown.
// An ad is ready once the service is initialized; Show counts the ads shown.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isInitialized;
		public static int shown;

		public static void Initialize (string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool isReady (string placementId)
		{
			return isInitialized;
		}

		public static void Show ()
		{
			shown++;
		}
	}
}
