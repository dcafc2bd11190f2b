/*
 * Keeps the player's coin balance in PlayerPrefs through static helpers. Every read goes through
 * init, so the key holds 0 before it is first fetched. Adding and deducting read the stored total
 * and write the new total back.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {

	public static string KEY_COINS = "STORECOINS";
	public static string LevelsUnlock = "LEVELSUNLOCK";
	public static string CharacterUnlock = "CHARACTERINDEX";
    public static string selectCharacterIndex = "SELECTEDCHAR";
	private static int Coins;

    public static void ADDCOINS(int coins)
    {
        SET_COINS(GET_COINS() + coins);
    }
    
    /// <summary>
    /// Deducts only when the balance covers the cost. With a balance of 50, a cost of 30 leaves 20
    /// and returns true, while a cost of 60 leaves the balance untouched and returns false.
    /// </summary>
    public static bool CHECK_AND_DEDUCTCOINS(int coins)
    {
        int c = GET_COINS();
        Debug.Log("coins in store:" + c + "::Deducting:" + coins);
        if (coins <= c)
        {
            c -= coins;
            SET_COINS(c);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// A fresh install starts with 0 coins.
    /// </summary>
    private static void init()
    {
        if (!PlayerPrefs.HasKey(KEY_COINS))
        {
            PlayerPrefs.SetInt (KEY_COINS, 0);
        }
    }

    public static int GET_COINS()
    {
        init();
        return PlayerPrefs.GetInt (KEY_COINS, 1);
    }

	public static int oldWeaponIndex;

    static void SET_COINS(int coins)
    {
         PlayerPrefs.SetInt (KEY_COINS, coins);
    }

}
