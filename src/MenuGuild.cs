using UnityEngine;

/// <summary>
/// Guild screen references. Joined and not-joined states each get their own colliders, sprites and
/// labels.
/// </summary>
public class MenuGuild : MonoBehaviour {
	public Guild_AnotherGuildInfoView _Guild_AnotherGuildInfoView;
	public Guild_ClassListView _Guild_ClassListView;
	public Guild_MakeMenuView _Guild_MakeMenuView;
	public Guild_MemberMenuView _Guild_MemberMenuView;
	public Guild_MenuHelpView _Guild_MenuHelpView;
	public Guild_MyMenuView _Guild_MyMenuView;
	public Guild_NoGuildMenuView _Guild_NoGuildMenuView;
	public Guild_SendSoldierView _Guild_SendSoldierView;
	public Guild_SkillInfoView _Guild_SkillInfoView;
	public Guild_EmblemEditView _Guild_EmblemEditView;
	
	public UILabel Label_RankingRefreshTime_HaveGuild;
	public UILabel Label_RankingRefreshTime_NoGuild;
	
	public GameObject Obj_GuildGuide;		//길드 가이드 팝업.

	public GameObject Obj_GuildHonorPoint;	//길드 풍운포인트
	public UILabel Label_GuildHonorPoint;	//길드 보유 포인트.
	
	public BoxCollider Box_GuildRanking;			//가입되어 있을 시 랭킹뷰어 콜라이더.
	/// <summary>
	/// The sprite and label arrays for each button go with their collider and are used together.
	/// </summary>
	public UISprite[] Spr_GuildRanking;				//텍스트 배경색깔.
	public UILabel[] Label_GuildRanking;			//가입되어 있을 시 랭킹 랭커 보기 텍스트.
	public BoxCollider Box_HonorShop;				//가입되어 있을 시 명성상점 콜라이더.
	public UISprite[] Spr_HornorShop;				//텍스트 배경색깔.
	public UILabel[] Label_HonorShop;				//가입되어 있을 시 명성상점 텍스트.
	public BoxCollider Box_GuildWar;				//가입되어 있을 시 길드전 콜라이더.
	public UISprite[] Spr_GuildWar;					//텍스트 배경색깔.
	public UILabel[] Label_GuildWar;				//가입되어 있을 시 길드전 텍스트.
	
	public BoxCollider Box_NoGuildRanking;			//미가입일 시 랭킹뷰어 콜라이더.
	public UISprite[] Spr_NoGuildRanking;			//텍스트 배경색깔.
	public UILabel[] Label_NoGuildRanking;			//미가입일 시 랭킹 랭커 보기 텍스트.
	public BoxCollider Box_NoGuildHonorShop;		//미가입일 시 명성상점 콜라이더.
	public UISprite[] Spr_NoGuildHornorShop;		//텍스트 배경색깔.
	public UILabel[] Label_NoGuildHonorShop;		//미가입일 시 명성상점 텍스트.
	
	
	/// <summary>
	/// The guide opens only if assigned; the back message is registered only then, so the back key
	/// closes just what was opened.
	/// </summary>
	public void OpenGuide()
	{
		if(null != Obj_GuildGuide)
		{
			Obj_GuildGuide.SetActive(true);		
			
			//뒤로가기 메시지 등록
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuide");						
		}		
	}

	//가이드 버튼		
	public void CloseGuide()
	{
		if(null != Obj_GuildGuide)
		{
			Obj_GuildGuide.SetActive(false);
		}		
	}
		
	public void OpenGuildClassList()
	{
		// The list is rebuilt before it is shown so that it reflects the current active members.
		_Guild_ClassListView.SettingGuildClassList();			// 열기 전 활동중인 길드원 재설정 되도록 리스트 리셋을 해준다.
		_Guild_ClassListView.gameObject.SetActive(true);
		
		//뒤로가기 메시지 등록
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseGuildClassList");										
	}	

	public void CloseGuildClassList()
	{
		// Close does not remove the back message, so any entry that is still registered would
		// later call this on a list already hidden.
		_Guild_ClassListView.gameObject.SetActive(false);
	}
}
