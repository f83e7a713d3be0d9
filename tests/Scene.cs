using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a fresh level, objects by name, frames and physics messages.
/// </summary>
static class Scene {

	public static void Load (string level) {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		Application.LoadLevel (level);
	}

	public static GameObject Make (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform);
		go.SetActive (active);
		return go;
	}

	public static void Run (float seconds) {
		for (float t = 0; t < seconds; t += 0.1f)
			Time.Step (0.1f);
	}

	// A trigger stay each frame, as physics sends it, until done (at most 60 s).
	public static void StayUntil (GameObject receiver, Collider other, Func<bool> done) {
		for (int frame = 0; frame < 600 && !done (); frame++) {
			Time.Step (0.1f);
			receiver.SendMessage ("OnTriggerStay", other);
		}
	}

	// The animation shows animationAt seconds from now, and the dialog dialogAt seconds from now.
	public static void ShowsInTurn (GameObject animation, float animationAt, GameObject dialog, float dialogAt) {
		Run (animationAt + 0.1f);
		Assert.True (animation.activeSelf);
		Assert.False (dialog.activeSelf);
		Run (dialogAt - animationAt);
		Assert.True (dialog.activeSelf);
	}

	public static string Output (Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
