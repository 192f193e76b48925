/*
 * Lets the player pick how many levels to raise a hero, previews the soul cost and stat change,
 * and sends the level-up request. SettingLevelUpView stores the hero, works out the level cap,
 * resets the step count to 1 and prices that step. PlusLevel and MinusLevel move the step count
 * within its bounds and reprice it, and every path refreshes the stat preview through
 * SettingChangeState. DoLevelUp sends the hero key with the current NeedSoul. A success reply
 * writes the server's soul total and hero level back into user data, the hall list, the manage
 * window and the team view, then closes the popup.
 */
using UnityEngine;
using WD_Struct;
using WDE_NTVAD;
using ReaL;

public class HeroLevelUpPopupView : MonoBehaviour {
	public HallOfHeroViewController _HallOfHeroViewController;
	public HeroInfo HeroInfo;

	public UILabel Label_Class;
	public UILabel Label_Grade;
	/// <summary>
	/// Levels to add on top of NowHeroLevel; setup resets it to 1, MinusLevel never takes it below
	/// 1, and PlusLevel raises it only while NowHeroLevel plus it is below MaxHeroLevel.
	/// </summary>
	public int LevelValue=1;
	public UISprite Spr_TypeImg;
	public UISprite Spr_LeaderMark;
	
	public UILabel Label_ViewLevel;
	public UILabel Label_NowLevel;
	public UILabel Label_MaxLevel;
	
	public Transform HeroPrefab_Parent;
	GameObject HeroPrefab_Inst;
	
	public UILabel Label_Desc;
	public UILabel Label_Price;
	
	public UIButtonMessage Msg_DoLevelUp;
	public UIImageButton Btn_DoLevelUp;
	
	private int NowHeroGrade=0;
	/// <summary>
	/// Captured at setup; the step buttons compute the target level from these two fields rather
	/// than from HeroInfo.
	/// </summary>
	private int NowHeroLevel=1;
	private int MaxHeroLevel=1;
	
	public UILabel Label_Now_HP;
	public UILabel Label_Add_HP;
	public UILabel Label_Now_AP;
	public UILabel Label_Add_AP;
	public UILabel Label_Now_DP;
	public UILabel Label_Add_DP;
	
	/// <summary>
	/// Soul cost of the selected steps, recomputed on setup and on every step change and sent
	/// unchanged in the request, so it always matches the price label.
	/// </summary>
	private int NeedSoul=0;
	
	public void Open()
	{
		gameObject.SetActive (true);
	}
	
	public void Close()
	{
		gameObject.SetActive (false);
	}
	
	#region 프리팹 처리
	public void SettingLevelUpView(HeroInfo Hero)
	{
		HeroInfo = Hero;
		
		Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank (TableManager.GetHeroBase (Hero.m_nUnitIndex).Class, TableManager.GetHeroBase (Hero.m_nUnitIndex).MaxClass);
		Label_Grade.text="+" + Hero.m_byGrade.ToString();
		
		TownMaster.Instance.SetHeroTypeImg (ref Spr_TypeImg, Hero);
		
		if (Hero.m_nUnitDBKey == UserDataManager.Instance.GetLeaderHeroDBKey()) {
			Spr_LeaderMark.gameObject.SetActive (true);
		} else {
			Spr_LeaderMark.gameObject.SetActive (false);
		}
		Label_ViewLevel.text = Hero.m_byLevel.ToString();
		
		// Each transcendence level adds two to the table cap: a MaxLevel of 30 with transcendence
		// level 2 gives 30 + 2*2 = 34, and with no transcendence the cap stays 30.
		MaxHeroLevel = TableManager.GetHeroBase (Hero.m_nUnitIndex).MaxLevel;

		if(Hero.m_byTranscendenceLevel > 0)
		{
			MaxHeroLevel += (Hero.m_byTranscendenceLevel*2);
		}
		
		Label_MaxLevel.text = MaxHeroLevel.ToString();
		
		// If the model's parent carries ObjTouchRotate, it is aimed at the new instance so touch
		// rotation turns this hero.
		TownMaster.Instance.Set3DHeroObjForUI (ref HeroPrefab_Inst, HeroPrefab_Parent, Hero.m_nUnitIndex);
		ObjTouchRotate rotateComponet = HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
        if(  rotateComponet != null )
        {
            rotateComponet.target = HeroPrefab_Inst.transform;
        }
        
		NowHeroLevel = Hero.m_byLevel;
		NowHeroGrade = Hero.m_byGrade;
		//요게 바로 n 레벨
		LevelValue = 1;
		
		// Label_ViewLevel shows the current level, while this label shows the target level,
		// current level plus LevelValue.
		Label_NowLevel.text = (Hero.m_byLevel+LevelValue).ToString();
		
		SettingChangeState (Hero, (LevelValue+NowHeroLevel));
		
		short Class = TableManager.GetHeroBase (Hero.m_nUnitIndex).Class;


		// The table gives a cumulative amount per level for the hero's class, so a step costs the
		// target entry minus the current one; a level-10 hero with one step costs the level-11
		// entry minus the level-10 entry.
		NeedSoul = TableManager.GetHeroLevelUpWithClass_Lower ((Hero.m_byLevel+LevelValue), Class) - TableManager.GetHeroLevelUpWithClass_Lower (Hero.m_byLevel, Class);
		Label_Price.text = NeedSoul.ToString();
		
		// Only a cost above the player's hero soul turns the price red and disables the button; an
		// exactly equal balance still allows the level-up.
		if(NeedSoul>UserDataManager.Instance.GetHeroExp())
		{
			Label_Price.color = Color.red;
			Btn_DoLevelUp.isEnabled = false;
		}
		else
		{
			Label_Price.color = Color.white;
			Btn_DoLevelUp.isEnabled = true;
		}
	}

	/// <summary>
	/// Works out HP, attack and defence at the hero's current level and at TargetLevel, with the
	/// same transcendence level and flag for both, then shows the current values and the gain.
	/// </summary>
	public void SettingChangeState(HeroInfo Hero, int TargetLevel)
	{
		// The type text from the base row is parsed into HERO_TYPE; Enum.Parse throws if the text
		// names no member of that enum.
		WD_Define.HERO_TYPE eType = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(Hero.m_nUnitIndex).TypeClass);
		int		iHP = UnitManager.Instance.GetHeroMaxHP_V2( eType, Hero.m_nUnitIndex, Hero.m_byLevel, Hero.m_byTranscendenceLevel,  true );
		float	iATK = UnitManager.Instance.GetHeroAtkPoint_V2( eType, Hero.m_nUnitIndex, Hero.m_byLevel, Hero.m_byTranscendenceLevel, true );
		float	iDEF = UnitManager.Instance.GetHeroDefPoint_V2( eType, Hero.m_nUnitIndex, Hero.m_byLevel, Hero.m_byTranscendenceLevel, true );
		
		int		iChangeHP = UnitManager.Instance.GetHeroMaxHP_V2( eType, Hero.m_nUnitIndex, TargetLevel, Hero.m_byTranscendenceLevel,  true );
		float	iChangeATK = UnitManager.Instance.GetHeroAtkPoint_V2( eType, Hero.m_nUnitIndex, TargetLevel, Hero.m_byTranscendenceLevel, true );
		float	iChangeDEF = UnitManager.Instance.GetHeroDefPoint_V2( eType, Hero.m_nUnitIndex, TargetLevel, Hero.m_byTranscendenceLevel, true );
        
	
		//장착된 젬에 상승된 스텟을 더해줌
		for(int i=0; i<Hero.m_kGemSlotList.elementVector.Count; i++)
		{
			WD_Struct.GemSlotInfo Slot = Hero.m_kGemSlotList.elementVector[i];
			
			// Empty slots (null, or gem index 0 or below) and gems missing from the gem table add
			// nothing.
			if(Slot==null || Slot.m_nGemIndex<=0)
				continue;
			
			TBL.WD_Gem.GemInfo.Values GemInfo = TableManager.GetGemBase(Slot.m_nGemIndex);

			if(GemInfo==null)
				continue;

			// Each gem bonus is added to both the current and the target totals, so the current
			// values include gems while the shown gain comes only from the level change.
			iHP+=GemInfo.HitPoint;
			iChangeHP+=GemInfo.HitPoint;
			iATK+=GemInfo.AtkPoint;
			iChangeATK+=GemInfo.AtkPoint;
			iDEF+=GemInfo.DefPoint;
			iChangeDEF+=GemInfo.DefPoint;
		}
		
		
		Label_Now_HP.text = iHP.ToString();
		// HP is shown as a whole number, and attack and defence with one decimal place.
		Label_Add_HP.text = "(+" + (iChangeHP - iHP).ToString() + ")";
			
		Label_Now_AP.text = iATK.ToString("f1");
		Label_Add_AP.text = "(+" + (iChangeATK - iATK).ToString("f1") + ")";
			
		Label_Now_DP.text = iDEF.ToString("f1");
		Label_Add_DP.text = "(+" + (iChangeDEF - iDEF).ToString("f1") + ")";
	}
	#endregion
	
	/// <summary>
	/// Sends the hero key with the soul the chosen step count costs (NeedSoul).
	/// </summary>
	public void DoLevelUp()
	{
		// Nothing is sent until SettingLevelUpView has stored a hero.
		if(HeroInfo==null)
			return;
		
		ReqHeroLevelUp(UserDataManager.Instance.GetUserDBKey(), HeroInfo.m_nUnitDBKey);
	}
	
	
	
	//레벨 내림
	public void MinusLevel()
	{
		if(HeroInfo==null)
			return;
		
		short Class = TableManager.GetHeroBase (HeroInfo.m_nUnitIndex).Class;

		// A LevelValue of 3 on a level-10 hero drops to 2, giving target 12 and cost of entry 12
		// minus entry 10; at LevelValue 1 a notice is shown instead.
		if(LevelValue>=2)
		{
			LevelValue--;
		
			Label_NowLevel.text = (NowHeroLevel+LevelValue).ToString();		
			
			NeedSoul = TableManager.GetHeroLevelUpWithClass_Lower((NowHeroLevel+LevelValue), Class) - TableManager.GetHeroLevelUpWithClass_Lower(NowHeroLevel, Class);
			Label_Price.text = NeedSoul.ToString();
			
			if(NeedSoul>UserDataManager.Instance.GetHeroExp())
			{
				Label_Price.color = Color.red;
				Btn_DoLevelUp.isEnabled = false;
			}
			else
			{
				Label_Price.color = Color.white;
				Btn_DoLevelUp.isEnabled = true;
			}
			
			// The stat preview reads the hero from the hall's base hero view, so that view must be
			// set whenever a step button is pressed.
			SettingChangeState(_HallOfHeroViewController.BaseHeroView.HeroInfo, LevelValue+NowHeroLevel);
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage("더이상 내릴 수 없습니다.");
		}
	}
	
	public void PlusLevel()
	{
		if(HeroInfo==null)
			return;
			
		short Class = TableManager.GetHeroBase (HeroInfo.m_nUnitIndex).Class;

		// With level 28 and cap 30, LevelValue can rise from 1 (target 29) to 2 (target 30); the
		// next press finds 30 not below 30 and shows a notice.
		if((NowHeroLevel+LevelValue)<MaxHeroLevel)
		{
			LevelValue++;
		
			Label_NowLevel.text = (NowHeroLevel+LevelValue).ToString();		
			
			NeedSoul = TableManager.GetHeroLevelUpWithClass_Lower((NowHeroLevel+LevelValue), Class) - TableManager.GetHeroLevelUpWithClass_Lower(NowHeroLevel, Class);
			Label_Price.text = NeedSoul.ToString();
			
			if(NeedSoul>UserDataManager.Instance.GetHeroExp())
			{
				Label_Price.color = Color.red;
				Btn_DoLevelUp.isEnabled = false;
			}
			else
			{
				Label_Price.color = Color.white;
				Btn_DoLevelUp.isEnabled = true;
			}
			SettingChangeState(_HallOfHeroViewController.BaseHeroView.HeroInfo, LevelValue+NowHeroLevel);
		}
		else
		{
			TownMaster.Instance.OnNoticeMessage("한계레벨을 초과하였습니다.");
		}
	}
	
	#region CGS_HERO_LEVEUP_REQ, GCS_HERO_LEVEUP_ACK, GCS_HERO_LEVEUP_NAK
	public void ReqHeroLevelUp(long UserDBKey, long HeroDBKey)
	{
		AsyncSocketBase.Send_Process send_proc = null; 
		AsyncSocketBase.Recv_Process recv_proc = null; 
		AsyncSocketBase.Error_Process error_proc = null;

		send_proc = ((AsyncSocketBase.Recv_Process on_recv) =>
		             {
			WD_ProtocolHero.CGS_HERO_LEVEUP_REQ request = WD_ProtocolHero.CGS_HERO_LEVEUP_REQ.CreateInstance();
			request.m_nHeroIdentity = HeroDBKey;
			// NeedSoul is read when the send delegate runs, so it carries the step count priced
			// most recently.
			request.m_nReqSoul = NeedSoul;
			
			if(Debug.isDebugBuild)
			{
			}	
			
			if (Debug.isDebugBuild) {;}
			
			if(Debug.isDebugBuild) {;}
			
			AsyncSocket.Instance.Send((Protocol)request, on_recv);
		});
		
		recv_proc = ((object protocol) => 
		             {
			Protocol response = (Protocol)protocol;
			
			if(response.repository_id() == "WD_ProtocolHero.GCS_HERO_LEVEUP_ACK")
			{
				WD_ProtocolHero.GCS_HERO_LEVEUP_ACK response_value = response as WD_ProtocolHero.GCS_HERO_LEVEUP_ACK;
				
				if(Debug.isDebugBuild)
				{
				}
				
				// The user data is read before SetHeroExp and then passed to the asset-variance
				// log, with an Etc string holding the hero's key.
				UserDataInfo BefUserInfo = UserDataManager.Instance.GetUserData();

				//레벨업 성공시 소울값 갱신
				UserDataManager.Instance.SetHeroExp(response_value.m_nTotalSoul);
				
				string Etc = "HeroDBKey[" + HeroInfo.m_nUnitDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(BefUserInfo, SolriTroLogAsset.AssetVarianceType.HeroManage_LevelUp, Etc);
				_HallOfHeroViewController.BaseInitUSerDataSetting();
				
				//레벨업 성공시 영웅 목록의 영웅 정보 레벨까지 갱신
				foreach(HeroInfo item in UserDataManager.Instance.MyHeroList.elementVector)
				{
					// Every owned-hero entry with the requested key gets the server's level, cast
					// to a byte.
					if(item.m_nUnitDBKey==HeroDBKey)
					{
						item.m_byLevel = (byte)response_value.m_nHeroLevel;
					}
				}

                //HallOfHero가 띄워져 있다면
                if (_HallOfHeroViewController != null)
                {
                    //레벨업 리스트 오브젝트의 레벨 갱신
                    foreach (HallOfHeroListItemView item in _HallOfHeroViewController.List_HallOfHeroView)
                    {
                        // Matching hall list items get the same level and label text, and the
                        // manage window is rebuilt from that item.
                        if (item.HeroInfo.m_nUnitDBKey == HeroDBKey)
                        {
                            if(Debug.isDebugBuild){;}
                            item.HeroInfo.m_byLevel = (byte)response_value.m_nHeroLevel;
                            item.Label_LV.text = response_value.m_nHeroLevel.ToString();
                            _HallOfHeroViewController._HeroManageWindowView.SettingHeroManageWindow(item);
                        }
                    }
                }
				
				// The team view is redrawn for the hall's selected team before the popup closes.
				_HallOfHeroViewController._HeroTeamView.SettingTeam(_HallOfHeroViewController.SelectTeam);
				Close();
			}
			
			if(response.repository_id() == "WD_ProtocolHero.GCS_HERO_LEVEUP_NAK")
			{
				WD_ProtocolHero.GCS_HERO_LEVEUP_NAK response_value = response as WD_ProtocolHero.GCS_HERO_LEVEUP_NAK;
				
				if(Debug.isDebugBuild)
				{
				}
				
				// On refusal, soul, levels and the popup stay as they were, and only the error
				// code goes to the town warning display.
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
