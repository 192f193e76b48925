/*
 * Drives a three-slot team editor. Each slot's soldier type and count live in UserDataManager's
 * team records, which use zero-based slot indexes 0 to 2. Every count change writes the record
 * back through GameData.SetRuntimeSoldierInfo and then redraws the slot with SettingTeam.
 * SettingSoldierList builds the soldier grid and keeps its items in SoldierList, which the
 * selection and reservation methods then walk. The tab methods set SelectTeamNumber, which
 * SelectSoldier uses as the target slot. MaxPop, loaded in LoadSpecialTeamData, caps each slot's
 * population.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using TBL;
using UnityEngine;
using WD_Define;
using WD_Struct;

public class SpecialTeamView : MonoBehaviour
{
    public SpecialTeam Team1;
    public SpecialTeam Team2;
    public SpecialTeam Team3;
    public GameObject Obj_LockSlot2;
    public GameObject Obj_LockSlot3;
    public UiCheckboxController DefeultTap;
    public GameObject Obj_Tap2;
    public GameObject Obj_Tap3;
    public UIGrid Grid_SoldierList;
    public GameObject Obj_SoldierListPrefab;
    public GameObject Obj_Guide;
    /// <summary>
    /// This is the population cap per slot. The default set in the constructor is replaced by the
    /// balance table value in LoadSpecialTeamData.
    /// </summary>
    public int MaxPop;
    /// <summary>
    /// The value is zero-based, so the default 1 means the second slot until a SelectTeam method
    /// runs.
    /// </summary>
    public int SelectTeamNumber;

    /// <summary>
    /// Only SettingSoldierList fills this list. Before it runs, selection and reservation have no
    /// items to mark.
    /// </summary>
    private List<AddSoldierListItemView> SoldierList = new List<AddSoldierListItemView>();

    /// <summary>
    /// Unity deserializes serialized fields after construction, so inspector values for these
    /// public fields override these defaults.
    /// </summary>
    public SpecialTeamView()
    {
        this.MaxPop = 20;
        this.SelectTeamNumber = 1;
    }

    /// <summary>
    /// Marks an unlocked list item as reserved when another slot already uses its soldier with a
    /// positive count. The slot equal to the argument is skipped, so with argument 1 only the
    /// records of slots 0 and 2 are compared. An item can be matched by more than one check, but it
    /// simply stays reserved.
    /// </summary>
    public void CheckListReservationSoldier(int SelectTeamNumber)
    {
        RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(0);
        RuntimeSoldierInfo info2 = UserDataManager.Instance.GetTeamSoldierByIndex(1);
        RuntimeSoldierInfo info3 = UserDataManager.Instance.GetTeamSoldierByIndex(2);
        foreach (AddSoldierListItemView view in this.SoldierList)
        {
            if (!view.IsLock)
            {
                // Clearing the mark first means that a slot which changed its soldier type leaves
                // no stale mark on the old item.
                view.OffReservation();
                if (((SelectTeamNumber != 0) && (view.SoldierIndex == teamSoldierByIndex.UnitIndex)) && (teamSoldierByIndex.UnitCount > 0))
                {
                    view.OnReservation();
                }
                if (((SelectTeamNumber != 1) && (view.SoldierIndex == info2.UnitIndex)) && (info2.UnitCount > 0))
                {
                    view.OnReservation();
                }
                if (((SelectTeamNumber != 2) && (view.SoldierIndex == info3.UnitIndex)) && (info3.UnitCount > 0))
                {
                    view.OnReservation();
                }
            }
        }
    }

    public void CloseGuide()
    {
        if (this.Obj_Guide != null)
        {
            this.Obj_Guide.SetActive(false);
        }
    }

    /// <summary>
    /// Maps a slot index to Team1, Team2 or Team3. Any other index returns null, which SettingTeam
    /// treats as nothing to draw.
    /// </summary>
    private SpecialTeam GetTeamByIndex(int iTeamIndex)
    {
        SpecialTeam team = null;
        if (iTeamIndex == 0)
        {
            team = this.Team1;
        }
        else if (iTeamIndex == 1)
        {
            team = this.Team2;
        }
        else if (iTeamIndex == 2)
        {
            team = this.Team3;
        }
        return team;
    }

    /// <summary>
    /// Despite its name, this both adds and removes one unit, and adds only while the total stays
    /// within MaxPop. On decrement the clamp keeps the count at zero or above.
    /// </summary>
    private void IncrementTeamCount(int iTeamIndex, bool bDecrement)
    {
        RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(iTeamIndex);
        if (teamSoldierByIndex != null)
        {
            if (bDecrement)
            {
                // The clamp's upper bound is the current count, so this works out as max(count -
                // 1, 0): 3 becomes 2, and 0 stays 0.
                teamSoldierByIndex.UnitCount = UnityEngine.Mathf.Clamp(teamSoldierByIndex.UnitCount - 1, 0, teamSoldierByIndex.UnitCount);
            }
            else if ((TableManager.GetSoldierBase(teamSoldierByIndex.UnitIndex, 1) == null) || (((teamSoldierByIndex.UnitCount + 1) * TableManager.GetSoldierBase(teamSoldierByIndex.UnitIndex, 1).Population) <= this.MaxPop))
            {
                // This is reached either when the soldier has no base record, in which case no cap
                // is applied, or when one more unit fits. For example, with Population 4 and
                // MaxPop 20, a count of 4 becomes 5 (5 × 4 = 20), but 5 stays 5 (6 × 4 = 24).
                teamSoldierByIndex.UnitCount++;
            }
            // The record is written back even when the count did not change, for example at the
            // cap or at zero.
            GameData.Instance.SetRuntimeSoldierInfo(iTeamIndex, teamSoldierByIndex.UnitIndex, teamSoldierByIndex.UnitCount, true);
            if (GlobalData.Instance.IsTutorialPlaying)
            {
                // The byte casts keep only the low eight bits, so the slot and count passed to the
                // tutorial are exact only below 256.
                MainTutorial.Instance.OnUpdateDragonShipUnitCount((byte) iTeamIndex, teamSoldierByIndex.UnitIndex, (byte) teamSoldierByIndex.UnitCount);
            }
        }
        // The slot is redrawn even if the record was null; SettingTeam then fetches it again and
        // draws nothing.
        this.SettingTeam(iTeamIndex);
    }

    /// <summary>
    /// Call this when opening the view. MaxPop is loaded first because SettingTeam writes it into
    /// each slot's max label.
    /// </summary>
    public void LoadSpecialTeamData()
    {
        this.MaxPop = (int) TableManager.GetBalanceEtcCalcTable(WD_Define.ETC_CALC_TYPE.ECT_SPECIALTEAM_MAX_POP).Value;
        this.SettingTeam(0);
        this.SettingTeam(1);
        this.SettingTeam(2);
        // SettingTeam(2) leaves the list highlighting slot 2's soldier, so SelectTeam1 runs
        // afterwards to re-mark the list for slot 0. It ignores its button argument, so null is
        // allowed.
        this.SelectTeam1(null);
        if (this.DefeultTap != null)
        {
            // Checks the first tab so the tab widget matches the selection just made in code.
            this.DefeultTap.isChecked = true;
        }
        // If the unlock check passes, the lock overlay is hidden and the tab is shown; otherwise
        // the reverse. Slot 3 is checked on its own, so the code does not require slot 2 to be
        // open first.
        if (TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_2_LOCKOFF_LEVEL, false))
        {
            if (this.Obj_LockSlot2 != null)
            {
                this.Obj_LockSlot2.SetActive(false);
            }
            if (this.Obj_Tap2 != null)
            {
                this.Obj_Tap2.SetActive(true);
            }
        }
        else
        {
            if (this.Obj_LockSlot2 != null)
            {
                this.Obj_LockSlot2.SetActive(true);
            }
            if (this.Obj_Tap2 != null)
            {
                this.Obj_Tap2.SetActive(false);
            }
        }
        if (TableManager.IsOpenContentsChecker(WD_Define.CONTENTS_TYPE.CT_SPECIALTEAM_3_LOCKOFF_LEVEL, false))
        {
            if (this.Obj_LockSlot3 != null)
            {
                this.Obj_LockSlot3.SetActive(false);
            }
            if (this.Obj_Tap3 != null)
            {
                this.Obj_Tap3.SetActive(true);
            }
        }
        else
        {
            if (this.Obj_LockSlot3 != null)
            {
                this.Obj_LockSlot3.SetActive(true);
            }
            if (this.Obj_Tap3 != null)
            {
                this.Obj_Tap3.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The Minus and Plus methods take no arguments and fix the zero-based slot index passed to
    /// IncrementTeamCount.
    /// </summary>
    public void MinusTeam1Count()
    {
        this.IncrementTeamCount(0, true);
    }

    public void MinusTeam2Count()
    {
        this.IncrementTeamCount(1, true);
    }

    public void MinusTeam3Count()
    {
        this.IncrementTeamCount(2, true);
    }

    public void OpenGuide()
    {
        if (this.Obj_Guide != null)
        {
            this.Obj_Guide.SetActive(true);
        }
    }

    public void PlusTeam1Count()
    {
        this.IncrementTeamCount(0, false);
    }

    public void PlusTeam2Count()
    {
        this.IncrementTeamCount(1, false);
    }

    public void PlusTeam3Count()
    {
        this.IncrementTeamCount(2, false);
    }

    /// <summary>
    /// Selects the unlocked item that matches SoldierIndex and deselects every other unlocked item.
    /// With Count 0, no item is selected, so an empty slot leaves nothing highlighted. Locked items
    /// are never touched.
    /// </summary>
    public void SelectListSoldier(int SoldierIndex, int Count)
    {
        foreach (AddSoldierListItemView view in this.SoldierList)
        {
            if (!view.IsLock)
            {
                if ((view.SoldierIndex == SoldierIndex) && (Count > 0))
                {
                    view.OnSelect();
                    // Selection overrides a reserved mark set by CheckListReservationSoldier, for
                    // example when another slot uses the same soldier type.
                    view.OffReservation();
                }
                else
                {
                    view.OffSelect();
                }
            }
        }
    }

    /// <summary>
    /// Handles a tap on a list item's button, whose parent holds the item component. Picking a
    /// different soldier replaces the slot's type and restarts its count at 1. Picking the same
    /// soldier adds one unit if it fits: with Population 5, MaxPop 20 and count 4, (4 + 1) × 5 = 25
    /// &gt; 20, so the count stays 4.
    /// </summary>
    public void SelectSoldier(GameObject Btn)
    {
        // If the button is not a direct child of an item, the component is null and the tap does
        // nothing.
        AddSoldierListItemView component = Btn.transform.parent.gameObject.GetComponent<AddSoldierListItemView>();
        if (component != null)
        {
            RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(this.SelectTeamNumber);
            if (teamSoldierByIndex != null)
            {
                if (TableManager.GetSoldierBase(component.SoldierIndex, 1) != null)
                {
                    if (teamSoldierByIndex.UnitIndex != component.SoldierIndex)
                    {
                        teamSoldierByIndex.UnitIndex = component.SoldierIndex;
                        teamSoldierByIndex.UnitCount = 1;
                    }
                    else if (((teamSoldierByIndex.UnitCount + 1) * TableManager.GetSoldierBase(teamSoldierByIndex.UnitIndex, 1).Population) <= this.MaxPop)
                    {
                        teamSoldierByIndex.UnitCount++;
                    }
                    GameData.Instance.SetRuntimeSoldierInfo(this.SelectTeamNumber, teamSoldierByIndex.UnitIndex, teamSoldierByIndex.UnitCount, true);
                    this.SettingTeam(this.SelectTeamNumber);
                    if (GlobalData.Instance.IsTutorialPlaying)
                    {
                        MainTutorial.Instance.OnUpdateDragonShipUnitCount((byte) this.SelectTeamNumber, teamSoldierByIndex.UnitIndex, (byte) teamSoldierByIndex.UnitCount);
                    }
                }
                // This also runs when the soldier has no base record, so the highlight then
                // follows the slot's unchanged type and count.
                this.SelectListSoldier(component.SoldierIndex, teamSoldierByIndex.UnitCount);
            }
        }
    }

    /// <summary>
    /// Makes slot 0 the editing target. Reservation marks are computed before the selection so that
    /// the slot's own soldier ends up selected rather than reserved. NGUITools.SetLayer applies the
    /// layer to the whole hierarchy: this slot goes on GUI and the other two go on Hide.
    /// </summary>
    public void SelectTeam1(GameObject Btn)
    {
        this.SelectTeamNumber = 0;
        RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(this.SelectTeamNumber);
        this.CheckListReservationSoldier(this.SelectTeamNumber);
        this.SelectListSoldier(teamSoldierByIndex.UnitIndex, teamSoldierByIndex.UnitCount);
        if (this.Team1 != null)
        {
            NGUITools.SetLayer(this.Team1.Obj_Parent, LayerMask.NameToLayer("GUI"));
        }
        if (this.Team2 != null)
        {
            NGUITools.SetLayer(this.Team2.Obj_Parent, LayerMask.NameToLayer("Hide"));
        }
        if (this.Team3 != null)
        {
            NGUITools.SetLayer(this.Team3.Obj_Parent, LayerMask.NameToLayer("Hide"));
        }
    }

    /// <summary>
    /// Same steps as SelectTeam1, for slot 1.
    /// </summary>
    public void SelectTeam2(GameObject Btn)
    {
        this.SelectTeamNumber = 1;
        RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(this.SelectTeamNumber);
        this.CheckListReservationSoldier(this.SelectTeamNumber);
        this.SelectListSoldier(teamSoldierByIndex.UnitIndex, teamSoldierByIndex.UnitCount);
        if (this.Team1 != null)
        {
            NGUITools.SetLayer(this.Team1.Obj_Parent, LayerMask.NameToLayer("Hide"));
        }
        if (this.Team2 != null)
        {
            NGUITools.SetLayer(this.Team2.Obj_Parent, LayerMask.NameToLayer("GUI"));
        }
        if (this.Team3 != null)
        {
            NGUITools.SetLayer(this.Team3.Obj_Parent, LayerMask.NameToLayer("Hide"));
        }
    }

    /// <summary>
    /// Same steps as SelectTeam1, for slot 2.
    /// </summary>
    public void SelectTeam3(GameObject Btn)
    {
        this.SelectTeamNumber = 2;
        RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(this.SelectTeamNumber);
        this.CheckListReservationSoldier(this.SelectTeamNumber);
        this.SelectListSoldier(teamSoldierByIndex.UnitIndex, teamSoldierByIndex.UnitCount);
        if (this.Team1 != null)
        {
            NGUITools.SetLayer(this.Team1.Obj_Parent, LayerMask.NameToLayer("Hide"));
        }
        if (this.Team2 != null)
        {
            NGUITools.SetLayer(this.Team2.Obj_Parent, LayerMask.NameToLayer("Hide"));
        }
        if (this.Team3 != null)
        {
            NGUITools.SetLayer(this.Team3.Obj_Parent, LayerMask.NameToLayer("GUI"));
        }
    }

    /// <summary>
    /// Rebuilds the soldier grid from the production table, and does nothing while TownMaster is
    /// absent. Old children are removed and SoldierList is cleared first, so later marking never
    /// reaches stale items. A row becomes an item only if it has a base record, has BuildingLevel
    /// and OrderNum other than -1, has a Level equal to the player's refinement level for that
    /// soldier, and is not one specific soldier index that a config flag must allow.
    /// </summary>
    public void SettingSoldierList()
    {
        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.DeleteGridList(this.Grid_SoldierList);
            this.SoldierList.Clear();
            foreach (WD_Soldier.SoldierProduction.Values values in WD_Soldier.SoldierProduction.list)
            {
                if (WD_Soldier.SoldierBase.map.ContainsKey(values.SoldierAutoIndex))
                {
                    if ((values.BuildingLevel != -1) && (values.OrderNum != -1))
                    {
                        // Matching Level keeps only the production row for the player's current
                        // refinement level of that soldier.
                        if ((values.Level == UserDataManager.Instance.GetSoldierRefinementLevel(values.SoldierIndex)) && (SolriTroSDKManager.Instance.Conf.soldierguardian_yn || (values.SoldierIndex != 20000901)))
                        {
                            GameObject child = UnityEngine.Object.Instantiate(this.Obj_SoldierListPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                            AddSoldierListItemView component = child.GetComponent<AddSoldierListItemView>();
                            if (component != null)
                            {
                                component.SoldierIndex = values.SoldierIndex;
                                TownMaster.Instance.SetSpriteImage(ref component.SoldierImage, TableManager.GetSoldierResource(values.SoldierIndex, 1).SpriteName1, TableManager.GetSoldierResource(values.SoldierIndex, 1).AtlasName);
                                component.Label_Pop.text = TableManager.GetSoldierBase(values.SoldierIndex, 1).Population.ToString();
                                // Items that need a higher barracks level than the player's best
                                // are locked. The lock message has its placeholders replaced with
                                // a building name and the required level, and the item's select
                                // button is disabled.
                                if (UserDataManager.Instance.GetMyBestBarrackLevel() < TableManager.GetSoldierProduction(values.SoldierIndex, 1).BuildingLevel)
                                {
                                    string oriMessage = TableManager.GetETCString(350001042, eRegionCode.NONE);
                                    oriMessage = oriMessage.Replace("[#BUILDINGNAME]", TableManager.GetETCString(350001898, eRegionCode.NONE));
                                    oriMessage = oriMessage.Replace("%1", TableManager.GetSoldierProduction(values.SoldierIndex, 1).BuildingLevel.ToString());
                                    component.OnLock(oriMessage);
                                    component.Msg_SelectBtn.enabled = false;
                                }
                                else
                                {
                                    component.OffLock();
                                    component.Msg_SelectBtn.enabled = true;
                                }
                                // Points each item's button message at this view's GameObject.
                                component.Msg_SelectBtn.target = base.gameObject;
                                // Names are zero-padded to two digits, for example OrderNum 7
                                // gives "07" while 12 stays "12", so names compare in OrderNum
                                // order up to 99.
                                if (values.OrderNum < 10)
                                {
                                    StringBuilder builder = new StringBuilder("0");
                                    builder.Append(values.OrderNum.ToString());
                                    child.transform.name = builder.ToString();
                                }
                                else
                                {
                                    child.name = values.OrderNum.ToString();
                                }
                                // Position and scale are reset after parenting so the item sits at
                                // the grid's origin at unit scale until Reposition places it.
                                child.transform.parent = this.Grid_SoldierList.gameObject.transform;
                                child.transform.localPosition = new Vector3(0f, 0f, 0f);
                                child.transform.localScale = new Vector3(1f, 1f, 1f);
                                // The item's own UIPanel is removed so the item is not drawn as a
                                // separate panel inside the grid.
                                if (child.GetComponent<UIPanel>() != null)
                                {
                                    UnityEngine.Object.Destroy(child.GetComponent<UIPanel>());
                                }
                                this.SoldierList.Add(component);
                            }
                        }
                    }
                }
            }
            // The grid is repositioned once, after all items have been added.
            this.Grid_SoldierList.repositionNow = true;
            this.Grid_SoldierList.Reposition();
        }
    }

    /// <summary>
    /// Redraws one slot from its stored record. With a soldier type above 0 and a positive count,
    /// it shows the sprite and the used population, Population × count (for example 4 × 5 = 20).
    /// Otherwise it shows a fixed sprite name and 0. Both cases show MaxPop, re-mark the list for
    /// this slot and write the count, for example " x5".
    /// </summary>
    public void SettingTeam(int iTeamIndex)
    {
        SpecialTeam teamByIndex = this.GetTeamByIndex(iTeamIndex);
        RuntimeSoldierInfo teamSoldierByIndex = UserDataManager.Instance.GetTeamSoldierByIndex(iTeamIndex);
        if ((teamByIndex != null) && (teamSoldierByIndex != null))
        {
            if ((teamSoldierByIndex.UnitIndex > 0) && (teamSoldierByIndex.UnitCount > 0))
            {
                TownMaster.Instance.SetSpriteImage(ref teamByIndex.Spr_Soldier, TableManager.GetSoldierResource(teamSoldierByIndex.UnitIndex, 1).SpriteName1, TableManager.GetSoldierResource(teamSoldierByIndex.UnitIndex, 1).AtlasName);
                teamByIndex.Label_NowPop.text = ((TableManager.GetSoldierBase(teamSoldierByIndex.UnitIndex, 1).Population * teamSoldierByIndex.UnitCount)).ToString();
                teamByIndex.Label_MaxPop.text = this.MaxPop.ToString();
            }
            else
            {
                teamByIndex.Spr_Soldier.spriteName = "00000000";
                teamByIndex.Label_NowPop.text = "0";
                teamByIndex.Label_MaxPop.text = this.MaxPop.ToString();
            }
            this.SelectListSoldier(teamSoldierByIndex.UnitIndex, teamSoldierByIndex.UnitCount);
            teamByIndex.Label_Count.text = " x" + teamSoldierByIndex.UnitCount.ToString();
        }
    }
}
