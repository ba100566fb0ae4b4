using UnityEngine;

/// <summary>
/// On/off settings kept in PlayerPrefs as 1 or 0. A key that was never set reads as false.
/// </summary>
public class AP_Utilities {

	public static bool GetBool(string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
