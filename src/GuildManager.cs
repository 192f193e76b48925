/*
 * Keeps the client's copy of the player's guild: detail info, members, join requesters, board
 * messages, ranks and guild-war stage data. Incoming updates change these lists in place, matching
 * entries by nickname or message sequence, and when bRedraw is true they may show a town notice
 * and call the matching delegate field so views can redraw. Join state is derived from the guild
 * name and member count and cached in eJoinState. GuildOut, DestroyMyGuild and KickOutFromGuild
 * reset the stored containers. Two request methods send a guild unit list request through the
 * async socket and branch on the ACK or NAK reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using WD_Define;
using WD_Struct;
using WD_GuildStruct;
using WD_ProtocolGuild;

//-----------------------------------------------------------------
public sealed class GuildManager
{
	//---------------------------------------------------------------
	public delegate void OnDelegateAddJoinUser(WD_GuildStruct.GuildUserInfo kInfo);
	/// <summary>
	/// Each delegate type matches one delegate field below; the update and change methods call a
	/// field only when it is set and bRedraw is true.
	/// </summary>
	public delegate void OnDelegateAddNormalMsg(WD_GuildStruct.GuildMsg_Normal kMsg);
	public delegate void OnDelegateAddRequestJoin(WD_GuildStruct.GuildJoinRequsterInfo kUser);
	public delegate void OnDelegateAddUnitMsg(WD_GuildStruct.GuildMsg_Unit kMsg);
	public delegate void OnDelegateChangeEmblem(int nEmblem);
	public delegate void OnDelegateChangeIntroduce(string Msg);
	public delegate void OnDelegateChangeMemberType(WD_GuildStruct.GuildUserInfo kOriginUser);
	public delegate void OnDelegateChangeNotice(string Msg);
	public delegate void OnDelegateOutUser(WD_GuildStruct.GuildUserInfo kInfo);
	public delegate void OnDelegateReceiveSoldier(int nUnitIndex, int nUnitCount);
	//---------------------------------------------------------------
	public GUILD_JOIN_STATE eJoinState;
	public int GuildWarBuildingCurHp;
	public int GuildWarBuildingMaxHp;

	/// <summary>
	/// These fields are null until a view assigns them; plain assignment replaces an earlier
	/// listener, while += adds another.
	/// </summary>
	public OnDelegateAddNormalMsg onAddNormalMsg;
	public OnDelegateAddUnitMsg onAddUnitMsg;
	public OnDelegateAddRequestJoin onAddRequestJoin;
	public OnDelegateAddJoinUser onAddJoinUser;
	public OnDelegateOutUser onOutUser;
	public OnDelegateChangeMemberType onChangeMemberType;
	public OnDelegateChangeEmblem onChangeEmblem;
	public OnDelegateChangeNotice onChangeNotice;
	public OnDelegateChangeIntroduce onChangeIntroduce;
	public OnDelegateReceiveSoldier onReceiveSoldier;

	public int IsGetTopGuildReward;
	public int IsGetGuildWarResult;
	public bool IsNewGuildMsg;

	/// <summary>
	/// This class resets several of these containers through their own Init instead of replacing
	/// them, so references held elsewhere keep pointing at the live object.
	/// </summary>
	public WD_GuildStruct.GuildDetailInfo MyGuildDetailInfo = new WD_GuildStruct.GuildDetailInfo();
	public WD_GuildStruct.GuildUserList MyGuildUserList = new WD_GuildStruct.GuildUserList();
	public WD_GuildStruct.GuildNormalMsgList MyGuildNormalMsgList = new WD_GuildStruct.GuildNormalMsgList();
	public WD_GuildStruct.GuildUnitMsgList MyGuildUnitMsgList = new WD_GuildStruct.GuildUnitMsgList();
	public WD_GuildStruct.GuildMsgList MyGuildMsgList = new WD_GuildStruct.GuildMsgList();
	public WD_GuildStruct.GuildJoinRequesterList MyGuildJoinRequesterList = new WD_GuildStruct.GuildJoinRequesterList();
	public WD_GuildStruct.GuildRankInfoList MyGuildRankInfoList = new WD_GuildStruct.GuildRankInfoList();
	public WD_GuildStruct.GuildBattleInfo NowGuilWarInfo = new WD_GuildStruct.GuildBattleInfo();
	public WD_GuildStruct.GuildBattleInfoList GuildWarResultList = new WD_GuildStruct.GuildBattleInfoList();
	public WD_GuildStruct.GuildBattleStageInfoList GuildBattleStageInfoList = new WD_GuildStruct.GuildBattleStageInfoList();
	public WD_GuildStruct.GuildBattleStageInfoList OtherGuildStageInfoList = new WD_GuildStruct.GuildBattleStageInfoList();
	/// <summary>
	/// Destroy rates keyed by stage index; UpdateGuildBattleEnd overwrites only a stage already
	/// present and never adds one.
	/// </summary>
	public Dictionary<int, float> GuildWarDestroyRates = new Dictionary<int, float>();
	public Dictionary<int, float> OtherGuildDestroyRates = new Dictionary<int, float>();
	public List<Guild_BoardListItemView> List_GuildBoard = new List<Guild_BoardListItemView>();
	public List<GuildChatData> List_GuildChatData = new List<GuildChatData>();
	/// <summary>
	/// Starts at the moment the manager is constructed.
	/// </summary>
	public DateTime GuildWarInfoLastRequestTime = DateTime.Now;
	//---------------------------------------------------------------
	public static GuildManager Instance { get { return GlobalData.Instance.mGuildManager; } }
	//---------------------------------------------------------------
	public GuildManager()
	{
	}
	//---------------------------------------------------------------
	public GUILDER_GRADE_TYPE GetMyGuilderGrade()
	{
		// Finds the local player by comparing each member's nickname with the player's own;
		// CompareTo returning 0 means the two strings are equal.
		for( int i = 0; i < MyGuildUserList.elementVector.Count; ++i )
		{
			if( MyGuildUserList.elementVector[i].m_szUserNick.CompareTo(UserDataManager.Instance.GetMyNick()) == 0 )
			{
				return MyGuildUserList.elementVector[i].m_eGuilderGrade;
			}
		}

		// With no matching member, including an empty list, the grade falls back to GGT_GUILDER.
		return GUILDER_GRADE_TYPE.GGT_GUILDER;

	}
	//---------------------------------------------------------------
	public WD_GuildStruct.GuildDetailInfo GetMyGuildDetailInfo()
	{
		return MyGuildDetailInfo;
	}
	//---------------------------------------------------------------
	public GUILD_JOIN_STATE	GetMyGuildJoinState()
	{
		// An empty guild name means no guild; with a name, any member entry means joined, and an
		// empty member list means the request awaits approval. Each result is also cached in
		// eJoinState.
		if( MyGuildDetailInfo.m_szName == string.Empty )
		{
			eJoinState = GUILD_JOIN_STATE.GJS_NONE;			// 가입된 길드가 없다
			return GUILD_JOIN_STATE.GJS_NONE;
		}

		if( MyGuildUserList.elementVector.Count > 0 )
		{
			eJoinState = GUILD_JOIN_STATE.GJS_JOINED;		// 길드에 가입이 되었다.
			return GUILD_JOIN_STATE.GJS_JOINED;
		}

		if( MyGuildUserList.elementVector.Count == 0 )
		{
			eJoinState = GUILD_JOIN_STATE.GJS_REGISTERING;		// 가입승인 대기중
			return GUILD_JOIN_STATE.GJS_REGISTERING;
		}
		
		// 이도저도 아니면 이전 상태 그대로..
		return eJoinState;
	}
	//---------------------------------------------------------------
	public void UpdateGuildBattleStart(int iStageIndex)
	{
		// Stage data is updated only inside this check, so when the town scene or its guild menu
		// view is absent the battle flag is not set here.
		if(TownMaster.Instance != null &&TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
		{
			TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_GuildWar._Guild_EnemyCampView.ControlCampDetailAttackBtn(false);
			
			// Every stage entry with a matching index is marked, duplicates included.
			for(var i = 0; i < GuildBattleStageInfoList.elementVector.Count; i++)
			{
				if(GuildBattleStageInfoList.elementVector[i].m_nStageIndex == iStageIndex)
					GuildBattleStageInfoList.elementVector[i].m_bIsBattle = 1;
				
			}
			
			TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_GuildWar._Guild_EnemyCampView.ChangeGuildBattleIngIcon(iStageIndex, true);
		}

		//전투중일경우, idle숨기기
		if(NewBattleUI_GuildWarWarnningMsg.Instance != null && NetBattleData.Instance.IsNetGuildWarType() && NetBattleData.Instance.GuildWarStageIndex == iStageIndex)
		{
			// Only a player fighting this same stage in a net guild-war battle sees the warning;
			// its OK button runs the battle UI's exit handler.
			NewBattleUI_GuildWarWarnningMsg.Instance.ShowMessage(false, TableManager.GetETCString(350003030), new NewBattleUI_GuildWarWarnningMsg.DelegateBtnOK(NewBattleUI_Base.Instance._OnExit));
		}
	}
	//---------------------------------------------------------------
	public void UpdateGuildBattleEnd(int iStageIndex, float fTotalDestroyRate, string szRank, int iGuildTotalBattlePoint)
	{
		//리스트갱신과, 공격버튼 다시 켜주기~
		for(var i = 0; i < GuildBattleStageInfoList.elementVector.Count; i++)
		{
			// Matching stages leave battle state and take the final destroy rate and rank string;
			// this runs whether or not the town view exists.
			if(GuildBattleStageInfoList.elementVector[i].m_nStageIndex == iStageIndex)
			{
				GuildBattleStageInfoList.elementVector[i].m_bIsBattle = 0;
				GuildBattleStageInfoList.elementVector[i].m_fDestroyRate = fTotalDestroyRate;
				GuildBattleStageInfoList.elementVector[i].m_szRankString = szRank;
			}	
		}

		// Stores the guild's total war point, narrowed to short, in the current war info.
		Instance.NowGuilWarInfo.m_nTotPoint = (short)iGuildTotalBattlePoint;
		if( GuildWarDestroyRates.ContainsKey(iStageIndex))
		{
			GuildWarDestroyRates[iStageIndex] = fTotalDestroyRate; 
		}
		
		// The view redraw reads the stage list updated above, so those updates must come first.
		if(TownMaster.Instance != null && TownMaster.Instance._GuildViewController._Guild_MyMenuView != null)
		{
			TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_GuildWar._Guild_EnemyCampView.SettingEnemyCampDetail(iStageIndex, GuildBattleStageInfoList);
			TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_GuildWar._Guild_EnemyCampView.ChangeGuildBattlePointAndDestroyRate( iGuildTotalBattlePoint);
			TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_GuildWar._Guild_EnemyCampView.ChangeGuildBattleIngIcon(iStageIndex, false);
			
			TownMaster.Instance._GuildViewController._Guild_MyMenuView._Guild_GuildWar.Label_MyGBP.text = iGuildTotalBattlePoint.ToString();
		}
	}
	//---------------------------------------------------------------
	public void UpdateNormalMessage(ref GuildMsg_Normal kMessage, bool bRedraw = true)
	{
		int nMsgSeq = kMessage.m_nMsgSeq;

		// Upserts by message sequence: an existing entry is overwritten in place through CopyFrom,
		// otherwise a new one is appended first, so the list keeps one entry per sequence and
		// objects already held by views see the new values.
		GuildMsg_Normal kOriginMessage = MyGuildNormalMsgList.elementVector.Find( x => x.m_nMsgSeq == nMsgSeq );
		if( kOriginMessage == null )
		{
			kOriginMessage = new GuildMsg_Normal();
			MyGuildNormalMsgList.elementVector.Add( kOriginMessage );
		}

		kOriginMessage.CopyFrom(kMessage);

		// Listeners receive the stored entry, not the caller's object.
		if( onAddNormalMsg != null && bRedraw )
		{
			onAddNormalMsg(kOriginMessage);
		}
	}
	//---------------------------------------------------------------
	public void UpdateUnitMessage(ref GuildMsg_Unit kMessage, bool bRedraw = true)
	{
		int nMsgSeq = kMessage.m_nMsgSeq;
		
		// Same upsert by message sequence as UpdateNormalMessage, applied to the unit message
		// list.
		GuildMsg_Unit kOriginMessage = MyGuildUnitMsgList.elementVector.Find( x => x.m_nMsgSeq == nMsgSeq );
		if( kOriginMessage == null )
		{
			kOriginMessage = new GuildMsg_Unit();
			MyGuildUnitMsgList.elementVector.Add( kOriginMessage );
		}
		
		kOriginMessage.CopyFrom(kMessage);
		
		if( onAddUnitMsg != null && bRedraw )
		{
			onAddUnitMsg(kOriginMessage);
		}
	}
	//---------------------------------------------------------------
	public void UpdateUnitMsgCount(int nMsgSeq, short sCurCnt, short sMaxCnt, bool bRedraw = true)
	{
		// The counts passed in are written to the stored message, and listeners redraw a message
		// that is already known.
		GuildMsg_Unit kOriginMessage = MyGuildUnitMsgList.elementVector.Find( x => x.m_nMsgSeq == nMsgSeq );
		// An unknown sequence is ignored, with no entry created; the short counts are cast to byte
		// when stored.
		if( kOriginMessage != null)
		{
			kOriginMessage.m_nCurrentCount = (byte)sCurCnt;
			kOriginMessage.m_nMaxCount = (byte)sMaxCnt;

			if( onAddUnitMsg != null && bRedraw )
			{
				onAddUnitMsg(kOriginMessage);
			}
		}
	}
	//---------------------------------------------------------------
	public void UpdateGuildJoinRequest(ref GuildJoinRequsterInfo kRequestInfo, bool bRedraw = true)
	{
		bool bIsNew = false;

		string szUserNick = kRequestInfo.m_szUserNick;

		// Requesters are matched by nickname, so a repeat request from the same nick overwrites
		// the first entry instead of adding another.
		GuildJoinRequsterInfo kOriginInfo = MyGuildJoinRequesterList.elementVector.Find( x => x.m_szUserNick == szUserNick );
		if( kOriginInfo == null )
		{
			kOriginInfo = new GuildJoinRequsterInfo();
			MyGuildJoinRequesterList.elementVector.Add( kOriginInfo );
			bIsNew = true;
		}
		
		kOriginInfo.CopyFrom(kRequestInfo);

		// With bRedraw the notice shows even for a requester already listed, and
		// TownMaster.Instance must exist because it is used unchecked.
		if( bRedraw )
		{
			// 가입 신청에 대한 팝업메세지
			TownMaster.Instance.OnNoticeMessage(kRequestInfo.m_szUserNick + TableManager.GetETCString(350000102));

			if( onAddRequestJoin != null )
			{
				onAddRequestJoin(kOriginInfo);
			}
		}
	}
	//---------------------------------------------------------------
	public void AcceptJoinGuild(ref GuildUserInfo kInfo, bool bRedraw = true)
	{
		// The requester entry is removed if present and the member entry is upserted by nickname,
		// so accepting an existing member just refreshes their data.
		string szUserNick = kInfo.m_szUserNick;

		// 가입신청자 리스트에서 삭제
		GuildJoinRequsterInfo kRequestInfo = MyGuildJoinRequesterList.elementVector.Find( x=> x.m_szUserNick == szUserNick );
		if( kRequestInfo != null )
		{
			MyGuildJoinRequesterList.elementVector.Remove( kRequestInfo );
		}

		// 길드 멤버에 추가
		GuildUserInfo kUserInfo = MyGuildUserList.elementVector.Find( x=> x.m_szUserNick == szUserNick );
		if( kUserInfo == null )
		{
			kUserInfo = new GuildUserInfo();
			MyGuildUserList.elementVector.Add( kUserInfo );
		}

		kUserInfo.CopyFrom(kInfo);

		if( bRedraw )
		{
			// 가입신청 수락 팝업
			TownMaster.Instance.OnNoticeMessage(kInfo.m_szUserNick + TableManager.GetETCString(350000103));

			if( onAddJoinUser != null )
			{
				// Listeners get the caller's kInfo, not the copy stored in MyGuildUserList.
				onAddJoinUser(kInfo);
			}
		}
	}
	//---------------------------------------------------------------
	public void RemoveJoinRequester(string szUserNick, bool bRedraw = true)
	{
		// Find returns the first entry with this nick, and only that one is removed.
		GuildJoinRequsterInfo kRequestInfo = MyGuildJoinRequesterList.elementVector.Find( x=> x.m_szUserNick == szUserNick );
		if( kRequestInfo != null )
		{
			MyGuildJoinRequesterList.elementVector.Remove( kRequestInfo );
		}
		
		if( bRedraw )
		{
		}
	}
	//---------------------------------------------------------------
	public void DeniedGuildJoinRequest(bool bRedraw = true)
	{
		// Only the cached state changes; no list is cleared, and the notice needs
		// TownMaster.Instance when bRedraw is true.
		eJoinState = GUILD_JOIN_STATE.GJS_NONE;
		
		if( bRedraw )
		{
			// 가입신청 거부 팝업
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350000106));
		}
	}
	//---------------------------------------------------------------
	public void RequestGuildJoinState()
	{
		// Marks the player as awaiting approval; the next GetMyGuildJoinState call recomputes the
		// state from guild data and may overwrite this.
		eJoinState = GUILD_JOIN_STATE.GJS_REGISTERING;
	}
	//---------------------------------------------------------------
	public void GuildOut()
	{
		// Leaving resets the same containers as DestroyMyGuild plus the rank list; guild-war data,
		// chat and board lists are kept.
		eJoinState = GUILD_JOIN_STATE.GJS_NONE;
	
		MyGuildUserList.Init();
		MyGuildJoinRequesterList.Init();
		MyGuildNormalMsgList.Init();
		MyGuildUnitMsgList.Init();
		MyGuildDetailInfo.Init();
		MyGuildRankInfoList.Init();
	}
	//---------------------------------------------------------------
	public void DestroyMyGuild()
	{
		// Unlike GuildOut, MyGuildRankInfoList is left as it is.
		eJoinState = GUILD_JOIN_STATE.GJS_NONE;
		
		MyGuildUserList.Init();
		MyGuildJoinRequesterList.Init();
		MyGuildNormalMsgList.Init();
		MyGuildUnitMsgList.Init();
		MyGuildDetailInfo.Init();
	}
	//---------------------------------------------------------------
	public void GuildOutUser(string szUserNick, bool bRedraw = true)
	{
		// Removes the member by nickname if found; the notice and listener run even when the nick
		// is not in the list.
		GuildUserInfo kInfo = MyGuildUserList.elementVector.Find( x=> x.m_szUserNick == szUserNick );
		if( kInfo != null )
		{
			MyGuildUserList.elementVector.Remove( kInfo );
		}

		if( bRedraw )
		{
			TownMaster.Instance.OnNoticeMessage(szUserNick + TableManager.GetETCString(350000104));

			if( onOutUser != null )
			{
				onOutUser(kInfo);
			}
		}
	}
	//---------------------------------------------------------------
	public void KickOutFromGuild(bool bRedraw = true)
	{
		// Being kicked clears guild data the same way as a destroyed guild, so the rank list
		// stays.
		DestroyMyGuild();
		
		if( bRedraw )
		{
		}
	}
	//---------------------------------------------------------------
	public void RemoveMyGuildMember(string NickName)
	{
		// Removing inside foreach works only because the loop breaks at once; continuing would
		// make the enumerator throw on its next step. Only the first match is removed.
		foreach( var item in MyGuildUserList.elementVector )
		{
			if( item.m_szUserNick == NickName )
			{
				MyGuildUserList.elementVector.Remove(item);
				break;
			}
		}
	}
	//---------------------------------------------------------------
	public void JoinMyGuildMember(string NickName)
	{
		// Marks the first member with this nick as joined, which makes them count in
		// GetGuildNowMemberCount; an unknown nick changes nothing.
		foreach( var item in MyGuildUserList.elementVector )
		{
			if( item.m_szUserNick == NickName )
			{
				item.m_eJoinState = GUILD_JOIN_STATE.GJS_JOINED;
				break;
			}
		}
	}
	//---------------------------------------------------------------
	public void ChangeGuilderClass(string szUserNick, GUILDER_GRADE_TYPE eType, bool bRedraw = true)
	{
		// 길드장은 두명일 수가 없음!
		if( eType == GUILDER_GRADE_TYPE.GGT_MASTER )
		{
			// Promoting someone to master first demotes the member recorded as master in the
			// detail info to GGT_GUILDER and then records the new master nick, so the previous
			// master does not keep the grade.
			GuildUserInfo kOriginMaster = MyGuildUserList.elementVector.Find( x=> x.m_szUserNick == MyGuildDetailInfo.m_szMasterNick );
			if( kOriginMaster != null )
			{
				kOriginMaster.m_eGuilderGrade = GUILDER_GRADE_TYPE.GGT_GUILDER;
			}
			
			MyGuildDetailInfo.m_szMasterNick = szUserNick;
		}

		GuildUserInfo kInfo = MyGuildUserList.elementVector.Find( x=> x.m_szUserNick == szUserNick );
		if( kInfo != null )
		{
			kInfo.m_eGuilderGrade = eType;
		}

		if( bRedraw )
		{
			// Only the local player gets a town notice for their own grade change; listeners are
			// called for every change.
			if( szUserNick == UserDataManager.Instance.GetMyNick() )
			{
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350000109));
			}

			if( onChangeMemberType != null )
			{
				onChangeMemberType(kInfo);
			}
		}
	}
	//---------------------------------------------------------------
	public void ChangeGuildEmblem(int nEmblem, bool bRedraw = true)
	{
		// The emblem is stored even when bRedraw is false; only the notice and the listener depend
		// on it.
		MyGuildDetailInfo.m_nEmblem = nEmblem;

		if( bRedraw )
		{
			// 엠블럼 변경 되었다는 팝
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350000107));

			if( onChangeEmblem != null )
			{
				onChangeEmblem(nEmblem);
			}
		}
	}
	//---------------------------------------------------------------
	public void ChangeGuildIntroduce(string szIntroduce, bool bRedraw = true)
	{
		// Introduction changes raise no town notice, unlike notice and emblem changes.
		MyGuildDetailInfo.m_szIntroduce = szIntroduce;

		if( onChangeIntroduce != null && bRedraw )
		{
			onChangeIntroduce(szIntroduce);
		}
	}
	//---------------------------------------------------------------
	public void ChangeGuildNotice(string szNotice, bool bRedraw = true)
	{
		MyGuildDetailInfo.m_szNotice = szNotice;

		if( bRedraw )
		{
			// 길드 공지사항이 변경 되었습니다 팝업
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350000108));

			if( onChangeNotice != null )
			{
				onChangeNotice(szNotice);
			}
		}
	}
	//---------------------------------------------------------------
	public void UpdateGuildSupportedUnit(int nUnitIndex, int nUnitCount, bool bRedraw = true)
	{		
		// The supported unit count is kept by UserDataManager; this method only forwards it and
		// notifies.
		UserDataManager.Instance.UpdateGuildUnit( nUnitIndex, nUnitCount );

		if( onReceiveSoldier != null && bRedraw )
		{
			onReceiveSoldier(nUnitIndex, nUnitCount);
		}
	}
	//---------------------------------------------------------------
	public void UpdateGuildGP(string szUserNick, int nAddGP, int nUserGP, int nTotalGP, int nRank, bool bRedraw = true)
	{
		MyGuildDetailInfo.m_nGuildPoint = nTotalGP;
		MyGuildDetailInfo.m_nRank = nRank;

		// 서버에서 update메세지 보낼때 길드Point를 명시해서 보내주기때문에 리스트에는 굳이 사용하지 않았습니다.

		if( bRedraw )
		{
		}
	}
	//---------------------------------------------------------------
	public bool IsEnableToWriteUnitBoard()
	{
		// Writing needs the joined state, which this call also refreshes in eJoinState, and is
		// refused while UserDataManager reports a remaining guild unit.
		if( GetMyGuildJoinState() != GUILD_JOIN_STATE.GJS_JOINED )
			return false;

		GuildMsg_Unit kMessage = MyGuildUnitMsgList.elementVector.Find( x => x.m_szAuthor == UserDataManager.Instance.GetMyNick() );

		if(UserDataManager.Instance.IsRemainGuildUnit())
		{

			return false;
		}
		
		return true;
	}
	//---------------------------------------------------------------
	public int GetGuildPointByMember()
	{
		return 0;
	}
	//---------------------------------------------------------------
	public int GetGuildNowMemberCount()
	{
		// Counts only members whose own join state is GJS_JOINED; e.g. 5 entries with 4 marked
		// joined gives 4.
		if (Instance.MyGuildUserList != null)
		{
			int ResultCount = 0;
			
			for(int i = 0; i < Instance.MyGuildUserList.elementVector.Count; i++)
			{
				if(Instance.MyGuildUserList.elementVector[i].m_eJoinState == GUILD_JOIN_STATE.GJS_JOINED)
					ResultCount++;
			}
			
			return ResultCount;
		}
		
		return 0;
	}
	//---------------------------------------------------------------
	public int GetGuildMaxMemberCount()
	{
		// The limit comes from the global community table, not from the guild detail data.
		return TableManager.GetGlobalCommunityByType(COMMUNITY_VALUE_TYPE.GT_GUILDMEMBER_LIMIT).GlobalTypeValue;
	}
	//---------------------------------------------------------------
	public int GetGuildSurportSoldierMaxCount()
	{
		return 0;
	}
	//---------------------------------------------------------------	
	public void RequestGuildUnitList(long nDBKey)
	{
		// The three callbacks go to AsyncProcess: send_proc builds the request and sends it with
		// the receive callback, recv_proc branches on the reply's repository id, and error_proc
		// receives any exception.
		AsyncSocketBase.Send_Process send_proc;
		AsyncSocketBase.Recv_Process recv_proc;
		AsyncSocketBase.Error_Process error_proc;
		
		send_proc = delegate (AsyncSocketBase.Recv_Process onRecv) {
			//길드 게시판 유닛 리스트 요청
			CGS_GUILD_UNIT_LIST_REQ cg_req = CGS_GUILD_UNIT_LIST_REQ.CreateInstance();
			AsyncSocket.Instance.Send(cg_req, onRecv);
		};
		
		recv_proc = delegate(object protocol) {
			var proc = (ReaL.Protocol)protocol;
			
			if (proc.repository_id() == "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK") {
				var kAck = protocol as GSC_GUILD_UNIT_LIST_ACK;
			}
			
			if (proc.repository_id() == "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK") {
			}
		};
		
		error_proc = delegate(Exception error) {
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	//---------------------------------------------------------------
	public void RequestJoinRequesterList(long nDBKey)
	{
		
	}
	//---------------------------------------------------------------
	public void ReqGuildSurportSoldierList()
	{
		// Same request as RequestGuildUnitList, but here the reply is applied to UserDataManager.
		AsyncSocketBase.Send_Process send_proc;
		AsyncSocketBase.Recv_Process recv_proc;
		AsyncSocketBase.Error_Process error_proc;
		
		send_proc = delegate (AsyncSocketBase.Recv_Process onRecv) {
			//길드 게시판 유닛 리스트 요청
			CGS_GUILD_UNIT_LIST_REQ cg_req = CGS_GUILD_UNIT_LIST_REQ.CreateInstance();
			if (Debug.isDebugBuild)
				Debug.Log("CGS_GUILD_UNIT_LIST_REQ ");
			AsyncSocket.Instance.Send(cg_req, onRecv);
		};
		
		recv_proc = delegate(object protocol) {
			var proc = (ReaL.Protocol)protocol;
			
			// The reply kind is chosen by comparing repository_id strings, so ACK and NAK names
			// must match these literals exactly.
			if (proc.repository_id() == "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_ACK") {
				var kAck = protocol as GSC_GUILD_UNIT_LIST_ACK;
				if (Debug.isDebugBuild)
					Debug.Log("GSC_GUILD_UNIT_LIST_ACK :: Count = " + kAck.m_kGuildSoldierList.elementVector.Count);

				// The old list is cleared before the reference moves to the ACK's list, so
				// anything still holding the previous list object sees it empty.
				UserDataManager.Instance.MyGuildSoldierList.elementVector.Clear();
				UserDataManager.Instance.MyGuildSoldierList = kAck.m_kGuildSoldierList;
			}
			
			if (proc.repository_id() == "WD_ProtocolGuild.GSC_GUILD_UNIT_LIST_NAK") {
				var kNak = protocol as GSC_GUILD_UNIT_LIST_NAK;
				if (Debug.isDebugBuild)
					Debug.Log("SC_SOLDIER_SHOP_SPMAX_NAK   :: kNak.m_wErrorCode = " + kNak.m_wErrorCode);

				// The error code reaches the town's error handler only when the town scene exists;
				// otherwise the NAK is only logged, and only in debug builds.
				if( TownMaster.Instance != null )
				{
					TownMaster.Instance.DetectTownError(kNak.m_wErrorCode, "WD_ProtocolGuild");
				}
			}
		};
		
		error_proc = delegate(Exception error) {
		};
		
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
}
