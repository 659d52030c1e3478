/*
 * Nine screen anchor positions, row by row from upper left to lower right, numbered 0 to 8.
 */
using UnityEngine;

public enum ScreenPosition {
	UpperLeft,
	UpperMiddle,
	UpperRight,
	Left,
	Middle,
	Right,
	LowerLeft,
	LowerMiddle,
	LowerRight	
}
