// Stand-in for NGUI's UISprite: an atlas sprite widget, known by its sprite name.
public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}
