// Stand-in for Unity's look and sound: renderers, textures, fonts, immediate-mode GUI, GUI
// textures and texts, UI images and texts, resources, gizmos and audio. Nothing is drawn or
// played: GUI calls are listed in GUI.drawn, and an audible sound writes a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { name = "blank " + width + "x" + height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public class Font : Object { }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	/// <summary>Its bounds are a box of the given size at its object's position.</summary>
	public class Renderer : Component
	{
		public Material material = new Material();
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, size);

		internal override Component Copy()
		{
			var r = (Renderer) base.Copy();
			r.material = new Material { color = material.color, mainTexture = material.mainTexture };
			return r;
		}
	}

	public class GUIStyle
	{
		public Font font;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), window = new GUIStyle(), button = new GUIStyle();
	}

	/// <summary>Immediate-mode GUI; rects count y from the top. A button is pressed when this frame's click lands in it.</summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		internal static GUISkin defaultSkin = new GUISkin();
		public static List<string> drawn = new List<string>();
		internal static Vector2 offset;

		static Rect Place(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);

		/// <summary>Lists the call with its place and the font it draws in, if any.</summary>
		internal static void Draw(string what, Rect r, GUIStyle style = null) => drawn.Add(what + " at " + Place(r) + (style?.font == null ? "" : " in " + style.font.name));

		public static void Label(Rect position, string text) => Label(position, text, skin.label);

		public static void Label(Rect position, string text, GUIStyle style) => Draw("label \"" + text + "\"", position, style);

		public static bool Button(Rect position, string text)
		{
			Draw("button \"" + text + "\"", position, skin.button);
			return Input.buttonDown && Place(position).Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static bool Button(Rect position, Texture image) => Button(position, image.name);

		public static void DrawTexture(Rect position, Texture image) => Draw("texture " + image?.name, position);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
	}

	public static class GUILayout
	{
		public static void Label(string text) => GUI.Draw("label \"" + text + "\"", new Rect(), GUI.skin.label);

		/// <summary>Draws the window and runs its function with rects relative to the window.</summary>
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
		{
			GUI.Draw("window " + id, screenRect, GUI.skin.window);
			Vector2 old = GUI.offset;
			GUI.offset = new Vector2(screenRect.x, screenRect.y);
			try { func(id); }
			finally { GUI.offset = old; }
			return screenRect;
		}
	}

	/// <summary>Drawn at its viewport position (transform.position x, y in 0..1) plus its pixel inset.</summary>
	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect screenRect => new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);

		public bool HitTest(Vector3 screenPosition) => screenRect.Contains(screenPosition);
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public static class Resources
	{
		/// <summary>No art ships with the game: always empty.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance) => new Object[0];
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>A sound that is neither muted nor at volume 0 writes a line with its clip's name.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1;

		bool audible => !mute && volume > 0;

		public void PlayOneShot(AudioClip sound)
		{
			if (audible) Debug.Log("sound: " + sound.name);
		}

		public void Play()
		{
			if (audible) Debug.Log("music: " + clip.name + (loop ? " (loop)" : " (once)"));
		}

		public void Stop() { }
	}

	/// <summary>An effect that removes its object once it has played for its duration.</summary>
	public class ParticleSystem : MonoBehaviour
	{
		public float duration = 1;
		float age;

		void Update()
		{
			if ((age += Time.deltaTime) >= duration) Destroy(gameObject);
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>A UI image; its centre is its transform's screen position in pixels.</summary>
	public class Image : Behaviour
	{
		public Color color = Color.white;
		float fill = 1;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
