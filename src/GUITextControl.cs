/*
 * Shows a GUIText whose string comes from TextLibrary by id. Initialize sets up TextLibrary,
 * applies the visble flag and loads textID.
 */
using UnityEngine;

[System.Serializable]
public class GUITextControl : MonoBehaviour
{
	public int textID;
	public bool visble;

	public void Initialize()
	{
		TextLibrary.Initialize();
		if(visble)
			Visible();
		else
			Invisible();

		// The text is assigned even when the object was just made inactive.
		GetComponent<GUIText>().text = TextLibrary.GetString(textID);
	}

	public void Visible(){
		gameObject.active = true;
	}

	public void Invisible(){
		gameObject.active = false;
	}

	public void SetText(int _textId)
	{
		GetComponent<GUIText>().text = TextLibrary.GetString(_textId);
	}

	/// <summary>
	/// This overload shows the string directly, without TextLibrary.
	/// </summary>
	public void SetText(string _text)
	{
		GetComponent<GUIText>().text =_text;
	}
}
