/*
 * Drives the rent-register screen, which has a friend/suggested tab toggle, a user list grid, a
 * hero list grid and a help popup. The screen is shown and hidden by moving it between the "GUI"
 * and "Hide" layers, and going back puts the setting view on "GUI" again. SettingListForRent pools
 * user rows: it reuses existing rows by index, creates extra rows from the prefab and destroys any
 * surplus. Switching tabs clears the hero list, and going back clears both lists and resets the
 * tab and selection state.
 */
using UnityEngine;
using System.Collections.Generic;

public class RentHeroRegisterViewController : MonoBehaviour
{
    public RentHeroViewController ParentView = null;
    public RentHeroSettingViewController ViewCtrl_Setting = null;
    public UIGrid Grid_UserList = null;
    public UIGrid Grid_HeroList = null;
    public GameObject Window_Help = null;
    public GameObject Prefab_RentUserListItem = null;
    public GameObject Prefab_RentHeroListItem = null;
    public UICheckbox Inst_FriendTab = null;
    public UICheckbox Inst_SuggestTab = null;

    #region local variables
    /// <summary>
    /// Holds the nick of the last picked user. OnSelectedUser ignores a pick that matches it, and
    /// going back resets it to empty.
    /// </summary>
    private string SelectedUserNick = string.Empty;
    /// <summary>
    /// True while the friend tab is active; the tab handlers use it to skip clicks on the tab that
    /// is already current.
    /// </summary>
    private bool TabIsFriend = true;
    #endregion
    #region local variables
    private List<RentUserListItem> RentUserList = new List<RentUserListItem>();
    private List<RentHeroListItem> RentHeroList = new List<RentHeroListItem>();
    #endregion
    private void Start()
    {
        SettingForLocalization();
        Window_Help.gameObject.SetActive(false);
    }
    private void SettingForLocalization()
    {
    }

    public void ShowRegister()
    {
        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("GUI"));
    }

    #region button controllers
    private void OnClickBack( GameObject btn )
    {
        ClearUserList();
        ClearHeroList();
        // This view is hidden and the setting view shown by changing layers, not by deactivating
        // either object.
        NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("Hide"));
        NGUITools.SetLayer(ViewCtrl_Setting.gameObject, LayerMask.NameToLayer("GUI"));

        //Local Values Reset
        SelectedUserNick = string.Empty;
        TabIsFriend = true;
        Inst_FriendTab.Set( true );
        Inst_SuggestTab.Set(false);
    }

    private void OnClickHideHelp(GameObject btn)
    {
        Window_Help.gameObject.SetActive(false);
    }
    private void OnClickShowHelp(GameObject btn)
    {
        Window_Help.gameObject.SetActive(true);
    }

    private void OnClickMyFriend( GameObject btn )
    {
        if( TabIsFriend )
            return;

        TabIsFriend = true;

        ClearHeroList();
    }

    private void OnClickSuggest( GameObject btn )
    {
        if( TabIsFriend == false )
            return;

        TabIsFriend = false;
        ClearHeroList();
    }
    #endregion



    private void OnSelectedUser( GameObject btn )
    {
        RentUserListItem kItem = btn.GetComponent< RentUserListItem >();
        // Returns early on a missing component, missing info, or a nick equal to the current
        // selection, so picking the same user again changes nothing.
        if( kItem == null || kItem.RentUserInfo == null || kItem.RentUserInfo.m_UserNick.CompareTo( SelectedUserNick ) == 0 )
            return;

        SelectedUserNick = kItem.RentUserInfo.m_UserNick;
    }

    private void OnSelectedHero( GameObject btn )
    {
        RentHeroListItem kItem = btn.GetComponent< RentHeroListItem >();
        // A leader hero index of zero counts as no hero and is ignored; otherwise a waiting window
        // opens with a fixed message.
        if( kItem == null || kItem.RentFriendInfo == null || kItem.RentFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex == 0 )
            return;

        TownMaster.Instance.OnWaitingWindow("정보를 수신 중입니다...");
    }

    private void SettingListForRent( bool bIsFriend )
    {
        WD_Struct.FriendList kList = null;
        if( bIsFriend )
        {
            kList = BattleDataManager.Instance.RentFriendList;
        }
        else
        {
            kList = BattleDataManager.Instance.RentSuggestList;
        }

        int iCount = 0;
        // With 5 pooled rows and 3 entries, rows 0 to 2 are unchecked and refilled. The cleanup
        // loop then destroys rows 4 and 3 from the end, so RemoveAt never shifts a row that is
        // still to be visited.
        for( int i = 0 ; i < kList.elementVector.Count ; i++ )
        {
            WD_Struct.FriendInfo kInfo = kList.elementVector[ i ];

            RentUserListItem kItem = null;
            if ( RentUserList.Count > i)
            {
                kItem = RentUserList [i];
                kItem.GetComponent<UICheckbox>().Set(false);
            }
            else
            {
                GameObject kObj = (GameObject)GameObject.Instantiate(Prefab_RentUserListItem);
                NGUITools.SetLayer(kObj.gameObject, this.gameObject.layer);
                kObj.transform.parent = Grid_UserList.transform;
				kObj.GetComponent<UICheckbox>().Set( false );
                kObj.transform.localPosition = new Vector3(0, 0, 0);
                kObj.transform.localScale = new Vector3(1, 1, 1);
                kObj.GetComponent<UIButtonMessage>().target = this.gameObject;

				// The grid is the radio root, so checking one user row unchecks its siblings. The
				// drag contents is linked to the draggable panel that is the grid's parent.
				kObj.GetComponent< UICheckbox >().radioButtonRoot = Grid_UserList.transform;
                kObj.GetComponent<UIDragPanelContents>().draggablePanel = Grid_UserList.transform.parent.GetComponent<UIDraggablePanel>();
                kItem = kObj.GetComponent<RentUserListItem>();

                // Any UIPanel on the new instance is destroyed so the row does not keep a panel of
                // its own inside the list.
                if (kObj.GetComponent<UIPanel>() != null) { GameObject.Destroy(kObj.GetComponent<UIPanel>()); }
                RentUserList.Add(kItem);
            }           
            kItem.SettingData( kInfo, bIsFriend );
            iCount++;
        }

        for( int i = RentUserList.Count - 1 ; i >= iCount ; i-- )
        {
            RentUserList[ i ].RentUserInfo = null;
            // Unity defers object destruction, so the row is unparented first to keep the
            // Reposition below from still laying it out.
            RentUserList[ i ].gameObject.transform.parent = null;
            NGUITools.Destroy( RentUserList[ i ].gameObject );
            RentUserList.RemoveAt( i );
        }

        Grid_UserList.Reposition();
        Grid_UserList.transform.parent.GetComponent< UIDraggablePanel >().ResetPosition();
    }

    private void ClearUserList()
    {
        for (int i = 0; i < RentUserList.Count; i++)
        {
            RentUserList[i].transform.parent = null;
            NGUITools.Destroy(RentUserList[i].gameObject);
        }

        RentUserList.Clear();
        Grid_UserList.Reposition();
        Grid_UserList.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
    }

    private void ClearHeroList()
    {
        for (int i = 0; i < RentHeroList.Count; i++)
        {
            RentHeroList[i].transform.parent = null;
            NGUITools.Destroy(RentHeroList[i].gameObject);
        }

        RentHeroList.Clear();
        Grid_HeroList.Reposition();
        Grid_HeroList.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
    }
}
