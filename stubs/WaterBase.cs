// Stand-in for the standard water's base renderer (WaterBase): not the real asset. It draws
// nothing; it keeps the tile and camera it was last given.
using UnityEngine;

public class WaterBase : MonoBehaviour {
	public Transform tile;
	public Camera tileCamera;

	public void WaterTileBeingRendered (Transform tr, Camera currentCam) {
		tile = tr;
		tileCamera = currentCam;
	}
}
