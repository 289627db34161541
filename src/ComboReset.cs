/*
 * Animation event that hides its object and returns it to the effect pool.
 */
using UnityEngine;

public class ComboReset : MonoBehaviour
{
    void OnAnim_ComboReset()
    {
        gameObject.SetActive(false);
        EffectManager.m_pInstance.RemoveEffect(gameObject);
    }
}
