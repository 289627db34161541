// Stand-in for NGUI's UISlider: a progress bar holding a value from 0 to 1 (full by default).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value = 1f;
}
