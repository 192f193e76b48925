/*
 * Target attack panel. CheckUser marks a search as found whenever the input label has any text.
 * After such a find, SendAttackMessage closes the panel and asks SearchViewController to invade
 * that name. IsFindOK is the state shared by the two steps, and it is cleared on close and at the
 * start of each check.
 */
using UnityEngine;

public class TargetAttackView : MonoBehaviour {
    public bool IsFindOK = false;
    public UIInput UIInput_UserNameSearch;
    public UILabel Label_FindUserInfo;
    public UILabel Label_ChanceCount;

    private void OnEnable()
    {
        // Enabling the panel again resets the result text but not IsFindOK.
        Label_FindUserInfo.text = "검색한 유저가 없습니다.";
    }

    /// <summary>
    /// 타겟공격창 닫기
    /// </summary>
    private void CloseUI()
    {
        IsFindOK = false;

        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.TownMainView.ChangeView(TownMainViewController.ViewType.TownMenu, false);
            BackButtonManager.Instance.DeleteBackMessage();
        }
    }

    private void CheckUser()
    {
        IsFindOK = false;

        string UserName = UIInput_UserNameSearch.label.text;

        if (UserName.Length > 0)
        {
            Label_FindUserInfo.text = "발견유저 : " + UIInput_UserNameSearch.label.text;
            IsFindOK = true;
        }
    }

    public void SendAttackMessage()
    {
        if (IsFindOK == false)
        {
            Label_FindUserInfo.text = "검색된 유저가 없습니다. 다시 검색해주세요.";
            return;
        }

        TownMaster.Instance.CheckBattleNotice();

        string UserName = UIInput_UserNameSearch.label.text;

        // If the name was cleared after the search, this returns after the battle notice check and
        // leaves the panel open.
        if(UserName.Length == 0)
        {
            return;
        }

        CloseUI();

        // With no SearchViewController the panel still closes, but no request is sent.
        if (SearchViewController.Instance != null )
        {
            IsFindOK = false;

            GlobalData.Instance.IsTargetAttack = true;

            SearchViewController.Instance.ReqInvasion(UserName);
        }
    }
}
