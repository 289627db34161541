/*
 * Plays a sequence of full-screen logos and then loads the Main scene. Update advances a timer and
 * swaps textures when each has shown long enough, while OnGUI draws the current one.
 */
using UnityEngine;

public class LogoGUI : MonoBehaviour
{
    public Texture[] m_Logos;
    int currentLogoIndex;
    Texture currentTexture;
    public Texture BlackTexure;
    public Texture WhiteTexure;
    float currentTime;
    bool isLoading;
    public bool m_ShowLoadingBar=false;
    public float m_ADShowTime=2.0f;
    public float m_ADShowTime2=1.0f;
    float moveWidth;

    void Start()
    {
        // With no logos, currentTexture stays null, and Main still loads once the first interval
        // has passed.
        if (m_Logos.Length > 0)
        {
            currentLogoIndex = 0;
            currentTexture = m_Logos[0];
        }      
    }
	
	// Update is called once per frame
    void Update()
    {
        if (isLoading)
            return;

        if (currentTime >= m_ADShowTime)
        {
            currentTime = 0;
            currentLogoIndex++;
            // After the first switch, every later logo uses m_ADShowTime2; with the defaults and
            // three logos, they change at about 2 s and 3 s, and Main loads at about 4 s.
            m_ADShowTime = m_ADShowTime2;         
            if (!isLoading&&currentLogoIndex >= m_Logos.Length)
            {
                // Setting isLoading makes Update return early from now on, so LoadLevel is called
                // only once.
                isLoading = true;
                Application.LoadLevel("Main");
                Debug.Log("游戏进入Main场景");
            }
            else {
                currentTexture = m_Logos[currentLogoIndex];
            }
        }
        currentTime+=Time.deltaTime;
    }

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),currentTexture,ScaleMode.ScaleAndCrop,false);
    } 
}
