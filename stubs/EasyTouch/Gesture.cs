// Stand-in for the EasyTouch gesture library: the Gesture a touch gesture message carries.
using UnityEngine;

public class Gesture
{
	// The screen point where the gesture began.
	public Vector2 start;
}
