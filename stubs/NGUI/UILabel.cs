// Stand-in for NGUI's UILabel: a text widget; the host reads its text.
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
