// Stand-in for NGUI's UIScrollView: a scrollable panel; the game only keeps a reference to it.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
