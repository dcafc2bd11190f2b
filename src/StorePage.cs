/*
 * Drives the store screen. On Start it registers itself in the static mee, shows the coin balance,
 * fills price labels from strings stored under each SKU of GirlGameConfigs.mee, and plays
 * staggered iTween entrance animations. checkBuyButtons hides purchase buttons for items already
 * owned, going by PlayerPrefs flags. Purchases are forwarded to GirlGameConfigs.mee.BUY, and
 * closing plays a sound and loads the scene held in Menu.lastscenename.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StorePage : MonoBehaviour {
	public Text DispTotalCoins;
    public GameObject pagetitle;
    public GameObject[] otherbtns;
    public GameObject[] upperbtns;
    public GameObject[] storeobjs;
    public GameObject buy_noads;
    public GameObject buy_bmx;
    public GameObject buy_unlocklevels;
    public GameObject buy_all;
    public Text[] PriceTexts;
    public static StorePage mee;
    void Start()
    {
        mee = this;
        DispTotalCoins.text = StoreManager.GET_COINS().ToString();
        // Labels match skus by index, so PriceTexts must not be longer than skus. A label shows
        // "Buy" until a price string is stored for its SKU.
        for (int i = 0; i < PriceTexts.Length; i++)
        {
            if (GirlGameConfigs.mee)
                PriceTexts[i].text = PlayerPrefs.GetString(GirlGameConfigs.mee.skus[i], "Buy");
        }
        animpage();
        lowerbjsanim();
        upperbjsanim();
        storeobjsAnim();
    }

    public void checkBuyButtons()
    {
        if (GirlGameConfigs.no4Popups)
        {
            buy_noads.SetActive(false);
        }
        if (PlayerPrefs.GetInt("allbikespurchased") == 1) {
            buy_bmx.SetActive(false);
        }
        if (PlayerPrefs.GetInt("alllevelspurchased") == 1) {
            buy_unlocklevels.SetActive(false);
        }
        // The bundle button hides only when both the bikes flag and the levels flag are 1.
        if (PlayerPrefs.GetInt("allbikespurchased") == 1 && PlayerPrefs.GetInt("alllevelspurchased") == 1) {
            buy_all.SetActive(false);
        }
    }

    public void OnEnable()
    {

    }

    void animpage()
    {
        // The title starts at x scale 0 and grows back to its current scale with a slight
        // overshoot.
        iTween.ScaleFrom(pagetitle, iTween.Hash("x", 0, "time", 0.6, "delay", 0.05, "easeType", iTween.EaseType.easeOutBack,"islocal",true ));
    }

    void storeobjsAnim()
    {
        float animdelay = 0;
        foreach (var go in storeobjs)
        {
            // Incrementing before use gives the first store object a delay of 0.3s and each next
            // one 0.1s more. Lower buttons start at 0.5s and upper ones at 0.7s, so the groups
            // arrive one after another.
            animdelay += 0.1f;
            iTween.MoveFrom(go, iTween.Hash("x", -900, "time", 0.4, "delay", 0.2 + animdelay, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
        }

    }
    void lowerbjsanim()
    {
        float animdelay = 0;
        foreach (var go in otherbtns)
        {
            animdelay += 0.1f;
            iTween.MoveFrom(go, iTween.Hash("x", 1000, "time", 0.4, "delay", 0.4+animdelay,"islocal",true, "easeType", iTween.EaseType.easeOutBack));
        }
        
    }
    void upperbjsanim()
    {
        float animdelay = 0;
        foreach (var go in upperbtns)
        {
            animdelay += 0.1f;
            iTween.MoveFrom(go, iTween.Hash("x", -1000, "time", 0.4, "delay", 0.6 + animdelay, "islocal", true, "easeType", iTween.EaseType.easeOutBack));
        }
        
    }
    public void close_store()
    {
		AudioClipManager.Instance.Play(1);
        SceneManager.LoadScene(Menu.lastscenename);
    }

    public void Buy_inapp(int index)
    {
        GirlGameConfigs.mee.BUY(index, true);
    }
}
