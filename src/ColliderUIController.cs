/*
 * Chartboost display and dismiss events reach this component only while it is enabled. Display
 * events call ShowCollider, dismiss events call CloseCollider, and both act on the shared
 * m_Collider.
 */
using UnityEngine;
using ChartboostSDK;

public class ColliderUIController: MonoBehaviour 
{
	public GameObject m_Collider;
	public static ColliderUIController m_pInstance; 
	#region MonoBehaviour 
	void Awake()
	{
		// The most recent instance to wake overwrites the static reference without any check.
		m_pInstance = this;
	}

	void OnEnable()
	{
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didDisplayMoreApps += didDisplayMoreApps;
		Chartboost.didDismissMoreApps += didDismissMoreApps;
	}

	
	void OnDisable()
	{
		// Removing exactly the handlers added in OnEnable stops the static Chartboost events from
		// calling this component after it is disabled.
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial; 
		Chartboost.didDisplayMoreApps -= didDisplayMoreApps;
		Chartboost.didDismissMoreApps -= didDismissMoreApps;
	}
									
	#endregion
	public void ShowCollider()
	{
		// If no collider is assigned, showing and closing both do nothing.
		if(m_Collider!= null)
		{
			m_Collider.SetActive(true);
		}
	}

	public void CloseCollider()
	{
		if(m_Collider!= null)
		{
			m_Collider.SetActive(false);
		}
	}

	// -------- Chartboost callbacks
	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
		// Either dismiss event hides the collider, whichever kind of screen showed it.
		CloseCollider();
	}
	
	void didDisplayInterstitial(CBLocation location) 
	{
		Debug.Log("didDisplayInterstitial: " + location);
		ShowCollider();
	}
	
	void didDismissMoreApps(CBLocation location) 
	{
		Debug.Log("didDismissMoreApps: " + location);
		CloseCollider();
	}
	
	void didDisplayMoreApps(CBLocation location) 
	{
		Debug.Log("didDisplayMoreApps: " + location);
		ShowCollider();
	}
	
	// -------- end Chartboost callbacks


}
