using System;
using UnityEngine;
using UnityEngine.UI;

public class Math : MonoBehaviour
{
	public static Vector2 Vector2Lerp(Vector2 v1, Vector2 v2, float pos)
	{
		return new Vector2(Mathf.Lerp(v1.x, v2.x, pos),  Mathf.Lerp(v1.y, v2.y, pos));

	}

	/// <summary>
	/// Maps 0..360 to -180..180, e.g. 270 becomes -90.
	/// </summary>
	public static float GetAngleToPosAndNeg(float angle)
	{
		if(angle > 180f)
		{
			return -(360 - angle);
		}

		return angle;
	}

	/// <summary>
	/// Inverse of GetAngleToPosAndNeg, e.g. -90 becomes 270.
	/// </summary>
	public static float GetAngleFromPosAndNeg(float angle)
	{
		if(angle < 0f)
		{
			return 360f + angle;
		}
		
		return angle;
	}

}
