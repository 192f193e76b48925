/*
 * Drives the attendance reward screen. On opening, it loads or reuses the menu panel and rebuilds
 * the day grid from the roll-book table chosen by the user's attendance type. Each day is marked
 * by comparing it with the stored attendance count. If today's entry is shown while the view flag
 * is 1 and the global attendance-open flag is still false, the entry plays its check effect and
 * its mailbox index is remembered. LateUpdate then waits GetEffectTimeDelay seconds before filling
 * and showing the reward popup. Closing the screen sets that global flag, so a later reopen shows
 * today already checked, and the close may chain to the next town popup.
 */
using UnityEngine;
using TBL;
using ReaL.AdvancePvP;
using System.Collections.Generic;

public class AttendanceViewController : GameViewController
{
    /// <summary>
    /// Holds the item views of the grid built most recently; each list builder clears it before
    /// refilling, so it never mixes entries from two roll-book tables.
    /// </summary>
    protected List<AttendanceItemView> AttendanceItemViewList = new List<AttendanceItemView>();

    public UICamera UICamera;
    public GameObject TopParent;

    /// <summary>
    /// Mailbox index of today's entry when its check effect plays; 0 means no reward popup is due,
    /// which LateUpdate tests before showing one.
    /// </summary>
    private int SelectDropIndex = 0;
    /// <summary>
    /// Seconds of accumulated frame time LateUpdate waits before the popup; with 1.5, the popup
    /// appears on the first LateUpdate after NowTime reaches 1.5.
    /// </summary>
    public float GetEffectTimeDelay = 1.5f;
    /// <summary>
    /// Once true, LateUpdate stops counting; OnGetEffect also sets it, so a popup shown directly is
    /// not shown again by the timer.
    /// </summary>
    private bool IsGetReward = false;
    private float NowTime = 0.0f;

    /// <summary>
    /// Guards InitFirstLoading, so the panel creation, lookup and effect reset run once per
    /// controller instance.
    /// </summary>
    private bool FirstLoading = false;

    public GameObject menuRootObject;
    private MenuAttendance menuAttendance;

    /// <summary>
    /// Static so other code can ask, before this view closes, that UIOff move on to the next town
    /// popup; UIOff clears it after every close.
    /// </summary>
    public static bool CallEventViewWhenClose = false;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so the static reference is null whenever no instance
    /// is alive.
    /// </summary>
    public static AttendanceViewController Instance = null;

    private void Awake()
    {
        Instance = this;
    }
    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Creates the panel from the bundle prefab under menuRootObject only when TopParent was not
    /// assigned, then caches its MenuAttendance. menuAttendance must be assigned before
    /// OffGetEffect runs, because that method reads it.
    /// </summary>
    private void InitFirstLoading()
    {
        if (FirstLoading)
            return;

        if (TopParent == null)
        {
            TopParent = Instantiate(BundleResources.Load("Prefab/Panel/MenuAttendance")) as GameObject;
            TopParent.transform.parent = menuRootObject.transform;
            // Position and scale are reset after reparenting, so the panel sits at the root
            // object's origin at unit size whatever the prefab stored.
            TopParent.transform.localPosition = new Vector3(0f, 0f, 0f);
            TopParent.transform.localScale = new Vector3(1f, 1f, 1f);
            TopParent.SetActive(true);
        }

        menuAttendance = TopParent.GetComponent<MenuAttendance>();

        FirstLoading = true;
        OffGetEffect();
    }

    public override void UIOn()
    {
       
        // Must run first, because InitView and the list builders dereference menuAttendance.
        InitFirstLoading();

        
            UIState(true);
        BaseInitUSerDataSetting();
        SetBaseMenuBuildingName(TableManager.GetETCString(350001393, eRegionCode.NONE));
        OnBaseMenu(true);
        InitView();
        IsViewing = true;
        CameraState(true);
    }

    public override void UIOff()
    {
        // Records whether this controller's own GameObject was active at close; only then does a
        // requested popup chain also check the package popup.
        bool bFound = false;

        if (gameObject.activeSelf == true)
        {
            bFound = true;
        }
        
        UIState(false);
        IsViewing = false;
        CameraState(false);
        OffBaseMenu(true);

        // The first close while the flag is false zooms the town camera and sets the flag. The
        // list builders read the same flag, so on later openings today's entry is shown checked
        // instead of animated.
        if (GlobalData.Instance.IsAttendanceOpen == false)
        {
            TileLayerHelper.Instance.StartZoom(TownMaster.Instance.TownMenuView._LandCamera);
            GlobalData.Instance.IsAttendanceOpen = true;
        }

        if (TownMaster.Instance != null && CallEventViewWhenClose == true)
        {
            TownMaster.Instance._PopupViewController.CheckNextPopup();

            if (bFound == true)
                TownMaster.Instance.CheckOpenPackagePopup(false);
        }

        // Reset so the popup chain runs only for the close that requested it.
        CallEventViewWhenClose = false;
    }

    private void InitView()
    {
        // Picks the roll-book table by attendance type: 0 normal, 1 return, 2 new, 3 VIP. Any
        // other value calls no builder and leaves the grid as it was.
        switch (UserDataManager.Instance.MyCommunityInfo.m_byAttendanceType)
        {
            case 0:
                SettingAttendanceListNormal();
                break;
            case 1:
                SettingAttendanceListReturn();
                break;
            case 2:
                SettingAttendanceListNew();
                break;
            case 3:
                SettingAttendanceListVip();
                break;
        }

        if (menuAttendance.Label_RegularlyRemain != null)
        {
            // Remaining days are 28 minus the stored count; with a count of 10, the string's %1
            // becomes 18.
            int iCount = 28 - (int)UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount;
            string sText = TableManager.GetETCString(350001394, eRegionCode.NONE);
            sText = sText.Replace("%1", iCount.ToString());
            menuAttendance.Label_RegularlyRemain.text = sText;
        }
    }

    private void UIState(bool IsOn)
    {
        if (TopParent != null)
        {
            TopParent.SetActive(IsOn);
        }
    }

    protected override GameObject GetUICamera()
    {
        // Returns null when no UI camera is assigned instead of dereferencing it.
        if (UICamera == null)
        {
            return null;
        }

        return UICamera.gameObject;
    }

    private void CameraState(bool IsOn)
    {
        SetCameraActive(IsOn);
    }

    private void LateUpdate()
    {
        // Runs only while the view is shown. NowTime accumulates frame time until it reaches
        // GetEffectTimeDelay. The popup is then filled and shown if a mailbox index was selected,
        // and IsGetReward ends the countdown whether or not a popup appeared.
        if (IsViewing == false)
            return;

        if(IsGetReward == false)
        {
            NowTime += Time.deltaTime;

            if(NowTime >= GetEffectTimeDelay)
            {
                if (SelectDropIndex != 0)
                {
                    SettingGetEffect(SelectDropIndex);
                    OnGetEffect();
                }

                IsGetReward = true;
            }
        }
    }

    /// <summary>
    /// Shows the reward effect object and registers OffGetEffect with the back-button manager, so a
    /// back press can dismiss it.
    /// </summary>
    public void OnGetEffect()
    {
        IsGetReward = true;
        if (menuAttendance.Obj_GetRewardEffect != null)
            menuAttendance.Obj_GetRewardEffect.SetActive(true);

        BackButtonManager.Instance.AddBackMessage(gameObject, "OffGetEffect", gameObject);
    }

    /// <summary>
    /// Takes an optional GameObject so it can be invoked by name from the back message with an
    /// argument; the argument itself is not read.
    /// </summary>
    public void OffGetEffect(GameObject kObject = null)
    {
        if (menuAttendance.Obj_GetRewardEffect != null)
            menuAttendance.Obj_GetRewardEffect.SetActive(false);
    }

    /// <summary>
    /// Blocks mailbox clicks while the reward effect is visible; returns true when the menu or the
    /// effect object is absent.
    /// </summary>
    public bool IsEnableToClickMailBox()
    {
        if (menuAttendance != null && menuAttendance.Obj_GetRewardEffect != null)
        {
            if (menuAttendance.Obj_GetRewardEffect.activeSelf)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Fills the popup's image and name for a mailbox index by looking up the mailbox row, then the
    /// item it grants. A missing widget or table row returns early and leaves the popup's previous
    /// contents unchanged.
    /// </summary>
    public void SettingGetEffect(int MailBoxIndex)
    {
        if (menuAttendance.Spr_RewardImg == null)
            return;

        if (menuAttendance.Label_RewardName == null)
            return;

        WD_MailBox.MainMailBox.Values kMailBoxInfo = TableManager.GetMailBox(MailBoxIndex);

        if (kMailBoxInfo == null)
            return;

        WD_Item.ItemInfo.Values kItemInfo = TableManager.GetItemBase(kMailBoxInfo.ItemIndex);

        if (kItemInfo == null)
            return;

        TownMaster.Instance.SetSpriteImage(ref menuAttendance.Spr_RewardImg, kItemInfo.SpriteName, kItemInfo.AtlasName);
        menuAttendance.Label_RewardName.text = TableManager.GetMailItemValueByType(MailBoxIndex);
    }

    /// <summary>
    /// Rebuilds the grid from the New roll-book table: it deletes the old grid children, then
    /// instantiates, configures, names and parents one item per table row.
    /// </summary>
    public void SettingAttendanceListNew()
    {
        TownMaster.Instance.DeleteGridList(menuAttendance.Grid_AttendanceList);
        AttendanceItemViewList.Clear();

        foreach (WD_RollBook.New.Values kAttendanceItem in WD_RollBook.New.list)
        {
            GameObject MailListItemThingObj = Instantiate(menuAttendance.Prefab_AttendanceListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            AttendanceItemView MailListItemThing = MailListItemThingObj.GetComponent<AttendanceItemView>();

            bool bAddEffect = false;

            if(kAttendanceItem.AddIconEffect == 1)
            {
                bAddEffect = true;
            }
            else
            {
                bAddEffect = false;
            }

            MailListItemThing.SettingItem(kAttendanceItem.AutoIndex, kAttendanceItem.GiftCategory, kAttendanceItem.RollBook_Mail_DropBoxIndex, bAddEffect);

            // Indexes are compared with the stored count: with a count of 3, indexes 0 to 2 are
            // checked, 3 is today and 4 onward stay unchecked; today's entry always gets its
            // check-mark background.
            if(kAttendanceItem.AutoIndex < UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 이미 체크 한 항목.
                MailListItemThing.OnCheck();
            }
            else if(kAttendanceItem.AutoIndex > UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 아작 안된 항목.
                MailListItemThing.OffCheck();
            }
            else if(kAttendanceItem.AutoIndex == UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 체크 해야 할 항목.
                if (UserDataManager.Instance.MyCommunityInfo.m_byAttendanceView == 1)
                {
                    // Today's entry animates only when the view flag is 1 and the attendance-open
                    // flag is still false; in every other case it is marked checked at once with
                    // no popup scheduled.
                    if (GlobalData.Instance.IsAttendanceOpen == false)
                    {
                        MailListItemThing.OnCheckEffect();
                        // Stored for LateUpdate, which passes it to SettingGetEffect after the
                        // delay.
                        SelectDropIndex = kAttendanceItem.RollBook_Mail_DropBoxIndex;
                    }
                    else
                    {
                        MailListItemThing.DoCheck();
                    }
                }
                else
                {
                    MailListItemThing.DoCheck();
                }

                MailListItemThing.Spr_CheckMarkBG.gameObject.SetActive(true);
            }

            AttendanceItemViewList.Add(MailListItemThing);

            // Names items with at least two digits, for example 7 becomes 07 and 12 stays 12, so
            // names compare in day order as strings.
            if (kAttendanceItem.AutoIndex < 10)
            {
                System.Text.StringBuilder kBuilder = new System.Text.StringBuilder();
                kBuilder.Append("0");
                kBuilder.Append(kAttendanceItem.AutoIndex.ToString());
                MailListItemThingObj.transform.name = kBuilder.ToString();
            }
            else
            {
                MailListItemThingObj.transform.name = kAttendanceItem.AutoIndex.ToString();
            }

            // Parenting to the grid and zeroing position and unit scale leave placement to the
            // grid's layout.
            MailListItemThingObj.transform.parent = menuAttendance.Grid_AttendanceList.transform;
            MailListItemThingObj.transform.localPosition = new Vector3(0, 0, 0);
            MailListItemThingObj.transform.localScale = new Vector3(1, 1, 1);

            // Removes a UIPanel from the item, so its widgets are drawn by the grid's enclosing
            // panel.
            if (MailListItemThingObj.GetComponent<UIPanel>() != null)
                Destroy(MailListItemThingObj.GetComponent<UIPanel>());

            // Layout is refreshed after each item is added, so when the loop ends the grid
            // reflects every item.
            menuAttendance.Grid_AttendanceList.repositionNow = true;
            menuAttendance.Grid_AttendanceList.Reposition();
        }
    }

    /// <summary>
    /// Same steps as SettingAttendanceListNew, reading the Normal table and using its mailbox index
    /// column for both the item and the reward popup.
    /// </summary>
    public void SettingAttendanceListNormal()
    {
        TownMaster.Instance.DeleteGridList(menuAttendance.Grid_AttendanceList);
        AttendanceItemViewList.Clear();

        foreach (WD_RollBook.Normal.Values kAttendanceItem in WD_RollBook.Normal.list)
        {
            GameObject MailListItemThingObj = Instantiate(menuAttendance.Prefab_AttendanceListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            AttendanceItemView MailListItemThing = MailListItemThingObj.GetComponent<AttendanceItemView>();

            bool bAddEffect = false;

            if (kAttendanceItem.AddIconEffect == 1)
            {
                bAddEffect = true;
            }
            else
            {
                bAddEffect = false;
            }

            MailListItemThing.SettingItem(kAttendanceItem.AutoIndex, kAttendanceItem.GiftCategory, kAttendanceItem.RollBook_Normal_MailBoxIndex, bAddEffect);

            if (kAttendanceItem.AutoIndex < UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 이미 체크 한 항목.
                MailListItemThing.OnCheck();
            }
            else if (kAttendanceItem.AutoIndex > UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 아작 안된 항목.
                MailListItemThing.OffCheck();
            }
            else if (kAttendanceItem.AutoIndex == UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 체크 해야 할 항목.
                if (UserDataManager.Instance.MyCommunityInfo.m_byAttendanceView == 1)
                {
                    if (GlobalData.Instance.IsAttendanceOpen == false)
                    {
                        MailListItemThing.OnCheckEffect();
                        // As in the other builders, this is where SelectDropIndex is set, enabling
                        // LateUpdate's popup.
                        SelectDropIndex = kAttendanceItem.RollBook_Normal_MailBoxIndex;
                    }
                    else
                    {
                        MailListItemThing.DoCheck();
                    }
                }
                else
                {
                    MailListItemThing.DoCheck();
                }

                MailListItemThing.Spr_CheckMarkBG.gameObject.SetActive(true);
            }

            AttendanceItemViewList.Add(MailListItemThing);

            if (kAttendanceItem.AutoIndex < 10)
            {
                System.Text.StringBuilder kBuilder = new System.Text.StringBuilder();
                kBuilder.Append("0");
                kBuilder.Append(kAttendanceItem.AutoIndex.ToString());
                MailListItemThingObj.transform.name = kBuilder.ToString();
            }
            else
            {
                MailListItemThingObj.transform.name = kAttendanceItem.AutoIndex.ToString();
            }

            MailListItemThingObj.transform.parent = menuAttendance.Grid_AttendanceList.transform;
            MailListItemThingObj.transform.localPosition = new Vector3(0, 0, 0);
            MailListItemThingObj.transform.localScale = new Vector3(1, 1, 1);

            if (MailListItemThingObj.GetComponent<UIPanel>() != null)
                Destroy(MailListItemThingObj.GetComponent<UIPanel>());

            menuAttendance.Grid_AttendanceList.repositionNow = true;
            menuAttendance.Grid_AttendanceList.Reposition();
        }
    }

    /// <summary>
    /// Same steps as SettingAttendanceListNew, reading the Return table and its mailbox index
    /// column.
    /// </summary>
    public void SettingAttendanceListReturn()
    {
        TownMaster.Instance.DeleteGridList(menuAttendance.Grid_AttendanceList);
        AttendanceItemViewList.Clear();

        foreach (WD_RollBook.Return.Values kAttendanceItem in WD_RollBook.Return.list)
        {
            GameObject MailListItemThingObj = Instantiate(menuAttendance.Prefab_AttendanceListItem, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            AttendanceItemView MailListItemThing = MailListItemThingObj.GetComponent<AttendanceItemView>();

            bool bAddEffect = false;

            if (kAttendanceItem.AddIconEffect == 1)
            {
                bAddEffect = true;
            }
            else
            {
                bAddEffect = false;
            }

            MailListItemThing.SettingItem(kAttendanceItem.AutoIndex, kAttendanceItem.GiftCategory, kAttendanceItem.RollBook_Return_MailBoxIndex, bAddEffect);

            if (kAttendanceItem.AutoIndex < UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 이미 체크 한 항목.
                MailListItemThing.OnCheck();
            }
            else if (kAttendanceItem.AutoIndex > UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 아작 안된 항목.
                MailListItemThing.OffCheck();
            }
            else if (kAttendanceItem.AutoIndex == UserDataManager.Instance.MyCommunityInfo.m_byAttendanceCount)
            {
                // 체크 해야 할 항목.
                if (UserDataManager.Instance.MyCommunityInfo.m_byAttendanceView == 1)
                {
                    if (GlobalData.Instance.IsAttendanceOpen == false)
                    {
                        MailListItemThing.OnCheckEffect();
                        SelectDropIndex = kAttendanceItem.RollBook_Return_MailBoxIndex;
                    }
                    else
                    {
                        MailListItemThing.DoCheck();
                    }
                }
                else
                {
                    MailListItemThing.DoCheck();
                }

                MailListItemThing.Spr_CheckMarkBG.gameObject.SetActive(true);
            }

            AttendanceItemViewList.Add(MailListItemThing);

            if (kAttendanceItem.AutoIndex < 10)
            {
                System.Text.StringBuilder kBuilder = new System.Text.StringBuilder();
                kBuilder.Append("0");
                kBuilder.Append(kAttendanceItem.AutoIndex.ToString());
                MailListItemThingObj.transform.name = kBuilder.ToString();
            }
            else
            {
                MailListItemThingObj.transform.name = kAttendanceItem.AutoIndex.ToString();
            }

            MailListItemThingObj.transform.parent = menuAttendance.Grid_AttendanceList.transform;
            MailListItemThingObj.transform.localPosition = new Vector3(0, 0, 0);
            MailListItemThingObj.transform.localScale = new Vector3(1, 1, 1);

            if (MailListItemThingObj.GetComponent<UIPanel>() != null)
                Destroy(MailListItemThingObj.GetComponent<UIPanel>());

            menuAttendance.Grid_AttendanceList.repositionNow = true;
            menuAttendance.Grid_AttendanceList.Reposition();
        }
    }

    public void SettingAttendanceListVip()
    {

    }
}
