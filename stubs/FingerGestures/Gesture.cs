// Stand-in for FingerGestures' Gesture (touch gesture library): the object under the gesture and the fingers
// that made it, as the OnTap / OnDoubleTap / OnSwipe handlers read them.
using System.Collections.Generic;
using UnityEngine;

public class Gesture
{
	public GameObject Selection;
	public List<FingerGestures.Finger> Fingers = new List<FingerGestures.Finger>();
}
