/*
 * Routes town data notifications to whichever screen owns them, chosen by
 * GlobalData.Instance.LoginType: the login view during Login, TownMaster in Town, and GlobalData's
 * QuickInstance in Quick. Hero lists, time events and, outside Login, storehouse items are written
 * directly into UserDataManager. A destroy-gimmick notice looks up the town's buildings by DB key
 * and switches the matching gimmick buildings to the destroy state.
 */
using UnityEngine;
using PACKETSENDER = ReaL.Send;

/// <summary>
/// 마을(Town)에 관해 서버로부터 받은 프로토콜을 파싱하는 클래스입니다.
/// </summary>
public class WD_ProtocolTownParser : ProtocolTown_Parser<AsyncSocket>
{
	#region Static Fucntions.

	#endregion

	/// <summary>
	/// 영웅 리스트 알림
	/// </summary>
	/// <param name="protocol"></param>
	public override void ParseGSC_HERO_LIST_NTF(WD_ProtocolTown.GSC_HERO_LIST_NTF protocol, AsyncSocket arg)
	{
		// The hero list replaces the stored one as a whole, in any login state, and the tired-hero
		// controller is given that same list when it exists.
		UserDataManager.Instance.MyHeroList = protocol.m_UserHeroList;
        if (HeroTiredController.Instance != null)
            HeroTiredController.Instance.SettingTiredHeroList(UserDataManager.Instance.MyHeroList);
	}

	/// <summary>
	/// 건물 리스트 알림
	/// </summary>
	/// <param name="protocol"></param>
	public override void ParseGSC_BUILDING_LIST_NTF(WD_ProtocolTown.GSC_BUILDING_LIST_NTF protocol, AsyncSocket arg)
	{
		// Only the receiver for the current login type gets the packet; any other type, or a
		// missing receiver, drops it.
		if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
		{
			if (NewLoginViewController.Instance != null)
				NewLoginViewController.Instance.GSC_BUILDING_LIST_NTF(protocol);

        }
		else if (GlobalData.Instance.LoginType == LoginArea.Town) // 마을 접속시
		{
			if (TownMaster.Instance != null)
				TownMaster.Instance.GSC_BUILDING_LIST_NTF(protocol);
		}
		else if (GlobalData.Instance.LoginType == LoginArea.Quick) // 빠른접속시
		{
			if (GlobalData.Instance.QuickInstance != null)
				GlobalData.Instance.QuickInstance.GSC_BUILDING_LIST_NTF(protocol);
		}
	}

	/// <summary>
	/// 병사 리스트 알림
	/// </summary>
	/// <param name="protocol"></param>
	public override void ParseGSC_SOLDIER_LIST_NTF(WD_ProtocolTown.GSC_SOLDIER_LIST_NTF protocol, AsyncSocket arg)
	{
		if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
		{
			// Unlike the building and quest lists, a soldier list received in the Login state
			// falls back to TownMaster when NewLoginViewController is null.
			if (NewLoginViewController.Instance != null)
				NewLoginViewController.Instance.GSC_SOLDIER_LIST_NTF(protocol);
			else if (TownMaster.Instance != null) // pushed in the town after the login
				TownMaster.Instance.GSC_SOLDIER_LIST_NTF(protocol);
		}
		else if (GlobalData.Instance.LoginType == LoginArea.Town) // 마을 접속시
		{
			if (TownMaster.Instance != null)
				TownMaster.Instance.GSC_SOLDIER_LIST_NTF(protocol);
		}
		else if (GlobalData.Instance.LoginType == LoginArea.Quick) // 빠른접속시
		{
			if (GlobalData.Instance.QuickInstance != null)
				GlobalData.Instance.QuickInstance.GSC_SOLDIER_LIST_NTF(protocol);
		}
	}

	/// <summary>
	/// 퀘스트 리스트 알림
	/// </summary>
	/// <param name="protocol"></param>
	public override void ParseGSC_QUEST_LIST_NTF(WD_ProtocolTown.GSC_QUEST_LIST_NTF protocol, AsyncSocket arg)
	{
		if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
		{
			if (NewLoginViewController.Instance != null)
				NewLoginViewController.Instance.GSC_QUEST_LIST_NTF(protocol);
		}
		else if (GlobalData.Instance.LoginType == LoginArea.Town) // 마을 접속시
		{
			if (TownMaster.Instance != null)
				TownMaster.Instance.GSC_QUEST_LIST_NTF(protocol);
		}
		else if (GlobalData.Instance.LoginType == LoginArea.Quick) // 빠른접속시
		{
			if (GlobalData.Instance.QuickInstance != null)
				GlobalData.Instance.QuickInstance.GSC_QUEST_LIST_NTF(protocol);
		}
	}

    /// <summary>
    /// 창고 리스트 알림
    /// </summary>
    /// <param name="protocol"></param>
    public override void ParseGSC_STOREHOUSE_ITEM_LIST_NTF(WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF protocol, AsyncSocket arg)
    {
		// Storehouse items go to the login view during Login; in every other state, including
		// types not listed elsewhere, the stored list is replaced, the view list is emptied and
		// IsNeedClearStoreHouse is set.
		if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
		{
			if (NewLoginViewController.Instance != null)
				NewLoginViewController.Instance.GSC_STOREHOUSE_ITEM_LIST_NTF(protocol);
		}
        else
        {
            // The old list's elements are cleared before the reference is replaced, so any other
            // holder of the old list object also sees it empty.
            UserDataManager.Instance.MyStoreHouseItemList.elementVector.Clear();
            UserDataManager.Instance.MyStoreHouseItemList = protocol.m_kList;
            UserDataManager.Instance._StoreHouseItemViewList.Clear();

            GlobalData.Instance.IsNeedClearStoreHouse = true;
        }
    }
	/// <summary>
	/// 전투 기록 알림
	/// </summary>
	/// <param name="protocol"></param>
	public override void ParseSCA_BATTLE_HISTORY_NTF(WD_ProtocolTown.SCA_BATTLE_HISTORY_NTF protocol, AsyncSocket arg)
	{
		// Battle history is handled only in the Login state; in Town or Quick it is ignored here.
		if (GlobalData.Instance.LoginType == LoginArea.Login) // 로그인
		{
			if (NewLoginViewController.Instance != null)
				NewLoginViewController.Instance.SCA_BATTLE_HISTORY_NTF(protocol);
		}
	}

	public override void ParseGSC_TIME_EVNET_LIST_NTF(WD_ProtocolTown.GSC_TIME_EVNET_LIST_NTF protocol, AsyncSocket arg)
	{
		// The time event list is replaced whenever UserDataManager exists, whatever the login
		// type.
		if (UserDataManager.Instance != null)
			UserDataManager.Instance.MyTimeEventList = protocol.kList;
	}

    public override void ParseGSC_DESTROY_GIMMICK_NTF(WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF protocol, AsyncSocket arg)
    {
        if (TownMaster.Instance == null)
            return;

        // Every building in MyDefaultBuildingScripts is checked, and the loop does not stop early,
        // so every gimmick with the key is destroyed.
        foreach (DefaultBuilding defaultBuilding in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
        {
            // A matching DB key alone is not enough: the building must also be a GimmickBuilding,
            // so a non-gimmick building with the same key is left alone.
            if (defaultBuilding.DBKey == protocol.m_nBuildingKey && defaultBuilding as GimmickBuilding)
            {
                ((DefaultBuilding)defaultBuilding).BuildingState = WD_Define.BUILDING_STATE.BS_DESTROY;

                // Both the shared BuildingState field and the gimmick's own SetStateDestroy(true)
                // are updated.
                GimmickBuilding gimmickBuilding = defaultBuilding as GimmickBuilding;
                if (gimmickBuilding != null)
                    gimmickBuilding.SetStateDestroy(true);
            }
        }
    }
}
