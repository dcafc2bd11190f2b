/*
 * Drives the game through Game.Start and Game.Input, then checks scenes, shown objects, texts,
 * coins and PlayerPrefs. The prefs, the object list and the clock are static and shared, so tests
 * run one at a time and each test clears the prefs first. Engine.Run advances the clock so timers
 * fire. Log captures the console, where ads, audio, billing and opened links are reported.
 */
using System;
using System.IO;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game as the program does, on a fresh install unless it says otherwise,
// and presses buttons as its input lines would.
public class GameTests
{
	/// <summary>
	/// With 0, the unlock key stays absent, which leaves the game's default. The restart destroys
	/// the previous test's objects.
	/// </summary>
	static void Fresh (int unlockedLevels = 0)
	{
		PlayerPrefs.DeleteAll ();
		if (unlockedLevels > 0)
			PlayerPrefs.SetInt (StoreManager.LevelsUnlock, unlockedLevels);
		Game.Start ();
	}

	/// <summary>
	/// GameObject.Find skips inactive and destroyed objects, so Shown is false for a hidden object
	/// or for one under a hidden parent.
	/// </summary>
	static GameObject Find (string name) => GameObject.Find (name);

	static bool Shown (string name) => Find (name) != null;

	static string Text (string name) => Find (name).GetComponent<Text> ().text;

	static string Scene => SceneManager.GetActiveScene ().name;

	/// <summary>
	/// Restores the console in finally, even when the action throws. Debug.Log writes to the
	/// console, so its messages are captured.
	/// </summary>
	static string Log (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	[Fact]
	public void LevelSelectionShowsCoinsLocksAndScrollsToTheNewestLevel ()
	{
		// The coins and the unlock count are set before the start so the first screen reads them;
		// only the start's output is logged.
		PlayerPrefs.DeleteAll ();
		StoreManager.ADDCOINS (70);
		PlayerPrefs.SetInt (StoreManager.LevelsUnlock, 4);
		string log = Log (Game.Start);
		Engine.Run (4);
		Assert.Equal ("70", Text ("TotalCoins"));
		for (int level = 1; level <= 15; level++) {
			// With 4 levels open, Lock shows only on levels 5 to 15 and playimg only on levels 1
			// to 4.
			Assert.Equal (level > 4, Find ("Level" + level).transform.FindChild ("Lock").gameObject.activeSelf);
			Assert.Equal (level <= 4, Find ("Level" + level).transform.FindChild ("playimg").gameObject.activeSelf);
		}
		Assert.Equal (-900f, Find ("levelsObj").transform.localPosition[0]);
		Assert.Contains ("Audio plays music", log);
	}

	[Fact]
	public void OnlyAnUnlockedLevelOpensBikeSelection ()
	{
		Fresh ();
		Game.Input ("LevelSelectionPage SelectLevel 2");
		Assert.Equal ("selectleve", Scene);
		Game.Input ("LevelSelectionPage SelectLevel 1");
		Assert.Equal ("bikeselection", Scene);
	}

	/// <summary>
	/// "Menu" has no scene builder, so its load gives an empty scene that still reports that name.
	/// </summary>
	[Theory]
	[InlineData ("LevelSelectionPage OnButtonClick home", "Menu")]
	[InlineData ("LevelSelectionPage OnButtonClick Play", "bikeselection")]
	public void LevelSelectionButtonsLeave (string press, string scene)
	{
		Fresh ();
		Game.Input (press);
		Assert.Equal (scene, Scene);
	}

	[Theory]
	[InlineData ("LevelSelectionPage", "selectleve")]
	[InlineData ("bikeselection", "bikeselection")]
	public void TheStoreGoesBackWhereItWasOpened (string page, string scene)
	{
		Fresh ();
		if (page == "bikeselection")
			Game.Input ("LevelSelectionPage SelectLevel 1");
		Game.Input (page + " open_store");
		Assert.Equal ("store", Scene);
		Game.Input ("StorePage close_store");
		Assert.Equal (scene, Scene);
	}

	[Fact]
	public void AWatchedVideoPaysAndItsDoubleRewardPaysTwice ()
	{
		Fresh ();
		int reward = GirlGameConfigs.mee.videoRewardCoinsToAdd;
		// Advertisement.Show reports Finished at once, so each reward is paid within the press:
		// with the default, 100 and then 200 for the double video, 300 in all.
		Game.Input ("LevelSelectionPage watchVideo");
		Assert.Equal (reward.ToString (), Text ("TotalCoins"));
		Game.Input ("WatchVideoPop watchDoubleVideo");
		Assert.Equal (3 * reward, StoreManager.GET_COINS ());
		Assert.False (Shown ("WatchVideoPop"));

		// Sets the reward type as showAnyRewardedVideo would, then reports an unfinished video,
		// which must pay nothing.
		GirlGameConfigs.currentRewardDetails = GTARewardType.videoRewardCoinsNormal;
		Find ("GirlGameConfigs").GetComponent<CallBAcksVideoInapps> ().VideoWatchedCallBacks (false);
		Assert.Equal (3 * reward, StoreManager.GET_COINS ());
	}

	[Fact]
	public void BikeSelectionOpensOnBikeZeroAndOffersTheUpgradeOnLevelFour ()
	{
		Fresh (4);
		Game.Input ("LevelSelectionPage SelectLevel 4");
		// bike0 and its specification are shown and bike1 is not; bike0 costs 0 and shows
		// "Available".
		Assert.True (Shown ("bike0") && Shown ("specification0") && !Shown ("bike1"));
		Assert.Equal ("Available", Text ("DispCost"));
		Assert.Equal ("0", Text ("TotalCoins"));
		// 1.9 s is 95 ticks and 2.0 s is 100, so the upgrade popup must appear on exactly the 2 s
		// tick.
		Engine.Run (1.9f);
		Assert.False (Shown ("upgradepopupGroup"));
		Engine.Run (0.1f);
		Assert.True (Shown ("upgradepopupGroup"));
		Game.Input ("bikeselection close_upgradepopup");
		Assert.False (Shown ("upgradepopupGroup"));
	}

	[Fact]
	public void BrowsingShowsEachBikeWithItsCostOrShareButton ()
	{
		Fresh ();
		Game.Input ("LevelSelectionPage SelectLevel 1");
		// Bike1 is unlocked by sharing, so it shows the share button; bike2 shows the buy button
		// and its cost.
		Game.Input ("bikeselection rightbtnClick");
		Assert.True (Shown ("bike1") && Shown ("specification1") && Shown ("sharetounlockbtn") && !Shown ("buybtn"));
		Game.Input ("bikeselection rightbtnClick");
		Assert.True (Shown ("bike2") && !Shown ("bike1") && !Shown ("sharetounlockbtn") && Shown ("buybtn"));
		Assert.Equal ("1000", Text ("DispCost"));
		Game.Input ("bikeselection leftbtnClick");
		Game.Input ("bikeselection leftbtnClick");
		Assert.True (Shown ("bike0") && !Shown ("bike1"));
		Assert.Equal ("Available", Text ("DispCost"));
	}

	[Fact]
	public void BuyingABikeTakesItsCostOnlyWhenThereAreEnough ()
	{
		Fresh ();
		// 1000 coins buy bike2 exactly and leave 0, so bike3's cost of 2000 is then refused.
		StoreManager.ADDCOINS (1000);
		Game.Input ("LevelSelectionPage SelectLevel 1");
		Game.Input ("bikeselection rightbtnClick");
		Game.Input ("bikeselection rightbtnClick");
		Game.Input ("bikeselection btnClicked_buy");
		Assert.Equal ("Congratulations..", Text ("buystatustxt"));
		Assert.Equal (0, StoreManager.GET_COINS ());
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedBike2"));
		Assert.Equal (2, bikeselection.selectedbikeNum);

		Game.Input ("bikeselection rightbtnClick");
		Game.Input ("bikeselection btnClicked_buy");
		Assert.Equal ("Need more coins.", Text ("buystatustxt"));
		Assert.Equal (0, PlayerPrefs.GetInt ("selectedBike3"));

		Game.Input ("bikeselection leftbtnClick");
		Game.Input ("bikeselection btnClicked_buy");
		Assert.Equal ("This item is already\n purchased.", Text ("buystatustxt"));
		Engine.Run (1.4f);
		Assert.False (Shown ("BuyStatus"));
	}

	[Fact]
	public void SharingUnlocksBikeOne ()
	{
		Fresh ();
		Game.Input ("LevelSelectionPage SelectLevel 1");
		Game.Input ("bikeselection rightbtnClick");
		// OpenURL only logs the link; the unlock lands once the clock runs.
		Assert.Contains ("facebook.com/sharer", Log (() => Game.Input ("bikeselection SharetoUnlock")));
		Engine.Run (1.4f);
		Assert.Equal (1, PlayerPrefs.GetInt ("selectedBike1"));
		Assert.Equal ("Available", Text ("DispCost"));
		Assert.True (Shown ("buybtn") && !Shown ("sharetounlockbtn"));
	}

	[Theory]
	[InlineData ("btnClicked_nextlevel", "level3")]
	[InlineData ("btnClicked_backpage", "selectleve")]
	public void BikeSelectionLeadsToTheLevelOrBack (string press, string scene)
	{
		Fresh (3);
		Game.Input ("LevelSelectionPage SelectLevel 3");
		Game.Input ("bikeselection " + press);
		Assert.Equal (scene, Scene);
	}

	// Product 5 is the discount offer, which no store button buys.
	[Theory]
	[InlineData (0, "True 1 0 0", "buy_noads")]
	[InlineData (1, "False 15 0 0", "buy_unlocklevels")]
	[InlineData (2, "False 1 1 0", "buy_bmx")]
	[InlineData (3, "False 15 1 0", "buy_bmx buy_unlocklevels buy_all")]
	[InlineData (4, "False 1 0 1", "")]
	[InlineData (5, "False 15 1 0", "buy_bmx buy_unlocklevels buy_all")]
	public void APaidProductUnlocksWhatItNamesAndHidesItsOffers (int product, string unlocked, string hidden)
	{
		Fresh ();
		Game.Input ("LevelSelectionPage open_store");
		Assert.Equal ("Buy", Find ("price0").GetComponent<Text> ().text);
		// Billing refuses this unpaid purchase, so every offer stays shown. Math.Min keeps the
		// index within the five store products.
		Game.Input ("StorePage Buy_inapp " + Math.Min (product, 4));
		Assert.True (Shown ("buy_noads") && Shown ("buy_unlocklevels") && Shown ("buy_bmx") && Shown ("buy_all"));

		// Only the next purchase succeeds, raising purchaseSucceededEvent. The discount ID has no
		// store index, so it is bought directly.
		GoogleIAB.payNextPurchase ();
		if (product < 5)
			Game.Input ("StorePage Buy_inapp " + product);
		else
			GoogleIAB.purchaseProduct (GirlGameConfigs.discountID);
		// Reads the no-ads flag, the unlocked levels, bike 4 owned and the level-fail product. For
		// example, product 3 gives "False 15 1 0": all levels and bike 4, but ads kept.
		Assert.Equal (unlocked, $"{GirlGameConfigs.no4Popups} {PlayerPrefs.GetInt (StoreManager.LevelsUnlock)} " +
			$"{PlayerPrefs.GetInt ("selectedBike4")} {PlayerPrefs.GetInt ("levelfailinapp")}");
		// An empty hidden list splits into one empty word, so no offer is expected to be hidden.
		foreach (string offer in new[] { "buy_noads", "buy_bmx", "buy_unlocklevels", "buy_all" })
			Assert.Equal (!hidden.Split (' ').Contains (offer), Shown (offer));
	}

	[Fact]
	public void RemovedAdsStayRemovedAfterARestart ()
	{
		PlayerPrefs.DeleteAll ();
		string log = Log (() => { Game.Start (); Game.Input ("LevelSelectionPage SelectLevel 1"); });
		// Two rotation ads are shown, each logging its start and its end.
		Assert.Equal (2, log.Split ("showRotationAds_Start").Length - 1);
		Assert.Equal (2, log.Split ("showRotationAds_End").Length - 1);

		Game.Input ("bikeselection open_store");
		GoogleIAB.payNextPurchase ();
		Game.Input ("StorePage Buy_inapp 0");
		// Resets the static flag, so after the restart only the saved preference, read in
		// GirlGameConfigs.Awake, can stop the ads.
		GirlGameConfigs.no4Popups = false;
		log = Log (() => { Game.Start (); Game.Input ("LevelSelectionPage SelectLevel 1"); });
		Assert.DoesNotContain ("showRotationAds", log);
	}

	[Fact]
	public void APromoCodeAddsCoinsOnce ()
	{
		Fresh ();
		// SendMessage reaches every component on the services object. "yes" pays 200 once and is
		// then refused, and "no" is invalid.
		Assert.Contains ("200 Coins added", Log (() => Game.Input ("GirlGameConfigs onPromoCodeCallBack yes")));
		Assert.Equal ("200", Text ("TotalCoins"));
		Assert.Contains ("already used", Log (() => Game.Input ("GirlGameConfigs onPromoCodeCallBack yes")));
		Assert.Contains ("Invalid", Log (() => Game.Input ("GirlGameConfigs onPromoCodeCallBack no")));
		Assert.Equal (200, StoreManager.GET_COINS ());
	}

	[Fact]
	public void TheResumeVideoPlaysTheLevelAgain ()
	{
		Fresh ();
		Game.Input ("LevelSelectionPage SelectLevel 1");
		Game.Input ("bikeselection btnClicked_nextlevel");
		SceneConrtoller level = SceneConrtoller.mee;
		// The video finishes at once and the level reloads: the old controller tests false as
		// destroyed, and mee names the new one.
		Game.Input ("SceneConrtoller resumeWithVideo");
		Assert.Equal ("level1", Scene);
		Assert.False (level);
		Assert.True (SceneConrtoller.mee);
	}

	[Fact]
	public void ThePlayerIsInGameOnlyInALevel ()
	{
		Fresh ();
		Assert.False (CallBAcksVideoInapps.isPlayer_In_Ingame ());
		Game.Input ("LevelSelectionPage SelectLevel 1");
		Assert.False (CallBAcksVideoInapps.isPlayer_In_Ingame ());
		Game.Input ("bikeselection btnClicked_nextlevel");
		Assert.True (CallBAcksVideoInapps.isPlayer_In_Ingame ());
	}

	[Fact]
	public void TheServicesObjectOutlivesASceneLoad ()
	{
		Fresh ();
		GameObject services = Find ("GirlGameConfigs"), page = Find ("LevelSelectionPage");
		Game.Input ("LevelSelectionPage SelectLevel 1");
		// The load destroys the page but keeps the services, as the same object.
		Assert.True (services && !page);
		Assert.Same (services, Find ("GirlGameConfigs"));
	}

	[Fact]
	public void TheLedgerSpendsUpToTheBalanceAndRefusesMore ()
	{
		PlayerPrefs.DeleteAll ();
		StoreManager.ADDCOINS (50);
		// Asking 51 of a balance of 50 is refused and leaves the balance as it was; asking 50
		// spends it exactly to 0.
		Assert.False (StoreManager.CHECK_AND_DEDUCTCOINS (51));
		Assert.Equal (50, StoreManager.GET_COINS ());
		Assert.True (StoreManager.CHECK_AND_DEDUCTCOINS (50));
		Assert.Equal (0, StoreManager.GET_COINS ());
	}
}
