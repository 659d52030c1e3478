// Stand-in for FingerGestures' SwipeGesture (touch gesture library): delivered with SendMessage("OnSwipe");
// adds the direction of the swipe.
public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction;
}
