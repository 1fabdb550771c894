using UnityEngine;
using System;

[Serializable]
public class CustomTools : MonoBehaviour
{
	/// <summary>
	/// The tens digit: 40 gives 4, 7 gives 0.
	/// </summary>
	public static int GetFirstDecimalDigit(int n)
	{
		return (n / 10) % 10;
	}

	/// <summary>
	/// The score as six digits with leading zeros: 420 gives "000420".
	/// </summary>
	public static string GetScoreDigit(int score)
	{
		return score.ToString("000000");
	}

	/// <summary>
	/// A percentage of the screen width (0..100) as a viewport position (0..1).
	/// </summary>
	public static float GetScreenWidthPos(float v)
	{
		return v / 100f;
	}

	/// <summary>
	/// A percentage of the screen height (0..100) as a viewport position (0..1).
	/// </summary>
	public static float GetScreenHeightPos(float v)
	{
		return v / 100f;
	}
}
