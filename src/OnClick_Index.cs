/*
 * Holds one integer, index, set for each object in the Inspector.
 */
using UnityEngine;

public class OnClick_Index : MonoBehaviour
{
    public int index;
}
