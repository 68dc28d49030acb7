// Stand-in for the Unity 3 engine's static services (Input, Screen, Time, Application, Physics,
// PlayerPrefs, Gizmos): the host sets the input and the clock; PlayerPrefs is a dictionary that
// can be loaded from and saved to a file; Gizmos records what is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>Mouse button 0 and one touch, set by the host before each frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down, up;
		static Touch touch;
		static int touches;

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touches; } }
		public static Touch GetTouch(int index) { return touch; }

		public static void Press(Vector3 screenPos)
		{
			mousePosition = screenPos;
			down = !held;
			held = true;
		}
		public static void Release()
		{
			up = held;
			held = false;
		}
		public static void SetTouch(TouchPhase phase, Vector2 delta)
		{
			touch.phase = phase;
			touch.deltaPosition = delta;
			touches = 1;
		}
		public static void EndTouch() { touches = 0; }
		internal static void EndFrame()
		{
			down = false;
			up = false;
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 854;
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float fixedTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			deltaTime = dt;
			fixedTime += dt;
			time += dt;
			frameCount++;
		}
		internal static void Reset()
		{
			deltaTime = 0;
			fixedTime = 0;
			time = 0;
			frameCount = 0;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
	}

	public static class Physics
	{
		/// <summary>Hits the nearest active collider on a layer in the mask whose box holds the ray's x,y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.objects)
			{
				Collider c = go.collider;
				if (!Engine.Live(go) || c == null || ((1 << go.layer) & layerMask) == 0) continue;
				if (!c.bounds.Holds(ray.origin.x, ray.origin.y) || go.transform.position.z >= best) continue;
				best = go.transform.position.z;
				hit.transform = go.transform;
				hit.collider = c;
				hit.point = new Vector3(ray.origin.x, ray.origin.y, best);
			}
			return hit.transform != null;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key)
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : "";
		}
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>Reads "key TAB i|s TAB value" lines, as Save writes them.</summary>
		public static void Load(string path)
		{
			values.Clear();
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				if (parts[1] == "i") values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else values[parts[0]] = parts[2];
			}
		}

		public static void Save(string path)
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>What has been drawn, one line a shape.</summary>
		public static readonly List<string> drawn = new List<string>();

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "line {0} -> {1} color {2:0.#},{3:0.#},{4:0.#}", from, to, color.r, color.g, color.b));
		}
		public static void DrawWireSphere(Vector3 center, float radius)
		{
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "wire sphere {0} radius {1}", center, radius));
		}
	}
}
