/*
 * Runs a DragonMove player through frames of the scene and checks its position, its clip and its
 * bars: walking, the run toggle against the draining run bar, flight up to a capped height and the
 * sink after FlyUpBtn, health regrowing after each kill, and carrying an enemy on the leg. xUnit
 * builds a new instance for each test, so the constructor gives every test a fresh dragon.
 */
using UnityEngine;
using Xunit;

public class DragonMoveTests {
	readonly DragonMove dragon;

	/// <summary>
	/// Scene.Clear removes what an earlier test left; the single frame at the end passes before any
	/// test input.
	/// </summary>
	public DragonMoveTests () {
		Scene.Clear ();
		GameObject body = Scenes.Tagged ("Dragon", "Player");
		body.AddComponent<Animation> ();
		body.AddComponent<Collider> ().radius = 1.5f;
		dragon = body.AddComponent<DragonMove> ();
		dragon.standAnimation = Scenes.Clip ("stand");
		dragon.walkAnimation = Scenes.Clip ("walk");
		dragon.runAnimation = Scenes.Clip ("run");
		dragon.deathAnimation = Scenes.Clip ("death");
		dragon.flyAnimation = Scenes.Clip ("fly");
		dragon.JS = Scenes.Make ("Joystick").AddComponent<EasyJoystick> ();
		dragon.healthBar = Scenes.Make ("HealthBar").transform;
		dragon.autoRun = Scenes.Make ("RunBar").transform;
		dragon.legofDragon = Scenes.Make ("Leg", 0, -1, 0, body.transform).transform;
		dragon.GO = Scenes.Text ("GO");
		Scene.Frames (1);
	}

	Animation Clips { get { return dragon.GetComponent<Animation> (); } }

	[Fact]
	public void StickUpWalksAtFive () {
		dragon.JS.JoystickAxis = new Vector2 (0, 1);
		Scene.Frames (50);
		Assert.Equal (5, dragon.transform.position.z, 3);
		Assert.True (Clips.IsPlaying ("walk"));
	}

	[Fact]
	public void RunTogglesAndGoesAtEightUntilTheRunBarDrains () {
		Program.Tap (dragon, "Run");
		Program.Tap (dragon, "Run");
		// Two taps leave running off, so z stays 0 here; the third tap turns it on and the dragon
		// moves with no stick input.
		Scene.Frames (10);
		Assert.Equal (0, dragon.transform.position.z);
		Program.Tap (dragon, "Run");
		Scene.Frames (50);
		Assert.Equal (8, dragon.transform.position.z, 3);
		Assert.Equal (0.9f, dragon.autoRun.localScale.x, 3);
		Assert.True (Clips.IsPlaying ("run"));
		// The bar lost 0.1 in 50 frames. At that rate its remaining 0.9 lasts 450 frames, inside
		// these 460, so the next 10 frames must leave z unchanged.
		Scene.Frames (460);
		float stopped = dragon.transform.position.z;
		Scene.Frames (10);
		Assert.Equal (stopped, dragon.transform.position.z);
		Assert.True (Clips.IsPlaying ("stand"));
	}

	[Fact]
	public void FlyRaisesTheFlightHeightThatFlyUpBtnLetsSink () {
		// canFly is static on DragonMove, so it is set on the type; the ground touch at the end is
		// expected to turn it off.
		DragonMove.canFly = true;
		for (int i = 0; i < 100; i++)
			Program.Tap (dragon, "Fly");
		Scene.Frames (50);
		Assert.Equal (12, dragon.transform.position.z, 3);
		Assert.Equal (7.5f, dragon.transform.position.y, 3);
		Assert.True (Clips.IsPlaying ("fly"));
		for (int i = 0; i < 600; i++)
			Program.Tap (dragon, "Fly");
		Scene.Frames (1);
		float high = dragon.transform.position.y;
		Assert.InRange (high, 40, 40.075f);
		Program.Tap (dragon, "FlyUpBtn");
		Scene.Frames (40);
		Assert.Equal (high - 1, dragon.transform.position.y, 3);
		// Sinking 1 per 40 frames from about 40 to 4 takes some 1440 frames. The 1500 run here end
		// at exactly 4, where the fall stops.
		Scene.Frames (1500);
		Assert.Equal (4, dragon.transform.position.y);
		Program.Touch (dragon, "OnCollisionEnter", Scenes.Tagged ("Ground", "Terrain"));
		Assert.False (DragonMove.canFly);
	}

	[Fact]
	public void EachKillLetsHealthRegrowToAHundredAgain () {
		for (int kill = 0; kill < 2; kill++) {
			dragon.playerHealth = 80;
			// Each pass sets health to 80 and kills a fresh soldier, so the second pass shows that
			// a later kill restarts the regrowth too.
			Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (0, 0, 30)), 0, 20).GetComponent<Health> ().Death (100);
			Scene.Frames (140);
			Assert.Equal (100, dragon.playerHealth);
		}
	}

	[Fact]
	public void LegBetweenCarriesTheTouchedEnemyThenDropsIt () {
		GameObject sheep = Scenes.Tagged ("Sheep", "Enemy", 0, 0, 2);
		// OnTriggerStay is sent directly with the sheep's collider, so the dragon has an enemy in
		// touch when LegBetween is tapped.
		dragon.gameObject.SendMessage ("OnTriggerStay", sheep.AddComponent<Collider> ());
		Program.Tap (dragon, "LegBetween");
		Assert.Same (dragon.legofDragon, sheep.transform.parent);
		Assert.True (sheep.GetComponent<Collider> ().isTrigger);
		Scene.Near (new Vector3 (-0.047f, 0.247f, 0.138f), sheep.transform.localPosition);
		Program.Tap (dragon, "LegBetween");
		Assert.Equal (10, sheep.GetComponent<Rigidbody> ().mass);
		Scene.Frames (105);
		Assert.False (sheep);
	}
}
