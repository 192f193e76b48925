/*
 * A popup that shows the current leader hero beside a candidate and, when confirmed, asks the
 * server to make the candidate the leader. SettingView fills both columns from table data plus the
 * grade and level carried in each HeroInfo. CallChangeLeader reads the candidate's DB key from the
 * linked select view and passes it to ReqChangeLeader, which runs the request through AsyncSocket
 * with send, receive and error delegates. On the acknowledgement it updates the stored leader,
 * refreshes the info view and hero list, and closes itself; on a rejection it passes the error
 * code to the town warning handler.
 */
using UnityEngine;

public class HeroManageLeaderChangeView : MonoBehaviour {

	/// <summary>
	/// Supplies the candidate (BaseHeroInfo) and the info view that is refreshed after a successful
	/// change, so it must be assigned before CallChangeLeader or the reply handler runs.
	/// </summary>
	public HeroManageSelectView _HeroManageSelectView;

	/// <summary>
	/// Fields prefixed Now describe the current leader; the Next set mirrors them for the
	/// candidate, and SettingView fills both sets with the same steps.
	/// </summary>
	public UILabel Label_NowLeaderName;
	public UILabel Label_NowLeaderTypeName;
	public UISprite Spr_NowLeaderImg;
	public UISprite Spr_NowLeaderTypeImg;
	public UILabel Label_NowLeaderGrade;
	public UILabel Label_NowLeaderLV;
	public UILabel Label_NowLeaderClass;
	public UILabel Label_NowLeaderAddStatus;

	public UILabel Label_NextLeaderName;
	public UILabel Label_NextLeaderTypeName;
	public UISprite Spr_NextLeaderImg;
	public UISprite Spr_NextLeaderTypeImg;
	public UILabel Label_NextLeaderGrade;
	public UILabel Label_NextLeaderLV;
	public UILabel Label_NextLeaderClass;
	public UILabel Label_NextLeaderAddStatus;
	
	public void Open()
	{
		// Only activates the object; SettingView must be called separately, or the labels keep
		// whatever they showed last time.
		gameObject.SetActive(true);
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void SettingView(WD_Struct.HeroInfo NowLeader, WD_Struct.HeroInfo NextLeader)
	{
		// 저장해둔 현재 리더 HeroInfo 의 unitIndex에 맞는 기본 정보들 셋팅
		if(TableManager.GetHeroBase(NowLeader.m_nUnitIndex) != null) {
			// A column is filled only when GetHeroBase finds a row for the unit index; otherwise
			// that whole column is skipped and keeps its earlier contents.
			Label_NowLeaderName.text = TableManager.GetHeroName(NowLeader.m_nUnitIndex);
			Label_NowLeaderTypeName.text = TableManager.GetHeroTypeName(NowLeader.m_nUnitIndex);
			
			TownMaster.Instance.SetSpriteImage(ref Spr_NowLeaderImg, 
			                                   TableManager.GetHeroResource(NowLeader.m_nUnitIndex).SpriteName1, 
			                                   TableManager.GetHeroResource(NowLeader.m_nUnitIndex).AtlasName);

			TownMaster.Instance.SetHeroTypeImg(ref Spr_NowLeaderTypeImg, NowLeader);
			
			// 영웅 등급은 서버에서 보내준 정보로 셋팅
			Label_NowLeaderGrade.text = "+" + NowLeader.m_byGrade.ToString();
			// 영웅 레벨도 서버에서 보내준 정보로 셋팅
			Label_NowLeaderLV.text = NowLeader.m_byLevel.ToString();
			// 영웅 Class 는 UnitIndex 에 맞는 base 정보로 셋팅
			Label_NowLeaderClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(NowLeader.m_nUnitIndex).Class, TableManager.GetHeroBase(NowLeader.m_nUnitIndex).MaxClass);

			// 추가 스테이터스 를 위한 HeroTypeClass 테이블 셋팅
			TBL.WD_HeroCombination.HeroTypeClass.Values tempNowHeroTypeClassTable = TableManager.GetHeroTypeClass(TableManager.GetHeroBase(NowLeader.m_nUnitIndex).TypeClass, TableManager.GetHeroBase(NowLeader.m_nUnitIndex).Class);
			// Cleared first because the bonus lines below are appended with +=, so repeated calls
			// would otherwise stack old lines.
			Label_NowLeaderAddStatus.text = string.Empty;
			// 추가 스테이터스 셋팅
			if(tempNowHeroTypeClassTable.Add_HitPoint > 0) {
				// Each bonus line is wrapped in an NGUI color tag closed by [-], and a line is
				// written only when its bonus is above zero.
				Label_NowLeaderAddStatus.text += "[28AA32]" + TableManager.GetETCString(350000001) + " +" + tempNowHeroTypeClassTable.Add_HitPoint.ToString() + "[-]";
			}
			
			if(tempNowHeroTypeClassTable.Add_AtkPoint > 0) {
				// A break is added only when an earlier line was written, so the text never starts
				// with a newline; for example HitPoint 0, AtkPoint 5, DefPoint 3 gives the attack
				// line, one break, then the defense line.
				if(tempNowHeroTypeClassTable.Add_HitPoint > 0) {
					Label_NowLeaderAddStatus.text += "\n";
				}
				Label_NowLeaderAddStatus.text += "[FA281E]" + TableManager.GetETCString(350000006) + " +" + tempNowHeroTypeClassTable.Add_AtkPoint.ToString() + "[-]";
			}
			
			if(tempNowHeroTypeClassTable.Add_DefPoint > 0) {
				// Either earlier line needs exactly one break before the defense line, which is
				// why the second test is an else-if rather than a separate append.
				if(tempNowHeroTypeClassTable.Add_HitPoint > 0) {
					Label_NowLeaderAddStatus.text += "\n";
				}else if(tempNowHeroTypeClassTable.Add_AtkPoint > 0){
					Label_NowLeaderAddStatus.text += "\n";
				}
				Label_NowLeaderAddStatus.text += "[1496FA]" + TableManager.GetETCString(350000007) + " +" + tempNowHeroTypeClassTable.Add_DefPoint.ToString() + "[-]";
			}
		}
		
		// 저장해둔 변경할 리더 HeroInfo 의 unitIndex에 맞는 기본 정보들 셋팅
		if(TableManager.GetHeroBase(NextLeader.m_nUnitIndex) != null) {
			Label_NextLeaderName.text = TableManager.GetHeroName(NextLeader.m_nUnitIndex);
			Label_NextLeaderTypeName.text = TableManager.GetHeroTypeName(NextLeader.m_nUnitIndex);
			
			TownMaster.Instance.SetSpriteImage(ref Spr_NextLeaderImg, 
			                                   TableManager.GetHeroResource(NextLeader.m_nUnitIndex).SpriteName1, 
			                                   TableManager.GetHeroResource(NextLeader.m_nUnitIndex).AtlasName);
			TownMaster.Instance.SetHeroTypeImg(ref Spr_NextLeaderTypeImg, NextLeader);
			
			// 영웅 등급은 서버에서 보내준 정보로 셋팅
			Label_NextLeaderGrade.text = "+" + NextLeader.m_byGrade.ToString();
			// 영웅 레벨도 서버에서 보내준 정보로 셋팅
			Label_NextLeaderLV.text = NextLeader.m_byLevel.ToString();
			// 영웅 Class 는 UnitIndex 에 맞는 base 정보로 셋팅
			Label_NextLeaderClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(NextLeader.m_nUnitIndex).Class, TableManager.GetHeroBase(NextLeader.m_nUnitIndex).MaxClass);


			// 추가 스테이터스 를 위한 HeroTypeClass 테이블 셋팅
			TBL.WD_HeroCombination.HeroTypeClass.Values tempNextHeroTypeClassTable = TableManager.GetHeroTypeClass(TableManager.GetHeroBase(NextLeader.m_nUnitIndex).TypeClass, TableManager.GetHeroBase(NextLeader.m_nUnitIndex).Class);
			// Same reset as for the current leader, since the candidate's bonus lines are also
			// appended.
			Label_NextLeaderAddStatus.text = string.Empty;
			// 추가 스테이터스 셋팅
			if(tempNextHeroTypeClassTable.Add_HitPoint > 0) {
				Label_NextLeaderAddStatus.text += "[28AA32]" + TableManager.GetETCString(350000001) + " +" + tempNextHeroTypeClassTable.Add_HitPoint.ToString() + "[-]";
			}
			
			if(tempNextHeroTypeClassTable.Add_AtkPoint > 0) {
				if(tempNextHeroTypeClassTable.Add_HitPoint > 0) {
					Label_NextLeaderAddStatus.text += "\n";
				}
				Label_NextLeaderAddStatus.text += "[FA281E]" + TableManager.GetETCString(350000006) + " +" + tempNextHeroTypeClassTable.Add_AtkPoint.ToString() + "[-]";
			}
			
			if(tempNextHeroTypeClassTable.Add_DefPoint > 0) {
				if(tempNextHeroTypeClassTable.Add_HitPoint > 0) {
					Label_NextLeaderAddStatus.text += "\n";
				}else if(tempNextHeroTypeClassTable.Add_AtkPoint > 0){
					Label_NextLeaderAddStatus.text += "\n";
				}
				Label_NextLeaderAddStatus.text += "[1496FA]" + TableManager.GetETCString(350000007) + " +" + tempNextHeroTypeClassTable.Add_DefPoint.ToString() + "[-]";
			}
		}
	}

	public void CallChangeLeader()
	{
		// With nothing selected no request is sent and the popup stays as it is.
		if(_HeroManageSelectView.BaseHeroInfo != null)
		{
			ReqChangeLeader(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey);
		}
		return;
	}

	public void ReqChangeLeader(long HeroDBKey)
	{
		// The three delegates are handed together to AsyncProcess, which drives them; send_proc
		// receives the receive callback and passes it to Send so the reply reaches recv_proc.
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process error_proc = null;
		
		// 리더 변경 ----------------------------------
		send_proc = delegate(AsyncSocketBase.Recv_Process recvfunc){
			// 리더 변경 전문 구조체 생성
			var proto = WD_ProtocolHero.CGS_CHANGE_LEADER_REQ.CreateInstance () as WD_ProtocolHero.CGS_CHANGE_LEADER_REQ;
			
			// The server is given the hero's DB key, not the table unit index used for display.
			proto.m_nHeroIdentity = HeroDBKey;
			
			// 서버에 전문 보냄
			AsyncSocket.Instance.Send( proto, recvfunc );
		};

		recv_proc = delegate(object protocol){
			// Replies are told apart by the repository id string, and only the ACK and NAK ids are
			// acted on.
			ReaL.Protocol infoProtocol = (ReaL.Protocol)protocol;
			
			// 서버에서 응답을 받으면...
			// 리더 변경 ACK ------------------------------------------
			if (infoProtocol.repository_id() == "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK")
			{
				// 성공적으로 리더 변경을 하고 돌아왔다면...
				// 1. 유저 정보에 저장된 리더 변경
				UserDataManager.Instance.SetLeaderHero (HeroDBKey);
				
				// 2. 변경된 리더로 HeroInfo 갱신 및 화면 업데이트
				_HeroManageSelectView._HeroManageInfoView.SettingHeroState(_HeroManageSelectView.BaseHeroInfo);
				// These refreshes run after SetLeaderHero, so the views are rebuilt once the
				// stored leader has already changed.
				_HeroManageSelectView._HeroManageInfoView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
				_HeroManageSelectView._HeroManageInfoView.SelectMenuSet(_HeroManageSelectView.BaseHeroInfo);
				TownMaster.Instance._HeroManageViewController.UpdateHeroList();

				// The success notice text comes from the ETC string table.
				TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001616));
				
				// 3. 현재 리더뷰 정상적으로 닫기
				Close ();
			}
			
			// 리더 변경 NAK -----------------------------------------
			if (infoProtocol.repository_id() == "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK")
			{
				// The cast is needed to read the error code; on this path the popup is not closed.
				var proto = (protocol as WD_ProtocolHero.GSC_CHANGE_LEADER_NAK);
				
				// NAK 처리
				TownMaster.Instance.DetectTownWarnning(proto.m_wErrorCode,"WD_ProtocolTown");
				
				return;
			}
		};
		
		// -----------------------------------------
		// 에러 처리 루틴
		// -----------------------------------------
		error_proc = delegate(System.Exception error){};

		// Nothing is sent until this call starts the send, receive and error sequence.
		AsyncSocket.Instance.AsyncProcess( send_proc, recv_proc, error_proc );
	}
}
