/*
 * Stands in for the engine's run loop, reading one command a line from standard input and driving
 * the host with it. Main starts level 0, skips blank and "#" lines, echoes the rest, and splits
 * each into a command word and its arguments. Read parses the arguments first and returns the
 * action to run, so a parse error is reported and skipped while a fault thrown during the run is
 * not caught. Look, Show and Get print game state, Show and Get through reflection, all formatted
 * by Format.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the levels from the scripts, runs the frames and takes the
/// player's input as commands, one a line on standard input (see the README).
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Makes numbers print and parse with '.' whatever the system's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Levels.Start(0);
		string line;
		while(!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if(line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			string command = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			// Quitting by command leaves without printing "the game quit".
			if(command == "quit") return;
			Action run;
			try
			{
				// For "axis Horizontal" with no value, LastIndexOf gives -1 and Substring throws
				// ArgumentOutOfRangeException, which is an ArgumentException and lands here;
				// "mouse 5" fails on words[1].
				run = Read(command, arg);
			}
			catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad arguments: " + line);
				continue;
			}
			run();
		}
		if(Host.QuitRequested) Console.WriteLine("the game quit");
	}

	/// <summary>
	/// Reads the command's typed arguments and returns what it does, so that a fault the game throws
	/// while it runs is not taken for a bad argument.
	/// </summary>
	static Action Read(string command, string arg)
	{
		// Split on single spaces, so a doubled space makes an empty word, which Number rejects
		// with a FormatException.
		string[] words = arg.Split(' ');
		switch(command)
		{
		case "wait":
			float seconds = Number(arg);
			return () => Host.Run(seconds);
		case "key": return () => Host.Key(arg);
		case "hold": return () => Host.Press(arg);
		case "release": return () => Host.Release(arg);
		case "axis":
			// The axis name can hold spaces: "axis Mouse X 0.5" gives "Mouse X" and 0.5.
			string axis = arg.Substring(0, arg.LastIndexOf(' '));
			float value = Number(words.Last());
			return () => Host.Axis(axis, value);
		case "mouse":
		case "click":
			float x = Number(words[0]), y = Number(words[1]);
			if(command == "mouse") return () => Host.Mouse(x, y);
			return () =>
			{
				Host.Click(x, y);
				// A click also runs one frame.
				Host.Frame();
			};
		case "go":
			return () =>
			{
				var place = Host.Find(arg);
				var player = Host.Find("Player");
				// Engine objects test false when missing; if the place is found but the player
				// isn't, the message names "Player".
				if(place && player) player.transform.position = place.transform.position;
				else Console.WriteLine("no object " + (place ? "Player" : arg));
			};
		case "level":
			// An empty argument throws FormatException here and is reported as a bad argument.
			int level = int.Parse(arg);
			return () => Host.Load(level);
		case "look": return Look;
		case "show": return () => Show(arg);
		case "get": return () => Get(arg);
		case "prefs":
			return () =>
			{
				foreach(var pref in Host.Prefs) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
			};
		// Unknown commands are not argument errors, so they run and print instead.
		default: return () => Console.WriteLine("unknown command: " + command);
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Look()
	{
		Console.WriteLine("  level " + Application.loadedLevel);
		foreach(var drawn in Host.Drawn) Console.WriteLine("  " + drawn);
		Console.WriteLine("  played: " + string.Join(", ", Host.Played));
		// Cleared after printing, so each look lists only the sounds played since the last one.
		Host.Played.Clear();
	}

	static void Show(string name)
	{
		var go = Host.Find(name);
		if(!go)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		var t = go.transform;
		Console.WriteLine(string.Format("  {0}: active {1}, in hierarchy {2}, position {3}, rotation {4}, parent {5}", go.name, go.activeSelf, go.activeInHierarchy, t.position, t.rotation.eulerAngles, Format(t.parent)));
		// The Transform is skipped because the header line already prints it.
		foreach(var c in go.GetComponents(typeof(Component)).Where(c => !(c is Transform)))
		{
			var type = c.GetType();
			// Fields declared on Component are left out; properties only come from engine
			// component types, without indexers.
			var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(Component))
				.Select(f => f.Name + "=" + Format(f.GetValue(c)))
				.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.DeclaringType.IsSubclassOf(typeof(Component)) && p.DeclaringType.Assembly == typeof(Component).Assembly && p.GetIndexParameters().Length == 0)
				.Select(p => p.Name + "=" + Format(p.GetValue(c))));
			Console.WriteLine("  " + type.Name + " enabled=" + c.enabled + " " + string.Join(" ", values));
		}
	}

	static string Format(object value)
	{
		if(value == null) return "null";
		// Material is checked before the general Object case, and string before IEnumerable, since
		// a string is also a sequence.
		if(value is Material) return ((Material)value).name + "(alpha " + ((Material)value).color.a.ToString("F2") + ")";
		if(value is Color) return "alpha " + ((Color)value).a.ToString("F2");
		if(value is UnityEngine.Object || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value.ToString();
		if(value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		if(value.GetType().Assembly == typeof(Component).Assembly) return value.ToString();
		// Other types print their public fields, each formatted the same way in turn.
		return "{" + string.Join(" ", value.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(value)))) + "}";
	}

	static void Get(string name)
	{
		int dot = name.LastIndexOf('.');
		// "FPCStatusJS.health" splits at the last dot; a type not in the game assembly is tried as
		// "UnityEngine." plus the name, e.g. "Time.time".
		var type = dot < 0 ? null : typeof(World).Assembly.GetType(name.Substring(0, dot)) ?? typeof(Component).Assembly.GetType("UnityEngine." + name.Substring(0, dot));
		var member = type == null ? null : type.GetMember(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static).FirstOrDefault();
		if(member is FieldInfo) Console.WriteLine("  " + name + " = " + Format(((FieldInfo)member).GetValue(null)));
		else if(member is PropertyInfo) Console.WriteLine("  " + name + " = " + Format(((PropertyInfo)member).GetValue(null)));
		else Console.WriteLine("no static " + name);
	}
}
