// Stand-in for the Unity engine, which can't be had here: only what the camera scripts call, and the engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static implicit operator N.Vector3 (Vector3 v) => new N.Vector3 (v.x, v.y, v.z);
		public static float Distance (Vector3 a, Vector3 b) => ((N.Vector3) (a - b)).Length ();
	}

	public struct Quaternion
	{
		public N.Quaternion value;
		// +z is forward and y is up.
		public static Quaternion LookRotation (Vector3 forward) => new Quaternion { value = N.Quaternion.CreateFromYawPitchRoll (MathF.Atan2 (forward.x, forward.z), -MathF.Asin (forward.y / ((N.Vector3) forward).Length ()), 0f) };
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { value = N.Quaternion.Slerp (a.value, b.value, Math.Clamp (t, 0f, 1f)) };
	}

	public static class Mathf
	{
		public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp (t, 0f, 1f);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed here at one fiftieth of a second, while Unity measures each frame.
		/// </summary>
		public static float deltaTime = 1f / 50;
	}

	// The mouse is a device: a test holds its buttons.
	public static class Input
	{
		public static bool[] held = new bool[3];
		public static bool GetMouseButton (int button) => held[button];
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menu) { }
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Component
	{
		public GameObject gameObject;
		/// <summary>
		/// This stub only checks for null, while Unity's conversion is also false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool (Component component) => component is not null;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion { value = N.Quaternion.Identity };
		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position);
	}

	public class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class GameObject
	{
		public string name;
		/// <summary>
		/// Its gameObject stays null here, unlike a Unity transform.
		/// </summary>
		public Transform transform = new Transform ();
		internal List<Component> components = new ();
		public GameObject (string name) { this.name = name; Engine.scene.Add (this); }
		/// <summary>
		/// Unity's Find skips inactive objects, and this stub has no such state.
		/// </summary>
		public static GameObject Find (string name) => Engine.scene.Find (o => o.name == name);
		public Rigidbody rigidbody => components.OfType<Rigidbody> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	// The engine's frame loop: Start and Main (a coroutine) of new behaviours, due coroutines, then LateUpdate.
	public static class Engine
	{
		internal static List<GameObject> scene = new ();
		static List<(IEnumerator routine, float due)> routines = new ();
		static float time;

		public static void NewScene ()
		{
			scene.Clear ();
			routines.Clear ();
			time = 0f;
		}

		public static void Run (int frames)
		{
			for (int frame = 0; frame < frames; frame++, time += Time.deltaTime)
			{
				List<MonoBehaviour> behaviours = scene.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
				foreach (MonoBehaviour behaviour in behaviours.Where (b => !b.started))
				{
					behaviour.started = true;
					Call (behaviour, "Start");
					if (Call (behaviour, "Main") is IEnumerator routine)
						Resume (routine);
				}
				foreach (var due in routines.Where (r => r.due <= time).ToList ())
				{
					routines.Remove (due);
					Resume (due.routine);
				}
				behaviours.ForEach (b => Call (b, "LateUpdate"));
			}
		}

		static object Call (MonoBehaviour behaviour, string method) => behaviour.GetType ().GetMethod (method)?.Invoke (behaviour, null);

		static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ())
				routines.Add ((routine, time + ((WaitForSeconds) routine.Current).seconds));
		}
	}
}
