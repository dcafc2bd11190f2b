// Stand-in for Unity Ads, an ad service that isn't rebuilt here: it shows nothing, logs the ad and
// reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static void Show (string placementId, ShowOptions options)
		{
			Debug.Log ("Ad shown: " + placementId);
			options.resultCallback (ShowResult.Finished);
		}
	}
}
