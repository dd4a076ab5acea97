// Stands in for the Unity engine, the host, which is not here: the members that src/ calls and
// Engine, a frame loop in place of Unity's player loop. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { A, S, D, F, G, H, J, K, L }

	public static class Time
	{
		public static float deltaTime, time;
	}

	public class WaitForSeconds(float seconds)
	{
		internal float mSeconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		/// <summary>
		/// A zero vector gives NaN here; Unity returns the zero vector.
		/// </summary>
		public Vector3 normalized => this / (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public class Transform
	{
		Transform mParent;

		public Vector3 localPosition;

		public Vector3 position
		{
			get => mParent == null ? localPosition : mParent.position + localPosition;
			set => localPosition = mParent == null ? value : value - mParent.position;
		}

		public Transform parent
		{
			get => mParent;
			set
			{
				Vector3 world = position;
				mParent = value;
				position = world;
			}
		}
	}

	public class Object
	{
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name);
			copy.transform.position = original.transform.position;
			// MemberwiseClone copies shallowly, so reference fields such as lists stay shared with
			// the original, and no child objects come along; Unity's Instantiate also copies
			// children and gives serialized lists their own copies.
			copy.mComponents.AddRange(original.mComponents.Select(component => component.CopyTo(copy)));
			Engine.Scene.Add(copy);
			return copy;
		}

		/// <summary>
		/// Removal is immediate here; Unity destroys at the end of the current frame.
		/// </summary>
		public static void Destroy(GameObject gameObject) => Engine.Scene.Remove(gameObject);

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.Scene.SelectMany(gameObject => gameObject.mComponents).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject
	{
		public string name;
		public Transform transform = new();
		internal List<Component> mComponents = new();

		/// <summary>
		/// Unlike Unity, where a new GameObject joins the active scene at once, one here is outside
		/// Engine.Scene, so it gets no Start or Update and FindObjectOfType misses it until it is
		/// added.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			mComponents.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => mComponents.OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class TextMesh : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Console.WriteLine(message);

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public static class Engine
	{
		public static List<GameObject> Scene = new();

		static HashSet<MonoBehaviour> mStarted = new();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> mRoutines = new();

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var routines = mRoutines;
			mRoutines = new();
			List<MonoBehaviour> behaviours = Scene.SelectMany(gameObject => gameObject.mComponents).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (mStarted.Add(behaviour))
				{
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				Call(behaviour, "Update");
			}
			foreach (var routine in routines.Where(routine => Scene.Contains(routine.owner.gameObject)))
			{
				if (Time.time >= routine.due)
				{
					Resume(routine.owner, routine.routine);
				}
				else
				{
					mRoutines.Add(routine);
				}
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				mRoutines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.mSeconds)));
			}
		}

		static void Call(MonoBehaviour behaviour, string name)
		{
			behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
		}
	}
}
