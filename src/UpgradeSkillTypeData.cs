/*
 * Inspector tag that gives an upgrade button its SKILL_TYPE and group number.
 */
using UnityEngine;

public class UpgradeSkillTypeData : MonoBehaviour {
	public SKILL_TYPE m_SkillType;
	public int m_nGroup;
}
