using UnityEngine;

/// <summary>
/// Guides buying a hero in the cash shop: only the story's shop row (Event_Shop) is offered; the
/// bought hero is the story's (Event_Hero, Event_Grade, Event_Level) when given, made locally by
/// the shop's tutorial purchase. Open the shop, press the row's buy button, confirm; the step ends
/// when the result effect is over. Skipped when the player has that hero already.
/// </summary>
public class StoryEvent_HeroSummon : MainTutorialBase
{
	private enum SubEvent
	{
		ClickCashShop,
		ClickBuy,
		ClickAccept,
		WaitResult,
	}

	private SubEvent mEvent;
	private TBL.WD_TutorialStory.Story.Values mStory;
	private bool bReserveEnd = false;

	public bool StartStoryEvent(TBL.WD_TutorialStory.Story.Values kStory, bool bCheckOverlapped)
	{
		bReserveEnd = false;
		mStory = kStory;
		mEvent = SubEvent.ClickCashShop;

		if (mStory.Event_Hero > 0 && UserDataManager.Instance.GetHeroCount(mStory.Event_Hero) > 0)
		{
			bReserveEnd = true;
			return false;
		}

		// Cleared again by MainTutorial.OnFinishedSubEvent.
		Parent.BuyableShopIndex = mStory.Event_Shop;
		if (mStory.Event_Hero > 0)
		{
			Parent.kBuyHeroInfo.HeroIndex = mStory.Event_Hero;
			Parent.kBuyHeroInfo.HeroGrade = mStory.Event_Grade;
			Parent.kBuyHeroInfo.HeroLevel = Mathf.Max(1, (int)mStory.Event_Level);
		}

		Parent.ConfigureTownButtons(true);
		if (TownMaster.Instance != null)
		{
			TownMaster.Instance.ChangeTownMenuForTutorial();
		}

		DoSubEvent(mEvent);
		return true;
	}

	public override void Update2(float fDeltaTime)
	{
		base.Update2(fDeltaTime);
		if (bReserveEnd)
		{
			bReserveEnd = false;
			EndTutorial(true);
		}
	}

	public override void EndTutorial(bool bSendStep = true)
	{
		Parent.HideTalkBox();
		Parent.HideIndicator();
		UIButtonMessage.ListEnableBtn = null;

		Parent.OnFinishedSubEvent(mStory.Index);
	}

	public override void ResumeTutorial()
	{
		IsPause = false;
		DoSubEvent(mEvent);
	}

	public override void OnClickIndicator(GameObject kObject)
	{
		base.OnClickIndicator(kObject);

		if (mEvent == SubEvent.ClickCashShop)
			mEvent = SubEvent.ClickBuy;
		else if (mEvent == SubEvent.ClickBuy)
			mEvent = SubEvent.ClickAccept;
		else if (mEvent == SubEvent.ClickAccept)
			mEvent = SubEvent.WaitResult;
		else
			return;

		DoSubEvent(mEvent);
	}

	public override void OnCompleteEffect()
	{
		base.OnCompleteEffect();

		if (mEvent == SubEvent.WaitResult)
		{
			EndTutorial(true);
		}
	}

	private void DoSubEvent(SubEvent eEvent)
	{
		UIButtonMessage.ListEnableBtn = null;
		Parent.Obj_Background.gameObject.SetActive(false);
		Parent.HideTalkBox();

		GameObject kBtn = null;
		if (eEvent == SubEvent.ClickCashShop)
		{
			kBtn = Parent.BtnList.BtnCashshop;
		}
		else if (eEvent == SubEvent.ClickBuy)
		{
			if (CashShopViewController.Instance != null && CashShopViewController.Instance.List_HeroShop != null)
			{
				ZenShopBtnView kView = CashShopViewController.Instance.List_HeroShop.Find(x => x != null && x.ShopIndex == Parent.BuyableShopIndex);
				if (kView != null && kView.Msg != null)
					kBtn = kView.Msg.gameObject;
			}
		}
		else if (eEvent == SubEvent.ClickAccept)
		{
			CashShopBuyPanelView kPanel = Object.FindObjectOfType<CashShopBuyPanelView>();
			if (kPanel != null && kPanel.Msg_BuyRequest != null)
				kBtn = kPanel.Msg_BuyRequest.gameObject;
		}
		else if (eEvent == SubEvent.WaitResult)
		{
			Parent.HideIndicator();
			return;
		}

		if (kBtn != null)
		{
			Parent.ShowIndicator(kBtn.transform, MainTutorial.IndicatorType.TopToDown, new Vector3(0f, 30f, 0f), 0f, false, true);
			UIButtonMessage.ListEnableBtn = kBtn;
		}
	}
}
