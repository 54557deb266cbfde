/*
 * Reads and writes the player's ad, coin, cash and level values through PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// The player's saved preferences.
/// </summary>
public static class PreferenceManager
{
	public static bool AdsRemoved
	{
		// The flag is stored as 1 or 0; a key that was never set reads 0, which is false.
		get { return PlayerPrefs.GetInt("AdsRemoved") == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins"); }
		set { PlayerPrefs.SetInt("Coins", value); }
	}

	public static int Cash
	{
		get { return PlayerPrefs.GetInt("Cash"); }
		set { PlayerPrefs.SetInt("Cash", value); }
	}

	public static int getLevelNumber()
	{
		// A player with no saved level starts on level 1.
		return PlayerPrefs.GetInt("LevelNumber", 1);
	}
}
