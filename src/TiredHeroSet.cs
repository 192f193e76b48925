/*
 * Pairs a hero's recovery info with the real-time clock value at which it was recorded.
 */
using UnityEngine;
using DataTable;

public class TiredHeroSet
{
	public WD_Struct.RecoveryHeroInfo RecoveryHeroInfo = new WD_Struct.RecoveryHeroInfo();
	public float StartTime;
}
