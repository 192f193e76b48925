using UnityEngine;

/// <summary>
/// A guild in the ranking and search lists: rank with its change since the last ranking, emblem,
/// class, points, members, and the join request / request cancel buttons.
/// </summary>
public class Guild_NoGuildRankListItemView : MonoBehaviour
{
    public WD_GuildStruct.GuildRankInfo _GuildRankInfo;

    public UISprite Spr_Background;
    public Color MyListColor = Color.white;
    public Color NormalListColor = Color.white;

    public UISprite Spr_Rank;
    public UILabel Label_Rank;
    public UILabel Label_Name;
    public UILabel Label_GP;
    public UILabel Label_NowMember;
    public UILabel Label_MaxMember;
    public UISprite Spr_Emblem1, Spr_Emblem2, Spr_Emblem3, Spr_Emblem4;
    public UISprite Spr_Class1, Spr_Class2;

    public GameObject Obj_RankUp;
    public GameObject Obj_RankDown;
    public UILabel Label_RankChange;

    public UIImageButton Btn_GuildRequest;
    public UILabel Label_GuildRequest;
    public UIButtonMessage Msg_Request;
    public UIButtonMessage Msg_Cancel;
    public UIButtonMessage Msg_Info;

    /// <summary>
    /// Shows how many places the guild rose or fell since the previous ranking (0: new or none).
    /// </summary>
    public void SetRank(int iRank, int iPreRank)
    {
        int iChange = iPreRank > 0 ? iPreRank - iRank : 0;
        if (Obj_RankUp != null) Obj_RankUp.SetActive(iChange > 0);
        if (Obj_RankDown != null) Obj_RankDown.SetActive(iChange < 0);
        if (Label_RankChange != null)
            Label_RankChange.text = iChange != 0 ? Mathf.Abs(iChange).ToString() : "-";
    }

    public void OnGuildRequestCancel()
    {
        if (Msg_Request != null) Msg_Request.gameObject.SetActive(false);
        if (Msg_Cancel != null) Msg_Cancel.gameObject.SetActive(true);
    }

    public void OffGuildRequestCancel()
    {
        if (Msg_Request != null) Msg_Request.gameObject.SetActive(true);
        if (Msg_Cancel != null) Msg_Cancel.gameObject.SetActive(false);
    }
}
