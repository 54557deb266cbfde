// Stand-in for the Unity engine (namespace UnityEngine), a host program that is not rebuilt here.
// It holds only the members the game's scripts call, each doing its small job, and FrameLoop in place
// of Unity's player loop: the example and the tests drive the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
		}
		/// <summary>
		/// Prints each float in full, unlike Unity, which rounds each one to a fixed few decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Saved preferences, held in memory.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public class Object
	{
		/// <summary>Clones a GameObject with its components; a clone's references to the original's own
		/// GameObject and components point at the clone's.</summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, active = false };
			copy.transform.position = source.transform.position;
			Dictionary<Object, Object> clones = new Dictionary<Object, Object> { { source, copy }, { source.transform, copy.transform } };
			// Only the object's own components are copied; child objects are not cloned, unlike
			// Unity, which copies the whole hierarchy.
			foreach (Component part in source.components.Where(c => !(c is Transform)))
				clones[part] = copy.attach((Component)part.MemberwiseClone());
			foreach (Component part in copy.components)
				for (Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(part) is Object value && clones.TryGetValue(value, out Object clone))
							field.SetValue(part, clone);
			copy.SetActive(source.activeSelf);
			return (T)clones[original];
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that no active object carries gives null, as in Unity, but an undefined tag
			// gives null too, where Unity throws.
			return scene.Find(g => g.active && g.tag == tag);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)attach(new T());
		}

		internal Component attach(Component part)
		{
			part.gameObject = this;
			components.Add(part);
			if (part is MonoBehaviour behaviour)
			{
				behaviour.awoken = behaviour.started = false;
				if (active)
					FrameLoop.enable(behaviour);
			}
			return part;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Awake (the first time) and OnEnable on activation, OnDisable on deactivation.</summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			// Only this object's scripts are told; its children get no OnEnable or OnDisable,
			// whereas in Unity deactivating a parent also disables the scripts below it.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				if (value)
					FrameLoop.enable(behaviour);
				else
					FrameLoop.send(behaviour, "OnDisable");
		}

		/// <summary>Calls the named method on every script of this object, as a UI button does.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= FrameLoop.send(behaviour, methodName);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		private Transform mParent;
		private List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// Reparenting leaves position as it was, and a parent's moves never carry its
				// children along, unlike Unity, where a child follows its parent.
				mParent?.children.Remove(this);
				mParent = value;
				mParent?.children.Add(this);
			}
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// Only a direct child with the exact name matches; Unity also accepts a path such as a/b.
		/// </summary>
		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }
		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public void StartCoroutine(string methodName) { FrameLoop.resume(this, (IEnumerator)FrameLoop.find(this, methodName).Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null)); }
		public void Invoke(string methodName, float time) { FrameLoop.wait(this, null, methodName, time); }
	}

	/// <summary>Records that it played.</summary>
	public class AudioSource : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>The stand-in's player loop: each Step advances Time by one frame, calls Start (once)
	/// and Update on the active scripts, then resumes the coroutines and invokes that are due.</summary>
	public static class FrameLoop
	{
		private class Pending
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string invoke;
			public float wakeTime;
		}

		private static List<Pending> pending = new List<Pending>();

		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (!behaviour.gameObject.activeSelf)
					continue;
				if (!behaviour.started)
				{
					behaviour.started = true;
					send(behaviour, "Start");
				}
				send(behaviour, "Update");
			}
			foreach (Pending due in pending.Where(p => Time.time >= p.wakeTime).ToList())
			{
				pending.Remove(due);
				if (due.invoke != null)
					send(due.owner, due.invoke);
				else
					resume(due.owner, due.routine);
			}
		}

		/// <summary>Unloads the scene (OnDisable on every active script) and restarts time.</summary>
		public static void Reset()
		{
			foreach (GameObject g in GameObject.scene.ToList())
				g.SetActive(false);
			GameObject.scene.Clear();
			pending.Clear();
			Time.time = 0;
			Time.timeScale = 1f;
		}

		internal static void enable(MonoBehaviour behaviour)
		{
			if (!behaviour.awoken)
			{
				behaviour.awoken = true;
				send(behaviour, "Awake");
			}
			send(behaviour, "OnEnable");
		}

		internal static void resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				wait(owner, routine, null, routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static void wait(MonoBehaviour owner, IEnumerator routine, string invoke, float seconds)
		{
			pending.Add(new Pending { owner = owner, routine = routine, invoke = invoke, wakeTime = Time.time + seconds });
		}

		internal static MethodInfo find(object target, string methodName)
		{
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
					return method;
			}
			return null;
		}

		/// <summary>Calls a parameterless method by name, as Unity calls its messages; false where there is none.</summary>
		internal static bool send(object target, string methodName)
		{
			MethodInfo method = find(target, methodName);
			method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
			return method != null;
		}
	}
}
