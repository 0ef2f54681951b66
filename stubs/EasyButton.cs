// Stand-in for the touch controls' button (EasyButton): not the real package. A tap is the host's
// SendMessage of the button's method to its receiver, given only while enable is true.
using UnityEngine;

public class EasyButton : MonoBehaviour {
	public bool enable = true;
}
