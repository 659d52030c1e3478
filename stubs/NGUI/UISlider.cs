// Stand-in for NGUI's UISlider (UI toolkit): a progress bar the player drags; the game sets and reads its
// value and numberOfSteps, and the scene wires onChange (all in UIProgressBar).
public class UISlider : UIProgressBar
{
}
