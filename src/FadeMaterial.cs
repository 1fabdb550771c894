/*
 * Fades the alpha of this object's renderer material between 1 and 0 while keeping its RGB. A
 * caller invokes FadeOn or FadeOff once per frame and polls IsFadeOnCompleted or
 * IsFadeOffCompleted to know when to stop. Both fades share one offset that grows by fadeSpeed
 * times the frame time on every call, so each alpha step is larger than the last. The offset
 * returns to zero once the target alpha is reached or already met. SetColorOn and SetColorOff jump
 * straight to opaque or transparent white, and SetColor replaces only RGB.
 */
using UnityEngine;

[System.Serializable]
public class FadeMaterial : MonoBehaviour
{
	public float fadeSpeed = 0.01f;

	private float offset;
	private Color colorOn = new Color(1,1,1,1);
	private Color colorOff = new Color(1,1,1,0);
	private int counter;

	//FADE ON
	public void FadeOn()
	{
		if ( GetComponent<Renderer>().material.color.a < colorOn.a ) //isNotCompleted Fade
		{
			Color color = GetComponent<Renderer>().material.color;
			// The step is the offset gathered so far, so the first call of a fade adds 0. With
			// fadeSpeed 0.01 and a frame time of 0.02, the offset grows by 0.0002 per call and the
			// n-th step is (n-1)*0.0002.
			color.a += offset;
			GetComponent<Renderer>().material.color = color;
			offset+=fadeSpeed * Time.deltaTime;
			counter++;

			// An overshoot is clamped to exactly 1, which lets the exact comparison in
			// IsFadeOnCompleted succeed.
			if (GetComponent<Renderer>().material.color.a > colorOn.a)
			{
				color = GetComponent<Renderer>().material.color;
				color.a = colorOn.a;
				GetComponent<Renderer>().material.color = color;
				offset = 0;
				counter = 0;
			}
		}
		else //stopFadeOn
		{
			// Resetting here means the next fade starts again with a zero step, even if this one
			// was cut short.
			offset = 0;
			counter = 0;
		}
	}

	//	FADE OFF
	public void FadeOff()
	{
		if ( GetComponent<Renderer>().material.color.a > colorOff.a ) // Not Completed Fade
		{
			Color color = GetComponent<Renderer>().material.color;
			// Mirror of FadeOn. The same offset field is used, so switching direction mid-fade
			// carries over the step size already reached.
			color.a -= offset;
			GetComponent<Renderer>().material.color = color;
			offset+=fadeSpeed * Time.deltaTime;

			counter++;
			if (GetComponent<Renderer>().material.color.a < colorOff.a)
			{
				color = GetComponent<Renderer>().material.color;
				color.a = colorOff.a;
				GetComponent<Renderer>().material.color = color;
				offset = 0;
				counter = 0;
			}
		}
		else //stopfadeOff
		{
			offset = 0;
			counter = 0;
		}
	}

	//Check If Fade On is Completed
	public bool IsFadeOnCompleted()
	{
		return GetComponent<Renderer>().material.color.a == colorOn.a;
	}

	//Check if Fade Off is Completed
	public bool IsFadeOffCompleted()
	{
		return GetComponent<Renderer>().material.color.a == colorOff.a;
	}

	//set Alpha value to 1
	public void SetColorOn()
	{
		GetComponent<Renderer>().material.color = colorOn;
	}

	//set Alpha value to 0
	public void SetColorOff()
	{
		GetComponent<Renderer>().material.color = colorOff;
	}

	public void SetColor(Vector3 _color)
	{
		Color color = GetComponent<Renderer>().material.color;
		color.r = _color.x;
		color.g = _color.y;
		color.b = _color.z;
		GetComponent<Renderer>().material.color = color;
	}
}
