/*
 * Holds two plain data containers. ShakeInfo keeps shake settings and shake state, and
 * HideInInspector hides the state fields in the Unity Inspector while scale, duration and restart
 * time stay editable. VisitUserData keeps a visited user's profile, with building and hero lists
 * that start as empty instances.
 */
using UnityEngine;

namespace Global
{
	[System.Serializable]
	public class ShakeInfo
	{
		public float ShakeScale = 0.2f;
		[HideInInspector] public float ShakeDecay = 0.001f;
		public float ShakeDuration = 0.2f;

		[HideInInspector] public Vector3 OriginPosition;
		[HideInInspector] public Quaternion OriginRotation;
		[HideInInspector] public float ShakeIntensity;
		[HideInInspector] public float ShakeStartTime;
		public float ShakeRestartableTime;
		[HideInInspector]	public bool IsShaking;
	}

	public class VisitUserData
	{
		public long			VisitUserSeq				= 0;
		public byte			VisitServerSeq				= 0;
		
		// BOT 정보
		public byte			IsBot						= 0;
		public int			VisitUserImageIndex			= 0;

		public string		VisitUserNickName;
		public short		VisitUserLevel				= 0;
		public int			VisitUserBattlePoint		= 0;
		/// <summary>
		/// Starts null, unlike the two lists below, so readers must check it before use.
		/// </summary>
		public WD_Struct.LeaderHeroInfo VisitUserLeaderHeroInfo = null;
		public WD_Struct.VisitBuildingList VisitUserBuildingList = new WD_Struct.VisitBuildingList();
		public WD_Struct.VisitHeroList VisitUserHeroList = new WD_Struct.VisitHeroList();
		/// <summary>
		/// Starts at FRIEND_DELETED ("not friends") until the friend relation is known.
		/// </summary>
		public WD_Define.FRIEND_STATE VisitUserFriendState	= WD_Define.FRIEND_STATE.FRIEND_DELETED;
	}
}
