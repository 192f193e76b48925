/*
 * Drives the daily, weekly and monthly mission-total panel: it shows each period's progress bar
 * and count, fills each period's bonus reward icon and name from the quest reward table, and gates
 * the bonus claim buttons. SetttingMissionBonusQuestIndex stores three quest reward indices and at
 * once renders the three reward slots from them. The three progress setters are called separately
 * with current and maximum counts. A claim button first marks that bonus as the selected mission
 * on the mission view controller, then runs capacity checks, and sends the reward request through
 * QuestManager only when all of them pass. After a reward arrives, OnMissionEffectItem or
 * OnMissionEffectHero refreshes the mission controller and plays the gift box or hero result
 * effect.
 */
using UnityEngine;

// 미션뷰
public class MissionTotalDataView : MonoBehaviour
{
	bool				IsServerRequest = false;

	/// <summary>
	/// Start overwrites this with the instance held by TownMaster, so any inspector assignment is
	/// replaced. The claim and effect methods dereference it and so expect Start to have run first.
	/// </summary>
	public MissionViewController _MissionViewController;

	#region 미션 Total 일
	public UISlider		Slider_MissionProgressDay;
	/// <summary>
	/// Icon of the daily bonus slot; DayRewardBonusSetting rewrites its atlas and sprite name to
	/// match the reward row.
	/// </summary>
	public UISprite		Spr_RewardTotalImageDay;
	public UILabel		Label_RewardTotalCountDay;
	public UILabel		Label_TotalDay;
	public UILabel		Label_RewardItemNameDay;
	public UIImageButton ImageButton_Day;
	public UILabel		Label_ButtonDay;
	#endregion

	#region 미션 Total 주
	public UISlider		Slider_MissionProgressWeek;
	public UISprite		Spr_RewardTotalImageWeek;
	public UILabel		Label_RewardTotalCountWeek;
	public UILabel		Label_TotalWeek;
	public UILabel		Label_RewardItemNameWeek;
	public UIImageButton ImageButton_Week;
	public UILabel		Label_ButtonWeek;	
	#endregion

	#region 미션 Total 월
	public UISlider		Slider_MissionProgressMonth;
	public UISprite		Spr_RewardTotalImageMonth;
	public UILabel		Label_RewardTotalCountMonth;
	public UILabel		Label_TotalMonth;
	public UILabel		Label_ButtonMonth;
	public UILabel		Label_RewardItemNameMonth;
	public UIImageButton ImageButton_Month;
	#endregion

	/// <summary>
	/// Quest reward table indices for the three bonus slots. SetttingMissionBonusQuestIndex is the
	/// only writer, and each one is read by its matching reward setting method.
	/// </summary>
	int dayMissionBonusIndex;
	int weekMissionBonusIndex;
	int monthMissionBonusIndex;

	#region 공용 스프라이트
	/// <summary>
	/// Template sprites. The reward setters copy their atlas and sprite name into a slot icon, so
	/// they must already point at the gold, mana stone, soul and crystal images.
	/// </summary>
	public UISprite Spr_Gold;
	public UISprite Spr_ManaStone;
	public UISprite Spr_Soul;
	public UISprite Spr_Crystal;
	#endregion

	public GameObject Obj_GetBonusRewardGiftBox;
	public GameObject Obj_GetBonusRewardItem;
	/// <summary>
	/// OnMissionEffectItem resets and plays only elements 0 and 1 of each array, so each array
	/// needs at least two entries.
	/// </summary>
	public TweenColor[] TweenColor_GetBonusRewardGiftBox1;
	public TweenColor[] TweenColor_GetBonusRewardGiftBox2;
	public TweenPosition TweenPos_Button;
	public TweenScale Tween_ItemScale;
	public Animation EffectEffectAni;
	public UISprite		Spr_BonusItemImage;
	public UILabel		Label_BonusItemName;
		
	/// <summary>
	/// OnMissionEffectHero shows a hero through GetSpecialItem_1 when the hero's class is 3 or
	/// higher, and through GetNormalItem_1 otherwise.
	/// </summary>
	public GetActionResultView GetNormalItem_1;		//1개짜리
	public GetActionResultView GetSpecialItem_1;	//1개짜리

	void Start ()
	{
		_MissionViewController = TownMaster.Instance._MissionViewController; 
	}
	
	#region 뷰 초기화
	
	/// <summary>
	/// 게임 뷰 초기화
	/// </summary>
	public void InitGameView()
	{
		IsServerRequest = false;
	}

	#endregion
	
	#region 보상 셋팅

	/// <summary>
	/// 보상 셋팅 - index값들
	/// </summary>
	public void SetttingMissionBonusQuestIndex(int dayIndex , int weekIndex , int  monthIndex)
	{
		// These are stored before the three setters run because each setter reads its index from
		// these fields rather than from parameters.
		dayMissionBonusIndex = (int)dayIndex;
		weekMissionBonusIndex = (int)weekIndex;
		monthMissionBonusIndex = (int)monthIndex;

		DayRewardBonusSetting();
		WeekRewardBonusSetting();
		MonthRewardBonusSetting();
	}	

	#endregion

	#region 미션 토탈 데이터 셋팅
	/// <summary>
	/// 미션 토탈 데이터 - 일
	/// </summary>
	public void SetttingMissionTotalDataDay(int currentCount, int maxCount)
	{
		// Float division gives the fill fraction. For example, 3 of 10 gives 0.3 and the label "3
		// / [C0F000]10", where the bracketed NGUI color tag colors the maximum. A maxCount of 0
		// yields NaN or infinity rather than an exception.
		Slider_MissionProgressDay.sliderValue = (float)((float)currentCount/(float)maxCount);
		Label_TotalDay.text = currentCount.ToString() + " / [C0F000]" + maxCount.ToString() ;
	}
	
	/// <summary>
	/// 미션 주간 토탈 데이터
	/// </summary>
	public void SetttingMissionTotalDataWeek(int currentCount, int maxCount)
	{
		// Same computation as the daily setter; for example, 7 of 7 gives a full bar of 1.0.
		Slider_MissionProgressWeek.sliderValue = (float)((float)currentCount/(float)maxCount);
		Label_TotalWeek.text = currentCount.ToString() + " / [C0F000]" + maxCount.ToString() ;
	}
	
	/// <summary>
	/// 미션 월간 토탈 데이터
	/// </summary>
	public void SetttingMissionTotalDataMonth(int currentCount, int maxCount)
	{
		// Same computation as the daily setter, applied to the monthly bar and label.
		Slider_MissionProgressMonth.sliderValue = (float)((float)currentCount/(float)maxCount);
		Label_TotalMonth.text = currentCount.ToString() + " / [C0F000]" + maxCount.ToString() ;
	}
	#endregion

	/// <summary>
	/// 보상값 - 일일 미션
	/// </summary>
	void DayRewardBonusSetting()
	{
		// With no reward row for the index, the method returns without touching the slot, so the
		// slot keeps whatever it showed before.
		TBL.WD_Quest.QuestReward.Values TableData = TableManager.GetQuestReward(dayMissionBonusIndex);
		if(TableData == null)
			return;

		// The branches are not exclusive. Each matching one overwrites the icon and label, so the
		// last match wins in the order gold, mana stone, soul, cash, item, drop box. A row with
		// Reward_Gold 1000 and Reward_Item 5 ends up showing the item. Currency fields use -1 for
		// none.
		if(TableData.Reward_Gold != -1)
		{
			Spr_RewardTotalImageDay.atlas = Spr_Gold.atlas;
			Spr_RewardTotalImageDay.spriteName = Spr_Gold.spriteName;
			Label_RewardItemNameDay.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Gold);
		}
		
		if(TableData.Reward_ManaStone != -1)
		{
			Spr_RewardTotalImageDay.atlas = Spr_ManaStone.atlas;
			Spr_RewardTotalImageDay.spriteName = Spr_ManaStone.spriteName;
			Label_RewardItemNameDay.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_ManaStone);
		}
		
		if(TableData.Reward_Soul != -1)
		{
			Spr_RewardTotalImageDay.atlas = Spr_Soul.atlas;
			Spr_RewardTotalImageDay.spriteName = Spr_Soul.spriteName;
			Label_RewardItemNameDay.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Soul);
		}
		
		if(TableData.Reward_Cash != -1)
		{
			Spr_RewardTotalImageDay.atlas = Spr_Crystal.atlas;
			Spr_RewardTotalImageDay.spriteName =  Spr_Crystal.spriteName;
			Label_RewardItemNameDay.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Cash);
		}
		
		//아이템테이블에서 아이템 정보 랜더링 셋팅
		if(TableData.Reward_Item > 0)
		{
			// The item code is read again from the table's map by index rather than from
			// TableData. If the item table has no entry for it, the method returns, and that also
			// skips the drop box branch.
			int _ItemCode = TBL.WD_Quest.QuestReward.map[dayMissionBonusIndex].Reward_Item;
			if(TableManager.GetItemInfoByIndex(_ItemCode) == null)
				return;

			// The atlas is loaded by name from bundle resources under the "Atlases/" prefix.
			Spr_RewardTotalImageDay.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(_ItemCode).AtlasName , typeof(UIAtlas)) as UIAtlas;
			Spr_RewardTotalImageDay.spriteName = TableManager.GetItemInfoByIndex(_ItemCode).SpriteName;
			Label_RewardItemNameDay.text = TableManager.GetItemName(_ItemCode);
		}
		
		// A drop box reward shows the item named by the mail box table entry it points to. Nothing
		// changes when that mail box row is missing.
		if(TableData.Reward_DropBox_Index != -1)
		{
			if(TBL.WD_Quest.QuestReward.map[dayMissionBonusIndex] != null)
			{
				int _mailBoxIndex = TBL.WD_Quest.QuestReward.map[dayMissionBonusIndex].Reward_DropBox_Index;
				// 메일함에서 정보 랜더링 셋팅
				if(TableManager.GetMailBox(_mailBoxIndex) != null)
				{
					int targetItemCode = TableManager.GetMailBox(_mailBoxIndex).ItemIndex;
					// The atlas, sprite and name all come from the item info of the mail box
					// entry's ItemIndex.
					Spr_RewardTotalImageDay.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(targetItemCode).AtlasName , typeof(UIAtlas)) as UIAtlas;
					Spr_RewardTotalImageDay.spriteName = TableManager.GetItemInfoByIndex(targetItemCode).SpriteName;
					Label_RewardItemNameDay.text = TableManager.GetItemName(TableManager.GetItemInfoByIndex(targetItemCode).ItemIndex);
				}
			}
		}
	}

	/// <summary>
	/// 보상값 - 주간 미션
	/// </summary>
	void WeekRewardBonusSetting()
	{
		// Mirrors DayRewardBonusSetting for the weekly slot, with the same last-match-wins order.
		TBL.WD_Quest.QuestReward.Values TableData = TableManager.GetQuestReward(weekMissionBonusIndex);
		if(TableData == null)
			return;

		if(TableData.Reward_Gold != -1)
		{
			Spr_RewardTotalImageWeek.atlas = Spr_Gold.atlas;
			Spr_RewardTotalImageWeek.spriteName = Spr_Gold.spriteName;
			Label_RewardItemNameWeek.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Gold);
		}
		
		if(TableData.Reward_ManaStone != -1)
		{
			Spr_RewardTotalImageWeek.atlas = Spr_ManaStone.atlas;
			Spr_RewardTotalImageWeek.spriteName = Spr_ManaStone.spriteName;
			Label_RewardItemNameWeek.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_ManaStone);
		}
		
		if(TableData.Reward_Soul != -1)
		{
			Spr_RewardTotalImageWeek.atlas = Spr_Soul.atlas;
			Spr_RewardTotalImageWeek.spriteName = Spr_Soul.spriteName;
			Label_RewardItemNameWeek.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Soul);
		}
		
		if(TableData.Reward_Cash != -1)
		{
			Spr_RewardTotalImageWeek.atlas = Spr_Crystal.atlas;
			Spr_RewardTotalImageWeek.spriteName =  Spr_Crystal.spriteName;
			Label_RewardItemNameWeek.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Cash);
		}
		
		// Item rewards are recognised by a positive code, unlike the -1 marker used by the other
		// reward fields.
		if(TableData.Reward_Item > 0)
		{
			int _ItemCode = TBL.WD_Quest.QuestReward.map[weekMissionBonusIndex].Reward_Item;
			Spr_RewardTotalImageWeek.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(_ItemCode).AtlasName , typeof(UIAtlas)) as UIAtlas;
			Spr_RewardTotalImageWeek.spriteName = TableManager.GetItemInfoByIndex(_ItemCode).SpriteName;
			Label_RewardItemNameWeek.text = TableManager.GetItemName(_ItemCode);
		}
		
		if(TableData.Reward_DropBox_Index != -1)
		{
			if(TBL.WD_Quest.QuestReward.map[weekMissionBonusIndex] != null)
			{
				int _mailBoxIndex = TBL.WD_Quest.QuestReward.map[weekMissionBonusIndex].Reward_DropBox_Index;
				
				// 메일함에서 정보 랜더링 셋팅
				if(TableManager.GetMailBox(_mailBoxIndex) != null)
				{
					int _itemCode = TableManager.GetMailBox(_mailBoxIndex).ItemIndex;
					Spr_RewardTotalImageWeek.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(_itemCode).AtlasName , typeof(UIAtlas)) as UIAtlas;
					Spr_RewardTotalImageWeek.spriteName = TableManager.GetItemInfoByIndex(_itemCode).SpriteName;
					Label_RewardItemNameWeek.text = TableManager.GetItemName(TableManager.GetItemInfoByIndex(_itemCode).ItemIndex);
				}
			}
		}
	}

	/// <summary>
	/// 보상값 - 월간 미션
	/// </summary>
	void MonthRewardBonusSetting()
	{
		// The monthly slot follows the same order as the daily and weekly setters. Here a missing
		// map entry or mail box row returns from the whole method instead of skipping one block.
		TBL.WD_Quest.QuestReward.Values TableData = TableManager.GetQuestReward(monthMissionBonusIndex);
		if(TableData == null)
			return;

		if(TableData.Reward_Gold != -1)
		{
			Spr_RewardTotalImageMonth.atlas = Spr_Gold.atlas;
			Spr_RewardTotalImageMonth.spriteName = Spr_Gold.spriteName;
			Label_RewardItemNameMonth.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Gold);
		}
		
		if(TableData.Reward_ManaStone != -1)
		{
			Spr_RewardTotalImageMonth.atlas = Spr_ManaStone.atlas;
			Spr_RewardTotalImageMonth.spriteName = Spr_ManaStone.spriteName;
			Label_RewardItemNameMonth.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_ManaStone);
		}
		
		if(TableData.Reward_Soul != -1)
		{
			Spr_RewardTotalImageMonth.atlas = Spr_Soul.atlas;
			Spr_RewardTotalImageMonth.spriteName = Spr_Soul.spriteName;
			Label_RewardItemNameMonth.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Soul);
		}
		
		if(TableData.Reward_Cash != -1)
		{
			Spr_RewardTotalImageMonth.atlas = Spr_Crystal.atlas;
			Spr_RewardTotalImageMonth.spriteName =  Spr_Crystal.spriteName;
			Label_RewardItemNameMonth.text = TownMaster.Instance.NumberFormatConverter(TableData.Reward_Cash);
		}
		
		if(TableData.Reward_Item > 0)
		{
			if(TBL.WD_Quest.QuestReward.map[monthMissionBonusIndex] == null)
				return;

			int _ItemCode = TBL.WD_Quest.QuestReward.map[monthMissionBonusIndex].Reward_Item;
			
			Spr_RewardTotalImageMonth.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(_ItemCode).AtlasName , typeof(UIAtlas)) as UIAtlas;
			Spr_RewardTotalImageMonth.spriteName = TableManager.GetItemInfoByIndex(_ItemCode).SpriteName;
			Label_RewardItemNameMonth.text = TableManager.GetItemName(_ItemCode);
		}
		
		if(TableData.Reward_DropBox_Index != -1)
		{
			if(TBL.WD_Quest.QuestReward.map[monthMissionBonusIndex] == null)
				return;
			
			int _mailBoxIndex = TBL.WD_Quest.QuestReward.map[monthMissionBonusIndex].Reward_DropBox_Index;
			
			// 메일함에서 정보 랜더링 셋팅
			if(TableManager.GetMailBox(_mailBoxIndex) == null) return;
			
			int targetItemCode = TableManager.GetMailBox(_mailBoxIndex).ItemIndex;
			Spr_RewardTotalImageMonth.atlas = BundleResources.Load("Atlases/" + TableManager.GetItemInfoByIndex(targetItemCode).AtlasName , typeof(UIAtlas)) as UIAtlas;
			Spr_RewardTotalImageMonth.spriteName = TableManager.GetItemInfoByIndex(targetItemCode).SpriteName;
			Label_RewardItemNameMonth.text = TableManager.GetItemName(TableManager.GetItemInfoByIndex(targetItemCode).ItemIndex);
		}
	}

	#region 버튼 클릭 Func
	/// <summary>
	/// 버튼클릭 - 이벤트 보상받기 (일)
	/// </summary>
	public void ReqRewardDayMissionBonus()
	{
		// The daily bonus is marked as the selected mission before any check, so it stays selected
		// even when a check below stops the request.
		_MissionViewController.SettingSelectMyMissionInfo(QuestManager.Instance.MyQuestDayBonus);

		// Each check reads the reward row again. On failure it opens a notice window and returns
		// without sending; for example, GetRemainGold of 500 against a Reward_Gold of 1000 stops
		// here. Checks run in the order gold, mana stone, soul, item space, hero space, so only
		// the first failure is reported.
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Gold != -1)
			if(UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Gold)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
				return;
			}
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_ManaStone != -1)
			if(UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_ManaStone)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
				return;
			}
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Soul != -1)
			if(UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Soul)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
				return;
			}

		// 아이템 공간있는지 체크
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_Item != -1)
			if(UserDataManager.Instance.GetRemainItem() < 1)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
				return;
			}
		// 영웅을 얻을 공간 있는지 체크
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestDayBonus.m_QuestIndex).Reward_DropBox_Index != -1)
			if(UserDataManager.Instance.GetMyHeroCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001085), TableManager.GetETCString(350001223));
				return;
			}

		// Reached only when every applicable check has passed.
		QuestManager.Instance.ReqRewardMissionBonus(QuestManager.Instance.MyQuestDayBonus);

	}

	/// <summary>
	/// 버튼클릭 - 이벤트 보상받기 (주)
	/// </summary>
	public void ReqRewardWeekMissionBonus()
	{
		// Same sequence as the daily claim, applied to the weekly bonus quest.
		_MissionViewController.SettingSelectMyMissionInfo(QuestManager.Instance.MyQuestWeekBonus);

		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_Gold != -1)
			if(UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_Gold)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
				return;
			}
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_ManaStone != -1)
			if(UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_ManaStone)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
				return;
			}
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_Soul != -1)
			if(UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_Soul)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
				return;
			}

		// 아이템 공간있는지 체크
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_Item != -1)
			if(UserDataManager.Instance.GetRemainItem() < 1)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
				return;
			}
		// 영웅을 얻을 공간 있는지 체크
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestWeekBonus.m_QuestIndex).Reward_DropBox_Index != -1)
			if(UserDataManager.Instance.GetMyHeroCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001085), TableManager.GetETCString(350001223));
				return;
			}

		QuestManager.Instance.ReqRewardMissionBonus(QuestManager.Instance.MyQuestWeekBonus);
	}

	/// <summary>
	/// 버튼클릭 - 이벤트 보상받기 (월)
	/// </summary>
	public void ReqRewardMonthMissionBonus()
	{
		// Same sequence as the daily claim, applied to the monthly bonus quest.
		_MissionViewController.SettingSelectMyMissionInfo(QuestManager.Instance.MyQuestMonthBonus);
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_Gold != -1)
			if(UserDataManager.Instance.GetRemainGold() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_Gold)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001311), TableManager.GetETCString(350001312));
				return;
			}
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_ManaStone != -1)
			if(UserDataManager.Instance.GetRemainManaStone() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_ManaStone)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001313), TableManager.GetETCString(350001314));
				return;
			}
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_Soul != -1)
			if(UserDataManager.Instance.GetRemainSoul() < TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_Soul)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001283), TableManager.GetETCString(350001284));
				return;
			}
		// 아이템 공간있는지 체크
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_Item != -1)
			if(UserDataManager.Instance.GetRemainItem() < 1)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001086), TableManager.GetETCString(350001315));
				return;
			}
		// 영웅을 얻을 공간 있는지 체크
		if(TableManager.GetQuestReward(QuestManager.Instance.MyQuestMonthBonus.m_QuestIndex).Reward_DropBox_Index != -1)
			if(UserDataManager.Instance.GetMyHeroCount() >= TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_HEROGET_MAXCOUNT).GlobalTypeValue)
			{
				_MissionViewController.OnNoticeWindow( TableManager.GetETCString(350001085), TableManager.GetETCString(350001223));
				return;
			}

		QuestManager.Instance.ReqRewardMissionBonus(QuestManager.Instance.MyQuestMonthBonus);
	}
	#endregion

	/// <summary>
	/// Zeroes the controller's three progress values before refreshing its list, progress and user
	/// data. It then shows the granted item in the gift box with the item object hidden.
	/// OnFinishBonusEffect reveals the item and CloseItemEffect hides the box.
	/// </summary>
	public void OnMissionEffectItem(int itemIndex)
	{
		_MissionViewController.dayProgress = 0;
		_MissionViewController.weekProgress = 0;
		_MissionViewController.monthProgress = 0;
		_MissionViewController.SettingMissionList();
		_MissionViewController.CheckMissionProgress();
		_MissionViewController.UserDataSetting();	

		TownMaster.Instance.SetSpriteImage(ref Spr_BonusItemImage , TableManager.GetItemBase(itemIndex).SpriteName , TableManager.GetItemBase(itemIndex).AtlasName);
		Label_BonusItemName.text = TableManager.GetItemName(itemIndex);
		Obj_GetBonusRewardGiftBox.SetActive(true);
		Obj_GetBonusRewardItem.SetActive(false);

		// Each tween is reset and the animation rewound before playing, so a repeat claim starts
		// the effect from the beginning.
		Tween_ItemScale.Reset();
		Tween_ItemScale.Play(true);

		TweenColor_GetBonusRewardGiftBox1[0].Reset();
		TweenColor_GetBonusRewardGiftBox1[1].Reset();
		TweenColor_GetBonusRewardGiftBox2[0].Reset();
		TweenColor_GetBonusRewardGiftBox2[1].Reset();

		TweenColor_GetBonusRewardGiftBox1[0].Play(true);
		TweenColor_GetBonusRewardGiftBox1[1].Play(true);
		TweenColor_GetBonusRewardGiftBox2[0].Play(true);
		TweenColor_GetBonusRewardGiftBox2[1].Play(true);

		TweenPos_Button.Reset();
		TweenPos_Button.Play(true);

		EffectEffectAni.Rewind();
		EffectEffectAni.Play();
	}

	/// <summary>
	/// Reveals the item inside the gift box, completing the sequence begun in OnMissionEffectItem.
	/// </summary>
	public void OnFinishBonusEffect()
	{
		Obj_GetBonusRewardItem.SetActive(true);
	}

	/// <summary>
	/// Hides the gift box and clears the global back-button lock.
	/// </summary>
	public void CloseItemEffect()
	{
		Obj_GetBonusRewardGiftBox.SetActive(false);
		GlobalData.Instance.BackButtonLock = false;
	}

	/// <summary>
	/// Runs the same controller refresh as OnMissionEffectItem, then picks the result view by hero
	/// class. Class 3 or higher uses the special view, so a class 2 hero goes to the normal one.
	/// </summary>
	public void OnMissionEffectHero(WD_Struct.HeroInfo _HeroInfo)
	{
		_MissionViewController.dayProgress = 0;
		_MissionViewController.weekProgress = 0;
		_MissionViewController.monthProgress = 0;
		_MissionViewController.SettingMissionList();
		_MissionViewController.CheckMissionProgress();
		_MissionViewController.UserDataSetting();

		if(TableManager.GetHeroBase(_HeroInfo.m_nUnitIndex).Class >= 3)
		{
			GetSpecialItem_1.SettingHeroData(_HeroInfo, false);
			GetSpecialItem_1.Open();
			GetSpecialItem_1.PlayCustomEffect();
		}
		else
		{
			GetNormalItem_1.SettingHeroData(_HeroInfo, false);
			GetNormalItem_1.Open();
			GetNormalItem_1.PlayCustomEffect();
		}
	}

}
