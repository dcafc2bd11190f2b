/*
 * Turns the results of rewarded video ads, in-app purchases and promo codes into coins or unlocks.
 * Video rewards branch on GirlGameConfigs.currentRewardDetails, so that reward type must be set
 * before the ad plays. Purchases are matched by product id against the skus array and discountID,
 * and the unlocks are saved in PlayerPrefs before the store buttons refresh. Coin rewards go
 * through AddCoinsCallBack, which saves the coins and then updates the coin display if one exists.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CallBAcksVideoInapps : MonoBehaviour
{
	/// <summary>
	/// watchedFully defaults to true, so a call with no argument grants the reward, while a partial
	/// watch returns before any reward is given.
	/// </summary>
	public void VideoWatchedCallBacks (bool watchedFully = true)
	{
		Debug.LogError ("VideoWatchedCallBacks");
		if (!watchedFully) return;
		if (GirlGameConfigs.currentRewardDetails==GTARewardType.videoRewardCoinsNormal)
			{							
			// Grants videoRewardCoinsToAdd once; outside scenes whose name contains "level" it
			// re-shows the watch-video popup, and inside them nothing more happens.
			AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd);
				if (SceneManager.GetActiveScene ().name.Contains ("level")) {
					
				} else if (WatchVideoPop.Instance) {
					WatchVideoPop.Instance.gameObject.SetActive (true);
				}
			}
			else if(GirlGameConfigs.currentRewardDetails==GTARewardType.videoRewardCoinsDouble)
				{
					// With videoRewardCoinsToAdd of 50 this grants 100; the popup is then closed
					// rather than shown again.
					AddCoinsCallBack(GirlGameConfigs.mee.videoRewardCoinsToAdd*2);
				if (WatchVideoPop.Instance) {
					WatchVideoPop.Instance.CloseMe ();
				}
			}
			else if(GirlGameConfigs.currentRewardDetails==GTARewardType.unlockWeapon)
			{

			}
			else if(GirlGameConfigs.currentRewardDetails==GTARewardType.unlockmissions)
			{

			}
			else if(GirlGameConfigs.currentRewardDetails==GTARewardType.fullhealthresume)
			{
				// The full-health resume reward hands control to SceneConrtoller to resume play.
				SceneConrtoller.mee.playagainfreeresume ();
			}
		}


	public void InappSuccessCallBacks(Prime31.GooglePurchase purchase)
	{
		Debug.LogError ("InappSuccessCallBacks");
		// Ids are compared with skus[0] through skus[4] in order, then discountID; an id matching
		// none of them changes nothing.
		if (purchase.productId == GirlGameConfigs.mee.skus[0]) {
			Debug.Log ("Removed Ads.done.");
			// The no-ads flag is saved as the string "true", and no4Popups applies it to the
			// running session without reloading prefs.
			PlayerPrefs.SetString (GirlGameConfigs.NoAdsDone,"true");
			GirlGameConfigs.no4Popups = true;
			StorePage.mee.checkBuyButtons ();
		} else if (purchase.productId == GirlGameConfigs.mee.skus[1]) {
			Debug.Log ("Unlock your product here");
			// Writes 15 as the level-unlock value, overwriting any lower progress.
			PlayerPrefs.SetInt(StoreManager.LevelsUnlock,15);
			if (!PlayerPrefs.HasKey ("alllevelspurchased")) {
				PlayerPrefs.SetInt ("alllevelspurchased", 1);
			}
			StorePage.mee.checkBuyButtons ();
		} else if (purchase.productId == GirlGameConfigs.mee.skus[2]) {
			Debug.Log ("Unlock your product here");
			// Marks bikes 0 to 4 as owned through the keys selectedBike0 to selectedBike4.
			for (int i = 0; i < 5; i++) {
				PlayerPrefs.SetInt ("selectedBike" + i, 1);
			}
			if (!PlayerPrefs.HasKey ("allbikespurchased")) {
				PlayerPrefs.SetInt ("allbikespurchased", 1);
			}
			StorePage.mee.checkBuyButtons ();
		} else if (purchase.productId == GirlGameConfigs.mee.skus[3]) {
			Debug.Log ("Unlock your product here");
			// skus[3] applies both the level unlock of skus[1] and the bike unlock of skus[2].
			PlayerPrefs.SetInt(StoreManager.LevelsUnlock,15);
				for (int i = 0; i < 5; i++) {
					PlayerPrefs.SetInt ("selectedBike" + i, 1);
				}
				// The HasKey guard writes each purchase marker only once, so buying again leaves
				// it unchanged.
				if (!PlayerPrefs.HasKey ("alllevelspurchased")) {
					PlayerPrefs.SetInt ("alllevelspurchased", 1);
				}
				if (!PlayerPrefs.HasKey ("allbikespurchased")) {
					PlayerPrefs.SetInt ("allbikespurchased", 1);
				}
			StorePage.mee.checkBuyButtons ();
		} else if (purchase.productId == GirlGameConfigs.mee.skus[4]) {
			Debug.Log ("Unlock your product here");
			if (!PlayerPrefs.HasKey ("levelfailinapp")) {
				PlayerPrefs.SetInt ("levelfailinapp", 1);
			}
			StorePage.mee.checkBuyButtons ();
		} else if (purchase.productId == GirlGameConfigs.discountID) {
			Debug.Log ("Unlock Pro.done............Discount Rewards hear");
			// The discount product grants the same bundle as skus[3].
			PlayerPrefs.SetInt(StoreManager.LevelsUnlock,15);
			for (int i = 0; i < 5; i++) {
				PlayerPrefs.SetInt ("selectedBike" + i, 1);
			}
			if (!PlayerPrefs.HasKey ("alllevelspurchased")) {
				PlayerPrefs.SetInt ("alllevelspurchased", 1);
			}
			if (!PlayerPrefs.HasKey ("allbikespurchased")) {
				PlayerPrefs.SetInt ("allbikespurchased", 1);
			}
			StorePage.mee.checkBuyButtons ();
		}
	}





	public static bool isPlayer_In_Ingame()
	{
		Debug.LogError ("isPlayer_In_Ingame Working?");
		// string.Contains is case-sensitive, so only scene names holding lowercase "level" count
		// as in-game.
		if (SceneManager.GetActiveScene ().name.Contains ("level")) {
			return true;
		} else {
			return false;
		}
	}
	public void showRotationAds_Start()
	{
		Debug.Log ("showRotationAds_Start=" + GirlGameConfigs.currentPageType);
	}
	public void showRotationAds_End()
	{
		Debug.Log ("showRotationAds_End = " + GirlGameConfigs.currentPageType);
	}
		
		private void AddCoinsCallBack(int addedcoins){
			Debug.Log ("kkk___addingg :::"+addedcoins);
			GirlGameConfigs.jarToast ("Coins added... "+ addedcoins);
			// Coins are saved through StoreManager before the display refresh; the CoinsCheck.mee
			// check lets this run in scenes with no coin counter.
			StoreManager.ADDCOINS (addedcoins);
			if (CoinsCheck.mee)
				CoinsCheck.mee.UpdateCoins ();		
		}

	public void onPromoCodeCallBack(string dataa){
		// "yes" grants 200 coins only once, tracked by a non-empty IsPromocodeUsed value; any
		// other string shows the invalid message.
		if (dataa == "yes") {
			if (string.IsNullOrEmpty (PlayerPrefs.GetString ("IsPromocodeUsed", string.Empty))) {
				PlayerPrefs.SetString ("IsPromocodeUsed", "Used");
				GirlGameConfigs.jarToast ("Successfully Promo Code activated..!");
				StoreManager.ADDCOINS (200);
				CoinsCheck.mee.UpdateCoins ();
				GirlGameConfigs.jarToast ("200 Coins added..!");
			} else {
				GirlGameConfigs.jarToast ("Promo Code already used..!");
			}
		} else {
			GirlGameConfigs.jarToast ("Promo Code Invalid..!");
		}

		// This check runs independently of the branch above, after its toast; a match applies the
		// full level and bike unlock and also sets UnlockedL to 550.
		if (dataa == "PROMO_CODE_PLACEHOLDER") {
			PlayerPrefs.SetInt(StoreManager.LevelsUnlock,15);
			for (int i = 0; i < 5; i++) {
				PlayerPrefs.SetInt ("selectedBike" + i, 1);
			}
			if (!PlayerPrefs.HasKey ("alllevelspurchased")) {
				PlayerPrefs.SetInt ("alllevelspurchased", 1);
			}
			if (!PlayerPrefs.HasKey ("allbikespurchased")) {
				PlayerPrefs.SetInt ("allbikespurchased", 1);
			}
			StorePage.mee.checkBuyButtons ();
			PlayerPrefs.SetInt ("UnlockedL", 550);
			GirlGameConfigs.jarToast ("All Level Unlocked...Go to menu and come back..");
		}
	}
}
