/*
 * Drives a popup that shows either a battle point renewal panel or a ranking reward panel. The
 * SettingInfo methods fill labels and sprites from GlobalData and the tables. The On methods
 * activate the window and pick the panel. Both Off methods hide the window, release
 * GlobalData.BackButtonLock and ask the popup controller for its next popup, so popups open one
 * after another.
 */
using UnityEngine;
using WD_Define;

public class RankingRewardWindowView : MonoBehaviour {
    //공통
    public GameObject Obj_BPRenw;//최대전투력 갱신 창
    public GameObject Obj_PreBP;//지난 최대 전투력
    public GameObject Obj_RankingReward;//보상 관련
    public UILabel Label_Desc;//설명 관련 텍스트

    //Pre 최대전투력
    public UISprite Spr_PreClassBase;//Pre 클랜 등급 배경
    public UISprite Spr_PreClassTier;//Pre 클랜 등급 단계(랭크,챌린저급,슈퍼스타급)
    public UISprite Spr_PreClassName;//Pre 클랜 등급 이름(일반,중수,고수,등등)
    public UILabel Label_PreBPClass;//Pre최고전투력 숫자

    //보상 관련
    public UISprite Spr_Halo;//후광 이미지 Show/Hide
    public UISprite Spr_RewardItemImg;//보상 이미지
    public UILabel Label_RewardCount;//보상 갯수

    /// <summary>
    /// 최대전투력 갱신(텍스트 갱신)
    /// </summary>
    public UILabel Label_PreBP;
    public UILabel Label_CurBP;


    #region Battle Point Renewal
    /// <summary>
    /// Shows the previous and current battle points from GlobalData as plain ToString text, with
    /// none of the NumberFormatConverter formatting used for reward counts.
    /// </summary>
    public void SettingInfoBPRenew() {
        Label_PreBP.text = GlobalData.Instance.RankingRewardPreBattlePoint.ToString();
        Label_CurBP.text = GlobalData.Instance.RankingRewardCurBattlePoint.ToString();
    }
    #endregion

    #region Ranking Reward
    /// <summary>
    /// The grade is derived from the mail box index before any check. When the mail box row is
    /// missing or GlobalData reports no reward, both sub-panels are hidden, the description moves
    /// up to y 50 and shows the no-reward string. Otherwise both panels are shown and the
    /// description moves down to y -45.
    /// </summary>
    public void SettingInfoRankingReward(int MailBoxIndex) {
        int SingleRankingGrade = TableManager.GetSingleRankingGradeForMailBox(MailBoxIndex);

        if (TableManager.GetMailBox(MailBoxIndex) == null) {
            Obj_PreBP.SetActive(false);
            Obj_RankingReward.SetActive(false);
            Label_Desc.transform.localPosition = new Vector3(0f, 50f, 0f);
            Label_Desc.text = TableManager.GetETCString(350003154, eRegionCode.NONE);
            return;
        }

        if (!GlobalData.Instance.isExgistRankingReward) {
            Obj_PreBP.SetActive(false);
            Obj_RankingReward.SetActive(false);
            Label_Desc.transform.localPosition = new Vector3(0f, 50f, 0f);
            Label_Desc.text = TableManager.GetETCString(350003154, eRegionCode.NONE);
            return;
        } else {
            int RankingRewardItemIndex = TableManager.GetMailBox(MailBoxIndex).ItemIndex;

            Obj_PreBP.SetActive(true);
            Obj_RankingReward.SetActive(true);
            Label_Desc.transform.localPosition = new Vector3(0f, -45f, 0f);
            Label_Desc.text = TableManager.GetETCString(350003155, eRegionCode.NONE);

            // The class base, tier and name sprites all come from the grade derived above, not
            // from the mail box row.
            TownMaster.Instance.SetSingleRankClassImage(ref Spr_PreClassBase, ref Spr_PreClassTier, SingleRankingGrade);
            TownMaster.Instance.SetSingleRankClassNameImage(ref Spr_PreClassName, SingleRankingGrade);
            Label_PreBPClass.text = GlobalData.Instance.RankingRewardPreBattlePoint.ToString();

            // Unlike the list row, which tests one table field for equality, any grade of 25 or
            // above shows the halo here.
            if (SingleRankingGrade >= 25)
                Spr_Halo.enabled = true;
            else
                Spr_Halo.enabled = false;

            //보상 관련
            if (Spr_RewardItemImg != null)
                TownMaster.Instance.SetSpriteImage(ref Spr_RewardItemImg, TableManager.GetItemBase(RankingRewardItemIndex).SpriteName, TableManager.GetItemBase(RankingRewardItemIndex).AtlasName);

            // GiftCategory is stored as a string and parsed by member name; Enum.Parse throws
            // ArgumentException when the string names no GIFT_CATEGORY member.
            GIFT_CATEGORY Category = (GIFT_CATEGORY)System.Enum.Parse(typeof(GIFT_CATEGORY), TableManager.GetMailBox(MailBoxIndex).GiftCategory);
            // The category picks which mail box amount is displayed. Items and any unlisted
            // category fall back to Count, and every amount passes through NumberFormatConverter.
            switch (Category) {
                case GIFT_CATEGORY.GC_GOLD:
                    Label_RewardCount.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxIndex).Gold);
                    break;
                case GIFT_CATEGORY.GC_MANASTONE:
                    Label_RewardCount.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxIndex).Manastone);
                    break;
                case GIFT_CATEGORY.GC_SOUL:
                    Label_RewardCount.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxIndex).Soul);
                    break;
                case GIFT_CATEGORY.GC_CASHPOINT:
                    Label_RewardCount.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxIndex).Cash);
                    break;
                case GIFT_CATEGORY.GC_ITEM:
                    Label_RewardCount.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxIndex).Count);
                    break;
                default:
                    Label_RewardCount.text = TownMaster.Instance.NumberFormatConverter(TableManager.GetMailBox(MailBoxIndex).Count);
                    break;
            }

            // Logging happens only on the reward path, after the panel has been filled.
            PjwdLogUtility.User_RankingReward(SingleRankingGrade, MailBoxIndex);
        }
    }
    #endregion



    #region Battle Point Renewal
    /// <summary>
    /// Locks the back button while the renewal panel is visible; OffBPRenewWinodw releases it.
    /// </summary>
    public void OnBPRenewWindow() {
        gameObject.SetActive(true);
        Obj_BPRenw.SetActive(true);
        GlobalData.Instance.BackButtonLock = true;
    }

    /// <summary>
    /// The back button manager's list is cleared before hiding. The lock is then released and the
    /// controller is asked for the next popup.
    /// </summary>
    public void OffBPRenewWinodw() {
        BackButtonManager.Instance.CleanArrayList();

        gameObject.SetActive(false);
        GlobalData.Instance.BackButtonLock = false;
        TownMaster.Instance._PopupViewController.CheckNextPopup();

    }

    #endregion

    #region Ranking Reward
    /// <summary>
    /// Hides the renewal panel so only the reward content shows, and leaves BackButtonLock as it
    /// is.
    /// </summary>
    public void OnRankingRewardWindow() {
        gameObject.SetActive(true);
        Obj_BPRenw.SetActive(false);

    }

    /// <summary>
    /// Unlike OffBPRenewWinodw, this leaves BackButtonManager's list untouched and only hides,
    /// unlocks and moves on to the next popup.
    /// </summary>
    public void OffRankingRewardWinodw()
    {
        gameObject.SetActive(false);
        GlobalData.Instance.BackButtonLock = false;
        TownMaster.Instance._PopupViewController.CheckNextPopup();
    }
    #endregion
}
