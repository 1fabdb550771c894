/*
 * Chooses one of three font sets by screen width at Awake and publishes it in the static fonts
 * array, indexed by FONT_SMALL, FONT_MED and FONT_BIG.
 */
using UnityEngine;

[System.Serializable]
public class FontsManager : MonoBehaviour
{
	[System.NonSerialized]
	public static int FONT_SMALL = 0;
	[System.NonSerialized]
	public static int FONT_MED = 1;
	[System.NonSerialized]
	public static int FONT_BIG = 2;

	[System.NonSerialized]
	public static Font[] fonts;
	public Font[] fontsSmall;
	public Font[] fontsMed;
	public Font[] fontsBig;

	public void Awake()
	{
		// The count comes from fontsSmall, so fontsMed and fontsBig need at least that many
		// entries.
		int length = fontsSmall.Length;
		fonts = new Font[length];

		// Widths up to 480 take the small set, 481 to 960 the medium set, and anything wider the
		// big set; for example, 800 gives medium.
		if(Screen.width <= 480)//small device
		{
			for(int i = 0; i < length; i++)
			{
				fonts[i] = fontsSmall[i];
				fontsSmall[i] = null;
			}
		}
		else if(Screen.width <= 960)
		{//med device
			for(int j = 0; j < length; j++)
			{
				fonts[j] = fontsMed[j];
				fontsMed[j]=null;
			}
		}
		else
		{//for i/pad  and other device with high resolution
			for(int n = 0; n < length; n++)
			{
				fonts[n] = fontsBig[n];
				fontsBig[n]=null;
			}
		}

		fontsSmall=null;
		fontsBig=null;
	}
}
