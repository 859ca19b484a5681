// Stand-in for the Unity engine (UnityEngine), which loads these scripts and is not rebuilt here:
// objects, game objects, components, transforms, vectors, time, levels, player prefs and the log,
// with only the members the scripts call. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// False when null or destroyed, as in "if (Enemy)".
		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy (Object o)
		{
			// Destruction is immediate here, children and components included, unlike Unity, which
			// destroys the object at the end of the current frame.
			Host.Destroy (o);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			(o is Component c ? c.gameObject : (GameObject)o).keep = true;
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			return Host.Active ().Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Host.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Awake waits for the next Host.Frame here, unlike Unity, which calls Awake and
			// OnEnable inside AddComponent on an active object.
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (c => c is T);
		}

		public void SetActive (bool value)
		{
			// Only the flag changes and coroutines stop; no OnEnable or OnDisable is called,
			// unlike Unity.
			active = value;
			if (!value)
				Host.StopInactiveCoroutines ();
		}

		public bool CompareTag (string t)
		{
			return tag == t;
		}

		public static GameObject Find (string name)
		{
			// Matches the whole name only; Unity also takes a path such as a parent name, a slash
			// and a child name.
			return Host.Active ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Host.Active ().FirstOrDefault (g => g.tag == tag);
		}

		// Calls the method, private ones too, on each script of this object; the host delivers
		// physics contacts (OnTriggerEnter, OnCollisionStay...) this way.
		public void SendMessage (string methodName, object value = null)
		{
			// A message no script answers is ignored here, unlike Unity, whose default SendMessage
			// options log an error for a missing receiver.
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				Host.Call (b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag (string t)
		{
			return gameObject.CompareTag (t);
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}

		// Runs the named coroutine method, private ones too, on this component.
		public Coroutine StartCoroutine (string methodName)
		{
			return Host.StartCoroutine (this, (IEnumerator)Host.Call (this, methodName, null));
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool stopped;
		internal long resumeFrame;
		internal double resumeAt;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Vector3 eulerAngles;

		// Only the link changes: the world position stays where it was.
		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform FindChild (string name)
		{
			return children.Find (c => c.name == name);
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void LookAt (Transform target)
		{
			if (target)
				LookAt (target.position);
		}

		// Turns to face the point: yaw about y (0 faces +z), then pitch about x (positive looks down).
		public void LookAt (Vector3 point)
		{
			var d = point - position;
			if (d.magnitude == 0)
				return;
			double yaw = Math.Atan2 (d.x, d.z), pitch = Math.Atan2 (-d.y, Math.Sqrt (d.x * d.x + d.z * d.z));
			eulerAngles = new Vector3 (Degrees (pitch), Degrees (yaw), 0);
		}

		// Moves along the object's own axes.
		public void Translate (float x, float y, float z)
		{
			position = position + Direction (new Vector3 (x, y, z));
		}

		internal Vector3 Direction (Vector3 v)
		{
			double p = eulerAngles.x * Math.PI / 180, w = eulerAngles.y * Math.PI / 180;
			double y = v.y * Math.Cos (p) - v.z * Math.Sin (p), z = v.y * Math.Sin (p) + v.z * Math.Cos (p);
			return new Vector3 ((float)(v.x * Math.Cos (w) + z * Math.Sin (w)), (float)y, (float)(z * Math.Cos (w) - v.x * Math.Sin (w)));
		}

		static float Degrees (double radians)
		{
			return (float)((radians * 180 / Math.PI + 360) % 360);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01 (t);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public static class Mathf
	{
		public static float Clamp01 (float t)
		{
			return Math.Clamp (t, 0f, 1f);
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		public static float MoveTowards (float current, float target, float maxDelta)
		{
			return Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	// Loading a level records it and unloads the objects not kept by DontDestroyOnLoad; no scene is built.
	public static class Application
	{
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; } = -1;

		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			loadedLevel = -1;
			Host.Unload ();
		}

		public static void LoadLevel (int index)
		{
			loadedLevelName = "";
			loadedLevel = index;
			Host.Unload ();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0)
		{
			// Keys live only in memory for this process, unlike Unity, which saves them between
			// runs; only ints are kept.
			return ints.TryGetValue (key, out var v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			ints [key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}
}
