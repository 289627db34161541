/*
 * Animation-event handlers switch the label's Animator from a gem or candy price state to the free
 * state, using the Animator cached in Start.
 */
using UnityEngine;

public class UICurrencyAnim : MonoBehaviour 
{
    private Animator m_animator;

	void Start () 
	{
        m_animator = GetComponent<Animator>();
	}
    //event
    void GemAnimToFree()
    {
        m_animator.SetBool("gem", false);
        m_animator.SetBool("free", true);
    }
    //event
    void CandyAnimToFree()
    {
        m_animator.SetBool("candy", false);
        m_animator.SetBool("free", true);
    }
}
