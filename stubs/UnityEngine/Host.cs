// Stand-in for the Unity engine: the host's side. Its own API, not the engine's: it runs the frame loop,
// feeds input, builds levels through the registered builder and reports what was drawn and played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Drawn
	{
		public string kind, what;
		public Rect rect;
		public float alpha;

		public override string ToString()
		{
			return string.Format("{0} {1} {2} alpha {3:F2}", kind, what, rect, alpha);
		}
	}

	public static class Host
	{
		public const float FrameTime = 1 / 60f;

		public static Action<int> LevelBuilder;

		static Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

		public static List<Drawn> Drawn = new List<Drawn>();

		public static List<string> Played = new List<string>();

		public static bool QuitRequested { get { return Application.quit; } }

		public static IDictionary<string, int> Prefs { get { return PlayerPrefs.values; } }

		public static GameObject Find(string name)
		{
			return Scene.objects.FirstOrDefault(o => o.name == name);
		}

		public static void Load(int level)
		{
			Application.LoadLevel(level);
			Scene.LoadPending();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--)
				Frame();
		}

		public static void Press(string name)
		{
			Input.held.Add(name);
			Input.down.Add(name);
		}

		public static void Release(string name)
		{
			if (Input.held.Remove(name)) Input.up.Add(name);
		}

		public static void Key(string name)
		{
			Press(name);
			Frame();
			Release(name);
		}

		public static void Axis(string name, float value)
		{
			Input.axes[name] = value;
		}

		public static void Mouse(float x, float y)
		{
			Event.mouse = new Vector2(x, y);
		}

		public static void Click(float x, float y)
		{
			Mouse(x, y);
			GUI.click = new Vector2(x, y);
		}

		public static void SetResolutions(params Resolution[] resolutions)
		{
			Screen.resolutions = resolutions;
		}

		/// <summary>
		/// Puts every static field of the engine and of the given script assemblies back to the
		/// value it had at the first reset, and empties the collections they hold.
		/// </summary>
		public static void Reset(params Assembly[] scripts)
		{
			var types = typeof(Host).Assembly.GetTypes().Concat(scripts.SelectMany(a => a.GetTypes()));
			foreach (var type in types.Where(t => t != typeof(Host) && !t.ContainsGenericParameters))
				foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					if (!initial.ContainsKey(f)) initial[f] = f.GetValue(null);
					var value = initial[f];
					f.SetValue(null, value);
					var clear = value == null || value is Array ? null : value.GetType().GetMethod("Clear", Type.EmptyTypes);
					if (clear != null) clear.Invoke(value, null);
				}
			Drawn.Clear();
			Played.Clear();
		}

		public static void Frame(float seconds = FrameTime)
		{
			Scene.frame++;
			Scene.now += seconds;
			Scene.StartPending();
			// The fixed step is always 0.02 seconds, which is Unity's default; Unity lets a
			// project change it.
			while (Scene.fixedTime + 0.02 <= Scene.now + 1E-06)
			{
				Scene.fixedTime += 0.02;
				Time.time = (float)Scene.fixedTime;
				Time.deltaTime = 0.02f;
				Scene.Each("FixedUpdate");
				Scene.TriggerPass();
			}
			Time.time = (float)Scene.now;
			Time.deltaTime = seconds;
			Scene.StartPending();
			Scene.Each("Update");
			foreach (var r in Scene.routines.ToArray())
				if (r.frame < Scene.frame && Time.time >= r.wake && Scene.routines.Contains(r)) Scene.Step(r);
			foreach (var t in Scene.timers.ToArray().Where(t => t.due <= Time.time))
			{
				if (t.owner.gameObject.activeInHierarchy) Scene.Call(t.owner, t.method, null);
				if (t.rate > 0) t.due += t.rate;
				else Scene.timers.Remove(t);
			}
			Drawn.Clear();
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, often
			// several times a frame.
			Scene.Each("OnGUI");
			foreach (var g in Scene.objects.Where(o => o.activeInHierarchy).Select(o => o.guiTexture).Where(g => g && g.enabled))
				Drawn.Add(new Drawn { kind = "guitexture", what = g.name, rect = g.pixelInset, alpha = g.color.a });
			GUI.click = null;
			Input.down.Clear();
			Input.up.Clear();
			Scene.LoadPending();
		}

		internal static void Awake(MonoBehaviour behaviour)
		{
			if (behaviour.awoken) return;
			behaviour.awoken = true;
			Scene.Call(behaviour, "Awake", null);
		}
	}

	internal class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public float wake;
		public int frame;
	}

	internal class Timer
	{
		public MonoBehaviour owner;
		public string method;
		public float due, rate;
	}

	internal static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Timer> timers = new List<Timer>();
		internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		internal static int frame;
		internal static double now, fixedTime;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name);
		}

		internal static void Call(MonoBehaviour behaviour, string name, object value)
		{
			var type = behaviour.GetType();
			MethodInfo method;
			if (!methods.TryGetValue(type.FullName + "." + name, out method))
			{
				for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[type.FullName + "." + name] = method;
			}
			if (method == null) return;
			object result;
			try
			{
				result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				// Exceptions from script methods reach the caller with their stack trace, while
				// Unity logs them and keeps running.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator) behaviour.StartCoroutine((IEnumerator)result);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
				.Where(b => b.enabled && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject));
		}

		internal static void StartPending()
		{
			foreach (var b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
		}

		internal static void Each(string message)
		{
			foreach (var b in Live())
			{
				if (message == "OnGUI") GUI.color = Color.white;
				Call(b, message, null);
			}
		}

		internal static void Step(Routine r)
		{
			r.frame = frame;
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			// Only WaitForSeconds delays a routine; any other yielded value, a Coroutine included,
			// resumes it on the next frame, whereas Unity waits for a yielded coroutine to finish.
			r.wake = wait == null ? 0 : Time.time + wait.seconds;
			if (!routines.Contains(r)) routines.Add(r);
		}

		internal static void TriggerPass()
		{
			var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<Tuple<Collider, Collider>>();
			foreach (var t in colliders.Where(c => c.isTrigger))
				foreach (var m in colliders.Where(c => c != t && (c is CharacterController || c.attachedRigidbody)))
					if (Collider.Overlap(t.Min, t.Max, m.Min, m.Max)) now.Add(Tuple.Create(t, m));
			foreach (var p in now)
				Both(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var p in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live))
				Both(p, "OnTriggerExit");
			touching = now;
		}

		static void Both(Tuple<Collider, Collider> pair, string message)
		{
			pair.Item1.SendMessage(message, pair.Item2);
			pair.Item2.SendMessage(message, pair.Item1);
		}

		internal static void LoadPending()
		{
			if (Application.pendingLevel == null) return;
			int level = Application.pendingLevel.Value;
			Application.pendingLevel = null;
			objects.Clear();
			routines.Clear();
			timers.Clear();
			touching.Clear();
			Application.loadedLevel = level;
			Host.LevelBuilder(level);
		}
	}
}
