using UnityEngine;
using Xunit;

// The engine is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Builds objects as a scene file would hold them, and runs frames of 0.02 s.
static class Scene {
	public static void Clear () {
		Application.LoadLevel ("test");
		Engine.Step (0.02f);
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++)
			Engine.Step (0.02f);
	}

	public static GameObject Make (string name, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		GameObject made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, z);
		if (parent)
			made.transform.parent = parent;
		return made;
	}

	public static AnimationClip Clip (string name, float length = 1) {
		return new AnimationClip { name = name, length = length };
	}
}
