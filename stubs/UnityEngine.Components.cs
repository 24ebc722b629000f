// Stand-in for Unity 4's rendering, camera, physics, audio and GUI components: the members the game's
// scripts call. Nothing is drawn; art is a blank placeholder with a size. Physics is plain boxes in x and y.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public Material(string name = "") { this.name = name; }
		/// <summary>
		/// Only the _MainTex offset is kept here, and other property names are ignored; Unity
		/// stores an offset for any texture property name given.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	/// <summary>A blank placeholder: localBounds (set by the host) is the art's box around the object's pivot.</summary>
	public class Renderer : Component
	{
		public Material material = new Material();
		public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds
		{
			get
			{
				var s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, localBounds.center), Vector3.Scale(s, localBounds.size));
			}
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	/// <summary>Orthographic, looking down z; its view is orthographicSize high on either side of its centre.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		/// <summary>
		/// Aspect is read-only here and always the screen's width over height; in Unity it can also
		/// be set.
		/// </summary>
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public static Camera main
		{
			// This stub leaves out the enabled check; Unity's Camera.main gives the first enabled
			// camera tagged MainCamera.
			get { return Engine.scene.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3((p.x - c.x + w) / (2 * w), (p.y - c.y + h) / (2 * h), p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x - w + v.x * 2 * w, c.y - h + v.y * 2 * h, c.z + v.z);
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		/// <summary>
		/// The velocity changes at once here, and Force and Acceleration are scaled by this frame's
		/// deltaTime; Unity applies added forces during its next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) force = force / mass;
			velocity = velocity + (mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force);
		}

		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
	}

	/// <summary>A box in x and y; one with no size of its own takes its renderer's bounds.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds
		{
			get { var r = gameObject.renderer; return r != null ? r.bounds : new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size;
		public override Bounds bounds
		{
			get
			{
				if (size == Vector3.zero) return base.bounds;
				var s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(s, size));
			}
		}
	}

	public class SphereCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>Moves each rigidbody in 0.02 s steps and meets its colliders with the scene's others.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Reset() { triggers.Clear(); contacts.Clear(); }

		static IEnumerable<Collider> Colliders()
		{
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => !c.destroyed).ToList();
		}

		internal static void Step()
		{
			float dt = Engine.FrameTime;
			var touching = new HashSet<(Collider, Collider)>();
			var all = Colliders();
			foreach (var body in Engine.scene.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r != null).ToList())
			{
				if (body.useGravity) body.velocity = body.velocity + gravity * dt;
				var moved = body.velocity * dt;
				body.transform.position = body.transform.position + moved;
				foreach (var mine in body.gameObject.components.OfType<Collider>().ToList())
					foreach (var other in all.Where(o => o.gameObject != body.gameObject))
					{
						if (mine.destroyed || other.destroyed) continue;
						Bounds a = mine.bounds, b = other.bounds;
						float ox = Overlap(a.min.x, a.max.x, b.min.x, b.max.x), oy = Overlap(a.min.y, a.max.y, b.min.y, b.max.y);
						var pair = (mine, other);
						if (ox <= 0 || oy <= 0) { triggers.Remove(pair); continue; }
						if (mine.isTrigger || other.isTrigger)
						{
							// Only OnTriggerEnter is sent, once for each overlapping pair; Unity
							// also sends OnTriggerStay and OnTriggerExit.
							if (!triggers.Add(pair)) continue;
							mine.gameObject.SendMessage("OnTriggerEnter", other);
							other.gameObject.SendMessage("OnTriggerEnter", mine);
							continue;
						}
						PushOut(body, a, b, ox, oy, moved);
						touching.Add(pair);
						var message = contacts.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter";
						mine.gameObject.SendMessage(message, new Collision { gameObject = other.gameObject });
						other.gameObject.SendMessage(message, new Collision { gameObject = mine.gameObject });
					}
			}
			foreach (var (mine, other) in contacts.Except(touching).ToList())
			{
				if (mine.destroyed || other.destroyed) continue;
				mine.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = other.gameObject });
				other.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = mine.gameObject });
			}
			contacts = touching;
		}

		static float Overlap(float aMin, float aMax, float bMin, float bMax) { return Math.Min(aMax, bMax) - Math.Max(aMin, bMin); }

		/// <summary>
		/// Out through the side it came in by (the shallower side when it was already inside on both
		/// axes); the velocity into the other box on that axis is lost.
		/// </summary>
		static void PushOut(Rigidbody body, Bounds a, Bounds b, float ox, float oy, Vector3 moved)
		{
			var p = body.transform.position;
			var v = body.velocity;
			var was = new Bounds(a.center - moved, a.size);
			bool alongX = Overlap(was.min.y, was.max.y, b.min.y, b.max.y) > 0 && (Overlap(was.min.x, was.max.x, b.min.x, b.max.x) <= 0 || ox < oy);
			if (alongX)
			{
				float dir = a.center.x < b.center.x ? -1 : 1;
				p.x += dir * ox;
				if (v.x * dir < 0) v.x = 0;
			}
			else
			{
				float dir = a.center.y < b.center.y ? -1 : 1;
				p.y += dir * oy;
				if (v.y * dir < 0) v.y = 0;
			}
			body.transform.position = p;
			body.velocity = v;
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Play and Pause are the music; a one-shot prints its clip and its volume as heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Only prints a line; Unity would start the clip playing.
		/// </summary>
		public void Play() { Engine.Print("music play"); }
		public void Pause() { Engine.Print("music pause"); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Engine.Print("sound " + clip.name + " " + (volumeScale * AudioListener.volume).ToString("0.##"));
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		string shown;
		public string text
		{
			get { return shown; }
			set { if (value != shown && gameObject.activeInHierarchy) Engine.Print("text " + name + ": " + value); shown = value; }
		}
	}
}
