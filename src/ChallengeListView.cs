/*
 * Fills one challenge or mission row: the state icon and colors, the "(done/total)" progress text,
 * the achievement stars and one reward icon with its count. For challenge rows, SettingProressBar
 * resets the widgets and then calls SettingChallengeType. For mission rows, SettingProressMission
 * handles the three quest states and may finish through OnCompleteMission. Both reward methods
 * pick one reward kind from the quest's reward row and copy its atlas and sprite from template
 * sprites. All data comes from TableManager or TBL lookups keyed by the quest index.
 */
using UnityEngine;

public class ChallengeListView : MonoBehaviour {

	public WD_Struct.QuestInfo Challenge_QuestInfo;
    public UILabel Challenge_Name;
    public UILabel Challenge_Desc;
    public UILabel Challenge_ProgressLabel;
    public UILabel Challenge_ClearLabel;
    public UILabel Challenge_GetRewaedBtn;
    public GameObject Challenge_RewardObject;
    public GameObject TotalMission_RewardObject;
    public UIImageButton Challenge_Btn_GetReward;
    public UISprite Challenge_Reward_Image;
    public UILabel Challenge_Reward_Count;
    public UISprite TotalMission_Reward_Image;
    public UILabel TotalMission_Reward_Count;

    public UILabel Label_AchievementStar;
    public UISprite Spr_ChallengeType;
    public UISprite Spr_ChallengeClear;
    public UISprite Spr_ChallengeClearEffect;
    public UISprite Spr_BG;
    
    /// <summary>
    /// Normal and Clear are swapped by quest state; Color_ClearDesc is also reused as the grayed
    /// text color for missions that are already rewarded.
    /// </summary>
    public Color Color_Normal;
    public Color Color_Clear;
    public Color Color_NormalDesc;
    public Color Color_ClearDesc;

    public UILabel ProgressLabel;

    public GameObject Obj_MissionComplete;

    /// <summary>
    /// Templates only: the reward methods copy their atlas and sprite name onto the reward image,
    /// so these must be assigned even if they are never shown.
    /// </summary>
    public UISprite Spr_Gold;
    public UISprite Spr_ManaStone;
    public UISprite Spr_Soul;
    public UISprite Spr_Crystal;

    public bool IsTotalMission;

    /// <summary>
    /// Does nothing unless the type sprite, the info, its quest info and the TownMaster singleton
    /// all exist. It loads the quest's type icon and then shows the clear sprites and clear colors
    /// for COMPLETED only. Every other state gets the normal colors and hidden clear sprites.
    /// </summary>
    public void SettingChallengeType(MyQuestInfo kInfo)
    {
        if (Spr_ChallengeType != null && kInfo != null && kInfo.mQuestInfo != null && TownMaster.Instance != null)
        {
            if (null != Challenge_GetRewaedBtn)
            {
                // Reads the claim button caption from the ETC string table by its fixed key.
                Challenge_GetRewaedBtn.text = TableManager.GetETCString(350000027, eRegionCode.NONE);
            }

            // The quest base row is looked up twice, once for the sprite and once for the atlas
            // name. The field is passed by ref so SetSpriteImage can reassign it.
            TownMaster.Instance.SetSpriteImage(ref Spr_ChallengeType, TableManager.GetQuestBase(kInfo.mQuestInfo.m_QuestIndex).SpriteName, TableManager.GetQuestBase(kInfo.mQuestInfo.m_QuestIndex).AtlasName);

            if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
            {
                Spr_ChallengeClear.gameObject.SetActive(true);
                Spr_ChallengeClearEffect.gameObject.SetActive(true);
                Spr_BG.color = Color_Clear;
                Challenge_Desc.color = Color_ClearDesc;
            }
            else
            {
                Spr_ChallengeClear.gameObject.SetActive(false);
                Spr_ChallengeClearEffect.gameObject.SetActive(false);
                Spr_BG.color = Color_Normal;
                Challenge_Desc.color = Color_NormalDesc;
            }
        }
    }

    /// <summary>
    /// Puts the row into a known state (claim button, clear label and stars hidden, reward shown),
    /// then shows either the claim button or the progress text. Unlike SettingChallengeType it does
    /// not check kInfo, so kInfo and its mQuestInfo must be non-null.
    /// </summary>
    public void SettingProressBar(MyQuestInfo kInfo)
    {
        Challenge_Btn_GetReward.gameObject.SetActive(false);
        Challenge_ClearLabel.gameObject.SetActive(false);
        Challenge_RewardObject.SetActive(true);
        Label_AchievementStar.gameObject.SetActive(false);

        if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            Challenge_ProgressLabel.gameObject.SetActive(false);
            Challenge_Btn_GetReward.gameObject.SetActive(true);
            // A completed challenge shows no count; the claim button replaces it.
            ProgressLabel.text = "";
        }
        else
        {
            Challenge_Btn_GetReward.gameObject.SetActive(false);
            Challenge_ProgressLabel.gameObject.SetActive(true);
            Label_AchievementStar.gameObject.SetActive(false);
            Challenge_ProgressLabel.text = "";
            // Builds color-tagged NGUI text: with m_ValueCount 3 and AllCount 10 it renders
            // "(3/10)", with the 10 in the [55C307] color and the rest white.
            ProgressLabel.text = "[ffffff](" + kInfo.mQuestInfo.m_ValueCount.ToString() + "/[55C307]" + TableManager.GetQuestChallengeCondition(kInfo.mQuestInfo.m_QuestIndex).AllCount.ToString() + "[ffffff])";
        }

        // Runs last so its state-based colors and clear sprites are applied after the resets
        // above.
        SettingChallengeType(kInfo);
    }

    /// <summary>
    /// Reads the current and maximum step counts from the quest's challenge row and lets TownMaster
    /// turn them into star text. Without TownMaster the label keeps its old text.
    /// </summary>
    public void SettingAchivementStar(MyQuestInfo kInfo)
    {
        if (Label_AchievementStar != null)
        {
            int Level = TableManager.GetQuestChallenge(kInfo.mQuestInfo.m_QuestIndex).StepCount;
            int MaxLevel = TableManager.GetQuestChallenge(kInfo.mQuestInfo.m_QuestIndex).MaxStepCount;

            if (TownMaster.Instance != null)
            {
                Label_AchievementStar.text = TownMaster.Instance.ChangeGradeToStar(Level, MaxLevel);
            }

        }
    }

    public void SettingChallengeLevel(int ChallengeIndex)
    { 
    }

    public void SettingAllChallengeStep(int ChallengeIndex)
    {

    }

    public void SettingAllChallengeLevel(int ChallengeIndex)
    {
         
    }

    /// <summary>
    /// Shows one reward for the quest's reward row. The fields are checked in a fixed order (gold,
    /// soul, mana stone, cash, item), and the first one that is not -1 is shown before returning. A
    /// row with gold 500 and cash 20 shows only the gold. If every field is -1, the image and count
    /// are hidden. If the row is missing, the method only logs in debug builds and leaves the
    /// widgets as they were.
    /// </summary>
    public void SettingChallengeRewardField(int ChallengeIndex)
	{
		// 보상정보
		
		if(null == TableManager.GetQuestReward(ChallengeIndex))
		{
			if(Debug.isDebugBuild)
			{
				Debug.Log("GetQuestReward is null");
			}
			return ;
		}


		// The placeholder "*0" is compared in the final branch to detect that no reward field
		// matched.
		Challenge_Reward_Count.text = "*" + "0";
		int type = 0;
		if(TableManager.GetQuestReward(ChallengeIndex).Reward_Gold != -1)
		{
            // The gold, soul and mana stone branches call TownMaster.Instance without a null
            // check, so the singleton must exist for them; only the cash branch has an unformatted
            // fallback.
            Challenge_Reward_Image.atlas = Spr_Gold.atlas;
            Challenge_Reward_Image.spriteName = Spr_Gold.spriteName;
            Challenge_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[ChallengeIndex].Reward_Gold);

            Challenge_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Count.gameObject.SetActive(true);
            
            return;

		}
		else if (TableManager.GetQuestReward(ChallengeIndex).Reward_Soul != -1)
		{
            Challenge_Reward_Image.atlas = Spr_Soul.atlas;
            Challenge_Reward_Image.spriteName = Spr_Soul.spriteName;
            Challenge_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[ChallengeIndex].Reward_Soul);

            Challenge_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Count.gameObject.SetActive(true);
            return;
		}
		else if (TableManager.GetQuestReward(ChallengeIndex).Reward_ManaStone != -1)
		{
            Challenge_Reward_Image.atlas = Spr_ManaStone.atlas;
            Challenge_Reward_Image.spriteName = Spr_ManaStone.spriteName;
            Challenge_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[ChallengeIndex].Reward_ManaStone);

            Challenge_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Count.gameObject.SetActive(true);
            return;
            
		}
		else if (TableManager.GetQuestReward(ChallengeIndex).Reward_Cash != -1)
		{

            Challenge_Reward_Image.atlas = Spr_Crystal.atlas;
            Challenge_Reward_Image.spriteName = Spr_Crystal.spriteName;
            // When TownMaster is absent, the cash amount is shown as a plain number without
            // NumberFormatConverter.
            if (TableManager.GetQuestReward(ChallengeIndex) != null)
            {
                if (TownMaster.Instance != null)
                {
                    Challenge_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(ChallengeIndex).Reward_Cash);
                }
                else
                {
                    Challenge_Reward_Count.text = TableManager.GetQuestReward(ChallengeIndex).Reward_Cash.ToString();
                }
            }
            else
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("ChallengeIndex is : " + ChallengeIndex);
                }
            }

            Challenge_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Count.gameObject.SetActive(true);
            return;
		}
		else if (TableManager.GetQuestReward(ChallengeIndex).Reward_Item != -1) 
		{
            // Item rewards use the item's own atlas, loaded from "Atlases/" plus the atlas name in
            // the item table, and show a count of 1.
            int itemidx = TBL.WD_Quest.QuestReward.map[ChallengeIndex].Reward_Item;

            // The as-cast yields null if the loaded asset is not a UIAtlas.
            UIAtlas atlas = BundleResources.Load("Atlases/" + TBL.WD_Item.ItemInfo.map[itemidx].AtlasName, typeof(UIAtlas)) as UIAtlas;


            Challenge_Reward_Image.atlas = atlas;

			Challenge_Reward_Image.spriteName = TBL.WD_Item.ItemInfo.map[itemidx].SpriteName;
			Challenge_Reward_Count.text = "1";
            Challenge_Reward_Image.gameObject.SetActive(true);
            Challenge_Reward_Count.gameObject.SetActive(true);
            
            return;
		}
		else if (Challenge_Reward_Count.text == "*0")
		{
            Challenge_Reward_Image.gameObject.SetActive(false);
            Challenge_Reward_Count.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Uses the same selection order as SettingChallengeRewardField but writes to the total-mission
	/// image and count. A change to the reward kinds or their order has to be made in both methods.
	/// </summary>
	public void SettingTotalMissionReward(int QuestIndex)
	{
		// 보상정보
		
		if(null == TableManager.GetQuestReward(QuestIndex))
		{
			if(Debug.isDebugBuild)
			{
				Debug.Log("GetQuestReward is null");
			}
			return ;
		}
		
		
		// Same placeholder used to detect that no reward field matched.
		TotalMission_Reward_Count.text = "*" + "0";
		int type = 0;
		if(TableManager.GetQuestReward(QuestIndex).Reward_Gold != -1)
		{
            TotalMission_Reward_Image.atlas = Spr_Gold.atlas;
            TotalMission_Reward_Image.spriteName = Spr_Gold.spriteName;
            TotalMission_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_Gold);

            TotalMission_Reward_Image.gameObject.SetActive(true);
            TotalMission_Reward_Count.gameObject.SetActive(true);
            return;
		}
		else if (TableManager.GetQuestReward(QuestIndex).Reward_Soul != -1)
		{
            TotalMission_Reward_Image.atlas = Spr_Soul.atlas;
            TotalMission_Reward_Image.spriteName = Spr_Soul.spriteName;
            TotalMission_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_Soul);

            TotalMission_Reward_Image.gameObject.SetActive(true);
            TotalMission_Reward_Count.gameObject.SetActive(true);
            return;
		}
		else if (TableManager.GetQuestReward(QuestIndex).Reward_ManaStone != -1)
		{

            TotalMission_Reward_Image.atlas = Spr_ManaStone.atlas;
            TotalMission_Reward_Image.spriteName = Spr_ManaStone.spriteName;
            TotalMission_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_ManaStone);

            TotalMission_Reward_Image.gameObject.SetActive(true);
            TotalMission_Reward_Count.gameObject.SetActive(true);
            return;
            
		}
		else if (TableManager.GetQuestReward(QuestIndex).Reward_Cash != -1)
		{
            TotalMission_Reward_Image.atlas = Spr_Crystal.atlas;
            TotalMission_Reward_Image.spriteName = Spr_Crystal.spriteName;
            if (TableManager.GetQuestReward(QuestIndex) != null)
            {
                if (TownMaster.Instance != null)
                {
                    TotalMission_Reward_Count.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetQuestReward(QuestIndex).Reward_Cash);
                }
                else
                {
                    TotalMission_Reward_Count.text = TableManager.GetQuestReward(QuestIndex).Reward_Cash.ToString();
                }
            }
            else
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log("GetQuestReward = " + QuestIndex);
                }
            }

            TotalMission_Reward_Image.gameObject.SetActive(true);
            TotalMission_Reward_Count.gameObject.SetActive(true);

            return;
		}
		else if (TableManager.GetQuestReward(QuestIndex).Reward_Item != -1) 
		{
            int itemidx = TBL.WD_Quest.QuestReward.map[QuestIndex].Reward_Item;

            UIAtlas atlas = BundleResources.Load("Atlases/" + TBL.WD_Item.ItemInfo.map[itemidx].AtlasName, typeof(UIAtlas)) as UIAtlas;

            TotalMission_Reward_Image.atlas = atlas;

            TotalMission_Reward_Image.spriteName = TBL.WD_Item.ItemInfo.map[itemidx].SpriteName;
			TotalMission_Reward_Count.text = "1";

            TotalMission_Reward_Image.gameObject.SetActive(true);
            TotalMission_Reward_Count.gameObject.SetActive(true);
            return;
		}
		else if (TotalMission_Reward_Count.text == "*0")
		{
            // Only reached when the quest has no reward of any kind.
            TotalMission_Reward_Image.gameObject.SetActive(false);
            TotalMission_Reward_Count.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// DOING shows progress; COMPLETED shows the claim button; any other state is treated as
    /// already rewarded, grayed out and marked complete.
    /// </summary>
    public void SettingProressMission(MyQuestInfo kInfo)
    {
        if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_DOING)
        {
            Challenge_RewardObject.SetActive(true);
            // In this state the clear sprite is hidden by disabling its component, not its
            // GameObject.
            Spr_ChallengeType.enabled = true;
            Spr_BG.color = Color_Normal;
            Challenge_ClearLabel.color = Color_ClearDesc;
            Spr_ChallengeClear.enabled = false;
            Challenge_Btn_GetReward.gameObject.SetActive(false);
            Spr_ChallengeClearEffect.gameObject.SetActive(false);
            Challenge_ProgressLabel.gameObject.SetActive(true);

            Challenge_ProgressLabel.text = "";

            // Same "(done/total)" text as in SettingProressBar.
            ProgressLabel.text = "[ffffff](" + kInfo.mQuestInfo.m_ValueCount.ToString() + "/[55C307]" + TableManager.GetQuestChallengeCondition(kInfo.mQuestInfo.m_QuestIndex).AllCount.ToString() + "[ffffff])";
        }
        else if (kInfo.mQuestInfo.eState == WD_Define.QUEST_STATE.eQUESTSTATE_COMPLETED)
        {
            Challenge_RewardObject.SetActive(true);
            Spr_ChallengeType.enabled = true;
            Spr_ChallengeClearEffect.gameObject.SetActive(true);
            Spr_BG.color = Color_Clear;
            Spr_ChallengeClear.gameObject.SetActive(true);
            Spr_ChallengeClear.enabled = true;
            // Only enables the claim button; whether its GameObject is active is left as it is.
            Challenge_Btn_GetReward.isEnabled = true;

            if (null != Challenge_GetRewaedBtn)
            {
                Challenge_GetRewaedBtn.text = TableManager.GetETCString(350000027, eRegionCode.NONE);
            }
            Challenge_ProgressLabel.gameObject.SetActive(false);
            ProgressLabel.text = "";
        }
        else
        {
            Challenge_RewardObject.SetActive(true);
            Spr_ChallengeClearEffect.gameObject.SetActive(false);
            // Tints the background mid-gray to set rewarded missions apart from the Normal and
            // Clear colors.
            Spr_BG.color = new Color(0.5f, 0.5f, 0.5f);
            Challenge_Name.color = Color_ClearDesc;
            Challenge_Desc.color = Color_ClearDesc;
            Challenge_ClearLabel.color = Color_ClearDesc;

            Spr_ChallengeClear.gameObject.SetActive(true);
            Spr_ChallengeClear.enabled = true;
            Challenge_Btn_GetReward.isEnabled = false;
            
            if (null != Challenge_GetRewaedBtn)
            {
                Challenge_GetRewaedBtn.text = TableManager.GetETCString(350002464, eRegionCode.NONE);
            }
            Challenge_ProgressLabel.gameObject.SetActive(false);
            ProgressLabel.text = "";
            // Runs last: it hides the claim button and the clear sprite that were just switched on
            // and shows the complete marker. The final look is the grayed row with that marker.
            OnCompleteMission();
        }
    }

    /// <summary>
    /// Each widget is optional. OffCompleteMission only hides the marker again and does not restore
    /// the claim button or the clear sprite.
    /// </summary>
    public void OnCompleteMission()
    {
        if (Obj_MissionComplete != null)
        {
            Obj_MissionComplete.SetActive(true);
        }
        if (Challenge_Btn_GetReward != null)
        {
            Challenge_Btn_GetReward.gameObject.SetActive(false);
        }
        if (Spr_ChallengeClear != null)
        {
            Spr_ChallengeClear.gameObject.SetActive(false);
        }
    }

    public void OffCompleteMission()
    {
        if (Obj_MissionComplete != null)
        {
            Obj_MissionComplete.SetActive(false);
        }
    }

}
