// Stand-in for NGUI's UISprite (UI toolkit): keeps the name of the atlas sprite the game shows.
public class UISprite : UIWidget
{
	public string spriteName = "";
}
