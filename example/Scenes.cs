using System.Collections.Generic;
using UnityEngine;

// What the game's scene files would hold, built in code with only the objects and fields that the
// scripts use. There is no art: clips are names with a length, bars and prefabs are plain objects.
public static class Scenes {

	// The GUITexts of the scene being played, for the host's status line.
	public static readonly List<GUIText> texts = new List<GUIText> ();

	public static GameObject Make (string name, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		GameObject made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, z);
		if (parent)
			made.transform.parent = parent;
		return made;
	}

	public static GUIText Text (string name) {
		GUIText text = Make (name).AddComponent<GUIText> ();
		texts.Add (text);
		return text;
	}

	public static AnimationClip Clip (string name, float length = 1) {
		return new AnimationClip { name = name, length = length };
	}

	// A waypoint container: an empty object whose children are the points of the path.
	public static GameObject Path (params Vector3[] points) {
		GameObject path = Make ("Waypoints");
		foreach (Vector3 point in points)
			Make ("Waypoint", point.x, point.y, point.z, path.transform);
		return path;
	}

	public static GameObject Tagged (string name, string tag, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		GameObject made = Make (name, x, y, z, parent);
		made.tag = tag;
		return made;
	}

	public static GameObject Button (string name, bool active) {
		GameObject button = Make (name);
		button.SetActive (active);
		return button;
	}

	public static MenuScript2 Menu () {
		MenuScript2 menu = Make ("Menu").AddComponent<MenuScript2> ();
		menu.loadingobj = Button ("Loading", false);
		menu.btnplaynight = Button ("Play", true);
		return menu;
	}

	public static LevelSelectionunlimited LevelSelection () {
		LevelSelectionunlimited selection = Make ("LevelSelection").AddComponent<LevelSelectionunlimited> ();
		selection.lodingpage = Button ("LoadingPage", false);
		selection.btn1 = Button ("Level1", true);
		return selection;
	}

	public static LevelSelection StageSelection () {
		LevelSelection selection = Make ("LevelSelection").AddComponent<LevelSelection> ();
		selection.lodingpage = Button ("LoadingPage", false);
		selection.btn1 = Button ("Stage1", true);
		selection.btn2 = Button ("Stage2", false);
		selection.btn3 = Button ("Stage3", false);
		selection.btn4 = Button ("Stage4", false);
		selection.btn5 = Button ("Stage5", false);
		selection.btn6 = Button ("Stage6", false);
		selection.btn2lock = Button ("Stage2Lock", true);
		selection.btn3lock = Button ("Stage3Lock", true);
		selection.btn4lock = Button ("Stage4Lock", true);
		selection.btn5lock = Button ("Stage5Lock", true);
		selection.btn6lock = Button ("Stage6Lock", true);
		selection.home1 = Button ("Home", true);
		return selection;
	}

	public static Movedragon Dragon (float x, float z) {
		GameObject dragon = Tagged ("Dragon", "Player", x, 0, z);
		dragon.AddComponent<Animation> ();
		dragon.AddComponent<Rigidbody> ();
		dragon.AddComponent<Collider> ().radius = 1.5f;
		Movedragon move = dragon.AddComponent<Movedragon> ();
		move.standAnimation = Clip ("stand");
		move.walkAnimation = Clip ("walk");
		move.runAnimation = Clip ("run");
		move.breathFireAnimation = Clip ("breathfire", 2);
		move.deathAnimation = Clip ("death");
		move.flyAnimation = Clip ("fly");
		move.flyFastAnimation = Clip ("flyfast");
		move.flyBreathFireAnimation = Clip ("flybreathfire", 2);
		move.flyDeathAnimation = Clip ("flydeath");
		move.attack1Animation = Clip ("attack1");
		move.JS = Make ("Joystick").AddComponent<EasyJoystick> ();
		move.flyBtn = Make ("FlyButton").AddComponent<EasyButton> ();
		move.flyUpBtn = Make ("FlyUpButton").AddComponent<EasyButton> ();
		move.flyDownBtn = Make ("FlyDownButton").AddComponent<EasyButton> ();
		move.healthBar = Make ("HealthBar").transform;
		move.autoRun = Make ("RunBar").transform;
		move.waterHealth = Make ("WaterBar").transform;
		move.waterHealth.localScale = new Vector3 (0.5f, 1, 1);
		move.FireStartPoint = Make ("FireStartPoint", x, 0, z + 2, dragon.transform).transform;
		move.FireEmitte = Make ("FlamePrefab");
		move.legofDragon = Make ("Leg", x, -1, z, dragon.transform).transform;
		move.GO = Text ("GO");
		PlayerHealth health = dragon.AddComponent<PlayerHealth> ();
		health.fire = Make ("FirePrefab");
		health.foolStep = Make ("FoolStep", x, 0, z, dragon.transform).transform;
		return move;
	}

	// An enemy soldier with its health, its ragdoll and a sword.
	public static EnemyScript Soldier (Transform target, GameObject path, float x, float z) {
		GameObject soldier = Tagged ("Soldier", "Enemy", x, 0, z);
		soldier.AddComponent<Animator> ();
		soldier.AddComponent<Collider> ().radius = 1;
		Health health = soldier.AddComponent<Health> ();
		health.fire = Make ("FirePrefab");
		health.helthBar = Make ("HealthBar", x, 2, z, soldier.transform).transform;
		health.foolStep = Make ("FoolStep", x, 0, z, soldier.transform).transform;
		ToRagdollTest ragdoll = soldier.AddComponent<ToRagdollTest> ();
		ragdoll.body = Make ("Body", x, 0, z, soldier.transform);
		ragdoll.ragdoll = Make ("Ragdoll", x, 0, z, soldier.transform);
		ragdoll.ragdoll.SetActive (false);
		ragdoll.bones = new RagdollSetup[] { new RagdollSetup {
			originalBone = Make ("Hips", x, 1, z, ragdoll.body.transform).transform,
			ragdollBone = Make ("Hips", x, 0, z, ragdoll.ragdoll.transform).transform
		} };
		Tagged ("Sword", "Sword", x, 0, z, soldier.transform).AddComponent<Collider> ().isTrigger = true;
		EnemyScript enemy = soldier.AddComponent<EnemyScript> ();
		enemy.target = target;
		enemy.waypointContainer = path;
		return enemy;
	}

	// The dragon picks sheep up by the Enemy tag.
	public static SheepScript Sheep (Transform target, GameObject path, float x, float z) {
		GameObject sheep = Tagged ("Sheep", "Enemy", x, 0, z);
		sheep.AddComponent<Animation> ();
		sheep.AddComponent<Collider> ();
		SheepScript script = sheep.AddComponent<SheepScript> ();
		script.target = target;
		script.waypointContainer = path;
		return script;
	}

	public static Movewithoutparameter Parachutist (float x, float y, float z) {
		GameObject man = Tagged ("Parachutist", "Player", x, y, z);
		man.AddComponent<Rigidbody> ();
		man.AddComponent<ConstantForce> ();
		man.AddComponent<Collider> ();
		Make ("parasuit", x, y + 2, z, man.transform);
		Movewithoutparameter move = man.AddComponent<Movewithoutparameter> ();
		move.JS = Make ("Joystick").AddComponent<EasyJoystick> ();
		move.GO = Text ("GO");
		Text ("lblinstruction");
		return move;
	}
}
