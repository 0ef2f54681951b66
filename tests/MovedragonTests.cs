using UnityEngine;
using Xunit;

public class MovedragonTests {
	public MovedragonTests () {
		Scene.Clear ();
	}

	[Fact]
	public void StickUpWalksForwardAtFive () {
		Movedragon dragon = Scenes.Dragon (0, 0);
		dragon.JS.JoystickAxis = new Vector2 (0, 1);
		Scene.Frames (50);
		Assert.Equal (5, dragon.transform.position.z, 3);
		Assert.Equal (0, dragon.transform.position.x, 3);
	}
}
