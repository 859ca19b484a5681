using System;
using SelteMex;
using UnityEngine;
using Xunit;

// The scripts share the engine's one scene and static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from an empty scene, cleared prefs, sound on and each screen's first ad slot.
public abstract class Scene
{
	protected Scene ()
	{
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
		MelrovikAds.requested.Clear ();
		AppController.IsSound = true;
		AlternateAdCall.MainMenu = AlternateAdCall.LevelSelection = AlternateAdCall.Gameplay = AlternateAdCall.Pause = true;
		AlternateAdCall.LevelSuccess = AlternateAdCall.LevelFail = AlternateAdCall.AdFail = true;
	}

	protected static void Play (float seconds)
	{
		for (int n = (int)Math.Round (seconds / 0.02f); n > 0; n--)
			Host.Frame (0.02f);
	}

	protected static T Add<T> (string name, string tag = "Untagged") where T : Component, new()
	{
		return new GameObject (name) { tag = tag }.AddComponent<T> ();
	}

	// A trigger collider as physics reports it, named and tagged alike.
	protected static Collider Trigger (string tag)
	{
		return Add<BoxCollider> (tag, tag);
	}

	protected static Vector3 At (float x, float z)
	{
		return new Vector3 (x, 0, z);
	}
}
