/*
 * Log passes messages to the Unity console only while the static m_bIsOpen is true, and it starts
 * false.
 */
using UnityEngine;

public class MyDebug : MonoBehaviour
{


    static bool m_bIsOpen = false;
	// Use this for initialization
	void Start()
	{

	}

    // Update is called once per frame
	void Update()
	{

	}

    public static void Log(string message)
    {
        if (m_bIsOpen)
        {
            Debug.Log(message);
        }
    }
}
