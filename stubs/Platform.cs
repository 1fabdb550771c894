// Stand-in for Unity's device side: input fed by the Host, the application, screen, time,
// PlayerPrefs kept in a file, and Debug.Log written to the output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }
	public enum SystemLanguage { English, Spanish, French, Turkish }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	/// <summary>AddComponent adds the required type first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input of the current frame, set by the Host; presses and keys last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool buttonDown, button, buttonUp;
		public static List<KeyCode> keysDown = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];

		public static bool GetMouseButtonDown(int b) => b == 0 && buttonDown;
		public static bool GetMouseButton(int b) => b == 0 && button;
		public static bool GetMouseButtonUp(int b) => b == 0 && buttonUp;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];

		internal static void EndFrame()
		{
			buttonDown = buttonUp = false;
			keysDown.Clear();
		}
	}

	public static class Application
	{
		public static bool quit;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>From the machine's locale: es, fr and tr have their language, any other is English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
				case "es": return SystemLanguage.Spanish;
				case "fr": return SystemLanguage.French;
				case "tr": return SystemLanguage.Turkish;
				default: return SystemLanguage.English;
				}
			}
		}

		public static void OpenURL(string url) => Debug.Log("open url: " + url);

		public static void Quit()
		{
			quit = true;
			Debug.Log("application quit");
		}

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Time
	{
		public static float timeScale = 1, time;
		public static float deltaTime => timeScale / 60f;
	}

	/// <summary>Kept as key=value lines in a file, so a save outlives the run.</summary>
	public static class PlayerPrefs
	{
		public static string file = "playerprefs.txt";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			if (values == null || loadedFrom != file)
			{
				loadedFrom = file;
				values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return values;
		}

		public static bool HasKey(string key) => Values().ContainsKey(key);

		public static int GetInt(string key) => Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;

		public static string GetString(string key) => Values().TryGetValue(key, out string v) ? v : "";

		public static void SetInt(string key, int value)
		{
			Values()[key] = value.ToString();
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("" + message);
	}
}
