// Stand-in for FingerGestures (touch gesture library): the finger and swipe-direction types its gestures carry.
using UnityEngine;

public static class FingerGestures
{
	public class Finger
	{
		public Vector2 Position;
	}

	public enum SwipeDirection { Right, Left, Up, Down, UpperLeftDiagonal, UpperRightDiagonal, LowerRightDiagonal, LowerLeftDiagonal }
}
