/*
 * Runs a shop panel where the player spends gold, mana stone or soul on items, heroes or buffs.
 * SettingBoobooShopInitInfo fills the time and purchase-count labels, then CheckBoobooShopBuyCount
 * rebuilds the grid in buyable or not-buyable mode and wires each row's buttons back to
 * OpenBuyAcceptWindow and OpenBoobooItemInfo. OpenBuyAcceptWindow stores CurrentSelectedShopIndex
 * once the resource and storage checks pass, and BuyBoobooItemAccept sends that index to the
 * server and sets BackButtonLock. The reply handler applies the server's values, plays an item or
 * hero reveal, and refreshes through OnCompleteBuyProcess. A NAK or socket error only clears the
 * lock and closes windows.
 */
using UnityEngine;
using ReaL;

public class BoobooShopView : MonoBehaviour {
	
	/// <summary>
	/// Boobooアイテムショップの情報を持つグリッド管理変数
	/// </summary>
	public UIGrid Grid_BoobooShopList;
	
	/// <summary>
	/// Boobooアイテムショップのプレファブ
	/// パフォーマンス軽減のため,インスタンシエイトして表示を行う
	/// </summary>
	public GameObject Obj_BoobooShopItemList;
	
	/// <summary>
	/// Boobooアイテムショップの活性時間の表示を行うわけ係Label変数
	/// </summary>
	public UILabel Label_ActiveTime;
	
	/// <summary>
	/// Booobアイテムショップの購入回数を表示するLabe9変数
	/// </summary>
	public UILabel Label_BuyCount;
	
	/// <summary>
	/// Boobooアイテムショップの購入承認ウィンドウ
	/// </summary>
	public BoobooShopBuyPanelView _BoobooShopBuyPanelView;
	
	//////////////////////////////////////////////////////////////////////////////////////////////////
	
	/// <summary>
	/// Boobooアイテムショップのアイテム項目カウント管理用
	/// 最大20個存在
	/// </summary>
	private int ItemCount = 0;
	
	/// <summary>
	/// 現在選択されたショップのインデックス
	/// </summary>
	public int CurrentSelectedShopIndex = 0;
	#region #### Notice
	/// <summary>
	/// 通知用ウィンドウに使用される変数
	/// </summary>
	public GameObject Obj_NoticeWindow;
	public UILabel Label_NoticeTitle;
	public UILabel Label_NoticeMsg;
	/// <summary>
	/// Button groups that OnNoticeWindow switches with its OnlyNo flag. Either one may be
	/// unassigned; it is then skipped.
	/// </summary>
	public GameObject Obj_Notice_YesOrNo;
	public GameObject Obj_Notice_OnlyNo;
	#endregion
	
	#region #### Item Effect
	/// <summary>
	/// 구매 완료시 이팩트 효과에 사용되는 변수들
	/// </summary>
	public GameObject Obj_GetGiftBox;
	public GameObject Obj_GetItem;
	/// <summary>
	/// OnBoobooShopEffectItem uses indices 0 and 1 of both arrays, so each needs at least two
	/// entries.
	/// </summary>
	public TweenColor[] TweenColor_GetGiftBox1;
	public TweenColor[] TweenColor_GetGiftBox2;
	public TweenPosition TweenPos_Button;
	public TweenScale Tween_ItemScale;
	public Animation EffectEffectAni;
	public UISprite Spr_ItemImage;
	public UILabel Label_ItemName;
	#endregion
	
	#region #### HeroEffect
	/// <summary>
	/// Hero reveal views chosen by OnBoobooShopEffectHero: the normal one for MaxClass up to 3, the
	/// special one above that. CloseGetHeroWindow closes both.
	/// </summary>
	public GetActionResultView GetNormalItem_1;
	public GetActionResultView GetSpecialItem_1;
	#endregion
	
	/// <summary>
	/// Rebuilds the active-time text every frame from the table template. %1 is replaced with
	/// GlobalData's remaining time, cast to int seconds, so the label follows that value with no
	/// timer of its own.
	/// </summary>
	void LateUpdate()
	{
		// 활성시간 갱신
		string str = TableManager.GetETCString(350002070, eRegionCode.NONE);
		str = str.Replace("%1", TownMaster.Instance.SecondToViewTime((int)GlobalData.Instance.BoobooRemainTime));
		Label_ActiveTime.text = str;
	}
	
		/// <summary>
	/// Boobooアイテムショップの初期情報を設定
	/// </summary>
	public void SettingBoobooShopInitInfo()
	{
		// 활성시간 갱신
		string str = TableManager.GetETCString(350002070, eRegionCode.NONE); // "Booboo 교환상인 활성시간 : %1"
		str = str.Replace("%1", TownMaster.Instance.SecondToViewTime((int)GlobalData.Instance.BoobooRemainTime));
		Label_ActiveTime.text = str;
		
		// 구매 횟수 갱신
		string strBuyCount = TableManager.GetETCString(350002071, eRegionCode.NONE); // "구매횟수 : %1/%2"
		// %1 is the purchases made so far and %2 the limit from the global table. For example, 2
		// bought with a limit of 5 fills the template with 2 and 5.
		strBuyCount = strBuyCount.Replace("%1", UserDataManager.Instance.MyCommunityInfo.m_byBuyEventShopCount.ToString());
		strBuyCount = strBuyCount.Replace("%2", TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_NPCSHOP_BUYCOUNT).GlobalTypeValue.ToString());
		Label_BuyCount.text = strBuyCount;
		
		// Rebuilds the whole grid as well, so every call to this method discards and recreates the
		// rows.
		CheckBoobooShopBuyCount();
	}
	
	/// <summary>
	/// 구매가능한 부비 교환상인 항목 정보를 설정
	/// </summary>
	public void SettingBoobooShopItemListBuyAvailable()
	{
		
		// Runs before any rows are created. The loop adds one row per entry of
		// MyNpcShopList.elementVector, so an empty list adds no rows.
		TownMaster.Instance.DeleteGridList(Grid_BoobooShopList);
		
		for(int i=0; i < UserDataManager.Instance.MyNpcShopList.elementVector.Count; i++)
		{
			GameObject newObj = Instantiate(Obj_BoobooShopItemList) as GameObject;
			BoobooShopBtnView _BoobooShopBtnView = newObj.GetComponent<BoobooShopBtnView>();
			// This true argument is the only difference from
			// SettingBoobooShopItemListBuyNotAllowed, which passes false.
			_BoobooShopBtnView.SettingShopItemInfo(UserDataManager.Instance.MyNpcShopList.elementVector[i], true);
			// The first UIButtonMessage in the row sends its own GameObject to
			// OpenBuyAcceptWindow. That method walks two parents up to find BoobooShopBtnView, so
			// the button must sit exactly two levels below the row root.
			UIButtonMessage tempUIButtonMessage = newObj.GetComponentInChildren<UIButtonMessage>();
			tempUIButtonMessage.target = gameObject;
			tempUIButtonMessage.functionName = "OpenBuyAcceptWindow";
			// The info button goes to OpenBoobooItemInfo, which uses the same two-parent lookup.
			_BoobooShopBtnView.BtnMessage_BoobooItemInfo.target = gameObject;
			_BoobooShopBtnView.BtnMessage_BoobooItemInfo.functionName = "OpenBoobooItemInfo";
			
			// Setting transform.parent keeps the world transform, which changes the local values.
			// Resetting local position and scale lets the grid place each row at the prefab's own
			// size.
			newObj.transform.parent = Grid_BoobooShopList.transform;
			newObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			newObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// 새로 생성한 오브젝트의 패널을 제거
			if( newObj.GetComponent<UIPanel>() != null )
			{
				Destroy(newObj.GetComponent<UIPanel>());
			}
		}
		
		// Set once after all rows are added, so the grid lays out its children on its next update.
		Grid_BoobooShopList.repositionNow = true;
	}
	
	/// <summary>
	/// 아이템 이팩트 화면을 닫는다
	/// </summary>
	public void EndCloseBtnEffect()
	{
		if(Debug.isDebugBuild)
		{
		}
		
		// Makes the back key call CloseItemEffect and clears the lock set in BuyBoobooItemAccept.
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseItemEffect");
		
		// 백버튼 다시 사용
		GlobalData.Instance.BackButtonLock = false;
	}
	
	/// <summary>
	/// Hero counterpart of EndCloseBtnEffect: the back key is mapped to CloseGetHeroWindow and the
	/// lock is cleared.
	/// </summary>
	public void EndEffectAction()
	{
		if(Debug.isDebugBuild)
		{
		}
		
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseGetHeroWindow");
		
		// 백버튼 다시 사용
		GlobalData.Instance.BackButtonLock = false;
	}
	
	/// <summary>
	/// 강종 시키는 함수
	/// </summary>
	public void CloseGetHeroWindow()
	{
		// Closes both reveal views whichever one was opened. Unassigned views are skipped.
		if( GetNormalItem_1 != null )
		{
			GetNormalItem_1.Close();
		}
		
		if( GetSpecialItem_1 != null )
		{
			GetSpecialItem_1.Close();
		}
	}
	
	/// <summary>
	/// 구매불가능한 부비 교환상인 항목 정보를 설정
	/// </summary>
	public void SettingBoobooShopItemListBuyNotAllowed()
	{
		TownMaster.Instance.DeleteGridList(Grid_BoobooShopList);
		
		for(int i=0; i < UserDataManager.Instance.MyNpcShopList.elementVector.Count; i++)
		{
			GameObject newObj = Instantiate(Obj_BoobooShopItemList) as GameObject;
			BoobooShopBtnView _BoobooShopBtnView = newObj.GetComponent<BoobooShopBtnView>();
			// Passes false here; the wiring is otherwise the same, so clicks still reach
			// OpenBuyAcceptWindow.
			_BoobooShopBtnView.SettingShopItemInfo(UserDataManager.Instance.MyNpcShopList.elementVector[i], false);
			UIButtonMessage tempUIButtonMessage = newObj.GetComponentInChildren<UIButtonMessage>();
			tempUIButtonMessage.target = gameObject;
			tempUIButtonMessage.functionName = "OpenBuyAcceptWindow";
			_BoobooShopBtnView.BtnMessage_BoobooItemInfo.target = gameObject;
			_BoobooShopBtnView.BtnMessage_BoobooItemInfo.functionName = "OpenBoobooItemInfo";
			
			newObj.transform.parent = Grid_BoobooShopList.transform;
			newObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			newObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// 새로 생성한 오브젝트의 패널을 제거
			if( newObj.GetComponent<UIPanel>() != null )
			{
				Destroy(newObj.GetComponent<UIPanel>());
			}
		}
		
		Grid_BoobooShopList.repositionNow = true;
	}
	
	/// <summary>
	/// 구매 항목 구매 불가능 항목 실행
	/// </summary>
	public void OpenItemBuyNotAllowedNotice()
	{
		// Shows only a table warning and changes no selection, grid or lock state.
		TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002068, eRegionCode.NONE));
	}
	
	/// <summary>
	/// 구매승인창 업
	/// </summary>
	public void OpenBuyAcceptWindow(GameObject Obj)
	{
		
		// Obj is the clicked button; its grandparent holds BoobooShopBtnView. The index is stored
		// before the checks, so it changes even when the window stays closed.
		int ShopIndex = Obj.transform.parent.parent.GetComponent<BoobooShopBtnView>().BoobooShopIndex;
		CurrentSelectedShopIndex = ShopIndex;
		
		// 보유자원 체크
		if(!CheckAvailableMyResource(ShopIndex))
		{
			TownMaster.Instance.OnWarnningMessage(TableManager.GetETCString(350002069, eRegionCode.NONE));
			return;
		}
		
		// 보유공간 체크
		if(!CheckRemainWareHouse(ShopIndex))
		{
			return;
		}
		
		// The panel is filled before it is activated. The back message makes the back key call
		// CloseBuyAcceptWindow.
		_BoobooShopBuyPanelView.SettingBoobooShopBuyPanelInfo(ShopIndex);
		_BoobooShopBuyPanelView.gameObject.SetActive(true);
		
		BackButtonManager.Instance.AddBackMessage(gameObject, "CloseBuyAcceptWindow");
	}
	
		/// <summary>
	/// 구매승인창 닫기
	/// </summary>
	public void CloseBuyAcceptWindow()
	{
		// Only hides the panel; CurrentSelectedShopIndex is kept.
		_BoobooShopBuyPanelView.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 구매 승인
	/// </summary>
	public void BuyBoobooItemAccept()
	{
		// Buys the index chosen in OpenBuyAcceptWindow. The lock is cleared by the NAK and error
		// handlers and by the reply branches that show only a notice. Otherwise EndCloseBtnEffect,
		// EndEffectAction or CloseItemEffect clears it.
		ReqBoobooShopItemBuy(CurrentSelectedShopIndex);
		GlobalData.Instance.BackButtonLock = true;
	}
	
	/// <summary>
	/// After a successful purchase this closes the confirm and notice windows and re-runs the init.
	/// The labels then show the new count, and once the count reaches the limit the grid is rebuilt
	/// in not-buyable mode.
	/// </summary>
	private void OnCompleteBuyProcess()
	{
		CloseBuyAcceptWindow();
		OffNoticeWindow();
		SettingBoobooShopInitInfo();
	}
	
	/// <summary>
	/// 부비 교환상인 전체항목을 구매가능 여부에 따른 설정 (구매제한횟수 고려)
	/// </summary>
	private void CheckBoobooShopBuyCount()
	{
		// For example, count 5 with limit 5 gives not-buyable rows, and count 4 gives buyable
		// rows.
		if(UserDataManager.Instance.MyCommunityInfo.m_byBuyEventShopCount >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_NPCSHOP_BUYCOUNT).GlobalTypeValue)
		{
			SettingBoobooShopItemListBuyNotAllowed();
		}
		else
		{
			SettingBoobooShopItemListBuyAvailable();
		}
	}
	
	/// <summary>
	/// 선택한 구매항목을 위한 자원이 충분한지를 체크함
	/// </summary>
	private bool CheckAvailableMyResource(int shopIndex)
	{
		// With no shop entry found, nothing is checked and true is returned.
		WD_Struct.NpcShop MyNpcShop = TableManager.GetNPCShopInfo(shopIndex);
		bool isAvailable = true;
		
		if(MyNpcShop != null)
		{
			// Gold 체크
			if(MyNpcShop.BuyGold != -1)
			{
				if(UserDataManager.Instance.GetGold() < MyNpcShop.BuyGold)
				{
					isAvailable = false;
				}
			}
			
			// ManaStone 체크
			if(MyNpcShop.BuyManaStone != -1)
			{
				if(UserDataManager.Instance.GetManaStone() < MyNpcShop.BuyManaStone)
				{
					isAvailable = false;
				}
			}
			
			// MPS체크
			if(MyNpcShop.BuySoul != -1)
			{
				if(UserDataManager.Instance.GetSoul() < MyNpcShop.BuySoul)
				{
					isAvailable = false;
				}
			}
		}
		
		return isAvailable;
	}
	
	/// <summary>
	/// Compares the reward with the player's free room by category and opens a notice on failure.
	/// For gold, soul and mana stone the notice passes OnlyNo false; for the other failing
	/// categories it passes true.
	/// </summary>
	private bool CheckRemainWareHouse(int shopIndex)
	{
		WD_Struct.NpcShop MyNpcShop = TableManager.GetNPCShopInfo(shopIndex);
		if(MyNpcShop != null)
		{
			if(TableManager.GetItemBase(MyNpcShop.ItemIndex) != null)
			{
				if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_GOLD.ToString())
				{
					// 골드
					if(UserDataManager.Instance.GetRemainGold() < MyNpcShop.ExchangeGold)
					{
						OnNoticeWindow(TableManager.GetETCString(350001311, eRegionCode.NONE), TableManager.GetETCString(350001312, eRegionCode.NONE), false);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_SOUL.ToString())
				{
					// 소울
					if(UserDataManager.Instance.GetRemainSoul() < MyNpcShop.ExchangeSoul)
					{
						OnNoticeWindow(TableManager.GetETCString(350001283, eRegionCode.NONE), TableManager.GetETCString(350001284, eRegionCode.NONE), false);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_MANASTONE.ToString())
				{
					// 마나스톤
					if(UserDataManager.Instance.GetRemainManaStone() < MyNpcShop.ExchangeManaStone)
					{
						OnNoticeWindow(TableManager.GetETCString(350001313, eRegionCode.NONE), TableManager.GetETCString(350001314, eRegionCode.NONE), false);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_GEM.ToString() ||
					TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_GEM_SUMMON.ToString() ||
					TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION.ToString() ||
					TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION_SUMMON.ToString())
				{
					// 아이템
					if(UserDataManager.Instance.GetRemainItem() < 1)
					{
						OnNoticeWindow(TableManager.GetETCString(350001086, eRegionCode.NONE), TableManager.GetETCString(350001315, eRegionCode.NONE), true);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HERO.ToString() || TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HERO_SUMMON.ToString())
				{
					// 영웅
					if(UserDataManager.Instance.GetRemainHeroCount() < 1)
					{
						OnNoticeWindow(TableManager.GetETCString(350001085, eRegionCode.NONE), TableManager.GetETCString(350001223, eRegionCode.NONE), true);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_SHIELD.ToString())
				{
					// 실드
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_TICKET.ToString())
				{
					// Fails when current keys plus ItemCount go past the limit. For example, limit
					// 10, 8 held, ItemCount 3 gives 11 and fails; ItemCount 2 gives 10 and passes.
					// The two branches below follow the same rule.
					if(TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_STAGEKEY_COUNT).GlobalTypeValue < UserDataManager.Instance.GetStageKey()+MyNpcShop.ItemCount )
					{
						OnNoticeWindow(TableManager.GetETCString(350002485, eRegionCode.NONE), TableManager.GetETCString(350001315, eRegionCode.NONE), true);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_DEFENCE_TICKET.ToString())
				{
					if(TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_DEFENCESTAGE_TICKET_LIMIT).GlobalTypeValue < UserDataManager.Instance.GetDefenceStageKey()+MyNpcShop.ItemCount )
					{
						OnNoticeWindow(TableManager.GetETCString(350002485, eRegionCode.NONE), TableManager.GetETCString(350001315, eRegionCode.NONE), true);
						return false;
					}
					return true;
				}
				else if(TableManager.GetItemBase(MyNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_MINIGAME_COIN.ToString())
				{
					if(TableManager.GetMinigamePointForType(WD_Define.MINIGAME_POINT_TYPE.MPT_POINT_MAXGAUGE).Value < UserDataManager.Instance.GetMiniGamePoint()+MyNpcShop.ItemCount )
					{
						OnNoticeWindow(TableManager.GetETCString(350002485, eRegionCode.NONE), TableManager.GetETCString(350001315, eRegionCode.NONE), true);
						return false;
					}
					return true;
				}
			}
		}
		// Reached for a missing shop entry, a missing item base or an unmatched category. No
		// notice is shown, so OpenBuyAcceptWindow returns without any message.
		return false;
	}
	
	#region Notice
	/// <summary>
	/// Nothing is shown or set when Obj_NoticeWindow is unassigned. OnlyNo defaults to false, which
	/// shows the yes/no group.
	/// </summary>
	public void OnNoticeWindow(string Title, string Msg, bool OnlyNo=false)
	{
		// NoticeWindow가 NULL이 아니면 모든 항목에 대한 정보 입력이 필요함
		if(Obj_NoticeWindow != null)
		{
			Label_NoticeTitle.text = Title;
			Label_NoticeMsg.text = Msg;
			
			// True shows the single-button group and hides the yes/no group; false does the
			// reverse.
			if(OnlyNo)
			{
				if(Obj_Notice_YesOrNo != null)
				{
					Obj_Notice_YesOrNo.SetActive(false);
				}
				
				if(Obj_Notice_OnlyNo != null)
				{
					Obj_Notice_OnlyNo.SetActive(true);
				}
			}
			else
			{
				if(Obj_Notice_YesOrNo != null)
				{
					Obj_Notice_YesOrNo.SetActive(true);
				}
				
				if(Obj_Notice_OnlyNo != null)
				{
					Obj_Notice_OnlyNo.SetActive(false);
				}
			}
			
			Obj_NoticeWindow.SetActive(true);
			
			// Maps the back key to OffNoticeWindow.
			BackButtonManager.Instance.AddBackMessage(gameObject, "OffNoticeWindow");
		}
	}
	
	public void OffNoticeWindow()
	{
		// NoticeWindow가 NULL이 아니면 모든 항목에 대한 정보 입력이 필요함
		if(Obj_NoticeWindow != null)
		{
			Obj_NoticeWindow.SetActive(false);
		}
	}
	#endregion
	
	/// <summary>
	/// Every tween is reset before it plays forward, and the animation is rewound, so a repeat
	/// purchase restarts the whole effect. The gift box shows first; Obj_GetItem stays hidden until
	/// OnFinishBonusEffect.
	/// </summary>
	public void OnBoobooShopEffectItem(int itemIndex)
	{
		TownMaster.Instance.SetSpriteImage(ref Spr_ItemImage, TableManager.GetItemBase(itemIndex).SpriteName, TableManager.GetItemBase(itemIndex).AtlasName);
		Label_ItemName.text = TableManager.GetItemName(itemIndex);
		
		Obj_GetGiftBox.SetActive(true);
		Obj_GetItem.SetActive(false);
		Tween_ItemScale.Reset();
		Tween_ItemScale.Play(true);
		TweenColor_GetGiftBox1[0].Reset();
		TweenColor_GetGiftBox1[1].Reset();
		TweenColor_GetGiftBox2[0].Reset();
		TweenColor_GetGiftBox2[1].Reset();
		TweenColor_GetGiftBox1[0].Play(true);
		TweenColor_GetGiftBox1[1].Play(true);
		TweenColor_GetGiftBox2[0].Play(true);
		TweenColor_GetGiftBox2[1].Play(true);
		TweenPos_Button.Reset();
		TweenPos_Button.Play(true);
		EffectEffectAni.Rewind();
		EffectEffectAni.Play();
	}
	
	/// <summary>
	/// Reveals the item object hidden at the start of OnBoobooShopEffectItem.
	/// </summary>
	public void OnFinishBonusEffect()
	{
		Obj_GetItem.SetActive(true);
	}
	
	/// <summary>
	/// Hides the gift-box effect and clears the purchase lock.
	/// </summary>
	public void CloseItemEffect()
	{
		Obj_GetGiftBox.SetActive(false);
		
		// 백버튼 다시 사용
		GlobalData.Instance.BackButtonLock = false;
	}
	
	/// <summary>
	/// The shop entry's MaxClass picks the reveal: MaxClass 4 uses the special view and 3 uses the
	/// normal one.
	/// </summary>
	public void OnBoobooShopEffectHero(WD_Struct.HeroInfo _HeroInfo, int shopIndex)
	{
		// 클래스가 3이 넘어가는 등급은 연출이 따로 동작되도록 할것
		if(TableManager.GetNPCShopInfo(shopIndex).MaxClass > 3)
		{
			GetSpecialItem_1.SettingHeroData(_HeroInfo, false);
			GetSpecialItem_1.Open();
			GetSpecialItem_1.PlayCustomEffect();

            // The share button appears only when the hero's base Class is above 4 and all three
            // SDK-manager conditions hold.
            if (TableManager.GetHeroBase(_HeroInfo.m_nUnitIndex).Class > 4 &&
                NFreeSDKManager.Instance.IsEnableNFreeSession() &&
                NFreeSDKManager.Instance.IsConnectFaceBook() &&
                NFreeSDKManager.Instance.Conf.facebookpost_yn)
            {
                GetSpecialItem_1.FacebookButtonOpen();
            }
		}
		else
		{
			GetNormalItem_1.SettingHeroData(_HeroInfo, false);
			GetNormalItem_1.Open();
			GetNormalItem_1.PlayCustomEffect();
		}
	}
	
	public void OpenBoobooItemInfo(GameObject item)
	{
		
		if(Debug.isDebugBuild)
		{
		}
		
		// Same two-parent walk as OpenBuyAcceptWindow.
		BoobooShopBtnView itemInfo = item.transform.parent.transform.parent.GetComponent<BoobooShopBtnView>();
		
		// The name and description come from BoobooGetItemIndex, but the category tests below use
		// mNpcShop.ItemIndex.
		string name = TableManager.GetItemNameByNameIndex(TableManager.GetItemBase(itemInfo.BoobooGetItemIndex).ItemName_Index);
		string desc = TableManager.GetItemDesc(itemInfo.BoobooGetItemIndex);
		
		// Only the mana stone, soul and gold categories get %1 replaced, with the formatted
		// exchange amount, for example ExchangeGold 5000. Other categories show the template text
		// unchanged.
		if(TableManager.GetItemBase(itemInfo.mNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_MANASTONE.ToString())
		{
			name = name.Replace("%1",TownMaster.Instance.NumberFormatConverter(itemInfo.mNpcShop.ExchangeManaStone));
			desc = desc.Replace("%1",TownMaster.Instance.NumberFormatConverter(itemInfo.mNpcShop.ExchangeManaStone));
		}
		else if(TableManager.GetItemBase(itemInfo.mNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_SOUL.ToString())
		{
			name = name.Replace("%1",TownMaster.Instance.NumberFormatConverter(itemInfo.mNpcShop.ExchangeSoul));
			desc = desc.Replace("%1",TownMaster.Instance.NumberFormatConverter(itemInfo.mNpcShop.ExchangeSoul));
		}
		else if(TableManager.GetItemBase(itemInfo.mNpcShop.ItemIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_GOLD.ToString())
		{
			name = name.Replace("%1",TownMaster.Instance.NumberFormatConverter(itemInfo.mNpcShop.ExchangeGold));
			desc = desc.Replace("%1",TownMaster.Instance.NumberFormatConverter(itemInfo.mNpcShop.ExchangeGold));
		}
		
		TownMaster.Instance._MenuHelpView.OnMenuHelp(name, desc);
	}
	
	#region ProtocolRequest
	/// <summary>
	/// 부비 교환 상점에서 아이템 구매를 서버에 요청
	/// </summary>
	/// <param name="shopIndex">
	/// A <see cref="System.Int32"/>
	/// </param>
	public void ReqBoobooShopItemBuy(int shopIndex)
	{
		// AsyncProcess receives three delegates: one builds and sends the request, one handles
		// replies and one handles socket errors.
		AsyncSocketBase.Send_Process _SendProcess = null;
		AsyncSocketBase.Recv_Process _RecvProcess = null;
		AsyncSocketBase.Error_Process _ErrorProcess = null;
		
		_SendProcess = delegate( AsyncSocketBase.Recv_Process recv_proc) 
		{
			if(Debug.isDebugBuild)
			{
			}
			WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ pt = WD_ProtocolShop.CGS_NPC_BUY_ITEM_REQ.CreateInstance();
			// The shop index is narrowed to short for the packet field.
			pt.m_nShopIndex = (short)shopIndex;
			// recv_proc is passed on with the packet, so the reply is delivered to _RecvProcess.
			AsyncSocket.Instance.Send(pt, recv_proc);
		};
		
		_RecvProcess = delegate(System.Object protocol) 
		{
			ReaL.Protocol msg = (ReaL.Protocol)protocol;
			// Replies are matched by repository_id; the ACK and NAK names are each tested.
			if(msg.repository_id() == "WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK")
			{
				
				WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK ack = protocol as WD_ProtocolShop.GSC_NPC_BUY_ITEM_ACK;
				if(Debug.isDebugBuild)
				{
				}
				
				// 부비 교환 상점 구매횟수를 증가
				UserDataManager.Instance.IncreaseBoobooShopBuyCount();
				
				// 로그남기기
				WD_Struct.UserDataInfo _tmpUserInfo = UserDataManager.Instance.GetUserData();
				
				// 자원 송신/수신
				UserDataManager.Instance.SetMyCapital(ack.m_kUserPoint);
				UserDataManager.Instance.SetStageKey(ack.m_nTotStageKey);
				UserDataManager.Instance.UpdateDefenceStageKey(ack.m_nTotDefenceStageKey);
				UserDataManager.Instance.SetMiniGamePoint(ack.m_nTotMiniGamePoint);
				
				string _AssetVariancesubType = "ShopIndex["+shopIndex.ToString()+"]";
				PjwdLogUtility.AssetVariance(_tmpUserInfo, NFreeLogAsset.AssetVarianceType.Item_BuyBoobooItem, _AssetVariancesubType);
				PjwdLogUtility.Buy_BoobooShopItem(shopIndex, ack.m_nBuffRemainSec, ack.m_nAddHeroIndex,  ack.m_kAddItemInfo.m_nIndex, ack.m_kAddItemInfo.m_nCount);
				
				TownMaster.Instance.ReflashUserDataView();
				
				// A positive buff time sets the shield, rechecks the active shield and resets the
				// attack shield count.
				if(ack.m_nBuffRemainSec > 0)
				{
					// Buff 아이템일 경우
					UserDataManager.Instance.SetMyShild(ack.m_nBuffIndex, ack.m_nBuffRemainSec);
					TownMaster.Instance.CheckNowActiveShield();
					UserDataManager.Instance.InitAttackShieldCount();
				}
				
				// A hero reward takes precedence. An item needs both index and count above 0;
				// otherwise only a notice is shown and the lock is cleared.
				if(ack.m_nAddHeroIndex > 0)
				{
					// 영웅일 경우
					if(Debug.isDebugBuild)
					{
					}
					WD_Struct.HeroInfo _HeroInfo = new WD_Struct.HeroInfo();
					_HeroInfo.m_nUnitIndex = ack.m_nAddHeroIndex;
					OnBoobooShopEffectHero(_HeroInfo, shopIndex);
					UserDataManager.Instance.AddHeroList(ack.m_llAddHeroIdentity, ack.m_nAddHeroIndex, 1, 0);
				}
				else if(ack.m_kAddItemInfo.m_nIndex > 0 && ack.m_kAddItemInfo.m_nCount > 0)
				{
					
					// 아이템일 경우
					if(Debug.isDebugBuild)
					{
					}
					
					// 조각 아이템일 경우에는 New-N을 화면에 Show 하지 말아라
					if(TableManager.GetItemBase(ack.m_kAddItemInfo.m_nIndex) != null)
					{
						// Hero-evolution items show only a notice and clear the lock at once;
						// other items play the reveal. With no item base, no reveal plays and the
						// lock is not cleared here.
						if(TableManager.GetItemBase(ack.m_kAddItemInfo.m_nIndex).ItemCategory == WD_Define.ITEM_CATEGORY.IC_HEROEVOLUTION.ToString())
						{
							TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228, eRegionCode.NONE));
							GlobalData.Instance.BackButtonLock = false;
						}
						else
						{
							OnBoobooShopEffectItem(ack.m_kAddItemInfo.m_nIndex);
						}
					}
					// The item is stored whichever reveal branch ran.
					UserDataManager.Instance.AddMyStoreHouseItemList(ack.m_kAddItemInfo.m_nIndex, (int)ack.m_kAddItemInfo.m_nCount);
				}
				else
				{
					TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001228, eRegionCode.NONE));
					GlobalData.Instance.BackButtonLock = false;
				}
				
				// Runs for every ACK branch.
				OnCompleteBuyProcess();
				
			}
			
			// A NAK shows a warning by error code, closes both windows and clears the lock; the
			// grid is not rebuilt.
			if(msg.repository_id() == "WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK")
			{
				WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK nak = protocol as WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK;
				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolShop");
				}
				CloseBuyAcceptWindow();
				OffNoticeWindow();
				GlobalData.Instance.BackButtonLock = false;
			}
		};
		
		// A socket error only clears the lock; any open window stays open.
		_ErrorProcess = delegate(System.Exception error) {
			GlobalData.Instance.BackButtonLock = false;
		};
		
		AsyncSocket.Instance.AsyncProcess(_SendProcess, _RecvProcess, _ErrorProcess);
	}
	
	#endregion
}
