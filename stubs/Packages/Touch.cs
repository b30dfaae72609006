// Stand-in for the touch package the scripts use (not the package): the gesture that the host hands
// to On_Swipe, On_SwipeEnd and On_TouchStart.
using UnityEngine;

public enum SwipeDirection { None, Left, Right, Up, Down }

public class Gesture {
	public SwipeDirection swipe;
	public Vector3 position;
}
