/*
 * Shows a floor-by-floor defence stage picker. It works out the furthest floor the player may
 * attempt and lets them page left and right between floors. For the floor on screen it sets the
 * start button state, the first-clear reward and the enemy hero and soldier slots from table data.
 * OpenUI must run ViewInit before SetDefenceStageInfo, because ViewInit fills DefenceStageMaxCount
 * and NowStageNumber, and the paging and arrow checks read both. NowStageNumber is the shared
 * cursor: MoveLeft and MoveRight change it and redraw. Starting a battle turns the floor into its
 * table index and sends a join request, and IsServerRequest blocks a second request until an ack,
 * a nak or an error clears it.
 */
using UnityEngine;

public class DefenceBatttleUIView : MonoBehaviour {
	
	/// <summary>
	/// Set true inside the Send delegate just before the packet goes out, and cleared by the ack,
	/// nak and error paths; while true, ReqEnterDefenceStage returns at once. OpenUI also clears
	/// it.
	/// </summary>
	public bool IsServerRequest;
	
	/// <summary>
	/// Recomputed by ViewInit as the floor after the last cleared one, capped at
	/// DefenceStageMaxCount; the initial 1 only matters before ViewInit runs.
	/// </summary>
	public int LastStageNumber = 1; //내가 클리어할 수 있는 마지막 스테이지

	/// <summary>
	/// Number of rows in the defence stage table, counted in ViewInit; floors are treated as 1 to
	/// this count, and it bounds MoveRight and the right arrow.
	/// </summary>
	private int DefenceStageMaxCount;
	/// <summary>
	/// Current floor cursor; it stays -1 until ViewInit runs, and DefenceBattleStart does nothing
	/// while it is -1.
	/// </summary>
	private int NowStageNumber = -1 ;
	
	
	
	public GameObject Obj_DefenceStageInfoWindow;
	
	public UILabel	Label_DefenceStageInfo_Title;
	public UILabel	Label_DefenceStageInfo_Desc;
	
	public UILabel	Label_DefenceTicketCount;
	public UILabel	Label_DefenceTicketCountMax;
	
	public GameObject Obj_FirstClearRewardNotGet;
	public GameObject Obj_FirstClearRewardGet;
	
	public UISprite Spr_FirstClearReward;
	public UILabel	Label_FirstClearReward;
	public UILabel	Label_RemainTime;
	
	public UILabel Label_StageName;
	
	public UIGrid Grid_StageHeroList;
	public UIGrid Grid_StageSoldierList;
	
	public UISprite Spr_LeftMove;
	public UISprite Spr_RightMove;
	
	public UIImageButton Btn_StartBattle;
	public UIImageButton Btn_StartBattle_Clear;
	public UIImageButton Btn_StartBattle_NotYet;
	
	/// <summary>
	/// Indexed in parallel with HeroPrefab_Inst by slot in SettingEnemyHero, so both arrays must be
	/// at least as long as the hero index list passed there.
	/// </summary>
	public Transform[] HeroPrefab_Parent;
	public GameObject[] HeroPrefab_Inst;
	
	/// <summary>
	/// Indexed by position in the level list; the label's parent object is what gets shown or
	/// hidden, not the label itself.
	/// </summary>
	public UILabel[] Label_HeroLV;
	
	public GameObject Obj_NextBtn;
	
	/// <summary>
	/// Each open resets the cursor to the latest playable floor, so the floor the player had paged
	/// to before closing is not kept.
	/// </summary>
	public void OpenUI()
	{
		gameObject.SetActive(true);
		IsServerRequest = false;
		ViewInit();
		SetDefenceStageInfo(NowStageNumber);		//초기화 완료 후 세팅해주기
		
		// Registers BackToTheSearchMenu as the back message for this object.
		BackButtonManager.Instance.AddBackMessage(this.gameObject, "BackToTheSearchMenu");		
	}
	
	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
	
	public void ViewInit()
	{
		// Reset before counting so that repeated opens do not add to the previous total.
		DefenceStageMaxCount = 0;
		foreach(TBL.WD_DefenceStage.Base.Values Value in TBL.WD_DefenceStage.Base.list)
		{
			DefenceStageMaxCount++;
		}

		if(Label_DefenceTicketCount != null)
		{
			Label_DefenceTicketCount.text = UserDataManager.Instance.MyCommunityInfo.m_nDefenceStageKeyCount.ToString();
		}
		
		if(Label_DefenceTicketCountMax != null)
		{
			Label_DefenceTicketCountMax.text = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_DEFAULT_DEFENCESTAGE_TICKET).GlobalTypeValue.ToString();
		}
		
		// m_nDefenseStageIndex is the table index of the last cleared stage. If no row matches it,
		// floor 1 is used. Otherwise the next floor is used, capped at the table size: with floor
		// 7 of 30 cleared it gives 8, and with floor 30 of 30 cleared it stays on 30.
		if(TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex) != null)
		{
			if(TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber+1 <= DefenceStageMaxCount)
			{
				LastStageNumber = TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber+1;
			}
			else
			{
				LastStageNumber = DefenceStageMaxCount;
			}
		}
		else
		{
			LastStageNumber = 1;
		}
		
		NowStageNumber = LastStageNumber;
	}
	
	/// <summary>
	/// Returns without changing anything when the floor has no table row, so the previous floor's
	/// display stays. The title, start button and reward use the StageFloorNumber argument, but the
	/// enemy grid and the arrows read the NowStageNumber field; every caller shown passes
	/// NowStageNumber, so the two agree.
	/// </summary>
	public void SetDefenceStageInfo(int StageFloorNumber)
	{
		TBL.WD_DefenceStage.Base.Values DefenceStageData = TableManager.GetDefencestageByFloorNumber(StageFloorNumber);
		
		if(DefenceStageData == null)
		{
			return;
		}
		
		//타이틀명 세팅
		if(Label_StageName != null)	
		{
			// The title string id is read from the stage row found by its table index and turned
			// into text through the ETC string table.
			Label_StageName.text = TableManager.GetETCString(TableManager.GetDefenceStage(DefenceStageData.Index).TitleString_Index);	
		}
		
		//현재 스테이지 내가 클리어할 수 있는 곳인지 확인해서 시작버튼 표시 유무 설정
		if(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex == 0)	//최초 시작
		{
			// With no stage cleared, only floor 1 can be started, in mode 1 with at least one key
			// or mode 2 with none; any higher floor gets mode 0, the locked state.
			if(StageFloorNumber == 1)
			{
				if(UserDataManager.Instance.MyCommunityInfo.m_nDefenceStageKeyCount < 1)
				{
					StartButtonControl(2);	//입장권이 모자름 false
				}
				else
				{
					StartButtonControl(1);		//시작버튼 표시
				}
			}
			else
			{
				StartButtonControl(0);	//열쇠 및 현재 스테이지 클리어 조건이 모자름
			}			
		}
		else										//스테이지 1 이상 클리어된 상황
		{
			// Compares the floor with the one after the last cleared floor. For example, with
			// floor 4 cleared, floor 5 gets mode 1 or 2 by key count, floors 6 and up get mode 0,
			// and floors 1 to 4 get mode 3, the cleared button.
			if(StageFloorNumber == TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber+1)	//지금 선택한 스테이지가 다음으로 클리어할 스테이지면
			{
				if(UserDataManager.Instance.MyCommunityInfo.m_nDefenceStageKeyCount < 1)
				{
					StartButtonControl(2);	//입장권이 모자름 false
				}
				else
				{
					StartButtonControl(1);		//시작버튼 표시
				}
			}
			else if(StageFloorNumber > TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber+1) 	//지금 선택한 스테이지가 다음 클리어할 스테이지보다 큰 값이면
			{
				StartButtonControl(0);
			}
			else if(StageFloorNumber < TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber+1) 	//지금 선택한 스테이지가 다음 클리어할 스테이지보다 작은 값이면
			{
				StartButtonControl(3);
			}
		}
		
		
		//첫 클리어 보상 UI 갱신
		if(TableManager.GetItemBase(TableManager.GetMailBox(DefenceStageData.MailBoxIndex).ItemIndex) != null)
		{
			// This reward block runs only when the mailbox's item id has an item row; otherwise
			// the reward widgets keep the previous floor's content.
			int ItemIndex = TableManager.GetMailBox(DefenceStageData.MailBoxIndex).ItemIndex;
			
			TownMaster.Instance.SetSpriteImage(ref Spr_FirstClearReward, TableManager.GetItemBase(ItemIndex).SpriteName, TableManager.GetItemBase(ItemIndex).AtlasName);						
			
			// The mailbox row holds the category as a string, parsed by enum member name; a string
			// that matches no member makes Enum.Parse throw ArgumentException.
			WD_Define.GIFT_CATEGORY GiftCategory = (WD_Define.GIFT_CATEGORY)System.Enum.Parse(typeof(WD_Define.GIFT_CATEGORY), TableManager.GetMailBox(DefenceStageData.MailBoxIndex).GiftCategory);
			string Result = TableManager.GetItemName(ItemIndex);
			// Currency categories append a formatted amount, the cash category fills the %1
			// placeholder in the item name, and counted categories append " x" and the count, so a
			// name "Key" with count 3 becomes "Key x3". Any category not listed leaves the bare
			// item name.
			switch (GiftCategory)
			{
				case WD_Define.GIFT_CATEGORY.GC_GOLD:
					Result += " " +  TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(DefenceStageData.MailBoxIndex).Gold);
					break;
				case WD_Define.GIFT_CATEGORY.GC_MANASTONE:
					Result += " " + TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(DefenceStageData.MailBoxIndex).Manastone);
					break;				
				case WD_Define.GIFT_CATEGORY.GC_SOUL:
					Result += " " +  TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(DefenceStageData.MailBoxIndex).Soul);
					break;	
				case WD_Define.GIFT_CATEGORY.GC_CASHPOINT:
					Result = Result.Replace("%1", TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(DefenceStageData.MailBoxIndex).Cash));
					break;
				case WD_Define.GIFT_CATEGORY.GC_STAGEKEY:
					Result += " x" + TableManager.GetMailBox(DefenceStageData.MailBoxIndex).Count.ToString();
					break;	
				case WD_Define.GIFT_CATEGORY.GC_ITEM:
				case WD_Define.GIFT_CATEGORY.GC_HERO:
				case WD_Define.GIFT_CATEGORY.GC_HERO_SUMMON:
				case WD_Define.GIFT_CATEGORY.GC_GEM_SUMMON:
				case WD_Define.GIFT_CATEGORY.GC_BUFF:
					Result += " x" + TableManager.GetMailBox(DefenceStageData.MailBoxIndex).Count.ToString();
					break;
			}
			
			// Unlike the neighbouring widgets this label is not null-checked, so it must be
			// assigned.
			Label_FirstClearReward.text = Result;
			
			// Shows the received marker when this floor is at or below the last cleared floor, and
			// the not-received marker otherwise.
			if(CheckGetFirstClearReward(DefenceStageData.Index))
			{
				//첫클리어 보상 이미 받음
				if(Obj_FirstClearRewardNotGet != null)
				{
					Obj_FirstClearRewardNotGet.SetActive(false);
				}
				
				if(Obj_FirstClearRewardGet != null)
				{
					Obj_FirstClearRewardGet.SetActive(true);
				}
			}
			else
			{
				//첫클리어 보상 받지 않음
				if(Obj_FirstClearRewardNotGet != null)
				{
					Obj_FirstClearRewardNotGet.SetActive(true);
				}
				
				if(Obj_FirstClearRewardGet != null)
				{
					Obj_FirstClearRewardGet.SetActive(false);
				}
			}
		}
				
		
		//설명페이지 현재 스테이지에 알맞게 in 출현할 히어로 및 몬스터 소환수 갱신
		SettingObj_DefenceStageInfoWindow(NowStageNumber);
		
		//왼쪽임 버튼
		if(Spr_LeftMove != null)
		{
			// The left arrow is hidden on floor 1, matching the lower bound in MoveLeft.
			if(NowStageNumber <= 1)
			{
				Spr_LeftMove.gameObject.SetActive(false);	
			}
			else
			{
				Spr_LeftMove.gameObject.SetActive(true);	
			}
		}

		// Config flags gate the next button: if floor 11 is not opened it hides on floor 10, if
		// floor 11 is opened but floor 21 is not it hides on floor 20, and otherwise it is always
		// shown. Only Obj_NextBtn is toggled here; MoveRight is bounded only by
		// DefenceStageMaxCount.
		if(!SolriTroSDKManager.Instance.Conf.defencestage11open_yn)
		{
			if(NowStageNumber == 10)
			{
				if(Obj_NextBtn != null)
				{
					Obj_NextBtn.SetActive(false);	
				}
			}
			else
			{
				if(Obj_NextBtn != null)
				{
					Obj_NextBtn.SetActive(true);	
				}
			}
		}
		else if(!SolriTroSDKManager.Instance.Conf.defencestage21open_yn)
		{
			if(NowStageNumber == 20)
			{
				if(Obj_NextBtn != null)
				{
					Obj_NextBtn.SetActive(false);	
				}
			}
			else
			{
				if(Obj_NextBtn != null)
				{
					Obj_NextBtn.SetActive(true);	
				}
			}
		}
		else
		{
			
			if(Obj_NextBtn != null)
			{
				Obj_NextBtn.SetActive(true);	
			}
			
		}

		//오른쪽임 버튼
		if(Spr_RightMove != null)
		{
			// The right arrow hides on the last table floor, matching the bound in MoveRight.
			if(NowStageNumber >= DefenceStageMaxCount)
			{
				Spr_RightMove.gameObject.SetActive(false);		
			}
			else
			{
				Spr_RightMove.gameObject.SetActive(true);		
			}
		}
	}
	
	/// <summary>
	/// The target of the back message registered in OpenUI; it hides this view, then switches the
	/// town view to Search.
	/// </summary>
	public void BackToTheSearchMenu()
	{
		CloseUI();

		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Search);
		}
	}
	
	/// <summary>
	/// Same as BackToTheSearchMenu but switches to the town menu.
	/// </summary>
	public void GoToTown()
	{
		CloseUI();

		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu);
		}
	}

	/// <summary>
	/// Fills the info window for a floor, taking the title from the ETC string table and the
	/// description from the script string table; a floor with no row gets placeholder dots.
	/// </summary>
	private void SettingStageStory(int StageNumber)
	{
		TBL.WD_DefenceStage.Base.Values StageData = TableManager.GetDefencestageByFloorNumber(StageNumber);
		
		if(StageData != null)
		{
			Label_DefenceStageInfo_Title.text = TableManager.GetETCString(TableManager.GetDefenceStage(StageData.Index).TitleString_Index);	
			Label_DefenceStageInfo_Desc.text = TableManager.GetScriptString(TableManager.GetDefenceStage(StageData.Index).DescString_Index);
		}
		else
		{
			Label_DefenceStageInfo_Title.text = "...";	
			Label_DefenceStageInfo_Desc.text = "....";
		}	
	}
	
	
	/// <summary>
	/// Does nothing when the window is not assigned; otherwise it fills the story for the current
	/// floor and registers CloseDefenceStageInfoWindow as the back message.
	/// </summary>
	private void OpenDefenceStageInfoWindow()
	{
		if(Obj_DefenceStageInfoWindow != null)
		{
			Obj_DefenceStageInfoWindow.SetActive(true);
			
			SettingStageStory(NowStageNumber);

			BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseDefenceStageInfoWindow");
		}
	}
	
	private void CloseDefenceStageInfoWindow()
	{
		if(Obj_DefenceStageInfoWindow != null)
		{
			Obj_DefenceStageInfoWindow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike BackToTheSearchMenu, this switches the view without calling CloseUI first.
	/// </summary>
	private void DefenceBattleOut()
	{	
		if(TownMaster.Instance != null)
		{
			TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.Search);
		}
	}
	
	/// <summary>
	/// Turns the current floor into the stage's table index and sends the join request; the cast to
	/// short assumes the index fits in 16 bits.
	/// </summary>
	private void DefenceBattleStart()
	{
		if(NowStageNumber != -1)
		{
			if(TableManager.GetDefencestageByFloorNumber(NowStageNumber) == null)
			{
				return;
			}
		
			int StageIndex = TableManager.GetDefencestageByFloorNumber(NowStageNumber).Index;
	
			ReqEnterDefenceStage((short)StageIndex);		
		}
	}
	
	/// <summary>
	/// Takes a table index, not a floor. It returns true when that stage's floor is at or below the
	/// last cleared floor: with floor 4 cleared, floor 3 gives true and floor 5 gives false. If
	/// either row is missing it returns false.
	/// </summary>
	private bool CheckGetFirstClearReward(int NowStageIndex)
	{
		if(TableManager.GetDefencestage(NowStageIndex) == null || TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex) == null)
		{
			return false;
		}
		
		if( TableManager.GetDefencestage(NowStageIndex).FloorNumber <= TableManager.GetDefencestage(UserDataManager.Instance.MyDataInfo.m_nDefenseStageIndex).FloorNumber	)
		{
			return true;	
		}
		else
		{
			return false;	
		}
	}
	
	private void MoveLeft()
	{
		// The check keeps the cursor at 1 or above; the view is redrawn after each step.
		if(NowStageNumber >= 2)
		{
			NowStageNumber--;
			SetDefenceStageInfo(NowStageNumber);
		}
	}
	
	private void MoveRight()
	{
		// Stops at DefenceStageMaxCount so the cursor never passes the last table floor.
		if(NowStageNumber < DefenceStageMaxCount)
		{
			NowStageNumber++;
			SetDefenceStageInfo(NowStageNumber);
		}
	}
	
	/// <summary>
	/// Modes: 0 shows only the not-yet button, 1 shows an enabled start button, 2 shows the start
	/// button disabled because there is no key, and 3 shows only the cleared button. Any other
	/// value changes nothing, and all three buttons must be assigned or the method returns.
	/// </summary>
	private void StartButtonControl(int SelectMode)
	{	
		if(Btn_StartBattle == null || Btn_StartBattle_Clear == null || Btn_StartBattle_NotYet == null)
		{
			return;	
		}
		
		switch(SelectMode)
		{
			case 0:
				Btn_StartBattle.gameObject.SetActive(false);
				Btn_StartBattle_Clear.gameObject.SetActive(false);			
				Btn_StartBattle_NotYet.gameObject.SetActive(true);
				break;
			case 1:
				Btn_StartBattle.gameObject.SetActive(true);
				Btn_StartBattle_Clear.gameObject.SetActive(false);	
				Btn_StartBattle_NotYet.gameObject.SetActive(false);
				Btn_StartBattle.isEnabled = true;
				break;
			case 2:
				Btn_StartBattle.gameObject.SetActive(true);
				Btn_StartBattle_Clear.gameObject.SetActive(false);	
				Btn_StartBattle_NotYet.gameObject.SetActive(false);
				Btn_StartBattle.isEnabled = false;
				break;
			case 3:
				Btn_StartBattle.gameObject.SetActive(false);
				Btn_StartBattle_Clear.gameObject.SetActive(true);	
				Btn_StartBattle_NotYet.gameObject.SetActive(false);	
				break;
		}
	}
	
	private void SettingEnemyHero(int[] HeroIndexList, short[] HeroLVList)
	{
		if(HeroIndexList == null || HeroPrefab_Parent == null)
		{
	 		return;
		}
		
		// Unity's Destroy takes effect at the end of the frame, so childCount and GetChild stay
		// valid while this loop destroys children by index.
		for(int i=0; i<HeroPrefab_Parent.Length; i++)
		{				
			for(int j=0; j<HeroPrefab_Parent[i].childCount; j++)
			{
				Destroy(HeroPrefab_Parent[i].GetChild(j).gameObject);
			}
		}
		
		
		for(int i=0; i<HeroIndexList.Length; i++)
		{
			// -1 marks an empty slot, which stays empty after the clearing pass above.
			if(HeroIndexList[i] == -1)
			{
				continue;	
			}
			
			TownMaster.Instance.Set3DHeroObjForUI(ref HeroPrefab_Inst[i], HeroPrefab_Parent[i], HeroIndexList[i]);
			// Set3DHeroObjForUI writes the instance through the ref; null means no model was made,
			// so no shadow is added.
			if(HeroPrefab_Inst[i] == null)
			{
				continue;
			}
			
			// The shadow is put on the GUI layer, parented to the hero at its local origin, and
			// given a fixed local rotation and scale.
			GameObject objHeroShadow = Instantiate( UnitManager.Instance.Prefab_Shadow ) as GameObject;
			NGUITools.SetLayer(objHeroShadow, LayerMask.NameToLayer("GUI") );
			objHeroShadow.transform.parent = HeroPrefab_Inst[i].transform;
			objHeroShadow.transform.localPosition = Vector3.zero;
			
			objHeroShadow.transform.localEulerAngles = new Vector3( 5.0f, 12.0f, 0.0f );
			objHeroShadow.transform.localScale = new Vector3( 0.025f, 1.0f, 0.025f );
		}
		
		// Each level badge is hidden first and shown again only when its level is not -1, so empty
		// slots show no level.
		for(int i=0; i<HeroLVList.Length; i++)
		{
			if(Label_HeroLV[i] == null)
			{
				continue;
			}
			
			Label_HeroLV[i].transform.parent.gameObject.SetActive(false);
			
			if(HeroLVList[i] == -1)
			{
				continue;
			}
			
			Label_HeroLV[i].transform.parent.gameObject.SetActive(true);
			Label_HeroLV[i].text = HeroLVList[i].ToString();
		}
	}
	
	/// <summary>
	/// Hero grid children 0 to 2 map to SetHeroes entries 0 to 2, and soldier grid children 0 to 5
	/// map to SetSoldiers entries 0 to 5. Children past those indices, or without the item view
	/// component, are left unchanged. A hero slot is filled only when its id is not -1 and has a
	/// resource row, while a soldier slot needs only an id other than -1.
	/// </summary>
	private void SettingObj_DefenceStageInfoWindow(int StageNumber)
	{
		TBL.WD_DefenceStage.Base.Values StageData = TableManager.GetDefencestageByFloorNumber(StageNumber);
		
		if(StageData == null)
		{
			return;	
		}
		
		// Sized from the grid's current child count, which must not exceed the SetHeroes array for
		// indices 0 to 2 to be read.
		Transform[] HeroList = new Transform[Grid_StageHeroList.transform.childCount];
				
		for(int i = 0; i < Grid_StageHeroList.transform.childCount; i++)
		{
			HeroList[i] = Grid_StageHeroList.transform.GetChild(i);
			HallOfHeroListItemView HeroSetView = HeroList[i].GetComponent<HallOfHeroListItemView>();

			if(HeroSetView == null)
			{
				continue;
			}
			
			switch(i)
			{
				
				case 0:
					if(StageData.SetHeroes[0] != -1 && TableManager.GetHeroResource(StageData.SetHeroes[0]) != null)
					{
						if(HeroSetView.Obj_Exist != null)
						{
							HeroSetView.Obj_Exist.SetActive(true);
						}
						
						if(HeroSetView.Obj_NotExist != null)
						{
							HeroSetView.Obj_NotExist.SetActive(false);	
						}
						
						TownMaster.Instance.SetSpriteImage(ref HeroSetView.Spr_HeroImg, TableManager.GetHeroResource(StageData.SetHeroes[0]).SpriteName1, TableManager.GetHeroResource(StageData.SetHeroes[0]).AtlasName);
						TownMaster.Instance.SetHeroTypeImg (ref HeroSetView.Spr_TypeImg, StageData.SetHeroes[0]);
						HeroSetView.Label_LV.text = StageData.SetHeroLvs[0].ToString();
						HeroSetView.Label_Name.text = TableManager.GetHeroName(StageData.SetHeroes[0]);

						HeroSetView.Label_TypeName.text = TableManager.GetHeroTypeName(StageData.SetHeroes[0]);
						HeroSetView.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(StageData.SetHeroes[0]).Class, TableManager.GetHeroBase(StageData.SetHeroes[0]).MaxClass);
					}
					else
					{
						if(HeroSetView.Obj_Exist != null)
						{
							HeroSetView.Obj_Exist.SetActive(false);
						}
						
						if(HeroSetView.Obj_NotExist != null)
						{
							HeroSetView.Obj_NotExist.SetActive(true);	
						}
							
					}
					break;
				case 1:
					if(StageData.SetHeroes[1] != -1 && TableManager.GetHeroResource(StageData.SetHeroes[1]) != null)
					{
						if(HeroSetView.Obj_Exist != null)
						{
							HeroSetView.Obj_Exist.SetActive(true);
						}
						
						if(HeroSetView.Obj_NotExist != null)
						{
							HeroSetView.Obj_NotExist.SetActive(false);	
						}
						
						TownMaster.Instance.SetSpriteImage(ref HeroSetView.Spr_HeroImg, TableManager.GetHeroResource(StageData.SetHeroes[1]).SpriteName1, TableManager.GetHeroResource(StageData.SetHeroes[1]).AtlasName);
						TownMaster.Instance.SetHeroTypeImg (ref HeroSetView.Spr_TypeImg, StageData.SetHeroes[1]);
						HeroSetView.Label_LV.text = StageData.SetHeroLvs[1].ToString();
						HeroSetView.Label_Name.text = TableManager.GetHeroName(StageData.SetHeroes[1]);

						HeroSetView.Label_TypeName.text = TableManager.GetHeroTypeName(StageData.SetHeroes[1]);
						HeroSetView.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(StageData.SetHeroes[1]).Class, TableManager.GetHeroBase(StageData.SetHeroes[1]).MaxClass);
					}
					else
					{
						if(HeroSetView.Obj_Exist != null)
						{
							HeroSetView.Obj_Exist.SetActive(false);
						}
						
						if(HeroSetView.Obj_NotExist != null)
						{
							HeroSetView.Obj_NotExist.SetActive(true);	
						}
							
					}
					break;
				case 2:
					if(StageData.SetHeroes[2] != -1 && TableManager.GetHeroResource(StageData.SetHeroes[2]) != null)
					{
						if(HeroSetView.Obj_Exist != null)
						{
							HeroSetView.Obj_Exist.SetActive(true);
						}
						
						if(HeroSetView.Obj_NotExist != null)
						{
							HeroSetView.Obj_NotExist.SetActive(false);	
						}
						TownMaster.Instance.SetSpriteImage(ref HeroSetView.Spr_HeroImg, TableManager.GetHeroResource(StageData.SetHeroes[2]).SpriteName1, TableManager.GetHeroResource(StageData.SetHeroes[2]).AtlasName);
						TownMaster.Instance.SetHeroTypeImg (ref HeroSetView.Spr_TypeImg, StageData.SetHeroes[2]);
						HeroSetView.Label_LV.text = StageData.SetHeroLvs[2].ToString();
						HeroSetView.Label_Name.text = TableManager.GetHeroName(StageData.SetHeroes[2]);

						HeroSetView.Label_TypeName.text = TableManager.GetHeroTypeName(StageData.SetHeroes[2]);
						HeroSetView.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(StageData.SetHeroes[2]).Class, TableManager.GetHeroBase(StageData.SetHeroes[2]).MaxClass);
					}
					else
					{
						if(HeroSetView.Obj_Exist != null)
						{
							HeroSetView.Obj_Exist.SetActive(false);
						}
						
						if(HeroSetView.Obj_NotExist != null)
						{
							HeroSetView.Obj_NotExist.SetActive(true);	
						}
							
					}	
					break;
				}
		}
		
		
		
		Transform[] SoldierList = new Transform[Grid_StageSoldierList.transform.childCount];
		for(int i = 0; i < Grid_StageSoldierList.transform.childCount; i++)
		{
			SoldierList[i] = Grid_StageSoldierList.transform.GetChild(i);
			BattleDetailSoldierListItemView SoldierSetView = SoldierList[i].GetComponent<BattleDetailSoldierListItemView>();

			if(SoldierSetView == null)
			{
				continue;
			}
			
			
			switch(i)
			{
				case 0:
					if(StageData.SetSoldiers[0] != -1)
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(true);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(false);	
						}
						// Soldier art is looked up with 1 as the second argument in every slot.
						TownMaster.Instance.SetSpriteImage(ref SoldierSetView.Soldier_Image, TableManager.GetSoldierResource(StageData.SetSoldiers[0], 1).SpriteName1, TableManager.GetSoldierResource(StageData.SetSoldiers[0], 1).AtlasName);	
						
						// A level of -1 leaves the grade label with whatever text it had from the
						// previous floor.
						if(StageData.SetSoldierLvs[0] != -1)
						{
							SoldierSetView.Soldier_Grade.text = StageData.SetSoldierLvs[0].ToString();		
						}
						
					}
					else
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(false);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(true);	
						}
							
					}
					break;
				case 1:
					if(StageData.SetSoldiers[1] != -1)
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(true);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(false);	
						}
						
						TownMaster.Instance.SetSpriteImage(ref SoldierSetView.Soldier_Image, TableManager.GetSoldierResource(StageData.SetSoldiers[1], 1).SpriteName1, TableManager.GetSoldierResource(StageData.SetSoldiers[1], 1).AtlasName);
						if(StageData.SetSoldierLvs[1] != -1)
						{
							SoldierSetView.Soldier_Grade.text = StageData.SetSoldierLvs[1].ToString();		
						}
					}
					else
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(false);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(true);	
						}		
					}
					break;
				case 2:
					if(StageData.SetSoldiers[2] != -1)
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(true);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(false);	
						}
						
						TownMaster.Instance.SetSpriteImage(ref SoldierSetView.Soldier_Image, TableManager.GetSoldierResource(StageData.SetSoldiers[2], 1).SpriteName1, TableManager.GetSoldierResource(StageData.SetSoldiers[2], 1).AtlasName);
						if(StageData.SetSoldierLvs[2] != -1)
						{
							SoldierSetView.Soldier_Grade.text = StageData.SetSoldierLvs[2].ToString();		
						}
					}
					else
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(false);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(true);	
						}
							
					}
					break;
				case 3:
					if(StageData.SetSoldiers[3] != -1)
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(true);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(false);	
						}
						TownMaster.Instance.SetSpriteImage(ref SoldierSetView.Soldier_Image, TableManager.GetSoldierResource(StageData.SetSoldiers[3], 1).SpriteName1, TableManager.GetSoldierResource(StageData.SetSoldiers[3], 1).AtlasName);
						if(StageData.SetSoldierLvs[3] != -1)
						{
							SoldierSetView.Soldier_Grade.text = StageData.SetSoldierLvs[3].ToString();		
						}
					}
					else
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(false);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(true);	
						}
							
					}
					break;
				case 4:
					if(StageData.SetSoldiers[4] != -1)
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(true);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(false);	
						}
						
						TownMaster.Instance.SetSpriteImage(ref SoldierSetView.Soldier_Image, TableManager.GetSoldierResource(StageData.SetSoldiers[4], 1).SpriteName1, TableManager.GetSoldierResource(StageData.SetSoldiers[4], 1).AtlasName);
						if(StageData.SetSoldierLvs[4] != -1)
						{
							SoldierSetView.Soldier_Grade.text = StageData.SetSoldierLvs[4].ToString();		
						}
					}
					else
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(false);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(true);	
						}	
					}
					break;
				case 5:
					if(StageData.SetSoldiers[5] != -1)
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(true);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(false);	
						}
						TownMaster.Instance.SetSpriteImage(ref SoldierSetView.Soldier_Image, TableManager.GetSoldierResource(StageData.SetSoldiers[5], 1).SpriteName1, TableManager.GetSoldierResource(StageData.SetSoldiers[5], 1).AtlasName);
						if(StageData.SetSoldierLvs[5] != -1)
						{
							SoldierSetView.Soldier_Grade.text = StageData.SetSoldierLvs[5].ToString();		
						}
					}
					else
					{
						if(SoldierSetView.Obj_Exist != null)
						{
							SoldierSetView.Obj_Exist.SetActive(false);
						}
						
						if(SoldierSetView.Obj_NotExist != null)
						{
							SoldierSetView.Obj_NotExist.SetActive(true);	
						}
							
					}
					break;
			}
		}
			
	}	
	
	/// <summary>
	/// Builds the Send, Recv and Error delegates and hands all three to AsyncProcess. The flag is
	/// set inside Send, so it is raised only when the packet is actually sent.
	/// </summary>
	private void ReqEnterDefenceStage (short sStageIndex)
	{
		if( IsServerRequest ) return;
		
		AsyncSocketBase.Send_Process	Send = null;
        AsyncSocketBase.Recv_Process	Recv = null;
        AsyncSocketBase.Error_Process	Error = null;
        
        Send = delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ p = WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ.CreateInstance();
			
			p.m_nDefenceStageIndex	= sStageIndex;
				
			IsServerRequest = true; 
			AsyncSocket.Instance.Send( p, recv_proc);
        };
        
        // 성공
        Recv = delegate (object protocol)
        {
            ReaL.Protocol p = (ReaL.Protocol)protocol;
			
			// Replies are told apart by their repository id string; a reply matching neither the
			// ack nor the nak leaves IsServerRequest set.
			if( p.repository_id() == "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK" )
			{
				WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK ack = p as WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_ACK;
				
				// The key count from the ack replaces the local count before the stage load
				// begins.
				UserDataManager.Instance.UpdateDefenceStageKey(ack.m_nKeyTotCount);
				
				//Retry를 위해 현재 Defence Stage를 저장한다
				NetBattleData.Instance.CurrentDefenceStage = sStageIndex;
				
				IsServerRequest = false;
				// The loading image type is set before LoadDefenceStage is called.
				GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_DEFENCE);
				TerrainManager.Instance.LoadDefenceStage(sStageIndex);
			}
			else if( p.repository_id() == "WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK" )
			{
				WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK nak = p as WD_ProtocolBattle.SBC_DEFENCE_STAGE_JOIN_NAK;
										
				// A nak only clears the flag, and the view stays as it was.
				IsServerRequest = false;
			}
        };
        
        Error = delegate (System.Exception error)
        {      
			// Clearing the flag on error lets the player send the start request again.
			IsServerRequest = false;
        };
        
        AsyncSocket.Instance.AsyncProcess( Send, Recv, Error );
	}
}
