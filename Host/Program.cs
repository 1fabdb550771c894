// The start: builds the two scenes, loads the menu and plays from typed commands, one a line,
// printing what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	public static void Main()
	{
		Engine.echo = true;
		Start();
		Console.WriteLine(string.Join("\n", Screen()));
		string line;
		// The loop ends when the game sets Application.quit or input runs out; a command that
		// quits still gets its screen printed before the check.
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			// Blank lines are neither echoed nor followed by a screen dump, which also guarantees
			// Do gets at least one word.
			if (line.Trim() == "") continue;
			Console.WriteLine("> " + line);
			// A missing word (IndexOutOfRangeException), a number that does not parse, an unknown
			// key name (ArgumentException from Enum.Parse) or an unknown verb all give the same
			// unknown command message; any other exception still propagates.
			try { Do(line); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.WriteLine("unknown command: " + line); }
			Console.WriteLine(string.Join("\n", Screen()));
		}
	}

	/// <summary>Registers the scenes, loads the menu and runs its first frame.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadLevel(GameManager.LOAD_MENU);
		Engine.Frame();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>click NAME, tap X Y, hold X Y S, key NAME, screen W H, wait S.</summary>
	public static void Do(string command)
	{
		// Splitting drops empty entries, so repeated spaces between words are ignored.
		string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
		case "click":
			// Only an active button with exactly that name counts; when none matches,
			// FirstOrDefault gives the default tuple, whose onClick is null, and the next line
			// reports it.
			var button = Scenes.buttons.FirstOrDefault(b => b.button.name == w[1] && b.button.activeInHierarchy);
			if (button.onClick == null) { Console.WriteLine("no active button " + w[1]); return; }
			button.onClick();
			Engine.Frame();
			break;
		case "tap":
			// A tap is two frames at the same mouse position: one with the button pressed and
			// down, then one released with buttonUp set.
			Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0);
			Input.buttonDown = Input.button = true;
			Engine.Frame();
			Input.button = false;
			Input.buttonUp = true;
			Engine.Frame();
			break;
		case "hold":
			// Seconds become frames at 60 a second, at least 2 so the touch always has a Began and
			// an Ended frame: hold 400 240 0.5 gives 30 frames (Began, 28 Stationary, Ended), and
			// hold 400 240 0.01 rounds 0.6 to 1, which is raised to 2.
			int frames = System.Math.Max(2, (int) System.Math.Round(F(w[3]) * 60));
			// If the game quits mid-hold the loop stops without sending an Ended frame.
			for (int i = 0; i < frames && !Application.quit; i++)
			{
				TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
				Input.touches = new[] { new Touch { position = new Vector2(F(w[1]), F(w[2])), phase = phase } };
				Engine.Frame();
			}
			// Touches are cleared so later frames see no finger.
			Input.touches = new Touch[0];
			break;
		case "key":
			// The name must match a KeyCode member exactly, case included.
			Input.keysDown.Add(Enum.Parse<KeyCode>(w[1]));
			Engine.Frame();
			break;
		case "screen":
			// Only the size changes; no frame runs until the next command.
			UnityEngine.Screen.width = int.Parse(w[1]);
			UnityEngine.Screen.height = int.Parse(w[2]);
			break;
		case "wait":
			Engine.Run(F(w[1]));
			break;
		default:
			throw new FormatException();
		}
	}

	/// <summary>
	/// Coordinates are rounded to whole numbers with the invariant culture, so 399.6 prints as 400.
	/// </summary>
	static string At(Vector3 p) => "(" + p.x.ToString("0", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0", CultureInfo.InvariantCulture) + ")";

	/// <summary>What the screen shows: texts, GUI textures, images, buttons, what OnGUI drew and objects with colliders.</summary>
	public static List<string> Screen()
	{
		var lines = new List<string>();
		var buttonObjects = Scenes.buttons.Select(b => b.button).ToList();
		// Objects are listed in Engine.objects order and only while active in the hierarchy, so
		// children of a hidden panel drop out.
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
		{
			// A button object prints as one button line and its own components are skipped.
			if (buttonObjects.Contains(o)) { lines.Add("  [" + o.name + "] button at " + At(o.transform.position)); continue; }
			foreach (Component c in o.GetComponents<Component>())
			{
				// Each component is listed under the first kind it matches in this chain; empty
				// Text and GUIText are skipped, Text newlines become " / ", and collider positions
				// print in Vector3's two-decimal format rather than through At.
				if (c is Text t && t.text != "") lines.Add("  " + o.name + ": \"" + t.text.Replace("\n", " / ") + "\"");
				else if (c is GUIText g && g.text != "") lines.Add("  " + o.name + ": \"" + g.text + "\"");
				else if (c is GUITexture gt)
				{
					// A GUITexture is placed by the centre of its screen rectangle: x 10, y 20,
					// width 100, height 40 prints centre (60, 40).
					Rect r = gt.screenRect;
					lines.Add("  " + o.name + " texture alpha " + gt.color.a.ToString("0.00", CultureInfo.InvariantCulture) + " centre " + At(new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0)));
				}
				else if (c is Image i) lines.Add("  " + o.name + " image alpha " + i.color.a.ToString("0.00", CultureInfo.InvariantCulture) + " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + " centre " + At(o.transform.position));
				else if (c is Collider) lines.Add("  " + o.name + " at " + o.transform.position);
			}
		}
		// What OnGUI drew is appended after all objects.
		lines.AddRange(GUI.drawn.Select(d => "  gui " + d));
		return lines;
	}
}
