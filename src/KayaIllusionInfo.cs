/*
 * Serializable settings with a time value, a prefab and its path, a count and three multipliers
 * defaulting to 1.
 */
using UnityEngine;
using EntitySystem;

using System;

using TBLDATA;

[System.Serializable]
public class KayaIllusionInfo
{
	public float	DestroyTime;

	public GameObject prefab;

	public string prefab_path;
	public int	IllusionCnt_1 = 1;

	public float	Mul_AP = 1.0f;
	public float	Mul_DP = 1.0f;
	public float	Mul_HP = 1.0f;
	
}
