// Stand-in for the Unity 4 engine (UnityEngine): only the members the game's scripts call, in Unity's
// names and forms, plus what Unity would run for them: the player loop (Engine), a plain 2D physics
// (Physics.Step) and the printed lines by which a player sees and hears what changes. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>The player loop: scenes, frames of fixed length, messages, coroutines and printing.</summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static TextWriter Output = Console.Out;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroying = new List<Object>();
		internal static List<Action> later = new List<Action>();
		internal static bool loading;
		internal static string pendingLevel;
		internal static long frame;
		internal static double time;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Starts afresh: clears time, input, random state and audio, then loads the scene.</summary>
		public static void Boot(string sceneName)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			frame = 0; time = 0; pendingLevel = null; later.Clear(); destroying.Clear(); Input.Reset();
			Random.state = new System.Random(1);
			AudioListener.volume = 1;
			Load(sceneName);
		}

		public static void Print(string line) { Output.WriteLine(line); }

		/// <summary>Runs frames until that much game time has passed.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		/// <summary>One frame: starts, fixed step and physics, Update, coroutines, LateUpdate, then destroys and loads.</summary>
		public static void Frame()
		{
			time = frame++ * (double)FrameTime;
			var due = later.ToList(); later.Clear();
			foreach (var action in due) action();
			Input.BeginFrame();
			List<MonoBehaviour> fresh;
			while ((fresh = Live().Where(b => !b.started).ToList()).Count > 0)
				foreach (var b in fresh) { b.started = true; Call(b, "Start"); }
			Each("FixedUpdate");
			Physics.Step();
			Each("Update");
			foreach (var co in coroutines.ToList()) if (co.Ready()) co.Step();
			coroutines.RemoveAll(co => co.done);
			Each("LateUpdate");
			Input.EndFrame();
			foreach (var o in destroying.ToList()) o.Remove();
			destroying.Clear();
			if (pendingLevel != null) { var name = pendingLevel; pendingLevel = null; Load(name); }
		}

		/// <summary>Sends a message to every active object of the scene, as a tapped button would.</summary>
		public static void Send(string message)
		{
			foreach (var go in scene.Where(g => g.activeInHierarchy).ToList()) go.SendMessage(message);
		}

		static void Load(string name)
		{
			foreach (var go in scene) go.Kill();
			scene.Clear(); coroutines.Clear(); Physics.Reset();
			loading = true;
			Scenes[name]();
			loading = false;
			Print("scene " + name);
			foreach (var go in scene.ToList()) if (go.activeInHierarchy) go.Wake();
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && !b.destroyed).ToList();
		}

		static void Each(string message)
		{
			foreach (var b in Live()) if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message);
		}

		/// <summary>Calls a message method whatever its access; one that returns IEnumerator runs as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
			{
				for (var t = c.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			object result;
			try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			return true;
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var copy = GameObject.Clone((GameObject)original, null, map);
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var go in copy.Tree().Where(g => g.activeInHierarchy).ToList()) go.Wake();
			return copy;
		}

		/// <summary>Takes effect at the frame's end.</summary>
		public static void Destroy(Object obj) { Engine.destroying.Add(obj); }

		internal virtual void Remove() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		/// <summary>A new object belongs to the scene being played (the host makes prefabs with Prefab).</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			inScene = true;
			Engine.scene.Add(this);
		}

		/// <summary>Takes the object and its children out of the scene: a prefab, never found nor updated.</summary>
		public GameObject Prefab()
		{
			foreach (var go in Tree()) { go.inScene = false; Engine.scene.Remove(go); }
			return this;
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			foreach (var c in source.components.Skip(1))
			{
				var copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in source.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Sends OnEnable (Awake first, the first time) or OnDisable down the objects whose state changes.</summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			var before = Tree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			if (Engine.loading || !inScene) return;
			Engine.Print((value ? "show " : "hide ") + name);
			var changing = value ? Tree().Where(g => g.activeInHierarchy).Except(before) : before;
			foreach (var go in changing.ToList())
				if (value) go.Wake();
				else
				{
					foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.enabled)) Engine.Call(b, "OnDisable");
					Engine.coroutines.RemoveAll(co => co.owner.gameObject == go);
				}
		}

		internal void Wake()
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Wake(b);
		}

		void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Engine.Call(b, "Awake"); }
			if (b.enabled && activeInHierarchy) Engine.Call(b, "OnEnable");
		}

		internal void Kill()
		{
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
		}

		internal override void Remove()
		{
			foreach (var go in Tree().ToList()) { go.Kill(); Engine.scene.Remove(go); }
			Engine.coroutines.RemoveAll(co => co.owner.gameObject.destroyed);
			if (transform.parent != null) transform.parent.children.Remove(transform);
		}

		/// <summary>Only active objects of the scene are found.</summary>
		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && !Engine.loading && inScene && activeInHierarchy) Wake(b);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponentInChildren(Type type) { return Tree().Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GameObject gameObject { get { return this; } }
		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>
		/// A message that no behaviour answers is dropped silently, while Unity's SendMessage by
		/// default logs an error when there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

		internal virtual Component Copy()
		{
			// MemberwiseClone copies every field, private ones too, and the clone shares the same
			// arrays and lists. Unity's Instantiate copies only serialized fields and gives the
			// clone its own arrays and lists.
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) { b.awoken = false; b.started = false; }
			return c;
		}

		internal override void Remove()
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled only changes this field and sends no OnEnable or OnDisable, unlike
		/// Unity's enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the routine to its first yield now, then on from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			co.Step();
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		long frame;
		double resumeAt;
		Coroutine awaited;

		internal bool Ready()
		{
			if (done || owner.destroyed || !owner.gameObject.activeInHierarchy || Engine.frame <= frame) return false;
			return awaited != null ? awaited.done : Engine.time + 1e-6 >= resumeAt;
		}

		internal void Step()
		{
			awaited = null; resumeAt = 0; frame = Engine.frame;
			if (!routine.MoveNext()) { done = true; return; }
			var current = routine.Current;
			if (current is WaitForSeconds wait) resumeAt = Engine.time + wait.seconds;
			else if (current is Coroutine co) awaited = co;
			else if (current is IEnumerator nested) awaited = owner.StartCoroutine(nested);
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>Keeps the local position (the host sets it after the parent).</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Unlike Unity, whose parent setter keeps the world position and changes the local
			// one, here the world position moves with the new parent.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				var s = parent.lossyScale;
				var d = value - parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		/// <summary>
		/// relativeTo is ignored and the move is always along world axes; Unity uses the object's
		/// own axes for Space.Self.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo) { position = position + translation; }
	}

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so adding a component never adds the one it requires, as Unity's
		/// AddComponent does.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

		/// <summary>A critically damped spring towards target, reaching it in about smoothTime.</summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float omega = 2f / Math.Max(0.0001f, smoothTime), dt = Time.deltaTime;
			float x = omega * dt, decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			var change = current - target;
			var temp = (currentVelocity + change * omega) * dt;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			return target + (change + temp) * decay;
		}
	}

	/// <summary>Rotation is carried along and never applied: the game's objects are never turned.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size / 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Random
	{
		internal static System.Random state = new System.Random(1);
		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : state.Next(min, max); }
		/// <summary>From min to max, both included, in either order.</summary>
		public static float Range(float min, float max) { return min + (max - min) * (float)state.NextDouble(); }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		/// <summary>
		/// Always one fixed frame of 0.02 seconds; in Unity, outside FixedUpdate, this is the real
		/// length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Buttons are pressed by the host: down in the next frame only, up in the frame after a release.</summary>
	public static class Input
	{
		static HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();
		static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		public static void Press(string button) { pressed.Add(button); }
		public static void Release(string button) { released.Add(button); }
		public static bool GetButtonDown(string button) { return down.Contains(button); }
		public static bool GetButtonUp(string button) { return up.Contains(button); }
		internal static void BeginFrame() { down = pressed; up = released; pressed = new HashSet<string>(); released = new HashSet<string>(); }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { pressed.Clear(); released.Clear(); EndFrame(); }
	}

	/// <summary>Kept in a file (File), written on every change, so a later run sees what an earlier one saved.</summary>
	public static class PlayerPrefs
	{
		public static string File = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt");
		static string loadedFrom;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		static Dictionary<string, string> Values()
		{
			if (loadedFrom != File)
			{
				loadedFrom = File;
				values = System.IO.File.Exists(File)
					? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
					: new Dictionary<string, string>();
			}
			return values;
		}

		static void Set(string key, string value)
		{
			Values()[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
			System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key) { return Values().TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key) { return Values().TryGetValue(key, out var v) ? v : ""; }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		/// <summary>From the machine's language (LANG): ja gives Japanese, anything else English.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				var lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		/// <summary>The scene is replaced at the frame's end.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("open " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable numbers; Unity's Screen.width and height are read-only and report the
		/// real screen.
		/// </summary>
		public static int width = 960, height = 640;
	}

	/// <summary>Leaderboards: a sign-in service, not rebuilt. A report is printed and accepted on the next frame.</summary>
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Print("leaderboard " + board + " " + score);
			Engine.later.Add(() => callback(true));
		}
	}
}
