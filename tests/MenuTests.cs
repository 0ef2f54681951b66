/*
 * Taps the buttons of the main menu, the six-stage selection and the level selection. It checks
 * which objects show, what is saved to PlayerPrefs and which scene Application reports as loaded
 * one frame later.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	public MenuTests () {
		Scene.Clear ();
	}

	[Fact]
	public void MenuPlayShowsLoadingAndLoadsLevelSelection () {
		MenuScript2 menu = Scenes.Menu ();
		Scene.Frames (1);
		// Scene.Output collects what the tap writes to the console, where Debug.Log, and the
		// activity indicator through it, print.
		string log = Scene.Output (() => Program.Tap (menu, "play"));
		Assert.True (menu.loadingobj.activeSelf);
		Assert.False (menu.btnplaynight.activeSelf);
		Assert.Contains ("Call The Load", log);
		Assert.Contains ("Activity indicator shown", log);
		Scene.Frames (1);
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.True (menu);
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (1, 2)]
	[InlineData (2, 3)]
	[InlineData (3, 4)]
	[InlineData (4, 5)]
	[InlineData (5, 6)]
	[InlineData (6, 6)]
	[InlineData (7, 6)]
	[InlineData (8, 6)]
	public void SavedProgressOpensTheStagesAfterIt (int progress, int open) {
		// The open stages are the saved progress plus one, capped at six: progress 2 opens stages
		// 1 to 3 and locks stages 4 to 6. Stage 1 has no lock, hence the null.
		PlayerPrefs.SetInt ("unlockedlevel", progress);
		LevelSelection selection = Scenes.StageSelection ();
		Scene.Frames (2);
		GameObject[] buttons = { selection.btn1, selection.btn2, selection.btn3, selection.btn4, selection.btn5, selection.btn6 };
		GameObject[] locks = { null, selection.btn2lock, selection.btn3lock, selection.btn4lock, selection.btn5lock, selection.btn6lock };
		for (int stage = 1; stage <= 6; stage++) {
			Assert.Equal (stage <= open, buttons[stage - 1].activeSelf);
			if (stage > 1)
				Assert.Equal (stage > open, locks[stage - 1].activeSelf);
		}
	}

	[Fact]
	public void StagePlayKeepsTheLoadingPageOverTheStageButtons () {
		PlayerPrefs.SetInt ("unlockedlevel", 2);
		LevelSelection selection = Scenes.StageSelection ();
		Scene.Frames (1);
		Program.Tap (selection, "play");
		// Two frames pass, so a frame after the tap does not bring the stage buttons or the home
		// button back.
		Scene.Frames (2);
		Assert.True (selection.lodingpage.activeSelf);
		Assert.False (selection.btn1.activeSelf);
		Assert.False (selection.btn2.activeSelf);
		Assert.False (selection.btn3.activeSelf);
		Assert.False (selection.home1.activeSelf);
	}

	/// <summary>
	/// Stages 1 and 5 have scenes of their own, sc1 and sc2, and every other stage loads sc3.
	/// </summary>
	[Theory]
	[InlineData (1, "sc1")]
	[InlineData (2, "sc3")]
	[InlineData (3, "sc3")]
	[InlineData (4, "sc3")]
	[InlineData (5, "sc2")]
	[InlineData (6, "sc3")]
	public void ChoosingAStageSavesItAndLoadsItsScene (int stage, string scene) {
		LevelSelection selection = Scenes.StageSelection ();
		Scene.Frames (1);
		Program.Tap (selection, "down" + stage);
		Scene.Frames (1);
		Assert.Equal (stage, PlayerPrefs.GetInt ("selectedlevel"));
		Assert.Equal (scene, Application.loadedLevelName);
	}

	[Fact]
	public void LevelPlayLoadsTheChosenLevelAndOutlivesTheLoad () {
		LevelSelectionunlimited selection = Scenes.LevelSelection ();
		Scene.Frames (1);
		Program.Tap (selection, "down3");
		Program.Tap (selection, "play");
		// The loading page shows as soon as Play is tapped; the saved level and the load come one
		// frame later.
		Assert.True (selection.lodingpage.activeSelf);
		Assert.False (selection.btn1.activeSelf);
		Scene.Frames (1);
		Assert.Equal (3, PlayerPrefs.GetInt ("level"));
		Assert.Equal ("Level3", Application.loadedLevelName);
		Assert.True (selection);
	}

	[Fact]
	public void LevelPlayWithNoChoiceLoadsLevel1 () {
		LevelSelectionunlimited selection = Scenes.LevelSelection ();
		Scene.Frames (1);
		// With no down tap first, the chosen level defaults to 1.
		Program.Tap (selection, "play");
		Scene.Frames (1);
		Assert.Equal ("Level1", Application.loadedLevelName);
	}
}
