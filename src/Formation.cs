/*
 * Enemy formation record holding an ID, its EnemyInfo entries and the m_bCanOffest flag.
 */
using UnityEngine;

/* 怪物阵型 */
public struct Formation
{
	public int m_FormationID;
	public EnemyInfo[] m_EnemyInfo;
	public bool m_bCanOffest;
}
