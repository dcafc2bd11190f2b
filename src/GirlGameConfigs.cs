using UnityEngine;
using UnityEngine.Advertisements;
using Prime31;

public enum GTARewardType { videoRewardCoinsNormal, videoRewardCoinsDouble, unlockWeapon, unlockmissions, fullhealthresume }

public enum AdsPageType { upgradeOrLevelSelection }

/// <summary>
/// The game's services: settings, videos, rotation ads, Google Play purchases and sharing. Results
/// go to CallBAcksVideoInapps on the same object.
/// </summary>
public class GirlGameConfigs : MonoBehaviour
{
	public static GirlGameConfigs mee;

	// Remove ads; all levels; all bikes; levels and bikes; the level-fail offer.
	public string[] skus = { "bikes.removeads", "bikes.alllevels", "bikes.allbikes", "bikes.levelsandbikes", "bikes.levelfail" };
	public static string discountID = "bikes.discount";
	public int videoRewardCoinsToAdd = 100;
	public static string NoAdsDone = "NOADSDONE";
	public static bool no4Popups;

	public static GTARewardType currentRewardDetails;
	public static AdsPageType currentPageType;

	void Awake ()
	{
		mee = this;
		no4Popups = PlayerPrefs.GetString (NoAdsDone, string.Empty) == "true";
	}

	void Start ()
	{
		GoogleIABManager.purchaseSucceededEvent += GetComponent<CallBAcksVideoInapps> ().InappSuccessCallBacks;
	}

	void OnDestroy ()
	{
		GoogleIABManager.purchaseSucceededEvent -= GetComponent<CallBAcksVideoInapps> ().InappSuccessCallBacks;
	}

	public void showAnyRewardedVideo (GTARewardType rewardType)
	{
		currentRewardDetails = rewardType;
		Advertisement.Show ("rewardedVideo", new ShowOptions {
			resultCallback = result => GetComponent<CallBAcksVideoInapps> ().VideoWatchedCallBacks (result == ShowResult.Finished)
		});
	}

	public void showRotationAds (int levelNumber, AdsPageType pageType, bool unused)
	{
		currentPageType = pageType;
		if (no4Popups)
			return;
		CallBAcksVideoInapps callBacks = GetComponent<CallBAcksVideoInapps> ();
		callBacks.showRotationAds_Start ();
		Advertisement.Show ("video", new ShowOptions { resultCallback = result => callBacks.showRotationAds_End () });
	}

	public void BUY (int index, bool unused)
	{
		GoogleIAB.purchaseProduct (skus [index]);
	}

	public void shareFB (string link)
	{
		Application.OpenURL ("https://www.facebook.com/sharer/sharer.php?u=" + link);
	}

	// On the phone a toast from the game's Java plug-in.
	public static void jarToast (string message)
	{
		Debug.Log ("Toast: " + message);
	}
}
