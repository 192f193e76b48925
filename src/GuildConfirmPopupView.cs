/*
 * OnGuildConfirmView fills every label, shows the popup and registers OffGuildConfirmView so the
 * back button hides it. The level is shown as a plain number, and every label must be assigned.
 * FriendSeq and FriendServerSeq are non-serialized, so they start at 0 on each new instance and
 * must be set at runtime.
 */
using System;
using UnityEngine;

/// <summary>
/// 길드 상세 랭크에 플레이어(우리 길드원)를 선택했을 때 표시되는 팝업
/// </summary>
public class GuildConfirmPopupView : MonoBehaviour
{
    public UILabel Label_Title;
    public UILabel Label_Msg;
    public UILabel Label_Desc;

    public UILabel Label_Name;
    public UILabel Label_Level;
    
    public UIButtonMessage Btn_OK;
    public UIButtonMessage Btn_Cancel;
    
    /// <summary>
    /// Not saved with the scene or prefab, and hidden from the inspector.
    /// </summary>
    [System.NonSerialized, HideInInspector]
    public long FriendSeq = 0;

    [System.NonSerialized, HideInInspector]
    public byte FriendServerSeq = 0;

    public GameObject Btn_AddFriend;

    /// <summary>
    /// 길드원 정보에 대한 팝업을 엽니다
    /// </summary>
    public void OnGuildConfirmView(string szTitle, string szMsg, string szDesc, string szName, int iLevel)
    {
        Label_Title.text = szTitle;
        Label_Msg.text = szMsg;
        Label_Desc.text = szDesc;

        Label_Name.text = szName;
        Label_Level.text = iLevel.ToString();
        
        this.gameObject.SetActive(true);
        BackButtonManager.Instance.AddBackMessage(gameObject, "OffGuildConfirmView", null);
    }

    public void OffGuildConfirmView()
    {
        this.gameObject.SetActive(false);
    }
}
