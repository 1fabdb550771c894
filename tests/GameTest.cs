using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game: every static of the engine stand-in, the game and the Host is
/// set back to its first value and PlayerPrefs go to a file of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected GameTest() => NewRun();

	/// <summary>As a new start of the program: all statics anew, the same PlayerPrefs file.</summary>
	protected void NewRun()
	{
		ResetStatics(typeof(Engine).Assembly);
		PlayerPrefs.file = prefsFile;
		UnityEngine.Random.InitState(7);
		ResetStatics(typeof(Simulator).Assembly);
		ResetStatics(typeof(Player).Assembly);
	}

	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

	/// <summary>
	/// A class constructor runs once per process, so the first values are kept at the first reset
	/// and given back as fresh copies: empty collections anew, arrays cloned.
	/// </summary>
	static void ResetStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsLiteral || f.IsInitOnly) continue;
				if (!firstValues.TryGetValue(f, out object v)) firstValues[f] = v = f.GetValue(null);
				f.SetValue(null, v is null || v is string || v.GetType().IsValueType || v is Delegate ? v : v is Array a ? a.Clone() : Activator.CreateInstance(v.GetType()));
			}
	}

	/// <summary>A test whose run wrote an exception out (as the engine does, and plays on) fails.</summary>
	public void Dispose()
	{
		File.Delete(prefsFile);
		Assert.DoesNotContain(Engine.lines, l => l.StartsWith("Exception in"));
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Player.Do(c);
	}

	protected static T Find<T>() where T : Component => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

	protected static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

	protected static string TextOf(string name) => Named(name)?.GetComponent<UnityEngine.UI.Text>().text;

	protected static bool Logged(string line) => Engine.lines.Any(l => l.Contains(line));

	protected static int Count(string name) => Engine.objects.Count(o => o.name == name);

	/// <summary>The level scene of the given level, loaded at once (after Player.Start).</summary>
	protected static Simulator LoadLevel(int level)
	{
		GameManager.currentLevel = level;
		Engine.LoadLevel(GameManager.LOAD_LEVELS);
		return Find<Simulator>();
	}

	protected static GameObject Weapon(string button) => Named(button).GetComponent<GUIButtonControl>().weapon;

	/// <summary>From the menu through Continue into a saved level.</summary>
	protected static void ContinueAt(int level, int counters = 10)
	{
		PlayerPrefs.SetInt("storedLevel", level);
		PlayerPrefs.SetInt("storedLifes", 10);
		PlayerPrefs.SetInt("storedCounters", counters);
		PlayerPrefs.SetInt("storedNuclears", 10);
		Player.Start();
		Do("wait 1.2", "click Continue", "wait 1.2");
	}

	/// <summary>A squadron that stays where it is put.</summary>
	protected static SquadronManager Squadron(float x, float y)
	{
		var squadron = UnityEngine.Object.Instantiate(Find<Simulator>().submarine_0, new Vector3(x, y, 0), Quaternion.identity).GetComponent<SquadronManager>();
		squadron.speed = 0;
		return squadron;
	}

	/// <summary>From the menu into level 1, past its tutorial panel.</summary>
	protected static void StartLevel()
	{
		Player.Start();
		Do("wait 1.2", "click Play", "wait 1.2", "click TutorialPlay");
	}
}
