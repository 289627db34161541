/*
 * Builds every wave of one level up front from formation ID lists. The constructor parses the
 * normal and last formation range strings into ID lists and builds an index order for each list.
 * It then pairs StartWave and EndWave calls to fill the SpawnInfo array. StartWave takes the next
 * formation from GetFormation, gives the wave a random offset, speed and speed-change delay, and
 * copies the formation's enemies with those values added. currentSpawnWave is the shared cursor,
 * and only EndWave advances it. ChangeSpawnOrder can later shuffle the normal waves.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One enemy's grid position, spawn delay, type, movement types and speed, used both in formation
/// templates and in per-wave copies.
/// </summary>
public class EnemyInfo
{
	public int m_x ;
	public int m_y;
	public float m_WaitTime;  
	public ENEMY_TYPE m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_GIRL;
    public MOVE_TYPE m_MoveType = MOVE_TYPE.MOVE_LINE;

    public float m_WaitChangeSpeedTime;  //迟缓时间（是的敌人的速度逐渐加快））
    public MOVE_TYPE m_MoveType2;  //变速后的移动类型		
	public float m_MoveSpeed; //在当前waveIndex下，敌人的移动速度
	
	public EnemyInfo()
	{
		m_WaitTime = 0;
		m_EnemyType = ENEMY_TYPE.ENEMY_ZOMBIE_GIRL;
		m_MoveType = MOVE_TYPE.MOVE_LINE;
	}
  
    public void Init(int x, int y, ENEMY_TYPE kEnemyType, float kWaitTime, MOVE_TYPE kMoveType, float kWaitChangeSpeedTime, MOVE_TYPE kMoveType2, float kMoveSpeed)
	{
		m_x = x;
		m_y = y;
		m_EnemyType = kEnemyType;
		m_WaitTime = kWaitTime;
		m_MoveType = kMoveType;
		m_MoveSpeed = kMoveSpeed;
		m_WaitChangeSpeedTime = kWaitChangeSpeedTime;
		m_MoveType2 = kMoveType2;
	}
  

	/// <summary>
	/// Copies every field of the given enemy into this one.
	/// </summary>
	public void CopyEnemy(EnemyInfo kEnemyInfo)
	{
		m_x = kEnemyInfo.m_x;
		m_y = kEnemyInfo.m_y;
		m_EnemyType = kEnemyInfo.m_EnemyType;
		m_WaitTime = kEnemyInfo.m_WaitTime;
		m_MoveType = kEnemyInfo.m_MoveType;
		m_MoveSpeed = kEnemyInfo.m_MoveSpeed;
		m_WaitChangeSpeedTime = kEnemyInfo.m_WaitChangeSpeedTime;
		m_MoveType2 = kEnemyInfo.m_MoveType2;
	}
	
	public void SetMoveSpeed(float kMoveSpeed)
	{
		m_MoveSpeed = kMoveSpeed;
	}

}

/// <summary>
/// One wave: its formation, offset and per-wave enemy copies. The caller must set m_WaveMoveSpeed
/// and m_WaitChangeSpeedTime before InitEnemyInfo, because that method adds them to each enemy.
/// </summary>
public class SpawnInfo
{
	public int m_EnemyCount;
	public EnemyInfo[] m_EnemyInfo;
	public float m_WaveMoveSpeed; 
    public float m_WaitChangeSpeedTime;  //迟缓时间（是的敌人的速度逐渐加快）
	public int m_FormationPosOffset;  //波偏移
    public WAVE_TYPE m_WaveType;	//波次类型
	public Formation m_Formation;
	
	public SpawnInfo(WAVE_TYPE kWaveType, Formation kFormation, int kFormationOffset)
	{
		m_WaveType = kWaveType;
		m_Formation = kFormation;
		m_FormationPosOffset = kFormationOffset;
	}
	
	/// <summary>
	/// Builds new EnemyInfo objects, so the shared formation template is never changed. For
	/// example, a wave speed of 2 plus an enemy speed of 1.5 gives 3.5, and a wave delay of 0.5
	/// plus an enemy delay of 1 gives 1.5.
	/// </summary>
	public void InitEnemyInfo()
	{
		m_EnemyCount = m_Formation.m_EnemyInfo.Length;
		m_EnemyInfo = new EnemyInfo[m_EnemyCount];
		
		for (int i = 0; i < m_EnemyCount; i++)
		{
			m_EnemyInfo[i] = new EnemyInfo();
		}
		
		for (int i = 0; i < m_EnemyCount; i++)
		{
			EnemyInfo kEnemyInfo = m_Formation.m_EnemyInfo[i];
			m_EnemyInfo[i].Init(kEnemyInfo.m_x, kEnemyInfo.m_y, kEnemyInfo.m_EnemyType, kEnemyInfo.m_WaitTime, kEnemyInfo.m_MoveType, m_WaitChangeSpeedTime+kEnemyInfo.m_WaitChangeSpeedTime, kEnemyInfo.m_MoveType2, m_WaveMoveSpeed+kEnemyInfo.m_MoveSpeed);
		}
	}
	
	/// <summary>
	/// Replaces each enemy's speed with the value given, discarding the summed speed.
	/// </summary>
	public void SetWaveSpeed(float kWaveSpeed)
	{
		for (int i = 0; i < m_EnemyCount; i++)
		{
			m_EnemyInfo[i].SetMoveSpeed(kWaveSpeed);
		}
	}

}



public class LevelLogicInfo
{
	

	public int m_LevelID;
	public int m_EnemySpawnNum;  //level总共的波数
	public float m_TotalTime; //关卡总时间
	public float m_Frequency;  //从开始到结束，出波的频率
	public SpawnInfo[] m_SpawnInfo;
	
	/// <summary>
	/// Index of the next slot in m_SpawnInfo to fill.
	/// </summary>
	int currentSpawnWave;  
	public bool m_BossLevel; //标记当前关卡是否是BOSS关卡
	/// <summary>
	/// Range format: comma-separated IDs or inclusive "a-b" spans; "ALL" and "Survival" are special
	/// values.
	/// </summary>
	private string m_FormationRange = "0-10";				//正常阵型范围
	private string m_LastFormationRange = "5-10";		//击破阵型范围

	//波数列表
	private List<int> m_NormalWaveList;
	private List<int> m_LastWaveList;

	
	//乱序下标
	private int[] m_NormalIndex = null;
	/// <summary>
	/// Read cursors into the index arrays; GetFormation advances them and wraps them to zero.
	/// </summary>
	private int m_NormalIndexCount = 0;
	private int[] m_LastIndex = null;
	private int m_LastIndexCount = 0;
	
	float currentWaveEnemyWaitTime;   //当前波数内阵型出现的等待时间

    /// <summary>
    /// The lists must exist before parsing, and the index arrays must exist before StartWave calls
    /// GetFormation. In survival mode the level gets kSpawnNum normal waves. Otherwise it gets one
    /// wave per list entry, normal waves first. Extra waves log an error and leave their slots
    /// unchanged, and too few waves leave null slots.
    /// </summary>
    public LevelLogicInfo(int kLevelID, int kSpawnNum, string kFormationRange, string kLastFormationRange, float kTotalTime)
	{
		m_LevelID = kLevelID;
		m_EnemySpawnNum = kSpawnNum;
		m_SpawnInfo = new SpawnInfo[m_EnemySpawnNum];
		currentSpawnWave = 0;
		m_FormationRange = kFormationRange;
		m_LastFormationRange = kLastFormationRange;
		m_TotalTime = kTotalTime;
		
		InitFormationList();
		InitNormalFormationRange();
		InitLastFormationRange();
		
		m_NormalIndexCount = 0;
		m_LastIndexCount = 0;
		if (kLastFormationRange.Equals("Survival"))
		{
			for (int i = 0; i < m_EnemySpawnNum; i++)
			{
				StartWave(WAVE_TYPE.WAVE_NORMAL);
				EndWave();
			}
		}
		else
		{
			for (int i = 0, iCount = m_NormalWaveList.Count; i < iCount; i++)
			{
				StartWave(WAVE_TYPE.WAVE_NORMAL);
				EndWave();
			}
			
			for (int i = 0, iCount = m_LastWaveList.Count; i < iCount; i++)
			{
				StartWave(WAVE_TYPE.WAVE_LAST);
				EndWave();
			}
		}


	}
    
	
	public int GetNormalListCount()
	{
		return m_NormalWaveList.Count;
	}
	/**
	 * 生成波次种类乱序
	 */
	public void ChangeSpawnOrder ()
	{
		// Returns at once in survival mode.
		if(GameRunningData.m_pInstance.m_bIsSurvivalMode)
		{
			return;
		}
		// Makes m_EnemySpawnNum/3+1 random swaps, so 10 waves give 4 swaps. Both indices are drawn
		// below the normal-list count, so the last waves stay at the end.
		for (int i = 0, kCount = m_EnemySpawnNum / 3 + 1; i < kCount; i++)
		{
			Random.seed = System.Guid.NewGuid().GetHashCode();
			int first = Random.Range(0, m_NormalWaveList.Count);
			SpawnInfo spawnInfo = m_SpawnInfo[first];
			
			int second = Random.Range(0, m_NormalWaveList.Count);
			m_SpawnInfo[first] = m_SpawnInfo[second];
			m_SpawnInfo[second] = spawnInfo;
		}
	}
	
	private void InitFormationList()
	{
		m_NormalWaveList = new List<int>();
		m_LastWaveList = new List<int>();
		
		m_NormalWaveList.Clear();
		m_LastWaveList.Clear();
	}

	/// <summary>
	/// Appends the first SURVIVAL_WAVES entries of the static survival range.
	/// </summary>
	private void  AddFormationToSurvivalList(List<int>	kWaveList)
	{
		for (int i = 0; i < LevelStaticData.SURVIVAL_WAVES; i++)
		{
			kWaveList.Add(LevelStaticData.m_SurvivalFormationRange[i]);
		}
	}
	
	/// <summary>
	/// For example, "0-3,7" adds 0, 1, 2, 3 and 7; the end of each span is included by the +1.
	/// "Survival" adds nothing. Text that is not a number makes int.Parse throw.
	/// </summary>
	private void AddToWaveList(string kFormationRange, List<int> kWaveList)
	{
		if (kFormationRange.Equals("ALL"))
		{	
			AddFormationToSurvivalList(kWaveList);
		}
		else if (kFormationRange.Equals("Survival"))
		{
		}
		else
		{
			string[] arr = kFormationRange.Split(',');
			for (int i = 0; i < arr.Length; i++)
			{
				if (arr[i].Contains("-"))
				{
					string[] vals = arr[i].Split('-');
					int start = int.Parse(vals[0]);
					int end = int.Parse(vals[1]) + 1;
					for (int j = start; j < end; j++)
					{
						kWaveList.Add(j);
					}
				}
				else 
				{
					kWaveList.Add(int.Parse(arr[i]));
				}
			}

		}
	}

	private void SwapIndex(ref int kLindex, ref int kRindex)
	{
		int tempIndex = kLindex;
		kLindex	= kRindex;
		kRindex = tempIndex;
	}

	/// <summary>
	/// Starts from the identity order and makes ten random swaps. This is only a partial shuffle,
	/// and drawing the same position twice leaves it unchanged.
	/// </summary>
	private void RandomListIndex()
	{
		int kCount = m_NormalWaveList.Count;
		
		m_NormalIndex = new int[kCount];
		for (int i = 0; i < kCount; i++)
		{
			m_NormalIndex[i] = i;
		}
		
		Random.seed = System.Guid.NewGuid().GetHashCode();
		for (int i = 0; i < 10; i++)
		{
			SwapIndex(ref m_NormalIndex[Random.Range(0, kCount)], ref m_NormalIndex[Random.Range(0, kCount)]);
		}
	}

	/// <summary>
	/// At i = 5, 10, … 100, makes three swaps inside positions i-5 to i-1. IDs are only shuffled
	/// within blocks of five and keep their rough order. The list needs at least 100 entries,
	/// because i = 100 touches positions 95 to 99.
	/// </summary>
	private void RandomSurvivalNormalIndex()
	{
		int kCount = m_NormalWaveList.Count;
		
		m_NormalIndex = new int[kCount];
		for (int i = 0; i < kCount; i++)
		{
			m_NormalIndex[i] = i;
		}
		
		Random.seed = System.Guid.NewGuid().GetHashCode();
		for (int i = 0; i < 101; i++)
		{
			if (i % 5 == 0 && i != 0)
			{
				for (int j = 0; j < 3; j++)
				{
					SwapIndex(ref m_NormalIndex[Random.Range(i - 5, i)], ref m_NormalIndex[Random.Range(i - 5, i)]);
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the last waves in list order, with no shuffle. An empty list leaves m_LastIndex null.
	/// </summary>
	private void RandomLastIndex()
	{
		int kCount = m_LastWaveList.Count;
		if (kCount == 0)
		{
			return;			
		}
		
		m_LastIndex = new int[kCount];
		for (int i = 0; i < kCount; i++)
		{
			m_LastIndex[i] = i;
		}
	}

	private void InitNormalFormationRange()
	{
		AddToWaveList(m_FormationRange, m_NormalWaveList);
		if (m_FormationRange.Equals("ALL"))
			RandomSurvivalNormalIndex();
		else
			RandomListIndex();
	}
		
	private void InitLastFormationRange()
	{
		AddToWaveList(m_LastFormationRange, m_LastWaveList);
		RandomLastIndex();
	}
	
	
	/// <summary>
	/// Refuses a slot past the end or a slot already filled. Speed and delay must be assigned
	/// before InitEnemyInfo sums them.
	/// </summary>
	public void StartWave(WAVE_TYPE kWaveType)
	{
		if (currentSpawnWave >= m_EnemySpawnNum)
		{
			Debug.LogError("currentSpawnWave >= m_SpawnInfo.Length in : " + m_LevelID);
			return;
		}	
		
		if (m_SpawnInfo[currentSpawnWave] != null)
		{
			Debug.LogError("in level " + m_LevelID + ", " + currentSpawnWave + " waveNumber is exist!!!!");
			return;
		}

		currentWaveEnemyWaitTime = 0;
		m_SpawnInfo[currentSpawnWave] = new SpawnInfo(kWaveType, GetFormation(kWaveType), Random.Range(Common.FORMATION_OFFSET_MIN, Common.FORMATION_OFFSET_MAX + 1));
		m_SpawnInfo[currentSpawnWave].m_WaveMoveSpeed = Random.Range(Common.WAVE_MOVE_SPEED_MIN, Common.WAVE_MOVE_SPEED_MAX);
		m_SpawnInfo[currentSpawnWave].m_WaitChangeSpeedTime = Random.Range(Common.WAIT_CHANGESPEED_TIME_MIN, Common.WAIT_CHANGESPEED_TIME_MAX);
		m_SpawnInfo[currentSpawnWave].InitEnemyInfo();
	}
	
	/// <summary>
	/// kWaveId is 1-based, so wave 1 is slot 0. Only the upper bound is checked.
	/// </summary>
	public void SetWaveSpeed(int kWaveId, float kWaveSpeed)
	{
		int iIndex = kWaveId - 1;
		if (iIndex >= m_EnemySpawnNum)
		{
			Debug.LogError("kWaveId >= m_EnemySpawnNum");
			Debug.LogError("当前关卡是 : " + m_LevelID);
			return;
		}
		m_SpawnInfo[iIndex].SetWaveSpeed(kWaveSpeed);
	}
	
	private Formation GetFormation(WAVE_TYPE kWaveType)
	{
		// Boss waves draw from the normal list. With 3 entries, successive calls use index
		// positions 0, 1, 2, 0.
		if (kWaveType == WAVE_TYPE.WAVE_NORMAL || kWaveType == WAVE_TYPE.WAVE_BOSS)
		{
			Formation kFormation = FormationStaticInfo.GetInstance().GetFormationByID(m_NormalWaveList[m_NormalIndex[m_NormalIndexCount]]);
			m_NormalIndexCount++;
			if (m_NormalIndexCount == m_NormalWaveList.Count)
			{
				m_NormalIndexCount = 0;
			}
			return kFormation;
		}
		else 
		{
			Formation kFormation = FormationStaticInfo.GetInstance().GetFormationByID(m_LastWaveList[m_LastIndex[m_LastIndexCount]]);
			m_LastIndexCount++;
			if (m_LastIndexCount == m_LastWaveList.Count)
			{
				m_LastIndexCount = 0; 
			}
			return kFormation;
		}
	}

	/// <summary>
	/// Advances the cursor even when StartWave returned early.
	/// </summary>
	public void EndWave()
	{
		currentSpawnWave++;
		currentWaveEnemyWaitTime = 0;
	}
	
	/// <summary>
	/// Adds to the wait time; StartWave and EndWave reset it to zero.
	/// </summary>
	public void Wait(int addTime)
	{
		currentWaveEnemyWaitTime += addTime;
	}
	
	/// <summary>
	/// Logs an error when the number of EndWave calls differs from the number of slots.
	/// </summary>
	public void CheckLevelData()
	{
		if (currentSpawnWave != m_SpawnInfo.Length)
		{
			Debug.LogError("currentSpawnWave:" + currentSpawnWave + " !=  m_SpawnInfo.Length:" + m_SpawnInfo.Length + " in level " + m_LevelID);
			return;
		}
    }
}
