// Stand-in for FingerGestures' TapGesture (touch gesture library): delivered with SendMessage("OnTap") and
// ("OnDoubleTap").
public class TapGesture : Gesture
{
}
