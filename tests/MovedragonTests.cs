using UnityEngine;
using Xunit;

public class MovedragonTests {
	public MovedragonTests () {
		Scene.Clear ();
	}

	static Movedragon Dragon () {
		GameObject dragon = Scene.Make ("Dragon");
		dragon.tag = "Player";
		dragon.AddComponent<Animation> ();
		dragon.AddComponent<Rigidbody> ();
		dragon.AddComponent<Collider> ().radius = 1.5f;
		Movedragon move = dragon.AddComponent<Movedragon> ();
		move.standAnimation = Scene.Clip ("stand");
		move.walkAnimation = Scene.Clip ("walk");
		move.runAnimation = Scene.Clip ("run");
		move.breathFireAnimation = Scene.Clip ("breathfire", 2);
		move.deathAnimation = Scene.Clip ("death");
		move.flyAnimation = Scene.Clip ("fly");
		move.flyFastAnimation = Scene.Clip ("flyfast");
		move.flyBreathFireAnimation = Scene.Clip ("flybreathfire", 2);
		move.flyDeathAnimation = Scene.Clip ("flydeath");
		move.attack1Animation = Scene.Clip ("attack1");
		move.JS = Scene.Make ("Joystick").AddComponent<EasyJoystick> ();
		move.flyBtn = Scene.Make ("Fly").AddComponent<EasyButton> ();
		move.flyUpBtn = Scene.Make ("FlyUp").AddComponent<EasyButton> ();
		move.flyDownBtn = Scene.Make ("FlyDown").AddComponent<EasyButton> ();
		move.healthBar = Scene.Make ("HealthBar").transform;
		move.autoRun = Scene.Make ("RunBar").transform;
		move.waterHealth = Scene.Make ("WaterBar").transform;
		move.FireStartPoint = Scene.Make ("FireStartPoint", 0, 0, 2, dragon.transform).transform;
		move.FireEmitte = Scene.Make ("Flame");
		move.legofDragon = Scene.Make ("Leg", 0, -1, 0, dragon.transform).transform;
		move.GO = Scene.Make ("GO").AddComponent<GUIText> ();
		return move;
	}

	[Fact]
	public void StickUpWalksForwardAtFive () {
		Movedragon dragon = Dragon ();
		dragon.JS.JoystickAxis = new Vector2 (0, 1);
		Scene.Frames (50);
		Assert.Equal (5, dragon.transform.position.z, 3);
		Assert.Equal (0, dragon.transform.position.x, 3);
	}
}
