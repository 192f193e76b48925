/*
 * Turns game events into log records and hands them to the SolriTroLog queue. Most event methods
 * first check IsWriteLog and then build two descriptions of the same event: readable text from
 * ExtraStringUtil, and a key/value JSON string from a wrapper. Both are passed with a behaviour
 * type to UserBehavior, which adds the player ID and queues one record in the "UserLogDaily"
 * database. Register, Login, AssetVariance, UseCoupon and the two real-money purchase methods also
 * write records straight to the "UserLogs" database. Totals such as current gold or crystal are
 * read from UserDataManager when each method runs. The Make* helpers fill caller arrays or lists
 * in fixed-size slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



/// <summary>
/// User 행동 로그 수집 Utility Class
/// </summary>
public class PjwdLogUtility
{

	public static bool USE_UNITY_LOG = false;

	/// <summary>
	/// LogDB 이름
	/// </summary>
	static string DB_NAME = "UserLogs";
	
	#region 행동 로그 항목 정의


	/// <summary>
	/// 페이스북 업로드 종류
	/// </summary>
	public enum FBShareType
	{
		/// <summary>
		/// Share_Facebook writes these members by name through ToString, so renaming a member
		/// changes the logged text. The numeric values are never written.
		/// </summary>
		Hero = 0,
		PlayerLevelUp = 1,
		Win_PvPDefence = 2,
	}

	/// <summary>
	/// Set by Login to the local clock right after the login record is queued. Because it is
	/// static, it holds the most recent login for the whole process, and it stays at its default
	/// when logging is disabled.
	/// </summary>
	static DateTime LoginTime;
	#endregion //행동 로그 항목 정의


	#region 로그 Util Interface
	/// <summary>
	/// Slot counts the Make* helpers work with. Each helper zeroes exactly this many slots and then
	/// writes one slot per source entry. An array passed in must therefore be at least as long as
	/// the larger of this count and the source list length, or an index error is thrown. For
	/// example, MakeBuyGemList clears indices 0 to 8 of kGemIndexes.
	/// </summary>
	public static int MAX_BUY_GEM_COUNT = 9;
	public static int MAX_BUY_HERO_COUNT = 10;
	public static int MAX_STAGE_HERO_COUNT = 3;
	public static int MAX_STAGE_SOLDIER_COUNT = 9;
	public static int MAX_SOLDIER_RECRUIT_COUNT = 4;

	/// <summary>
	/// 로그 사용 여부
	/// </summary>
	public static bool IsWriteLog()
	{
		// Reads the config singleton on every call, so a change to UseLog takes effect on the next
		// logging call with no re-initialisation. Each path in this class that queues a record
		// reaches this check, either directly or through UserBehavior.
		if( SolriTroConfigSetting.Instance.UseLog == false )
			return false;
		return true;
	}

	/// <summary>
	/// 등록
	/// </summary>
	public static void Register()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// OS 종류
		int OSType = (int)e_SolriTroLog_OSType.Android;
		// Starts as Android. It is switched to iOS for iPhone builds and the OSX player and
		// editor, so any other platform is reported as Android.
		if( Application.platform == RuntimePlatform.IPhonePlayer )
			OSType = (int)e_SolriTroLog_OSType.iOS;
		else if( Application.platform == RuntimePlatform.OSXPlayer )
			OSType = (int)e_SolriTroLog_OSType.iOS;
		else if( Application.platform == RuntimePlatform.OSXEditor )
			OSType = (int)e_SolriTroLog_OSType.iOS;

		// The register record holds the player ID, the OS code chosen above and this device's IP
		// address from Unity's Network API. It is serialised to JSON and queued in DB_NAME under
		// "Register". It does not pass through UserBehavior, so it has no behaviour type.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("PlayerID",GetPlayerID());
		json.Add("OSType",OSType);
		json.Add("IPAddress",Network.player.ipAddress);
		SolriTroLogData log = new SolriTroLogData(DB_NAME,"Register",json.ToString());
		// Each direct AddLog is guarded by a null check on the log singleton. If the log system
		// has no instance yet, the record just built is discarded without an error and is not kept
		// for later.
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);
	}

	/// <summary>
	/// 패치 시작
	/// </summary>
	public static void PatchStart(int nFileCount, float fTotalSize)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Produces the same two numbers twice. The readable form looks like "Count[3]
		// TotalSize[12.5]", and the JSON form uses the keys FileCount and TotalFileSize. Both
		// reach UserBehavior as Patch_Start.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Count["+nFileCount+"]"+" TotalSize["+fTotalSize+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("FileCount",nFileCount);
		json.Add("TotalFileSize",fTotalSize);
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Patch_Start,strUtil.ToString(),json.ToString());
		
	}

	/// <summary>
	/// 패치 종료
	/// </summary>
	public static void PatchEnd(int PatchTime,int nPatchFileCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Same pattern as PatchStart. With 4 files and a PatchTime of 30 the text reads "Count[4]
		// ElapsedTime[30]", and the JSON has FileCount 4 and PatchTime 30.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Count["+nPatchFileCount+"]"+" ElapsedTime["+PatchTime+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("FileCount",nPatchFileCount);
		json.Add("PatchTime",PatchTime);
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Patch_End,strUtil.ToString(),json.ToString());
		
	}

	/// <summary>
	/// PlayerID 리턴
	/// </summary>
	public static string GetPlayerID()
	{
		// Picks the ID source by login mode. With phone auto-login the session object supplies the
		// ID; otherwise the LoginID stored in GlobalData is returned. Every record that carries
		// PlayerID goes through here, so all of them use whatever these sources hold when the log
		// call runs.
		if(GlobalData.Instance.PhoneAutoLogin)
		{
			return SolriTroSession.GetInstance().GetPlayerID();
		}

		return GlobalData.Instance.LoginID;
	}

	/// <summary>
	/// 로그인
	/// </summary>
	public static void Login()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Same record shape as Register without the OS type. It is queued in DB_NAME under
		// "Login".
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("PlayerID",GetPlayerID());
		json.Add("IPAddress",Network.player.ipAddress);
		SolriTroLogData log = new SolriTroLogData(DB_NAME,"Login",json.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);

		// The timestamp is taken after the record is queued, and only when logging is enabled,
		// because the early return above skips this line.
		LoginTime = DateTime.Now;
	}

	/// <summary>
	/// 로그아웃
	/// </summary>
	public static void LogOut()
	{
	}

	/// <summary>
	/// 자원 변화 로깅
	/// </summary>
	public static void AssetVariance(WD_Struct.UserDataInfo kPrevData, SolriTroLogAsset.AssetVarianceType eType, string szExtra)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// This uses SolriTroJsonWrapper, not the LitJson wrapper used by most methods. Both expose
		// Add and ToString.
		SolriTroJsonWrapper json = new SolriTroJsonWrapper();
		// Writes the current totals of gold, mana stone, soul and crystal (crystal from GetCash),
		// plus the caller's type number and extra text, under "AssetVariances".
		// WriteUserChangeAsset then records the change relative to kPrevData. kPrevData must be a
		// snapshot taken before the change was applied; a snapshot taken afterwards makes every
		// difference zero.
		json.Add("PlayerID",GetPlayerID());
		json.Add("Gold",UserDataManager.Instance.GetGoldForLog());
		json.Add("Manastone",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("Soul",UserDataManager.Instance.GetSoulForLog());
		json.Add("Crystal",UserDataManager.Instance.GetCash());
		json.Add("Type",(int)eType);
		json.Add("Extra",szExtra);
		SolriTroLogData log = new SolriTroLogData(DB_NAME,"AssetVariances",json.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);

		// 자원 변화
		WriteUserChangeAsset(kPrevData);
	}

	/// <summary>
	/// Battle Point 변화
	/// </summary>
	public static void ChangeBattlePoint(string szPlayerID, string szEnemyID, int nTotalPoint, int nChangePoint)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// The player ID here comes from the caller, not from GetPlayerID, so whatever ID is passed
		// is stored as PlayerID. The record goes directly to "UserLogDaily" under "UserChangeBP"
		// and does not pass through UserBehavior.
		SolriTroJsonWrapper json = new SolriTroJsonWrapper();
		json.Add("PlayerID",szPlayerID);
		json.Add("EnemyID",szEnemyID);
		json.Add("TotalBP",nTotalPoint);
		json.Add("ChangedBP",nChangePoint);
		SolriTroLogData log = new SolriTroLogData("UserLogDaily","UserChangeBP",json.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);
	}
	
	/// <summary>
	/// 자원 변화량 로깅
	/// </summary>
	static void WriteUserChangeAsset(WD_Struct.UserDataInfo kPrevData)
	{
		// 자원 변화
		WD_Struct.UserDataInfo kCurrentData = UserDataManager.Instance.GetUserData();
		// Each difference is the current value minus the previous one, so gains are positive and
		// spends negative. For example, previous m_nGold 1000 and current 700 give -300.
		int nChangedManastone = kCurrentData.m_nGold - kPrevData.m_nGold;
		int nChangedCrystal = kCurrentData.m_nCrystal - kPrevData.m_nCrystal;
		int nChangedSoul = kCurrentData.m_nHeroAcquireExp - kPrevData.m_nHeroAcquireExp;
		int nChangedCash = kCurrentData.m_nZen - kPrevData.m_nZen;

		SolriTroJsonWrapper json = new SolriTroJsonWrapper();
		json.Add("PlayerID",GetPlayerID());
		// The keys are filled as follows: ChangedGold from the m_nGold difference,
		// ChangedManastone from m_nCrystal, ChangedSoul from m_nHeroAcquireExp, and ChangedCrystal
		// from m_nZen. This method has no IsWriteLog check of its own. Every caller in this class
		// (AssetVariance, Buy_InAppItem, Buy_BuilderItem) has already passed that check before
		// calling it.
		json.Add("ChangedGold",nChangedManastone);
		json.Add("ChangedManastone",nChangedCrystal);
		json.Add("ChangedSoul",nChangedSoul);
		json.Add("ChangedCrystal",nChangedCash);
		SolriTroLogData log2 = new SolriTroLogData("UserLogDaily","UserChangeAsset",json.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log2);
	}

	/// <summary>
	/// 유저 행동(주요하다고 생각되는 행동)
	/// </summary>
	public static void UserBehavior(SolriTroLogAsset.UserBehaviourType eType, string szExtra, string szExtra2)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Central sink for the event methods. It adds the player ID and the behaviour type number
		// to the caller's two strings and queues one "UserBehavior" record in "UserLogDaily".
		// szExtra is the readable text. szExtra2 is usually a JSON string produced by another
		// wrapper, and it is stored here as a string value. Because the IsWriteLog check is
		// repeated here, callers that skip their own check still log nothing when logging is off.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("PlayerID",GetPlayerID());
		// The enum is stored as its number. Renumbering or reordering UserBehaviourType therefore
		// changes how existing records must be read.
		json.Add("Type",(int)eType);
		json.Add("Extra",szExtra);
		json.Add("Extra2",szExtra2);
		SolriTroLogData log = new SolriTroLogData("UserLogDaily","UserBehavior",json.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);
	}

	/// <summary>
	/// 게임 시작
	/// </summary>
	public static void GameStart()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Appends one text entry for each connected sign-in channel, checked in the order Google
		// Play, Game Center, Facebook. A channel that is not connected adds nothing.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		// Google
		if( SolriTroSDKManager.Instance.IsConnectGooglePlay() )
		{
			// The channel enum's ToString gives its member name, so this entry reads like
			// "Type[GooglePlus] ID[...]", with the ID taken from the session for that channel.
			strUtil.Add("Type["+SolriTroChannel.GooglePlus.ToString()+"] "+
			            "ID["+SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.GooglePlus)+"]");
		}
		// Apple
		if( SolriTroSDKManager.Instance.IsConnectGameCenter() )
		{
			strUtil.Add("Type["+SolriTroChannel.AppleGameCenter.ToString()+"] "+
			            "ID["+SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.AppleGameCenter)+"]");
		}
		// Facebook
		if( SolriTroSDKManager.Instance.IsConnectFaceBook() )
		{
			strUtil.Add("Type["+SolriTroChannel.Facebook.ToString()+"] "+
			            "ID["+SolriTroSession.GetInstance().GetChannelID(SolriTroChannel.Facebook)+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		// The JSON keeps only the linked channel types ("0,1,3", see GetChannelType). The per-channel
		// IDs appear only in the text summary.
		json.Add("ChannelType",SolriTroSDKManager.Instance.GetChannelType());
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GameStart,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// Loading End
	/// </summary>
	public static void LoadingEnd(float fElapsedSec)
	{
	}

	/// <summary>
	/// 쿠폰 사용
	/// </summary>
	public static void UseCoupon(long nKey, WD_Struct.GiftInfoList kList)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Produces two records. The first is a UserBehavior record with the coupon key and one
		// numbered mailbox index per gift. The second is a separate "UseCoupon" record in DB_NAME
		// that holds only the coupon key.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Coupon["+nKey+"]");

		json.Add("CouponDBKey",nKey);
		// Gift keys are numbered from 1 with no separator: two gifts give MailBoxIndex1 and
		// MailBoxIndex2. With an empty gift list, the records carry only the coupon key.
		for( int i=0; i<kList.elementVector.Count; ++i )
		{
			WD_Struct.GiftInfo kInfo = kList.elementVector[i];
			strUtil.Add("Reward : MailBoxIndex["+kInfo.m_nMailBoxIndex+"]");
			json.Add("MailBoxIndex"+(i+1).ToString(),kInfo.m_nMailBoxIndex);
		}
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Use_Coupon,strUtil.ToString(),json.ToString());

		SolriTroLitJsonWrapper json2 = new SolriTroLitJsonWrapper();
		json2.Add("Coupon",nKey);
		SolriTroLogData log = new SolriTroLogData(DB_NAME,"UseCoupon",json2.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);
	}

	/// <summary>
	/// BuyGem List 찾기
	/// </summary>
	public static void MakeBuyGemList(WD_Struct.ItemInfoList kList, ref int[] kGemIndexes)
	{
		// Zeroes the first MAX_BUY_GEM_COUNT slots, then copies each item's m_nIndex into slots
		// from 0 in list order. Slots past the list length keep 0, and Item_Premiumshop_Gem skips
		// any slot that is 0 or less. The method writes into the existing array and never replaces
		// it.
		for( int i=0; i<MAX_BUY_GEM_COUNT; ++i )
			kGemIndexes[i] = 0;

		for( int i=0; i<kList.elementVector.Count; ++i )
			kGemIndexes[i] = kList.elementVector[i].m_nIndex;
	}

	/// <summary>
	/// BuyHero List 찾기
	/// </summary>
	public static void MakeBuyHeroList(WD_Struct.UserHeroList kList, ref int[] kHeroIndexes, ref long[] kHeroDBKeys)
	{
		// Clears the first MAX_BUY_HERO_COUNT slots of both arrays, then copies each hero's unit
		// index and DB key into the same position. Slots left at 0 are skipped by
		// Item_Premiumshop_Hero. Both arrays must be at least as long as the larger of 10 and the
		// list length.
		for( int i=0; i<MAX_BUY_HERO_COUNT; ++i )
		{
			kHeroIndexes[i] = 0;
			kHeroDBKeys[i] = 0L;
		}
		
		for( int i=0; i<kList.elementVector.Count; ++i )
		{
			kHeroIndexes[i] = kList.elementVector[i].m_nUnitIndex;
			kHeroDBKeys[i] = kList.elementVector[i].m_nUnitDBKey;
		}
	}

	/// <summary>
	/// 병력 구입 리스트 생성
	/// </summary>
	public static void MakeSoldierRecruitList(WD_Struct.SoldierInfoList kList, ref System.Collections.Generic.List<int> kSoldierIndexes, ref System.Collections.Generic.List<int> kSoldierCounts)
	{
		// Appends four zero placeholders to each list instead of clearing them. Positions 0 to 3
		// are those placeholders only when the lists arrive empty. Otherwise, existing entries
		// occupy positions 0 to 3 and are overwritten below.
		for( int i=0; i<MAX_SOLDIER_RECRUIT_COUNT; ++i )
		{
			kSoldierIndexes.Add( 0 );
			kSoldierCounts.Add( 0 );
		}

		System.Collections.Generic.List<WD_Struct.SoldierInfo> tempList = new System.Collections.Generic.List<WD_Struct.SoldierInfo>();
		// Keeps only the soldier types whose count in kList differs from the count UserDataManager
		// reports (second argument true). The amount stored is the difference: a list count of 12
		// against a current count of 10 gives 2. Types whose counts match are left out.
		for( int i=0; i<kList.elementVector.Count; ++i )
		{
			if( UserDataManager.Instance.GetSoldierCount( kList.elementVector[i].m_nUnitIndex, true ) != kList.elementVector[i].m_nCount )
			{
				WD_Struct.SoldierInfo soldier = new WD_Struct.SoldierInfo();
				soldier.m_nUnitIndex = kList.elementVector[i].m_nUnitIndex;
				// The difference is cast to short. A list count below the current count produces a
				// negative amount, for example 8 against 10 gives -2.
				soldier.m_nCount = (short)(kList.elementVector[i].m_nCount - UserDataManager.Instance.GetSoldierCount( kList.elementVector[i].m_nUnitIndex, true ));
				tempList.Add( soldier );
			}
		}

		// Only the first four differing types are written into the output. Any further ones are
		// dropped, and unused positions keep their placeholder 0.
		for( int i=0; i<tempList.Count; ++i )
		{
			if( i < MAX_SOLDIER_RECRUIT_COUNT )
			{
				kSoldierIndexes[i] = tempList[i].m_nUnitIndex;
				kSoldierCounts[i] = tempList[i].m_nCount;
			}
		}
	}

	/// <summary>
	/// 배치한 영웅 리스트 생성
	/// </summary>
	public static void MakeStageHeroList(List<WD_Struct.HeroPlacementInfo> kList, ref long[] kHeroDBKeys, ref int[] kHeroIndexes, ref int[] kHeroLevels)
	{
		// Resets the first three slots of each array, then copies the placements in list order.
		// All three arrays must be at least as long as the larger of 3 and kList.Count.
		// Battle_Result_Stage skips any slot whose hero index is 0 or less.
		for( int i=0; i<MAX_STAGE_HERO_COUNT; ++i )
		{
			kHeroDBKeys[i] = 0L;
			kHeroIndexes[i] = 0;
			kHeroLevels[i] = 0;
		}
		
		for( int i=0; i<kList.Count; ++i )
		{
			kHeroDBKeys[i] = kList[i].m_nHeroUniqueKey;
			kHeroIndexes[i] = kList[i].m_nHeroIndex;
			kHeroLevels[i] = kList[i].m_nHeroLevel;
		}
	}
	
	/// <summary>
	/// 배치한 병력 리스트 생성
	/// </summary>
	public static void MakeStageSoldierList(List<SoldierPlaceInfo> kSoldierList, ref int[] kSoldierIndexes, ref int[] kSoldierLevels, ref int[] kSoldierCounts)
	{
		// Resets nine slots in each of the three arrays. Each array must hold at least
		// MAX_STAGE_SOLDIER_COUNT elements.
		for( int i=0; i<MAX_STAGE_SOLDIER_COUNT; ++i )
		{
			kSoldierIndexes[i] = 0;
			kSoldierLevels[i] = 0;
			kSoldierCounts[i] = 0;
		}
		
		// Builds one entry for each soldier table row whose Level is 1, in table order. The output
		// order therefore follows the table, not the order in which soldiers were placed.
		WD_Struct.SoldierInfoList kList = new WD_Struct.SoldierInfoList();
		for( int i=0; i<TBL.WD_Soldier.SoldierBase.list.Count; ++i )
		{
			WD_Struct.SoldierInfo soldierInfo = new WD_Struct.SoldierInfo();
			if( TBL.WD_Soldier.SoldierBase.list[i].Level != 1 )
				continue;
			
			soldierInfo.m_nUnitIndex = TBL.WD_Soldier.SoldierBase.list[i].SoldierIndex;
			kList.elementVector.Add(soldierInfo);
		}
		
		// Each placement adds 1 to the count of the first entry with a matching index and
		// overwrites that entry's level, so the last placement of a type decides its logged level.
		// Placements with no level-1 table row are ignored. Example: level-1 rows A, B, C and
		// placements A at level 2, A at level 3 and C at level 1 give A count 2 level 3, B count
		// 0, and C count 1 level 1.
		for( int i=0; i<kSoldierList.Count; ++i )
		{
			WD_Struct.SoldierInfo soldierInfo = kList.elementVector.Find(x => x.m_nUnitIndex == kSoldierList[i].m_nSoldierIndex);
			if( soldierInfo != null )
			{
				soldierInfo.m_nCount++;
				soldierInfo.m_byLevel = kSoldierList[i].m_nSoldierLevel;
			}
		}
		
		// Copies at most nine entries. Table types past the ninth level-1 row are not reported.
		// Types with count 0 are copied as well, so a slot can hold a valid index with a zero
		// count.
		for( int i=0; i<MAX_STAGE_SOLDIER_COUNT; ++i )
		{
			if( i < kList.elementVector.Count )
			{
				kSoldierIndexes[i] = kList.elementVector[i].m_nUnitIndex;
				kSoldierLevels[i] = kList.elementVector[i].m_byLevel;
				kSoldierCounts[i] = kList.elementVector[i].m_nCount;
			}
		}
	}

	#endregion // 로그 Util Interface


	#region 행동 로그 Category 별 함수

	/// <summary>
	/// 병력 모집 시작
	/// </summary>
	public static void Soldier_Recruit_Start(long BuildingDBKey, int iSoldierIndex, int iSoldierCount, int iUseGold, int iUseMana, int iUseCash)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Text and JSON carry the same facts: user level, city-hall level, building key, soldier
		// type and count, and the gold and mana-stone totals with the amounts spent. Totals are
		// read at call time, so they reflect the state at the moment of the call.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+BuildingDBKey+"]");
		strUtil.Add("Soldier : Index["+iSoldierIndex+"]"+", Count["+iSoldierCount+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+iUseGold+"]");
		strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Used["+iUseMana+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",iUseGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UsedMana",iUseMana);
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("SoldierIndex",iSoldierIndex);
		json.Add("SoldierCount",iSoldierCount);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MakeSoldier,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 병력 모집 취소
	/// </summary>
	public static void Soldier_Recruit_Cancel(long BuildingDBKey, int iGetGold, int iGetMana, int iSoldierIndex, int iSoldierCount = 1)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// The refund counterpart of Soldier_Recruit_Start. The text says "Gain" where that method
		// says "Used", and the JSON uses GainGold and GainMana. iSoldierCount is 1 when the caller
		// omits it.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+BuildingDBKey+"]");
		strUtil.Add("Soldier : Index["+iSoldierIndex+"]"+", Count["+iSoldierCount+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Gain["+iGetGold+"]");
		strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Gain["+iGetMana+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",iGetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",iGetMana);
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("SoldierIndex",iSoldierIndex);
		json.Add("SoldierCount",iSoldierCount);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CancelMakeSoldier,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 병력 모집 완료
	/// </summary>
	public static void Soldier_Recruit_End(long BuildingDBKey, int iUseCash, ref System.Collections.Generic.List<int> kSoldierIndexes, ref System.Collections.Generic.List<int> kSoldierCounts)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The JSON is started before the text because the per-soldier loop below adds to both at
		// once.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",iUseCash);
		json.Add("BuildingDBKey",BuildingDBKey);
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+
		            "] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		// Pairs the two lists by position, so kSoldierCounts must be at least as long as
		// kSoldierIndexes. Keys are numbered from 1 with an underscore: SoldierIndex_1,
		// SoldierCount_1 and so on. Every entry is written, including zero placeholders such as
		// those MakeSoldierRecruitList appends.
		for( int i=0; i<kSoldierIndexes.Count; ++i )
		{
			strUtil.Add("Soldier : Index["+kSoldierIndexes[i]+"]"+", Count["+kSoldierCounts[i]+"]");

			json.Add("SoldierIndex_"+(i+1).ToString(),kSoldierIndexes[i]);
			json.Add("SoldierCount_"+(i+1).ToString(),kSoldierCounts[i]);
		}

		// Crystal appears in the text only when some was spent. The JSON always holds TotalCash
		// and UseCash.
		if( iUseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"]"+", Used["+iUseCash+"]");
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CompleteMakeSoldier,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 유닛 수령
	/// </summary>
	public static void MailBox_Receive_Resource(long iMailDBKey, int iGetGold, int iGetMana, int iGetSoul, int iGetCash)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Negative amounts are clamped to 0 before anything is written, so a caller passing -50
		// gold logs Gain[0] and GainGold 0. Only these four gains are clamped; the totals are
		// logged as read from UserDataManager.
		if( iGetGold < 0 )		iGetGold = 0;
		if( iGetMana < 0 )		iGetMana = 0;
		if( iGetSoul < 0 )		iGetSoul = 0;
		if( iGetCash < 0 )		iGetCash = 0;

		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+iGetGold+"]");
		strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+iGetMana+"]");
		strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+iGetSoul+"]");
		strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+iGetCash+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",iGetGold);
		json.Add("TotalManastone",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainManastone",iGetMana);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",iGetSoul);
		json.Add("TotalCrystal",UserDataManager.Instance.GetCash());
		json.Add("GainCrystal",iGetCash);
		json.Add("MailDBKey",iMailDBKey);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetResource,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영웅 수령
	/// </summary>
	public static void MailBox_Receive_Hero(long iMailDBKey, int iHeroIndex, long lHeroDBKey, int nGrade = 0, int nLevel = 1)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// nGrade and nLevel default to 0 and 1, so callers that omit them log Grade[0] Level[1].
		// Text and JSON carry the same five values.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("Hero : DBKey["+lHeroDBKey+"] Index["+iHeroIndex+"] Grade["+nGrade+"] Level["+nLevel+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("HeroDBKey",lHeroDBKey);
		json.Add("HeroIndex",iHeroIndex);
		json.Add("HeroGrade",nGrade);
		json.Add("HeroLevel",nLevel);
		json.Add("MailDBKey",iMailDBKey);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetHero,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 아이템 수령
	/// </summary>
	public static void MailBox_Receive_Gem(long iMailDBKey, int iIndex, int iCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		// TableManager.IsGemType changes only the labels and JSON key names (GemIndex and GemCount
		// versus ItemIndex and ItemCount). Both branches queue the MailBoxGetGem behaviour type.
		if(TableManager.IsGemType(iIndex))
		{
			strUtil.Add("Gem : Index["+iIndex+"] Count["+iCount+"]");
			json.Add("GemIndex",iIndex);
			json.Add("GemCount",iCount);
			json.Add("MailDBKey",iMailDBKey);
			
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetGem,strUtil.ToString(),json.ToString());
		}
		else
		{
			strUtil.Add("Item : Index["+iIndex+"] Count["+iCount+"]");
			json.Add("ItemIndex",iIndex);
			json.Add("ItemCount",iCount);
			json.Add("MailDBKey",iMailDBKey);
			
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetGem,strUtil.ToString(),json.ToString());
		}
	}

	/// <summary>
	/// 캠페인 열쇠 수령
	/// </summary>
	public static void MailBox_Receive_CamKey(long iMailDBKey, int iCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Records only the mailbox key and the number of keys received; no total is read from the
		// player's data.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("Key : Count["+iCount+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("KeyCount",iCount);
		json.Add("MailDBKey",iMailDBKey);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetKey,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 방어 입장권 수령
	/// </summary>
	public static void MailBox_Receive_DefenceTicket(long iMailDBKey, int iCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same two-field shape as the campaign-key record, logged under its own behaviour type.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("DefenceTicket : Count["+iCount+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("DefenceTicketCount",iCount);
		json.Add("MailDBKey",iMailDBKey);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetDefenceTicket,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// MiniCoin 수령
	/// </summary>
	public static void MailBox_Receive_MiniCoin(long iMailDBKey, int iCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same two-field shape again, with the coin count stored as MiniGameCoinCount.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("MiniGameCoin : Count["+iCount+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("MiniGameCoinCount",iCount);
		json.Add("MailDBKey",iMailDBKey);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetMiniGameCoin,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영혼 수령
	/// </summary>
	public static void MailBox_Receive_SoulFromFriend(long iMailDBKey, string szFriendNick, int iSoul)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The sender nickname goes into both the text and the JSON, under SenderNick, together
		// with the soul total read at call time and the amount received.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"] Sender["+szFriendNick+"]");
		strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+iSoul+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",iSoul);
		json.Add("MailDBKey",iMailDBKey);
		json.Add("SenderNick",szFriendNick);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetSoulFromFriend,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 진화석 수령
	/// </summary>
	public static void MailBox_Receive_EvolveStone(long iMailDBKey, int iIndex, int iCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs the item index and count with the mailbox key. Unlike MailBox_Receive_Gem, it does
		// not branch on the item type.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("Item : Index["+iIndex+"] Count["+iCount+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("MailDBKey",iMailDBKey);
		json.Add("ItemIndex",iIndex);
		json.Add("ItemCount",iCount);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MailBoxGetEvolveStone,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 웹 결재 크리스탈 수령
	/// </summary>
	public static void MailBox_Receive_WebPayment_Crystal(long iMailDBKey, int iCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The crystal count is stored as GainCash next to the current cash total, so the total
		// already includes the credit only if it was applied before this call.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Mail : DBKey["+iMailDBKey+"]");
		strUtil.Add("WebPayment_Crystal : Count["+iCount+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",iCount);
		json.Add("MailDBKey",iMailDBKey);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.WebPayment_Crystal,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영웅 초월
	/// </summary>
	public static void Hero_Transcendence(int UseGold, int UseManaStone, int Hero_Index, long Hero_DBKey, int Hero_Level, int Hero_Refinement, int Hero_Material_Index, long Hero_Material_DBkey, int Hero_Material_Level, int Hero_Material_Refinement)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The text labels the refinement values "Grade", while the JSON keys are HeroRefinement
		// and MaterialIRefinement. Log readers must match fields by these names.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Hero : DBKey["+Hero_DBKey+"] Index["+Hero_Index+"] Grade["+Hero_Refinement+"] Level["+Hero_Level+"]");
		strUtil.Add("Material : DBKey["+Hero_Material_DBkey+"] Index["+Hero_Material_Index+"] Grade["+Hero_Material_Refinement+"] Level["+Hero_Material_Level+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"], Used["+UseGold+"]");
		strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"], Used["+UseManaStone+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseGold",UseGold);
		json.Add("UseMana",UseManaStone);
		json.Add("HeroDBKey",Hero_DBKey);
		json.Add("HeroIndex",Hero_Index);
		json.Add("HeroRefinement",Hero_Refinement);
		json.Add("HeroLevel",Hero_Level);
		json.Add("MaterialDBKey",Hero_Material_DBkey);
		json.Add("MaterialIndex",Hero_Material_Index);
		json.Add("MaterialIRefinement",Hero_Material_Refinement);
		json.Add("MaterialILevel",Hero_Material_Level);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroTrancendence,strUtil.ToString(),json.ToString());
	}
	
	/// <summary>
	/// 영웅 진화
	/// </summary>
	public static void Hero_Evolution(int UseManaStone, int Hero_Index_Before, long Hero_DBKey_Before, int Hero_Level_Before, int Hero_Class_Before, int Hero_Refinement_Before,
	                                  int Hero_Index_After, long Hero_DBKey_After, int Hero_Class_After, int Hero_Strength_After, int Hero_Level_After,
	                                  int Hero_Material_Index, long Hero_Material_DBkey, int Hero_Material_Level, int Hero_Material_Class, int Hero_Material_Refinement,
	                                  int Item_Material_Index, int Item_Material_Count)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The "after" hero's grade comes from Hero_Strength_After in both the text and the
		// AfterHeroRefinement key. The evolution stone index and count are logged next to the mana
		// stone spent.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("BeforeHero : DBKey["+Hero_DBKey_Before+"] Index["+Hero_Index_Before+"] Grade["+Hero_Refinement_Before+"] Level["+Hero_Level_Before+"]");
		strUtil.Add("AfterHero : DBKey["+Hero_DBKey_After+"] Index["+Hero_Index_After+"] Grade["+Hero_Strength_After+"] Level["+Hero_Level_After+"]");
		strUtil.Add("Material : DBKey["+Hero_Material_DBkey+"] Index["+Hero_Material_Index+"] Grade["+Hero_Material_Refinement+"] Level["+Hero_Material_Level+"]");
		strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"], Used["+UseManaStone+"]");
		strUtil.Add("EvolutionStone : Index["+Item_Material_Index+"], Count["+Item_Material_Count+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("BeforeHeroDBKey",Hero_DBKey_Before);
		json.Add("BeforeHeroIndex",Hero_Index_Before);
		json.Add("BeforeHeroRefinement",Hero_Refinement_Before);
		json.Add("BeforeHeroLevel",Hero_Level_Before);
		json.Add("AfterHeroDBKey",Hero_DBKey_After);
		json.Add("AfterHeroIndex",Hero_Index_After);
		json.Add("AfterHeroRefinement",Hero_Strength_After);
		json.Add("AfterHeroLevel",Hero_Level_After);
		json.Add("MaterialDBKey",Hero_Material_DBkey);
		json.Add("MaterialIndex",Hero_Material_Index);
		json.Add("MaterialIRefinement",Hero_Material_Refinement);
		json.Add("MaterialILevel",Hero_Material_Level);
		json.Add("TotalManastone",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UsedManastone",UseManaStone);
		json.Add("EvolutionStoneIndex",Item_Material_Index);
		json.Add("EvolutionStoneCount",Item_Material_Count);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroEvolve,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영웅젬 장착
	/// </summary>
	public static void Hero_EquipGem(int UseGold, int UseManaStone, int UseSoul, int UseCash, int Hero_Index, long Hero_DBKey, int Hero_EquipSlot1_GemIndex, int Hero_DeleteSlot1_GemIndex, int Hero_EquipSlot2_GemIndex, int Hero_DeleteSlot2_GemIndex, int Hero_EquipSlot3_GemIndex, int Hero_DeleteSlot3_GemIndex)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Each of the three gem slots is logged as a pair: the gem now equipped and the gem it
		// replaced. JSON keys are HeroGemIndex_n and HeroGemBeforeIndex_n for n from 1 to 3.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Hero : DBKey["+Hero_DBKey+"] Index["+Hero_Index+"]");
		strUtil.Add("HeroGem_1 : NowIndex["+Hero_EquipSlot1_GemIndex+"] BeforeIndex["+Hero_DeleteSlot1_GemIndex+"]");
		strUtil.Add("HeroGem_2 : NowIndex["+Hero_EquipSlot2_GemIndex+"] BeforeIndex["+Hero_DeleteSlot2_GemIndex+"]");
		strUtil.Add("HeroGem_3 : NowIndex["+Hero_EquipSlot3_GemIndex+"] BeforeIndex["+Hero_DeleteSlot3_GemIndex+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("HeroDBKey",Hero_DBKey);
		json.Add("HeroIndex",Hero_Index);
		json.Add("HeroGemIndex_1",Hero_EquipSlot1_GemIndex);
		json.Add("HeroGemBeforeIndex_1",Hero_DeleteSlot1_GemIndex);
		json.Add("HeroGemIndex_2",Hero_EquipSlot2_GemIndex);
		json.Add("HeroGemBeforeIndex_2",Hero_DeleteSlot2_GemIndex);
		json.Add("HeroGemIndex_3",Hero_EquipSlot3_GemIndex);
		json.Add("HeroGemBeforeIndex_3",Hero_DeleteSlot3_GemIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroEquipGem,strUtil.ToString(),json.ToString());
	}
	
	/// <summary>
	/// 영웅젬 해제
	/// </summary>
	public static void Hero_RemoveGem(int UseGold, int UseManaStone, int UseCash, int Hero_Index, long Hero_DBKey, int Hero_RemoveSlot1_GemIndex, int Hero_RemoveSlot2_GemIndex, int Hero_RemoveSlot3_GemIndex)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Spent resources get a text line only when positive. The JSON always carries every total
		// and amount, and its UseSoul key holds the literal 0.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Hero : DBKey["+Hero_DBKey+"] Index["+Hero_Index+"]");
		strUtil.Add("HeroGem_1 : BeforeIndex["+Hero_RemoveSlot1_GemIndex+"]");
		strUtil.Add("HeroGem_2 : BeforeIndex["+Hero_RemoveSlot2_GemIndex+"]");
		strUtil.Add("HeroGem_3 : BeforeIndex["+Hero_RemoveSlot3_GemIndex+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Used["+UseManaStone+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"]"+", Used["+UseCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseMana",UseManaStone);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("UseSoul",0);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UsedCash",UseCash);
		json.Add("HeroDBKey",Hero_DBKey);
		json.Add("HeroIndex",Hero_Index);
		json.Add("HeroGemBeforeIndex_1",Hero_RemoveSlot1_GemIndex);
		json.Add("HeroGemBeforeIndex_2",Hero_RemoveSlot2_GemIndex);
		json.Add("HeroGemBeforeIndex_3",Hero_RemoveSlot3_GemIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroRemoveGem,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영웅 전투력 강화
	/// </summary>
	public static void Hero_Refinement(int UseManaStone, int Hero_Index, long Hero_DBKey, int Hero_Refinement, int Hero_Refinement_Point, int Hero_Refinement_AddPoint, int Hero_Refinement_Result_Grade, int Hero_Material_Index, long Hero_Material_DBkey, int Hero_Material_Level, int Hero_Material_Refinement)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// HavePoint, AddPoint and ResultGrade describe the refinement outcome. In the JSON,
		// UsedGold, UsedSoul and UsedCrystal are literal zeros, and only the mana stone amount
		// comes from the caller.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Hero : DBKey["+Hero_DBKey+"] Index["+Hero_Index+"] Grade["+Hero_Refinement+"]");
		strUtil.Add("Information : HavePoint["+Hero_Refinement_Point+"] AddPoint["+Hero_Refinement_AddPoint+"] ResultGrade["+Hero_Refinement_Result_Grade+"]");
		strUtil.Add("Material : DBKey["+Hero_Material_DBkey+"] Index["+Hero_Material_Index+"] Grade["+Hero_Material_Refinement+"] Level["+Hero_Material_Level+"]");

		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Used["+UseManaStone+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UsedGold",0);
		json.Add("TotalManastone",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UsedManastone",UseManaStone);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("UsedSoul",0);
		json.Add("TotalCrystal",UserDataManager.Instance.GetCash());
		json.Add("UsedCrystal",0);
		json.Add("HeroDBKey",Hero_DBKey);
		json.Add("HeroIndex",Hero_Index);
		json.Add("HeroRefinement",Hero_Refinement);
		json.Add("HeroRefinementPoint",Hero_Refinement_Point);
		json.Add("HeroRefinementAddPoint",Hero_Refinement_AddPoint);
		json.Add("HeroRefinementResultGrade",Hero_Refinement_Result_Grade);
		json.Add("MaterialDBKey",Hero_Material_DBkey);
		json.Add("MaterialIndex",Hero_Material_Index);
		json.Add("MaterialRefinement",Hero_Material_Refinement);
		json.Add("MaterialLevel",Hero_Material_Level);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroRefinement,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영웅 레벨업
	/// </summary>
	public static void Hero_LevelUp(int UseSoul, int Hero_Index, long Hero_DBKey, int Hero_Level_BeforeLevel, int Hero_Level_AfterLevel, int Hero_Level_Soul)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// UseSoul only decides whether the soul line appears in the text. Every Used* key in the
		// JSON holds the literal 0, while the hero's before and after levels and the soul held are
		// logged as passed.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Hero : DBKey["+Hero_DBKey+"] Index["+Hero_Index+"]");
		strUtil.Add("Information : BeforeLv["+Hero_Level_BeforeLevel+"] AfterLv["+Hero_Level_AfterLevel+"] HaveSoul["+Hero_Level_Soul+"]");

		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"]"+", Used["+UseSoul+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UsedGold",0);
		json.Add("TotalManastone",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UsedManastone",0);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("UsedSoul",0);
		json.Add("TotalCrystal",UserDataManager.Instance.GetCash());
		json.Add("UsedCrystal",0);
		json.Add("HeroDBKey",Hero_DBKey);
		json.Add("HeroIndex",Hero_Index);
		json.Add("HeroBeforeLevel",Hero_Level_BeforeLevel);
		json.Add("HeroAfterLevel",Hero_Level_AfterLevel);
		json.Add("HeroHaveSoul",Hero_Level_Soul);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroLevelUp,strUtil.ToString(),json.ToString());
	}
	
	/// <summary>
	/// 영웅 분해
	/// </summary>
	public static void Hero_Dismentle(int nAddSoul, int nGrade, ref int[] Indexes, ref long[] DBKeys)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Indexes and DBKeys are paired by position, so DBKeys must be at least as long as
		// Indexes. Material keys are numbered from 1: MaterialDBKey_1, MaterialIndex_1 and so on.
		// nGrade is written only to the text, as "Type : [n]".
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",nAddSoul);
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		for( int i=0; i<Indexes.Length; ++i )
		{
			strUtil.Add("Hero : DBKey["+DBKeys[i]+"], Index["+Indexes[i]+"]");
			json.Add("MaterialDBKey_"+(i+1),DBKeys[i]);
			json.Add("MaterialIndex_"+(i+1),Indexes[i]);
		}
		strUtil.Add("Type : ["+nGrade+"]");
		strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+nAddSoul+"]");
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroDismentle,strUtil.ToString(),json.ToString());
	}
	
	/// <summary>
	/// 영웅 합성
	/// </summary>
	public static void Hero_Mix(int iUseGold, int iUseMana, ref int[] iMaterialIndexes, ref long[] iMaterialDBKeys, int iHeroUnitIndex, int iItemIndex, int iItemCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Hero and item lines appear in the text only for positive values, while the JSON always
		// holds HeroIndex, ItemIndex and ItemCount, even when they are zero.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+"HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"], UseGold["+iUseGold+"]");
		strUtil.Add("Mana : Total["+UserDataManager.Instance.GetManaStoneForLog()+"], UseMana["+iUseMana+"]");
		if( iHeroUnitIndex > 0)
		{
			strUtil.Add("HeroIndex ["+iHeroUnitIndex+"]");
		}
		if( iItemIndex > 0 )
		{
			strUtil.Add("ItemIndex ["+iItemIndex+"]");
		}
		if( iItemCount > 0 )
		{
			strUtil.Add("ItemCount ["+iItemCount+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",iUseGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseMana",iUseMana);
		json.Add("HeroIndex",iHeroUnitIndex);
		json.Add("ItemIndex",iItemIndex);
		json.Add("ItemCount",iItemCount);
		// Material pairs are added last to both outputs, numbered from 1. iMaterialDBKeys must be
		// at least as long as iMaterialIndexes.
		for( int i=0; i<iMaterialIndexes.Length; ++i )
		{
			strUtil.Add("Hero : DBKey["+iMaterialDBKeys[i]+"], Index["+iMaterialIndexes[i]+"]");
			json.Add("MaterialDBKey_"+(i+1),iMaterialDBKeys[i]);
			json.Add("MaterialIndex_"+(i+1),iMaterialIndexes[i]);
		}

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroMix,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 유저 랭킹 보상
	/// </summary>
	public static void User_RankingReward(int iNowGrade, int iDropBox)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// iDropBox is labelled as a mailbox DB key in both outputs, next to the current grade.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Grade["+iNowGrade+"]");
		strUtil.Add("MailBox : DBKey["+iDropBox+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("Grade",iNowGrade);
		json.Add("MailBoxDBKey",iDropBox);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UserRankingReward,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드 랭킹 보상
	/// </summary>
	public static void Guild_RankingReward(int iGuildGP, int iGuildRanking, int iMailBoxIndex)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Guild points, ranking and the mailbox index are written unchanged to both outputs.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : GP["+iGuildGP+"], Ranking["+iGuildRanking+"]");
		strUtil.Add("MailBox : DBKey["+iMailBoxIndex+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GP",iGuildGP);
		json.Add("Ranking",iGuildRanking);
		json.Add("MailBoxDBKey",iMailBoxIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildRankingReward,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 건물 자원 수급
	/// </summary>
	public static void Building_GetResource(int GetGold,int GetManastone,int GetSoul,long Building_DBKey)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Gold,ManaStone,Soul 로그는 한번에 하나씩 남기도록 한다.
		// 한번에 3개 생성해도, Unity에서는 0이 아닌쪽만 로그 남기게되어 있음.
		// 따라서 3번 건물자원수급 API를 호출해도 Unity에서는 실제 값이 있는 로그 한개를 남기게 된다.
		// 하지만, Client는 이 임의의 규칙을 알지 못하므로 0이 아닌 항목만 로그를 남기도록 수정한다.
		if( GetGold > 0 )
		{
			// The checks run in the order gold, mana stone, soul, so exactly one record is queued
			// per call. For example, (5, 7, 0) logs only the gold harvest.
			ExtraStringUtil strUtil = new ExtraStringUtil();
			strUtil.Add("Building : DBKey["+Building_DBKey+"]");
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+GetGold+ "]");
			
			SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
			json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
			json.Add("GainGold",GetGold);
			json.Add("BuildingDBKey",Building_DBKey);
			
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HarvestGoldMine,strUtil.ToString(),json.ToString());
		}
		else if( GetManastone > 0 )
		{
			ExtraStringUtil strUtil = new ExtraStringUtil();
			strUtil.Add("Building : DBKey["+Building_DBKey+"]");
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+GetManastone+ "]");

			SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
			json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
			json.Add("GainMana",GetManastone);
			json.Add("BuildingDBKey",Building_DBKey);
			
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HarvestManastoneMine,strUtil.ToString(),json.ToString());
		}
		else
		{
			// Reached whenever gold and mana stone are both 0 or less, whatever GetSoul holds. (0,
			// 0, 0) therefore logs a soul harvest with Gain[0].
			ExtraStringUtil strUtil = new ExtraStringUtil();
			strUtil.Add("Building : DBKey["+Building_DBKey+"]");
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+GetSoul+ "]");

			SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
			json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
			json.Add("GainSoul",GetSoul);
			json.Add("BuildingDBKey",Building_DBKey);
			
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HarvestSoulMine,strUtil.ToString(),json.ToString());
		}
	}

	/// <summary>
	/// 건물 건설 시작
	/// </summary>
	public static void Building_Start(int UseGold, int UseManaStone, int UseCash, int Building_Index, long Building_DBKey)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// The JSON is built before the text here. The order has no effect, because the two are
		// built independently from the same inputs.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseMana",UseManaStone);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("BuildingDBKey",Building_DBKey);
		json.Add("BuildingIndex",Building_Index);
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+(int)UserDataManager.Instance.MyDataInfo.m_wLevel+
		            "] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+Building_DBKey+"] Index["+Building_Index+"]");
		
		// Each spent resource gets a text line only when positive; the JSON above includes every
		// amount.
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Used["+UseManaStone+"]");
		}
		if( UseCash > 0 )
		{		
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"]"+", Used["+UseCash+"]");
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.ConstructBuilding, strUtil.ToString(), json.ToString());
	}

	/// <summary>
	/// 건물 건설 완료
	/// </summary>
	public static void Building_End(long BuildingDBKey, int BuildingIndex, int iGainExp)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Logs the experience total from UserDataManager.GetExp next to the amount gained.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+BuildingDBKey+"] Index["+BuildingIndex+"]");
		strUtil.Add("Exp : Total["+UserDataManager.Instance.GetExp()+"]"+", Gain["+iGainExp+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalExp",UserDataManager.Instance.GetExp());
		json.Add("GainExp",iGainExp);
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("BuildingIndex",BuildingIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CompleteConstructBuilding,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 건물 레벨업 시작
	/// </summary>
	public static void Building_LevelUp_Start(int UseGold, int UseManaStone, int UseCash, int Building_Index, long Building_DBKey)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same content as Building_Start with the UpgradeBuilding type. Zero amounts are left out
		// of the text but kept in the JSON.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+(int)UserDataManager.Instance.MyDataInfo.m_wLevel+
		            "] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+Building_DBKey+"] "+"Index["+Building_Index+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Used["+UseManaStone+"]");
		}
		if( UseCash > 0 )
		{		
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"]"+", Used["+UseCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseMana",UseManaStone);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("BuildingDBKey",Building_DBKey);
		json.Add("BuildingIndex",Building_Index);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UpgradeBuilding,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 건물 레벨업 취소
	/// </summary>
	public static void Building_LevelUp_Cancel(int GetGold, int GetManaStone, int Building_Index, long Building_DBKey)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The refund side of an upgrade. Gold and mana stone get text lines only when positive,
		// while the JSON always has both totals and gains.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+(int)UserDataManager.Instance.MyDataInfo.m_wLevel+
		            "] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");

		if( GetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Gain["+GetGold+"]");
		}
		if( GetManaStone > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Gain["+GetManaStone+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",GetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",GetManaStone);
		json.Add("BuildingDBKey",Building_DBKey);
		json.Add("BuildingIndex",Building_Index);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CancelUpgradeBuilding,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 건물 레벨업 완료
	/// </summary>
	public static void Building_LevelUp_End(long BuildingDBKey, int BuildingIndex, int BuildingLevel, int iGainExp)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// BuildingLevel appears only in the text; the JSON identifies the building by key and
		// index.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+
					"] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+BuildingDBKey+"] Index["+BuildingIndex+"] Level["+BuildingLevel+"]");
		strUtil.Add("Exp : Total["+UserDataManager.Instance.GetExp()+"]"+", Gain["+iGainExp+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalExp",UserDataManager.Instance.GetExp());
		json.Add("GainExp",iGainExp);
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("BuildingIndex",BuildingIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CompleteUpgradeBuilding,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 건물 레벨업 결재
	/// </summary>
	public static void Building_LevelUp_UseCash(long BuildingDBKey, int BuildingIndex, int iUseCash)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The level shown comes from TableManager.GetBuildingLevel for the building index rather
		// than from a parameter, and it appears only in the text.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+
		            "] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+BuildingDBKey+"] Index["+BuildingIndex+"] Level["+
		            TableManager.GetBuildingLevel(BuildingIndex)+"]");
		strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"]"+", Used["+iUseCash+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UsedCash",iUseCash);
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("BuildingIndex",BuildingIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UseCashUpgradeBuilding,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// Pvp 맵 검색
	/// </summary>
	public static void Battle_Search_PvP(int iUseGold, string szNickName)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs the gold spent to search for an opponent, together with the opponent's nickname.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		
		strUtil.Add("Information : Enemy["+szNickName+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+iUseGold+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",iUseGold);
		json.Add("EnemyNick",szNickName);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.SearchPvPUser,strUtil.ToString(),
		                            json.ToString());
	}

	/// <summary>
	/// 길드 가입 신청
	/// </summary>
	public static void Guild_Join(string szGuildName)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Only the guild name is logged. The player ID is added by UserBehavior.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Name["+szGuildName+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildName",szGuildName);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildJoinRequest,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드 가입 승인
	/// </summary>
	public static void Guild_AcceptJoin(int iGuildPK, string szGuildName,string szUserNick, bool bIsDeny)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// bIsDeny is written as a bool in the JSON and as True or False in the text.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+iGuildPK+"], Name["+szGuildName+"]");
		strUtil.Add("User : Nick["+szUserNick+"], IsDeny["+bIsDeny+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",iGuildPK);
		json.Add("GuildName",szGuildName);
		json.Add("UserNick",szUserNick);
		json.Add("IsDeny",bIsDeny);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildJoinAccept,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드 탈퇴
	/// </summary>
	public static void Guild_Leave(int iGuildPK, string szGuildName, string szLeaveType)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// szLeaveType is a caller-supplied string and is logged verbatim in both outputs.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+iGuildPK+"], Name["+szGuildName+"]");
		strUtil.Add("LeaveType : ["+szLeaveType+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",iGuildPK);
		json.Add("GuildName",szGuildName);
		json.Add("LeaveType",szLeaveType);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildLeave,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드 엠블럼 변경
	/// </summary>
	public static void Guild_ChangeEmblem(int iGuildPK, string szGuildName, int iUseGold, int nPrevEmblem,
	                                     int nChangeEmblem)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs the previous and new emblem numbers with the gold spent and the current gold total.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+iGuildPK+"], Name["+szGuildName+"]");
		strUtil.Add("Emblem : Prev["+nPrevEmblem+"], Change["+nChangeEmblem+"]");
		strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+iUseGold+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",iUseGold);
		json.Add("GuildDBKey",iGuildPK);
		json.Add("GuildName",szGuildName);
		json.Add("PrevEmblem",nPrevEmblem);
		json.Add("ChangeEmblem",nChangeEmblem);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildChangeEmblem,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드원 추방
	/// </summary>
	public static void Guild_KickOut(int iGuildPK, string szGuildName, string szKickOutNick)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The removed member is identified only by nickname.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+iGuildPK+"], Name["+szGuildName+"]");
		strUtil.Add("User : NickName["+szKickOutNick+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",iGuildPK);
		json.Add("GuildName",szGuildName);
		json.Add("UserNick",szKickOutNick);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildKickOut,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 병력 레벨업 시작
	/// </summary>
	public static void Soldier_LevelUp_Start(int iSoldierIndex, int iSoldierLevel, int iUseGold, int iUseMana)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// 음수 레벨은 0으로 바꿔준다.
		if( iSoldierLevel < 0 )
			iSoldierLevel = 0;
		
		// After the clamp, the text shows the next level as level + 1: an input of -1 logs
		// NowLv[0] NextLv[1]. The JSON holds only the current level.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Soldier : Index["+iSoldierIndex+"]"+", NowLv["+iSoldierLevel+
		            "], NextLv["+(iSoldierLevel+1)+"]");
		
		if( iUseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Used["+iUseGold+"]");
		}
		if( iUseMana > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Used["+iUseMana+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",iUseGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseMana",iUseMana);
		json.Add("SoldierIndex",iSoldierIndex);
		json.Add("SoldierNowLevel",iSoldierLevel);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UpgradeSoldier,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 병력 레벨업 취소
	/// </summary>
	public static void Soldier_LevelUp_Cancel(int iSoldierIndex, int iSoldierLevel, int iGetGold, int iGetMana)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// 음수 레벨은 0으로 바꿔준다.
		if( iSoldierLevel < 0 )
			iSoldierLevel = 0;
		
		// Same clamp and text as Soldier_LevelUp_Start, with refunds logged as Gain in place of
		// Used.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Soldier : Index["+iSoldierIndex+"]"+", NowLv["+iSoldierLevel+
		            "], NextLv["+(iSoldierLevel+1)+"]");
		
		if( iGetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"]"+", Gain["+iGetGold+"]");
		}
		if( iGetMana > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"]"+", Gain["+iGetMana+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",iGetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",iGetMana);
		json.Add("SoldierIndex",iSoldierIndex);
		json.Add("SoldierNowLevel",iSoldierLevel);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CancelUpgradeSoldier,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 병력 레벨업 완료
	/// </summary>
	public static void Soldier_LevelUp_End(int UseCash, int Soldier_Index, int Soldier_Before_Level, int Soldier_Level, string Soldier_ImmediateCommit)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs the before and after levels. Crystal gets a text line only when UseCash is
		// positive; the JSON always has TotalCash and UseCash.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Soldier : Index["+Soldier_Index+"]"+", BeforeLv["+Soldier_Before_Level+
		            "], NowLv["+Soldier_Level+"]");
		
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"]"+", Used["+UseCash+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("SoldierIndex",Soldier_Index);
		json.Add("SoldierBeforeLevel",Soldier_Before_Level);
		json.Add("SoldierNowLevel",Soldier_Level);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CompleteUpgradeSoldier,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 페이스북 공유하기
	/// </summary>
	public static void Share_Facebook(PjwdLogUtility.FBShareType eType)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The second string is string.Empty, so this record carries text only, with the share type
		// written by name.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Type["+eType.ToString()+"]");
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.FacebookPosting,
		                            strUtil.ToString(),string.Empty);
	}

	/// <summary>
	/// 출석체크 보상
	/// </summary>
	public static void Attendent_Reward()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Attendance type and count are read from the current community info, and the same two
		// values look up the reward drop box in TableManager. All three reflect the state at call
		// time.
		int iMailBoxIndex = TableManager.GetAttendentDropBoxIndex(
			UserDataManager.Instance.MyCommunityInfo.m_byAttendanceType,
			UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount);
		int iAttendType = (int)UserDataManager.Instance.MyCommunityInfo.m_byAttendanceType;
		int iDay = (int)UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount;
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Type["+iAttendType.ToString()+"], "+"Day["+iDay+"]");
		strUtil.Add("Reward : MailBoxIndex["+iMailBoxIndex+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("AttendType",iAttendType);
		json.Add("Day",iDay);
		json.Add("MailBoxIndex",iMailBoxIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Attend,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 유저 레벨업
	/// </summary>
	public static void User_LevelUp(int iUser_Level_BeforeLevel, int iUser_Level_AfterLevel)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The experience value is read at call time, after or before the level change depending on
		// when the caller runs this.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : BeforeLv["+iUser_Level_BeforeLevel+"], NowLv["+iUser_Level_AfterLevel+"],Exp["+UserDataManager.Instance.GetExp()+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("PrevLevel",iUser_Level_BeforeLevel);
		json.Add("NowLevel",iUser_Level_AfterLevel);
		json.Add("Exp",UserDataManager.Instance.GetExp());
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UserLevelUp,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 우정의 별 보내기
	/// </summary>
	public static void Send_Soul(string Receiver_UserNick, string Receiver_PID)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		// Length is read on both strings, so neither may be null. An empty PID or nickname is left
		// out of the text, while the JSON always holds both.
		if( Receiver_PID.Length > 0)
		{
			strUtil.Add("User : PID["+Receiver_PID+"]");
		}
		if( Receiver_UserNick.Length > 0)
		{
			strUtil.Add("User : Nick["+Receiver_UserNick+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserPID",Receiver_PID);
		json.Add("UserNick",Receiver_UserNick);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.SendSoulToFriend,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 튜토리얼 종결
	/// </summary>
	public static void TutorialEnd()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Both extra strings are empty, so only the behaviour type and player ID identify the
		// event.
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.TutorialEnd,string.Empty,string.Empty);
	}

	/// <summary>
	/// PvP 시작
	/// </summary>
	public static void Battle_Ready_PvP(string szEnemyNick, WD_Struct.HeroPlacementList kHeroList, WD_Struct.SoldierInfoList kSoldierList)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The JSON starts with the levels so that the hero and soldier loops below can add keys to
		// it and to the text at the same time.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+(int)UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : Nick["+szEnemyNick+"] NowBP["+UserDataManager.Instance.GetBP()+"]");
		
		// Every hero placement is logged, keyed by list position from 1: HeroDBKey_1, HeroIndex_1,
		// HeroGrade_1, HeroLevel_1, and so on.
		for( int i=0; i<kHeroList.elementVector.Count; ++i )
		{
			WD_Struct.HeroPlacementInfo kInfo = kHeroList.elementVector[i];
			strUtil.Add("Hero : DBKey["+kInfo.m_nHeroUniqueKey+"] "+
			            "Index["+kInfo.m_nHeroIndex+"] "+
			            "Grade["+kInfo.m_nHeroGrade+"] "+
			            "Level["+kInfo.m_nHeroLevel+"]");

			json.Add("HeroDBKey_"+(i+1).ToString(),kInfo.m_nHeroUniqueKey);
			json.Add("HeroIndex_"+(i+1).ToString(),kInfo.m_nHeroIndex);
			json.Add("HeroGrade_"+(i+1).ToString(),kInfo.m_nHeroGrade);
			json.Add("HeroLevel_"+(i+1).ToString(),kInfo.m_nHeroLevel);

		}

		// A separate counter keeps the soldier keys contiguous when zero-count entries are
		// skipped. Counts [0, 5, 3] give keys _1 and _2 for the second and third entries.
		int nSoldierLogCount = 1;
		for( int i=0; i<kSoldierList.elementVector.Count; ++i )
		{
			WD_Struct.SoldierInfo kInfo = kSoldierList.elementVector[i];
			if( kInfo.m_nCount > 0 )
			{
				strUtil.Add("Soldier : Index["+kInfo.m_nUnitIndex+"] "+
				            "Count["+kInfo.m_nCount+"] "+
				            "Level["+kInfo.m_byLevel+"]");

				json.Add("SoldierIndex_"+nSoldierLogCount.ToString(),kInfo.m_nUnitIndex);
				json.Add("SoldierCount_"+nSoldierLogCount.ToString(),kInfo.m_nCount);
				json.Add("SoldierLevel_"+nSoldierLogCount.ToString(),kInfo.m_byLevel);
				nSoldierLogCount++;
			}
		}

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.StartPvP,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// PvP 결과
	/// </summary>
	public static void Battle_Result_PvP_Attacker(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_ACK kProtocol)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// Nicknames, play time and the unit lists come from the NetBattleData singleton, while the
		// rewards, plunder, destruction and acquisitions come from the server reply passed in. The
		// record mixes both sources.
		string szAttacker = NetBattleData.Instance.m_AttackerInfo.m_szUserNick;
		string szDefender = NetBattleData.Instance.m_DefenderInfo.m_szUserNick;
		// The int cast drops any fractional part of the play time, so 42.9 is logged as 42.
		int iPlayingTime = (int)NetBattleData.Instance.BattlePlayingTime;
		WD_Struct.ServerAddRewardInfo kServerAdd = kProtocol.kBattleResultInfo.m_kAddRewardInfo;
		WD_Struct.PlunderResourceInfo kPlunder = kProtocol.kBattleResultInfo.m_kPlunderInfo;
		WD_Struct.DestroyResourceInfo kDestroy = kProtocol.kBattleResultInfo.m_kDestroyInfo;
		WD_Struct.AcquireResourceInfo kAcquire = kProtocol.kBattleResultInfo.m_kAcquireResourceInfo;
		WD_Struct.RecoveryHeroList kRecoveryHero = kProtocol.kBattleResultInfo.m_kRecoveryHeroList;
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : BattleNum["+kProtocol.m_kBattleHistory.m_nBattleNumber+
		            "] Attacker["+szAttacker+"] Defender["+szDefender+"]");
		strUtil.Add("Information : PlayTime["+iPlayingTime+"] DestroyRate["+
					kProtocol.kBattleResultInfo.m_nDestroyRate+"]");
		strUtil.Add("Information : TotalWin["+kProtocol.m_nTotalWinCount+
		            "] TotalDefeat["+kProtocol.m_nTotalDefeatCount+"]");
		
		strUtil.Add("BattlePoint : Total["+UserDataManager.Instance.GetBP()+"] "+
		            "Added["+kProtocol.kBattleResultInfo.m_nAddBattlePoint+"]");
		strUtil.Add("MinigamePoint : Total["+UserDataManager.Instance.GetMiniGamePoint()+"] "+
		            "Added["+kProtocol.kBattleResultInfo.m_byAddMiniGamePoint+"]");
		
		strUtil.Add("AddRewardResource : Gold["+kServerAdd.m_nAddRewardGold+"] "+
		            "Manastone["+kServerAdd.m_nAddRewardManaStone+"] "+
		            "Soul["+kServerAdd.m_nAddRewrdSoul+"] "+
		            "Crystal["+kServerAdd.m_nAddRewrdCashPoint+"]");
		strUtil.Add("AddRewardHero : DBKey["+kServerAdd.m_llAddRewardHeroIdentity+"] "+
		            "Index["+kServerAdd.m_nAddRewardHeroIndex+"]");
		strUtil.Add("AddRewardItem : Index["+kServerAdd.m_kAddRewardItemInfo.m_nIndex+"] "+
		            "Count["+kServerAdd.m_kAddRewardItemInfo.m_nCount+"]");

		strUtil.Add("PlunderResource : Gold["+kPlunder.m_nPlunderableGold+"] "+
		            "Manastone["+kPlunder.m_nPlunderableManaStone+"] "+
		            "Soul["+kPlunder.m_nPlunderableSoul+"]");
		
		strUtil.Add("DestoryResource : Gold["+kDestroy.m_nDestroyGold+"] "+
		            "Manastone["+kDestroy.m_nDestroyManaStone+"] "+
		            "Soul["+kDestroy.m_nDestroySoul+"]");
		
		strUtil.Add("AcquireResource : Gold["+kAcquire.m_nAcquireGold+"] "+
		            "Manastone["+kAcquire.m_nAcquireManaStone+"] "+
		            "Soul["+kAcquire.m_nAcquireSoul+"] "+
		            "Crystal["+kAcquire.m_nAcquireCashPoint+"]");
		
		// The text loops list every hero, every soldier entry including zero counts, and every
		// transport. The JSON loops further down skip zero-count soldiers.
		for( int i=0; i<NetBattleData.Instance.PvPUseHeroList.Count; ++i )
		{
			WD_Struct.HeroPlacementInfo kInfo = NetBattleData.Instance.PvPUseHeroList[i];
			strUtil.Add("Hero : DBKey["+kInfo.m_nHeroUniqueKey+"] "+
			            "Index["+kInfo.m_nHeroIndex+"] "+
			            "Grade["+kInfo.m_nHeroGrade+"] "+
			            "Level["+kInfo.m_nHeroLevel+"]");
		}
		for( int i=0; i<NetBattleData.Instance.PvPUseSoldierList.Count; ++i )
		{
			WD_Struct.SoldierInfo kInfo = NetBattleData.Instance.PvPUseSoldierList[i];
			strUtil.Add("Soldier : Index["+kInfo.m_nUnitIndex+"] "+
			            "Count["+kInfo.m_nCount+"] "+
			            "Level["+kInfo.m_byLevel+"]");
		}
		// Transports are numbered from 0 in the text, unlike the 1-based key numbering used for
		// heroes and soldiers.
		for( int i=0; i<NetBattleData.Instance.PvPTransportList.Count; ++i )
		{
			RuntimeSoldierInfo kInfo = NetBattleData.Instance.PvPTransportList[i];
			strUtil.Add("Transport : Number["+(int)i+"] "+
			            "Index["+kInfo.UnitIndex+"] "+
			            "Count["+kInfo.UnitCount+"] ");
		}
		// Recovery heroes and their remaining seconds appear only in the text.
		for( int i=0; i<kRecoveryHero.elementVector.Count; ++i )
		{
			WD_Struct.RecoveryHeroInfo kInfo = kRecoveryHero.elementVector[i];
			strUtil.Add("RecoveryHero : DBKey["+kInfo.m_llHeroIdentity+"] "+
			            "RemainSec["+kInfo.m_nRemainSec+"]");
		}

		// The JSON repeats the summary values and keys the unit lists separately below.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("BattleNum",kProtocol.m_kBattleHistory.m_nBattleNumber);
		json.Add("AttackerNick",szAttacker);
		json.Add("DefenderNick",szDefender);
		json.Add("PlayTime",iPlayingTime);
		json.Add("DestroyRate",(int)kProtocol.kBattleResultInfo.m_nDestroyRate);
		json.Add("TotalWin",kProtocol.m_nTotalWinCount);
		json.Add("TotalDefeat",kProtocol.m_nTotalDefeatCount);
		json.Add("TotalBP",UserDataManager.Instance.GetBP());
		json.Add("ChangeBP",(int)kProtocol.kBattleResultInfo.m_nAddBattlePoint);
		json.Add("TotalMinigamePoint",(int)UserDataManager.Instance.GetMiniGamePoint());
		json.Add("GainMinigamePoint",(int)kProtocol.kBattleResultInfo.m_byAddMiniGamePoint);
		json.Add("AddGold",kServerAdd.m_nAddRewardGold);
		json.Add("AddMana",kServerAdd.m_nAddRewardManaStone);
		json.Add("AddSoul",kServerAdd.m_nAddRewrdSoul);
		json.Add("AddCash",kServerAdd.m_nAddRewrdCashPoint);
		json.Add("AddHeroDBKey",kServerAdd.m_llAddRewardHeroIdentity);
		json.Add("AddHeroIndex",kServerAdd.m_nAddRewardHeroIndex);
		json.Add("AddItemIndex",kServerAdd.m_kAddRewardItemInfo.m_nIndex);
		json.Add("AddItemCount",kServerAdd.m_kAddRewardItemInfo.m_nCount);
		json.Add("PlunderGold",kPlunder.m_nPlunderableGold);
		json.Add("PlunderMana",kPlunder.m_nPlunderableManaStone);
		json.Add("PlunderSoul",kPlunder.m_nPlunderableSoul);
		json.Add("DestroyGold",kDestroy.m_nDestroyGold);
		json.Add("DestroyMana",kDestroy.m_nDestroyManaStone);
		json.Add("DestroySoul",kDestroy.m_nDestroySoul);
		json.Add("AcquireGold",kAcquire.m_nAcquireGold);
		json.Add("AcquireMana",kAcquire.m_nAcquireManaStone);
		json.Add("AcquireSoul",kAcquire.m_nAcquireSoul);
		json.Add("AcquireCash",kAcquire.m_nAcquireCashPoint);
		for( int i=0; i<NetBattleData.Instance.PvPUseHeroList.Count; ++i )
		{
			WD_Struct.HeroPlacementInfo kInfo = NetBattleData.Instance.PvPUseHeroList[i];
			json.Add("HeroDBKey_"+(i+1).ToString(),kInfo.m_nHeroUniqueKey);
			json.Add("HeroIndex_"+(i+1).ToString(),kInfo.m_nHeroIndex);
			json.Add("HeroGrade_"+(i+1).ToString(),kInfo.m_nHeroGrade);
			json.Add("HeroLevel_"+(i+1).ToString(),kInfo.m_nHeroLevel);
		}

		// The soldier counter restarts at 1 and advances only for entries with a positive count,
		// as in Battle_Ready_PvP.
		int nSoldierLogCount = 1;
		for( int i=0; i<NetBattleData.Instance.PvPUseSoldierList.Count; ++i )
		{
			WD_Struct.SoldierInfo kInfo = NetBattleData.Instance.PvPUseSoldierList[i];
			if( kInfo.m_nCount > 0 )
			{
				json.Add("SoldierIndex_"+nSoldierLogCount.ToString(),kInfo.m_nUnitIndex);
				json.Add("SoldierCount_"+nSoldierLogCount.ToString(),kInfo.m_nCount);
				json.Add("SoldierLevel_"+nSoldierLogCount.ToString(),kInfo.m_byLevel);
				nSoldierLogCount++;
			}
		}
		// Transport keys use the zero-based list position: TransportUnitIndex_0,
		// TransportUnitCount_0, and so on.
		for( int i=0; i<NetBattleData.Instance.PvPTransportList.Count; ++i )
		{
			RuntimeSoldierInfo kInfo = NetBattleData.Instance.PvPTransportList[i];
			json.Add("TransportUnitIndex_"+(int)i,kInfo.UnitIndex);
			json.Add("TransportUnitCount_"+(int)i,kInfo.UnitCount);
		}

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.ResultPvP,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 방어 PvP 결과
	/// </summary>
	public static void Battle_Result_PvP_Defender(WD_ProtocolBattle.SBC_PVP_BATTLE_RESULT_NTF kProtocol)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The defender's view shares the nickname and play-time sources with the attacker method,
		// but it takes only the acquired resources from the server notice.
		string szAttacker = NetBattleData.Instance.m_AttackerInfo.m_szUserNick;
		string szDefender = NetBattleData.Instance.m_DefenderInfo.m_szUserNick;
		int iPlayingTime = (int)NetBattleData.Instance.BattlePlayingTime;
		WD_Struct.AcquireResourceInfo kAcquire = kProtocol.kBattleResultInfo.m_kAcquireResourceInfo;

		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : BattleNum["+kProtocol.m_kBattleHistory.m_nBattleNumber+
		            "] Attacker["+szAttacker+"] Defender["+szDefender+"]");
		strUtil.Add("Information : PlayTime["+iPlayingTime+"] DestroyRate["+
		            kProtocol.kBattleResultInfo.m_nDestroyRate+"]");
		strUtil.Add("Information : TotalWin["+kProtocol.m_nTotalWinCount+
		            "] TotalDefeat["+kProtocol.m_nTotalDefeatCount+"]");
		
		strUtil.Add("BattlePoint : Total["+UserDataManager.Instance.GetBP()+"] "+
		            "Added["+kProtocol.kBattleResultInfo.m_nAddBattlePoint+"]");
		strUtil.Add("MinigamePoint : Total["+UserDataManager.Instance.GetMiniGamePoint()+"] "+
		            "Added["+kProtocol.kBattleResultInfo.m_byAddMiniGamePoint+"]");
		
		// Logs the protection buff index and its remaining seconds from the notice.
		strUtil.Add("ProtectBuff : Index["+kProtocol.m_nProtectBuffIndex+"] RemainSec["+kProtocol.m_nRemainSec+"]");
		
		strUtil.Add("AcquireResource : Gold["+kAcquire.m_nAcquireGold+"] "+
		            "Manastone["+kAcquire.m_nAcquireManaStone+"] "+
		            "Soul["+kAcquire.m_nAcquireSoul+"] "+
		            "Crystal["+kAcquire.m_nAcquireCashPoint+"]");
		
		// Each bunker gets a line with its building key, followed by one line for each soldier
		// stationed in it.
		for( int i=0; i<NetBattleData.Instance.PvPBunkerList.Count; ++i )
		{
			PvPBunkerInfo kBunkerInfo = NetBattleData.Instance.PvPBunkerList[i];
			strUtil.Add("BunkerInfo : DBKey["+kBunkerInfo.BuildingDBKey+"]");
			for( int ii=0; ii<kBunkerInfo.SoldierList.Count; ++ii )
			{
				WD_Struct.SoldierInfo kInfo = kBunkerInfo.SoldierList[ii];
				strUtil.Add("BunkerSoldier : Index["+kInfo.m_nUnitIndex+"] Count["+kInfo.m_nCount+"]");
			}
		}
		for( int i=0; i<NetBattleData.Instance.PvPUseSoldierList.Count; ++i )
		{
			WD_Struct.SoldierInfo kInfo = NetBattleData.Instance.PvPUseSoldierList[i];
			strUtil.Add("Soldier : Index["+kInfo.m_nUnitIndex+"] "+
			            "Count["+kInfo.m_nCount+"] "+
			            "Level["+kInfo.m_byLevel+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("BattleNum",kProtocol.m_kBattleHistory.m_nBattleNumber);
		json.Add("AttackerNick",szAttacker);
		json.Add("DefenderNick",szDefender);
		json.Add("PlayTime",iPlayingTime);
		json.Add("DestroyRate",(int)kProtocol.kBattleResultInfo.m_nDestroyRate);
		json.Add("TotalWin",kProtocol.m_nTotalWinCount);
		json.Add("TotalDefeat",kProtocol.m_nTotalDefeatCount);
		json.Add("TotalBP",UserDataManager.Instance.GetBP());
		json.Add("ChangeBP",(int)kProtocol.kBattleResultInfo.m_nAddBattlePoint);
		json.Add("TotalMinigamePoint",(int)UserDataManager.Instance.GetMiniGamePoint());
		json.Add("GainMinigamePoint",(int)kProtocol.kBattleResultInfo.m_byAddMiniGamePoint);
		json.Add("ProtectBuff",kProtocol.m_nProtectBuffIndex);
		json.Add("BuffRemainSec",kProtocol.m_nRemainSec);
		json.Add("GainGold",kAcquire.m_nAcquireGold);
		json.Add("GainMana",kAcquire.m_nAcquireManaStone);
		json.Add("GainSoul",kAcquire.m_nAcquireSoul);
		// Bunker keys use the zero-based bunker position. Soldier keys inside a bunker carry that
		// bunker's number, not a per-soldier number.
		for( int i=0; i<NetBattleData.Instance.PvPBunkerList.Count; ++i )
		{
			PvPBunkerInfo kBunkerInfo = NetBattleData.Instance.PvPBunkerList[i];
			json.Add("BunkerBuildingDBKey_"+(int)i,kBunkerInfo.BuildingDBKey);
			for( int ii=0; ii<kBunkerInfo.SoldierList.Count; ++ii )
			{
				WD_Struct.SoldierInfo kInfo = kBunkerInfo.SoldierList[ii];
				json.Add("BunkerUnitIndex_"+(int)i,kInfo.m_nUnitIndex);
				json.Add("BunkerUnitCount_"+(int)i,kInfo.m_nCount);
			}
		}

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.ResultPvP_Defence,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 스테이지 결과
	/// </summary>
    public static void Battle_Result_Stage(bool bIsWin, bool IsFirstClear, int iDifficulty, long[] kHerDBKeys, int[] kHeroIndexes, int[] kHeroLevels, int[] kSoldierIndexes, int[] kSoldierLevels, int[] kSouldCounts, WD_Struct.AcquireResourceInfo kAcquire, WD_Struct.ServerAddRewardInfo kServerAdd)
    {

		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// The key cost is looked up from the stage index and the current stage level rather than
		// passed in. RemainKey is the stage-key total at call time.
		int iUseKey = TableManager.GetStageKeyCount(NetBattleData.Instance.PvEStageIndex,(int)NetBattleData.Instance.CurrentStageLeve);
		int iPlayTime = (int)NetBattleData.Instance.BattlePlayingTime;
		// The value passes through a byte cast, so the logged destroy rate is always between 0 and
		// 255.
		int iDestroyRate = (byte)NetBattleData.Instance.BattleDestroyRate.get();
		int iTotalKey = UserDataManager.Instance.GetStageKey();
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : StageIndex["+NetBattleData.Instance.PvEStageIndex+
		            "] Difficulty["+iDifficulty+"] UsedKey["+iUseKey+"] RemainKey["+iTotalKey+"]");
		strUtil.Add("Information : PlayTime["+iPlayTime+"] DestroyRate["+iDestroyRate+
		            "] IsFirstClear["+IsFirstClear+"]");
		// The rented-hero line appears only when a hero was rented (index above 0). The JSON
		// always carries RentHeroIndex and RentHeroNick.
		if( NetBattleData.Instance.RentedHeroIndex > 0 )
		{
			strUtil.Add("Information : RentHeroIndex["+NetBattleData.Instance.RentedHeroIndex+
			            ", Nick["+NetBattleData.Instance.RentedHeroNick+"]");
		}

		// Each acquired resource gets a text line with the current total only when positive.
		if( kAcquire.m_nAcquireGold > 0 )
		{
			strUtil.Add("RewardGold : Total["+UserDataManager.Instance.GetGoldForLog()+
			            "] Gain["+kAcquire.m_nAcquireGold+"]");
		}
		if( kAcquire.m_nAcquireManaStone > 0 )
		{
			strUtil.Add("RewardManastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+
			            "] Gain["+kAcquire.m_nAcquireManaStone+"]");
		}
		if( kAcquire.m_nAcquireSoul > 0 )
		{
			strUtil.Add("RewardSoul : Total["+UserDataManager.Instance.GetSoulForLog()+
			            "] Gain["+kAcquire.m_nAcquireSoul+"]");
		}
		if( kAcquire.m_nAcquireCashPoint > 0 )
		{
			strUtil.Add("RewardCrystal : Total["+UserDataManager.Instance.GetCash()+
			            "] Gain["+kAcquire.m_nAcquireCashPoint+"]");
		}
		// Bonus item, hero and resources get text lines only when positive. The JSON below writes
		// every one of them, zero or not.
		if( kServerAdd.m_kAddRewardItemInfo.m_nIndex > 0 )
		{
			strUtil.Add("AddRewardItem : Index["+kServerAdd.m_kAddRewardItemInfo.m_nIndex+"] "+
			            "Count["+kServerAdd.m_kAddRewardItemInfo.m_nCount+"]");
		}
		if( kServerAdd.m_nAddRewardHeroIndex > 0 )
		{
			strUtil.Add("AddRewardHero : DBKey["+kServerAdd.m_llAddRewardHeroIdentity+"] "+
			            "Index["+kServerAdd.m_nAddRewardHeroIndex+"]");
		}
		if( kServerAdd.m_nAddRewardGold > 0 )
		{
			strUtil.Add("AddRewardGold : "+kServerAdd.m_nAddRewardGold);
		}
		if( kServerAdd.m_nAddRewardManaStone > 0 )
		{
			strUtil.Add("AddRewardManastone : "+kServerAdd.m_nAddRewardManaStone);
		}
		if( kServerAdd.m_nAddRewrdSoul > 0 )
		{
			strUtil.Add("AddRewardSoul : "+kServerAdd.m_nAddRewrdSoul);
		}
		if( kServerAdd.m_nAddRewrdCashPoint > 0 )
		{
			strUtil.Add("AddRewardCrystal : "+kServerAdd.m_nAddRewrdCashPoint);
		}

		// The JSON holds the full set of stage, key, time and reward fields regardless of the text
		// filters above.
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("StageIndex",NetBattleData.Instance.PvEStageIndex);
		json.Add("Difficulty",iDifficulty);
		json.Add("TotalKey",iTotalKey);
		json.Add("UseKey",iUseKey);
		json.Add("PlayTime",iPlayTime);
		json.Add("DestroyRate",iDestroyRate);
		json.Add("IsFirstClear",IsFirstClear);
		json.Add("RentHeroIndex",NetBattleData.Instance.RentedHeroIndex);
		json.Add("RentHeroNick",NetBattleData.Instance.RentedHeroNick);
		json.Add("AcquireGold",kAcquire.m_nAcquireGold);
		json.Add("AcquireMana",kAcquire.m_nAcquireManaStone);
		json.Add("AcquireSoul",kAcquire.m_nAcquireSoul);
		json.Add("AcquireCash",kAcquire.m_nAcquireCashPoint);
		json.Add("BonusItemIndex",kServerAdd.m_kAddRewardItemInfo.m_nIndex);
		json.Add("BonusItemCount",kServerAdd.m_kAddRewardItemInfo.m_nCount);
		json.Add("BonusHeroDBKey",kServerAdd.m_llAddRewardHeroIdentity);
		json.Add("BonusHeroIndex",kServerAdd.m_nAddRewardHeroIndex);
		json.Add("BonusGold",kServerAdd.m_nAddRewardGold);
		json.Add("BonusMana",kServerAdd.m_nAddRewardManaStone);
		json.Add("BonusSoul",kServerAdd.m_nAddRewrdSoul);
		json.Add("BonusCash",kServerAdd.m_nAddRewrdCashPoint);

		int nHeroCount = 1;
		// Heroes whose index is 0 or less are skipped, and numbering stays contiguous: indexes
		// [101, 0, 205] give HeroIndex_1 = 101 and HeroIndex_2 = 205. DB keys appear in the text
		// only. kHerDBKeys and kHeroLevels must be at least as long as kHeroIndexes.
		for( int i=0; i<kHeroIndexes.Length; ++i )
		{
			if( kHeroIndexes[i] > 0 )
			{
				strUtil.Add("UsedHero : DBKey["+kHerDBKeys[i]+"] "+
				            "Index["+kHeroIndexes[i]+"] "+
				            "Level["+kHeroLevels[i]+"]");
				
				json.Add("HeroIndex_"+nHeroCount,kHeroIndexes[i]);
				json.Add("HeroLevel_"+nHeroCount,kHeroLevels[i]);
				nHeroCount++;
			}
		}

		int nSoldierCount = 1;
		// Soldiers follow the same rule: entries with index 0 or less are skipped and the keys are
		// renumbered from 1. Entries with a valid index and a zero count are still logged.
		for( int i=0; i<kSoldierIndexes.Length; ++i )
		{
			if( kSoldierIndexes[i] <= 0 )
				continue;

			strUtil.Add("UsedSoldier : Index["+kSoldierIndexes[i]+"] "+
			            "Level["+kSoldierLevels[i]+"] "+
			            "Count["+kSouldCounts[i]+"]");

			json.Add("SoldierIndex_"+nSoldierCount, kSoldierIndexes[i]);
			json.Add("SoldierLevel_"+nSoldierCount, kSoldierLevels[i]);
			json.Add("SoldierCount_"+nSoldierCount, kSouldCounts[i]);
			nSoldierCount++;
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.ResultPvE,strUtil.ToString(),
		                            json.ToString());
    }

	/// <summary>
	/// 방어 PvE 결과
	/// </summary>
	public static void Battle_Result_DefencePvE(int iDefenceStageIndex, WD_Struct.DefenceStageResultInfo defenceStageResultInfo, int iRewardMailBoxIndex)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;

		// m_bResult 0 maps to "False" and any other value to "True". The JSON stores this string
		// under IsWin, not a bool.
		string szResult = defenceStageResultInfo.m_bResult == 0 ? "False" : "True"; 

		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : DefenceStageIndex["+iDefenceStageIndex+"]");
		strUtil.Add("Information : Win["+szResult+"]");
		strUtil.Add("Information : m_nDestroyRate["+defenceStageResultInfo.m_nDestroyRate+"]");
		strUtil.Add("Information : m_nPlayTime["+defenceStageResultInfo.m_nPlayTime+"]");
		strUtil.Add("Information : m_byAddMiniGamePoint["+defenceStageResultInfo.m_byAddMiniGamePoint+"]");
		strUtil.Add("Information : RewardMailBoxIndex["+iRewardMailBoxIndex+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("StageIndex",iDefenceStageIndex);
		json.Add("IsWin",szResult);
		json.Add("DestroyRate",(int)defenceStageResultInfo.m_nDestroyRate);
		json.Add("PlayTime",(int)defenceStageResultInfo.m_nPlayTime);
		json.Add("AddMinigamePoint",(int)defenceStageResultInfo.m_byAddMiniGamePoint);
		json.Add("RewardMailBoxIndex",iRewardMailBoxIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.ResultDefencePvE,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 미션 보상
	/// </summary>
	public static void Mission_Reward(int Mission_Index, int GetGold, int GetManastone, int GetSoul, int GetCash, string Add_Reward_Type, int GetItem_Index, int GetItem_Count, int GetHero_Index, long GetHero_DBKey)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The item line is gated on a positive item index, and the hero line on a positive hero DB
		// key rather than on the hero index.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Index["+Mission_Index+"] Type["+Add_Reward_Type+"]");
		
		if( GetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+GetGold+"]");
		}
		if( GetManastone > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+
			            GetManastone+"]");
		}
		if( GetSoul > 0 )
		{		
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+GetSoul+"]");
		}
		if( GetCash > 0 )
		{		
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+GetCash+"]");
		}
		if( GetItem_Index > 0 )
		{		
			strUtil.Add("RewardItem : Index["+GetItem_Index+"] Count["+GetItem_Count+"]");
		}
		if( GetHero_DBKey > 0 )
		{
			strUtil.Add("RewardHero : DBKey["+GetHero_DBKey+"] Index["+GetHero_Index+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",GetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",GetManastone);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",GetSoul);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",GetCash);
		json.Add("ItemIndex",GetItem_Index);
		json.Add("ItemCount",GetItem_Count);
		json.Add("HeroDBKey",GetHero_DBKey);
		json.Add("HeroIndex",GetHero_Index);
		json.Add("MissionIndex",Mission_Index);
		json.Add("ContentType",Add_Reward_Type);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.RewardMission,strUtil.ToString(),
		                            json.ToString());
	}

	/// <summary>
	/// My 길드전 결과
	/// </summary>
	public static void Battle_Result_MyGuildWar(int basicHonor, int basicGold, int basicMana, int basicSoul, int bonusHonor, int bonusGold, int bonusMana, int bonusSoul, float fMyDestroyRate, float fStageDestroyRate, int nGuildTotalPoint)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The destroy rates are floats and are logged as passed. The stage rate is written to the
		// JSON under TotalDestroyRate.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : BasicHonor["+basicHonor+"]");
		strUtil.Add("Information : BasicGold["+basicGold+"]");
		strUtil.Add("Information : BasicMana["+basicMana+"]");
		strUtil.Add("Information : BasicSoul["+basicSoul+"]");
		strUtil.Add("Information : DestroyBonusHonor["+bonusHonor+"]");
		strUtil.Add("Information : DestroyBonusGold["+bonusGold+"]");
		strUtil.Add("Information : DestroyBonusMana["+bonusMana+"]");
		strUtil.Add("Information : DestroyBonusSoul["+bonusSoul+"]");
		strUtil.Add("Information : MyDestroyRate["+fMyDestroyRate+"]");
		strUtil.Add("Information : StageDestroyRate["+fStageDestroyRate+"]");
		strUtil.Add("Information : GuildTotalPoint["+nGuildTotalPoint+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("BasicHonor",basicHonor);
		json.Add("BasicGold",basicGold);
		json.Add("BasicMana",basicMana);
		json.Add("BasicSoul",basicSoul);
		json.Add("DestroyBonusHonor",bonusHonor);
		json.Add("DestroyBonusGold",bonusGold);
		json.Add("DestroyBonusMana",bonusMana);
		json.Add("DestroyBonusSoul",bonusSoul);
		json.Add("MyDestroyRate",fMyDestroyRate);
		json.Add("TotalDestroyRate",fStageDestroyRate);
		json.Add("GuildTotalPoint",nGuildTotalPoint);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.MyResultGuildWar,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// Total 길드전 결과
	/// </summary>
	public static void Battle_Result_TotalGuildWar(string result, int totalGP, int addGP, int totalGuildWarPoint, string otherGuildName, int otherTotalGuildWarPoint)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The guild's key and name are read from GuildManager and written only to the JSON. The
		// text holds the caller's values.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : Result["+result+"]");
		strUtil.Add("Information : MyTotalGP["+totalGP+"]");
		strUtil.Add("Information : MyAddGP["+addGP+"]");
		strUtil.Add("Information : MyTotalGuildWarPoint["+totalGuildWarPoint+"]");
		strUtil.Add("Information : OtherGuildName["+otherGuildName+"]");
		strUtil.Add("Information : OtherTotalGuildWarPoint["+otherTotalGuildWarPoint+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("GuildDBKey",GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
		json.Add("GuildName",GuildManager.Instance.GetMyGuildDetailInfo().m_szName);
		json.Add("Result",result);
		json.Add("MyTotalGP",totalGP);
		json.Add("MyAddGP",addGP);
		json.Add("MyTotalGuildWarPoint",totalGuildWarPoint);
		json.Add("EnemyGuildName",otherGuildName);
		json.Add("EnemyTotalGuildWarPoint",otherTotalGuildWarPoint);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.TotalResultGuildWar,strUtil.ToString(),json.ToString());

	}

	/// <summary>
	/// 길드 결전 포인트 받기
	/// </summary>
	public static void GetGuildHonorPoint(int iTotalHonorPoint, int iGetHonorPoint)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The guild key and name are read from GuildManager at call time; the honor points come
		// from the caller.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : TotalHonorPoint["+iTotalHonorPoint+"] GetHonorPoint["+iGetHonorPoint+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
		json.Add("GuildName",GuildManager.Instance.GetMyGuildDetailInfo().m_szName);
		json.Add("TotalHonorPoint",iTotalHonorPoint);
		json.Add("GetHonorPoint",iGetHonorPoint);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GetHonorPoint,strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 퀘스트 보상
	/// </summary>
	public static void Quest_Reward(int Quest_Index, string Quest_Contents_Type, int GetGold, int GetManastone, int GetSoul, int GetCash, int GetItem, int GetItemCount, int DropBoxIndex,bool bQuest = true)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Resource lines appear in the text only when positive. The JSON holds every total and
		// gain together with the item, drop box, quest index and content type.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : Index["+Quest_Index+"] Type["+Quest_Contents_Type+"]");
		
		if( GetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+GetGold+"]");
		}
		if( GetManastone > 0 )
		{		
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+
			            GetManastone+"]");
		}
		if( GetSoul > 0 )
		{		
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+GetSoul+"]");
		}
		if( GetCash > 0 )
		{		
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+GetCash+"]");
		}
		if( GetItem > 0 )
		{		
			strUtil.Add("RewardItem : Index["+GetItem+"] Count["+GetItemCount+"]");
		}
		if( DropBoxIndex > 0 )
		{
			strUtil.Add("RewardDropBox : Index["+DropBoxIndex+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",GetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",GetManastone);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",GetSoul);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",GetCash);
		json.Add("ItemIndex",GetItem);
		json.Add("ItemCount",GetItemCount);
		json.Add("MailBoxIndex",DropBoxIndex);
		json.Add("QuestIndex",Quest_Index);
		json.Add("ContentType",Quest_Contents_Type);
		
		// bQuest, true by default, picks RewardQuest. Passing false logs the same content as
		// RewardChallenge.
		if( bQuest == true )
		{
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.RewardQuest,strUtil.ToString(),
			                            json.ToString());
		}
		else
		{
			PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.RewardChallenge,strUtil.ToString(),
			                            json.ToString());
		}
	}

	/// <summary>
	/// 튜토리얼 시작
	/// </summary>
	public static void TutorialStart()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Both extra strings are empty, as in TutorialEnd.
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.TutorialStart,string.Empty,string.Empty);
	}

	/// <summary>
	/// 우정 요청
	/// </summary>
	public static void Friend_Invite(string User_Invite_Nick)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Only the invited player's nickname is logged.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : Nick["+User_Invite_Nick+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserNick",User_Invite_Nick);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.RequestMakeFriend,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 젬 합성
	/// </summary>
	public static void Gem_Mix(int UseManaStone, int Item_Index, int Item_Material_Index, int Item_Material_Count)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs the resulting item index, the material index and count, and the mana stone spent
		// with its current total.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Original : Index["+Item_Index+"]");
		strUtil.Add("Material : Index["+Item_Material_Index+"] Count["+Item_Material_Count+"]");
		strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
		            UseManaStone+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("UseMana",UseManaStone);
		json.Add("ItemIndex",Item_Index);
		json.Add("MaterialIndex",Item_Material_Index);
		json.Add("MaterialCount",Item_Material_Count);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GemMix,strUtil.ToString(),
		                            json.ToString());
	}

	/// <summary>
	/// 길드 생성
	/// </summary>
	public static void Guild_Make(int Guild_PK, string Guild_Name, string Guild_Grade, int UseGold, int UseManaStone,int EmblemIndex)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Gold and mana stone get text lines only when positive. The JSON holds the gold total and
		// amount but not the mana stone amount.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : PK["+Guild_PK+"] "+"Name["+Guild_Name+"] Grade["+Guild_Grade+
		            "] Emblem["+EmblemIndex+"]");
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] "+
			            "Used["+UseManaStone+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("GuildDBKey",Guild_PK);
		json.Add("GuildName",Guild_Name);
		json.Add("GuildGrade",Guild_Grade);
		json.Add("EmblemIndex",EmblemIndex);
			
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildMake,strUtil.ToString(),
		                            json.ToString());
	}
	
	/// <summary>
	/// 길드 해체
	/// </summary>
	public static void Guild_Destroy()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs whatever guild detail GuildManager holds at call time, so the key and name reflect
		// the state when this method runs.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity+"] "+
		            "Name["+GuildManager.Instance.GetMyGuildDetailInfo().m_szName+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
		json.Add("GuildName",GuildManager.Instance.GetMyGuildDetailInfo().m_szName);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildDestoy,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드원 직위 변경
	/// </summary>
	public static void Guild_MemberGrade(string Guild_MemberGrade_Target, string Guild_MemberGrade_Before, string Guild_MemberGrade_After)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The target nickname appears in the text only; the JSON holds the guild identity and the
		// before and after grades.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity+"] "+
		            "Name["+GuildManager.Instance.GetMyGuildDetailInfo().m_szName+"]");
		strUtil.Add("User : Nick["+Guild_MemberGrade_Target+"]"+" BeforeGrade["+Guild_MemberGrade_Before+
		            "]"+" AfterGrade["+Guild_MemberGrade_After+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
		json.Add("GuildName",GuildManager.Instance.GetMyGuildDetailInfo().m_szName);
		json.Add("BeforeGrade",Guild_MemberGrade_Before);
		json.Add("AfterGrade",Guild_MemberGrade_After);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildMemberGrade,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 길드 지원 부대
	/// </summary>
	public static void Guild_Support(string Guild_Support_Target, int Guild_SupportSoldier1_Type, int Guild_SupportSoldier1_Count, int Guild_SupportSoldier2_Type, int Guild_SupportSoldier2_Count, int Guild_SupportSoldier3_Type, int Guild_SupportSoldier3_Count, int Guild_SupportSoldier4_Type, int Guild_SupportSoldier4_Count)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The guild point total is read once and appears only in the text.
		int iGuildPoint = GuildManager.Instance.GetMyGuildDetailInfo().m_nGuildPoint;
		
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : PK["+GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity+"] "+
		            "Name["+GuildManager.Instance.GetMyGuildDetailInfo().m_szName+"] GP["+iGuildPoint+"]");
		strUtil.Add("User : Nick["+Guild_Support_Target+"]");

		// Each of the four support slots gets a text line only when both its type and its count
		// are positive. The JSON always writes all four pairs, numbered 1 to 4.
		if( Guild_SupportSoldier1_Type > 0 && Guild_SupportSoldier1_Count > 0 )
		{
			strUtil.Add("Soldier : Index["+Guild_SupportSoldier1_Type+"] "+
			            "Count["+Guild_SupportSoldier1_Count+"]");
		}
		if( Guild_SupportSoldier2_Type > 0 && Guild_SupportSoldier2_Count > 0 )
		{
			strUtil.Add("Soldier : Index["+Guild_SupportSoldier2_Type+"] "+
			            "Count["+Guild_SupportSoldier2_Count+"]");
		}
		if( Guild_SupportSoldier3_Type > 0 && Guild_SupportSoldier3_Count > 0 )
		{
			strUtil.Add("Soldier : Index["+Guild_SupportSoldier3_Type+"] "+
			            "Count["+Guild_SupportSoldier3_Count+"]");
		}
		if( Guild_SupportSoldier4_Type > 0 && Guild_SupportSoldier4_Count > 0 )
		{
			strUtil.Add("Soldier : Index["+Guild_SupportSoldier4_Type+"] "+
			            "Count["+Guild_SupportSoldier4_Count+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("GuildDBKey",GuildManager.Instance.GetMyGuildDetailInfo().m_nIdentity);
		json.Add("GuildName",GuildManager.Instance.GetMyGuildDetailInfo().m_szName);
		json.Add("UserNick",Guild_Support_Target);
		json.Add("SoldierIndex_1",Guild_SupportSoldier1_Type);
		json.Add("SoldierCount_1",Guild_SupportSoldier1_Count);
		json.Add("SoldierIndex_2",Guild_SupportSoldier2_Type);
		json.Add("SoldierCount_2",Guild_SupportSoldier2_Count);
		json.Add("SoldierIndex_3",Guild_SupportSoldier3_Type);
		json.Add("SoldierCount_3",Guild_SupportSoldier3_Count);
		json.Add("SoldierIndex_4",Guild_SupportSoldier4_Type);
		json.Add("SoldierCount_4",Guild_SupportSoldier4_Count);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.GuildSupportUnit,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 회원탈퇴 신청
	/// </summary>
	public static void Withdrawal()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Withdrawal,string.Empty,string.Empty);
	}

	/// <summary>
	/// 회원탈퇴 철회
	/// </summary>
	public static void WithdrawalCancel()
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.CancelWithdrawal,
		                            string.Empty,string.Empty);
	}

	/// <summary>
	/// 캐쉬샵에서 영웅 구입
	/// </summary>
	public static void Item_Premiumshop_Hero(int UseGold, int UseManaStone,int UseSoul, int UseCash, int Buy_Type, ref int[] Hero_Indexes, ref long[] Hero_DBKeys)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Spent resources get a text line only when positive. The JSON holds only the gold and
		// cash totals and amounts, along with the shop index.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+Buy_Type+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+
			            UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("ShopIndex",Buy_Type);

		int count = 1;
		// Hero slots whose index is 0 or less are skipped, and the keys are renumbered from 1.
		// Hero_DBKeys is read at the same position, so it must be at least as long as
		// Hero_Indexes.
		for( int i=0; i<Hero_Indexes.Length; ++i )
		{
			if( Hero_Indexes[i] <= 0 )
				continue;
			
			strUtil.Add("Hero : DBKey["+Hero_DBKeys[i]+"] "+
			            "Index["+Hero_Indexes[i]+"]");
			json.Add("HeroDBKey_"+count,Hero_DBKeys[i]);
			json.Add("HeroIndex_"+count,Hero_Indexes[i]);
			count++;
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyHero,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 캐쉬샵에서 캐쉬 거래
	/// </summary>
	public static void CashExchange(int ShopIndex, int GetGold, int GetManastone, int GetSoul, int GetCash, int UseGold, int UseManaStone, int UseSoul, int UseCash)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The text lists both what was spent and what was received. The JSON keeps the cash total
		// and amount spent, the shop index and the three resource gains, but not the gold, mana
		// stone or soul spent.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+ShopIndex+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		
		if( GetGold > 0 )
		{
			strUtil.Add("RewardGold : Amount["+GetGold+"]");
		}
		if( GetManastone > 0 )
		{
			strUtil.Add("RewardManastone : Amount["+GetManastone+"]");
		}
		if( GetCash > 0 )
		{
			strUtil.Add("RewardCrystal : Amount["+GetCash+"]");
		}
		if( GetSoul > 0 )
		{
			strUtil.Add("RewardSoul : Amount["+GetSoul+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("ShopIndex",ShopIndex);
		json.Add("GainGold",GetGold);
		json.Add("GainMana",GetManastone);
		json.Add("GainSoul",GetSoul);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyResource,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 캐쉬샵에서 쉴드 구입
	/// </summary>
	public static void Item_Premiumshop_Shield(int UseGold, int UseManaStone, int UseSoul, int UseCash, int Buy_Type, int Shield_LiveTime)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The shield duration is always written to the text and the JSON; spent resources follow
		// the usual text-only-when-positive rule.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+Buy_Type+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		strUtil.Add("Shield : RemainTime["+Shield_LiveTime+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("ShopIndex",Buy_Type);
		json.Add("ShieldRemainTime",Shield_LiveTime);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyShield,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 캐쉬샵에서 캠페인키 구입
	/// </summary>
	public static void Item_Premiumshop_CampaignKey(int UseGold, int UseManaStone, int UseSoul, int UseCash, int Buy_Type, int BeforeCamKeyCount, int GetCamKeyCount, int AfterCamKeyCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Key counts before the purchase, bought, and after are all supplied by the caller and
		// written unchanged.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+Buy_Type+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		strUtil.Add("Key : BeforeCount["+BeforeCamKeyCount+"] BuyCount["+GetCamKeyCount+"] NowCount["+AfterCamKeyCount+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("ShopIndex",Buy_Type);
		json.Add("BeforeKeyCount",BeforeCamKeyCount);
		json.Add("BuyKeyCount",GetCamKeyCount);
		json.Add("NowKeyCount",AfterCamKeyCount);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyCampaignKey,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 캐쉬샵에서 강화캡슐 구입
	/// </summary>
	public static void Item_Premiumshop_GachaBox(int UseGold, int UseManaStone, int UseSoul, int UseCash, int Buy_Type, int HeroIndex, int ItemIndex, int DropValue)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Hero, item and drop value get text lines only when positive, while the JSON always
		// includes them.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+Buy_Type+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		if( HeroIndex > 0 )
		{
			strUtil.Add("HeroIndex ["+HeroIndex+"]");
		}
		if( ItemIndex > 0 )
		{
			strUtil.Add("ItemIndex ["+ItemIndex+"]");
		}
		if( DropValue > 0 )
		{
			strUtil.Add("DropValue ["+DropValue+"]");
		}
	
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("HeroIndex",HeroIndex);
		json.Add("ItemIndex",ItemIndex);
		json.Add("DropValue",DropValue);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyGachaBox,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 스테이지 테마 클리어 보상
	/// </summary>
	public static void Stage_ThemeCleareReward(int nStageRewardIndex, WD_Struct.GiftInfoList GiftInfoList)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logs the reward index with one mailbox index for each gift received.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : StageRewardIndex["+nStageRewardIndex+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("StageRewardIndex",nStageRewardIndex);

		int nCount = 1;
		// Gift keys are numbered from 1 with an underscore (MailBoxIndex_1), unlike the
		// unseparated keys in UseCoupon.
		for( int i=0; i<GiftInfoList.elementVector.Count; ++i )
		{
			strUtil.Add("GetGift : MailBoxIndex["+GiftInfoList.elementVector[i].m_nMailBoxIndex+"]");
			json.Add("MailBoxIndex_"+nCount,GiftInfoList.elementVector[i].m_nMailBoxIndex);
			nCount++;
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.ThemeClear_Rewarded,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 캐쉬샵에서 젬 구입
	/// </summary>
	public static void Item_Premiumshop_Gem(int UseGold, int UseManaStone, int UseSoul, int UseCash, int Buy_Type, ref int[] Gem_Indexes)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same pattern as Item_Premiumshop_Hero, but with gems only and no DB keys.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+Buy_Type+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		json.Add("ShopIndex",Buy_Type);
		
		int count = 1;
		// Gem slots at 0 or less are skipped, and the keys are renumbered from 1: GemIndex_1,
		// GemIndex_2.
		for( int i=0; i<Gem_Indexes.Length; ++i )
		{
			if( Gem_Indexes[i] <= 0 )
				continue;
			
			strUtil.Add("Gem : Index["+Gem_Indexes[i]+"]");
			json.Add("GemIndex_"+count,Gem_Indexes[i]);
			count++;
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyGem,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 영웅 회복 완료
	/// </summary>
	public static void Hero_Recovery(int UseGold, int UseManaStone, int UseSoul, int UseCash, int Hero_Index, long Hero_DBKey, int Recovery_RemainTime, string ImmediateType)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The hero, the remaining recovery time and the immediate flag appear in the text only.
		// The JSON holds the levels and the gold and cash totals with the amounts spent.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Hero : DBKey["+Hero_DBKey+"] Index["+Hero_Index+"]");
		strUtil.Add("Information : RecoveryRemainTime["+Recovery_RemainTime+"] IsImmediate["+ImmediateType+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.HeroRecovery,strUtil.ToString(),
		                            json.ToString());
	}

	/// <summary>
	/// 실결제 결과
	/// </summary>
	public static void Buy_InAppItem(WD_Struct.UserDataInfo kPrevData, string szCashCode, int nGetCash)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Produces three records: a UserBehavior record, the resource difference from
		// WriteUserChangeAsset, and a "BuyIAP" record in DB_NAME.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		// The price is looked up from the cash code in TableManager each time it is needed, three
		// times in this method.
		strUtil.Add("Information : CashCode["+szCashCode+"] Price["+TableManager.GetSkuPriceInTable(szCashCode)+"]");

		if( nGetCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+nGetCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",nGetCash);
		json.Add("ShopIndex",szCashCode);
		json.Add("Price",TableManager.GetSkuPriceInTable(szCashCode));
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Buy_InAppItem,
		                            strUtil.ToString(),json.ToString());

		// kPrevData must be the snapshot taken before the purchase was credited, so the crystal
		// difference shows the amount bought.
		WriteUserChangeAsset(kPrevData);

		// EventDate is the local clock at the moment this record is built.
		SolriTroJsonWrapper json2 = new SolriTroJsonWrapper();
		json2.Add("PlayerID",GetPlayerID());
		json2.Add("CashCode",szCashCode);
		json2.Add("Price",TableManager.GetSkuPriceInTable(szCashCode));
		json2.Add("EventDate",DateTime.Now);
		SolriTroLogData log = new SolriTroLogData(DB_NAME,"BuyIAP",json2.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);
	}

	/// <summary>
	/// 실결제 결과
	/// </summary>
	public static void Buy_BuilderItem(WD_Struct.UserDataInfo kPrevData, string szCashCode, int nGetCash)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same three-record structure as Buy_InAppItem, with the Buy_InAppBuilder behaviour type.
		// It uses the same "BuyIAP" table, so the two purchase kinds differ there only by cash
		// code.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : CashCode["+szCashCode+"] Price["+
					TableManager.GetSkuPriceInTable(szCashCode)+"]");
		
		if( nGetCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+nGetCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",nGetCash);
		json.Add("ShopIndex",szCashCode);
		json.Add("Price",TableManager.GetSkuPriceInTable(szCashCode));
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Buy_InAppBuilder,
		                            strUtil.ToString(),json.ToString());

		WriteUserChangeAsset(kPrevData);

		SolriTroJsonWrapper json2 = new SolriTroJsonWrapper();
		json2.Add("PlayerID",GetPlayerID());
		json2.Add("CashCode",szCashCode);
		json2.Add("Price",TableManager.GetSkuPriceInTable(szCashCode));
		json2.Add("EventDate",DateTime.Now);
		SolriTroLogData log = new SolriTroLogData(DB_NAME,"BuyIAP",json2.ToString());
		if( SolriTroLog.GetInstance() != null )
			SolriTroLog.GetInstance().AddLog(log);
	}

	/// <summary>
	/// Buy_BuilderItemCrystal
	/// </summary>
	public static void Buy_BuilderItemCrystal(int iItemIndex, int iUseCrystal)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Item and crystal lines appear in the text only when positive; the JSON always has both
		// along with the cash total.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");

		if( iItemIndex > 0 )
		{
			strUtil.Add("ItemIndex : Index["+iItemIndex+"]");
		}

		if( iUseCrystal > 0 )
		{
			strUtil.Add("Crystal : UseCrystal["+iUseCrystal+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("ItemIndex",iItemIndex);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCrystal",iUseCrystal);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Buy_BuilderCrystal,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// Item 판매
	/// </summary>
	public static void Item_Sell(int GetGold, int GetManastone, int GetCash, int ItemIndex, int ItemCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Each gain gets a text line only when positive, while the JSON holds every total and gain
		// with the item index and count.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Item : Index["+ItemIndex+"] Count["+ItemCount+"]");
		
		if( GetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+GetGold+"]");
		}
		if( GetManastone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+
			            GetManastone+"]");
		}
		if( GetCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+GetCash+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",GetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",GetManastone);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",GetCash);
		json.Add("ItemIndex",ItemIndex);
		json.Add("ItemCount",ItemCount);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Item_Sell,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 건물 철거
	/// </summary>
	public static void Building_Destroy(int UseGold, int UseManaStone, int GetGold, int GetManaStone, int GetSoul, int GetCash, int Building_Index, long Building_DBKey)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Logged under the RemoveObstacle behaviour type. Gains are listed with their totals,
		// spends only as amounts, and each appears in the text only when positive.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+(int)UserDataManager.Instance.MyDataInfo.m_wLevel+
		            "] HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Building : DBKey["+Building_DBKey+"] Index["+Building_Index+"]");

		if( GetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+GetGold+"]");
		}
		if( GetManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+
			            GetManaStone+"]");
		}
		if( GetSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+GetSoul+"]");
		}
		if( GetCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+GetCash+"]");
		}

		if( UseGold > 0 )
		{
			strUtil.Add("UsedGold : Amount["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("UsedManastone : Amount["+UseManaStone+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",GetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",GetManaStone);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",GetSoul);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",GetCash);
		json.Add("UseGold",UseGold);
		json.Add("UseMana",UseManaStone);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.RemoveObstacle,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 미니게임 달성 로깅
	/// </summary>
	public static void PlayMinigame(int nMiniGameType, float fPlayTime, int GetGold, int GetManaStone, int GetSoul, int GetCrystal)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// A positive play time also controls whether the minigame type appears in the text. The
		// JSON always has both.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		
		if( fPlayTime > 0 )
		{
			strUtil.Add("Infomation : Type["+nMiniGameType+"], PlayTime["+fPlayTime+"]");
		}
		if( GetGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Gain["+GetGold+"]");
		}
		if( GetManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Gain["+
			            GetManaStone+"]");
		}
		if( GetSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Gain["+GetSoul+"]");
		}
		if( GetCrystal > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Gain["+GetCrystal+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("GainGold",GetGold);
		json.Add("TotalMana",UserDataManager.Instance.GetManaStoneForLog());
		json.Add("GainMana",GetManaStone);
		json.Add("TotalSoul",UserDataManager.Instance.GetSoulForLog());
		json.Add("GainSoul",GetSoul);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("GainCash",GetCrystal);
		json.Add("MinigameType",nMiniGameType);
		json.Add("PlayTime",fPlayTime);

		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.PlayMinigame,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 캐쉬샵에서 진화석 상품 구매
	/// </summary>
	public static void Item_Premiumshop_EvolutionStone(int UseGold, int UseManaStone,int UseSoul, int UseCash, int Buy_Type, ref int[] EvolutionStone_Indexes)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same pattern as Item_Premiumshop_Gem, but the keys are ItemIndex_1, ItemIndex_2 and so
		// on.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : UserLevel["+UserDataManager.Instance.MyDataInfo.m_wLevel+"] "+
		            "HallLevel["+UserDataManager.Instance.GetMyCityhallLevel(false)+"]");
		strUtil.Add("Information : ShopIndex["+Buy_Type+"]");
		
		if( UseGold > 0 )
		{
			strUtil.Add("Gold : Total["+UserDataManager.Instance.GetGoldForLog()+"] Used["+UseGold+"]");
		}
		if( UseManaStone > 0 )
		{
			strUtil.Add("Manastone : Total["+UserDataManager.Instance.GetManaStoneForLog()+"] Used["+
			            UseManaStone+"]");
		}
		if( UseSoul > 0 )
		{
			strUtil.Add("Soul : Total["+UserDataManager.Instance.GetSoulForLog()+"] Used["+UseSoul+"]");
		}
		if( UseCash > 0 )
		{
			strUtil.Add("Crystal : Total["+UserDataManager.Instance.GetCash()+"] Used["+UseCash+"]");
		}

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("UserLevel",(int)UserDataManager.Instance.MyDataInfo.m_wLevel);
		json.Add("HallLevel",UserDataManager.Instance.GetMyCityhallLevel(false));
		json.Add("TotalGold",UserDataManager.Instance.GetGoldForLog());
		json.Add("UseGold",UseGold);
		json.Add("TotalCash",UserDataManager.Instance.GetCash());
		json.Add("UseCash",UseCash);
		
		int count = 1;
		// Slots at 0 or less are skipped, and numbering stays contiguous.
		for( int i=0; i<EvolutionStone_Indexes.Length; ++i )
		{
			if( EvolutionStone_Indexes[i] <= 0 )
				continue;
			
			strUtil.Add("EvolutionStone : Index["+EvolutionStone_Indexes[i]+"]");
			json.Add("ItemIndex_"+count,EvolutionStone_Indexes[i]);
			count++;
		}
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cashshop_BuyEvolutionStone,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 수비 부대 등록
	/// </summary>
	public static void Register_DefencePost(long BuildingDBKey, int SoldierIndex, WD_Define.REGISTER_GUARDIAN_TYPE Type)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// The guardian type appears only in the text, by name through ToString. The JSON holds the
		// building key and soldier index.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : REGISTER_GUARDIAN_TYPE["+Type.ToString()+"]");
		strUtil.Add("BuildingDBKey["+BuildingDBKey+"]");
		strUtil.Add("SoldierIndex["+SoldierIndex+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("SoldierIndex",SoldierIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Register_DefencePost,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 수비 부대 철수
	/// </summary>
	public static void Cancel_DefencePost(long BuildingDBKey, int SoldierIndex, WD_Define.REGISTER_GUARDIAN_TYPE Type)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Same fields as Register_DefencePost under the Cancel_DefencePost type.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("Information : REGISTER_GUARDIAN_TYPE["+Type.ToString()+"]");
		strUtil.Add("BuildingDBKey["+BuildingDBKey+"]");
		strUtil.Add("SoldierIndex["+SoldierIndex+"]");
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("BuildingDBKey",BuildingDBKey);
		json.Add("SoldierIndex",SoldierIndex);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Cancel_DefencePost,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// Buy_BoobooShopItem
	/// </summary>
	public static void Buy_BoobooShopItem(int iShopIndex, int iBuffRemainSec, int iHeroIndex, int iItemIndex, int iItemCount)
	{
		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Each optional value gets a text line only when positive, while the JSON always holds all
		// five.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("ShopIndex["+iShopIndex+"]");

		if( iBuffRemainSec > 0 )
		{
			strUtil.Add("BuffRemainSec["+iBuffRemainSec+"]");
		}
		if( iHeroIndex > 0 )
		{
			strUtil.Add("HeroIndex["+iHeroIndex+"]");
		}
		if( iItemIndex > 0 )
		{
			strUtil.Add("ItemIndex["+iItemIndex+"]");
		}
		if( iItemCount > 0 )
		{
			strUtil.Add("ItemCount["+iItemCount+"]");
		}
		
		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("ShopIndex",iShopIndex);
		json.Add("BuffRemainSec",iBuffRemainSec);
		json.Add("HeroIndex",iHeroIndex);
		json.Add("ItemIndex",iItemIndex);
		json.Add("ItemCount",iItemCount);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.Buy_BoobooShopItem,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// 창고 업그레이드
	/// </summary>
	public static void WareHouseUpgrade(int iStoreLevel, int iUseGold, int iUseMana, int iUseCash, int iNowSpace, int iNextSpace)
	{
		// 캐쉬를 사용했으면 골드/마나 사용량은 0으로 처리
		if( iUseCash > 0 )
		{
			// Runs before the IsWriteLog check. When crystal was spent, gold and mana stone are
			// zeroed, so (500, 200, 30) is logged as gold 0, mana stone 0, cash 30.
			iUseGold = 0;
			iUseMana = 0;
		}

		// 사용하지 않으면 리턴
		if( IsWriteLog() == false )
			return;
		
		// Store level and both space values are always written. Spent amounts appear in the text
		// only when positive.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("StoreLevel["+iStoreLevel+"]");

		if( iUseGold > 0 )
		{
			strUtil.Add("UseGold["+iUseGold+"]");
		}
		if( iUseMana > 0 )
		{
			strUtil.Add("UseMana["+iUseMana+"]");
		}
		if( iUseCash > 0 )
		{
			strUtil.Add("UseCash["+iUseCash+"]");
		}

		strUtil.Add("NowSpace["+iNowSpace+"]");
		strUtil.Add("NextSpace["+iNextSpace+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("StoreLevel",iStoreLevel);
		json.Add("UseGold",iUseGold);
		json.Add("UseMana",iUseMana);
		json.Add("UseCash",iUseCash);
		json.Add("NowSpace",iNowSpace);
		json.Add("NextSpace",iNextSpace);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.WareHouseUpgrade,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// UnityAds_ViewStart
	/// </summary>
	public static void UnityAds_ViewStart(bool bNotReady)
	{
		// There is no IsWriteLog check here. The strings are always built, but UserBehavior
		// performs the check before anything is queued. The flag passed in is written as-is under
		// the IsExistMovie label in both outputs.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("IsExistMovie["+bNotReady+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("IsExistMovie",bNotReady);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UnityAds_ViewStart,
		                            strUtil.ToString(),json.ToString());
	}

	/// <summary>
	/// UnityAds_ViewEnd
	/// </summary>
	public static void UnityAds_ViewEnd(bool bIsFinished)
	{
		// No IsWriteLog check of its own either; UserBehavior's check decides whether the record
		// is queued.
		ExtraStringUtil strUtil = new ExtraStringUtil();
		strUtil.Add("IsFinished["+bIsFinished+"]");

		SolriTroLitJsonWrapper json = new SolriTroLitJsonWrapper();
		json.Add("IsFinished",bIsFinished);
		
		PjwdLogUtility.UserBehavior(SolriTroLogAsset.UserBehaviourType.UnityAds_ViewEnd,
		                            strUtil.ToString(),json.ToString());
	}
	#endregion //행동 로그 Category 별 함수


}
