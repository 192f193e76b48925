/*
 * Fills one row of a ranking reward list for a given grade. It looks up that grade's ranking info
 * and reward rows from TableManager. TownMaster loads the class sprites from those rows, and the
 * labels take their localized strings from table indices. The mail box row that the reward points
 * to supplies one currency icon and its amount.
 */
using UnityEngine;

public class RankingRewardListView : MonoBehaviour {
    //랭킹 보상(리스트 UI) 관련
    public UISprite Spr_Background;//백그라운드
    public UISprite Spr_GuildClassBase;//클랜 등급 뒷 배경 이미지
    public UISprite Spr_GuildClassTier;//클랜 등급 단계(랭크,챌린저급,슈퍼스타급)
    public UISprite Spr_GuildClassDesc;//클랜 등급 설명(부스터 등등)
    public UISprite Spr_Halo;//후광 이미지 Show/Hide
    public UILabel Label_LeagueName;//리그명
    public UILabel Label_Comment;//지난 시즌
    public UISprite Spr_Reward;//져화/파편/크리스탈 이미지
    public UILabel Label_Reward;

    public Color MyListColor;

    /// <summary>
    /// Both table rows must exist; if either lookup returns null the method returns before touching
    /// any widget, so the row keeps whatever it showed before.
    /// </summary>
    public void SettingRewardInfo (int grade) {
        TBL.WD_SingleRanking.SingleRankingInfo.Values RankingInfoValue = TableManager.GetSingleRankingInfo(grade);
        TBL.WD_SingleRanking.SingleRankingReward.Values RankingRewardValue = TableManager.GetSingleRankingReward(grade);

        if (RankingInfoValue == null || RankingRewardValue == null)
            return;


        // The halo is shown only when SingleRangkingReward equals exactly 25; every other value
        // hides it.
        if (RankingInfoValue.SingleRangkingReward == 25)
            Spr_Halo.enabled = true;
        
        else
            Spr_Halo.enabled = false;
        
        // Sprite setup is skipped entirely when TownMaster.Instance is null, while the labels
        // below still update.
        if (TownMaster.Instance != null) {
            TownMaster.Instance.SetSpriteImage(ref Spr_GuildClassBase, RankingInfoValue.SpriteName, RankingInfoValue.AtlasName);
            TownMaster.Instance.SetSpriteImage(ref Spr_GuildClassTier, RankingInfoValue.SpriteName2, RankingInfoValue.AtlasName);
            // A SpriteName3 of "Empty" hides the description sprite instead of loading a sprite by
            // that name.
            if (RankingInfoValue.SpriteName3 == "Empty")
                Spr_GuildClassDesc.enabled = false;
            else {
                Spr_GuildClassDesc.enabled = true;
                TownMaster.Instance.SetSpriteImage(ref Spr_GuildClassDesc, RankingInfoValue.SpriteName3, RankingInfoValue.AtlasName);
            }
        }

        Label_LeagueName.text = TableManager.GetETCString(RankingInfoValue.SingleRangkingClassName_Index, eRegionCode.NONE);
        // The comment text takes two lookups: grade to a step-name string index, then that index
        // to the string.
        Label_Comment.text = TableManager.GetETCString(TableManager.GetRankingStepNameIndexForRankingClass(grade), eRegionCode.NONE);

        //져화,파편,크리스탈 
        int MailBoxIndex = RankingRewardValue.MailBoxIndex;

        // An index of -1 means no mail box reward, and the icon and amount are left unchanged.
        if (MailBoxIndex != -1) {
            TBL.WD_MailBox.MainMailBox.Values NowRewardValue = TableManager.GetMailBox(MailBoxIndex);

            // Only one currency is shown: the first positive amount in the order Cash, Soul, Gold,
            // Manastone. For example, Cash 0, Soul 30 and Gold 500 shows the soul icon with "30".
            // If all four are zero, nothing changes.
            if (NowRewardValue.Cash > 0) {
                Spr_Reward.spriteName = "IconCrystal00";
                Label_Reward.text = NowRewardValue.Cash.ToString();
            }
            else if (NowRewardValue.Soul > 0) {
                Spr_Reward.spriteName = "IconSoul00";
                Label_Reward.text = NowRewardValue.Soul.ToString();
            }
            else if (NowRewardValue.Gold > 0) {
                Spr_Reward.spriteName = "IconGold00";
                Label_Reward.text = NowRewardValue.Gold.ToString();
            }
            else if (NowRewardValue.Manastone > 0) {
                Spr_Reward.spriteName = "IconManaStone00";
                Label_Reward.text = NowRewardValue.Manastone.ToString();
            }
        }


    }

}
