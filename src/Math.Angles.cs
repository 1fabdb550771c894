/*
 * Converts angles between 0–360 and signed −180–180 form; for example, 270 becomes −90, and −90
 * converts back to 270.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class Math : MonoBehaviour
{
	public static float GetAngleToPosAndNeg(float angle)
	{
		if(angle > 180f)
		{
			return -(360 - angle);
		}

		return angle;
	}

	public static float GetAngleFromPosAndNeg(float angle)
	{
		if(angle < 0f)
		{
			return 360f + angle;
		}
		
		return angle;
	}

}
