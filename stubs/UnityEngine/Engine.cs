// Stand-in for the Unity engine: time, input, GUI, screen, saved prefs, audio, rendering parts and cameras.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		F5,
		F8
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLowerInvariant()); }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public class Event
	{
		internal static Vector2 mouse;

		public Vector2 mousePosition;

		public static Event current { get { return new Event { mousePosition = mouse }; } }
	}

	public static class GUI
	{
		internal static Vector2? click;

		public static GUISkin skin { get; set; }

		public static Color color = Color.white;

		/// <summary>
		/// Nothing is drawn: each GUI call here only adds a record to Host.Drawn, unlike Unity,
		/// which renders it.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { Record("texture", image ? image.name : null, position); }
		public static void Box(Rect position, string text) { Record("box", text, position); }
		public static void Label(Rect position, string text) { Record("label", text, position); }

		public static bool Button(Rect position, string text)
		{
			Record("button", text, position);
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		static void Record(string kind, string what, Rect position)
		{
			Host.Drawn.Add(new Drawn { kind = kind, what = what, rect = position, alpha = color.a });
		}
	}

	public static class Screen
	{
		public static int width { get; private set; }

		public static int height { get; private set; }

		public static bool lockCursor { get; set; }

		public static Resolution[] resolutions { get; internal set; }

		static Screen()
		{
			SetResolution(1024, 768, true);
			resolutions = new Resolution[0];
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		/// <summary>
		/// Values stay in memory only, unlike Unity, which saves them between runs.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		internal static int? pendingLevel;
		internal static bool quit;

		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { pendingLevel = index; }
		public static void Quit() { quit = true; }
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
	}

	public class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;

		public Vector2 mainTextureOffset;

		public Material(string name)
		{
			this.name = name;
		}
	}

	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			// This always gives a new Material named after the path, whatever type is asked for
			// and whether or not an asset exists, unlike Unity, which gives null when nothing is
			// found.
			return new Material(path);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			// isPlaying stays true until Stop, unlike Unity, where it turns false when a clip that
			// does not loop ends.
			isPlaying = true;
			Played(clip);
		}

		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Played(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Played(clip); }

		static void Played(AudioClip clip)
		{
			Host.Played.Add(clip ? clip.name : "(none)");
		}
	}

	public class Renderer : Component
	{
		Material shared;

		/// <summary>
		/// material and sharedMaterial give the same object here, while Unity's material getter
		/// makes a copy for each renderer.
		/// </summary>
		public Material material { get { return shared ?? (shared = new Material(name)); } set { shared = value; } }

		public Material sharedMaterial { get { return material; } set { shared = value; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

		public static Camera main
		{
			get { return Scene.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float scale = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(Screen.width / 2f + p.x / p.z * scale, Screen.height / 2f + p.y / p.z * scale, p.z);
		}
	}

	public static class RenderSettings
	{
		public static bool fog;

		public static Color fogColor;

		public static float fogDensity;
	}
}
