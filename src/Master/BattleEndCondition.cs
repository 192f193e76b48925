using System;
using UnityEngine;


namespace Master
{
	[Serializable]
	public class BattleEndCondition
	{
		public bool		CheckTimeOver			= true;
		/// <summary>
		/// Destruction percentage that ends the battle, here 51.
		/// </summary>
		public float	CheckDestoryPercentage	= 51.0f;
		public bool		CheckEnemyAllKill		= true;	// 상대의 모든 유닛이 죽었을떄
        public bool CheckAllyAllKill = true;	// 나의 모든 유닛이 죽었을 때
        public bool CheckHeroDie = true;		// 영웅이 한명이라도 죽은 경우..
        public bool CheckDestroyEnemyCityhall = true;	// 상대방의 시청이 무너짐
    }
}
