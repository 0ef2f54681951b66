using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Objects are built with the example's Scenes, as the game's scene files would hold them, and
// tapped and touched with the example's Program.Tap and Program.Touch.
static class Scene {
	// Loads an empty level, removing the menus that outlive loads, and puts back what the game
	// keeps in statics and saved progress.
	public static void Clear () {
		foreach (string kept in new string[] { "Menu", "LevelSelection" }) {
			GameObject found = GameObject.Find (kept);
			if (found)
				UnityEngine.Object.Destroy (found);
		}
		Application.LoadLevel ("test");
		Engine.Step (0.02f);
		Movedragon.canFly = DragonMove.canFly = Movedragon.bite = false;
		Movedragon.healthFull = Movedragon.waterFull = DragonMove.healthFull = Health.countEnemyDeath = 0;
		foreach (string key in new string[] { "unlockedlevel", "selectedlevel", "level" })
			PlayerPrefs.SetInt (key, 0);
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++)
			Engine.Step (0.02f);
	}

	// What the scripts write out while the action runs.
	public static string Output (Action action) {
		TextWriter before = Console.Out;
		StringWriter written = new StringWriter ();
		Console.SetOut (written);
		try {
			action ();
		} finally {
			Console.SetOut (before);
		}
		return written.ToString ();
	}

	public static void Near (Vector3 expected, Vector3 actual, int digits = 3) {
		Assert.Equal (expected.x, actual.x, digits);
		Assert.Equal (expected.y, actual.y, digits);
		Assert.Equal (expected.z, actual.z, digits);
	}
}
