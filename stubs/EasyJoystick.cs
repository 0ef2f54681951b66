// Stand-in for the touch controls' joystick (EasyJoystick): not the real package. The host sets
// JoystickAxis where a thumb would push the stick.
using UnityEngine;

public class EasyJoystick : MonoBehaviour {
	public Vector2 JoystickAxis;
}
