/*
 * Shows the current leader hero next to a candidate and, once confirmed, asks the server to make
 * the candidate the leader. SettingView fills both panels from table lookups keyed by each hero's
 * unit index. CallChangeLeader takes the candidate from the hall controller's base hero view and
 * passes its database key to ReqChangeLeader. That method builds send, receive and error delegates
 * for the socket. A success reply updates the stored leader, refreshes the hall list and closes
 * the view, while a refusal goes to the town warning handler.
 */
using UnityEngine;
using WD_Struct;
using WDE_NTVAD;
using ReaL;

public class HeroLeaderChangeView : MonoBehaviour {
	public HallOfHeroViewController _HallOfHeroViewController;

	public UILabel Label_NowLeaderName;
	public UILabel Label_NowLeaderTypeName;
	public UISprite Spr_NowLeaderImg;
	public UISprite Spr_NowLeaderTypeImg;

	public UILabel Label_NowLeaderGrade;
	public UILabel Label_NowLeaderLV;
	public UILabel Label_NowLeaderClass;
	
	public UILabel Label_NextLeaderName;
	public UILabel Label_NextLeaderTypeName;
	public UISprite Spr_NextLeaderImg;
	public UISprite Spr_NextLeaderTypeImg;

	public UILabel Label_NextLeaderGrade;
	public UILabel Label_NextLeaderLV;
	public UILabel Label_NextLeaderClass;

	public void Open()
	{
		gameObject.SetActive (true);
	}
	
	public void Close()
	{
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Both panels are filled the same way: name, type name, portrait from the resource row's
	/// SpriteName1 and atlas, type icon, "+grade", level, and a star string built from the base
	/// row's Class and MaxClass. Callers must pass two non-null heroes.
	/// </summary>
	public void SettingView(HeroInfo NowLeader, HeroInfo NextLeader)
	{
		Label_NowLeaderName.text = TableManager.GetHeroName (NowLeader.m_nUnitIndex);
		Label_NowLeaderTypeName.text = TableManager.GetHeroTypeName (NowLeader.m_nUnitIndex);
		TownMaster.Instance.SetSpriteImage(ref Spr_NowLeaderImg, TableManager.GetHeroResource (NowLeader.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource (NowLeader.m_nUnitIndex).AtlasName);
		TownMaster.Instance.SetHeroTypeImg (ref Spr_NowLeaderTypeImg, NowLeader);
		
		Label_NowLeaderGrade.text = "+" + NowLeader.m_byGrade.ToString ();
		Label_NowLeaderLV.text = NowLeader.m_byLevel.ToString ();
		Label_NowLeaderClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank (TableManager.GetHeroBase (NowLeader.m_nUnitIndex).Class, TableManager.GetHeroBase (NowLeader.m_nUnitIndex).MaxClass);

		Label_NextLeaderName.text = TableManager.GetHeroName (NextLeader.m_nUnitIndex);
		Label_NextLeaderTypeName.text = TableManager.GetHeroTypeName (NextLeader.m_nUnitIndex);
		TownMaster.Instance.SetSpriteImage(ref Spr_NextLeaderImg, TableManager.GetHeroResource (NextLeader.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource (NextLeader.m_nUnitIndex).AtlasName);
		TownMaster.Instance.SetHeroTypeImg (ref Spr_NextLeaderTypeImg, NextLeader);
		
		Label_NextLeaderGrade.text = "+" + NextLeader.m_byGrade.ToString ();
		Label_NextLeaderLV.text = NextLeader.m_byLevel.ToString ();
		Label_NextLeaderClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank (TableManager.GetHeroBase (NextLeader.m_nUnitIndex).Class, TableManager.GetHeroBase (NextLeader.m_nUnitIndex).MaxClass);
	}		

	/// <summary>
	/// Does nothing when the hall has no base hero view; otherwise that view's hero is the
	/// candidate, identified by its database key.
	/// </summary>
	public void CallChangeLeader()
	{
		if (_HallOfHeroViewController.BaseHeroView != null)
		{
			ReqChangeLeader (_HallOfHeroViewController.BaseHeroView.HeroInfo.m_nUnitDBKey);
		}
	}

	#region CGS_CHANGE_LEADER_REQ, GSC_CHANGE_LEADER_ACK, GSC_CHANGE_LEADER_NAK
	/// <summary>
	/// The three delegates are declared first and then assigned lambdas, and AsyncProcess receives
	/// all three; the send delegate passes the callback it is given to Send together with the
	/// request.
	/// </summary>
	public void ReqChangeLeader(long HeroDBKey)
	{
		AsyncSocketBase.Send_Process send_proc = null; 
		AsyncSocketBase.Recv_Process recv_proc = null; 
		AsyncSocketBase.Error_Process error_proc = null;

		send_proc = ((AsyncSocketBase.Recv_Process on_recv) =>
		             {
			WD_ProtocolHero.CGS_CHANGE_LEADER_REQ request = WD_ProtocolHero.CGS_CHANGE_LEADER_REQ.CreateInstance();
			request.m_nHeroIdentity = HeroDBKey;
			
			if(Debug.isDebugBuild)
            {
			}
			
			if (Debug.isDebugBuild) {}
			
			AsyncSocket.Instance.Send((Protocol)request, on_recv);
		});
		
		recv_proc = ((object protocol) => 
		             {
			Protocol response = (Protocol)protocol;

            // Replies are told apart only by their repository id string, so a reply of any other
            // type matches neither branch and changes nothing.
            if (response.repository_id() == "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK")
            {
                WD_ProtocolHero.GSC_CHANGE_LEADER_ACK response_value = response as WD_ProtocolHero.GSC_CHANGE_LEADER_ACK;

                if (Debug.isDebugBuild)
                {
                }

                // The local leader key is set from the requested key, not from the reply; the
                // manage window's leader mark is shown and the list rebuilt before the view
                // closes.
                UserDataManager.Instance.SetLeaderHero(HeroDBKey);
                _HallOfHeroViewController._HeroManageWindowView.Spr_LeaderMark.gameObject.SetActive(true);
                _HallOfHeroViewController.UpdateHeroList();
                TownMaster.Instance.OnNoticeMessage("리더 교체 성공!");
                Close();
            }

            if (response.repository_id() == "WD_ProtocolHero.GSC_CHANGE_LEADER_NAK")
            {
                    WD_ProtocolHero.GSC_CHANGE_LEADER_NAK response_value = response as WD_ProtocolHero.GSC_CHANGE_LEADER_NAK;

                if (Debug.isDebugBuild)
                {
                }

                // On refusal, local data and this view stay as they were; only the error code is
                // passed on, with the town protocol name.
                TownMaster.Instance.DetectTownWarnning(response_value.m_wErrorCode, "WD_ProtocolTown");
            }
        } );
		
		error_proc = ( (System.Exception error) =>
		             {
        });
        
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
	}
	#endregion
}
