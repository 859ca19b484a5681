// Stand-in for the Unity engine's built-in components (UnityEngine): legacy Animation, Animator,
// audio, colliders, contacts and rigidbodies. No physics engine runs: the host delivers contacts
// with SendMessage, and a rigidbody only keeps what is set on it and the spin that torque gives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1;
	}

	// Holds its states by name; Play plays the current clip until another is played.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		AnimationClip playing;
		public AnimationClip clip;
		public WrapMode wrapMode;

		public AnimationState this [string name] {
			get { return states.TryGetValue (name, out var s) ? s : null; }
		}

		public void AddClip (AnimationClip clip, string newName)
		{
			states [newName] = new AnimationState { clip = clip, name = newName };
		}

		public void Play ()
		{
			playing = clip;
		}

		public bool IsPlaying (string name)
		{
			return playing != null && this [name]?.clip == playing;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetBool (string name, bool value)
		{
			parameters [name] = value;
		}

		public bool GetBool (string name)
		{
			return parameters.TryGetValue (name, out var v) && (bool)v;
		}

		public void SetFloat (string name, float value)
		{
			parameters [name] = value;
		}

		public float GetFloat (string name)
		{
			return parameters.TryGetValue (name, out var v) ? (float)v : 0;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		float level = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public float volume {
			get { return level; }
			set { level = Mathf.Clamp01 (value); }
		}

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider { }

	public class BoxCollider : Collider { }

	// A contact as the host hands it to OnCollisionEnter and OnCollisionStay.
	public class Collision
	{
		public Collision (GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public enum RigidbodyConstraints { None, FreezeRotation }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public bool isKinematic;
		public float maxAngularVelocity = 7, angularDrag = 0.05f;

		// Torque about the body's own axes, for one frame, speeds its spin up to maxAngularVelocity.
		public void AddRelativeTorque (float x, float y, float z)
		{
			var spin = angularVelocity + transform.Direction (new Vector3 (x, y, z)) * Time.deltaTime;
			angularVelocity = spin * Math.Min (1, maxAngularVelocity / Math.Max (spin.magnitude, 1e-6f));
		}
	}

	public static class Physics
	{
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)> ();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
		{
			var pair = (Math.Min (layer1, layer2), Math.Max (layer1, layer2));
			if (ignore)
				ignored.Add (pair);
			else
				ignored.Remove (pair);
		}

		public static bool GetIgnoreLayerCollision (int layer1, int layer2)
		{
			return ignored.Contains ((Math.Min (layer1, layer2), Math.Max (layer1, layer2)));
		}
	}
}
