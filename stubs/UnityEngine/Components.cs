// Stand-in for the Unity 3 engine's built-in components (Camera, Renderer and Material, colliders,
// Rigidbody and FixedJoint, AudioSource, ParticleEmitter): they hold their values; sound is a
// named blank clip with a length, and nothing is drawn.
using System;

namespace UnityEngine
{
	/// <summary>Orthographic, 854 units high, centred on its object.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 427f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + (pos.x - Screen.width / 2f) * unit, p.y + (pos.y - Screen.height / 2f) * unit, p.z), new Vector3(0, 0, 1));
		}

		/// <summary>The screen point over a world point: the inverse of ScreenPointToRay.</summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 p = transform.position;
			return new Vector3((world.x - p.x) / unit + Screen.width / 2f, (world.y - p.y) / unit + Screen.height / 2f, 0);
		}
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = new Material[] { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	/// <summary>A box of size by localScale around the object's position plus center.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.localScale;
				return new Bounds(transform.position + center, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), size.z * Math.Abs(s.z)));
			}
		}
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32
	}

	/// <summary>Falls under Engine.Gravity unless an unbroken FixedJoint holds it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	/// <summary>Holds its body still; a breakForce or breakTorque of 0 breaks it at the next step.</summary>
	public class FixedJoint : Component
	{
		public float breakForce = float.PositiveInfinity;
		public float breakTorque = float.PositiveInfinity;
	}

	public class Collision
	{
		public readonly Collider collider;
		public Collision(Collider other) { collider = other; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Plays nothing: a clip counts as playing until stopped, or until its length has passed unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && (loop || Time.time - startTime < clip.length); } }
		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() { playing = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float minEmission;
		public float maxEmission;
	}
}
