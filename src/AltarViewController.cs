/*
 * Drives the altar screen from UserDataManager's altar buildings and hero list. UIOn picks the tab
 * of the altar selected in town, and UpdateViewList then redraws tabs, the placed hero and the
 * hero rows from that state. DoSetAltar and OnClickReset each send one server request at a time,
 * guarded by IsServerRequest. Only an ACK changes the altar's m_nAltarHeroIdentity, and after that
 * RemakeStatue rebuilds the matching statue in town from the updated data. OnCompleteAllOutAltar
 * is the shared entry for an emptied altar and also redraws the screen, but only while it is open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using WD_Struct;

/// <summary>
/// The altar screen (ViewType.BT_ALTAR): one tab per altar the player owns, the hero placed on the
/// selected altar, and every hero with a button to place it. Placing and clearing go through the
/// server; the altar's statue in town follows the answer.
/// </summary>
public class AltarViewController : GameViewController
{
    public GameObject UICamera;
    public GameObject TopParent;
    public GameObject menuRootObject;

    MenuAltar menuAltar;
    bool FirstLoading = false;
    /// <summary>
    /// Set when a place or reset request starts. Any reply or socket error clears it. While it is
    /// set, further clicks are ignored.
    /// </summary>
    bool IsServerRequest = false;
    int SelectAltarSlot = 1;                    // 1-based, the tab shown (UserDataManager's altar slots count from 0)
    /// <summary>
    /// The rows built by the last SettingHeroList. They are destroyed before each rebuild, so
    /// repeated refreshes don't stack rows.
    /// </summary>
    List<AltarHeroListItemView> List_HeroView = new List<AltarHeroListItemView>();

    protected override GameObject GetUICamera()
    {
        return UICamera;
    }

    void InitFirstLoading()
    {
        if (FirstLoading)
            return;

        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuAltar")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            TopParent.transform.localPosition = Vector3.zero;
            TopParent.transform.localScale = Vector3.one;
        }
        menuAltar = TopParent.GetComponent<MenuAltar>();
        FirstLoading = true;
    }

    public override void UIOn()
    {
        InitFirstLoading();
        TopParent.SetActive(true);
        BaseInitUSerDataSetting();
        OnBaseMenu(true);

        // The altar whose menu was opened is shown first.
        SelectAltarSlot = 1;
        // The slot comes back 0-based from the DBKey lookup, so +1 turns it into a tab number; for
        // example, slot 0 becomes tab 1.
        if (TownMaster.Instance._BuildController.SelectedObstacle != null)
        {
            StatueBuilding kAltar = TownMaster.Instance._BuildController.SelectedObstacle.GetComponent<StatueBuilding>();
            if (kAltar != null)
                SelectAltarSlot = UserDataManager.Instance.GetAltarBuildingSlotByDBKey((int)kAltar.DBKey) + 1;
        }

        UpdateViewList();
        IsViewing = true;
        SetCameraActive(true);
    }

    public override void UIOff()
    {
        base.UIOff();
        if (TopParent != null)
            TopParent.SetActive(false);
        IsViewing = false;
        SetCameraActive(false);
        OffBaseMenu(true);
    }

    public override void UpdateViewList()
    {
        if (menuAltar == null)
            return;
        SettingTabs();
        SettingPlacedHero();
        SettingHeroList();
    }

    public void OnClickTab1(GameObject kObject) { SelectTab(1); }
    public void OnClickTab2(GameObject kObject) { SelectTab(2); }
    public void OnClickTab3(GameObject kObject) { SelectTab(3); }

    void SelectTab(int iSlot)
    {
        // Tabs of empty slots are ignored, so a tab click only ever selects a slot that holds an
        // altar.
        if (UserDataManager.Instance.GetAltarBuildingBySlot(iSlot - 1) == null)
            return;
        SelectAltarSlot = iSlot;
        UpdateViewList();
    }

    void SettingTabs()
    {
        // Tab objects are 0-based: Tab_1 is shown only when slot 0 has an altar. The checkbox at
        // index i is checked when i+1 equals SelectAltarSlot, so tab 2 checks Taps[1].
        GameObject[] aTabs = new GameObject[] { menuAltar.Tab_1, menuAltar.Tab_2, menuAltar.Tab_3 };
        for (int i = 0; i < aTabs.Length; i++)
        {
            if (aTabs[i] != null)
                aTabs[i].SetActive(UserDataManager.Instance.GetAltarBuildingBySlot(i) != null);
        }
        if (menuAltar.Taps != null)
        {
            for (int i = 0; i < menuAltar.Taps.Length; i++)
                menuAltar.Taps[i].isChecked = (i + 1 == SelectAltarSlot);
        }
    }

    BuildingInfo GetSelectAltar()
    {
        return UserDataManager.Instance.GetAltarBuildingBySlot(SelectAltarSlot - 1);
    }

    void SettingPlacedHero()
    {
        BuildingInfo kAltar = GetSelectAltar();
        // An identity of 0 or less means the altar is empty; a reset stores 0. In that case the
        // placeholder mark shows and the reset button hides.
        HeroInfo kHero = (kAltar != null && kAltar.m_nAltarHeroIdentity > 0) ? UserDataManager.Instance.GetHeroInfoByDBKey(kAltar.m_nAltarHeroIdentity) : null;

        if (menuAltar.PlacedAltarHero != null)
        {
            menuAltar.PlacedAltarHero.gameObject.SetActive(kHero != null);
            if (kHero != null)
                menuAltar.PlacedAltarHero.SettingData(this, kHero);
        }
        if (menuAltar.Obj_NoHeroMark != null)
            menuAltar.Obj_NoHeroMark.SetActive(kHero == null);
        if (menuAltar.Btn_Reset != null)
            menuAltar.Btn_Reset.SetActive(kHero != null);
    }

    void SettingHeroList()
    {
        // Old rows are destroyed before new ones are made, so each refresh rebuilds the list from
        // the current hero list.
        foreach (AltarHeroListItemView kView in List_HeroView)
        {
            if (kView != null)
                Destroy(kView.gameObject);
        }
        List_HeroView.Clear();

        if (menuAltar.Grid_HeroList == null || menuAltar.Prefab_HeroInfo == null || UserDataManager.Instance.MyHeroList == null)
            return;

        foreach (HeroInfo kHero in UserDataManager.Instance.MyHeroList.elementVector)
        {
            GameObject kObj = Instantiate(menuAltar.Prefab_HeroInfo) as GameObject;
            // The object name is the sort key for the grid, so it must be set before the
            // reposition below.
            kObj.name = GetViewName(kHero);
            kObj.transform.parent = menuAltar.Grid_HeroList.transform;
            kObj.transform.localScale = Vector3.one;
            kObj.transform.localPosition = Vector3.zero;

            AltarHeroListItemView kView = kObj.GetComponent<AltarHeroListItemView>();
            if (kView == null)
                continue;
            kView.SettingData(this, kHero);
            kView.RecheckPlaced();
            List_HeroView.Add(kView);
        }

        // Laying out once after all rows are added lets the grid order them by the names from
        // GetViewName.
        menuAltar.Grid_HeroList.repositionNow = true;
        menuAltar.Grid_HeroList.Reposition();
    }

    /// <summary>
    /// Rows sort by name: higher class and level first. During the tutorial the target hero is
    /// named "9999" so it comes first and the tutorial can find it.
    /// </summary>
    string GetViewName(HeroInfo kHero)
    {
        // The match is on unit index, so every hero that shares the tutorial target's unit index
        // gets the same name.
        if (GlobalData.Instance.IsTutorialPlaying && MainTutorial.Instance.mTutorialTargetHero != null
            && MainTutorial.Instance.mTutorialTargetHero.m_nUnitIndex == kHero.m_nUnitIndex)
        {
            MainTutorial.Instance.mTutorialTargetHeroName = "9999";
            return "9999";
        }

        // Example: class 3, level 25, DBKey 1234 gives "96974_1234". Class 5, level 10 gives
        // "94989_…", which sorts before it. A hero missing from the table counts as class 0,
        // giving a "99" prefix.
        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(kHero.m_nUnitIndex);
        int iClass = kBase != null ? kBase.Class : 0;
        return string.Format("{0:D2}{1:D3}_{2}", 99 - iClass, 999 - kHero.m_byLevel, kHero.m_nUnitDBKey);
    }

    /// <summary>
    /// Places the hero on the selected altar.
    /// </summary>
    public void DoSetAltar(int iHeroDBKey)
    {
        BuildingInfo kAltar = GetSelectAltar();
        // No altar on the selected tab, or a request already in flight, means nothing is sent.
        if (kAltar == null || IsServerRequest)
            return;
        IsServerRequest = true;

        // The key and kAltar are captured now, so the reply updates the altar chosen at click time
        // even if the tab changes meanwhile.
        long llAltarDBKey = kAltar.m_nBuildingDBKey;
        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ kProtocol = WD_ProtocolHero.CGS_REGISTER_ALTAR_HERO_REQ.CreateInstance();
            kProtocol.m_nBuildingIdentity = llAltarDBKey;
            kProtocol.m_nHeroIdentity = iHeroDBKey;
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            // The flag is cleared for any reply, ACK or NAK, so the next click can send again.
            IsServerRequest = false;
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_ACK")
            {
                // The identity must be stored before RemakeStatue, because the statue reads the
                // altar's hero back from UserDataManager.
                kAltar.m_nAltarHeroIdentity = iHeroDBKey;
                RemakeStatue(llAltarDBKey);
                UpdateViewList();
                if (GlobalData.Instance.IsTutorialPlaying)
                    MainTutorial.Instance.OnSetAltarHero();
            }
            else if (kMessage.repository_id() == "WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK")
            {
                WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK kNak = kMessage as WD_ProtocolHero.GSC_REGISTER_ALTAR_HERO_NAK;
                // On refusal local state is left as it was, and only the server's error code is
                // shown.
                TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolHero");
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            // A socket failure only re-enables clicks; the altar keeps its previous hero.
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }

    /// <summary>
    /// The reset button: takes the hero off the selected altar.
    /// </summary>
    public void OnClickReset(GameObject kObject)
    {
        BuildingInfo kAltar = GetSelectAltar();
        // Reset is only sent when the altar actually holds a hero.
        if (kAltar == null || kAltar.m_nAltarHeroIdentity <= 0 || IsServerRequest)
            return;
        IsServerRequest = true;

        long llAltarDBKey = kAltar.m_nBuildingDBKey;
        // The slot is captured so the refresh after the reply targets the altar that was reset,
        // not whichever tab is selected by then.
        int iSlot = SelectAltarSlot;
        AsyncSocketBase.Send_Process send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ kProtocol = WD_ProtocolHero.CGS_CANCEL_ALTAR_HERO_REQ.CreateInstance();
            kProtocol.m_nBuildingIdentity = llAltarDBKey;
            AsyncSocket.Instance.Send(kProtocol, recv_proc);
        };

        AsyncSocketBase.Recv_Process recv = delegate(object protocol)
        {
            IsServerRequest = false;
            ReaL.Protocol kMessage = (ReaL.Protocol)protocol;
            if (kMessage.repository_id() == "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_ACK")
            {
                // Zero marks the altar empty before OnCompleteAllOutAltar redraws the statue and
                // the screen.
                kAltar.m_nAltarHeroIdentity = 0;
                OnCompleteAllOutAltar(iSlot);
                if (GlobalData.Instance.IsTutorialPlaying)
                    MainTutorial.Instance.OnResetAltarHero();
            }
            else if (kMessage.repository_id() == "WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK")
            {
                WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK kNak = kMessage as WD_ProtocolHero.GSC_CANCEL_ALTAR_HERO_NAK;
                TownMaster.Instance.DetectTownWarnning(kNak.m_wErrorCode, "WD_ProtocolHero");
            }
        };

        AsyncSocketBase.Error_Process error = delegate(Exception exception)
        {
            IsServerRequest = false;
        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv, error);
    }

    /// <summary>
    /// The altar in the slot (1-based) was emptied (here or by the hero manager): its statue goes
    /// and the screen follows.
    /// </summary>
    public void OnCompleteAllOutAltar(int iSlot)
    {
        BuildingInfo kAltar = UserDataManager.Instance.GetAltarBuildingBySlot(iSlot - 1);
        if (kAltar != null)
            RemakeStatue(kAltar.m_nBuildingDBKey);
        // The statue is rebuilt even when the screen is closed; the lists are redrawn only while
        // it is showing.
        if (IsViewing)
            UpdateViewList();
    }

    /// <summary>
    /// The statue in town shows the hero now on the altar (as BuildController builds it).
    /// </summary>
    void RemakeStatue(long llAltarDBKey)
    {
        // Every town building is scanned, and only statues whose DBKey equals the altar's key are
        // rebuilt.
        foreach (DefaultBuilding kBuilding in TownMaster.Instance._BuildController.MyDefaultBuildingScripts)
        {
            StatueBuilding kStatue = kBuilding as StatueBuilding;
            if (kStatue == null || kStatue.DBKey != llAltarDBKey)
                continue;

            HeroInfo kHero = UserDataManager.Instance.GetAlterBuildingHeroInfoByDBKey(kStatue.DBKey);
            // With no hero the unit index becomes 0, and level, transcendence and grade keep
            // whatever values they held before.
            kStatue.StatueUnitIndex = kHero != null ? kHero.m_nUnitIndex : 0;
            if (kHero != null)
            {
                kStatue.StatueUnitLevel = kHero.m_byLevel;
                kStatue.StatueUnitTranscendence = kHero.m_byTranscendenceLevel;
                kStatue.StatueUnitGrade = kHero.m_byGrade;
            }
            kStatue.RemakeStatueHero();
        }
    }
}
