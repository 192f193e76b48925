/*
 * Builds and runs the battle-history message box. It turns the player's battle history, either
 * cached or freshly requested, into list items. Each item goes into an attack grid or a defence
 * grid, depending on whether its attacker nick matches the player's own. Items are ordered by
 * renaming their transforms with zero-padded elapsed seconds and then repositioning the grid.
 * Buttons on each item read its BattleMsgListItemView to open a detail log, start a replay, visit
 * the other player's town or request revenge. Server calls go through AsyncSocket closures, and
 * the IsRequestedRevenge and IsServerRequest flags stop a second request while one is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ShopProtocol;
using WD_Protocol;
using WD_Struct;

public class MessageBoxViewController : GameViewController
{
    public UICamera ViewCamera;
    public GameObject TopParent;
    public UIImageButton MessageBtn;               // 메세지    
    public GameObject NewMessageObj;               // 새 메세지    
    public UILabel NewMessagelabel;                // 새 메세지 
    
    public GameObject LoadingWaitPanel;
    public UIPanel BattleDetailWindow;
    public BattleDetailLogWindowView _BattleDetailLogWindowView;

    public GameObject BattleMsgWindow;
    private UIDraggablePanel BattleMsg_DraggablePanel;
    public GameObject BattleMsgListItemPrefab;
    public UIGrid BattleMsgListGrid;                              // For Grid List
    /// <summary>
    /// UIOn reads TapList[1], so this list must hold at least two checkboxes when the view opens.
    /// </summary>
    public List<UICheckbox> TapList = new List<UICheckbox>();   

    public GameObject BattleMsg_Defence_Window;
    private UIDraggablePanel BattleMsg_Defence_DraggablePanel;
    public GameObject BattleMsg_Defence_ListItemPrefab;
    public UIGrid BattleMsg_Defence_ListGrid;  
    
    public GameObject ShieldWarnningWindow;
    public UILabel Label_ReduceShield;

    public GameObject EmptyObj;
    public UILabel EmptyLabel;
    
    public UIPopupList SortPopupList;
    public TweenRotation SortEffect;    

    public StoreHouseViewController _StoreHouseViewController;
    
    public GameObject _MessageBoxGuideView;

    /// <summary>
    /// Set by RequestRevenge and read again by DoIgnoreShieldRevenge, so both revenge paths target
    /// the battle chosen by the most recent RequestRevenge call.
    /// </summary>
    public long iSelectBattleNum;
    public string szSelectTargetNick = string.Empty;

    /// <summary>
    /// Every item created by AddBattleMsgList, from both the attack grid and the defence grid. It
    /// is cleared on each rebuild and is used by the sort methods and RemoveReplayBtn.
    /// </summary>
    private List<BattleMsgListItemView> BattleMsgListItemViews = new List<BattleMsgListItemView>();
    /// <summary>
    /// The three sort labels are used both as popup entries and as the keys matched in
    /// OnSelectionChange. If two of them load to the same text, the first matching branch wins.
    /// </summary>
    private string SortTimeText = string.Empty;
    private string SortAttackText = string.Empty;
    private string SortDefenceText = string.Empty;
    
    #region SINGLETON_OBJECT
    public static MessageBoxViewController Instance = null;
    /// <summary>
    /// Any other code reaches the open view through Instance; OnDestroy clears it so no destroyed
    /// controller is left behind.
    /// </summary>
    void Awake() { Instance = this; }
    void OnDestroy() { Instance = null; }
    #endregion

    public void Start()
    {
        // Allows ReqVisitUser to send again, since the flag is only cleared by a server reply or
        // an error.
        IsServerRequest = false;
        SortTimeText = TableManager.GetETCString(350001622);
        SortAttackText = TableManager.GetETCString(350001623);
        SortDefenceText= TableManager.GetETCString(350001624);
        
        // Baseline for UpdateMyBattleHistoryList, which ages cached entries by the real time
        // passed since this moment.
        _startTime = Time.realtimeSinceStartup;

        CloseLoadingWaitWindow();
        CloseBattleDetailWindow();

        // After a battle, the cached history is stale, so a fresh list is requested without
        // refreshing the guide view. Otherwise the cached list is shown at once. The flag is
        // cleared so that only the first open after a battle makes the request.
        if(GlobalData.Instance.IsAfterBattleForHistory)
        {
            ReqBattleHistoryList(UserDataManager.Instance.GetUserDBKey(),false);
            GlobalData.Instance.IsAfterBattleForHistory = false;            
        }
        else
        {
            SettingBattleMsgList(UserDataManager.Instance.MyBattleHistoryList);
        }

        SettingSortPopupList();
    }

    public override void UIOff()    
    {
        // Hides the whole view, the guide and its camera, and hides the shared base menu as well.
        if( TopParent != null )
        {
            TopParent.SetActive(false);
        }
        _MessageBoxGuideView.SetActive(false);

        SetCameraActive(false);
        OffBaseMenu(true);
    }

    protected override GameObject GetUICamera()
    {
        // Returns null when no camera is assigned, so callers of the base class must handle a
        // missing camera.
        if (ViewCamera == null)
        {
            return null;
        }

        return ViewCamera.gameObject;
    }
    public override void UIOn()     
    {
        if( TopParent != null )
        {
            TopParent.SetActive(true);
        }
        
        // Clears the in-flight revenge guard, so a reply that never came cannot keep revenge
        // blocked after the view reopens.
        IsRequestedRevenge = false;

        CloseLoadingWaitWindow();
        CloseBattleDetailWindow();

        //=======================================================
        // 하단 메뉴
            
        // 타이틀 설정    
        //-----------------------------------------------------------
        // SUBUI_NEWSPAPER_TITLE=전투 로그
        SetBaseMenuBuildingName( TableManager.GetETCString(350001291) );
                
        BaseInitUSerDataSetting();
        OnBaseMenu(true);
        //======================================================
        
        OffNewNotice();
                
        // Checks TapList[1] through the attack-tab handler, but the next lines switch to the
        // defence window. The view therefore opens showing the defence list.
        OpenBattleMsgUI(TapList[1].gameObject);
        BattleMsgWindow.SetActive(false);
        BattleMsg_Defence_Window.SetActive(true);
        
        // Windows are hidden both by SetActive and by moving them to the "Hide" layer. The camera
        // draws only the "GUI" layer, so the change works even if a window is reactivated.
        NGUITools.SetLayer(BattleMsgWindow, LayerMask.NameToLayer("Hide"));            
        NGUITools.SetLayer(BattleMsg_Defence_Window, LayerMask.NameToLayer("GUI"));
        
        // This empty check uses the defence grid's children as they stand before the list is
        // rebuilt further down.
        if( BattleMsg_Defence_ListGrid.transform.childCount > 0 )
            OffEmpty();
        else 
            OnEmpty( TableManager.GetETCString(350001300) );
            

        SortPopupList.selection = SortTimeText;
        SortTime();
        SetCameraActive(true);
        // Cached entries are aged before they are either replaced by a server request or rebuilt
        // by RefreshBattleHistoryList. Time labels therefore reflect the time the view was closed.
        UpdateMyBattleHistoryList();
        // Same flag as in Start, but here it asks for the refresh path, so the guide view is also
        // updated when the reply arrives.
        if(GlobalData.Instance.IsAfterBattleForHistory)
        {
            ReqBattleHistoryList(UserDataManager.Instance.GetUserDBKey(),true);
            GlobalData.Instance.IsAfterBattleForHistory = false;            
        }
        else
        {
            RefreshBattleHistoryList(UserDataManager.Instance.MyBattleHistoryList);
        }        
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Only toggles the empty message for the attack grid; it does not switch which window is
    /// visible.
    /// </summary>
    public void SelectAttackTap()
    {
        if( BattleMsgListGrid.transform.childCount > 0 )
            OffEmpty();
        else 
            OnEmpty( TableManager.GetETCString(350001300) );       
    }

    public void SelectDefenceTap()
    {
        if( BattleMsg_Defence_ListGrid.transform.childCount > 0 )
            OffEmpty();
        else 
            OnEmpty( TableManager.GetETCString(350001300) );
    }

    public void OnSortSelect()
    {
        // Plays the sort icon tween forward while the popup is open, and backward when it closes.
        if( SortPopupList.isOpen )
        {
            if( SortEffect != null )
            {   
                SortEffect.Play(true);
            }            
        }
        else
        {
            if( SortEffect != null )
            {   
                SortEffect.Play(false);
            }            
        }
    }

    public void OnSelectionChange(string SelectMenu)
    {
        // Any selection text that matches none of the three labels leaves the order unchanged but
        // still plays the icon tween backward.
        if(SelectMenu == SortTimeText)
        {
            SortTime();
        }
        else if(SelectMenu == SortAttackText)
        {
            SortAttack();            
        }
        else if(SelectMenu == SortDefenceText)
        {
            SortDefence();
        }

        if( SortEffect != null )
        {   
            SortEffect.Play(false);
        }
    }
    
    public void SettingSortPopupList()
    {
        if( SortPopupList != null )
        {
            // Replaces whatever entries the popup had with exactly the three sort labels, then
            // applies time order as the default.
            SortPopupList.items.Clear();
            
            SortPopupList.items.Add(SortTimeText);
            SortPopupList.items.Add(SortAttackText);
            SortPopupList.items.Add(SortDefenceText);
        }
        
        SortPopupList.selection = SortTimeText;
        SortTime();
    }

    public void OnNewNotice()
    {
        if( NewMessageObj != null )
        {
            NewMessageObj.SetActive(true);            
        }
    }

    public void OffNewNotice()
    {
        if( NewMessageObj != null )
        {
            NewMessageObj.SetActive(false);            
        }
    }


    public void SortTime()
    {
        // Names are zero-padded to eight digits so that comparing names as text gives the same
        // order as comparing seconds. For example, 75 becomes "00000075" and sorts before 600 as
        // "00000600". Values of nine or more digits are not padded and fall outside this order.
        foreach( BattleMsgListItemView item in BattleMsgListItemViews )
        {            
            const string TimeFormat = "00000000";                        
            item.transform.name = item._BattleHistoryInfo.m_nElapsedSec.ToString(TimeFormat);
        }
        // Reposition is called only on the attack grid here, after the names of items in both
        // grids have been changed.
        BattleMsgListGrid.Reposition();
    }

    public void SortAttack()
    {
        foreach( BattleMsgListItemView item in BattleMsgListItemViews )
        {
            const string TimeFormat = "00000000";            
            // Items where the player's nick (from GetMyNick) is the attacker get the prefix "0_",
            // which sorts before "1_". Within each group, elapsed seconds decide the order. For
            // example, "0_00000900" comes before "1_00000030".
            if (item._BattleHistoryInfo.m_szAttackerNick == UserDataManager.Instance.GetMyNick() )
            {
                item.transform.name = "0_";   // 공격자를 앞으로    
            }
            else
            {
                item.transform.name = "1_";                
            }
            item.transform.name += item._BattleHistoryInfo.m_nElapsedSec.ToString(TimeFormat);
        }
        BattleMsgListGrid.Reposition();
    }
    public void SortDefence()
    {
        foreach( BattleMsgListItemView item in BattleMsgListItemViews )
        {
            const string TimeFormat = "00000000";    
            // Mirror of SortAttack: defences get the "0_" prefix and come first, and attacks
            // follow. Elapsed seconds order the items within each group.
            if (item._BattleHistoryInfo.m_szAttackerNick == UserDataManager.Instance.GetMyNick() )
            {
                item.transform.name = "1_";   // 방어자를 앞으로    
            }
            else
            {
                item.transform.name = "0_";                
            }
            item.transform.name += item._BattleHistoryInfo.m_nElapsedSec.ToString(TimeFormat);
        }
        BattleMsgListGrid.Reposition();
    }


    /// <summary>
    /// One shared empty label serves both tabs, so callers must run the check for whichever grid is
    /// currently shown.
    /// </summary>
    protected void OnEmpty(string Msg)
    {
        EmptyLabel.text = Msg;
        EmptyObj.SetActive(true);
    }

    protected void OffEmpty()
    {
        EmptyObj.SetActive(false);
    }


    public void OpenLoadingWaitWindow()
    {
        if( LoadingWaitPanel != null )
        {
            LoadingWaitPanel.SetActive(true);
        }
    }

    public void CloseLoadingWaitWindow()
    {
        if( LoadingWaitPanel != null )
        {
            LoadingWaitPanel.SetActive(false);
        }
    }
    
    // 리스트 삭제
    protected void InitList(UIGrid TargetGrid)
    {
        Transform[] Tf_children = new Transform[TargetGrid.transform.childCount];                
        
        for ( int i = 0 ; i < TargetGrid.transform.childCount ; i++ )
        {            
            Tf_children[i] = TargetGrid.transform.GetChild(i);
            Destroy(Tf_children[i].gameObject);
        }
    }


    /// <summary>
    /// All three friend buttons open the same friend view.
    /// </summary>
    public void GoFriendAccept()
    {
        TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_Friend);
    }

    public void GoFriendRequest()
    {
        TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_Friend);
    }

    public void GoFriendCancel()
    {
        TownMaster.Instance.TownMainView.InvokeOpenView(TownMainViewController.ViewType.BT_Friend);
    }    

    /// <summary>
    /// Adds the real seconds passed since _startTime to every cached entry, then moves the baseline
    /// forward so the next call adds only the new interval. For example, a baseline of 100.0 and a
    /// current time of 130.7 adds 30 seconds. The fraction is dropped by the cast on each call.
    /// </summary>
    public void UpdateMyBattleHistoryList()
    {
        // When the cached list is null, _startTime is not moved, so the time passed keeps adding
        // up until a list exists.
        if( UserDataManager.Instance.MyBattleHistoryList != null )
        {
            foreach( WD_Struct.BattleHistoryInfo item in UserDataManager.Instance.MyBattleHistoryList.elementVector )
            {
                item.m_nElapsedSec += (int)(Time.realtimeSinceStartup - _startTime);
            }
            _startTime = Time.realtimeSinceStartup;
        }
    }
        
    // 받은 Msg 리스트 출력-------------------------------------------------------------
    // ManaStone / Gold / Exp / 승패 /누가 공격했는지 / 날짜 / 점령레벨 / 파괴율
    protected void SettingBattleMsgList( WD_Struct.BattleHistoryList HistoryList )
    {
        InitList( BattleMsgListGrid );
        InitList( BattleMsg_Defence_ListGrid );
        
        BattleMsgListItemViews.Clear();

        if( HistoryList != null )
        {
            foreach( WD_Struct.BattleHistoryInfo item in HistoryList.elementVector )
            {
                if( UserDataManager.Instance.GetMyRealNick().CompareTo(item.m_szAttackerNick) == 0 ) // 공격자이다.
                    AddBattleMsgList(item,BattleMsgListGrid,BattleMsg_DraggablePanel);   
                else
                    AddBattleMsgList(item,BattleMsg_Defence_ListGrid,BattleMsg_Defence_DraggablePanel);   
            }    
            
            // repositionNow asks the grid to lay out again on its next update as well as now,
            // because the items destroyed by InitList are only removed at the end of the frame.
            BattleMsgListGrid.repositionNow = true;
            BattleMsgListGrid.Reposition();
            
            BattleMsg_Defence_ListGrid.repositionNow = true;
            BattleMsg_Defence_ListGrid.Reposition();            
        }
    }
    
    protected void AddBattleMsgList( WD_Struct.BattleHistoryInfo History, UIGrid TargetGrid, UIDraggablePanel TargetPanel )
    {
        // NumberFormatConverter, the emblem images and time formatting all need TownMaster, so no
        // item is created without it.
        if (TownMaster.Instance == null)
            return;

        GameObject INST_Item = Instantiate(BattleMsgListItemPrefab, new Vector3(0,0,0), Quaternion.identity) as GameObject;
        
        if( INST_Item == null )
            return;

        BattleMsgListItemView Item_View = INST_Item.GetComponent<BattleMsgListItemView>();

        // A prefab without BattleMsgListItemView cannot be filled in, so its instance is destroyed
        // rather than left as an orphan in the scene.
        if( Item_View == null )
        {
            Destroy(INST_Item);
            return;
        }

        if( TargetPanel == null )
            TargetPanel = TargetGrid.gameObject.transform.parent.GetComponent<UIDraggablePanel>();
        
        // 배틀 정보 ============================================================
        Item_View._BattleHistoryInfo = History;

        Item_View._BattleHistoryInfo.m_nBattleNumber = History.m_nBattleNumber;
        Item_View._BattleHistoryInfo.m_szAttackerNick = History.m_szAttackerNick;
        Item_View._BattleHistoryInfo.m_szDefenderNick = History.m_szDefenderNick;
        Item_View._BattleHistoryInfo.m_nElapsedSec    = History.m_nElapsedSec;
        
        Item_View._BattleHistoryInfo.m_szURL = History.m_szURL;
        Item_View._BattleHistoryInfo.m_bIsRevenge = History.m_bIsRevenge;
        Item_View._BattleHistoryInfo.m_byDestroyRate = History.m_byDestroyRate;

        Item_View._BattleHistoryInfo.m_nAcquireManaStone = History.m_nAcquireManaStone;
        Item_View._BattleHistoryInfo.m_nAcquireGold = History.m_nAcquireGold;
        Item_View._BattleHistoryInfo.m_nAcquireSoul = History.m_nAcquireSoul;

        Item_View._BattleHistoryInfo.m_byBattleResult = History.m_byBattleResult;
        Item_View._BattleHistoryInfo.m_nAcquireBattlePoint = History.m_nAcquireBattlePoint;

        Item_View._BattleHistoryInfo.m_nMatchLevel = History.m_nMatchLevel;
        
        // Reward counts are shown through TownMaster's number formatter. Match level is shown as a
        // plain number.
        Item_View.Gold.text = TownMaster.Instance.NumberFormatConverter(Item_View._BattleHistoryInfo.m_nAcquireGold);
        Item_View.Manastone.text = TownMaster.Instance.NumberFormatConverter(Item_View._BattleHistoryInfo.m_nAcquireManaStone);
        Item_View.Soul.text = TownMaster.Instance.NumberFormatConverter(Item_View._BattleHistoryInfo.m_nAcquireSoul);
        Item_View.BP.text = TownMaster.Instance.NumberFormatConverter(Item_View._BattleHistoryInfo.m_nAcquireBattlePoint);
        Item_View.UserLevel.text = Item_View._BattleHistoryInfo.m_nMatchLevel.ToString();

        bool IsAttackUser = false;
        
        // The player counts as the attacker only when their real nick exactly matches the attacker
        // nick. That choice sets the result text, the name shown, the revenge button, the icon and
        // the reward layout below.
        if( UserDataManager.Instance.GetMyRealNick().CompareTo(Item_View._BattleHistoryInfo.m_szAttackerNick) == 0 )
        {
            IsAttackUser = true;                
        }
        
        // A result value of 1 takes the win branch; every other value is shown as a loss. Attacker
        // and defender rows differ only in text and colour tag, and share the same background
        // colour.
        if( Item_View._BattleHistoryInfo.m_byBattleResult == 1 )   // 승리            
        {
            if(IsAttackUser) // 공격
            {
                Item_View.WinOrDefeat.text = "[a5290f]"+TableManager.GetETCString(350001294);
                Item_View.BG.color = new Color32(122,90,82,255);
                Item_View.Spr_WinOrDefeat.spriteName = "IconWin00";
            }
            else // 방어
            {
                Item_View.WinOrDefeat.text = "[026fc0]"+TableManager.GetETCString(350001295);
                Item_View.BG.color = new Color32(122,90,82,255);
                Item_View.Spr_WinOrDefeat.spriteName = "IconWin00";
            }
        }   
        else                                                    // 패배
        {
            if(IsAttackUser) // 공격
            {
                Item_View.WinOrDefeat.text = "[1b1b1a]"+TableManager.GetETCString(350001296);
                Item_View.BG.color = new Color32(122,90,82,255);
                Item_View.Spr_WinOrDefeat.spriteName = "IconLose00";
            }
            else // 방어
            {
                Item_View.WinOrDefeat.text = "[1b1b1a]"+TableManager.GetETCString(350001297);
                Item_View.BG.color = new Color32(122,90,82,255);
                Item_View.Spr_WinOrDefeat.spriteName = "IconLose00";
            }
        }

        TownMaster.Instance.SetGuildEmblemImage(ref Item_View.GuildEmblemBGImg,
                                                ref Item_View.GuildEmblemLogoImg,
                                                ref Item_View.GuildEmblemOutlineImg,
                                                ref Item_View.GuildEmblemNationImg,
                                                Item_View._BattleHistoryInfo.m_nGuildEmblem);

        Item_View.GuildName.text = Item_View._BattleHistoryInfo.m_szGuildNick;
        Item_View.GuildLevel.text = Item_View._BattleHistoryInfo.m_nGuildLevel.ToString();
        
        // Shows the other party: the defender when the player attacked, otherwise the attacker.
        Item_View.UserName.text = IsAttackUser ? Item_View._BattleHistoryInfo.m_szDefenderNick : Item_View._BattleHistoryInfo.m_szAttackerNick;

        // Sixty seconds or less uses one fixed string. Longer times replace %1 in a format string
        // with TownMaster's time text. For example, 3600 seconds goes through SecondToViewTime and
        // is placed into that format.
        if( Item_View._BattleHistoryInfo.m_nElapsedSec <= 60 )
        {
            Item_View.BattleTime.text = TableManager.GetETCString(350001292);
        }
        else
        {
            string iTimeFormat = TableManager.GetETCString(350001293);
            
            // %1 = Time;
            iTimeFormat = iTimeFormat.Replace("%1",TownMaster.Instance.SecondToViewTime(Item_View._BattleHistoryInfo.m_nElapsedSec));
            Item_View.BattleTime.text = iTimeFormat;        
        }
        
        // Revenge is offered only on a defence the player has not already avenged.
        // ReqRevangeBattle sets m_bIsRevenge to 1 on success, which hides the button when the list
        // is next rebuilt.
        if( IsAttackUser == false && Item_View._BattleHistoryInfo.m_bIsRevenge == 0 )                                               // 공격받은 유저 // 복수전
            Item_View.RevengeBtn.gameObject.SetActive(true);
        else                                                        // 공격 유저
            Item_View.RevengeBtn.gameObject.SetActive(false);   

        const string TimeFormat = "00000000";        

        // The item is given the same zero-padded name that SortTime uses, so a new list starts in
        // time order.
        Item_View.name = Item_View._BattleHistoryInfo.m_nElapsedSec.ToString(TimeFormat);

        // The end time of each matching battle-time record is appended after "_". A battle number
        // found more than once gets one suffix per match.
        for (int idx = 0 ; idx < UserDataManager.Instance.BattleMsgTimeInfoList.Count ; ++idx)
        {
            if (Item_View._BattleHistoryInfo.m_nBattleNumber == UserDataManager.Instance.BattleMsgTimeInfoList[idx].BattleNumber)
            {
                Item_View.name = Item_View.name + "_" + UserDataManager.Instance.BattleMsgTimeInfoList[idx].EndBattleTime.ToString();
            }
        }

        // Each item button sends its message to this controller, so the button handlers here
        // receive the clicked button as their argument.
        Item_View.LogBtn.GetComponent<UIButtonMessage>().target = this.gameObject;
        
        // The replay button shows when the server marks the battle as replayable, or when a replay
        // for this battle number exists locally.
        if (History.m_bIsReplay == 1 || NetBattleData.Instance.IsExistLocalReplay(History.m_nBattleNumber))
        {
            Item_View.ReplayBtn.gameObject.SetActive(true);
            Item_View.ReplayBtn.GetComponent<UIButtonMessage>().target = this.gameObject;        
        }
        else
        {
            Item_View.ReplayBtn.gameObject.SetActive(false);
        }
        
        Item_View.RevengeBtn.GetComponent<UIButtonMessage>().target = this.gameObject;
        Item_View.VisitTownBtn.GetComponent<UIButtonMessage>().target = this.gameObject;
        
        
        if(IsAttackUser) // 공격
            Item_View.AttackorDefenceImg.spriteName = "ui_message_icon_attack";
        else // 방어
            Item_View.AttackorDefenceImg.spriteName = "ui_message_icon_defense";

        // The grid's transform is set as parent before the position and scale are reset, so both
        // values are local to the grid.
        INST_Item.transform.parent = TargetGrid.transform;        
        
        INST_Item.transform.localPosition = new Vector3(0,0,0);
        INST_Item.transform.localScale = new Vector3(1,1,1);

        // For defences outside the Thailand build, the soul reward is hidden and the gold and mana
        // rows are moved to the same spot.
        if(!IsAttackUser && GlobalData.Instance.mBuildType != BuildType.Thailand)
        {   
            Item_View.Obj_Soul.gameObject.SetActive(false);
            Item_View.Obj_Gold.transform.localPosition = new Vector3(0, -15);
            Item_View.Obj_Mana.transform.localPosition = new Vector3(0, -15);
        }

        // Any UIPanel on the prefab is removed, leaving the item's widgets to the panel that
        // encloses the grid.
        if( INST_Item.GetComponent<UIPanel>() != null )
        {
            Destroy(INST_Item.GetComponent<UIPanel>());   
        }
        
        TargetGrid.Reposition();

        TargetGrid.repositionNow = true;

        // Kept in the list even though the item lives in one of two grids, so the sort methods and
        // RemoveReplayBtn can reach it.
        BattleMsgListItemViews.Add(Item_View);
    }

    /// <summary>
    /// Hides the replay button of the first item with this battle number and stops there. An
    /// unknown number changes nothing.
    /// </summary>
    public void RemoveReplayBtn(Int64 BattleNumber)
    {
        foreach( BattleMsgListItemView item in BattleMsgListItemViews  )
        {
            if( item._BattleHistoryInfo.m_nBattleNumber == BattleNumber )
            {
                item.ReplayBtn.gameObject.SetActive(false);
                break;
            }
        }
    }

    public void CloseBattleDetailWindow()
    {
        if( BattleDetailWindow != null )
        {
            // The window is hidden by a layer change rather than deactivated, and its view is
            // reset so the next opening starts clean.
            NGUITools.SetLayer(BattleDetailWindow.gameObject, LayerMask.NameToLayer("Hide"));    
            _BattleDetailLogWindowView.InitThisWindow();
        }
    }

    public void OpenBattleDetailWindow()
    {
        if( BattleDetailWindow != null )
        {
            NGUITools.SetLayer(BattleDetailWindow.gameObject, LayerMask.NameToLayer("GUI"));    

            // Registers CloseBattleDetailWindow by name with the back-button manager, so the back
            // key closes this window first.
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseBattleDetailWindow", null);
        }
    }

    public void OpenDefenceTapUI(GameObject Btn)
    {
        Btn.GetComponent<UICheckbox>().isChecked = true;

        BattleMsgWindow.SetActive(false);
        BattleMsg_Defence_Window.SetActive(true);

        NGUITools.SetLayer(BattleMsgWindow, LayerMask.NameToLayer("Hide"));            
        NGUITools.SetLayer(BattleMsg_Defence_Window, LayerMask.NameToLayer("GUI"));    
        
        if( BattleMsg_Defence_ListGrid.transform.childCount > 0 )
            OffEmpty();
        else 
            OnEmpty( TableManager.GetETCString(350001300) );
    }

    public void OpenBattleMsgUI(GameObject Btn)
    {
        Btn.GetComponent<UICheckbox>().isChecked = true;

        BattleMsgWindow.SetActive(true);
        BattleMsg_Defence_Window.SetActive(false);

        NGUITools.SetLayer(BattleMsgWindow, LayerMask.NameToLayer("GUI"));
        NGUITools.SetLayer(BattleMsg_Defence_Window, LayerMask.NameToLayer("Hide"));
               
        if( BattleMsgListGrid.transform.childCount > 0 )
            OffEmpty();
        else 
            OnEmpty( TableManager.GetETCString(350001300) );
    }
    
    /// <summary>
    /// The clicked button's parent must hold the BattleMsgListItemView; this holds for LookReplay,
    /// RequestRevenge and RequestVisitTown too.
    /// </summary>
    public void LookLog(GameObject btn)
    {
        SettingBattleDetailWindow(btn.transform.parent.GetComponent<BattleMsgListItemView>());
        OpenBattleDetailWindow();
    }
    
    public void SettingBattleDetailWindow( BattleMsgListItemView SelectBattleMsgListItemView )
    {
        _BattleDetailLogWindowView.SettingThisWindow(SelectBattleMsgListItemView);    
    }

    public void LookReplay(GameObject btn)
    {
        Int64 BattleNum = btn.transform.parent.GetComponent<BattleMsgListItemView>()._BattleHistoryInfo.m_nBattleNumber;
        string szURL = btn.transform.parent.GetComponent<BattleMsgListItemView>()._BattleHistoryInfo.m_szURL;
        
        TownMaster.Instance.TownMainView.ReqShowReplay(this, szURL, BattleNum);
    }

    /// <summary>
    /// A revenge attack looks up the shield cost for count 0. A normal attack uses the player's
    /// current shield attack count. The label shows the amount as a reduction, such as "- "
    /// followed by the formatted time.
    /// </summary>
    public void OpenShieldWarnning( bool IsRevenge = false )
    {
        if( ShieldWarnningWindow != null )
        {            
            int iBalanceShieldCount = 0;
            if( IsRevenge == true ) 
            {
                iBalanceShieldCount = TableManager.GetBalanceShieldAttack(0);
            }
            else
            {
                iBalanceShieldCount = TableManager.GetBalanceShieldAttack(UserDataManager.Instance.GetUserData().m_nShieldAttackCount);
            }
            
            
            Label_ReduceShield.text = "- " + TownMaster.Instance.SecondToViewTimeSimple(iBalanceShieldCount);


            ShieldWarnningWindow.SetActive(true);
            // Registered with the back-button manager so the back key runs CloseShieldWarnning.
            BackButtonManager.Instance.AddBackMessage(this.gameObject, "CloseShieldWarnning", null);
        }
    }

    public void CloseShieldWarnning()
    {
        // The window only closes while TopParent is also assigned.
        if( TopParent != null && ShieldWarnningWindow != null )
        {
            ShieldWarnningWindow.SetActive(false);
        }
    }

    public void RequestRevenge(GameObject btn)
    {
        // The target is stored in fields before any check runs, so DoIgnoreShieldRevenge can reuse
        // it after a shield warning.
        iSelectBattleNum = btn.transform.parent.GetComponent<BattleMsgListItemView>()._BattleHistoryInfo.m_nBattleNumber;
        szSelectTargetNick = btn.transform.parent.GetComponent<BattleMsgListItemView>()._BattleHistoryInfo.m_szAttackerNick;  
        
        #region UNSTABLE_DATA_EXCEPTIONAL_HANDLING
        // Checks run in order: data state, maintenance, active shield (which shows the warning
        // instead of sending), network availability, and a request already in flight. The first
        // check that fails ends the call.
        if( UserDataManager.Instance.Existed == 1 )
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939)); 
            return;   
        }
        #endregion        
		#region MAINTENANCE_SYSTEM
        if( AutoMaintenanceSystem.Instance != null && AutoMaintenanceSystem.Instance.IsCanPVPBattle == false )
        {
            TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350003134) ); 
            return;        
        }   
		#endregion
        
        if( UserDataManager.Instance.MyShield.m_fRemainSec > 0.0f )
        {
             OpenShieldWarnning(true);
             return;       
        }
        #region NETWORK_RECHECK_LOGIC
        if(GlobalData.Instance.IsEnableToNetRequest() == false)
        {
            return;
        }
        #endregion
        #region REVENGE_BLOCK
        if(IsRequestedRevenge == true)
        {
            return;
        }
        #endregion
        // Set before sending and cleared by the ACK, NAK or error closure, so repeated taps while
        // waiting send nothing.
        IsRequestedRevenge = true;
		
        if( UserDataManager.Instance.MyShield.m_fRemainSec > 0.0f )
        {
             OpenShieldWarnning(true);
             return;
        }        
        
        // Marked as a revenge battle before the request goes out, so the battle that follows can
        // tell it is revenge.
        NetBattleData.Instance.IsRevengeBattle = true;
        
        ReqRevangeBattle( iSelectBattleNum, szSelectTargetNick);                    
    }

    /// <summary>
    /// Same gates as RequestRevenge except the shield check, so the attack goes ahead with an
    /// active shield. It relies on iSelectBattleNum and szSelectTargetNick having been set by an
    /// earlier RequestRevenge.
    /// </summary>
    public void DoIgnoreShieldRevenge()
    {
        #region UNSTABLE_DATA_EXCEPTIONAL_HANDLING
        if( UserDataManager.Instance.Existed == 1 )
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939)); 
            return;   
        }
        #endregion        
        #region MAINTENANCE_SYSTEM
        if( AutoMaintenanceSystem.Instance != null && AutoMaintenanceSystem.Instance.IsCanPVPBattle == false )
        {
            TownMaster.Instance.OnNoticeMessage( TableManager.GetETCString(350003134) ); 
            return;        
        }   
        #endregion
        #region NETWORK_RECHECK_LOGIC
        if(GlobalData.Instance.IsEnableToNetRequest() == false)
        {
            return;
        }
        #endregion
        #region REVENGE_BLOCK
        if(IsRequestedRevenge == true)
        {
            return;
        }
        #endregion
        IsRequestedRevenge = true;
                
        NetBattleData.Instance.IsRevengeBattle = true;
        
        ReqRevangeBattle( iSelectBattleNum, szSelectTargetNick);     
    }

    public void RequestVisitTown(GameObject btn)
    {
        // If the button's parent has no BattleMsgListItemView, nothing is sent.
        BattleMsgListItemView TempItem = btn.transform.parent.GetComponent<BattleMsgListItemView>();
        
        if(TempItem != null)
        {
            string UserNickName = string.Empty;
            long UserNickSeq =0;
            byte UserServerSeq = 0;

            bool IsMine = false;
            
            if( UserDataManager.Instance.GetMyRealNick().CompareTo(TempItem._BattleHistoryInfo.m_szAttackerNick) == 0 )
            {
                IsMine = true;                
            }
            
            // Visits the other party: the defender's nick, identity and DB number when the player
            // attacked, otherwise the attacker's.
            UserNickName = IsMine ? TempItem._BattleHistoryInfo.m_szDefenderNick : TempItem._BattleHistoryInfo.m_szAttackerNick;
            UserNickSeq = IsMine ? TempItem._BattleHistoryInfo.m_nDefenderIdentity : TempItem._BattleHistoryInfo.m_nAttackerIdentity;
            UserServerSeq = IsMine ? TempItem._BattleHistoryInfo.m_nDefenderDBNo : TempItem._BattleHistoryInfo.m_nAttackerDBNo;
                        
            ReqVisitUser(UserNickName, UserNickSeq, UserServerSeq, TempItem._BattleHistoryInfo.m_bIsBot);
        }
    }
    
    /// <summary>
    /// Rebuilds both grids from the given list. The guide is then judged on the cached
    /// MyBattleHistoryList: hidden when it has entries, shown only when it is empty and no tutorial
    /// is playing.
    /// </summary>
    public void RefreshBattleHistoryList(WD_Struct.BattleHistoryList BattleList)
    {
        SettingBattleMsgList(BattleList);
        if(UserDataManager.Instance.MyBattleHistoryList.elementVector.Count > 0)
           _MessageBoxGuideView.SetActive(false);
        else if(!(NetBattleData.Instance.IsTutorial() || GlobalData.Instance.IsTutorialPlaying))
           _MessageBoxGuideView.SetActive(true);
    }

    #region REQ_ACK_FUNCTION_COLLECTION

    private static AsyncSocketBase.Send_Process Send_Proc = null;
    private static AsyncSocketBase.Error_Process Error_Proc = null;

    /// <summary>
    /// bRefresh chooses what happens with the reply: true runs RefreshBattleHistoryList, which also
    /// updates the guide; false only rebuilds the grids. Replies with any other id are ignored, and
    /// errors are dropped.
    /// </summary>
    public void ReqBattleHistoryList(Int64 UserDBKey, bool bRefresh)
    {
        AsyncSocketBase.Send_Process Send_Proc = null;
        AsyncSocketBase.Recv_Process Recv_Proc = null;
        AsyncSocketBase.Error_Process Error_Proc = null;

        Send_Proc = (recv_proc) =>
        {
            WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ Req = WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ.CreateInstance();

            AsyncSocket.Instance.Send(Req, recv_proc);

            return;
        };

        Recv_Proc = (protocol) =>
        {
            ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;

            // 전투내역 응답
            if (recvProtocol.repository_id() == "WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK") 
            {
                WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK recvMessage = protocol as WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK;

                // The old cached entries are cleared before the cache is pointed at the received
                // list.
                UserDataManager.Instance.MyBattleHistoryList.elementVector.Clear();
                UserDataManager.Instance.MyBattleHistoryList = recvMessage.m_kBattleHistoryList;
                
                if(bRefresh)
                {
                    RefreshBattleHistoryList(UserDataManager.Instance.MyBattleHistoryList);
                }
                else
                {
                    SettingBattleMsgList(recvMessage.m_kBattleHistoryList);
                }
                
            }

            return;
        };

        Error_Proc = (error) =>
        {
            return;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);

        return;
    }

    /// <summary>
    /// Sends the battle number and target nick. Every reply or error clears IsRequestedRevenge so a
    /// new revenge can be requested.
    /// </summary>
    public void ReqRevangeBattle(Int64 BattleNumber, string TargetNick)
    {
        AsyncSocketBase.Send_Process Send_Proc = null;
        AsyncSocketBase.Recv_Process Recv_Proc = null;
        AsyncSocketBase.Error_Process Error_Proc = null;

        Send_Proc = (recv_proc) =>
        {
            WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ Req = WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ.CreateInstance();

            Req.m_nBattleNumber = BattleNumber;
            Req.m_szTargetNick = TargetNick;

            AsyncSocket.Instance.Send(Req, recv_proc);

            return;
        };

        Recv_Proc = (protocol) =>
        {
            ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;
            // 복수전 응답 수락
            if (recvProtocol.repository_id() == "WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK") 
            {
                // On acceptance, global flags mark the next battle as a revenge following a
                // battle. The matching history entries are marked as avenged.
                GlobalData.Instance.IsRevange = true;
                GlobalData.Instance.IsAfterBattle = true;
                IsRequestedRevenge = false;
                if(UserDataManager.Instance.MyBattleHistoryList != null)
                {
                    // Victim_MessageBox의 복수하기 버튼을 비활성화 한다.
                    var findIt = UserDataManager.Instance.MyBattleHistoryList.elementVector.Find((BattleHistoryInfo x) => { return x.m_nBattleNumber == BattleNumber; });
                    if(findIt != null)
                        findIt.m_bIsRevenge = 1;

                    
                    for(int i = 0 ; i < UserDataManager.Instance.MyBattleHistoryList.elementVector.Count ; ++i)
                    {
                        if(UserDataManager.Instance.MyBattleHistoryList.elementVector[i].m_nBattleNumber == BattleNumber)
                        {
                            UserDataManager.Instance.MyBattleHistoryList.elementVector[i].m_bIsRevenge = 1;
                        }
                    }
                    
                }
            }

            if (recvProtocol.repository_id() == "WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK")
            {
                WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK recvMessage = protocol as WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK;
                IsRequestedRevenge = false;

                // The NAK error code goes to TownMaster's warning handler, if TownMaster still
                // exists.
                if(TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownWarnning((short)recvMessage.m_eErrorCode, "WD_ProtocolTown");

            }
            return;
        };

        Error_Proc = (error) =>
        {
            IsRequestedRevenge = false;

            return;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);

        return;
    }

    /// <summary>
    /// Revenge in-flight guard, set by RequestRevenge and DoIgnoreShieldRevenge and cleared by UIOn
    /// and ReqRevangeBattle's closures.
    /// </summary>
    private bool IsRequestedRevenge = false;
    public float _startTime = 0.0f;
    /// <summary>
    /// Visit in-flight guard. It is set only once the send closure runs and is cleared by the ACK,
    /// NAK or error, so ReqVisitUser returns at once while a visit is pending.
    /// </summary>
    bool IsServerRequest = false;
    public void ReqVisitUser(string NickName, Int64 FriendSeq, byte byServerSeq, byte IsBot )
    {
        if( IsServerRequest ) return;                 
        AsyncSocketBase.Send_Process Send_Proc = null;
        AsyncSocketBase.Recv_Process Recv_Proc = null;
        AsyncSocketBase.Error_Process Error_Proc = null;

        Send_Proc = (recv_proc) =>
        {
            WD_ProtocolCommunity.CCS_VISIT_USER_REQ Req = WD_ProtocolCommunity.CCS_VISIT_USER_REQ.CreateInstance();

            Req.m_nVisiterIdentity = (int)FriendSeq;
            Req.m_byDBIndex = byServerSeq;

            IsServerRequest = true;
            AsyncSocket.Instance.Send(Req, recv_proc);

            return;
        };

        Recv_Proc = (protocol) =>
        {
            ReaL.Protocol recvProtocol = (ReaL.Protocol)protocol;

            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_ACK") 
            {
                WD_ProtocolCommunity.CSC_VISIT_USER_ACK recvMessage = protocol as WD_ProtocolCommunity.CSC_VISIT_USER_ACK;

                IsServerRequest = false;

                // The caller's nick, bot flag and identifiers are stored together with the
                // server's level, points, heroes and buildings, ready for the scene loaded next.
                UserDataManager.Instance.VisitUser.VisitUserNickName = NickName;
                UserDataManager.Instance.VisitUser.IsBot             = IsBot;
                UserDataManager.Instance.VisitUser.VisitUserSeq      = FriendSeq;
                UserDataManager.Instance.VisitUser.VisitServerSeq    = byServerSeq;

                UserDataManager.Instance.VisitUser.VisitUserLevel        = recvMessage.m_wLevel;
                UserDataManager.Instance.VisitUser.VisitUserBattlePoint  = recvMessage.m_nBattlePoint;
                UserDataManager.Instance.VisitUser.VisitUserLeaderHeroInfo = recvMessage.m_kLeaderHeroInfo;
                UserDataManager.Instance.VisitUser.VisitUserHeroList     = recvMessage.m_VisitHeroList;
                UserDataManager.Instance.VisitUser.VisitUserBuildingList = recvMessage.m_VisitBuildingList;
                UserDataManager.Instance.VisitUser.VisitUserFriendState  = UserDataManager.Instance.FindStateToFriendDBKey(FriendSeq);

                // Loading the FriendTown level leaves this view once the visit data is stored.
                LevelLoadManager.LoadLevel("FriendTown");            
            }

            if (recvProtocol.repository_id() == "WD_ProtocolCommunity.CSC_VISIT_USER_NAK") 
            {
                WD_ProtocolCommunity.CSC_VISIT_USER_NAK recvMessage = protocol as WD_ProtocolCommunity.CSC_VISIT_USER_NAK;

                IsServerRequest = false;
                
                if(TownMaster.Instance != null)
                    TownMaster.Instance.DetectTownError(recvMessage.m_wErrorCode, "WD_ProtocolCommunity");
            }

            return;
        };

        Error_Proc = (error) =>
        {
            IsServerRequest = false;
            return;
        };

        AsyncSocket.Instance.AsyncProcess(Send_Proc, Recv_Proc, Error_Proc);        
    }
    
    #endregion
}
