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
			if(command == "quit") return;
			try
			{
				Run(command, arg);
			}
			catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad arguments: " + line);
			}
		}
		if(Host.QuitRequested) Console.WriteLine("the game quit");
	}

	static void Run(string command, string arg)
	{
		string[] words = arg.Split(' ');
		switch(command)
		{
		case "wait": Host.Run(Number(arg)); break;
		case "key": Host.Key(arg); break;
		case "hold": Host.Press(arg); break;
		case "release": Host.Release(arg); break;
		case "axis": Host.Axis(arg.Substring(0, arg.LastIndexOf(' ')), Number(words.Last())); break;
		case "mouse": Host.Mouse(Number(words[0]), Number(words[1])); break;
		case "click":
			Host.Click(Number(words[0]), Number(words[1]));
			Host.Frame();
			break;
		case "go":
			var place = Host.Find(arg);
			var player = Host.Find("Player");
			if(place && player) player.transform.position = place.transform.position;
			else Console.WriteLine("no object " + (place ? "Player" : arg));
			break;
		case "level": Host.Load(int.Parse(arg)); break;
		case "look": Look(); break;
		case "show": Show(arg); break;
		case "get": Get(arg); break;
		case "prefs":
			foreach(var pref in Host.Prefs) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
			break;
		default: Console.WriteLine("unknown command: " + command); break;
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
		foreach(var c in go.GetComponents(typeof(Component)).Where(c => !(c is Transform)))
		{
			var type = c.GetType();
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
		if(value is Material) return ((Material)value).name + "(alpha " + ((Material)value).color.a.ToString("F2") + ")";
		if(value is Color) return "alpha " + ((Color)value).a.ToString("F2");
		if(value is UnityEngine.Object || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value.ToString();
		if(value is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		if(value.GetType().Assembly == typeof(Component).Assembly) return value.ToString();
		return "{" + string.Join(" ", value.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(value)))) + "}";
	}

	static void Get(string name)
	{
		int dot = name.LastIndexOf('.');
		var type = typeof(World).Assembly.GetType(name.Substring(0, dot)) ?? typeof(Component).Assembly.GetType("UnityEngine." + name.Substring(0, dot));
		var member = type == null ? null : type.GetMember(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static).FirstOrDefault();
		if(member is FieldInfo) Console.WriteLine("  " + name + " = " + Format(((FieldInfo)member).GetValue(null)));
		else if(member is PropertyInfo) Console.WriteLine("  " + name + " = " + Format(((PropertyInfo)member).GetValue(null)));
		else Console.WriteLine("no static " + name);
	}
}
