using System;
using System.Globalization;
using UnityEngine;

// The host, in Unity's place: it builds each scene that the scripts load, runs frames of 0.02 s,
// and acts as a player's thumb and the physics engine would, on a short fixed script.
//   dotnet run --project example                       the menu, then Level1 with the dragon
//   dotnet run --project example -- LevelSelectionfly  the parachute stages
public static class Program {
	const float frame = 0.02f;

	static string built;
	static int sceneFrame;
	static int stageSelections;
	static bool done;

	static MenuScript2 menu;
	static LevelSelectionunlimited levels;
	static LevelSelection stages;
	static Movedragon dragon;
	static Health soldier;
	static GameObject sword;
	static GameObject terrain;
	static int killedAt;
	static int tookOffAt;
	static Movewithoutparameter parachutist;
	static Collider landing;
	static bool landed;

	public static void Main (string[] args) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (args.Length > 0) {
			Application.LoadLevel (args[0]);
			Engine.Step (frame);
		}
		for (int i = 1; i <= 10000 && !done; i++) {
			if (built != Application.loadedLevelName)
				Build (Application.loadedLevelName);
			Act ();
			Engine.Step (frame);
			sceneFrame++;
			if (i % 50 == 0 || done)
				Status ();
		}
	}

	static void Build (string scene) {
		built = scene;
		sceneFrame = 0;
		Scenes.texts.Clear ();
		dragon = null;
		parachutist = null;
		terrain = Scenes.Tagged ("Terrain", "Terrain");
		if (scene == "") {
			menu = Scenes.Menu ();
		} else if (scene == "LevelSelection") {
			levels = Scenes.LevelSelection ();
		} else if (scene == "Level1") {
			dragon = Scenes.Dragon (0, 0);
			Level1 level = Scenes.Make ("Level1").AddComponent<Level1> ();
			level.enemyDie = Scenes.Text ("EnemyDie");
			level.LC = Scenes.Text ("LC");
			EnemyScript front = Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (-5, 0, 25), new Vector3 (5, 0, 25)), 0, 20);
			soldier = front.GetComponent<Health> ();
			sword = front.transform.FindChild ("Sword").gameObject;
			Scenes.Soldier (dragon.transform, Scenes.Path (new Vector3 (40, 0, 60), new Vector3 (60, 0, 60), new Vector3 (60, 0, 80)), 40, 60);
			Scenes.Sheep (dragon.transform, Scenes.Path (new Vector3 (-35, 0, 20), new Vector3 (-45, 0, 20), new Vector3 (-45, 0, 0)), -35, 0);
			GameObject camera = Scenes.Make ("Camera", 0, 5, -10);
			camera.AddComponent<Camera> ();
			camera.AddComponent<SmoothFollowCSharp> ().target = dragon.transform;
		} else if (scene == "LevelSelectionfly") {
			stages = Scenes.StageSelection ();
			stageSelections++;
		} else if (scene == "sc1") {
			parachutist = Scenes.Parachutist (0, 30, 0);
			landing = Scenes.Tagged ("Landing", "parkhere", 0, 0, 60).AddComponent<Collider> ();
			landing.isTrigger = true;
			landing.radius = 3;
			landed = false;
		} else {
			Console.WriteLine ("The scene " + scene + " is not built here.");
			done = true;
		}
	}

	static void Act () {
		if (built == "" && sceneFrame == 25)
			Tap (menu, "play");
		else if (built == "LevelSelection" && sceneFrame == 25)
			Tap (levels, "down1");
		else if (built == "LevelSelection" && sceneFrame == 50)
			Tap (levels, "play");
		else if (built == "Level1")
			PlayLevel1 ();
		else if (built == "LevelSelectionfly" && stageSelections == 1 && sceneFrame == 25)
			Tap (stages, "down1");
		else if (built == "LevelSelectionfly" && stageSelections > 1 && sceneFrame == 5)
			done = true;
		else if (built == "sc1")
			PlayStage1 ();
	}

	// Walks at the soldier in front, breathes fire at it until it dies, then takes off and climbs.
	static void PlayLevel1 () {
		if (sceneFrame == 0)
			Touch (dragon, "OnCollisionEnter", terrain);
		if (soldier.helthEnemy > 0) {
			float distance = Vector3.Distance (dragon.transform.position, soldier.transform.position);
			dragon.JS.JoystickAxis = new Vector2 (0, distance > 12 ? 1 : 0);
			if (distance <= 12)
				Tap (dragon, "Fire");
			if (distance < 4.5f && sceneFrame % 50 == 0)
				dragon.gameObject.SendMessage ("OnTriggerEnter", sword.GetComponent<Collider> ());
			killedAt = sceneFrame;
		} else if (sceneFrame == killedAt + 50) {
			Tap (dragon, "Fly", dragon.flyBtn);
			tookOffAt = sceneFrame;
		} else if (tookOffAt > 0 && sceneFrame == tookOffAt + 1) {
			Touch (dragon, "OnCollisionExit", terrain);
		} else if (tookOffAt > 0 && sceneFrame < tookOffAt + 150) {
			Tap (dragon, "FlyUp", dragon.flyUpBtn);
		} else if (tookOffAt > 0) {
			done = true;
		}
	}

	// Glides to the landing spot, lets go of the stick inside it, and touches the ground.
	static void PlayStage1 () {
		Vector3 apart = parachutist.transform.position - landing.transform.position;
		bool over = apart.x * apart.x + apart.z * apart.z < landing.radius * landing.radius;
		parachutist.JS.JoystickAxis = new Vector2 (0, over || landed ? 0 : 1);
		if (over && !landed) {
			parachutist.gameObject.SendMessage ("OnTriggerEnter", landing);
			landed = true;
		} else if (landed && parachutist.transform.position.y > 0) {
			parachutist.transform.position = new Vector3 (parachutist.transform.position.x, 0, parachutist.transform.position.z);
			Touch (parachutist, "OnCollisionEnter", terrain);
		}
	}

	// A tap on a button sends its method to the receiver, while the button is enabled.
	public static void Tap (MonoBehaviour receiver, string method, EasyButton button = null) {
		if (button == null || button.enable)
			receiver.gameObject.SendMessage (method);
	}

	public static void Touch (MonoBehaviour receiver, string message, GameObject other) {
		receiver.gameObject.SendMessage (message, new Collision (other));
	}

	static void Status () {
		string line = "[" + built + "]";
		foreach (GUIText text in Scenes.texts) {
			if (text && text.enabled && !string.IsNullOrEmpty (text.text))
				line += " " + text.name + "=\"" + text.text + "\"";
		}
		MonoBehaviour player = dragon ? (MonoBehaviour)dragon : parachutist;
		if (player) {
			Vector3 at = player.transform.position;
			float health = dragon ? dragon.playerHealth : parachutist.playerHealth;
			line += string.Format (" player ({0:F1}, {1:F1}, {2:F1}) health {3:F1}", at.x, at.y, at.z, health);
		}
		if (stages) {
			line += " open stages:";
			GameObject[] buttons = { stages.btn1, stages.btn2, stages.btn3, stages.btn4, stages.btn5, stages.btn6 };
			for (int i = 0; i < buttons.Length; i++) {
				if (buttons[i] && buttons[i].activeSelf)
					line += " " + (i + 1);
			}
		}
		Console.WriteLine (line + " kills " + Health.countEnemyDeath);
	}
}
