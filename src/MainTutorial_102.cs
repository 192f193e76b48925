/*
 * Runs a one-time guided walkthrough of the hero evolve screen as a small step machine.
 * StartTutorial puts a fixed hero in the lobby and enters ClickEvolveBtn. Each base callback
 * (OnClickIndicator, OnClickNextStep, OnFinishedDelayCall) advances mEvent only from the steps it
 * handles, and DoSubEvent then rebuilds the highlight, talk box and background for the new step.
 * The order is ClickEvolveBtn, EvolveComment1 to 3, TalkComment5 to 8, WaitForEffect,
 * PushEndTutorial and EndMessage, after which FinishTutorial reports tutorial 102 as ended.
 * Inst_HeroEvolve is destroyed in StartTutorial, TalkComment5, FinishTutorial and EndTutorial.
 */
using UnityEngine;
using Tutorial;
using static UnityEngine.Object;

public class MainTutorial_102 : MainTutorialBase
{
	#region Overrides
	/// <summary>
	/// Returns false when tutorial 102 is already cleared, when hero evolve content is not yet
	/// openable, or when the user level-up popup is open. A missing TownMaster or level-up view
	/// counts as not open.
	/// </summary>
	public override bool IsEnableToStart()
	{
		if (UserDataManager.Instance.IsClearEventTutorial(102))
			return false;

		if (!TableManager.IsOpenableContents(WD_Define.CONTENTS_TYPE.CT_HERO_EVOLVE))
			return false;

		// 비등업 팝업이 노출 중인 경우도 튜토리얼 시작 안되도록.. 팝업이 닫힐 때 바로 실행됨
		if (TownMaster.Instance != null && TownMaster.Instance._UserLevelUpView != null && TownMaster.Instance._UserLevelUpView.IsOpen)
			return false;

		return true;
	}

	/// <summary>
	/// Steps are listed in the order they run, but advancing is done by explicit comparisons in the
	/// callbacks, not by incrementing the value, so reordering the enum does not change the flow.
	/// </summary>
	enum SubEvent
	{
		ClickEvolveBtn,

		EvolveComment1,
		EvolveComment2,
		EvolveComment3,
		TalkComment5,		// "정보창"
		TalkComment6,
		TalkComment7,
		TalkComment8,
		WaitForEffect,
		PushEndTutorial,
		EndMessage,
	};
	/// <summary>
	/// Current step. Each callback compares against it, so a callback that arrives during a step it
	/// does not handle changes nothing.
	/// </summary>
	SubEvent mEvent;
	/// <summary>
	/// Prefab instance created in EvolveComment1 and parented to the tutorial camera. Its
	/// HeroEvolveComment emphasis step goes 1, 2, 3 across the three EvolveComment steps.
	/// </summary>
	GameObject Inst_HeroEvolve;

	public override void StartTutorial()
	{
		Parent.ConfigureTownButtons(true);

		// Tooltip hide
		if (QuestViewController.Instance != null)
			QuestViewController.Instance.OffQuestGuide();
		if (MissionViewController.Instance != null)
			MissionViewController.Instance.OffNoticeWindow();
		if (ChallengeViewController.Instance != null)
			ChallengeViewController.Instance.OffChallengeGuide();

		GlobalData.Instance.IsTutorialPlaying = true;
		GlobalData.Instance.BackButtonLock = true;

		// The two GlobalData flags are set before base.StartTutorial runs. IsExistNextTutorial is
		// assigned afterwards, so the value given here is the one in effect.
		base.StartTutorial();

		// 튜토리얼 끝난 이후에 제거되면 안됨
		IsExistNextTutorial = false;

		// 뒤로가기 버튼 터치하면 로비로 나오는 버그를 막음
		if (!TownMaster.Instance.IsLobbyViewing)
			TownMaster.Instance.ChangeToLobbyView();

		// 에이전트 진화 튜토리얼 전용 로비 UI
		if (Inst_HeroEvolve != null)
		{
			// Clears any instance left from an earlier run before the flow restarts at
			// ClickEvolveBtn.
			Destroy(Inst_HeroEvolve);
			Inst_HeroEvolve = null;
		}

		if (TownMaster.Instance._UserLevelUpView != null)
			TownMaster.Instance._UserLevelUpView.Close();

		TownMaster.Instance.CloseTeamBuffGuide();

		// Runs before the first step so the hero manage view already shows the fixed hero when the
		// evolve button is highlighted.
		SettingHeroForHeroEvolve();

		mEvent = SubEvent.ClickEvolveBtn;
		DoSubEvent(mEvent);
	}

	/// <summary>
	/// Normal completion path, reached from EndMessage. Unlike EndTutorial, it clears
	/// IsTutorialPlaying and reports tutorial 102 as ended through ReqEndEventTutorial, and it does
	/// not call base.EndTutorial.
	/// </summary>
	void FinishTutorial()
	{
		GlobalData.Instance.IsTutorialPlaying = false;
		IsExistNextTutorial = false;
		UIButtonMessage.ListEnableBtn = null;

		Parent.Obj_HeroEvolveComment.SetActive(false);

		if (Inst_HeroEvolve != null)
		{
			Destroy(Inst_HeroEvolve);
			Inst_HeroEvolve = null;
		}

		Parent.ReqEndEventTutorial(102);

		HeroManageEvolveView.Instance.SetTitle(false);
	}

	/// <summary>
	/// Does the same UI cleanup as FinishTutorial but leaves IsTutorialPlaying untouched and hands
	/// over to base.EndTutorial. The instance is destroyed only after the base call returns.
	/// </summary>
	public override void EndTutorial(bool bSendStep)
	{
		IsExistNextTutorial = false;
		UIButtonMessage.ListEnableBtn = null;

		Parent.Obj_HeroEvolveComment.SetActive(false);

		HeroManageEvolveView.Instance.SetTitle(false);

		base.EndTutorial(bSendStep);

		if (Inst_HeroEvolve != null)
		{
			Destroy(Inst_HeroEvolve);
			Inst_HeroEvolve = null;
		}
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

	// 테이블 고정 값임...
	void SettingHeroForHeroEvolve()
	{
		// Builds a hero record from fixed values (unit 10300502, grade 0, level 30) with three
		// empty gem slots, so the evolve screen shows the same hero whatever the user owns.
		WD_Struct.HeroInfo heroInfo = new WD_Struct.HeroInfo();

		heroInfo.m_nUnitIndex = 10300502;
		heroInfo.m_byGrade = 0;
		heroInfo.m_byLevel = 30;
		heroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
		heroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
		heroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());

		TownMaster.Instance.HeroLobby._HeroManageViewController.SelectHero(heroInfo);

		// "정보" 버튼 강조
		HeroManageEvolveView.Instance.SetTitle(true);
	}

	/// <summary>
	/// Handles taps on the talk box. It advances only the comment steps from EvolveComment1 through
	/// TalkComment5 and finishes from EndMessage; every other step waits for OnClickIndicator or
	/// the delayed call.
	/// </summary>
	public override void OnClickNextStep(GameObject kObject)
	{
		base.OnClickNextStep(kObject);

		if (mEvent == SubEvent.EvolveComment1)
		{
			mEvent = SubEvent.EvolveComment2;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.EvolveComment2)
		{
			mEvent = SubEvent.EvolveComment3;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.EvolveComment3)
		{
			mEvent = SubEvent.TalkComment5;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.TalkComment5)
		{
			mEvent = SubEvent.TalkComment6;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.EndMessage)
		{
			// The town view change already ran when EndMessage started, so here it runs a second
			// time, just before completion is reported.
			TownMaster.Instance.ChangeToTownView();
			FinishTutorial();
		}
	}
	/// <summary>
	/// Handles taps on the highlighted target. It advances ClickEvolveBtn, TalkComment6 to
	/// TalkComment8, and PushEndTutorial.
	/// </summary>
	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.ClickEvolveBtn)
		{
			mEvent = SubEvent.EvolveComment1;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.TalkComment6)
		{
			mEvent = SubEvent.TalkComment7;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.TalkComment7)
		{
			mEvent = SubEvent.TalkComment8;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.TalkComment8)
		{
			mEvent = SubEvent.WaitForEffect;
			DoSubEvent(mEvent);
		}
		else if (mEvent == SubEvent.PushEndTutorial)
		{
			mEvent = SubEvent.EndMessage;
			DoSubEvent(mEvent);
		}
	}
	/// <summary>
	/// WaitForEffect has no tap target; the delayed call started in that step is the only thing
	/// that moves it on to PushEndTutorial.
	/// </summary>
	public override void OnFinishedDelayCall(int iElement)
	{
		base.OnFinishedDelayCall(iElement);

		if (mEvent == SubEvent.WaitForEffect)
		{
			mEvent = SubEvent.PushEndTutorial;
			DoSubEvent(mEvent);
		}
	}
	public override void OnClickBackButton(GameObject kObject)
	{
		base.OnClickBackButton(kObject);
	}

	/// <summary>
	/// Applies the UI for one step. ListEnableBtn is cleared first, so a step whose target lookup
	/// returns null leaves it null instead of still pointing at the previous step's object.
	/// </summary>
	void DoSubEvent(SubEvent eType)
	{
		UIButtonMessage.ListEnableBtn = null;

		if (eType == SubEvent.ClickEvolveBtn)
		{
			Parent.Obj_Background.gameObject.SetActive(false);

			Parent.HideTalkBox();

			// 진화 버튼 강조
			GameObject Obj = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Image Button (Evolve)", false);
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 15, 0));
				UIButtonMessage.ListEnableBtn = Obj;
			}

			// "정보" 버튼 강조
			HeroManageEvolveView.Instance.SetTitle(true);
		}


		else if (eType == SubEvent.EvolveComment1)
		{
			Parent.HideIndicator();

			Parent.Obj_Background.gameObject.SetActive(true);

			if (Inst_HeroEvolve != null)
			{
				Destroy(Inst_HeroEvolve);
				Inst_HeroEvolve = null;
			}

			// If the prefab fails to load, this step still shows its talk box, and EvolveComment2
			// and 3 skip their emphasis change because Inst_HeroEvolve stays null.
			GameObject Obj = BundleResources.Load("Prefab/Tutorial/MainTutorial_HeroEvolve") as GameObject;
			if (Obj != null)
			{
				Inst_HeroEvolve = Instantiate(Obj) as GameObject;
				// Parented to the camera with zero local position and unit scale, so it sits at
				// the camera's origin in camera space.
				Inst_HeroEvolve.transform.parent = Parent.MyCamera.transform;
				Inst_HeroEvolve.transform.localPosition = Vector3.zero;
				Inst_HeroEvolve.transform.localScale = Vector3.one;

				HeroEvolveComment HeroEvolveCom = Inst_HeroEvolve.GetComponent<HeroEvolveComment>();
				// The GetComponent result is used without a null check, so the loaded prefab must
				// carry HeroEvolveComment.
				HeroEvolveCom.ChangeEmphasisStep(1);
			}

			Parent.ShowTalkBox(TalkType.Left, 580000286, true, true, 0, 0, 0, true);

			// "정보" 버튼 강조
			HeroManageEvolveView.Instance.SetTitle(true);
		}
		else if (eType == SubEvent.EvolveComment2)
		{
			if (Inst_HeroEvolve != null)
			{
				HeroEvolveComment HeroEvolveCom = Inst_HeroEvolve.GetComponent<HeroEvolveComment>();
				HeroEvolveCom.ChangeEmphasisStep(2);
			}
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(TalkType.Left, 580000287, true, true, 0, 0, 0, true);
		}
		else if (eType == SubEvent.EvolveComment3)
		{
			if (Inst_HeroEvolve != null)
			{
				HeroEvolveComment HeroEvolveCom = Inst_HeroEvolve.GetComponent<HeroEvolveComment>();
				HeroEvolveCom.ChangeEmphasisStep(3);
			}
			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.ShowTalkBox(TalkType.Left, 580000288, true, true, 0, 0, 0, true);
		}

		else if (eType == SubEvent.TalkComment5)
		{
			// The prefab overlay gives way to Parent.Obj_HeroEvolveComment for this step;
			// TalkComment6 hides that object again.
			if (Inst_HeroEvolve != null)
			{
				Destroy(Inst_HeroEvolve);
				Inst_HeroEvolve = null;
			}

			Parent.HideTalkBox();
			Parent.HideIndicator();

			Parent.Obj_HeroEvolveComment.SetActive(true);
			Parent.Obj_Background.gameObject.SetActive(true);

			// "정보" 버튼 강조
			HeroManageEvolveView.Instance.SetTitle(true);
		}
		else if (eType == SubEvent.TalkComment6)
		{
			Parent.HideIndicator();
			Parent.Obj_HeroEvolveComment.SetActive(false);
			Parent.Obj_Background.gameObject.SetActive(false);

			Parent.ShowTalkBox(TalkType.Small, 580000244, true, true, 0, 0, 0, false);

			// 진화 버튼 강조
			GameObject Obj = Parent.FindWithHierarchy("MenuHeroManageView", "Panel (Hero Evolve)", "Sprite (Img)");
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.LeftToRight, new Vector3(-30, 0, 0));
				UIButtonMessage.ListEnableBtn = Obj;
			}

			// "정보" 버튼 강조
			HeroManageEvolveView.Instance.SetTitle(true);
		}
		else if (eType == SubEvent.TalkComment7)
		{
			Parent.HideIndicator();
			Parent.HideTalkBox();
			Parent.Obj_Background.gameObject.SetActive(false);

			// 배경 터치하면 재료 정보 창이 닫히고 말풍선이 열림
			GameObject Obj = Parent.FindWithHierarchy("UI Root (_Message)", "Panel (Material Info Window)", "Sprite (BG Black)");
			if (Obj != null)
			{
				Parent.AddCallback(Obj);
			}
		}
		else if (eType == SubEvent.TalkComment8)
		{
			Parent.HideIndicator();
			Parent.HideTalkBox();
			Parent.Obj_Background.gameObject.SetActive(false);

			Parent.ShowTalkBox(TalkType.Small, 580000245, true, true, 0, 0, 0, false);

			// 진화 버튼 강조
			GameObject Obj = HeroManageEvolveView.Instance.Btn_Exe.gameObject;
			if (Obj != null)
			{
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 20, 0), 0, false);
				UIButtonMessage.ListEnableBtn = Obj;
			}

			// "정보" 버튼 강조
			HeroManageEvolveView.Instance.SetTitle(true);

			// 멜리사 진화 테이블 정보로 영웅 진화탭 UI 다시 셋팅
			WD_Struct.HeroInfo melissaHeroInfo = new WD_Struct.HeroInfo();
			// Refreshes the evolve price display from a second fixed record (unit 10000302, level
			// 1, grade 0, three empty slots). This record is separate from the hero selected in
			// SettingHeroForHeroEvolve.
			melissaHeroInfo.m_nUnitIndex = 10000302;
			melissaHeroInfo.m_byLevel = 1;
			melissaHeroInfo.m_byGrade = 0;
			melissaHeroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
			melissaHeroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
			melissaHeroInfo.m_kGemSlotList.elementVector.Add(new WD_Struct.GemSlotInfo());
			HeroManageEvolveView.Instance.SetEvolvePriceForTutorial(melissaHeroInfo);
		}


		else if (eType == SubEvent.WaitForEffect)
		{
			Parent.HideIndicator();
			Parent.HideTalkBox();
			Parent.Obj_Background.gameObject.SetActive(false);

			// Starts the timer whose completion arrives in OnFinishedDelayCall. The base handles
			// every element, but only this step reacts to it here.
			Parent.OnDelayedCall(8, 4);

			// SubEvent.WaitForEffect의 우회적 체크를 위해 여기쯤에서 막대기 ON
			UIButtonMessage.ListEnableBtn = Parent.gameObject;
		}
		else if (eType == SubEvent.PushEndTutorial)
		{
			Parent.Obj_Background.gameObject.SetActive(false);

			// 결과창 "닫기" 버튼 강조
			GameObject Obj = Parent.FindWithHierarchy("UI Root (_Town Menu)", "Panel (Get Result)", "Image Button (Close)", true);
			if (Obj != null)
			{
				// While in PushEndTutorial, OnClickIndicator moves the flow to EndMessage.
				Parent.ShowIndicator(Obj.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0, 20, 0), 0, false);
				UIButtonMessage.ListEnableBtn = Obj;
			}
		}
		else if (eType == SubEvent.EndMessage)
		{
			// Returns to the town view and turns off the evolve view effect before the closing
			// talk box. OnClickNextStep on this step finishes the tutorial.
			TownMaster.Instance.ChangeToTownView();

			HeroManageEvolveView.Instance.OffEffect();

			Parent.Obj_Background.gameObject.SetActive(true);
			Parent.HideIndicator();
			Parent.HideTalkBox();
			Parent.ShowTalkBox(TalkType.Left, 580000289, true, true, 0, 0, 0, false);
		}
	}
}
