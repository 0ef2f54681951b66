/*
 * Checks three world scripts by stepping fixed frames: Level1's kill count and scene change on
 * completion, SmoothFollowCSharp's damped follow, and WaterTile handing its transform and the
 * camera to reflection and water components. Each test starts from Scene.Clear, which also zeroes
 * the static Health.countEnemyDeath.
 */
using UnityEngine;
using Xunit;

public class WorldTests {
	public WorldTests () {
		Scene.Clear ();
	}

	[Fact]
	public void Level1CountsKillsAndIsCompleteAtSix () {
		Level1 level = Scenes.Make ("Level1").AddComponent<Level1> ();
		level.enemyDie = Scenes.Text ("EnemyDie");
		level.LC = Scenes.Text ("LC");
		Transform target = Scenes.Make ("Target", 100, 0, 0).transform;
		// Six soldiers with Health share one target and are spaced 5 apart on x.
		Health[] soldiers = new Health[6];
		for (int i = 0; i < 6; i++)
			soldiers[i] = Scenes.Soldier (target, Scenes.Path (new Vector3 (i * 5, 0, 10)), i * 5, 0).GetComponent<Health> ();
		Scene.Frames (1);
		Assert.Equal ("EnemyDie:0", level.enemyDie.text);
		// Five kills show 5 and leave LC disabled. The sixth kill enables LC, and the level
		// switches to LevelSelection between 100 and 103 frames later.
		for (int i = 0; i < 5; i++)
			soldiers[i].Death (100);
		Scene.Frames (2);
		Assert.Equal ("EnemyDie:5", level.enemyDie.text);
		Assert.False (level.LC.enabled);
		soldiers[5].Death (100);
		Scene.Frames (2);
		Assert.Equal ("EnemyDie:6", level.enemyDie.text);
		Assert.True (level.LC.enabled);
		Scene.Frames (98);
		Assert.Equal ("test", Application.loadedLevelName);
		Scene.Frames (3);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void CameraFollowsBehindAndAboveItsTargetWithDamping () {
		Transform target = Scenes.Make ("Target").transform;
		SmoothFollowCSharp follow = Scenes.Make ("Camera", 0, 0, -10).AddComponent<SmoothFollowCSharp> ();
		follow.target = target;
		Scene.Frames (1);
		// With the target at the origin, one frame lifts the camera to 0.2 above its start while
		// it faces the target.
		Scene.Near (new Vector3 (0, 0.2f, -10), follow.transform.position);
		Vector3 toTarget = target.position - follow.transform.position;
		Scene.Near (toTarget / toTarget.magnitude, follow.transform.forward);
		// Five hundred frames let the damping settle behind the turned target, 10 back along -x
		// and 5 up, giving (-10, 5, 0).
		target.eulerAngles = new Vector3 (0, 90, 0);
		Scene.Frames (500);
		Scene.Near (new Vector3 (-10, 5, 0), follow.transform.position);
		// With no target, the camera stays where it was even though the old target has moved.
		follow.target = null;
		target.position = new Vector3 (50, 0, 0);
		Scene.Frames (5);
		Scene.Near (new Vector3 (-10, 5, 0), follow.transform.position);
	}

	[Fact]
	public void WaterTileHandsEachRenderToItsParentsOrItsOwnRenderersUnlessSet () {
		GameObject water = Scenes.Make ("Water");
		PlanarReflection reflection = water.AddComponent<PlanarReflection> ();
		WaterBase waterBase = water.AddComponent<WaterBase> ();
		GameObject tile = Scenes.Make ("Tile", 0, 0, 0, water.transform);
		tile.AddComponent<WaterTile> ();
		GameObject single = Scenes.Make ("Single");
		PlanarReflection own = single.AddComponent<PlanarReflection> ();
		WaterBase unused = single.AddComponent<WaterBase> ();
		WaterBase set = Scenes.Make ("Water2").AddComponent<WaterBase> ();
		single.AddComponent<WaterTile> ().waterBase = set;
		Camera camera = Scenes.Make ("Camera").AddComponent<Camera> ();
		Scene.Frames (1);
		// The child tile hands its transform and the camera to the parent's PlanarReflection and
		// WaterBase. Single's tile uses its own PlanarReflection but sends to its assigned
		// waterBase, so its own WaterBase gets no tile.
		Assert.Same (tile.transform, reflection.tile);
		Assert.Same (camera, reflection.tileCamera);
		Assert.Same (tile.transform, waterBase.tile);
		Assert.Same (camera, waterBase.tileCamera);
		Assert.Same (single.transform, own.tile);
		Assert.Same (single.transform, set.tile);
		Assert.Null (unused.tile);
	}
}
