/*
 * Sets Unity's global time scale and logs the new value.
 */
using UnityEngine;

public class TimeScaleToos
{
    
	public static  void SetTimeScale(float kTimeScale)
	{
		Time.timeScale = kTimeScale;
		
		Debug.Log("当前的游戏速度是：　" + kTimeScale);
	}
}
