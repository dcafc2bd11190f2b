/*
 * Runs the level-selection screen. Start makes sure an unlock count exists in PlayerPrefs (1 if
 * missing), shows the coin total, locks or unlocks the level buttons, slides the UI in with
 * iTween, and works out the scroll offset _pos for the newest unlocked level. animpage calls
 * valutoo 0.3 s later, and by then Start has already set _pos. valutoo then tweens a value from 0
 * to _pos, and each update slides levelsObj left by that amount. SelectLevel stores the chosen
 * level in the static LevelNumber before loading the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionPage : MonoBehaviour {
	
	private static LevelSelectionPage _instance;

	#region PROPERTIES 

	public static int LevelNumber = 1;

	/// <summary>
	/// Three parallel tables of 15 entries each, one entry per level slot.
	/// </summary>
	public static int[] levelTarget = new int[15] {0,1,2,1,2,0,2,1,2,1,0,2,1,2,1};
	public static int[] targetCups = new int[15] {0 ,0,3,0,2,0,5,0,4,0,0,5,0,5,0};
	public static int[] targetCoins = new int[15] {0, 20,0,20,0, 0, 10, 25, 0, 20, 0, 0,40, 0,15};

	public Text TotalCoins;

	public GameObject LevelSelection;

	public GameObject pagetitle;
	public GameObject alllevelsobj;
	public GameObject levelsObj; 

	public GameObject[] otherbtns;
	public GameObject[] upperbtns;

	#endregion


	/// <summary>
	/// Uses the instance that Awake registered, or finds one in the scene the first time it is read
	/// before Awake.
	/// </summary>
	public static LevelSelectionPage Instance
	{
		get
		{
			if(_instance == null){
				_instance = FindObjectOfType(typeof(LevelSelectionPage)) as LevelSelectionPage;
			}
			return _instance;
		}
	}

	void Awake(){
		_instance = this;
	}





    // Use this for initialization
    void Start () {

        animpage();

        if (!PlayerPrefs.HasKey(StoreManager.LevelsUnlock))
        {
            PlayerPrefs.SetInt(StoreManager.LevelsUnlock, 1);
        }

        CheckNShowCoins();

		setLevelDetails(PlayerPrefs.GetInt (StoreManager.LevelsUnlock));

        lowerbjsanim();
        upperbjsanim();

        AudioClipManager.Instance.Play(0);

		if(GirlGameConfigs.mee){
			GirlGameConfigs.mee.showRotationAds(LevelNumber, AdsPageType.upgradeOrLevelSelection, false);
		}

        


		Debug.Log (PlayerPrefs.GetInt (StoreManager.LevelsUnlock)+"UNLOCKED");
		for (int i = 0; i < 15; i++) {
			Debug.Log (levelWidth * i + i * 50+":::::::"+i);

			// LevelsUnlock counts unlocked levels from 1, so the newest one is index count - 1.
			// Each step is levelWidth + 50 = 300 units: 4 unlocked gives i = 3 and _pos = 900. If the
			// count is above 15, nothing matches and _pos stays 0.
			if (PlayerPrefs.GetInt (StoreManager.LevelsUnlock) - 1 == i) {
				_pos = levelWidth * i + i * 50;
				Debug.Log ( _pos+"::posss::"+i);
				break;
			}
		}
	}

	float _pos;

	int levelWidth = 250;

	void animpage()
	{
		iTween.MoveFrom(pagetitle, iTween.Hash("y",-200, "time", 0.5, "delay", 0.5,"easeType", iTween.EaseType.easeInBack));
		iTween.MoveFrom(alllevelsobj, iTween.Hash("y",-200, "time", 0.5, "delay", 0.7,"easeType", iTween.EaseType.easeInBack));

		// The delay lets Start compute _pos first, because Start calls animpage before that loop
		// runs.
		Invoke ("valutoo", 0.3f);

	}

	void valutoo(){
		iTween.ValueTo(levelsObj, iTween.Hash("from", 0, "to", _pos,
			"time", 1.5f, "delay", 0, "onupdatetarget", gameObject, "onupdate", "updateFromValue"));
	}

	/// <summary>
	/// This runs on every ValueTo update, and each call starts a new local MoveTo toward the
	/// current value. Its duration grows with the unlock count: 4 unlocked gives 0.5 + 0.8 = 1.3 s.
	/// </summary>
	void updateFromValue(float newValue)
	{

		iTween.MoveTo (levelsObj, iTween.Hash ("x",-newValue, "time", 0.5 + 0.2 * PlayerPrefs.GetInt (StoreManager.LevelsUnlock), "delay", 0, "islocal", true, "easetype",iTween.EaseType.easeOutSine));

	}

    void lowerbjsanim()
    {
        // The delay builds up per button, so the first starts at 1.6 s, the second at 1.7 s, and
        // so on, which staggers their entrance.
        float animdelay = 0;

        foreach (GameObject obj in otherbtns)
        {
            animdelay += 0.1f;
            iTween.MoveFrom(obj, iTween.Hash("x", -760, "time", 0.4, "delay", 1.5 + animdelay, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
        }
    }

    void upperbjsanim()
    {
        float animdelay = 0;

        foreach (GameObject obj in upperbtns)
        {
            animdelay += 0.1f;
            iTween.MoveFrom(obj, iTween.Hash("x", -750, "time", 0.4, "delay", 1 + animdelay, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
        }
    }


    void CheckNShowCoins()
    {
        TotalCoins.text = StoreManager.GET_COINS().ToString();
    }

    public void open_store()
    {
        AudioClipManager.Instance.Play(1);
        // Records where to return so the store scene can come back here.
        Menu.lastscenename = "selectleve";
        SceneManager.LoadScene("store");
    }

   public void OnButtonClick(string ButtonName = "")
    {
        AudioClipManager.Instance.Play(1);

        Debug.Log("ButtonName" + ButtonName);
        switch (ButtonName)
        {
            case "home":
                Application.LoadLevel("Menu");

                break;
            case "Play":
                Application.LoadLevel("bikeselection");

                break;
        }
    }
    public void SelectLevel(int  LvNo)
    {
        AudioClipManager.Instance.Play(1);
  
        // LvNo counts from 1, so level 3 opens only when at least 3 levels are unlocked. Locked
        // levels play the click sound and do nothing else.
        if (PlayerPrefs.GetInt(StoreManager.LevelsUnlock) >= LvNo)
            {
            LevelNumber = LvNo;
            Application.LoadLevel("bikeselection");
        }
      
    }

	public void setLevelDetails(int unlockedLevelsCount)
	{
		Debug.Log (unlockedLevelsCount);
		// Button index k matches the order GetComponentsInChildren returns. Each button needs
		// children named "Lock" and "playimg".
		Button[] Buttons = LevelSelection.GetComponentsInChildren<Button> ();

		for (int k = 0; k < Buttons.Length; k++) {
			Buttons [k].transform.FindChild ("Lock").gameObject.SetActive (true);

			Buttons [k].transform.FindChild ("playimg").gameObject.SetActive (false);

			// Buttons below the count are unlocked: a count of 3 opens indices 0, 1 and 2, and the
			// rest stay locked.
			if (unlockedLevelsCount > k) {
				Buttons [k].transform.FindChild ("Lock").gameObject.SetActive (false);
				Buttons [k].transform.FindChild ("playimg").gameObject.SetActive (true);
			}
		}
	}

	public void watchVideo()
	{
		AudioClipManager.Instance.Play(1);
		GirlGameConfigs.mee.showAnyRewardedVideo (GTARewardType.videoRewardCoinsNormal);
	}
  
}
