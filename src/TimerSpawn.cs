/*
 * A one-shot delayed spawn. It holds a callback, grid numbers and a copy of enemy data, and the
 * owner must call UpdateTimer every frame. Once the time runs out it calls the callback, then
 * disables itself and drops its enemy data.
 */
using UnityEngine;
public class TimerSpawn
{
	//这个类实现延时创建怪物，并且可选择只可以被触发一次...这个类的实现是建立在被绑定的对象是每帧更新的情况下

	//三个属性，一个便于开启和关闭，一个挡在倒计时达到指定时间后需要进行的操作，第三个存储计时的变量，第四个存储存储时间
	private bool m_bEnable = true;
	private callFunc m_Func=null;
	private float m_fTimer = 0.0f;
	private float m_fIntervalTime = 0.0f;
     private int m_nHNum = -1;
    private int m_nVNum = -1;

    private EnemyInfo m_Info = null;


	//用于控制是否延时生成的标记，默认设置为true
	public bool m_bOnce = true;
	

	public TimerSpawn(callFunc func, float interTime, bool able, int HNum, int VNum, EnemyInfo kEnemyInfo)
	{
		//创建该类的时候将传进来的参数赋值，并且将记时器置零
		this.m_Func = func;
		this.m_fIntervalTime = interTime;
		this.m_bEnable = able;
		this.m_fTimer = 0.0f;
        this.m_nHNum = HNum;
        this.m_nVNum = VNum;

        // Copies only the type, move type and speed into a new object, so later edits to the
        // caller's EnemyInfo do not reach the spawn; kEnemyInfo must not be null.
        this.m_Info = new EnemyInfo();

        this.m_Info.m_EnemyType = kEnemyInfo.m_EnemyType;
        this.m_Info.m_MoveType = kEnemyInfo.m_MoveType;
        this.m_Info.m_MoveSpeed = kEnemyInfo.m_MoveSpeed;	
	}
	public void UpdateTimer()
	{
		if (!this.m_bEnable)
		{
			return;
		}

		this.m_fTimer += Time.deltaTime;
		// Time.deltaTime is scaled, so a time scale of 0 freezes the countdown. The test is
		// strict: an interval of 2 fires on the first update after 2 s.
		if (this.m_fTimer > this.m_fIntervalTime)
		{
			this.TriggerImmediately();
			
		}
	}

	public void SetEnable(bool able)
	{
		this.m_bEnable = able;
        this.m_fTimer = 0.0f;

        // After this, re-enabling the timer passes null enemy data to the callback.
        if (!able)
        {
            this.m_Info = null;
        }
	}



	public void TriggerImmediately()
	{
		
        if (this.m_Func != null)
        {
            this.m_Func(this.m_nHNum, this.m_nVNum, this.m_Info);
            MyDebug.Log("延时创建怪物~~~~~~~~~");

        }


		this.SetEnable(false);
	}



	public bool IsEnable()
	{
		return this.m_bEnable;
	}
	public delegate void callFunc(int HNum, int VNum, EnemyInfo kEnemyInfo);
}
