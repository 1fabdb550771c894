using UnityEngine;
using System;

[Serializable]
public class Config : MonoBehaviour
{
	/// <summary>
	/// This is the lite edition: the in-play achievements stay behind this gate.
	/// </summary>
	[NonSerialized]
	public static bool LITE_VERSION = true;
}
