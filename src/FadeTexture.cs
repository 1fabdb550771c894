using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Fades a UI Image's alpha up to 1 (FadeOn) or down to 0 (FadeOff) at fadeSpeed per second and
/// raises the matching event once, when the fade is done.
/// </summary>
[Serializable]
public class FadeTexture : MonoBehaviour
{
	public Image img;
	public float fadeSpeed = 1f;

	public delegate void FadeOffFinished();
	public delegate void FadeOnFinished();
	public event FadeOffFinished fadeOffFinished;
	public event FadeOnFinished fadeOnFinished;

	/// <summary>
	/// 1 while fading on, -1 while fading off, 0 when no fade runs.
	/// </summary>
	private float direction;

	public void SetColorOn()
	{
		img.color = new Color(0, 0, 0, 1);
	}

	public void FadeOn()
	{
		direction = 1;
	}

	public void FadeOff()
	{
		direction = -1;
	}

	public void Update()
	{
		if (direction == 0)
			return;
		Color color = img.color;
		color.a += direction * fadeSpeed * Time.deltaTime;
		bool done = direction > 0 ? color.a >= 1 : color.a <= 0;
		if (done)
			color.a = direction > 0 ? 1 : 0;
		img.color = color;
		if (done)
		{
			bool fadedOn = direction > 0;
			direction = 0;
			if (fadedOn)
				fadeOnFinished();
			else
				fadeOffFinished();
		}
	}
}
