// Stand-in for NGUI's UIPlayTween: plays tweens on click; the game only keeps a reference to it.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
}
