// The start: does the Unity engine's part and no more. It makes the game's services object and the
// objects that each scene would hold, with every field that the scripts read, opens "selectleve",
// then turns each input line `OBJECT METHOD [ARG]` into a button press or plug-in message sent to
// that object, and `wait SECONDS` into the clock running that long.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Reads input lines until end of input and prints the screen after each one. A failing line
	/// prints only its innermost message, below the TargetInvocationException that Component.Call's
	/// reflection adds, and the loop goes on.
	/// </summary>
	static void Main ()
	{
		Start ();
		Show ();
		for (string line; (line = Console.ReadLine ()) != null; Show ()) {
			try {
				Input (line);
			} catch (Exception e) {
				Console.WriteLine (e.GetBaseException ().Message);
			}
		}
	}

	// Starts the game as the phone would: the services object, then the first scene.
	public static void Start ()
	{
		// Destroys every object, kept ones too, and runs their OnDestroy so the old services
		// unsubscribe from purchases. A repeated Start, as the tests make, thus leaves only one
		// services object. PlayerPrefs stay.
		Engine.Quit ();
		GameObject services = new GameObject ("GirlGameConfigs");
		// AddComponent runs Awake at once, which sets GirlGameConfigs.mee, but only queues Start.
		// Start runs at the load below, once CallBAcksVideoInapps exists for the purchase
		// subscription.
		services.AddComponent<GirlGameConfigs> ();
		services.AddComponent<CallBAcksVideoInapps> ();
		AudioClipManager audio = services.AddComponent<AudioClipManager> ();
		audio.source = services.AddComponent<AudioSource> ();
		// AudioClipManager.Play picks a clip by index, so 0 must be the music and 1 the click;
		// PlayOneShot logs these names.
		audio.clips = new[] { new AudioClip { name = "music" }, new AudioClip { name = "click" } };
		services.AddComponent<DontDestroyOnLoad> ();

		// Loading a name clears the unkept objects, runs that name's builder and then every queued
		// Start. A name with no builder, such as "Menu", gives an empty scene beside the services.
		Engine.scenes["selectleve"] = LevelSelection;
		Engine.scenes["bikeselection"] = BikeSelection;
		Engine.scenes["store"] = Store;
		for (int i = 1; i <= 15; i++)
			Engine.scenes["level" + i] = () => new GameObject ("SceneConrtoller").AddComponent<SceneConrtoller> ();
		SceneManager.LoadScene ("selectleve");
	}

	/// <summary>
	/// Splits the line into at most three words, so the argument keeps its spaces; a line of fewer
	/// than two words does nothing. "wait 1.5" runs 75 ticks of 0.02 s, parsed with the invariant
	/// culture. Component.Call converts a text argument, e.g. "2" to an int.
	/// </summary>
	public static void Input (string line)
	{
		string[] words = line.Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "wait") {
			Engine.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
		} else if (words.Length >= 2) {
			// Only active objects are found, and with duplicate names the first one made wins.
			GameObject target = GameObject.Find (words[0]);
			if (target)
				target.SendMessage (words[1], words.Length > 2 ? words[2] : null);
			else
				Console.WriteLine ("No active object " + words[0]);
		}
	}

	/// <summary>
	/// Lists the active objects in creation order by path, with their Text and any non-zero x,y,
	/// e.g. "  alllevelsobj/levelsObj at -900,0".
	/// </summary>
	static void Show ()
	{
		Console.WriteLine ("== " + SceneManager.GetActiveScene ().name);
		foreach (GameObject g in Engine.objects.Where (g => g.activeInHierarchy)) {
			string line = "  " + Path (g.transform);
			Text text = g.GetComponent<Text> ();
			if (text)
				line += " \"" + text.text + "\"";
			float[] p = g.transform.localPosition;
			if (p[0] != 0 || p[1] != 0)
				line += FormattableString.Invariant ($" at {p[0]},{p[1]}");
			Console.WriteLine (line);
		}
	}

	static string Path (Transform t) => (t.parent == null ? "" : Path (t.parent) + "/") + t.gameObject.name;

	static GameObject[] Row (string name, int count) => Enumerable.Range (0, count).Select (i => new GameObject (name + i)).ToArray ();

	static Text Label (string name, GameObject parent = null) => new GameObject (name, parent).AddComponent<Text> ();

	/// <summary>
	/// CoinsCheck.Awake makes this label CoinsCheck.mee, replacing the previous scene's label,
	/// which the load destroyed.
	/// </summary>
	static Text Coins (string name)
	{
		Text text = Label (name);
		text.gameObject.AddComponent<CoinsCheck> ();
		return text;
	}

	/// <summary>
	/// Awake has already set WatchVideoPop.Instance before the popup is hidden. While hidden, the
	/// popup is skipped by Find and Show until something activates it.
	/// </summary>
	static void Popup () => new GameObject ("WatchVideoPop").AddComponent<WatchVideoPop> ().gameObject.SetActive (false);

	static void LevelSelection ()
	{
		LevelSelectionPage page = new GameObject ("LevelSelectionPage").AddComponent<LevelSelectionPage> ();
		page.TotalCoins = Coins ("TotalCoins");
		page.pagetitle = new GameObject ("pagetitle");
		page.alllevelsobj = new GameObject ("alllevelsobj");
		page.levelsObj = new GameObject ("levelsObj", page.alllevelsobj);
		page.LevelSelection = new GameObject ("LevelSelection", page.levelsObj);
		for (int i = 1; i <= 15; i++) {
			GameObject level = new GameObject ("Level" + i, page.LevelSelection);
			level.AddComponent<Button> ();
			new GameObject ("Lock", level);
			new GameObject ("playimg", level);
		}
		page.otherbtns = Row ("lowerbtn", 2);
		page.upperbtns = Row ("upperbtn", 2);
		Popup ();
	}

	static void BikeSelection ()
	{
		bikeselection page = new GameObject ("bikeselection").AddComponent<bikeselection> ();
		page.bikes = Row ("bike", 5);
		page.Specifications = Row ("specification", 5);
		// Cost i goes with bikes[i] and Specifications[i]: bike2 costs 1000, and bike0, which
		// costs 0, shows "Available".
		page.bikeCost = new[] { 0, 500, 1000, 2000, 3000 };
		page.DispCost = Label ("DispCost");
		page.TotalCoins = Coins ("TotalCoins");
		page.BuyStatus = new GameObject ("BuyStatus");
		page.buyStatusBoard = new GameObject ("buyStatusBoard", page.BuyStatus);
		page.buystatustxt = Label ("buystatustxt", page.buyStatusBoard);
		page.sharetounlockbtn = new GameObject ("sharetounlockbtn");
		page.buybtn = new GameObject ("buybtn");
		page.upgradepopupGroup = new GameObject ("upgradepopupGroup");
		page.pagetitle = new GameObject ("pagetitle");
		page.alllevelsobj = new GameObject ("alllevelsobj");
		page.otherbtns = Row ("lowerbtn", 3);
		page.upperbtns = Row ("upperbtn", 2);
		Popup ();
	}

	static void Store ()
	{
		StorePage page = new GameObject ("StorePage").AddComponent<StorePage> ();
		page.DispTotalCoins = Coins ("DispTotalCoins");
		page.storeobjs = new[] {
			page.buy_noads = new GameObject ("buy_noads"), page.buy_bmx = new GameObject ("buy_bmx"),
			page.buy_unlocklevels = new GameObject ("buy_unlocklevels"), page.buy_all = new GameObject ("buy_all")
		};
		page.PriceTexts = Row ("price", 5).Select (g => g.AddComponent<Text> ()).ToArray ();
		page.pagetitle = new GameObject ("pagetitle");
		page.otherbtns = Row ("lowerbtn", 1);
		page.upperbtns = Row ("upperbtn", 1);
	}
}
