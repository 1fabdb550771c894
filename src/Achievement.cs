/*
 * Holds static unlock flags, each read from PlayerPrefs once when the class is first used; only a
 * stored 1 counts as unlocked, while a missing key reads as 0 and leaves the flag false.
 */
using UnityEngine;
using System;

/// <summary>
/// Unlocked achievements, each starting from the PlayerPrefs key Simulator.CheckAchievement
/// writes for it.
/// </summary>
[Serializable]
public class Achievement : MonoBehaviour
{
	/// <summary>
	/// These are plain static fields, so a later PlayerPrefs write leaves them unchanged unless
	/// code also assigns the field.
	/// </summary>
	[NonSerialized]
	public static bool UNL_LIEUTENANT = PlayerPrefs.GetInt("UNL_LIEUTENANT") == 1;
	[NonSerialized]
	public static bool UNL_COMMANDER = PlayerPrefs.GetInt("UNL_COMMANDER") == 1;
	[NonSerialized]
	public static bool UNL_CAPTAIN = PlayerPrefs.GetInt("UNL_CAPTAIN") == 1;
	[NonSerialized]
	public static bool UNL_V_ALMIRANT = PlayerPrefs.GetInt("UNL_V_ALMIRANT") == 1;
	[NonSerialized]
	public static bool UNL_ALMIRANT = PlayerPrefs.GetInt("UNL_ALMIRANT") == 1;
	[NonSerialized]
	public static bool UNL_GLORIOUS = PlayerPrefs.GetInt("UNL_GLORIOUS") == 1;
	[NonSerialized]
	public static bool UNL_MR_ACCURACY_1 = PlayerPrefs.GetInt("UNL_MR_ACCURACY_1") == 1;
	[NonSerialized]
	public static bool UNL_MR_ACCURACY_2 = PlayerPrefs.GetInt("MR_ACCURACY_2") == 1;
	[NonSerialized]
	public static bool UNL_SHIELD = PlayerPrefs.GetInt("UNL_SHIELD") == 1;
	[NonSerialized]
	public static bool UNL_COUNTER = PlayerPrefs.GetInt("UNL_COUNTER") == 1;
}
