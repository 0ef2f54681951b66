using UnityEngine;
using Xunit;

// The engine is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Objects are built with the example's Scenes, as the game's scene files would hold them.
static class Scene {
	public static void Clear () {
		Application.LoadLevel ("test");
		Engine.Step (0.02f);
	}

	public static void Frames (int count) {
		for (int i = 0; i < count; i++)
			Engine.Step (0.02f);
	}
}
