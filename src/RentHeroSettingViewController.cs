/*
 * Runs the rent-hero setting screen. It rebuilds a grid of rentable friend heroes from
 * UserDataManager, switches their labels between grade and level, and starts the battle that the
 * parent RentHeroViewController was opened for. OnClickDoBattle refuses PvP and revenge battles
 * while a town-protection buff is active; otherwise it turns the setting view off and sends the
 * request that matches eCallType. The two instant-start methods fill in the parent's call state
 * themselves and then request a PvP match or a stage join directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class RentHeroSettingViewController : MonoBehaviour
{
	public RentHeroViewController ParentView = null;
	public GameObject Prefab_FriendHeroListItem = null;
	public UIGrid Grid_FriendList = null;
    public UIDraggablePanel Panel_FriendListDraggable = null;

	[System.NonSerialized][HideInInspector]
	public List<RentFriendHeroListItemView> FriendHeroLists = new List<RentFriendHeroListItemView> ();
	/// <summary>
	/// True while labels show grade; each sort handler returns early if its mode is already active.
	/// </summary>
	private bool IsSortedByGrade = true;

	void Start ()
	{
		SettingForLocalization();
	}
	
	private void SettingForLocalization()
	{
	}
	
	public void UIOn()
	{
		ResetRentableFriendList ();
	}

	private void ResetRentableFriendList ()
	{
		// DestroyImmediate removes the old rows at once, so the new rows are the grid's only
		// children when it repositions.
		for (int i = 0; i < FriendHeroLists.Count; i++)
			DestroyImmediate( FriendHeroLists [i].gameObject );

		FriendHeroLists.Clear ();

		// Only the first entry is built with IsHero true; for example, three entries give true,
		// false and false.
		bool IsHero = true;
		for (int i = 0; i < UserDataManager.Instance.RentableFriendHeroList.elementVector.Count; i++)
		{
			GameObject kObj = (GameObject)GameObject.Instantiate( Prefab_FriendHeroListItem );
            RentFriendHeroListItemView kItem = kObj.GetComponent< RentFriendHeroListItemView >();
            kItem.SettingData(UserDataManager.Instance.RentableFriendHeroList.elementVector[i], IsHero, Grid_FriendList.transform,true);
            kItem.ChangeNameToGrade();

			kObj.transform.parent = Grid_FriendList.transform;
			kObj.transform.localPosition = new Vector3( 0, 0, 0 );
			kObj.transform.localScale = new Vector3( 1, 1, 1 );
            if( kObj.GetComponent<UIPanel>() != null ) { GameObject.Destroy( kObj.GetComponent<UIPanel>() ); }
            FriendHeroLists.Add(kItem);

            IsHero = false;
		}

		// Flags the grid to lay the new rows out on its next update rather than right here.
		Grid_FriendList.repositionNow = true;
	}

    #region button callbacks
    private void OnClickSortByGrade(GameObject btn)
    {
        if (IsSortedByGrade) return;

        FriendHeroLists.ForEach(x => { x.ChangeNameToGrade();});
        Grid_FriendList.repositionNow = true;
        IsSortedByGrade = true;
    }

    private void OnClickSortByLevel( GameObject btn )
    {
        if (!IsSortedByGrade) return;

        FriendHeroLists.ForEach(x => { x.ChangeNameToLevel(); });
        Grid_FriendList.repositionNow = true;
        IsSortedByGrade = false;
    }
	private void OnClickClose( GameObject btn )
	{
        // Close also opens the town menu view, while Back only turns the setting view off.
        TownMaster.Instance.OffRentHeroSetting();
        TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.TownMenu);
	}

    private void OnClickBack(GameObject btn)
    {
        TownMaster.Instance.OffRentHeroSetting();
    }

    public void OnClickDoBattle( GameObject btn )
    {
        bool IsProtectTownActive = false;
        // Scans the active buffs for one whose table effect type equals the BFT_PROTECT_TOWN name,
        // and stops at the first match.
        for (int i = 0; i < TownMaster.Instance.TownMenuView._NowOnBuffList.Count; i++ )
        {
            OnBuffInfo kInfo = TownMaster.Instance.TownMenuView._NowOnBuffList[i];
            string sName = TableManager.GetBuffBase(kInfo.m_nBuffIndex).BuffEffectType;

            if( sName == WD_Define.BUFF_EFFECT_TYPE.BFT_PROTECT_TOWN.ToString() )
            {
                IsProtectTownActive = true;
                break;
            }
        }

        // While that buff is on, PvP and revenge calls return without sending anything; PvE and
        // challenge calls still go ahead.
        if( IsProtectTownActive )
        {
            if (ParentView.eCallType == RentHeroViewController.CallType.CallFrom_PvP ||
                ParentView.eCallType == RentHeroViewController.CallType.CallFrom_Revenge)
                return;
        }
        
        OnClickDoBattle2( btn );
    }
    private void OnClickDoBattle2(GameObject btn2)
    {
        // The setting view is turned off before any request is sent, whatever the call type.
        OnClickBack(null);

        if (ParentView.eCallType == RentHeroViewController.CallType.CallFrom_PvP)
        {
            NetBattleData.Instance.IsRevengeBattle = false;
            if (ParentView.SearchView != null)
            {
                ParentView.SearchView.ReqRegisterPvPMatch();
            }
        }
        else if (ParentView.eCallType == RentHeroViewController.CallType.CallFrom_PvE)
        {
            NetBattleData.Instance.IsRevengeBattle = false;
            if (ParentView.SearchView != null)
            {
                ParentView.SearchView.ReqStageJoin();
            }
        }
        else if (ParentView.eCallType == RentHeroViewController.CallType.CallFrom_Revenge)
        {
            // Only the revenge path sets IsRevengeBattle true. It sends its request through the
            // message box controller with the stored battle number and target nick instead of
            // through SearchView.
            NetBattleData.Instance.IsRevengeBattle = true;
            TownMaster.Instance.TownMenuView._MessageBoxViewController.ReqRevangeBattle(ParentView.BattleNumber, ParentView.TargetNick);
        }
        else if(ParentView.eCallType == RentHeroViewController.CallType.CallFrom_Challenge )
        {
            NetBattleData.Instance.IsRevengeBattle = false;
            if (ParentView.SearchView != null)
            {
                ParentView.SearchView.ReqInvasion(ParentView.TargetNick);
            }
        }
    }

    public void DoPvpBattleInstantStart(SearchViewController _SearchViewController)
    {
        // Resets the parent's target nick and battle number so that no earlier revenge or
        // challenge values remain.
        ParentView.eCallType = RentHeroViewController.CallType.CallFrom_PvP;
        ParentView.TargetNick = string.Empty;
        ParentView.BattleNumber = 0;
        ParentView.SearchView = _SearchViewController;
        NetBattleData.Instance.IsRevengeBattle = false;
        if (ParentView.SearchView != null)
        {
            ParentView.SearchView.ReqRegisterPvPMatch();
        }
    }

    public void DoPveBattleInstantStart(SearchViewController _SearchViewController)
    {
        ParentView.eCallType = RentHeroViewController.CallType.CallFrom_PvE;
        ParentView.TargetNick = string.Empty;
        ParentView.BattleNumber = 0;
        ParentView.SearchView = _SearchViewController;
        NetBattleData.Instance.IsRevengeBattle = false;
        if (ParentView.SearchView != null)
        {
            ParentView.SearchView.ReqStageJoin();
        }
    }
    #endregion
}
