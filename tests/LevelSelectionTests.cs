using UnityEngine;
using Xunit;

public class LevelSelectionTests {
	public LevelSelectionTests () {
		Scene.Clear ();
	}

	[Fact]
	public void PlayKeepsTheLoadingPageOverTheStageButtons () {
		PlayerPrefs.SetInt ("unlockedlevel", 2);
		LevelSelection selection = Scenes.StageSelection ();
		Scene.Frames (1);
		selection.gameObject.SendMessage ("play");
		Scene.Frames (2);
		Assert.True (selection.lodingpage.activeSelf);
		Assert.False (selection.btn1.activeSelf);
		Assert.False (selection.btn2.activeSelf);
		Assert.False (selection.btn3.activeSelf);
	}
}
