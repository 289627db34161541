/*
 * Stores one integer index on a GameObject, set in the Unity inspector.
 */
using UnityEngine;

public class ItemIndex : MonoBehaviour {

    public int m_ItemIndex;

}
