// Stand-in for the Unity 3 engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): no engine runs here, so this keeps just what the game's
// scripts call, with Unity 3's per-object `active` and Unity's "destroyed equals null".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool anull = (object)a == null || a.destroyed;
			bool bnull = (object)b == null || b.destroyed;
			if (anull || bnull) return anull && bnull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// Only a GameObject can be cloned here, since Engine.Instantiate casts to one; Unity also
		/// clones a component along with its object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DestroyObject(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object obj) { Engine.Keep(obj); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		/// <summary>Unity 3: this object's own flag; setting it does not touch its children.</summary>
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal bool inScene;
		readonly Transform trans;

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.gameObject = this;
			Engine.Register(this);
		}

		public Transform transform { get { return trans; } }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			if (type.IsInstanceOfType(trans)) return trans;
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type)
		{
			return components.FindAll(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }

		/// <summary>The first active object in the scene with this name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (Engine.Live(go) && go.name == name) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (Engine.Live(go) && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Engine.Print(message); }
	}

	public class SerializeField : Attribute { }

	/// <summary>Position is the parent's position plus localPosition; rotation is about z only.</summary>
	public class Transform : Component
	{
		Vector3 local;
		float angle;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return local; } set { local = value; } }
		/// <summary>
		/// Adds only the parent's position, ignoring the parent's rotation and scale, unlike Unity,
		/// where a child's world position follows both.
		/// </summary>
		public Vector3 position
		{
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}
		public Quaternion rotation
		{
			get
			{
				double half = angle * Math.PI / 360.0;
				return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
			}
		}
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 world = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = world;
			}
		}
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Matches a direct child's name only, unlike Unity, where a name with slashes is a path
		/// down the hierarchy.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform t in children)
				if (t.gameObject.name == name) return t;
			return null;
		}
		public void Translate(float x, float y, float z) { local = local + new Vector3(x, y, z); }
		/// <summary>
		/// Only the z angle is kept and x and y are ignored, unlike Unity, which rotates about all
		/// three axes.
		/// </summary>
		public void Rotate(float x, float y, float z) { angle += z; }
	}
}
