/*
 * Drives the stage-entry panel: it fills in the stage title, difficulty, key cost, clear state and
 * rewards, builds a list of heroes that can be rented, and sends the enter-stage request. SetData
 * must run before OnClick_EnterStage, because the click reads the stage index, difficulty and XML
 * names that SetData stores. SettingRentableFriendInfo makes one list entry for each built-in
 * table hero and one for each made friend, then names each entry so that string order gives the
 * display order. SortClass and SortLevel rename the same entries with new sort keys and reposition
 * the grid. The tooltip handlers read the three reward slots that SetData filled.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using GameCore;

public class StageEnterUIViewController : MonoBehaviour
{
    public UILabel Label_Title;
    public UILabel Label_Contents;
	public UILabel Label_Help;

    public UILabel Label_RewardTitle;
    public UILabel Label_RewardGold;
    public UILabel Label_RewardManastone;
    public UILabel Label_RewardSoul;
    
    public UILabel Label_UseCount;

    public UIDraggablePanel Draggable_FriendList;
    public UIGrid Grid_FriendList;
    public GameObject Prefab_FriendList;
	public UICheckbox Tap_SortClass;
	public UICheckbox Tap_SortLevel;
	public UISprite SortClassArrow;
	public UISprite SortLevelArrow;

	public GameObject Obj_ClearEffect;
	public GameObject Obj_Clear;
	public GameObject Obj_NotClear;

	public UILabel	Label_FirstClearMag;

	public GameObject Obj_FirstStageClearReward;

	public UISprite  Spr_FirstStageClearRewardImg;

	public UILabel	 Label_FirstStageClearRewardName;

	/// <summary>
	/// True when the class tab was the last sort applied and false after a level sort. SortClass
	/// and SortLevel only flip their own direction when their tab is already active.
	/// </summary>
	private bool isButtonClass = true;
	/// <summary>
	/// Level sort direction. True means higher levels come first, shown by an arrow at 270 degrees.
	/// </summary>
	private bool isSortLevelDes = true;
	/// <summary>
	/// Class sort direction. True makes the key 999 minus the class and shows the arrow at 270
	/// degrees.
	/// </summary>
	private bool isSortClassDes = false;

	/// <summary>
	/// Guards against sending the enter request twice. OnClick_EnterStage sets it and OnEnable
	/// clears it, so a reopened panel can send again.
	/// </summary>
	[System.NonSerialized] [HideInInspector]
	public bool IsRequestEnter = false;

	/// <summary>
	/// Stage index, difficulty and XML names are stored by SetData and later passed to
	/// ReqEnterStage when the player taps enter.
	/// </summary>
	[HideInInspector]
    public int StageIndex;
	[HideInInspector]
    public string StageXML = string.Empty;
	[HideInInspector]
    public string StageTriggerXML = string.Empty;

	[HideInInspector]
	public int StageDropBox = 0;

	[HideInInspector]
    public WD_Define.STAGE_LEVEL_TYPE StageLevel;

	/// <summary>
	/// Three fixed reward slots. SetData fills them in order, and OnTooltipItem1 to 3 read slots 0
	/// to 2, where a RewardItemIndex of -1 marks an empty slot.
	/// </summary>
	public StageAddRewardItemInfo[] stageAddRewardInfos = new StageAddRewardItemInfo[3];

	public UIImageButton	ImageBtn_EnterStage;

	public GameObject		Obj_PveGuide;

	public UILabel Label_NowRentHeroCount;
	public UILabel Label_MaxRentHeroCount;

	/// <summary>
	/// Entries created by SettingRentableFriendInfo. This list owns them: each rebuild destroys the
	/// old GameObjects before it clears the list.
	/// </summary>
	public List<RentFriendHeroListItemView> RentFriendHeroLists = new List<RentFriendHeroListItemView>();

    /// <summary>
    /// Hides a guide that may already be assigned in the inspector, so the panel never opens with
    /// it showing.
    /// </summary>
    void Start()
    {
		ClosePVEGuide();
    }

	/// <summary>
	/// Scrolls the friend list back to the top each time the panel is shown. It also clears the
	/// request guard so entering can be tried again.
	/// </summary>
	void OnEnable()
	{
		if(null != Draggable_FriendList)
		{
			Draggable_FriendList.ResetPosition();
		}

		IsRequestEnter = false;
	}

	/// <summary>
	/// Restores the default sort state and arrow rotation, then rebuilds the list. Entries keep the
	/// selection-based names from SettingRentableFriendInfo until SortClass or SortLevel is called.
	/// </summary>
	public void InitTap()
	{
		if(this.Tap_SortClass != null)
			this.Tap_SortClass.isChecked = true;

		this.isButtonClass = true;
		this.isSortClassDes = false;
		this.isSortLevelDes = true;
		SortClassArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);
		SortLevelArrow.transform.localRotation = Quaternion.Euler(0, 0, 270);

		SettingRentableFriendInfo();
	}

	/// <summary>
	/// During a tutorial the guide is never shown. The guide prefab is loaded and instantiated only
	/// on first use, then reused.
	/// </summary>
	public void OpenPVEGuide()
	{
		if (GlobalData.Instance.IsTutorialPlaying) {
			return;
		}

		if(Obj_PveGuide == null)
		{
			GameObject PvEGuidePopup = BundleResources.Load("Prefab/GUI/Town/PVEGuide") as GameObject;
			if(PvEGuidePopup != null)
			{
				Obj_PveGuide = Instantiate(PvEGuidePopup) as GameObject;
				Obj_PveGuide.transform.parent = transform;
				// Places the guide below the panel and in front of it on z, relative to this
				// panel.
				Obj_PveGuide.transform.transform.localPosition = new Vector3(0, -320, -100);
				Obj_PveGuide.transform.localScale = Vector3.one;

				// Sends back-button clicks inside the guide to BackButtonManager and every other
				// button message to this panel, so handlers such as ClosePVEGuide here receive the
				// clicks.
				UIButtonMessage[] messages = Obj_PveGuide.GetComponentsInChildren<UIButtonMessage>();
				for (int i = 0; i < messages.Length; ++i)
				{
					if (messages[i] is UIButtonMessageBackButton)
					{
						messages[i].target = BackButtonManager.Instance.gameObject;
					}
					else
					{
						messages[i].target = this.gameObject;
					}
				}
			}
		}

		if(Obj_PveGuide != null)
		{
			Obj_PveGuide.SetActive(true);
			// Each open registers ClosePVEGuide with the back-button stack, so the device back key
			// hides the guide.
			BackButtonManager.Instance.AddBackMessage(this.gameObject, "ClosePVEGuide");
		}
	}

	public void ClosePVEGuide()
	{
		if(Obj_PveGuide != null)
		{
			Obj_PveGuide.SetActive(false);
		}
	}
	/// <summary>
	/// Fills every stage-info widget for one stage and difficulty. The stored fields feed
	/// OnClick_EnterStage, and the reward slots feed the tooltip handlers.
	/// </summary>
	public void SetData(int iStageIndex, short sStageTheme, short sStageNumber, string szXMLFile, string szTriggerXML, WD_Define.STAGE_LEVEL_TYPE eLevel)
    {
        StageIndex = iStageIndex;
        StageXML = szXMLFile;
        StageTriggerXML = szTriggerXML;
        StageLevel = eLevel;

		// Left-to-right languages get the world name, the stage number and a colored difficulty
		// suffix, along with the key cost. Persian and RTL layouts only set the raw "theme-number"
		// text, and the key-cost label is left unchanged.
		if(UILanguage.IsPersian() == false && UILanguage.IsRTL() == false)
		{
			Label_Title.text = WorldMapUIViewController.Instance.GetWorldName(sStageTheme) + " " + sStageTheme + "-" + sStageNumber;
			if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
			{
				// The [RRGGBB] tag colors the difficulty word: green for easy, yellow for normal
				// and red for the rest. The word itself comes from the string table.
				Label_Title.text += " : [00FF00]" + TableManager.GetETCString(350001546, eRegionCode.NONE);
				// The key cost is shown as a negative amount, for example a cost of 5 shows as
				// "-5".
				Label_UseCount.text = "-" + TableManager.GetStageKeyCountEasy(iStageIndex);
			}
			else if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
			{
				Label_Title.text += " : [FFFF00]" + TableManager.GetETCString(350001547, eRegionCode.NONE);
				Label_UseCount.text = "-" + TableManager.GetStageKeyCountNormal(iStageIndex);
			}
			else
			{
				Label_Title.text += " : [FF0000]" + TableManager.GetETCString(350001548, eRegionCode.NONE);
				Label_UseCount.text = "-" + TableManager.GetStageKeyCountHard(iStageIndex);
			}
		}
		else
		{
			Label_Title.textOrigin = sStageTheme + "-" + sStageNumber;
		}
        
        Label_Contents.text = WorldMapUIViewController.Instance.GetWorldDesc(sStageTheme);
		// A stage counts as cleared when the player's progress index for that difficulty is at
		// least this stage's index. For example, with easy progress at 12, stage 12 is cleared and
		// stage 13 is not.
		bool bIsClear = true;
		if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY && UserDataManager.Instance.GetUserData().m_nEasyStageIndex < iStageIndex)
			bIsClear = false;
		if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL && UserDataManager.Instance.GetUserData().m_nNormalStageIndex < iStageIndex)
			bIsClear = false;
		if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD && UserDataManager.Instance.GetUserData().m_nHardStageIndex < iStageIndex)
			bIsClear = false;
		Obj_Clear.SetActive(bIsClear);

		// A value of 0 or -1 means this stage has no first-clear reward. Any other value is a
		// mailbox entry whose ItemIndex names the reward item.
		if(TableManager.GetStageFirstClearReward(iStageIndex) != 0 && TableManager.GetStageFirstClearReward(iStageIndex) != -1)
		{
			int nItemIndex = TableManager.GetMailBox(TableManager.GetStageFirstClearReward(iStageIndex)).ItemIndex;
			if(Obj_FirstStageClearReward != null)
				Obj_FirstStageClearReward.SetActive(true);
			if(Spr_FirstStageClearRewardImg != null)
				TownMaster.Instance.SetSpriteImage(ref Spr_FirstStageClearRewardImg, TableManager.GetItemBase(nItemIndex).SpriteName, TableManager.GetItemBase(nItemIndex).AtlasName);
			if(Label_FirstStageClearRewardName != null)
				Label_FirstStageClearRewardName.text = TableManager.GetItemName(nItemIndex);
		}	
		else
		{
			if(Obj_FirstStageClearReward != null)
				Obj_FirstStageClearReward.SetActive(false);
		}

		Label_RewardGold.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetStageRewardGold(iStageIndex));
		Label_RewardManastone.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetStageRewardManaStone(iStageIndex));
		Label_RewardSoul.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetStageRewardSoul(iStageIndex));
		
		// Resets all three slots first so that rewards from a previously shown stage never stay
		// visible. A slot left at -1 makes its tooltip handler return early.
		for(int i=0; i<stageAddRewardInfos.Length; ++i)
		{
			stageAddRewardInfos[i].Spr_RewardItem.enabled = false;
			stageAddRewardInfos[i].Label_RewardItemCount.enabled = false;
			stageAddRewardInfos[i].RewardItemIndex = -1;
		}

		// The three difficulty branches are the same except for which stage table they read. Bonus
		// rewards are checked in the order gold, mana, hero, stone. Each one with an item index
		// above zero and a known item takes the next free slot, so the slots stay packed from slot
		// 0.
		if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
		{
			TBL.WD_Stage.Stage_Easy.Values table = TableManager.GetEasyStage(iStageIndex);
			if (table != null)
			{
				int nCount = 0;
				// For example, if there is no gold bonus but there is a mana bonus, mana takes
				// slot 0 and the next bonus found takes slot 1.
				if(table.BounsGold_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsGold_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = true;
						stageAddRewardInfos[nCount].Label_RewardItemCount.text = TownMaster.Instance.NumberFormatConverter(table.Bouns_Gold);
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = table.Bouns_Gold;
						// Kind 0 (gold) and kind 1 (mana) show a count label and later open the
						// resource tooltip with that count. Kind 2 (hero) and kind 3 (stone) hide
						// the label, use a count of 1 and open the item tooltip.
						stageAddRewardInfos[nCount].RewardItemKind = 0;
						++nCount;
					}
				}

				if(table.BounsMana_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsMana_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = true;
						stageAddRewardInfos[nCount].Label_RewardItemCount.text = TownMaster.Instance.NumberFormatConverter(table.Bouns_Manastone);
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = table.Bouns_Manastone;
						stageAddRewardInfos[nCount].RewardItemKind = 1;
						++nCount;
					}
				}

				if(table.BounsHero_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsHero_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = false;
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = 1;
						stageAddRewardInfos[nCount].RewardItemKind = 2;
						++nCount;
					}
				}

				if(table.BounsStone_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsStone_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = false;
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = 1;
						stageAddRewardInfos[nCount].RewardItemKind = 3;
						++nCount;
					}
				}
			}
		}
		else if (eLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
		{
			TBL.WD_Stage.Stage_Normal.Values table = TableManager.GetNormalStage(iStageIndex);
			if (table != null)
			{
				int nCount = 0;
				if(table.BounsGold_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsGold_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = true;
						stageAddRewardInfos[nCount].Label_RewardItemCount.text = TownMaster.Instance.NumberFormatConverter(table.Bouns_Gold);
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = table.Bouns_Gold;
						stageAddRewardInfos[nCount].RewardItemKind = 0;
						++nCount;
					}
				}

				if(table.BounsMana_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsMana_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = true;
						stageAddRewardInfos[nCount].Label_RewardItemCount.text = TownMaster.Instance.NumberFormatConverter(table.Bouns_Manastone);
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = table.Bouns_Manastone;
						stageAddRewardInfos[nCount].RewardItemKind = 1;
						++nCount;
					}
				}

				if(table.BounsHero_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsHero_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = false;
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = 1;
						stageAddRewardInfos[nCount].RewardItemKind = 2;
						++nCount;
					}
				}

				if(table.BounsStone_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsStone_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = false;
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = 1;
						stageAddRewardInfos[nCount].RewardItemKind = 3;
						++nCount;
					}
				}
			}
		}
		else
		{
			TBL.WD_Stage.Stage_Hard.Values table = TableManager.GetHardStage(iStageIndex);
			if (table != null)
			{
				int nCount = 0;
				if(table.BounsGold_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsGold_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = true;
						stageAddRewardInfos[nCount].Label_RewardItemCount.text = TownMaster.Instance.NumberFormatConverter(table.Bouns_Gold);
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = table.Bouns_Gold;
						stageAddRewardInfos[nCount].RewardItemKind = 0;
						++nCount;
					}
				}

				if(table.BounsMana_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsMana_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = true;
						stageAddRewardInfos[nCount].Label_RewardItemCount.text = TownMaster.Instance.NumberFormatConverter(table.Bouns_Manastone);
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = table.Bouns_Manastone;
						stageAddRewardInfos[nCount].RewardItemKind = 1;
						++nCount;
					}
				}

				if(table.BounsHero_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsHero_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = false;
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = 1;
						stageAddRewardInfos[nCount].RewardItemKind = 2;
						++nCount;
					}
				}

				if(table.BounsStone_ItemIndex > 0)
				{
					TBL.WD_Item.ItemInfo.Values tableItem = TableManager.GetItemBase(table.BounsStone_ItemIndex);
					if (tableItem != null)
					{
						stageAddRewardInfos[nCount].Spr_RewardItem.enabled = true;
						stageAddRewardInfos[nCount].Spr_RewardItem.atlas = BundleResources.Load("Atlases/" + tableItem.AtlasName, typeof(UIAtlas)) as UIAtlas;
						stageAddRewardInfos[nCount].Spr_RewardItem.spriteName = tableItem.SpriteName;
						stageAddRewardInfos[nCount].Label_RewardItemCount.enabled = false;
						stageAddRewardInfos[nCount].RewardItemIndex = tableItem.ItemIndex;
						stageAddRewardInfos[nCount].RewardItemCount = 1;
						stageAddRewardInfos[nCount].RewardItemKind = 3;
						++nCount;
					}
				}
			}
		}

		// Shows the first-clear multiplier prefixed with "*", for example "*2" for a value of 2.
		Label_FirstClearMag.text = "*" + TableManager.GetStageFirstClearRewardMagnification(iStageIndex).ToString();
	}

	/// <summary>
	/// Opens the tooltip for reward slot 0 at the touch point. Gold and mana use the resource
	/// tooltip with the amount, and other kinds use the item tooltip.
	/// </summary>
	void OnTooltipItem1()
	{
		if(stageAddRewardInfos[0].RewardItemIndex < 0)
			return;

		if(stageAddRewardInfos[0].RewardItemKind == 0 || stageAddRewardInfos[0].RewardItemKind == 1)
			NewSkillTooltipController.ShowResourceTooltip(stageAddRewardInfos[0].RewardItemIndex, stageAddRewardInfos[0].RewardItemCount, TouchDispatcher.GetTouchPosition(), NewSkillTooltipController.Anchor.Bottom, 30);
		else
			NewSkillTooltipController.ShowItemTooltip(stageAddRewardInfos[0].RewardItemIndex, TouchDispatcher.GetTouchPosition(), NewSkillTooltipController.Anchor.Bottom, 30);
	
		// The check keeps repeated taps from stacking several OffTooltipItem entries on the
		// back-button stack. One back press then closes the tooltip.
		if(BackButtonManager.Instance.IsSameMessage("OffTooltipItem") == false)
			BackButtonManager.Instance.AddBackMessage(gameObject, "OffTooltipItem");
	}
	/// <summary>
	/// Same as OnTooltipItem1, but for reward slot 1.
	/// </summary>
	void OnTooltipItem2()
	{
		if(stageAddRewardInfos[1].RewardItemIndex < 0)
			return;

		if(stageAddRewardInfos[1].RewardItemKind == 0 || stageAddRewardInfos[1].RewardItemKind == 1)
			NewSkillTooltipController.ShowResourceTooltip(stageAddRewardInfos[1].RewardItemIndex, stageAddRewardInfos[1].RewardItemCount, TouchDispatcher.GetTouchPosition(), NewSkillTooltipController.Anchor.Bottom, 30);
		else
			NewSkillTooltipController.ShowItemTooltip(stageAddRewardInfos[1].RewardItemIndex, TouchDispatcher.GetTouchPosition(), NewSkillTooltipController.Anchor.Bottom, 30);
		
		if(BackButtonManager.Instance.IsSameMessage("OffTooltipItem") == false)
			BackButtonManager.Instance.AddBackMessage(gameObject, "OffTooltipItem");
	}
	/// <summary>
	/// Same as OnTooltipItem1, but for reward slot 2.
	/// </summary>
	void OnTooltipItem3()
	{
		if(stageAddRewardInfos[2].RewardItemIndex < 0)
			return;

		if(stageAddRewardInfos[2].RewardItemKind == 0 || stageAddRewardInfos[2].RewardItemKind == 1)
			NewSkillTooltipController.ShowResourceTooltip(stageAddRewardInfos[2].RewardItemIndex, stageAddRewardInfos[2].RewardItemCount, TouchDispatcher.GetTouchPosition(), NewSkillTooltipController.Anchor.Bottom, 30);
		else
			NewSkillTooltipController.ShowItemTooltip(stageAddRewardInfos[2].RewardItemIndex, TouchDispatcher.GetTouchPosition(), NewSkillTooltipController.Anchor.Bottom, 30);
		
		if(BackButtonManager.Instance.IsSameMessage("OffTooltipItem") == false)
			BackButtonManager.Instance.AddBackMessage(gameObject, "OffTooltipItem");
	}

	/// <summary>
	/// Called through the back-button message that the tooltip handlers register.
	/// </summary>
	void OffTooltipItem()
	{
		NewSkillTooltipController.HideTooltip();
	}
	
	/// <summary>
	/// Rebuilds the rent list from scratch. It creates entries for the built-in table heroes first,
	/// then for each made friend, and marks at most one entry as selected through bAlreadySelect.
	/// Each entry's GameObject name starts with a digit that orders it when names are compared as
	/// strings: 0 for the selected table hero, 1 for other table heroes, 2 for the selected friend,
	/// 3 for other friends and 4 for used entries.
	/// </summary>
	public void SettingRentableFriendInfo()
	{
		for(int i=0; i<RentFriendHeroLists.Count; ++i)
			Destroy(RentFriendHeroLists[i].gameObject);
		
		RentFriendHeroLists.Clear();

		// Shows the remaining rents out of three. For example, after one rent the labels read 2
		// and 3.
		Label_NowRentHeroCount.text = (3 - UserDataManager.Instance.MyCommunityInfo.m_nRentFriendHeroCount).ToString();
		Label_MaxRentHeroCount.text = "3";

		bool bMySelect = false;
		bool bAlreadySelect = false;
		byte byRentIDx = 0;
		// byRentIDx counts table rows from 0. Only rows 0, 1 and 2 are checked against the three
		// per-slot rent flags, and later rows stay rentable.
		foreach (TBL.WD_HeroFriend.HeroFriend_Base.Values table in TBL.WD_HeroFriend.HeroFriend_Base.list)
		{
			bMySelect = false;
			GameObject Obj_FriendList = Instantiate((Object)Prefab_FriendList) as GameObject;
			RentFriendHeroListItemView item = Obj_FriendList.GetComponent<RentFriendHeroListItemView>();
			bool bIsRentable = true;

			if(byRentIDx == 0 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_1 == 1)
				bIsRentable = false;
			else if(byRentIDx == 1 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_2 == 1)
				bIsRentable = false;
			else if(byRentIDx == 2 && UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_3 == 1)
				bIsRentable = false;

			// With no current rental, the first rentable table hero becomes the selection. With a
			// current rental, the table hero whose localized name equals the rented nickname is
			// chosen instead.
			if(bIsRentable == true && UserDataManager.Instance.RentHeroFriendInfo == null && bAlreadySelect == false)
			{
				bMySelect = true;
				bAlreadySelect = true;
			}
			else if(bIsRentable == true && UserDataManager.Instance.RentHeroFriendInfo != null && bAlreadySelect == false &&
				UserDataManager.Instance.RentHeroFriendInfo.m_UserNick.CompareTo(TableManager.GetETCString(table.HeroFriendName_Index, eRegionCode.NONE)) == 0)
			{
				bMySelect = true;
				bAlreadySelect = true;
			}
			item.SettingData(table.HeroFriendName_Index, table.HeroIndex, (int)table.HeroLevel, table.HeroGrade, bMySelect, Grid_FriendList.transform, byRentIDx);
			Obj_FriendList.transform.parent = Grid_FriendList.transform;

			Obj_FriendList.transform.localPosition = new Vector3(0,0,0);
			Obj_FriendList.transform.localScale = new Vector3(1,1,1);

			++byRentIDx;

			// Strips any UIPanel the prefab carries, so the entry is drawn by the list's panel
			// rather than its own.
			if(Obj_FriendList.GetComponent<UIPanel>() != null)
				Destroy(Obj_FriendList.GetComponent<UIPanel>());

			string strHeroFriendIndex = string.Empty;
			// Pads single-digit indices to two digits, for example 7 becomes "07", so that "07"
			// sorts before "12" as a string.
			if(table.HeroFriendIndex < 10)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("0");
				stringBuilder.Append(table.HeroFriendIndex);
				strHeroFriendIndex = stringBuilder.ToString();
			}
			else
				strHeroFriendIndex = table.HeroFriendIndex.ToString();

			if(item.IsUsed)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("4_");
				stringBuilder.Append(strHeroFriendIndex);
				stringBuilder.Append("_");
				stringBuilder.Append(table.HeroIndex.ToString());
				item.name = stringBuilder.ToString();
			}
			else if(bMySelect)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("0_");
				stringBuilder.Append(strHeroFriendIndex);
				stringBuilder.Append("_");
				stringBuilder.Append(table.HeroIndex.ToString());
				item.name = stringBuilder.ToString();
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("1_");
				stringBuilder.Append(strHeroFriendIndex);
				stringBuilder.Append("_");
				stringBuilder.Append(table.HeroIndex.ToString());
				item.name = stringBuilder.ToString();
			}

			RentFriendHeroLists.Add(item);
		}
		
		// Only friends in the FRIEND_MADE state get an entry. Their names use a fixed "9_" middle
		// segment followed by the friend's leader hero index.
		for(int i=0; i<UserDataManager.Instance.MyFriendList.elementVector.Count; ++i)
		{
			bMySelect = false;

			if(UserDataManager.Instance.MyFriendList.elementVector[i].m_eState != WD_Define.FRIEND_STATE.FRIEND_MADE)
				continue;

			GameObject Obj_FriendList = Instantiate((Object)Prefab_FriendList) as GameObject;
			RentFriendHeroListItemView item = Obj_FriendList.GetComponent<RentFriendHeroListItemView>();

			bool bIsRentable = true;

			if(UserDataManager.Instance.MyFriendList.elementVector[i].m_bHeroRent == 1)
				bIsRentable = false;

			// The selection carries over from the table loop. A friend can only be selected if no
			// table hero was already chosen. It is chosen either by matching the current rental by
			// reference or, with no rental, by being the first friend whose m_bHeroRent is not 0.
			if(bAlreadySelect == false)
			{
				if(UserDataManager.Instance.RentHeroFriendInfo != null)
				{
					if(UserDataManager.Instance.RentHeroFriendInfo == UserDataManager.Instance.MyFriendList.elementVector[i])
					{
						bAlreadySelect = true;
						bMySelect = true;
					}
				}
				else
				{
					if (UserDataManager.Instance.MyFriendList.elementVector[i].m_bHeroRent != 0)
					{
						bAlreadySelect = true;
						bMySelect = true;
					}
				}
			}

			item.SettingData(UserDataManager.Instance.MyFriendList.elementVector[i], bMySelect, Grid_FriendList.transform, bIsRentable);

			Obj_FriendList.transform.parent = Grid_FriendList.transform;
			Obj_FriendList.transform.localPosition = new Vector3(0,0,0);
			Obj_FriendList.transform.localScale = new Vector3(1,1,1);

			if(item.IsUsed)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("4_");
				stringBuilder.Append("9_");
				stringBuilder.Append(UserDataManager.Instance.MyFriendList.elementVector[i].kLeaderHeroInfo.m_nLeaderHeroIndex.ToString());
				item.name = stringBuilder.ToString();
			}
			else if(bMySelect)
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("2_");
				stringBuilder.Append("9_");
				stringBuilder.Append(UserDataManager.Instance.MyFriendList.elementVector[i].kLeaderHeroInfo.m_nLeaderHeroIndex.ToString());
				item.name = stringBuilder.ToString();
			}
			else
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("3_");
				stringBuilder.Append("9_");
				stringBuilder.Append(UserDataManager.Instance.MyFriendList.elementVector[i].kLeaderHeroInfo.m_nLeaderHeroIndex.ToString());
				item.name = stringBuilder.ToString();
			}
			
			if(Obj_FriendList.GetComponent<UIPanel>() != null)
				Destroy(Obj_FriendList.GetComponent<UIPanel>());
			
			RentFriendHeroLists.Add(item);
		}
		
		// With no current rental, the first entry in list order whose RentFriendInfo has
		// m_bHeroRent equal to 0 is renamed with the "2_" prefix and set up again as selected and
		// rentable.
		if(UserDataManager.Instance.RentHeroFriendInfo == null)
		{
			for(int j=0; j<RentFriendHeroLists.Count; ++j)
			{
				if(RentFriendHeroLists[j].RentFriendInfo.m_bHeroRent == 0)
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.Append("2_");
					stringBuilder.Append("9_");
					stringBuilder.Append(RentFriendHeroLists[j].RentFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex.ToString());
					RentFriendHeroLists[j].transform.name = stringBuilder.ToString();
					RentFriendHeroLists[j].SettingData(RentFriendHeroLists[j].RentFriendInfo, true, Grid_FriendList.transform, true);
					break;
				}
			}
		}
		
		// Asks the grid to lay out again on its next update so the new entries and names take
		// effect.
		Grid_FriendList.repositionNow = true;
	}
	
	/// <summary>
	/// Checks run in this order: the Existed notice, then keys for the chosen difficulty (opening
	/// the key purchase popup if short), then the duplicate-request guard. Only after all three
	/// does it hide any tooltip and send the enter request.
	/// </summary>
	void OnClick_EnterStage(GameObject kObject)
	{
		if(UserDataManager.Instance.Existed == 1)
		{
			TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
			return;
		}

		if(StageLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_EASY)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountEasy(StageIndex))
			{
				WorldMapUIViewController.Instance.Popup_StageKeyBuyView.Open();
				return;
			}
		}
		else if(StageLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_NORMAL)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountNormal(StageIndex))
			{
				WorldMapUIViewController.Instance.Popup_StageKeyBuyView.Open();
				return;
			}
		}
		else if(StageLevel == WD_Define.STAGE_LEVEL_TYPE.SLT_HARD)
		{
			if(UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount < TableManager.GetStageKeyCountHard(StageIndex))
			{
				WorldMapUIViewController.Instance.Popup_StageKeyBuyView.Open();
				return;
			}
		}

		// Comes after the key checks, so the purchase popup can still open while a request is
		// pending.
		if(this.IsRequestEnter == true)
			return;

		this.IsRequestEnter = true;
		NewSkillTooltipController.HideTooltip();
		WorldMapUIViewController.Instance.ReqEnterStage(StageIndex, StageLevel, StageXML, StageTriggerXML);
	}

	/// <summary>
	/// Re-keys every entry's name for class sorting. The key has four parts: used flag ("0" puts
	/// unused entries first), then the class key, then 999 minus the level, then the hero name. The
	/// direction flips only when class was already the active tab. Switching over from level keeps
	/// the last class direction.
	/// </summary>
	public void SortClass()
	{
		if(isButtonClass)
			this.isSortClassDes = this.isSortClassDes ? false : true;

		if(isSortClassDes)
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0,0,270);
		}
		else
		{
			SortClassArrow.transform.localRotation = Quaternion.Euler(0,0,90);
		}

		isButtonClass = true;

		foreach(RentFriendHeroListItemView mList in RentFriendHeroLists)
		{
			mList.transform.name = string.Empty;
			StringBuilder stringBuilder = new StringBuilder();

			if (mList.IsUsed == true)
				stringBuilder.Append("1");
			else
				stringBuilder.Append("0");

			int nHeroGradeIndex = 0;
			if (isSortClassDes)
				nHeroGradeIndex = 999 - mList.Hero_Class;
			else
				nHeroGradeIndex = mList.Hero_Class;

			stringBuilder.Append("_");
			stringBuilder.Append(nHeroGradeIndex);

			// Level is always descending here as a tie-breaker. For example, levels 30 and 5 give
			// 969 and 994, so level 30 comes first.
			int nHeroLevel = 999 - mList.Hero_Level;
			stringBuilder.Append("_");
			stringBuilder.Append(nHeroLevel);

			stringBuilder.Append("_");
			stringBuilder.Append(mList.Hero_Name);

			mList.transform.name = stringBuilder.ToString();
		}

		this.Grid_FriendList.Reposition();
	}

	/// <summary>
	/// Mirror of SortClass with level as the main key. The direction flips only when level was
	/// already the active tab, and class becomes a descending tie-breaker.
	/// </summary>
	public void SortLevel()
	{
		if(isButtonClass == false)
			this.isSortLevelDes = this.isSortLevelDes ? false : true;

		if(isSortLevelDes)
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0,0,270);
		}
		else
		{
			SortLevelArrow.transform.localRotation = Quaternion.Euler(0,0,90);
		}
		
		isButtonClass = false;

		foreach(RentFriendHeroListItemView mList in RentFriendHeroLists)
		{
			mList.transform.name = string.Empty;
			StringBuilder stringBuilder = new StringBuilder();

			if (mList.IsUsed == true)
				stringBuilder.Append("1");
			else
				stringBuilder.Append("0");

			int nHeroLevel = 0;
			if (isSortLevelDes)
				nHeroLevel = 999 - mList.Hero_Level;
			else
				nHeroLevel = mList.Hero_Level;
			
			stringBuilder.Append("_");
			// Pads to three digits so string order matches number order. For example, ascending
			// levels 5 and 30 become "005" and "030".
			stringBuilder.Append(string.Format("{0:D3}", nHeroLevel));

			int nHeroGradeIndex = 999 - mList.Hero_Class;
			stringBuilder.Append("_");
			stringBuilder.Append(nHeroGradeIndex);

			stringBuilder.Append("_");
			stringBuilder.Append(mList.Hero_Name);

			mList.transform.name = stringBuilder.ToString();
		}

		this.Grid_FriendList.Reposition();
	}

	/// <summary>
	/// Sends a friend-list request through the async socket. On the ACK it replaces the stored
	/// friend list, and on the NAK it passes the error code to TownMaster. The shown list is not
	/// rebuilt here.
	/// </summary>
	void ReqFriendList()
	{
		AsyncSocketBase.Send_Process proc_send = null;
		AsyncSocketBase.Recv_Process proc_recv = null;
		AsyncSocketBase.Error_Process proc_error = null;

		proc_send = delegate(AsyncSocketBase.Recv_Process recv_proc)
		{
			WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ sendProtocol = WD_ProtocolCommunity.CCS_FRIEND_LIST_REQ.CreateInstance();
			
			AsyncSocket.Instance.Send(sendProtocol, recv_proc);
		};
		
		proc_recv = delegate(object protocol)
		{
			ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;
			
			if(recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK")
			{
				WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK pAck = (WD_ProtocolCommunity.CSC_FRIEND_LIST_ACK)recvProtocol;

				UserDataManager.Instance.MyFriendList = pAck.m_FriendList;
			}
			
			if(recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK")
			{
				WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK pAck = (WD_ProtocolCommunity.CSC_FRIEND_LIST_NAK)recvProtocol;
				
				if(TownMaster.Instance != null)
				{
					TownMaster.Instance.DetectTownError(pAck.m_wErrorCode, "WD_ProtocolCommunity");
				}
			}
		};
		
		// Socket errors are received and ignored, so a failed request leaves the stored friend
		// list unchanged.
		proc_error = delegate (System.Exception error) 
		{
		};

		AsyncSocket.Instance.AsyncProcess(proc_send, proc_recv, proc_error);
	}
}
