/*
 * Drives two parachute controllers through steps of 0.02 seconds and checks what they produce.
 * Moveparasuit is checked for forward speed, turning, button states and hiding the parachute after
 * landing. Movewithoutparameter is checked for each stage's goal, its result text, the saved
 * unlocked level, the scene changes and the sc3 pools. Each test starts from Scene.Clear, builds
 * its objects with the Scenes helpers and then steps frames. The stage is written to selectedlevel
 * before the parachutist is built.
 */
using UnityEngine;
using Xunit;

public class ParachuteTests {
	/// <summary>
	/// xUnit makes a new instance for every test, so each test starts on an empty test level with
	/// statics and saved progress at zero.
	/// </summary>
	public ParachuteTests () {
		Scene.Clear ();
	}

	/// <summary>
	/// Builds a glider at height 30 with a parasuit child two units above it, which the tests later
	/// find by that name, and gives it a joystick, a GO text and three buttons.
	/// </summary>
	static Moveparasuit Glider () {
		GameObject man = Scenes.Make ("Parachutist", 0, 30, 0);
		Scenes.Make ("parasuit", 0, 32, 0, man.transform);
		Moveparasuit move = man.AddComponent<Moveparasuit> ();
		move.JS = Scenes.Make ("Joystick").AddComponent<EasyJoystick> ();
		move.GO = Scenes.Text ("GO");
		move.flyBtn = Scenes.Make ("FlyButton").AddComponent<EasyButton> ();
		move.flyUpBtn = Scenes.Make ("FlyUpButton").AddComponent<EasyButton> ();
		move.flyDownBtn = Scenes.Make ("FlyDownButton").AddComponent<EasyButton> ();
		return move;
	}

	/// <summary>
	/// Fifty frames of 0.02 s make one second, so the z reached is the forward speed per second: 28
	/// with the stick centred, 58 at full forward and 5 at full back.
	/// </summary>
	[Theory]
	[InlineData (0, 28)]
	[InlineData (1, 58)]
	[InlineData (-1, 5)]
	public void GlidesForwardAtTheStickSpeed (float stick, float speed) {
		Moveparasuit glider = Glider ();
		glider.JS.JoystickAxis = new Vector2 (0, stick);
		Scene.Frames (50);
		Assert.Equal (speed, glider.transform.position.z, 2);
	}

	[Fact]
	public void OnTerrainItTurnsNoMoreAndHidesTheParachuteASecondLater () {
		Moveparasuit glider = Glider ();
		// One second of full sideways stick turns the glider to a yaw of 60 degrees.
		glider.JS.JoystickAxis = new Vector2 (1, 0);
		Scene.Frames (50);
		Assert.Equal (60, glider.transform.eulerAngles.y, 2);
		// Tapping Fly disables the Fly button and enables the up and down buttons.
		Program.Tap (glider, "Fly");
		Assert.False (glider.flyBtn.enable);
		Assert.True (glider.flyUpBtn.enable && glider.flyDownBtn.enable);
		Program.Touch (glider, "OnCollisionEnter", Scenes.Tagged ("Ground", "Terrain"));
		// After it touches Terrain, the parachute is still shown at 45 frames (0.9 s) and hidden
		// by 55 frames (1.1 s), and the glider then stays in place.
		Scene.Frames (45);
		Assert.True (glider.transform.FindChild ("parasuit").gameObject.activeSelf);
		Scene.Frames (10);
		Assert.False (glider.transform.FindChild ("parasuit").gameObject.activeSelf);
		Vector3 stopped = glider.transform.position;
		Scene.Frames (10);
		Scene.Near (stopped, glider.transform.position);
	}

	static Movewithoutparameter Parachutist (int stage) {
		// The stage comes from saved preferences, so it must be set before the parachutist is
		// made.
		PlayerPrefs.SetInt ("selectedlevel", stage);
		return Scenes.Parachutist (0, 30, 0);
	}

	[Fact]
	public void Stage1GlidesLandsOnTheSpotAndIsCleared () {
		Movewithoutparameter man = Parachutist (1);
		man.GO.text = "old";
		man.JS.JoystickAxis = new Vector2 (0, 1);
		Scene.Frames (50);
		// At stage 1 with full forward stick, one second shows the landing instruction, empties
		// the GO text and reaches z = 38.
		Assert.Equal ("land to given position", GameObject.Find ("lblinstruction").GetComponent<GUIText> ().text);
		Assert.Equal ("", man.GO.text);
		Assert.Equal (38, man.transform.position.z, 2);
		man.JS.JoystickAxis = new Vector2 ();
		Scene.Frames (1);
		// Entering the parkhere spot and then touching Terrain clears stage 1, hides the parachute
		// and saves 1 as the unlocked level within 55 frames.
		man.gameObject.SendMessage ("OnTriggerEnter", Scenes.Tagged ("Spot", "parkhere").AddComponent<Collider> ());
		Program.Touch (man, "OnCollisionEnter", Scenes.Tagged ("Ground", "Terrain"));
		Scene.Frames (55);
		Assert.False (man.transform.FindChild ("parasuit").gameObject.activeSelf);
		Assert.Equal ("Level Cleared", man.GO.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("unlockedlevel"));
		// The scene is still test after 110 more frames and has become LevelSelectionfly 20 frames
		// later.
		Scene.Frames (110);
		Assert.Equal ("test", Application.loadedLevelName);
		Scene.Frames (20);
		Assert.Equal ("LevelSelectionfly", Application.loadedLevelName);
	}

	/// <summary>
	/// Each row sends its contacts in order with Terrain last. Only the stage's own goal gives
	/// Level Cleared, and the saved unlocked level never drops: stage 1 with 4 already unlocked
	/// keeps 4.
	/// </summary>
	[Theory]
	[InlineData (1, "parkhere", 0, "Level Cleared", 1)]
	[InlineData (1, "parkhere", 4, "Level Cleared", 4)]
	[InlineData (2, "parkhere exit", 0, "GameOver", 0)]
	[InlineData (6, "water", 0, "Level Cleared", 6)]
	[InlineData (3, "openpoint", 0, "Level Cleared", 3)]
	[InlineData (4, "", 0, "GameOver", 0)]
	[InlineData (5, "openpoint2 stopcollider", 0, "GameOver", 0)]
	public void EachStageIsClearedOnlyByItsOwnGoal (int stage, string events, int unlocked, string result, int unlockedAfter) {
		PlayerPrefs.SetInt ("unlockedlevel", unlocked);
		Movewithoutparameter man = Parachutist (stage);
		// The parasuit hangs under the standing cowboy container, which starts inactive while the
		// sleeping one stays active.
		GameObject sleeping = Scenes.Make ("cowboycontainersleep", 0, 30, 0, man.transform);
		GameObject standing = Scenes.Make ("cowboycontainerstand", 0, 30, 0, man.transform);
		Scenes.Make ("parasuit", 0, 32, 0, standing.transform);
		standing.SetActive (false);
		Scene.Frames (1);
		// Each contact is both the tag and the name of its object. exit sends OnTriggerExit,
		// water, Terrain and stopcollider send collisions, and every other contact sends a trigger
		// entry.
		foreach (string contact in (events + " Terrain").Split (' ', System.StringSplitOptions.RemoveEmptyEntries)) {
			GameObject other = Scenes.Tagged (contact, contact);
			if (contact == "exit")
				man.gameObject.SendMessage ("OnTriggerExit", other.AddComponent<Collider> ());
			else if (contact == "water" || contact == "Terrain" || contact == "stopcollider")
				Program.Touch (man, "OnCollisionEnter", other);
			else
				man.gameObject.SendMessage ("OnTriggerEnter", other.AddComponent<Collider> ());
			// stopcollider shows Oops!Collide and sets drag to 0 straight away, before any frame
			// passes.
			if (contact == "stopcollider") {
				Assert.Equal ("Oops!Collide", man.GO.text);
				Assert.Equal (0, man.GetComponent<Rigidbody> ().drag);
			}
		}
		// openpoint swaps the sleeping cowboy for the standing one and sets drag to 1.35 at once.
		if (events == "openpoint") {
			Assert.False (sleeping.activeSelf);
			Assert.True (standing.activeSelf);
			Assert.Equal (1.35f, man.GetComponent<Rigidbody> ().drag, 3);
		}
		Scene.Frames (60);
		Assert.Equal (result, man.GO.text);
		Assert.Equal (unlockedAfter, PlayerPrefs.GetInt ("unlockedlevel"));
		// The parachute under the standing container is still active only in the stopcollider row.
		Assert.Equal (events.Contains ("stopcollider"), standing.transform.FindChild ("parasuit").gameObject.activeSelf);
	}

	[Theory]
	[InlineData (2)]
	[InlineData (3)]
	[InlineData (4)]
	[InlineData (6)]
	public void InSc3TheChosenStagesPoolShows (int stage) {
		// One frame lets the sc3 load take effect before the parachutist is made.
		Application.LoadLevel ("sc3");
		Scene.Frames (1);
		Movewithoutparameter man = Parachutist (stage);
		// The four pools start inactive and are assigned to the man's fields. One frame later,
		// only the pool named after the chosen stage is active.
		GameObject[] pools = { man.poolcontainerlevel2 = Scenes.Button ("Pool2", false), man.poolcontainerlevel3 = Scenes.Button ("Pool3", false),
			man.poolcontainerlevel4 = Scenes.Button ("Pool4", false), man.poolcontainerlevel6 = Scenes.Button ("Pool6", false) };
		Scene.Frames (1);
		foreach (GameObject pool in pools)
			Assert.Equal (pool.name == "Pool" + stage, pool.activeSelf);
	}
}
