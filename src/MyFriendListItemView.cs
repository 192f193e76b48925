/*
 * Drives one row of a friend list. Each Setting method puts the row into one relationship state by
 * switching the same twelve button objects on or off, so whichever was called last decides the
 * whole button set; the visit button is on and the message button off in every state.
 * SettingFriendHeroInfo fills the leader hero's level, upgrade grade and star string, and
 * RemainSoulTimeToString turns a cooldown in seconds into a whole-hour label. The seq fields and
 * FriendInfo hold identifiers set at runtime by the code that fills the row.
 */
using UnityEngine;
using TBL;
using WD;
using WD_Struct;
using TORROVIK.WDNetwork.Manager;
using TORROVIK.WDNetwork.ServerConfig;
using TORROVIK.WDNetwork.SendStruct;


public class MyFriendListItemView : MonoBehaviour
{
    /// <summary>
    /// 친구 길드 부모
    /// </summary>
    public GameObject MyFriend_GuildData;
    /// <summary>
    /// Hidden in the Inspector but still serialized, unlike the two seq fields below.
    /// </summary>
    [HideInInspector]
    public FriendInfo MyFriendInfo;
    /// <summary>
    /// NonSerialized, so Unity neither saves this nor copies it on Instantiate; it must be set
    /// after the row is created.
    /// </summary>
    [System.NonSerialized, HideInInspector]
    public int MyFriendServerSeq;
    [System.NonSerialized, HideInInspector]
    public long MyFriendSeq;    // 친구 시퀀스.

    public UILabel MyFriend_Name;
    public UILabel MyFriend_BP;
    public UILabel MyFriend_Level;
    public UILabel MyFriend_GuildName;
    public UILabel MyFriend_GuildLevel;
    public UILabel MyFriend_LoginTime;
    public UISprite MyFriend_Img;
    public UILabel MyFriend_HeroLevel;
    public UILabel MyFriend_HeroGrade;
    public UILabel MyFriend_HeroStar;
    public UILabel MyFriend_RemainSoulTime;
    public UISprite MyFriend_GuildImg;

    // 마을가기.
    public UIImageButton MyFriend_VisitBtn;
    public UIButtonMessage MyFriend_VisitBtnMsg;
    public UIImageButton MyFriend_SendMsgBtn;
    public UIButtonMessage MyFriend_SendMsgBtnMsg;
    public UIImageButton MyFriend_DeleteBtn;
    public UIButtonMessage MyFriend_DeleteBtnMsg;
    public UIImageButton MyFriend_WaitingBtn;
    public UIButtonMessage MyFriend_WaitingBtnMsg;
    public UIImageButton MyFriend_AddBtn;
    public UIButtonMessage MyFriend_AddBtnMsg;
    public UIImageButton MyFriend_BlockBtn;
    public UIButtonMessage MyFriend_BlockBtnMsg;
    public UIImageButton MyFriend_BlockReleaseBtn;
    public UIButtonMessage MyFriend_BlockReleaseBtnMsg;
    public UIImageButton MyFriend_AcceptBtn;
    public UIButtonMessage MyFriend_AcceptBtnMsg;
    public UIImageButton MyFriend_RefuseBtn;
    public UIButtonMessage MyFriend_RefuseBtnMsg;
    public UIImageButton MyFriend_SendSoulBtn;      // 영혼보내기 버튼
    public UIButtonMessage MyFriend_SendSoulBtnMsg;
    public UIImageButton MyFriend_SendAlreadySoulBtn;       // 영혼보내기 후. 버튼
    public UIImageButton MyFriend_RequestCancelBtn;
    public UIButtonMessage MyFriend_RequestCancelBtnMsg;

    // 나의 친구를 셋팅
    public void SettingNowFriend()
    {
        // The visit and send-message objects are reached through their UIButtonMessage components,
        // the rest through their UIImageButton components.
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(true);
        MyFriend_WaitingBtn.gameObject.SetActive(false);
        MyFriend_AddBtn.gameObject.SetActive(false);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(false);
        MyFriend_AcceptBtn.gameObject.SetActive(false);
        MyFriend_RefuseBtn.gameObject.SetActive(false);   
        MyFriend_SendSoulBtn.gameObject.SetActive(true);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(false);
        MyFriend_RequestCancelBtn.gameObject.SetActive(false);
    }

    // 나의 친구를 셋팅. 보냈던 친구.
    public void SettingNowFriendAlreadySendSoul(int nRemainSec)
    {
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(true);
        MyFriend_WaitingBtn.gameObject.SetActive(false);
        MyFriend_AddBtn.gameObject.SetActive(false);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(false);
        MyFriend_AcceptBtn.gameObject.SetActive(false);
        MyFriend_RefuseBtn.gameObject.SetActive(false);
        MyFriend_SendSoulBtn.gameObject.SetActive(false);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(true);
        MyFriend_RequestCancelBtn.gameObject.SetActive(false);
        // Any nRemainSec below 3600, including 0 or a negative value, shows as one hour.
        MyFriend_RemainSoulTime.text = RemainSoulTimeToString(nRemainSec);
    }

    /// <summary>
    /// Pending state: only visit and the waiting button are shown.
    /// </summary>
    public void SettingWaitingFriend()
    {
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(false);
        MyFriend_WaitingBtn.gameObject.SetActive(true);
        MyFriend_AddBtn.gameObject.SetActive(false);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(false);
        MyFriend_AcceptBtn.gameObject.SetActive(false);
        MyFriend_RefuseBtn.gameObject.SetActive(false);  
        MyFriend_SendSoulBtn.gameObject.SetActive(false);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(false);
        MyFriend_RequestCancelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Not yet a friend: visit and add are shown.
    /// </summary>
    public void SettingAddFriend()
    {
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(false);
        MyFriend_WaitingBtn.gameObject.SetActive(false);
        MyFriend_AddBtn.gameObject.SetActive(true);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(false);
        MyFriend_AcceptBtn.gameObject.SetActive(false);
        MyFriend_RefuseBtn.gameObject.SetActive(false);
        MyFriend_SendSoulBtn.gameObject.SetActive(false);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(false);
        MyFriend_RequestCancelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Blocked user: visit and block-release are shown; the block button itself is off in every
    /// Setting method.
    /// </summary>
    public void SettingBlockUser()
    {
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(false);
        MyFriend_WaitingBtn.gameObject.SetActive(false);
        MyFriend_AddBtn.gameObject.SetActive(false);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(true);
        MyFriend_AcceptBtn.gameObject.SetActive(false);
        MyFriend_RefuseBtn.gameObject.SetActive(false);
        MyFriend_SendSoulBtn.gameObject.SetActive(false);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(false);
        MyFriend_RequestCancelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Outgoing request: visit and request-cancel are shown.
    /// </summary>
    public void SettingRequestFriend()
    {
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(false);
        MyFriend_WaitingBtn.gameObject.SetActive(false);
        MyFriend_AddBtn.gameObject.SetActive(false);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(false);
        MyFriend_AcceptBtn.gameObject.SetActive(false);
        MyFriend_RefuseBtn.gameObject.SetActive(false); 
        MyFriend_SendSoulBtn.gameObject.SetActive(false);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(false);
        MyFriend_RequestCancelBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Incoming request: visit plus both accept and refuse are shown.
    /// </summary>
    public void SettingAcceptFriend()
    {
        MyFriend_VisitBtnMsg.gameObject.SetActive(true);
        MyFriend_SendMsgBtnMsg.gameObject.SetActive(false);
        MyFriend_DeleteBtn.gameObject.SetActive(false);
        MyFriend_WaitingBtn.gameObject.SetActive(false);
        MyFriend_AddBtn.gameObject.SetActive(false);
        MyFriend_BlockBtn.gameObject.SetActive(false);
        MyFriend_BlockReleaseBtn.gameObject.SetActive(false);
        MyFriend_AcceptBtn.gameObject.SetActive(true);
        MyFriend_RefuseBtn.gameObject.SetActive(true); 
        MyFriend_SendSoulBtn.gameObject.SetActive(false);
        MyFriend_SendAlreadySoulBtn.gameObject.SetActive(false);
        MyFriend_RequestCancelBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each label is optional and skipped when unassigned; the star label needs the hero table row
    /// for the leader hero's index.
    /// </summary>
    public void SettingFriendHeroInfo(LeaderHeroInfo kInfo)
    {
        if (MyFriend_HeroLevel != null)
        {
            // Level is shown as a bare number with no prefix.
            MyFriend_HeroLevel.text = kInfo.m_nLeaderHeroLevel.ToString();
        }
        if (MyFriend_HeroGrade != null)
        {
            // Grade 0 shows nothing, so an unupgraded hero has a blank grade; grade 3 shows "+3".
            if (kInfo.m_nLeaderHeroGrade == 0)
            {
                MyFriend_HeroGrade.text = string.Empty;
            }
            else
            {
                MyFriend_HeroGrade.text = "+" + kInfo.m_nLeaderHeroGrade.ToString();
            }
        }
        if (MyFriend_HeroStar != null)
        {
            // The index must exist in the hero table whenever the star label is assigned, as
            // kValue.Class is read directly.
            TBL.WD_Hero.HeroBase.Values kValue = TableManager.GetHeroBase(kInfo.m_nLeaderHeroIndex);
            string strstar = string.Empty;
            // One "&" per point of table Class, e.g. Class 4 gives "&&&&"; a Class of 0 or less
            // gives an empty label.
            for (int i = 0; i < kValue.Class; i++)
            {
                strstar += "&";   
            }
            MyFriend_HeroStar.text = strstar.ToString();

        }
    }

    /// <summary>
    /// Used only by SettingNowFriendAlreadySendSoul in this class; returns the label text without
    /// touching any widget.
    /// </summary>
    private string RemainSoulTimeToString(int nRemainSec)
    {
        string remainSoulTimeStr = string.Empty;
        // Integer division truncates: 7199 seconds gives 1, 7200 gives 2, and 1800 gives 0, which
        // the next check raises to 1.
        int hour = nRemainSec / 3600; // 3600sec = 1hour 이기 때문에 3600 단위로 나눠주면 시간이 나온다. 
        if (hour <= 0)          // 1시간 마다 보낼수 있기 때문에 0이 나오면 강제로 1시간으로 표시
            hour = 1;

        // The unit text after the number comes from the ETC string table, so the label reads e.g.
        // "2" followed by that entry.
        remainSoulTimeStr = hour.ToString() + TableManager.GetETCString(350000118); //"시간";

        return remainSoulTimeStr;
    }
}
