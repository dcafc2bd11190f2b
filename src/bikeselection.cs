/*
 * Runs a bike-choosing screen where one bike model and its specification panel are shown at a
 * time, indexed by bikeNum and stepped by the left and right arrow handlers. Ownership of each
 * bike is kept in PlayerPrefs under "selectedBike" plus the index, with 1 meaning owned and 0 not
 * owned. Each time the index changes, checkbikestatus refreshes the coin and cost labels and then
 * calls checkfbUnlock, which picks between the share button and the buy button. Buying deducts
 * coins through StoreManager, records ownership and shows a short status board.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class bikeselection : MonoBehaviour
{

    public Text TotalCoins,buystatustxt;
    public GameObject sharetounlockbtn;
	public GameObject buybtn;
    public GameObject upgradepopupGroup;
    public GameObject BuyStatus, buyStatusBoard;
    /// <summary>
    /// Static, so the value outlives the scene loads made here; it is set whenever the shown bike
    /// is owned, bought or share-unlocked.
    /// </summary>
    public static int selectedbikeNum = 0;
    public GameObject[] bikes, Specifications;
    /// <summary>
    /// The arrow handlers keep this between 0 and bikes.Length - 1, so bikeCost and Specifications
    /// need at least as many entries as bikes.
    /// </summary>
    int bikeNum = 0;
    public Text DispCost;
    /// <summary>
    /// Its Length also sets how many ownership keys Start creates.
    /// </summary>
    public int[] bikeCost;

    public GameObject pagetitle, alllevelsobj;
    public GameObject[] otherbtns, upperbtns;

    // Use this for initialization
    void Start()
    {
        BuyStatus.SetActive(false);
        upgradepopupGroup.SetActive(false);

        // Hide every model and then show index 0, so the view matches bikeNum's starting value of
        // 0.
        for (int i = 0; i < bikes.Length; i++)
        {
            bikes[i].gameObject.SetActive(false);
        }
        bikes[0].SetActive(true);

        for (int i = 0; i < Specifications.Length; i++)
        {
            Specifications[i].gameObject.SetActive(false);
        }
        Specifications[0].SetActive(true);
        DispCost.text = bikeCost[0].ToString();


        animpage();
        lowerbjsanim();
        upperbjsanim();



        TotalCoins.text = StoreManager.GET_COINS().ToString();

        for (int i = 0; i < bikeCost.Length; i++)
        {  
            // Only missing keys are created as 0, so bikes already bought keep their 1.
            if (!PlayerPrefs.HasKey("selectedBike" + i))
            {                
                PlayerPrefs.SetInt("selectedBike" + i, 0);                
            }
        }
        // Bike 0 is forced to owned on every start, so the first bike never needs buying.
        PlayerPrefs.SetInt("selectedBike" + 0, 1);
        Debug.Log(PlayerPrefs.GetInt("selectedBike" + 1));
        checkbikestatus(bikeNum);
        AudioClipManager.Instance.Play(0);
        // Runs 2 seconds later, after the intro tweens have begun.
        Invoke("checkUpgradeShowpopup", 2);
        GirlGameConfigs.mee.showRotationAds(LevelSelectionPage.LevelNumber,AdsPageType.upgradeOrLevelSelection,false);
    }

    void checkUpgradeShowpopup()
    {
        // Each level is paired with one bike: level 4 with bike 1, level 6 with bike 2 and level 8
        // with bike 3. The popup opens only while that bike is still unowned.
        if(LevelSelectionPage.LevelNumber == 4 && PlayerPrefs.GetInt("selectedBike" + 1) == 0)
        {
            upgradepopupGroup.SetActive(true);
        }
        if (LevelSelectionPage.LevelNumber == 6 && PlayerPrefs.GetInt("selectedBike" + 2) == 0)
        {
            upgradepopupGroup.SetActive(true);
        }
        if (LevelSelectionPage.LevelNumber == 8 && PlayerPrefs.GetInt("selectedBike" + 3) == 0)
        {
            upgradepopupGroup.SetActive(true);
        }
    }

    void animpage()
    {
        // MoveFrom starts the object at the given y and tweens it back to where it was placed.
        iTween.MoveFrom(pagetitle, iTween.Hash("y", -300, "time", 0.5, "delay", 0.5, "easeType", iTween.EaseType.easeInBack));
        iTween.MoveFrom(alllevelsobj, iTween.Hash("y", -300, "time", 0.5, "delay", 0.7, "easeType", iTween.EaseType.easeInBack));
    }

    void lowerbjsanim()
    {
        float animdelay = 0;

        foreach (var item in otherbtns)
        {
            print(item.name);
            // The delay grows by 0.1 s per button, so three buttons start at 1.6, 1.7 and 1.8 s,
            // one after another.
            animdelay += 0.1f;
            iTween.MoveFrom(item, iTween.Hash("x", -760, "time", 0.4, "delay", 1.5 + animdelay, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
        }
    }
    void upperbjsanim()
    {
        float animdelay = 0;
        
        foreach (var item in upperbtns)
        {

            animdelay += 0.1f;
            iTween.MoveFrom(item, iTween.Hash("x", -750, "time", 0.4, "delay", 1 + animdelay, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
        }
    }






    void Update()
    {
        
    }

    public void watchVideo()
    {
        AudioClipManager.Instance.Play(1);
        GirlGameConfigs.mee.showAnyRewardedVideo(GTARewardType.videoRewardCoinsNormal);
    }

    public void close_upgradepopup()
    {
        upgradepopupGroup.SetActive(false);
    }

    public void SharetoUnlock()
    {
        if(GirlGameConfigs.mee)
        GirlGameConfigs.mee.shareFB(string.Empty);
        // This is scheduled whether or not the share call above ran, so bike 1 unlocks 1.4 s after
        // the click either way.
        Invoke("shareInvoke", 1.4f);

    }

    void shareInvoke()
    {
        Debug.Log("before ::" + PlayerPrefs.GetInt("selectedBike" + 1));
        // A key that is missing or holds 0 is set to 1, and bike 1 becomes the selected bike.
        if (!PlayerPrefs.HasKey("selectedBike" + 1) || PlayerPrefs.GetInt("selectedBike" + 1) == 0)
        {
            PlayerPrefs.SetInt("selectedBike" + 1, 1);
            selectedbikeNum = 1;
        }
        Debug.Log(PlayerPrefs.GetInt("selectedBike" + 1));
        sharetounlockbtn.SetActive(false);
		buybtn.SetActive(true);
        DispCost.text = "Available";
    }


    /// <summary>
    /// Bike 1 is unlocked by sharing: while it is not unlocked the share button replaces the buy
    /// button. Every other index shows the buy button, with the label "Available" or the price.
    /// </summary>
    void checkfbUnlock(int bikeNum)
    {
        if (PlayerPrefs.GetInt("selectedBike" + 1) == 1 && bikeNum == 1)
        {
          
            sharetounlockbtn.SetActive(false);
			buybtn.SetActive(true);
            selectedbikeNum = 1;
        }
        else
        {
            sharetounlockbtn.SetActive(false);
            buybtn.SetActive(true);
            if (PlayerPrefs.GetInt("selectedBike" + bikeNum) == 1)
                DispCost.text = "Available";
            else
                DispCost.text = bikeCost[bikeNum].ToString();

            Debug.Log("-----bikeNum" + bikeNum);
            if (bikeNum == 1)
            {
                sharetounlockbtn.SetActive(true);
                buybtn.SetActive(false);
            }
        }
    }

    public void open_store()
    {
        Menu.lastscenename = "bikeselection";
        SceneManager.LoadScene("store");
    }

    public void leftbtnClick()
    {

        if (bikeNum > 0)
        {

            {
                bikes[bikeNum - 1].gameObject.SetActive(true);
                bikes[bikeNum].gameObject.SetActive(false);
                // This runs with the old index, but checkbikestatus below calls checkfbUnlock
                // again with the new one, so the final buttons match the bike now shown.
                checkfbUnlock(bikeNum);
                Specifications[bikeNum - 1].gameObject.SetActive(true);
                Specifications[bikeNum].gameObject.SetActive(false);
                bikeNum--;


                checkbikestatus(bikeNum);
            }

        }



    }
    public void rightbtnClick()
    {
        if (bikeNum < (bikes.Length - 1))
        {
            // The increment comes first, so bikeNum - 1 below is the bike being left.
            bikeNum++;
            {
                bikes[bikeNum - 1].gameObject.SetActive(false);
                bikes[bikeNum].gameObject.SetActive(true);
                checkfbUnlock(bikeNum);

                Specifications[bikeNum - 1].gameObject.SetActive(false);
                Specifications[bikeNum].gameObject.SetActive(true);
                checkbikestatus(bikeNum);

            }
        }



    }

    void checkbikestatus(int bikenu)
    {
        TotalCoins.text = StoreManager.GET_COINS().ToString();
        // For an owned bike this both labels it "Available" and makes it the selected bike.
        if (PlayerPrefs.GetInt("selectedBike" + bikenu) == 1)
        {

            DispCost.text = "Available";
            selectedbikeNum = bikenu;

        }
        else
            DispCost.text = bikeCost[bikenu].ToString();

        checkfbUnlock(bikenu);
        Debug.Log("selectedbikeNum ::" + selectedbikeNum);
    }

    public void btnClicked_backpage()
    {
        AudioClipManager.Instance.Play(1);
        SceneManager.LoadScene("selectleve");
    }

    public void btnClicked_nextlevel()
    {
        AudioClipManager.Instance.Play(1);
       
        // The scene name is built from the level number; for example, level 4 loads "level4".
        SceneManager.LoadScene("level" + LevelSelectionPage.LevelNumber);
       
    }
    void ShowBuyStatus(string msg)
    {
        buystatustxt.text = msg;
        BuyStatus.SetActive(true);
        // The board slides in from local y -510, and closeBuyStatus hides the status again after
        // 1.4 s.
        iTween.MoveFrom(buyStatusBoard, iTween.Hash("y", -510, "time", 0.4, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
        Invoke("closeBuyStatus", 1.4f);
    }

    void closeBuyStatus()
    {
        BuyStatus.SetActive(false);
    }

    public void btnClicked_buy()
    {
        AudioClipManager.Instance.Play(1);
        // For an unowned bike, a true result from CHECK_AND_DEDUCTCOINS records ownership, selects
        // the bike and refreshes the labels, while a false result only shows a message. An owned
        // bike is just re-selected.
        if (PlayerPrefs.GetInt("selectedBike" + bikeNum) == 0)
        {
            Debug.Log("store Coins ::" + StoreManager.GET_COINS());
            if (StoreManager.CHECK_AND_DEDUCTCOINS(bikeCost[bikeNum]))
            {
                PlayerPrefs.SetInt("selectedBike" + bikeNum, 1);
                selectedbikeNum = bikeNum;
                checkbikestatus(bikeNum);
                ShowBuyStatus("Congratulations..");
            }
            else
            {
                ShowBuyStatus("Need more coins.");
            }
        }
        else
        {
            selectedbikeNum = bikeNum;
            ShowBuyStatus("This item is already\n purchased.");
        }

    }
}
