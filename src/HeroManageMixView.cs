/*
 * Lets the player combine a max-level base hero with a second max-level hero of the same class for
 * a mana-stone price. The base hero comes from _HeroManageSelectView.BaseHeroInfo, which every
 * check here reads. OpenFoodHeroList builds a grid of eligible heroes, and a click on an item
 * reaches SettingSelectHero through SelectHero to preview it and enable the mix button. DoMix
 * checks the base hero's roles and level, then ReqHeroMix sends a compose request. On an ACK the
 * reply swaps both heroes for the returned one and plays an effect whose coroutine later closes
 * the select view and reopens the hero list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using ReaL;
using ReaL.Client;
using ReaL.Client.Protocols;
using NFrea;
using RealSync.Common;

public class HeroManageMixView : MonoBehaviour {
	public HeroManageSelectView _HeroManageSelectView;
	/// <summary>
	/// The chosen food hero item; null means nothing is chosen and DoMix returns at once. Open and
	/// a successful compose both clear it.
	/// </summary>
	private HallOfHeroListItemView SelectHeroItemView = null;
	
	public UIImageButton Btn_Mix;
	public UILabel Label_Price;

	public WD_Struct.HeroInfo BaseHeroInfo;
	
	public UISprite Spr_NowHeroImg;
	public UILabel Label_NowHeroName;
	public UILabel Label_NowHeroSubName;
	public UILabel Label_NowHeroLevel;
	public UILabel Label_NowHeroClass;
	public UILabel Label_NowHeroHaveCount;
	
	public UISprite Spr_HeroImg;
	public UILabel Label_HeroName;
	public UILabel Label_HeroSubName;
	public UILabel Label_HeroLevel;
	public UILabel Label_HeroClass;
	public List<HallOfHeroListItemView> List_HallOfHeroView = new List<HallOfHeroListItemView>();
	
	public GameObject Obj_NoSelectHero;
	public GameObject Obj_SelectHero;
	public GameObject Obj_FoodHeroList;
	public UIGrid Grid_FoodHeroList;
	public GameObject FoodHeroListItemPrefab;

	public UILabel Label_NowHeroCount;
	public UILabel Label_MaxHeroCount;
	
	public GameObject Obj_HelpWindow;
	public UILabel Label_HelpTitle;
	public UILabel Label_HelpDesc;
	public UILabel Label_HelpEtcDesc;
	
	public GameObject Obj_EffectParent;
	public GameObject Obj_EffectPrefab;
	/// <summary>
	/// Seconds the mix effect runs before StartEffect tears it down; it is also copied into the
	/// ready view's DelayTime so both wait the same time.
	/// </summary>
	public float DelayEffectTime = 8;
	public HeroPositionWindowView _HeroPositionWindowView;
	public GameObject Obj_NoFoodHero;
	
	public AudioClip AudioClip_MixEffect;
	
	// Use this for initialization
	void Start () {
		// Start hides the food list and the help window; CloseFoodHeroList also calls OnHeroObj on
		// the select view.
		CloseFoodHeroList();
		CloseHelp();
	}
	
	void LateUpdate () {
		
	}
	
	/// <summary>
	/// Clears the previous selection before showing, so a food hero chosen in an earlier opening
	/// cannot be mixed. The view is shown by moving it to the GUI layer rather than activating it,
	/// and Close moves it to the Hide layer.
	/// </summary>
	public void Open(WD_Struct.HeroInfo HeroInfo)
	{
		// 초기화
		SelectHeroItemView = null;
		Obj_SelectHero.gameObject.SetActive(false);
		Obj_NoSelectHero.gameObject.SetActive(true);
		
		// 리스트 출력
		SettingView(HeroInfo);
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("GUI"));
	}
	
	public void Close()
	{
		NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Hide"));
	}
	
	/// <summary>
	/// Fills the base hero panel and shows the mix price for the base hero's class, gold when the
	/// player's mana stones cover it and red when not. The mix button is always disabled here
	/// because no food hero is chosen yet.
	/// </summary>
	public void SettingView(WD_Struct.HeroInfo HeroInfo)
	{
		UpdateHeroManageWindow(HeroInfo);
		
		// Enum.Parse throws if the table's TypeClass text is not a HERO_TYPE name.
		WD_Define.HERO_TYPE EnumType = (WD_Define.HERO_TYPE)System.Enum.Parse(typeof(WD_Define.HERO_TYPE), TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).TypeClass);
		int Hp = TableManager.GetHeroHPByLevel(EnumType, HeroInfo.m_nUnitIndex, HeroInfo.m_byLevel, HeroInfo.m_byGrade);
		
		int Cash = TableManager.GetHeroMixPrice(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class);
		Label_Price.text = TownMaster.Instance.NumberFormatConverter(Cash);
		
		if(UserDataManager.Instance.GetManaStone(false) >= Cash)
			Label_Price.color = new Color32(246, 191, 40, 255);
		else
			Label_Price.color = Color.red;
		
		// Both the button's isEnabled and the component's enabled flag are turned off; this class
		// always sets the pair together.
		Btn_Mix.isEnabled = false;
		Btn_Mix.enabled = false;
	}

	/// <summary>
	/// Rebuilds the candidate grid from scratch: old items are destroyed and the list cleared
	/// first, so repeated opens do not duplicate entries. A hero is listed only if its DB key
	/// differs from the base hero's, it has a table row, its level is at least its MaxLevel, its
	/// Class equals the base hero's, and it is not a team member, total leader, altar hero or
	/// keeper hero. Example: base class 3; a class 3 hero at level 30 with MaxLevel 30 outside any
	/// team is listed, but at level 29 or class 4 it is skipped.
	/// </summary>
	public void SettingFoodHeroList()
	{
		// Hero list 삭제
		TownMaster.Instance.DeleteGridList(Grid_FoodHeroList);
		List_HallOfHeroView.Clear();
		
		// Hero list 추가
		int TotalCount = 0;
		if(UserDataManager.Instance.MyHeroList != null)
		{
			for(int nCount = 0; nCount < UserDataManager.Instance.MyHeroList.elementVector.Count; ++nCount)
			{
				if(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitDBKey != _HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey)
				{
					if (TableManager.GetHeroBase(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitIndex) == null)
						continue;
					int MaxLevel = TableManager.GetHeroBase(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitIndex).MaxLevel;
					if(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_byLevel >= MaxLevel)
					{
						if(TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).Class == TableManager.GetHeroBase(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitIndex).Class)
						{
							if(!UserDataManager.Instance.IsTeamMember(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitDBKey))
							{
								if(!UserDataManager.Instance.IsTotalLeaderCheck(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitDBKey))
								{
									if(!UserDataManager.Instance.IsAltarHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitDBKey))
									{
										if(!UserDataManager.Instance.IsKeeperHeroCheck(UserDataManager.Instance.MyHeroList.elementVector[nCount].m_nUnitDBKey))
										{
											MakeHeroItem(UserDataManager.Instance.MyHeroList.elementVector[nCount]);
											TotalCount++;
										}
									}
								}
							}
						}
					}
				}
			}
			
			// TotalCount counts only listed candidates; zero shows the no-food-hero notice object
			// if one is assigned.
			if(TotalCount < 1)
			{
				if(Obj_NoFoodHero != null)
					Obj_NoFoodHero.SetActive(true);
			}
			else
			{
				if(Obj_NoFoodHero != null)
					Obj_NoFoodHero.SetActive(false);
			}
			
			if(Label_NowHeroCount != null && Label_MaxHeroCount != null)
			{
				Label_NowHeroCount.text = TotalCount.ToString();
				// The max label shows a global table value, not a count of the player's heroes.
				Label_MaxHeroCount.text = TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue.ToString();
			}
		}
		else
		{
			// With no hero list the grid is left empty and the count labels are not updated; the
			// error is logged only in debug builds.
			if(Debug.isDebugBuild)
				Debug.LogError ("null ref to UserDataManager.Instance.MyHeroList");
		}
		
		// Repositions once after all items are added so the grid lays out the new children.
		Grid_FoodHeroList.repositionNow = true;
		Grid_FoodHeroList.Reposition();
	}
	
	// Hero DBKey가 같지 않고, 리더, 파견원, 제단 제물 선택이 되지 않은 용병만 리스트에 표시해야 함
	private void MakeHeroItem(WD_Struct.HeroInfo _Hero)
	{
		// Returns without creating an item when the hero has no base table row, so the caller's
		// count and the list stay in step only because SettingFoodHeroList skips those heroes
		// first.
		if(TableManager.GetHeroBase(_Hero.m_nUnitIndex) == null)
			return;
		
		GameObject HeroItem;
		HallOfHeroListItemView HeroView;
		HeroItem = (GameObject) Instantiate(FoodHeroListItemPrefab, new Vector3(0, 0, 0), Quaternion.identity);
		HeroView = HeroItem.GetComponent<HallOfHeroListItemView>();
		
		// 용병 정보 입력
		HeroView.HeroInfo = _Hero;
		
		if(TableManager.GetHeroResource(_Hero.m_nUnitIndex) != null)
			TownMaster.Instance.SetSpriteImage(ref HeroView.Spr_HeroImg, TableManager.GetHeroResource(_Hero.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_Hero.m_nUnitIndex).AtlasName);
		
		// Hero Type image Change
		TownMaster.Instance.SetHeroTypeImg(ref HeroView.Spr_TypeImg, _Hero);

		// 리더와 파견 대장은 표시되지 않도록...
		HeroView.SetNotCommander();

		HeroView.Label_Name.text = TableManager.GetHeroName(_Hero.m_nUnitIndex);
		HeroView.Label_TypeName.text = TableManager.GetHeroTypeName(_Hero.m_nUnitIndex);
		HeroView.Label_LV.text = _Hero.m_byLevel.ToString();
		// Transcendence shows as "+N" only above zero, e.g. 2 gives "+2" and 0 gives an empty
		// label.
		if(_Hero.m_byTranscendenceLevel > 0)
			HeroView.Label_Grade.text = "+" + _Hero.m_byTranscendenceLevel.ToString();
		else
			HeroView.Label_Grade.text = string.Empty;

		HeroView.Label_Class.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_Hero.m_nUnitIndex).Class, TableManager.GetHeroBase(_Hero.m_nUnitIndex).MaxClass);
		
		// Functions
		HeroView.Msg_SelectHero.target = gameObject;
		HeroView.OffSelect();

		// Reset Scale & Position
		HeroItem.transform.parent = Grid_FoodHeroList.transform;
		HeroItem.transform.localPosition = new Vector3(0, 0, 0);
		HeroItem.transform.localScale = new Vector3(1, 1, 1);

		// Any UIPanel on the instance is destroyed so the item does not keep a panel of its own
		// under the grid.
		if(HeroItem.GetComponent<UIPanel>() != null)
			Destroy(HeroItem.GetComponent<UIPanel>());

		List_HallOfHeroView.Add(HeroView);
	}
	
	/// <summary>
	/// The list is rebuilt on every open so it reflects current team, altar and keeper state; the
	/// select view's hero objects are hidden while the list shows and restored by
	/// CloseFoodHeroList. Nothing happens if Obj_FoodHeroList is unassigned.
	/// </summary>
	public void OpenFoodHeroList()
	{
		// Hero list 초기화
		if(Obj_FoodHeroList != null)
		{
			SettingFoodHeroList();
			
			if(_HeroManageSelectView != null)
				_HeroManageSelectView.OffHeroObj();
			
			Obj_FoodHeroList.SetActive(true);
		}
	}
	
	public void CloseFoodHeroList()
	{
		if(Obj_FoodHeroList != null)
		{
			if(_HeroManageSelectView != null)
				_HeroManageSelectView.OnHeroObj();
			
			Obj_FoodHeroList.SetActive(false);
		}
	}
	
	/// <summary>
	/// Checks run in order and the first match wins: team member, altar hero or keeper hero opens
	/// the position window in etc mode, the leader opens it in leader mode, a base hero below
	/// MaxLevel shows a notice, and only a free max-level base hero is sent to ReqHeroMix. Example:
	/// a free base hero at level 29 of 30 gets the notice and no request. The food hero's roles are
	/// not rechecked here; the list filter already excluded them.
	/// </summary>
	public void DoMix()	
	{
		if(SelectHeroItemView == null)
			return;
		
		if(Debug.isDebugBuild)
		{
			Debug.LogWarning("BaseUnit hero = " + _HeroManageSelectView.BaseHeroInfo.m_nUnitIndex);
			Debug.LogWarning("Food hero = " + SelectHeroItemView.HeroInfo.m_nUnitIndex);
			Debug.LogWarning("BaseUnit hero m_byLevel = " + _HeroManageSelectView.BaseHeroInfo.m_byLevel + ", Hero MaxLevel = " + TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).MaxLevel);
		}
		
		if(UserDataManager.Instance.IsTeamMember(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey))
		{
			if(_HeroPositionWindowView != null)
			{
				_HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
				_HeroPositionWindowView.SetEtcType();
				_HeroPositionWindowView.OpenUI();
			}
		}
		else if(UserDataManager.Instance.IsAltarHeroCheck(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey))
		{
			if(_HeroPositionWindowView != null)
			{
				_HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
				_HeroPositionWindowView.SetEtcType();
				_HeroPositionWindowView.OpenUI();
			}
		}
		else if(UserDataManager.Instance.IsKeeperHeroCheck(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey))
		{
			if(_HeroPositionWindowView != null)
			{
				_HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
				_HeroPositionWindowView.SetEtcType();
				_HeroPositionWindowView.OpenUI();
			}
		}
		else if(_HeroManageSelectView.BaseHeroInfo.m_nUnitDBKey == UserDataManager.Instance.GetLeaderHeroDBKey())
		{
			if(_HeroPositionWindowView != null)
			{
				_HeroPositionWindowView.SettingHeroPosition(_HeroManageSelectView.BaseHeroInfo);
				_HeroPositionWindowView.SetLeaderType();
				_HeroPositionWindowView.OpenUI();
			}
		}
		else if(_HeroManageSelectView.BaseHeroInfo.m_byLevel < TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).MaxLevel)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001641, eRegionCode.NONE));
		}
		else
		{
			ReqHeroMix(_HeroManageSelectView.BaseHeroInfo, SelectHeroItemView.HeroInfo);
		}
	}
	
	void SelectHero(GameObject Btn)
	{
		// The clicked button sits two transform levels below the item root, so parent.parent
		// carries the item view; if none is found the selection becomes null and nothing is shown.
		SelectHeroItemView = Btn.transform.parent.parent.GetComponent<HallOfHeroListItemView>();

		if(SelectHeroItemView != null)
		{
			SettingSelectHero(SelectHeroItemView);
		}
	}
	
	/// <summary>
	/// The have-count label reads "1" in white when the select view's base hero is at MaxLevel and
	/// "0" in red otherwise; this check reads BaseHeroInfo, not the HeroInfo argument.
	/// </summary>
	public void UpdateHeroManageWindow(WD_Struct.HeroInfo HeroInfo)
	{
		// 우선은 데이터가 변경될 사항이 없음
		Label_NowHeroName.text = TableManager.GetHeroName(HeroInfo.m_nUnitIndex);
		Label_NowHeroSubName.text = TableManager.GetHeroTypeName(HeroInfo.m_nUnitIndex);
		TownMaster.Instance.SetSpriteImage(ref Spr_NowHeroImg, TableManager.GetHeroResource(HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(HeroInfo.m_nUnitIndex).AtlasName);
		Label_NowHeroLevel.text = HeroInfo.m_byLevel.ToString();
		Label_NowHeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(HeroInfo.m_nUnitIndex).MaxClass);
		
		if(_HeroManageSelectView.BaseHeroInfo.m_byLevel < TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).MaxLevel)
		{
			Label_NowHeroHaveCount.text = "0";
			Label_NowHeroHaveCount.color = Color.red;
		}
		else
		{
			Label_NowHeroHaveCount.text = "1";
			Label_NowHeroHaveCount.color = Color.white;
		}
	}
	
	/// <summary>
	/// Fills the food hero preview and prices the mix from the food hero's class, which the list
	/// filter makes equal to the base hero's class. The mix button is enabled only when mana stones
	/// cover the price, then the base-level check can disable it again. Example: price 5000 with
	/// 6000 stones and base level 30 of 30 enables it; base level 29 of 30 disables it though the
	/// price shows gold. Finally the food list is closed.
	/// </summary>
	void SettingSelectHero(HallOfHeroListItemView _HeroView)
	{
		if(_HeroView != null)
		{
			if(TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex) != null)
				TownMaster.Instance.SetSpriteImage(ref Spr_HeroImg, TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex).SpriteName1, TableManager.GetHeroResource(_HeroView.HeroInfo.m_nUnitIndex).AtlasName);
			
			Label_HeroName.text = TableManager.GetHeroName(_HeroView.HeroInfo.m_nUnitIndex);
			Label_HeroSubName.text = TableManager.GetHeroTypeName(_HeroView.HeroInfo.m_nUnitIndex);
			Label_HeroLevel.text = _HeroView.HeroInfo.m_byLevel.ToString();
			Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank(TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).Class, TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).MaxClass);
			
			Obj_NoSelectHero.gameObject.SetActive(false);
			Obj_SelectHero.gameObject.SetActive(true);
			
			// Calculate cash
			int Cash = TableManager.GetHeroMixPrice(TableManager.GetHeroBase(_HeroView.HeroInfo.m_nUnitIndex).Class);
			Label_Price.text = TownMaster.Instance.NumberFormatConverter(Cash);
			
			if(UserDataManager.Instance.GetManaStone(false) >= Cash)
			{
				Label_Price.color = new Color32(246, 191, 40, 255);
				
				Btn_Mix.isEnabled = true;
				Btn_Mix.enabled = true;
			}
			else
			{
				Label_Price.color = Color.red;
				
				Btn_Mix.isEnabled = false;
				Btn_Mix.enabled = false;
			}
			
			if(_HeroManageSelectView.BaseHeroInfo.m_byLevel < TableManager.GetHeroBase(_HeroManageSelectView.BaseHeroInfo.m_nUnitIndex).MaxLevel)
			{
				Btn_Mix.isEnabled = false;
				Btn_Mix.enabled = false;
			}
			
			CloseFoodHeroList();
		}
	}
	
	// The effect of hero mixing done
	public void OnEffect()
	{
		// Blocks the hero manage controller and, only when both effect parent and prefab are
		// assigned, starts the StartEffect timer, plays the mix sound and spawns the effect under
		// the parent.
		if(TownMaster.Instance._HeroManageViewController != null)
			TownMaster.Instance._HeroManageViewController.OnBlock();
		
		if(Obj_EffectParent != null && Obj_EffectPrefab)
		{
			StartCoroutine(StartEffect(DelayEffectTime));
			GameObject HeroItem = (GameObject) Instantiate(Obj_EffectPrefab, new Vector3(0, 0, 0), Quaternion.identity);
			
			if(AudioClip_MixEffect != null)
			{
				SoundEffectModule.PlayEffect(AudioClip_MixEffect, 0, 5);
			}
			
			HeroItem.transform.parent = Obj_EffectParent.transform;
			HeroItem.transform.localPosition = new Vector3(0, 0, 0);
			HeroItem.transform.localScale = new Vector3(1, 1, 1);
		}
	}
	
	/// <summary>
	/// Destroys every effect instance under the parent and unblocks the controller; Destroy is
	/// deferred to the end of the frame, so childCount stays fixed during the loop. Does nothing
	/// when the controller is null.
	/// </summary>
	public void OffEffect()
	{
		if(TownMaster.Instance._HeroManageViewController != null)
		{
			if(Obj_EffectParent != null)
			{
				for(int nCount = 0; nCount < Obj_EffectParent.transform.childCount; ++nCount)
				{
					Destroy(Obj_EffectParent.transform.GetChild(nCount).gameObject);
				}
			}
			
			TownMaster.Instance._HeroManageViewController.OffBlock();
		}
	}
	
	/// <summary>
	/// Same cleanup as OffEffect, followed by hiding this view.
	/// </summary>
	public void ViewInit()
	{
		if(TownMaster.Instance._HeroManageViewController != null)
		{
			if(Obj_EffectParent != null)
			{
				for(int nCount = 0; nCount < Obj_EffectParent.transform.childCount; ++nCount)
				{
					Destroy(Obj_EffectParent.transform.GetChild(nCount).gameObject);
				}
			}
			
			TownMaster.Instance._HeroManageViewController.OffBlock();
			
			Close();
		}
	}

	/// <summary>
	/// With the default delay of 8, the effect plays for eight seconds, then is removed, the select
	/// view is closed and the controller's hero list reopened.
	/// </summary>
	IEnumerator StartEffect (float Time)
	{
		yield return new WaitForSeconds(Time);
		OffEffect();
		
		_HeroManageSelectView.Close();
		
		TownMaster.Instance._HeroManageViewController.OpenMyHeroList();
	}
	
	public void OpenHelp()
	{
		if(Obj_HelpWindow != null)
		{
			Obj_HelpWindow.SetActive(true);
			// Registers CloseHelp with the back button manager so the back action closes the help
			// window.
			BackButtonManager.Instance.AddBackMessage(gameObject, "CloseHelp");
		}
	}
	
	public void CloseHelp()
	{
		if(Obj_HelpWindow != null)
		{
			Obj_HelpWindow.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs the post-compose UI path locally without sending anything, showing BaseUnit as the
	/// result hero.
	/// </summary>
	public void ReqHeroMix_Test(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
	{
		// Update UI List
		
		Btn_Mix.isEnabled = false;
		Btn_Mix.enabled = false;
		SelectHeroItemView = null;
		Obj_SelectHero.gameObject.SetActive(false);
		Obj_NoSelectHero.gameObject.SetActive(true);
		
		if(TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null)
		{
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(BaseUnit, " " + TableManager.GetETCString(350002362), true, false, false, false);
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingBaseHeroData(BaseUnit);
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingFoodHeroData(FoodUnit);
			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.DelayTime = DelayEffectTime;

			TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.Open();
			OnEffect();
		}
	}
	
	/// <summary>
	/// The price comes from the base hero's class; if DefenceBattleBoard reports the mana unusable,
	/// a notice is shown and no request is made. AsyncSocket.AsyncProcess drives the three
	/// delegates, and send_proc forwards the receive handler it is given with the packet.
	/// </summary>
	public void ReqHeroMix(WD_Struct.HeroInfo BaseUnit, WD_Struct.HeroInfo FoodUnit)
	{
		// Check the cash
		int Cash = TableManager.GetHeroMixPrice(TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class);
		
		if(!DefenceBattleBoard.Instance.IsUsableMana(Cash))
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
			return;
		}
			
		AsyncSocketBase.Send_Process send_proc = null;
		AsyncSocketBase.Recv_Process recv_proc = null;
		AsyncSocketBase.Error_Process err_proc = null;

		// 전송
		send_proc = delegate(AsyncSocketBase.Recv_Process _recv_proc)
		{
			WD_ProtocolHero.CGS_HERO_COMPOSE_REQ send_packet = WD_ProtocolHero.CGS_HERO_COMPOSE_REQ.CreateInstance();
			// The packet carries the base class and the two DB keys, base first and food second.
			send_packet.m_byClass = (byte)TableManager.GetHeroBase(BaseUnit.m_nUnitIndex).Class;
			send_packet.m_kHeros.elementVector.Add(BaseUnit.m_nUnitDBKey);
			send_packet.m_kHeros.elementVector.Add(FoodUnit.m_nUnitDBKey);

			if(Debug.isDebugBuild)
			{
				Debug.LogWarning("ReqHeroTranscendence()  2 Send_Process !");
				Debug.LogWarning("ReqHeroTranscendence() BaseUnit " + BaseUnit.m_nUnitDBKey);
				Debug.LogWarning("ReqHeroTranscendence() FoodUnit " + FoodUnit.m_nUnitDBKey);
			}
			
			AsyncSocket.Instance.Send(send_packet, _recv_proc);
		};
		
		// 수신
		recv_proc = delegate(object recv)
		{
			// The reply is dispatched on its repository_id string; an ACK applies the result, a
			// NAK passes its error code to DetectTownWarnning.
			ReaL.Protocol protocol = recv as ReaL.Protocol;

			if (protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_COMPOSE_ACK")
			{
				WD_ProtocolHero.GSC_HERO_COMPOSE_ACK real_packet = protocol as WD_ProtocolHero.GSC_HERO_COMPOSE_ACK;

				if(Debug.isDebugBuild)
				{
					Debug.LogWarning("GSC_HERO_COMPOSE_ACK!");
					Debug.LogWarning("m_nTotalManaStone = " + real_packet.m_nTotalManaStone);
				}
				
				// 수신 결과 처리
				WD_Struct.UserDataInfo LogInfo = UserDataManager.Instance.GetUserData();
				UserDataManager.Instance.SetManaStone(real_packet.m_nTotalManaStone, false);
				
				string LogString = "HeroDBKey [" + BaseUnit.m_nUnitDBKey.ToString() + "], [" + FoodUnit.m_nUnitDBKey.ToString() + "]";
				PjwdLogUtility.AssetVariance(LogInfo, NFreeLogAsset.AssetVarianceType.HeroManage_HeroMix, LogString);

				TownMaster.Instance.TownMenuView.UserDataSetting();
				
				// Both consumed heroes leave the user data and the controller's list, then the
				// hero returned by the server is added to both, keeping the list matched to the
				// server.
				UserDataManager.Instance.RemoveHeroList(BaseUnit.m_nUnitDBKey);
				UserDataManager.Instance.RemoveHeroList(FoodUnit.m_nUnitDBKey);
				
				TownMaster.Instance._HeroManageViewController.DeleteHeroListItem(BaseUnit.m_nUnitDBKey);
				TownMaster.Instance._HeroManageViewController.DeleteHeroListItem(FoodUnit.m_nUnitDBKey);
				
				UserDataManager.Instance.AddHyHeroList(real_packet.m_kHeroInfo);
				TownMaster.Instance._HeroManageViewController.MakeHeroItem(real_packet.m_kHeroInfo);
				
				// 퀘스트
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_COMBINATION_AMOUNT, real_packet.m_kHeroInfo.m_nUnitIndex, 1);
				QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_HERO_GET_AMOUNT, real_packet.m_kHeroInfo.m_nUnitIndex, 1); // 용병 획득
				
				// Update UI List
				Btn_Mix.isEnabled = false;
				Btn_Mix.enabled = false;
				SelectHeroItemView = null;
				Obj_SelectHero.gameObject.SetActive(false);
				Obj_NoSelectHero.gameObject.SetActive(true);

				// The result view shows the new hero while the ready view shows the two inputs,
				// and its delay matches DelayEffectTime so both finish together.
				if(TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView != null)
				{
					TownMaster.Instance._HeroManageViewController.menuHeroManageView._GetActionResultView.SettingActionResultView(real_packet.m_kHeroInfo, " " + TableManager.GetETCString(350002362), true, false, false, false);
					TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingBaseHeroData(BaseUnit);
					TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.SettingFoodHeroData(FoodUnit);
					TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.DelayTime = DelayEffectTime;
					TownMaster.Instance._HeroManageViewController.menuHeroManageView._HeroMixReadyView.Open();
					OnEffect();
				}
			}
			
			if (protocol.repository_id() == "WD_ProtocolHero.GSC_HERO_COMPOSE_NAK")
			{
				if(Debug.isDebugBuild)
					Debug.LogWarning("GSC_HERO_COMPOSE_NAK!");

				WD_ProtocolHero.GSC_HERO_COMPOSE_NAK real_packet = protocol as WD_ProtocolHero.GSC_HERO_COMPOSE_NAK;

				TownMaster.Instance.DetectTownWarnning(real_packet.m_wErrorCode, "WD_ProtocolTown");
			}
		};
		
		// 에러
		err_proc = delegate (System.Exception error)
		{
			System.Exception e = error;
		};
		
		// Starts the exchange: send, then the matching receive or error handler.
		AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, err_proc);
	}
}
