// A plain stand-in for the Unity engine: the members that src/ and example/ call, the frame loop,
// and a printed line for what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityStandardAssets.CrossPlatformInput { }

namespace UnityEngine
{
	public class Object {

		public string name;
		internal bool destroyed;

		// A null or destroyed object compares as false.
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Marks the object destroyed at once, unlike Unity, which destroys it only after the
		/// current frame's Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
				g.components.ForEach(c => c.destroyed = true);
		}
	}

	public class GameObject : Object {

		internal readonly List<Component> components = new();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				Engine.behaviours.Add(behaviour);
				behaviour.Call("Awake");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		/// <summary>
		/// Only prints; the object stays active in this stub, unlike Unity, which deactivates it.
		/// </summary>
		public void SetActive(bool value) => Console.WriteLine((value ? "shown: " : "hidden: ") + name);
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {

		public Vector3 localPosition;
		/// <summary>
		/// Fixed world axes in this stub, unlike Unity, where right and up follow the transform's
		/// rotation.
		/// </summary>
		public Vector3 right => new Vector3(1, 0, 0);
		public Vector3 up => new Vector3(0, 1, 0);
	}

	public class MonoBehaviour : Component {

		internal bool started;
		readonly List<(IEnumerator routine, float wake)> routines = new();

		// Runs the coroutine to its first yield at once.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		internal void Resume()
		{
			foreach (var waiting in routines.ToArray()) {
				if (Time.time >= waiting.wake) {
					routines.Remove(waiting);
					StartCoroutine(waiting.routine);
				}
			}
		}

		internal void Call(string message) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class WaitForSeconds(float seconds) {

		public readonly float seconds = seconds;
	}

	// Runs the frames of the loaded scene; not part of Unity's own surface.
	public static class Engine {

		internal static readonly List<MonoBehaviour> behaviours = new();

		public static void Unload() => behaviours.Clear();

		public static void Run(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--) {
				Time.time += Time.deltaTime;
				var live = behaviours.FindAll(b => b);
				live.FindAll(b => !b.started).ForEach(b => { b.started = true; b.Call("Start"); });
				live.ForEach(b => b.Call("Update"));
				live.ForEach(b => b.Resume());
				live.ForEach(b => b.Call("LateUpdate"));
			}
		}
	}

	public static class Time {

		/// <summary>
		/// Fixed at 0.02 s per frame in this stub; Unity's deltaTime varies from frame to frame.
		/// </summary>
		public static readonly float deltaTime = 0.02f;
		public static float time { get; internal set; }
	}

	public struct Vector3(float x, float y, float z) {

		public float x = x, y = y, z = z;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public static class Mathf {

		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);

		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

		// Gradient noise: a hashed unit gradient at each lattice corner, blended by a smooth fade.
		public static float PerlinNoise(float x, float y)
		{
			int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
			float fx = x - xi, fy = y - yi, u = Fade(fx);
			float noise = Lerp(Lerp(Corner(xi, yi, fx, fy), Corner(xi + 1, yi, fx - 1, fy), u),
				Lerp(Corner(xi, yi + 1, fx, fy - 1), Corner(xi + 1, yi + 1, fx - 1, fy - 1), u), Fade(fy));
			return Clamp(0.5f + noise * 0.7071f, 0, 1);
		}

		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

		static float Corner(int xi, int yi, float dx, float dy)
		{
			double angle = (uint)((xi * 374761393 + yi * 668265263) * 1274126177) / 683565275.6;
			return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
		}
	}

	public class AudioClip : Object {

		public float length;
	}

	public class AudioSource : Component {

		public AudioClip clip;

		/// <summary>
		/// Play and PlayOneShot only print the clip's name in this stub; Unity plays the audio.
		/// </summary>
		public void Play() => PlayOneShot(clip);

		public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound.name);
	}

	public class Animator : Component {

		public void SetTrigger(string name) => Console.WriteLine("trigger: " + name);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {

		public static bool visible;
		public static CursorLockMode lockState;
	}

	public static class Application {

		public static bool isWebPlayer;

		public static void ExternalEval(string script) => Console.WriteLine("eval: " + script);

		public static void OpenURL(string url) => Console.WriteLine("open: " + url);
	}
}
