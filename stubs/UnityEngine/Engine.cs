// Stand-in for the Unity 3 engine's player loop: the scene's objects, Awake/Start/Update/OnDestroy,
// end-of-frame Destroy and LoadLevel, Instantiate, messages by method name and a plain physics
// step. A host (example/) drives it: it builds each scene through SceneBuilder and calls Frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The game's gravity, in scene units (screen pixels) per second squared.</summary>
		public const float Gravity = 900f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> pending = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static string pendingLevel;
		static bool building;

		/// <summary>Builds the named scene's objects; called by LoadLevel at the frame's end.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Where print() and scene changes are written.</summary>
		public static TextWriter Out = TextWriter.Null;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Clears the scene, the clock and the input, as a new start of the player.</summary>
		public static void Reset()
		{
			objects.Clear();
			pending.Clear();
			touching.Clear();
			pendingLevel = null;
			Time.Reset();
			Input.Release();
			Input.EndTouch();
			Input.EndFrame();
			Application.loadedLevelName = "";
			UnityPlayer.currentActivity = new Action_DinoActivity();
			Gizmos.drawn.Clear();
		}

		/// <summary>Runs build with Awake held back until it returns, so the fields it sets are in place.</summary>
		public static void Build(Action build)
		{
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					Awake(c);
		}

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			objects.Remove(go);
			go.inScene = false;
			foreach (Transform t in go.transform.children) MakePrefab(t.gameObject);
			return go;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			go.inScene = true;
		}

		internal static void Added(Component c)
		{
			if (!building) Awake(c);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake", null);
		}

		internal static void Print(object message)
		{
			Out.WriteLine(message);
		}

		internal static void Keep(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null) go = ((Component)obj).gameObject;
			go.kept = true;
		}

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		/// <summary>Destroys every object that DontDestroyOnLoad did not keep, then builds the scene and starts it.</summary>
		public static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Destroy(go);
			Flush();
			touching.Clear();
			Application.loadedLevelName = name;
			Out.WriteLine("scene " + name);
			Build(delegate { SceneBuilder(name); });
			StartDue();
		}

		/// <summary>One frame: Start where due, the physics step, Update, then destroys and a level load.</summary>
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			GameObject[] snapshot = StartDue();
			StepBodies(dt);
			CallScripts(snapshot, "Update", false);
			Input.EndFrame();
			Flush();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		/// <summary>Start on each script of an active object that has not started yet.</summary>
		static GameObject[] StartDue()
		{
			GameObject[] snapshot = objects.ToArray();
			CallScripts(snapshot, "Start", true);
			return snapshot;
		}

		/// <summary>Calls the method on the enabled scripts of the live objects that have started, or, when starting, that have not.</summary>
		static void CallScripts(GameObject[] snapshot, string method, bool starting)
		{
			foreach (GameObject go in snapshot)
			{
				if (!Live(go)) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.enabled || mb.started == starting || mb.destroyed || !Live(go)) continue;
					mb.started = true;
					Call(mb, method, null);
				}
			}
		}

		internal static bool Live(GameObject go)
		{
			return go.active && !go.destroyed && go.inScene;
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !pending.Contains(obj)) pending.Add(obj);
		}

		/// <summary>Destroys the objects marked this frame, and what their OnDestroy marks in turn.</summary>
		public static void Flush()
		{
			while (pending.Count > 0)
			{
				Object obj = pending[0];
				pending.RemoveAt(0);
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				if (go != null) DestroyTree(go);
				else DestroyComponent((Component)obj);
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.transform.parent = null;
			go.destroyed = true;
			go.transform.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour && c.awoken) Call(c, "OnDestroy", null);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static Object Instantiate(Object original)
		{
			GameObject go = Clone((GameObject)original, null);
			go.name = original.name + "(Clone)";
			AwakeTree(go);
			return go;
		}

		static GameObject Clone(GameObject src, Transform parent)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				Component copy = (Component)c.Copy();
				copy.gameObject = go;
				copy.awoken = false;
				copy.started = false;
				go.components.Add(copy);
			}
			foreach (Transform t in src.transform.children) Clone(t.gameObject, go.transform);
			return go;
		}

		static void AwakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform t in go.transform.children.ToArray()) AwakeTree(t.gameObject);
		}

		/// <summary>Calls the named method on each script of the object, as SendMessage does.</summary>
		public static void SendMessage(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Call(c, method, arg);
		}

		/// <summary>SendMessage to the object, then to each of its parents.</summary>
		public static void SendMessageUpwards(GameObject go, string method)
		{
			for (Transform t = go.transform; t != null; t = t.parent) SendMessage(t.gameObject, method, null);
		}

		/// <summary>Finds the method by name up the base classes, private ones included, and calls it.</summary>
		static void Call(Component target, string name, object arg)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
				methods[key] = method;
			}
			if (method == null) return;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>The plain physics step: gravity for what no unbroken joint holds, then the boxes that start to overlap.</summary>
		static void StepBodies(float dt)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!Live(go)) continue;
				Rigidbody rb = go.rigidbody;
				if (rb == null) continue;
				bool held = false;
				foreach (FixedJoint fj in go.GetComponents(typeof(FixedJoint)))
					if (fj.breakForce > 0 && fj.breakTorque > 0) held = true;
				if (held)
				{
					rb.velocity = Vector3.zero;
					continue;
				}
				rb.velocity = rb.velocity + new Vector3(0, -Gravity * dt, 0);
				go.transform.position = go.transform.position + rb.velocity * dt;
			}
			List<Collider> boxes = new List<Collider>();
			foreach (GameObject go in objects)
			{
				Collider c = go.collider;
				if (Live(go) && c != null) boxes.Add(c);
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> started = new List<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Collider a = boxes[i], b = boxes[j];
					if (a.rigidbody == null && b.rigidbody == null) continue;
					if (!a.bounds.Overlaps(b.bounds)) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) started.Add((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in started)
			{
				if (a.destroyed || b.destroyed) continue;
				if (a.isTrigger || b.isTrigger)
				{
					if (a.isTrigger) SendMessage(a.gameObject, "OnTriggerEnter", b);
					if (b.isTrigger) SendMessage(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					SendMessage(a.gameObject, "OnCollisionEnter", new Collision(b));
					SendMessage(b.gameObject, "OnCollisionEnter", new Collision(a));
				}
			}
		}
	}
}
