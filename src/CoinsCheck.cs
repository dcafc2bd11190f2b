using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a screen's coin Text: shows the balance again after coins are added.
/// </summary>
public class CoinsCheck : MonoBehaviour
{
	public static CoinsCheck mee;

	void Awake ()
	{
		mee = this;
	}

	public void UpdateCoins ()
	{
		GetComponent<Text> ().text = StoreManager.GET_COINS ().ToString ();
	}
}
