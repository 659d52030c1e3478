// Stand-in for NGUI's UILabel (UI toolkit): keeps the text and font size the game sets.
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}
