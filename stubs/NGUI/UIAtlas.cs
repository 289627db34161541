// Stand-in for NGUI's UIAtlas: a sprite atlas; only its pixel size is set by the game.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public float pixelSize = 1f;
}
