using System;
using SelteMex;
using UnityEngine;
using Xunit;

// The scripts share the engine's one scene and static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from an empty scene, cleared prefs and sound on.
public abstract class Scene
{
	protected Scene ()
	{
		Host.Reset ();
		PlayerPrefs.DeleteAll ();
		MelrovikAds.requested.Clear ();
		AppController.IsSound = true;
	}

	protected static void Play (float seconds)
	{
		for (int n = (int)Math.Round (seconds / 0.02f); n > 0; n--)
			Host.Frame (0.02f);
	}

	protected static T Add<T> (string name = "Object", string tag = "Untagged") where T : Component, new()
	{
		return new GameObject (name) { tag = tag }.AddComponent<T> ();
	}
}
