// Stand-in for the part of the Unity player that runs a scene: it keeps the scene's objects and
// runs the frame loop that the example and the tests call. Unity itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static long frame;
		static double clock;

		// Advances the game by one frame: Awake and Start once, then FixedUpdate, Update, the
		// coroutines that are due and LateUpdate, for enabled scripts on active objects.
		public static void Frame (float deltaTime = 0.02f)
		{
			frame++;
			clock += deltaTime;
			Time.time = (float)clock;
			Time.deltaTime = deltaTime;
			foreach (var b in Scripts ()) {
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake", null);
				}
			}
			foreach (var b in Scripts ()) {
				if (b.enabled && !b.started) {
					b.started = true;
					Call (b, "Start", null);
				}
			}
			Each ("FixedUpdate");
			Each ("Update");
			foreach (var c in coroutines.ToArray ())
				if (!c.stopped && frame >= c.resumeFrame && clock >= c.resumeAt)
					Step (c);
			Each ("LateUpdate");
		}

		// Clears the scene and the clock.
		public static void Reset ()
		{
			foreach (var g in objects.ToArray ())
				Destroy (g);
			coroutines.Clear ();
			frame = 0;
			clock = 0;
			Time.time = 0;
			Time.deltaTime = 0;
		}

		internal static IEnumerable<GameObject> Active ()
		{
			return objects.Where (g => g.activeInHierarchy).ToArray ();
		}

		static MonoBehaviour[] Scripts ()
		{
			return Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		static void Each (string method)
		{
			foreach (var b in Scripts ())
				if (b && b.enabled && b.gameObject.activeInHierarchy)
					Call (b, method, null);
		}

		// Calls a script's method by name; as in Unity, an exception is logged and the game goes on.
		internal static object Call (MonoBehaviour b, string method, object arg)
		{
			var m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m?.Invoke (b, m.GetParameters ().Length == 0 ? null : new [] { arg });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (b.GetType ().Name + "." + method + ": " + e.InnerException);
				return null;
			}
		}

		// Runs the coroutine to its first yield, then on each frame that it is due.
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (routine != null) {
				coroutines.Add (c);
				Step (c);
			}
			return c;
		}

		static void Step (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Console.Error.WriteLine (c.owner.GetType ().Name + " coroutine: " + e);
				more = false;
			}
			if (!more) {
				coroutines.Remove (c);
				return;
			}
			c.resumeFrame = frame + 1;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? clock + w.seconds : 0;
		}

		// A coroutine ends with its object's deactivation or destruction.
		internal static void StopInactiveCoroutines ()
		{
			foreach (var c in coroutines.ToArray ()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) {
					c.stopped = true;
					coroutines.Remove (c);
				}
			}
		}

		internal static void Destroy (Object o)
		{
			if (o is GameObject g) {
				foreach (var child in g.transform.children.ToArray ())
					Destroy (child.gameObject);
				g.components.ForEach (c => c.destroyed = true);
				g.transform.parent = null;
				objects.Remove (g);
			} else if (o is Component c) {
				c.gameObject.components.Remove (c);
			}
			o.destroyed = true;
			StopInactiveCoroutines ();
		}

		internal static void Unload ()
		{
			foreach (var g in objects.ToArray ())
				if (g.transform.parent == null && !g.keep)
					Destroy (g);
		}
	}
}
