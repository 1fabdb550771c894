/*
 * Fades the alpha of this GUITexture's white tint between 0 and 1 when FadeOn or FadeOff is called
 * each frame. The SetColor methods jump to opaque, half or clear. With fullScreen set, Start first
 * stretches the texture over the whole screen.
 */
using UnityEngine;

[System.Serializable]
public class GUITextureControl : MonoBehaviour
{
	//logo attachment

	public float fadeSpeed = 0.0005f;
	public bool fullScreen;

	private Color colorOn = new Color(1,1,1,1);
	private Color colorOff = new Color(1,1,1,0);
	private Color colorMiddle = new Color(1,1,1,0.5f);

	private float offset;

	public void Start()
	{
		// The texture is pinned to the viewport origin and its pixel inset covers Screen.width by
		// Screen.height.
		if(fullScreen)
		{
			Vector3 position = transform.position;
			position.x = 0;
			position.y = 0;
			transform.position = position;
			Rect inset = GetComponent<GUITexture>().pixelInset;
			inset.x = 0;
			inset.y = 0;
			inset.width = Screen.width;
			inset.height = Screen.height;
			GetComponent<GUITexture>().pixelInset = inset;
		}
	}

	public void FadeOn()
	{
		// Fading stops on exact equality. The clamps below guarantee that alpha lands exactly on 1
		// or 0.
		if(GetComponent<GUITexture>().color.a == (colorOn.a) )
			offset = 0;
		else
		{
			Color color = GetComponent<GUITexture>().color;
			// The n-th step is (n-1)*fadeSpeed times the frame time. At 60 frames per second with
			// fadeSpeed 0.0005, the total reaches 1 after about 490 calls, roughly 8 seconds.
			color.a = (GetComponent<GUITexture>().color.a) + (offset * Time.deltaTime) ;
			GetComponent<GUITexture>().color = color;

			if(GetComponent<GUITexture>().color.a > colorOn.a)
			{
				color = GetComponent<GUITexture>().color;
				color.a = colorOn.a;
				GetComponent<GUITexture>().color = color;
			}

			// The offset is reset only once alpha already equals the target, so an interrupted
			// fade resumes with the larger step.
			offset+=fadeSpeed;
		}
	}

	public void FadeOff()
	{
		if(GetComponent<GUITexture>().color.a == colorOff.a)
			offset = 0;
		else
		{
			Color color = GetComponent<GUITexture>().color;
			// Mirror of FadeOn, sharing the same offset, with alpha clamped at 0.
			color.a = (GetComponent<GUITexture>().color.a) - (offset * Time.deltaTime)  ;
			GetComponent<GUITexture>().color = color;
			if(GetComponent<GUITexture>().color.a < colorOff.a)
			{
				color = GetComponent<GUITexture>().color;
				color.a = colorOff.a;
				GetComponent<GUITexture>().color = color;
			}
			offset+=fadeSpeed;
		}
	}

	public bool IsFadeOnCompleted()
	{
		return GetComponent<GUITexture>().color.a == colorOn.a;
	}

	public bool IsFadeOffCompleted()
	{
		return GetComponent<GUITexture>().color.a == colorOff.a;
	}

	/// <summary>
	/// These setters leave offset as it is; it resets on the next fade call that finds alpha at its
	/// target.
	/// </summary>
	public void SetColorOn()
	{
		GetComponent<GUITexture>().color = colorOn;
	}

	public void SetColorMiddle()
	{
		GetComponent<GUITexture>().color = colorMiddle;
	}

	public void SetColorOff()
	{
		GetComponent<GUITexture>().color = colorOff;
	}
}
