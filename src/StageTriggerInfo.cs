/*
 * Plain data record for one stage trigger: time, destroy rate, building key, spawn details,
 * position, team and message.
 */
using UnityEngine;

public class StageTriggerInfo
{
	public float m_Time;
	public float m_DestroyRate;
	public int m_DestroyBDUniqueKey;
	public int m_EnvObjIndex;
	public int m_MakeSoldierIndex;
	public int m_MakeSoldierLevel;
	public int m_MakeSoldierCount;
	public Vector3 m_Position;
	public TeamType m_eTeamType;
	public int m_nMessageIndex;
}
