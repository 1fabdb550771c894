/*
 * Fades a black UI Image overlay's alpha between 0 and 1 when FadeOn or FadeOff is called each
 * frame. SetColorOn, SetColorMiddle and SetColorOff jump to opaque, half or clear black and
 * activate the object.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GUITextureCanvas : MonoBehaviour
{
	public float fadeSpeed = 0.0005f;

	private Color colorOn = new Color(0,0,0,1.0f);
	private Color colorOff = new Color(0,0,0,0);
	private Color colorMiddle = new Color(0,0,0,0.5f);

	public Image img;
	private float offset;

	public void Start()
	{
	}

	public void FadeOn()
	{
		print("On");
		if(img.color.a == (colorOn.a) )
			offset = 0;
		else
		{
			Color color = img.color;
			// The step is offset times the frame time, and offset grows by fadeSpeed per call. The
			// first call therefore changes nothing, and the third uses 0.001 times the frame time.
			color.a = ( img.color.a) + (offset * Time.deltaTime) ;
			img.color = color;

			if(img.color.a > colorOn.a)
			{
				color = img.color;
				color.a = colorOn.a;
				img.color = color;
			}

			offset+=fadeSpeed;
		}
	}

	public void FadeOff()
	{
		print("Off");
		if(img.color.a == colorOff.a)
			offset = 0;
		else
		{
			Color color = img.color;
			color.a = ( img.color.a) - (offset * Time.deltaTime)  ;
			img.color = color;
			if(img.color.a < colorOff.a)
			{
				color = img.color;
				color.a = colorOff.a;
				img.color = color;
			}
			offset+=fadeSpeed;
		}
	}

	public bool IsFadeOnCompleted()
	{
		// Both completion checks deactivate the object before reporting, so polling them hides the
		// overlay until one of the SetColor methods reactivates it.
		gameObject.SetActive(false);

		return img.color.a == colorOn.a;
	}

	public bool IsFadeOffCompleted()
	{
		gameObject.SetActive(false);

		return img.color.a == colorOff.a;
	}

	public void SetColorOn()
	{
		print("sOn");
		gameObject.SetActive(true);
		img.color = colorOn;
	}

	public void SetColorMiddle()
	{
		gameObject.SetActive(true);
		img.color = colorMiddle;
	}

	public void SetColorOff()
	{
		print("sOff");
		gameObject.SetActive(true);
		img.color = colorOff;
	}
}
