// Stand-in for the Unity engine: objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o)
		{
			// This is true for any reference that is not null; Unity also gives false for a
			// destroyed object.
			return !ReferenceEquals(o, null);
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Only a GameObject is accepted, because the cast throws for a component, unlike Unity,
		/// which also clones components.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<object, object>();
			var copy = Clone((GameObject)original, null, map);
			foreach (var pair in map)
			{
				if (pair.Key is Transform) continue;
				// Every instance field is copied, private and non-serialised ones too, unlike
				// Unity, which copies only serialised fields; references into the cloned tree are
				// remapped through map.
				for (var t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(GameObject); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(pair.Key);
						f.SetValue(pair.Value, v != null && map.ContainsKey(v) ? map[v] : v);
					}
			}
			foreach (var mb in copy.GetComponentsInChildren(typeof(MonoBehaviour)))
				Host.Awake((MonoBehaviour)mb);
			return copy;
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			// Every cloned object gets the (Clone) suffix, children included; in Unity only the
			// root does.
			var go = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			if (parent != null) go.transform.SetParent(parent);
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				n.enabled = c.enabled;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (var child in source.transform.children)
				Clone(child.gameObject, go.transform, map);
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag = "Untagged";

		public int layer;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Scene.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Activation calls Awake but never OnEnable or OnDisable, which Unity would send.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				foreach (var mb in GetComponentsInChildren(typeof(MonoBehaviour)))
					Host.Awake((MonoBehaviour)mb);
			if (was && !activeInHierarchy)
				Scene.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour && activeInHierarchy) Host.Awake((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			return AddComponent(Scene.FindType(className));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return components.Where(type.IsInstanceOfType).ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentsInChildren(type).FirstOrDefault();
		}

		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			if (activeInHierarchy) Collect(type, found);
			return found.ToArray();
		}

		void Collect(Type type, List<Component> found)
		{
			found.AddRange(components.Where(type.IsInstanceOfType));
			foreach (var child in transform.children)
				if (child.gameObject.active) child.gameObject.Collect(type, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		/// <summary>
		/// A method name with no receiver is ignored without a word, unlike Unity's default, which
		/// logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
				Scene.Call(mb, methodName, value);
		}

		public void BroadcastMessage(string methodName, object value = null)
		{
			SendMessage(methodName, value);
			foreach (var child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName, value);
		}
	}

	public class Component : Object
	{
		bool isEnabled = true;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } }

		/// <summary>
		/// Setting enabled sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Light light { get { return gameObject.light; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Scene.Step(new Routine { owner = this, body = routine });
			return new Coroutine();
		}

		public void StopAllCoroutines()
		{
			Scene.routines.RemoveAll(r => r.owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			Scene.timers.Add(new Timer { owner = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Scene.timers.Add(new Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			// Transforms have no scale here, so world position is only the parent's position plus
			// the rotated local offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		internal bool IsChildOf(Transform other)
		{
			return parentTransform != null && (parentTransform == other || parentTransform.IsChildOf(other));
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Inverse(rotation) * direction;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public sealed class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds nothing extra, unlike Unity, which adds the
		/// required component.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}
}
