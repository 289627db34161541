// Stand-in for NGUI's UI2DSprite: a widget drawing a 2D sprite; the upgrade window swaps its shader
// between normal and gray.
using UnityEngine;

public class UI2DSprite : UIWidget
{
	public Shader shader;
}
