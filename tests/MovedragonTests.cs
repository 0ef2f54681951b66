/*
 * Drives the Movedragon built by Scenes.Dragon with joystick input and button taps and checks its
 * position, heading, clip and bars. It covers walking and turning, a run that outlasts the stick,
 * flight between height limits, the water bar, fire damage by range and tag, hits and the regrowth
 * of health, death and the return to LevelSelection, and biting and carrying a sheep.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MovedragonTests {
	readonly Movedragon dragon;

	public MovedragonTests () {
		Scene.Clear ();
		dragon = Scenes.Dragon (0, 0);
	}

	Animation Clips { get { return dragon.GetComponent<Animation> (); } }

	[Fact]
	public void StickUpWalksForwardAtFiveAndSidewaysPastTheDeadZoneTurns () {
		dragon.JS.JoystickAxis = new Vector2 (0, 1);
		Scene.Frames (50);
		Assert.Equal (5, dragon.transform.position.z, 3);
		Assert.Equal (0, dragon.transform.position.x, 3);
		Assert.True (Clips.IsPlaying ("walk"));
		// A stick at (0.1, 0.1) is inside the dead zone, so the dragon stands and does not turn.
		dragon.JS.JoystickAxis = new Vector2 (0.1f, 0.1f);
		Scene.Frames (10);
		Assert.True (Clips.IsPlaying ("stand"));
		Assert.Equal (0, dragon.transform.eulerAngles.y, 3);
		// Holding full left for 50 frames turns the dragon to yaw 300, 60 degrees left, without
		// moving it forward.
		dragon.JS.JoystickAxis = new Vector2 (-1, 0);
		Scene.Frames (50);
		Assert.Equal (300, dragon.transform.eulerAngles.y, 2);
		Assert.Equal (5, dragon.transform.position.z, 3);
	}

	[Fact]
	public void RunGoesAtEighteenUntilTheReleasedStickEmptiesTheRunBar () {
		Scene.Frames (1);
		Program.Tap (dragon, "Run");
		dragon.JS.JoystickAxis = new Vector2 (0, 1);
		// Running covers 18 in 50 frames, against 5 when walking.
		Scene.Frames (50);
		Assert.Equal (18, dragon.transform.position.z, 2);
		Assert.True (Clips.IsPlaying ("run"));
		// With the stick released it keeps running: 500 frames at 18 per 50 add 180, taking z from
		// 18 to 198, while the bar halves.
		dragon.JS.JoystickAxis = new Vector2 ();
		Scene.Frames (500);
		Assert.Equal (0.5f, dragon.autoRun.localScale.x, 2);
		Assert.Equal (198, dragon.transform.position.z, 0);
		// At that rate the other half of the bar lasts about 500 frames; after 510 the next 10
		// frames leave z unchanged.
		Scene.Frames (510);
		float stopped = dragon.transform.position.z;
		Scene.Frames (10);
		Assert.Equal (0, dragon.autoRun.localScale.x);
		Assert.Equal (stopped, dragon.transform.position.z);
		Assert.True (Clips.IsPlaying ("stand"));
	}

	[Fact]
	public void FlyHoldsTheHeightThatTheButtonsMoveWithinFifteenToForty () {
		Scene.Frames (1);
		Program.Tap (dragon, "Fly");
		Scene.Frames (1);
		Assert.Equal (2, dragon.transform.position.y, 3);
		Assert.True (Clips.IsPlaying ("fly"));
		Assert.False (dragon.flyBtn.enable);
		Assert.True (dragon.flyUpBtn.enable && dragon.flyDownBtn.enable);
		// 600 FlyUp taps reach the cap of 40, and one frame of climb may carry the dragon up to
		// 0.075 past it.
		for (int i = 0; i < 600; i++)
			Program.Tap (dragon, "FlyUp");
		Scene.Frames (1);
		Assert.InRange (dragon.transform.position.y, 40, 40.075f);
		// 600 FlyDown taps bring the dragon down to the floor of 15, and Run then gives flyfast,
		// covering 28.2 in 51 frames.
		for (int i = 0; i < 600; i++)
			Program.Tap (dragon, "FlyDown");
		Program.Tap (dragon, "Run");
		Scene.Frames (51);
		Assert.Equal (28.2f, dragon.transform.position.z, 2);
		Assert.Equal (15, dragon.transform.position.y, 3);
		Assert.True (Clips.IsPlaying ("flyfast"));
		// Touching an object tagged Terrain lands the dragon: the static canFly turns false and
		// the fly buttons swap back.
		Program.Touch (dragon, "OnCollisionEnter", Scenes.Tagged ("Ground", "Terrain"));
		Assert.False (Movedragon.canFly);
		Assert.True (dragon.flyBtn.enable);
		Assert.False (dragon.flyUpBtn.enable || dragon.flyDownBtn.enable);
	}

	[Fact]
	public void TheWaterBarFillsToFullThenSlowlyEmpties () {
		// The bar reads 0.6 at 100 frames and is full by 510 frames; 100 frames later it has lost
		// only 0.005 to 0.015.
		Scene.Frames (100);
		Assert.Equal (0.6f, dragon.waterHealth.localScale.x, 3);
		Scene.Frames (410);
		Assert.Equal (1, Movedragon.waterFull);
		Scene.Frames (100);
		Assert.InRange (dragon.waterHealth.localScale.x, 0.985f, 0.995f);
	}

	[Fact]
	public void FireBurnsTheEnemyInFrontForOneBreathAtATime () {
		EnemyScript soldier = Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (0, 0, 30)), 0, 10);
		Health health = soldier.GetComponent<Health> ();
		Scene.Frames (1);
		Program.Tap (dragon, "Fire");
		Program.Tap (dragon, "Fire");
		// Two quick taps still give a single flame, made at FireStartPoint.
		Transform flame = dragon.FireStartPoint.Cast<Transform> ().Single ();
		Scene.Near (dragon.FireStartPoint.position, flame.position);
		// Each burning frame takes 0.5, giving 99.5 after one frame, and about 100 frames of fire
		// bring 100 down to between 49 and 50.
		Scene.Frames (1);
		Assert.Equal (99.5f, health.helthEnemy, 3);
		Assert.True (Clips.IsPlaying ("breathfire"));
		Scene.Frames (110);
		Assert.False (flame);
		Assert.InRange (health.helthEnemy, 49, 50);
		Assert.True (Clips.IsPlaying ("stand"));
	}

	[Fact]
	public void FireTakesMoreFromAnEnemyDragonAndMissesPastFifteen () {
		EnemyScript target = Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (0, 0, 30)), 0, 10);
		target.tag = "EnemyDragon";
		Health health = target.GetComponent<Health> ();
		Scene.Frames (1);
		Program.Tap (dragon, "Fire");
		Scene.Frames (1);
		Assert.Equal (98.5f, health.helthEnemy, 3);
		// The EnemyDragon tag costs 1.5 a frame instead of 0.5. Moved to z 18.5, past the range of
		// 15, the target loses nothing more.
		target.transform.position = new Vector3 (0, 0, 18.5f);
		Scene.Frames (5);
		Assert.Equal (98.5f, health.helthEnemy, 3);
	}

	[Fact]
	public void HitsAndPlayerHealthDeathTakeHealthThatTheBarShows () {
		Scene.Frames (1);
		foreach (string weapon in new string[] { "Sword", "Cannon", "Bullet", "Untagged" })
			dragon.gameObject.SendMessage ("OnTriggerEnter", Scenes.Tagged (weapon, weapon).AddComponent<Collider> ());
		// The three weapon tags, the Untagged object and the 7.5 together take 20, and the bar
		// shows health out of 100.
		dragon.GetComponent<PlayerHealth> ().Death (7.5f);
		Scene.Frames (1);
		Assert.Equal (80, dragon.playerHealth, 3);
		Assert.Equal (0.8f, dragon.healthBar.localScale.x, 3);
	}

	[Fact]
	public void AfterAKillHealthRegrowsToAHundred () {
		Health soldier = Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (0, 0, 30)), 0, 20).GetComponent<Health> ();
		dragon.playerHealth = 50;
		// Health does not regrow before a kill. After one it gains about 0.1 a frame, stops at 100
		// and sets the static healthFull to 1.
		Scene.Frames (5);
		Assert.Equal (50, dragon.playerHealth);
		soldier.Death (100);
		Scene.Frames (10);
		Assert.InRange (dragon.playerHealth, 50.5f, 51.5f);
		Scene.Frames (400);
		Assert.Equal (100, dragon.playerHealth);
		Assert.Equal (1, Movedragon.healthFull);
	}

	[Fact]
	public void AtNoHealthTheDragonDiesEvenWhileRegrowingAndLevelSelectionLoadsTwoSecondsLater () {
		dragon.playerHealth = 50;
		Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (0, 0, 30)), 0, 20).GetComponent<Health> ().Death (100);
		Scene.Frames (1);
		// The regrowth from the kill does not stop this 100-point death.
		dragon.GetComponent<PlayerHealth> ().Death (100);
		Scene.Frames (1);
		Assert.True (Clips.IsPlaying ("death"));
		Assert.True (dragon.GO.enabled);
		Assert.Equal (0, dragon.healthBar.localScale.x);
		Assert.Equal ("FirePrefab(Clone)", dragon.transform.FindChild ("FoolStep").Cast<Transform> ().Single ().name);
		Scene.Frames (98);
		// The scene still reports its starting name, test, 99 frames after death, and
		// LevelSelection loads within 3 frames more.
		Assert.Equal ("test", Application.loadedLevelName);
		Scene.Frames (3);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void ABiteKillsTheTouchedSheepWhichIsCarriedThenDropped () {
		SheepScript sheep = Scenes.Sheep (dragon.transform, Scenes.Path (new Vector3 (0, 0, 30)), 0, 3);
		Scene.Frames (1);
		Program.Tap (dragon, "LegBetween");
		Assert.True (Clips.IsPlaying ("attack1"));
		dragon.gameObject.SendMessage ("OnTriggerStay", sheep.GetComponent<Collider> ());
		Assert.True (sheep.sheepDeath);
		// BiteUp clears the static bite, and Land puts the dead sheep on the leg.
		Program.Tap (dragon, "BiteUp");
		Assert.False (Movedragon.bite);
		Program.Tap (dragon, "Land");
		Assert.Same (dragon.legofDragon, sheep.transform.parent);
		Assert.True (sheep.GetComponent<Collider> ().isTrigger);
		Scene.Near (new Vector3 (-0.047f, 0.247f, 0.138f), sheep.transform.localPosition);
		Program.Tap (dragon, "LegBetween");
		Assert.Equal (10, sheep.GetComponent<Rigidbody> ().mass);
		// The dropped sheep is removed between 95 and 105 frames later.
		Scene.Frames (95);
		Assert.True (sheep);
		Scene.Frames (10);
		Assert.False (sheep);
	}
}
