/*
 * Keeps the coin count in PlayerPrefs under "coins", and reads 0 when it is unset.
 */
using UnityEngine;

public static class Settings
{
	public static int Coins {
		get{ return PlayerPrefs.GetInt ("coins", 0); }
		set{ PlayerPrefs.SetInt ("coins", value); }
	}
}
