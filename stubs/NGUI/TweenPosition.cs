// Stand-in for NGUI's TweenPosition: moves the object's local position between from and to over
// duration seconds of real time. Toggle plays forward from the start, otherwise turns the
// direction round; a duration of 0 snaps to the end on the next frame.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;

	private float m_fFactor = 0f;
	private bool m_bForward = true;
	private bool m_bPlaying = false;

	public void Toggle()
	{
		m_bForward = m_fFactor > 0f ? !m_bForward : true;
		m_bPlaying = true;
	}

	void Update()
	{
		if (!m_bPlaying)
		{
			return;
		}
		float fStep = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
		m_fFactor = Mathf.Min(1f, Mathf.Max(0f, m_fFactor + (m_bForward ? fStep : -fStep)));
		transform.localPosition = Vector3.Lerp(from, to, m_fFactor);
		m_bPlaying = m_fFactor > 0f && m_fFactor < 1f;
	}
}
