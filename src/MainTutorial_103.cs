/*
 * Guides the user through equipping a first gem, using a step machine driven by mEvent.
 * IsEnableToStart decides eligibility from tutorial, content, popup, world map, gem, team and
 * fatigue state. StartTutorial switches to the town view and enters TalkComment1, and four
 * callbacks (OnClickNextStep, OnClickIndicator, OnSelectLobbyHero, OnHeroEquipGem) each advance
 * only the steps they handle. The order is two talk steps, open the hero lobby, pick a hero, open
 * gem setting, three gem comments, pick a gem, pick a slot, confirm the equip, close, and a final
 * comment whose tap calls FinishTutorial.
 */
using UnityEngine;
using System.Collections.Generic;
using Tutorial;

public class MainTutorial_103 : MainTutorialBase
{
	#region Overrides
	/// <summary>
	/// Checks run in order and the first failing one returns false. A missing TownMaster, level-up
	/// view or SearchViewController does not block the start.
	/// </summary>
	public override bool IsEnableToStart()
	{
		if (UserDataManager.Instance.IsClearEventTutorial(103))
			return false;
		if (!TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_EQUIPGEM))
			return false;

		// 비등업 팝업이 노출 중인 경우도 튜토리얼 시작 안되도록.. 팝업이 닫힐 때 바로 실행됨
		if (TownMaster.Instance != null && TownMaster.Instance._UserLevelUpView != null && TownMaster.Instance._UserLevelUpView.IsOpen)
			return false;

		// 월드맵 진입 중인 경우도 포함...
		if (SearchViewController.Instance != null && SearchViewController.Instance.IsEnterWorldMap)
			return false;


		// 이미 젬 장착 했으면 즉시 끝
		for (int i = 0; i < UserDataManager.Instance.MyHeroList.elementVector.Count; ++i)
		{
			WD_Struct.HeroInfo heroInfo = UserDataManager.Instance.MyHeroList.elementVector[i];
			if (heroInfo == null) continue;
			WD_Struct.GemSlotInfo GemSlot = heroInfo.m_kGemSlotList.elementVector.Find( x => x.m_nGemIndex > 0 );
			if (GemSlot != null)
			{
				FinishTutorial();
				return false;
			}
		}

		// 선택한 팀에 영웅을 배치 했고, 그 영웅의 피로도가 회복 되었는지 체크..
		WD_Struct.HeroTeamInfo HeroTeam = UserDataManager.Instance.MyHeroTeam.m_kHeroTeamInfoList.elementVector[0];
		if (HeroTeam != null)
		{
			// Counts entries above 0. For the list {0, 7, 0} the count is 1 and the check passes,
			// while an all-zero list returns false.
			int i1 = 0;
			for (int i = 0; i < HeroTeam.m_kHeroList.elementVector.Count; ++i)
			{
				if (HeroTeam.m_kHeroList.elementVector[i] > 0)
					i1++;
			}
			if (i1 == 0)
				return false;
			
			if (HeroTeam.m_kHeroList.elementVector.Count > 0)
			{
				// Set when at least one entry reports a remaining tired time of 0 or less. Every
				// entry is queried, including entries equal to 0.
				bool bCheckHealTime = false;
				for (int i = 0; i < HeroTeam.m_kHeroList.elementVector.Count; ++i)
				{
					if (HeroTiredController.Instance.GetHeroRemainTiredTime(HeroTeam.m_kHeroList.elementVector[i]) <= 0)
					{
						bCheckHealTime = true;
					}
				}

				if( !bCheckHealTime )
				{
					if (Debug.isDebugBuild)
						Debug.Log("MainTut_103 End : Tired");
					return false;
				}
			}
			else
			{
				if (Debug.isDebugBuild)
					Debug.Log("MainTut_103 End : Unit Member");
				return false;
			}
			
			if (Debug.isDebugBuild)
				Debug.Log("MainTut_103 Ready : " + HeroTeam.m_kHeroList.elementVector.Count);
		}

		// Final requirement: the user must hold at least one gem, as counted by GetGemCountByCode.
		return UserDataManager.Instance.GetGemCountByCode() > 0;
	}

	/// <summary>
	/// Steps are listed in running order. The transitions are explicit comparisons in the
	/// callbacks, so the enum order itself does not drive the flow.
	/// </summary>
	enum SubEvent
	{
		TalkComment1,
		TalkComment2,

		ClickHeroLobby,
		SelectHero,

		ClickEquipGem,
		CommentGem1,
		CommentGem2,
		CommentGem3,
		EquipGem,
		SelectSlot,
		PopupOKEquipGem,
		CloseButton,
		EndComment,
	};
	SubEvent mEvent;

	public override void StartTutorial()
	{
		GlobalData.Instance.IsTutorialPlaying = true;
		Parent.ConfigureTownButtons(true);
		GlobalData.Instance.BackButtonLock = true;

		base.StartTutorial();

		TownMaster.Instance.CloseTeamBuffGuide();

		// 로비로 이동
		TownMaster.Instance.ChangeToTownView();

		// 튜토리얼 끝난 이후에 제거되면 안됨
		IsExistNextTutorial = false;

		mEvent = SubEvent.TalkComment1;
		DoSubEvent(mEvent);
	}

	/// <summary>
	/// Completion path, reached from EndComment or from IsEnableToStart when a gem is already
	/// equipped. It reports tutorial 103 as ended but does not call base.EndTutorial or hide the
	/// talk box or indicator.
	/// </summary>
	void FinishTutorial()
	{
		GlobalData.Instance.IsTutorialPlaying = false;
		IsExistNextTutorial = false;
		UIButtonMessage.ListEnableBtn = null;

		Parent.ReqEndEventTutorial(103);

	}

	public override void EndTutorial(bool bSendStep)
	{
		IsExistNextTutorial = false;
		UIButtonMessage.ListEnableBtn = null;

		base.EndTutorial(bSendStep);
	}

	public override void PauseTutorial()
	{
		base.PauseTutorial();

		Parent.ShowNickPanel(false);
	}

	public override void ResumeTutorial()
	{
		base.ResumeTutorial();
	}
	#endregion

	/// <summary>
	/// Talk box taps advance only the steps that show nothing but a comment, and finish the
	/// tutorial from EndComment.
	/// </summary>
	public override void OnClickNextStep(GameObject kObject)
	{
		base.OnClickNextStep(kObject);

		if (mEvent == SubEvent.TalkComment1)
		{
			mEvent = SubEvent.TalkComment2;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.TalkComment2)
		{
			mEvent = SubEvent.ClickHeroLobby;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.CommentGem1)
		{
			mEvent = SubEvent.CommentGem2;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.CommentGem2)
		{
			mEvent = SubEvent.CommentGem3;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.CommentGem3)
		{
			mEvent = SubEvent.EquipGem;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.EndComment)
		{
			FinishTutorial();
		}
	}
	/// <summary>
	/// Indicator taps advance the steps that highlight a target: the hero button, the gem setting
	/// button, a gem item, a slot button and the close button.
	/// </summary>
	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.ClickHeroLobby)
		{
			mEvent = SubEvent.SelectHero;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.ClickEquipGem)
		{
			mEvent = SubEvent.CommentGem1;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.EquipGem)
		{
			mEvent = SubEvent.SelectSlot;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.SelectSlot)
		{
			mEvent = SubEvent.PopupOKEquipGem;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.CloseButton)
		{
			mEvent = SubEvent.EndComment;
			DoSubEvent(mEvent);
		}
	}
	public override void OnFinishedDelayCall(int iElement)
	{
		base.OnFinishedDelayCall(iElement);
	}

	/// <summary>
	/// Advances only when a hero is chosen during SelectHero; which hero was chosen is not checked.
	/// </summary>
	public override void OnSelectLobbyHero(WD_Struct.HeroInfo kInfo)
	{
		base.OnSelectLobbyHero(kInfo);

		if (mEvent == SubEvent.SelectHero)
		{
			mEvent = SubEvent.ClickEquipGem;
			DoSubEvent(mEvent);
		}
	}

	/// <summary>
	/// Waits for the actual equip result rather than a tap, so PopupOKEquipGem ends only once an
	/// equip is reported. The hero, slot and item values are not checked.
	/// </summary>
	public override void OnHeroEquipGem(long HeroDBKey, byte SlotIndex, int ItemIndex)
	{
		base.OnHeroEquipGem(HeroDBKey, SlotIndex, ItemIndex);

		if (mEvent == SubEvent.PopupOKEquipGem)
		{
			mEvent = SubEvent.CloseButton;
			DoSubEvent(mEvent);
		}
	}
	public override void OnClickBackButton(GameObject kObject)
	{
		base.OnClickBackButton(kObject);
	}

	/// <summary>
	/// ListEnableBtn is reset first, so a step that finds no target, or only shows a talk box,
	/// leaves it null.
	/// </summary>
	void DoSubEvent(SubEvent eType)
	{
		UIButtonMessage.ListEnableBtn = null;

		if (eType == SubEvent.TalkComment1)
		{
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(TalkType.Left, 580000251, true, true, 0, 0, 0, true);
		}
		else if (eType == SubEvent.TalkComment2)
		{
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(TalkType.Left, 580000252, true, true, 0, 0, 0, true);
		}

		else if (eType == SubEvent.ClickHeroLobby)
		{
			Parent.Obj_Background.gameObject.SetActive(false);

			Parent.HideTalkBox();

			// 영웅 버튼 강조
			GameObject Obj = Parent.FindWithHierarchy("UI Root (_Town Menu)", "5_Hero Button");
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 20, 0), 0, false);
				UIButtonMessage.ListEnableBtn = Obj;
			}
		}
		else if (eType == SubEvent.SelectHero)
		{
			// 젬 유닛 셋팅 - 외곽 UI Obj 가림
			if (Parent.BtnList.Obj_TeamSelect != null)
				Parent.BtnList.Obj_TeamSelect.SetActive(false);

			// 자식 까지도 막음
			UIButtonMessage.ListEnableBtn = Parent.gameObject;

			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideIndicator();

			// SelectHero has no indicator and no branch in OnClickNextStep; only OnSelectLobbyHero
			// moves it on.
			Parent.ShowTalkBox(TalkType.Small, 580000253, true, true, 0, 0, 0, false);
		}

		else if (eType == SubEvent.ClickEquipGem)
		{
			// 젬 유닛 셋팅 - 외곽 UI Obj
			if (Parent.BtnList.Obj_TeamSelect != null)
				Parent.BtnList.Obj_TeamSelect.SetActive(true);

			// Team select, hidden during SelectHero, is shown again before the gem setting button
			// is highlighted.
			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideTalkBox();

			// 젬 셋팅 버튼 강조
			GameObject Obj = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Image Button (GemSetting)", false);
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 15, 0), 0, false);
				UIButtonMessage.ListEnableBtn = Obj;
			}
		}
		else if (eType == SubEvent.CommentGem1)
		{
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.HideIndicator();
			Parent.ShowTalkBox(TalkType.Small, 580000254, true, true, 0, 0, 0, true);
		}
		else if (eType == SubEvent.CommentGem2)
		{
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.HideIndicator();
			Parent.ShowTalkBox(TalkType.Small, 580000255, true, true, 0, 0, 0, true);
		}
		else if (eType == SubEvent.CommentGem3)
		{
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.HideIndicator();
			Parent.ShowTalkBox(TalkType.Small, 580000256, true, true, 0, 0, 0, true);
		}
		else if (eType == SubEvent.EquipGem)
		{
			// With an empty gem list this step highlights nothing, leaves ListEnableBtn null and
			// leaves the scroll panel enabled.
			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideIndicator();
			Parent.ShowTalkBox(TalkType.Small, 580000257, true, true, 0, 0, 0, false);

			// 젬 선택 버튼 강조
			if (HeroManageGemSettingView.Instance.GemViewList.Count > 0)
			{
				// The list is sorted in place by GameObject name with string.CompareTo, and item 0
				// after sorting is highlighted. For items named "Gem_B" and "Gem_A", "Gem_A" is
				// chosen.
				List<HeroGemSettingListItem> itemList = HeroManageGemSettingView.Instance.GemViewList;

				// 정렬 (Name순으로)
				itemList.Sort(delegate(HeroGemSettingListItem kFirst, HeroGemSettingListItem kSecond)
				{
					return kFirst.name.CompareTo(kSecond.name);
				});

				HeroGemSettingListItem square = itemList[0];

				GameObject Obj = square.Msg_SelectGem.gameObject;
				if (Obj != null)
				{
					Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 15, 0), 0, false);
					UIButtonMessage.ListEnableBtn = Obj;
				}

				// 스크롤 레이어 애네들에 의해서 드래그 터치도 광범위적 으로 되기 때문에 노드 클릭 선택 방해함..
				HeroManageGemSettingView.Instance.DPanel_GemList.enabled = false;
			}
		}
		else if (eType == SubEvent.SelectSlot)
		{
			// disable 된 스크롤 레이어 다시 enable
			HeroManageGemSettingView.Instance.DPanel_GemList.enabled = true;
			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideIndicator();
			Parent.HideTalkBox();

			// 슬롯 셋팅 버튼 강조
			GameObject Obj = null;
			// Picks the first active button among slots 1 and 2. Slot 3 is the fallback and is
			// used even when its button is inactive.
			if (HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot1_GemSetting.gameObject.activeSelf)
				Obj = HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot1_GemSetting.gameObject;
			else if (HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot2_GemSetting.gameObject.activeSelf)
				Obj = HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot2_GemSetting.gameObject;
			else
				Obj = HeroManageGemSettingView.Instance._HeroManageGemSlotView.Btn_Slot3_GemSetting.gameObject;

			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 15, 0), 0, false);
				UIButtonMessage.ListEnableBtn = Obj;
			}
		}
		else if (eType == SubEvent.PopupOKEquipGem)
		{
			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideTalkBox();

			// "장착/탈착" 버튼 강조
			GameObject Obj = HeroManageGemSettingView.Instance.Btn_GemSetting.gameObject;
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 15, 0), 0, false, false);
				UIButtonMessage.ListEnableBtn = Obj;
			}

		}
		else if (eType == SubEvent.CloseButton)
		{
			Parent.Obj_Background.gameObject.SetActive(false);
			Parent.HideIndicator();

			// 슬롯 보기화면 닫기 강조
			GameObject Obj = Parent.FindWithHierarchy("MenuHeroManageView", "Panel (Hero Gem Setting)", "Image Button (Close)");
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 15, 0), 0, false, true);
				UIButtonMessage.ListEnableBtn = Obj;
			}

			Parent.ShowTalkBox(TalkType.Small, 580000258, true, true, 0, 0, 0, false);
		}
		else if (eType == SubEvent.EndComment)
		{
			// Turns the background back on and shows the closing talk box; a tap on it reaches
			// FinishTutorial through OnClickNextStep.
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.HideIndicator();
			Parent.ShowTalkBox(TalkType.Left, 580000259, true, true, 0, 0, 0, true);
		}
	}
}
