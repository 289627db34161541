/*
 * Draws a debug button in the top-left corner that, when pressed, erases every key and value saved
 * in PlayerPrefs.
 */
using UnityEngine;

public class DeleteAllProfile : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

//--------------------------------- ONGUI ---------------------------
    
    //清除所有的玩家数据
	void OnGUI()
	{
		if(GUI.Button(new Rect(0,0,100,60),"Clear All Data"))
		{
			PlayerPrefs.DeleteAll();
		}
	}
}
