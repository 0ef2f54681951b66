/*
 * Checks the enemies frame by frame against the player or a bare target object. It covers the
 * soldier's waypoints, chase and fight, the enemy dragon's fire and flight, the bazooka man's aim
 * and shots, the turret's timed fire, the sheep's walk and flight, and what Health does on a kill.
 * Helpers build each enemy from plainly named objects, and every test starts from Scene.Clear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
	public EnemyTests () {
		Scene.Clear ();
	}

	// Health as an enemy's scene object holds it, with a ragdoll that has no bones.
	static Health Healthy (GameObject enemy) {
		Health health = enemy.AddComponent<Health> ();
		health.fire = Scenes.Make ("FirePrefab");
		health.helthBar = Scenes.Make ("HealthBar", 0, 0, 0, enemy.transform).transform;
		health.foolStep = Scenes.Make ("FoolStep", 0, 0, 0, enemy.transform).transform;
		ToRagdollTest ragdoll = enemy.AddComponent<ToRagdollTest> ();
		ragdoll.body = Scenes.Make ("Body", 0, 0, 0, enemy.transform);
		ragdoll.ragdoll = Scenes.Make ("Ragdoll", 0, 0, 0, enemy.transform);
		ragdoll.bones = new RagdollSetup[0];
		return health;
	}

	[Fact]
	public void SoldierWalksTheWaypointsRunsAtTheTargetUnlessItFliesAndFightsClose () {
		GameObject target = Scenes.Make ("Target", 100, 0, 0);
		EnemyScript soldier = Scenes.Soldier (target.transform, Scenes.Path (new Vector3 (0, 0, 3), new Vector3 (6, 0, 3)), 0, 0);
		Animator animator = soldier.GetComponent<Animator> ();
		// The target at x 100 is far away, so the soldier follows its path, moving 2 toward the
		// first waypoint at z 3 in 50 frames.
		Scene.Frames (50);
		Scene.Near (new Vector3 (0, 0, 2), soldier.transform.position);
		Scene.Frames (10);
		Assert.InRange (soldier.transform.eulerAngles.y, 45, 135);
		// A yaw from 45 to 135 faces +x, toward the second waypoint. A yaw from 225 to 315 faces
		// -x, so by now it has turned back.
		Scene.Frames (135);
		Assert.InRange (soldier.transform.eulerAngles.y, 225, 315);
		target.transform.position = soldier.transform.position + new Vector3 (0, 0, 4.8f);
		// Movedragon.canFly is static. While it is true, the soldier keeps its heading with Run on
		// and Fight off; once it is false again, the soldier turns to face the target along +z.
		Movedragon.canFly = true;
		Scene.Frames (2);
		Assert.InRange (soldier.transform.eulerAngles.y, 225, 315);
		Assert.True (animator.GetBool ("Run") && !animator.GetBool ("Fight"));
		Movedragon.canFly = false;
		Scene.Frames (2);
		Assert.InRange (soldier.transform.forward.z, 0.99f, 1);
		// At 4.8 the soldier still ran. At 4 it stops in place and fights, so the fight range ends
		// between the two.
		target.transform.position = soldier.transform.position + new Vector3 (0, 0, 4);
		Scene.Frames (1);
		Vector3 stopped = soldier.transform.position;
		Scene.Frames (10);
		Scene.Near (stopped, soldier.transform.position);
		Assert.True (animator.GetBool ("Fight") && !animator.GetBool ("Run"));
	}

	/// <summary>
	/// The enemy dragon sits at height 40, with its fire spawn point 3 ahead in z and a single
	/// waypoint far off at x 100.
	/// </summary>
	static EnemyDragon Dragon (Transform target, float x, float z) {
		GameObject body = Scenes.Tagged ("EnemyDragon", "EnemyDragon", x, 40, z);
		body.AddComponent<Animation> ();
		Healthy (body);
		EnemyDragon dragon = body.AddComponent<EnemyDragon> ();
		dragon.flyBreathFireAnimation = Scenes.Clip ("flybreathfire", 1);
		dragon.flyDeathAnimation = Scenes.Clip ("flydeath");
		dragon.target = target;
		dragon.waypointContainer = Scenes.Path (new Vector3 (100, 0, 0));
		dragon.fireSpawnPoint = Scenes.Make ("FireSpawnPoint", x, 40, z + 3, body.transform).transform;
		dragon.FireEffect = Scenes.Make ("FlamePrefab").transform;
		return dragon;
	}

	[Fact]
	public void EnemyDragonTurnsToTheNearPlayerAndBreathesFireThatHurtsIt () {
		Movedragon player = Scenes.Dragon (0, 0);
		player.transform.position = new Vector3 (0, 38, 0);
		EnemyDragon dragon = Dragon (player.transform, 8, -6);
		// The enemy at (8, 40, -6) is about 10.2 from the player at (0, 38, 0). That is near
		// enough for it to face the player and breathe fire, and ten frames of fire cost the
		// player 1 health.
		Scene.Frames (52);
		Transform flame = dragon.transform.Cast<Transform> ().Single (child => child.name == "FlamePrefab(Clone)");
		Assert.True (dragon.GetComponent<Animation> ().IsPlaying ("flybreathfire"));
		Vector3 toPlayer = player.transform.position - dragon.transform.position;
		Scene.Near (toPlayer / toPlayer.magnitude, dragon.transform.forward, 2);
		float health = player.playerHealth;
		Scene.Frames (10);
		Assert.Equal (health - 1, player.playerHealth, 3);
		Scene.Frames (50);
		Assert.False (flame);
	}

	[Fact]
	public void EnemyDragonClosesInBeyondTwentyFliesTheWaypointsBeyondFiftyAndDeadBreathesNoFire () {
		GameObject target = Scenes.Make ("Target", 0, 40, 40);
		EnemyDragon dragon = Dragon (target.transform, 0, 0);
		// The target is 40 away, beyond 20, so the dragon flies at it and covers 6 in z in 50
		// frames.
		Scene.Frames (50);
		Scene.Near (new Vector3 (0, 40, 6), dragon.transform.position);
		Assert.True (dragon.GetComponent<Animation> ().IsPlaying ("fly"));
		// Dropped to y 10 with the target about 104 away, beyond 50, the dragon climbs back to 40
		// and heads for the waypoint at x 100.
		target.transform.position = new Vector3 (0, 40, 100);
		dragon.transform.position = new Vector3 (0, 10, 0);
		Scene.Frames (100);
		Assert.Equal (40, dragon.transform.position.y);
		Assert.True (dragon.transform.position.x > 8);
		// The target is now 10 ahead, which is close enough for fire, so the missing flame shows
		// that death stops the breath.
		target.transform.position = dragon.transform.position + new Vector3 (0, 0, 10);
		dragon.GetComponent<Health> ().Death (100);
		Scene.Frames (60);
		Assert.True (dragon.GetComponent<Animation> ().IsPlaying ("flydeath"));
		Assert.Null (dragon.transform.FindChild ("FlamePrefab(Clone)"));
	}

	/// <summary>
	/// The animator has two layers, and the bullet prefab carries a Rigidbody whose velocity the
	/// tests read from each fired copy.
	/// </summary>
	static Bazooka BazookaMan (GameObject target) {
		GameObject man = Scenes.Make ("Bazooka");
		man.AddComponent<Animator> ().layerCount = 2;
		Healthy (man);
		Bazooka bazooka = man.AddComponent<Bazooka> ();
		bazooka.targetA = target;
		bazooka.leftHandle = Scenes.Make ("LeftHandle", -0.3f, 1, 0.5f, man.transform);
		bazooka.rightHandle = Scenes.Make ("RightHandle", 0.3f, 1, 0.5f, man.transform);
		bazooka.bazoo = Scenes.Make ("Bazoo", 0, 1.5f, 0, man.transform);
		bazooka.spawm = Scenes.Make ("Spawn", 0, 1.5f, 1, man.transform);
		bazooka.bullet = Scenes.Make ("BulletPrefab");
		bazooka.bullet.AddComponent<Rigidbody> ();
		bazooka.FireBall = Scenes.Make ("FireBallPrefab");
		bazooka.waypointContainer = Scenes.Path (new Vector3 (-10, 0, 0));
		return bazooka;
	}

	[Fact]
	public void BazookaStopsAimsAndFiresTwoSecondsAfterTheTargetComesInRange () {
		GameObject target = Scenes.Make ("Target", 10, 0, 0);
		Bazooka bazooka = BazookaMan (target);
		Animator animator = bazooka.GetComponent<Animator> ();
		// With the target in range at 10 from the start, 99 frames pass without a shot and the
		// next 2 bring one, moving at 20 straight along +x.
		Scene.Frames (99);
		Assert.False (animator.GetBool ("Speed"));
		Scene.Near (new Vector3 (1, 0, 0), bazooka.transform.forward);
		Assert.Null (GameObject.Find ("BulletPrefab(Clone)"));
		Scene.Frames (2);
		GameObject bullet = GameObject.Find ("BulletPrefab(Clone)");
		Assert.NotNull (GameObject.Find ("FireBallPrefab(Clone)"));
		Scene.Near (new Vector3 (20, 0, 0), bullet.GetComponent<Rigidbody> ().velocity);
		Assert.Equal (1, animator.GetFloat ("Fire"));
		Scene.Near (new Vector3 (-0.218f, 0.187f, -0.187f), bazooka.bazoo.transform.localPosition);
		Scene.Near (new Vector3 (1, 1, 1), bazooka.bazoo.transform.localScale, 2);
		// The head looks at the target raised by 2, and the look and right-hand IK weights both
		// follow the Aim parameter.
		Scene.Near (new Vector3 (10, 2, 0), animator.lookAtPosition);
		Assert.Equal (animator.GetFloat ("Aim"), animator.lookAtWeight);
		Scene.Near (bazooka.leftHandle.transform.position, animator.GetIKPosition (AvatarIKGoal.LeftHand));
		Assert.Equal (animator.GetFloat ("Aim"), animator.GetIKPositionWeight (AvatarIKGoal.RightHand));
		Scene.Frames (51);
		Assert.False (bullet);
		Assert.Null (GameObject.Find ("FireBallPrefab(Clone)"));
	}

	[Fact]
	public void BazookaWalksOnOutOfRangeAndHoldsFireUntilAimedAndWhileDead () {
		GameObject target = Scenes.Make ("Target", 16, 0, 0);
		Bazooka bazooka = BazookaMan (target);
		Animator animator = bazooka.GetComponent<Animator> ();
		// With the target at 16, out of the range that 10 and 5 are inside, the man walks on
		// toward the waypoint at x -10.
		Scene.Frames (50);
		Assert.True (animator.GetBool ("Speed"));
		Scene.Near (new Vector3 (-2, 0, 0), bazooka.transform.position);
		target.transform.position = new Vector3 (5, 0, 0);
		Scene.Frames (99);
		// Setting Aim to 0 holds the shot for the next 10 frames; the shot comes within the 20
		// frames after.
		animator.SetFloat ("Aim", 0);
		Scene.Frames (10);
		Assert.Null (GameObject.Find ("BulletPrefab(Clone)"));
		Scene.Frames (20);
		Assert.NotNull (GameObject.Find ("BulletPrefab(Clone)"));
		bazooka.GetComponent<Health> ().Death (100);
		// A bullet is gone about 51 frames after it is fired, so any bullet found 150 frames after
		// death would be a new shot.
		Scene.Frames (150);
		Assert.Null (GameObject.Find ("BulletPrefab(Clone)"));
	}

	static AutomachinegunFire Turret (Transform target) {
		GameObject gun = Scenes.Make ("Turret");
		Healthy (gun);
		AutomachinegunFire turret = gun.AddComponent<AutomachinegunFire> ();
		turret.target = target;
		turret.spawnPoint = Scenes.Make ("Spawn", 0, 1, 1, gun.transform).transform;
		turret.bulletPrefab = Scenes.Make ("BulletPrefab");
		turret.bulletPrefab.AddComponent<Rigidbody> ();
		turret.muzzelFlash = Scenes.Make ("FlashPrefab");
		return turret;
	}

	[Fact]
	public void TurretWhileAliveFacesItsTargetAndShootsEveryFiveSeconds () {
		AutomachinegunFire turret = Turret (Scenes.Make ("Target", 10, 0, 0).transform);
		// No shot in 250 frames and one in the next 2 puts the turret on a cycle of about 250
		// frames, facing its target along +x.
		Scene.Frames (250);
		Scene.Near (new Vector3 (1, 0, 0), turret.transform.forward);
		Assert.Null (GameObject.Find ("BulletPrefab(Clone)"));
		Scene.Frames (2);
		GameObject bullet = GameObject.Find ("BulletPrefab(Clone)");
		Scene.Near (new Vector3 (20, 0, 0), bullet.GetComponent<Rigidbody> ().velocity);
		Assert.NotNull (GameObject.Find ("FlashPrefab(Clone)"));
		Scene.Frames (51);
		Assert.False (bullet);
		Assert.Null (GameObject.Find ("FlashPrefab(Clone)"));
		turret.GetComponent<Health> ().Death (100);
		// After death, 260 frames span a whole firing cycle. The turret neither turns to the
		// target moved to +z nor shoots.
		turret.target.position = new Vector3 (0, 0, 10);
		Scene.Frames (260);
		Scene.Near (new Vector3 (1, 0, 0), turret.transform.forward);
		Assert.Null (GameObject.Find ("BulletPrefab(Clone)"));
	}

	[Fact]
	public void DeathSwitchesToTheRagdollOnceCountsTheKillAndRemovesTheEnemy () {
		Health soldier = Scenes.Soldier (Scenes.Make ("Target", 100, 0, 0).transform, Scenes.Path (new Vector3 (0, 0, 10)), 0, 0).GetComponent<Health> ();
		ToRagdollTest ragdoll = soldier.GetComponent<ToRagdollTest> ();
		Scene.Frames (1);
		soldier.Death (60);
		Scene.Frames (1);
		// A 60-point hit leaves the bar at 0.4, so it shows health out of 100, and the body has
		// not yet been swapped for the ragdoll.
		Assert.Equal (0.4f, soldier.helthBar.localScale.x, 3);
		Assert.True (ragdoll.body.activeSelf);
		Movedragon.healthFull = Movedragon.waterFull = 1;
		// The second 60 takes health past zero and the bar shows 0. The kill also sets the static
		// healthFull and waterFull, both 1 just before, to 0.
		soldier.Death (60);
		Scene.Frames (1);
		Assert.Equal (0, soldier.helthBar.localScale.x);
		Assert.False (ragdoll.body.activeSelf);
		Assert.True (ragdoll.ragdoll.activeSelf);
		Scene.Near (ragdoll.bones[0].originalBone.position, ragdoll.bones[0].ragdollBone.position);
		Assert.Single (soldier.foolStep.Cast<Transform> ());
		Assert.Equal (0, Movedragon.healthFull + Movedragon.waterFull);
		Scene.Frames (150);
		// The kill is counted once in the static countEnemyDeath. The enemy is removed between 150
		// and 205 frames after death.
		Assert.Equal (1, Health.countEnemyDeath);
		Assert.True (soldier);
		Scene.Frames (55);
		Assert.False (soldier);
	}

	[Fact]
	public void SheepWalksItsPathFleesANearTargetAndDiesOnce () {
		GameObject target = Scenes.Make ("Target", 100, 0, 0);
		SheepScript sheep = Scenes.Sheep (target.transform, Scenes.Path (new Vector3 (0, 0, 20)), 0, 0);
		Animation clips = sheep.GetComponent<Animation> ();
		// Walking covers 2 in 50 frames. With the target 10 behind it, the sheep runs away along
		// +z and covers 6 in the next 50 frames, three times as fast.
		Scene.Frames (50);
		Assert.Equal (2, sheep.transform.position.z, 3);
		Assert.True (clips.IsPlaying ("walk"));
		target.transform.position = new Vector3 (0, 0, -10);
		Scene.Frames (50);
		Assert.Equal (8, sheep.transform.position.z, 3);
		Assert.True (clips.IsPlaying ("run"));
		Movedragon.healthFull = Movedragon.waterFull = 1;
		sheep.sheepDeath = true;
		Scene.Frames (1);
		Assert.True (clips.IsPlaying ("death"));
		Assert.Equal (0, Movedragon.healthFull + Movedragon.waterFull);
		// Both statics are set back to 1, and 5 more frames leave them there, so the death reset
		// happens once and the dead sheep stays at z 8.
		Movedragon.healthFull = Movedragon.waterFull = 1;
		Scene.Frames (5);
		Assert.Equal (2, Movedragon.healthFull + Movedragon.waterFull);
		Assert.Equal (8, sheep.transform.position.z, 3);
	}
}
