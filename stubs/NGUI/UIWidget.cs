// Stand-in for NGUI's UIWidget: base of the UI widgets; keeps size and color, draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = Color.white;
}
