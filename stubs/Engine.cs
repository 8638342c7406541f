// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members that src/ and host/
// call. Nothing is drawn. The lifecycle runs as Unity runs it: Awake and OnEnable when a component becomes
// active, OnDisable when it stops, Start before its first Update, coroutines and Invoke, all driven by
// Loop.Frame, which the host calls once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, == is not overloaded here, so a destroyed object does not compare equal to
	/// null; only the destroyed flag marks it.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		/// <summary>
		/// A deep copy of the hierarchy: components are copied field by field, and references that point
		/// inside the original point inside the copy.
		/// </summary>
		public static T Instantiate<T> (T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Clone (source, null, map);
			// Unlike Unity, which copies only serialized fields, every instance field is copied
			// here, private ones too. Plain objects other than arrays and generic lists are shared
			// with the original instead of copied.
			foreach (var pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields (pair.Key, pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			Loop.roots.Add (copy);
			Loop.Refresh (copy);
			return (T)map[original];
		}

		private static GameObject Clone (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name, parent);
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.localRotation = source.transform.localRotation;
			foreach (var c in source.components.Skip (1))
			{
				var made = (Component)Activator.CreateInstance (c.GetType (), true);
				made.gameObject = go;
				go.components.Add (made);
				map[c] = made;
			}
			foreach (var child in source.transform.children)
			{
				Clone (child.gameObject, go.transform, map);
			}
			return go;
		}

		private static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType)
			{
				foreach (var f in t == typeof (MonoBehaviour) ? new FieldInfo[0] : t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue (to, Map (f.GetValue (from), map));
				}
			}
		}

		private static object Map (object value, Dictionary<Object, Object> map)
		{
			Object found;
			if (value is Object && map.TryGetValue ((Object)value, out found))
			{
				return found;
			}
			if (value is Array)
			{
				var copy = (Array)((Array)value).Clone ();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue (Map (copy.GetValue (i), map), i);
				}
				return copy;
			}
			if (value is IList && value.GetType ().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (var item in (IList)value)
				{
					copy.Add (Map (item, map));
				}
				return copy;
			}
			return value is Delegate ? null : value;
		}

		/// <summary>OnDisable, then out of the scene.</summary>
		public static void Destroy (Object obj)
		{
			// Unity destroys at the end of the frame and calls OnDestroy. Here the object leaves
			// its parent at once, so childCount drops immediately. A Component argument fails the
			// cast, where Unity would remove just that component.
			var go = (GameObject)obj;
			go.SetActive (false);
			go.transform.parent = null;
			Loop.roots.Remove (go);
			go.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool prefab;
		public bool activeSelf { get; internal set; }
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject (string name, params Type[] types) : this (name, (Transform)null)
		{
			Loop.roots.Add (this);
			foreach (var t in types)
			{
				AddComponent (t);
			}
		}

		internal GameObject (string name, Transform parent)
		{
			this.name = name;
			activeSelf = true;
			var t = new Transform ();
			t.gameObject = this;
			components.Add (t);
			if (parent != null)
			{
				t.parentField = parent;
				parent.children.Add (t);
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeSelf && !destroyed && (parent != null ? parent.gameObject.activeInHierarchy : !prefab);
			}
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			Loop.Refresh (this);
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> ()
		{
			// Unlike Unity's default, inactive children are included.
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			Loop.Refresh (this);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { _enabled = value; Loop.Refresh (gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void StartCoroutine (IEnumerator routine)
		{
			var r = new Loop.Routine { owner = this, body = routine };
			Loop.routines.Add (r);
			r.Step ();
		}

		public void Invoke (string methodName, float time)
		{
			Loop.invokes.Add (new Loop.Delayed { owner = this, method = methodName, at = Time.time + time });
		}

		/// <summary>Finds a lifecycle method by name, private and inherited ones too, and calls the most derived.</summary>
		internal void Call (string method)
		{
			// A message declared as IEnumerator, such as a coroutine Start, returns an iterator
			// that is dropped, so its body never runs; Unity runs it as a coroutine.
			for (Type t = GetType (); t != typeof (MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try
					{
						m.Invoke (this, null);
					} catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					}
					return;
				}
			}
		}
	}

	/// <summary>The player loop: one call a frame, and the scene's root objects.</summary>
	public static class Loop
	{
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<Delayed> invokes = new List<Delayed> ();
		internal static int frame;

		public static GameObject[] Roots { get { return roots.ToArray (); } }

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int wakeFrame;
			public float wakeTime;

			public void Step ()
			{
				// A routine is checked only when it wakes. One whose object was turned off and on
				// in the meantime goes on here, while Unity stops it.
				if (owner.destroyed || !owner.gameObject.activeInHierarchy || !body.MoveNext ())
				{
					routines.Remove (this);
					return;
				}
				wakeFrame = frame + 1;
				// Any other yielded value, a nested coroutine included, waits one frame; Unity
				// waits for a nested coroutine to finish.
				var wait = body.Current as WaitForSeconds;
				wakeTime = Time.time + (wait != null ? wait.seconds : 0);
			}
		}

		internal class Delayed
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
		}

		public static void Frame (float deltaTime)
		{
			frame++;
			RealTime.deltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = new List<MonoBehaviour> ();
			foreach (var root in roots.ToArray ())
			{
				live.AddRange (root.GetComponentsInChildren<MonoBehaviour> ());
			}
			foreach (var b in live.Where (b => b.live && !b.started))
			{
				b.started = true;
				b.Call ("Start");
			}
			foreach (var b in live.Where (b => b.live))
			{
				b.Call ("Update");
			}
			foreach (var r in routines.Where (r => frame >= r.wakeFrame && Time.time >= r.wakeTime).ToArray ())
			{
				r.Step ();
			}
			foreach (var d in invokes.Where (d => Time.time >= d.at).ToArray ())
			{
				invokes.Remove (d);
				if (!d.owner.destroyed)
				{
					d.owner.Call (d.method);
				}
			}
		}

		/// <summary>Runs Awake, OnEnable and OnDisable where a component's activity has changed.</summary>
		internal static void Refresh (GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour> ().ToArray ())
			{
				if (go.activeInHierarchy && !b.awoken)
				{
					b.awoken = true;
					b.Call ("Awake");
				}
				bool on = go.activeInHierarchy && b.enabled;
				if (on && !b.live)
				{
					b.live = true;
					b.Call ("OnEnable");
				} else if (!on && b.live)
				{
					b.live = false;
					b.Call ("OnDisable");
				}
			}
			foreach (var child in go.transform.children.ToArray ())
			{
				Refresh (child.gameObject);
			}
		}
	}

	public class Transform : Component
	{
		internal Transform parentField;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentField; }
			// Unity's parent setter keeps the world position by adjusting the local values; this
			// one leaves them unchanged.
			set
			{
				if (parentField != null)
				{
					parentField.children.Remove (this);
				} else
				{
					Loop.roots.Remove (gameObject);
				}
				parentField = value;
				if (value != null)
				{
					value.children.Add (this);
				} else if (!gameObject.prefab)
				{
					Loop.roots.Add (gameObject);
				}
				Loop.Refresh (gameObject);
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		/// <summary>The world position through the parents' positions and scales (parents are not rotated in these scenes).</summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}

		/// <summary>
		/// Only a direct child's name matches; Unity also accepts a path such as "a/b".
		/// </summary>
		public Transform Find (string name)
		{
			return children.FirstOrDefault (c => c.name == name);
		}

		public Transform FindChild (string name)
		{
			return Find (name);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0), one = new Vector3 (1, 1, 1), forward = new Vector3 (0, 0, 1);

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public void Normalize ()
		{
			float m = magnitude;
			this = m > 0 ? this * (1 / m) : zero;
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	/// <summary>A rotation kept as its Euler angles; AngleAxis is exact about the x, y and z axes, the only ones used.</summary>
	public struct Quaternion
	{
		private Vector3 euler;
		public static readonly Quaternion identity = new Quaternion ();

		public Vector3 eulerAngles
		{
			get { return new Vector3 (Wrap (euler.x), Wrap (euler.y), Wrap (euler.z)); }
		}

		private static float Wrap (float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion { euler = euler };
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis.Normalize ();
			return Euler (axis * angle);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Cos (float f) { return (float)Math.Cos (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
	}

	public static class Random
	{
		private static readonly System.Random source = new System.Random ();
		public static float value { get { return (float)source.NextDouble (); } }
		public static int Range (int min, int max) { return source.Next (min, max); }
		public static float Range (float min, float max) { return min + value * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1;

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return new Vector3 (c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, p.z);
		}
	}

	/// <summary>No device is attached: every axis reads 0 and every button up.</summary>
	public static class Input
	{
		public static float GetAxis (string name) { return 0; }
		public static bool GetButton (string name) { return false; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("error: " + message); }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop; Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		private static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();

		/// <summary>The host registers a prefab under its path; it leaves the scene and only its copies run.</summary>
		public static void Register (string path, GameObject prefab)
		{
			prefab.prefab = true;
			Loop.roots.Remove (prefab);
			Loop.Refresh (prefab);
			prefabs[path] = prefab;
		}

		/// <summary>A TextAsset from the output's Resources folder, a registered prefab, or a blank placeholder.</summary>
		public static T Load<T> (string path) where T : Object
		{
			if (typeof (T) == typeof (GameObject))
			{
				GameObject prefab;
				return prefabs.TryGetValue (path, out prefab) ? prefab as T : null;
			}
			if (typeof (T) == typeof (TextAsset))
			{
				string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
				string file = Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault ();
				return file == null ? null : new TextAsset { name = path, text = File.ReadAllText (file) } as T;
			}
			// Every other type gets a blank object named by the path, where Unity returns null for
			// an asset it cannot find.
			T placeholder = (T)Activator.CreateInstance (typeof (T));
			placeholder.name = path;
			return placeholder;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values last only for the process; Unity keeps them across sessions.
		/// </summary>
		private static Dictionary<string, string> values = new Dictionary<string, string> ();
		public static string GetString (string key, string defaultValue) { string v; return values.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
