//stand-in for the Unity engine, which is not rebuilt: plain, just what the mod and the host's stand-in call
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		//a copy of the GameObject and its components, placed at the position, in the parent if given
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
		{
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			copy.transform.position = position;
			copy.transform.parent = parent;
			// Unity's Instantiate also copies child objects; this stub copies only the object's
			// own components, each a shallow MemberwiseClone.
			foreach (Component c in original.components)
			{
				Component made = (Component)c.MemberwiseClone();
				made.gameObject = copy;
				copy.components.Add(made);
			}
			return copy;
		}

		//with its children
		public static void Destroy(GameObject gameObject)
		{
			// Unity destroys at the end of the current frame; this stub removes the object,
			// children first, at once, so later code in the same step already misses it.
			foreach (GameObject child in Engine.objects.Where(g => g.transform.parent == gameObject.transform).ToArray()) Destroy(child);
			Engine.objects.Remove(gameObject);
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Engine.objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public bool active = true;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject()
		{
			Engine.objects.Add(this);
		}

		public GameObject(string name) : this()
		{
			this.name = name;
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		//placeholders have no children: the object's own components
		public T[] GetComponentsInChildren<T>()
		{
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}
	}

	//the engine's part: the live world and its fixed steps
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static List<(MonoBehaviour behaviour, IEnumerator routine, float wake)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();

		//begins again with an empty world
		public static void Clear()
		{
			objects.Clear();
			started.Clear();
			waiting.Clear();
			Time.time = 0;
		}

		public static void FixedStep()
		{
			Time.time += Time.fixedDeltaTime;
			foreach (GameObject g in objects.ToArray())
			{
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!objects.Contains(g) || !g.active || !b.enabled) continue;
					if (started.Add(b)) Call(b, "Start");
					Call(b, "FixedUpdate");
				}
			}
			foreach (var w in waiting.ToArray())
			{
				if (w.wake > Time.time) continue;
				waiting.Remove(w);
				if (objects.Contains(w.behaviour.gameObject)) Resume(w.behaviour, w.routine);
			}
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(b, null);
		}

		public static void Resume(MonoBehaviour b, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			waiting.Add((b, routine, Time.time + (wait == null ? 0 : wait.seconds)));
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Transform parent;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
	}

	//carried, not computed
	public struct Quaternion
	{
		public static Quaternion LookRotation(Vector3 forward)
		{
			return new Quaternion();
		}
	}

	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float time;
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float minDistance, maxDistance;
		public int priority;
	}

	/// <summary>
	/// In Unity a Rigidbody is a component and physics moves the object by its velocity; here the
	/// velocity is only stored, and nothing moves the transform.
	/// </summary>
	public class Rigidbody
	{
		public Vector3 velocity;
	}
}
