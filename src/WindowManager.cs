using UnityEngine;
using System;

/// <summary>
/// GUI rects laid out from the screen size, y from the top. The Yes/No buttons are drawn inside
/// GUILayout windows, so they are relative to their window: the plain pair to rectPopupWindow,
/// the Big pair to rectPopupWindowBig.
/// </summary>
[Serializable]
public class WindowManager : MonoBehaviour
{
	[NonSerialized]
	public static Rect rectScreen;
	[NonSerialized]
	public static Rect rectPopupWindow;
	[NonSerialized]
	public static Rect rectPopupWindowBig;
	[NonSerialized]
	public static Rect rectButtonYes;
	[NonSerialized]
	public static Rect rectButtonNo;
	[NonSerialized]
	public static Rect rectButtonYesBig;
	[NonSerialized]
	public static Rect rectButtonNoBig;
	[NonSerialized]
	public static Rect rectButtonClose;
	[NonSerialized]
	public static Rect rectTextOnImageAndText;
	[NonSerialized]
	public static Texture closeTexture;

	public static void Initialize()
	{
		float w = Screen.width;
		float h = Screen.height;
		rectScreen = new Rect(0, 0, w, h);
		// 0.6 x 0.4 of the screen, centred.
		rectPopupWindow = new Rect(w * 0.2f, h * 0.3f, w * 0.6f, h * 0.4f);
		// 0.8 x 0.6 of the screen, centred.
		rectPopupWindowBig = new Rect(w * 0.1f, h * 0.2f, w * 0.8f, h * 0.6f);
		rectButtonYes = new Rect(w * 0.06f, h * 0.24f, w * 0.2f, h * 0.12f);
		rectButtonNo = new Rect(w * 0.34f, h * 0.24f, w * 0.2f, h * 0.12f);
		rectButtonYesBig = new Rect(w * 0.08f, h * 0.4f, w * 0.28f, h * 0.15f);
		rectButtonNoBig = new Rect(w * 0.44f, h * 0.4f, w * 0.28f, h * 0.15f);
		// A square in the top right corner.
		rectButtonClose = new Rect(w - h * 0.15f, h * 0.03f, h * 0.12f, h * 0.12f);
		// A band across the bottom of the screen, under the boss picture's subject.
		rectTextOnImageAndText = new Rect(w * 0.05f, h * 0.7f, w * 0.9f, h * 0.25f);
		closeTexture = new Texture2D(32, 32);
	}
}
