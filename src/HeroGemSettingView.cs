/*
 * Drives a hero's gem panel: it shows the selected hero's level, class, grade, leader mark, type
 * icon and a rotatable 3D model, lists the gems in the user's storehouse, and sends slot-unlock
 * and gem-equip requests to the server. Equipping runs OnGemList (build list) → SelectSettingGem
 * (pick gem, enable slots) → OpenSettingGemNotice (pick slot, fill confirm window) → DoSettingGem
 * → ReqHeroGemSlotSetting. Unlocking runs CallUnLockSlot → OpenReleaseGemSlotNotice →
 * DoReleaseGenSlot → ReqHeroGemSlotUnLock. The fields SelectSlot and SelectItemIndex carry the
 * choice between these steps. Each success reply updates local data and redraws through
 * SettingHeroGemView.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Opened and closed by toggling its own GameObject; the hero it works on is always
/// _HallOfHeroViewController.BaseHeroView.
/// </summary>
public class HeroGemSettingView : MonoBehaviour {
    
    /// <summary>
    /// Slot number taken from the BtnIndex of the last tapped slot button; it is cast to byte when
    /// sent, so values above 255 would wrap.
    /// </summary>
    public int SelectSlot = 0;
    /// <summary>
    /// Item table index of the chosen gem; 0 means no gem is chosen, and OnGemList resets it to 0.
    /// </summary>
    public int SelectItemIndex = 0;
    
    //비주얼 컴포넌트 정보
    public UILabel Label_HeroLV;
    public UILabel Label_HeroClass;
    public UILabel Label_Grade;    
    public UISprite Spr_TypeImg;
    public UISprite Spr_LeaderMark;    
    public Transform HeroPrefab_Parent;
    /// <summary>
    /// Passed by ref to Set3DHeroObjForUI, so it holds the current model instance from one
    /// SettingHeroGemView call to the next.
    /// </summary>
    private GameObject HeroPrefab_Inst = null;
    public HallOfHeroViewController _HallOfHeroViewController = null;
    public HeroManageWindowView _HeroManageWindowView = null;
    public GameObject Window_ReleaseGemSlotNotice = null;      
    public UILabel Label_ReleasePrice; 
    public UISprite Spr_ReleasePriceGold; 
    public UISprite Spr_ReleasePriceCash;  
    public GameObject Window_SettingGemNotice = null; 
    public UIImageButton Btn_GemSetting; 
    public UILabel Label_GemSettingPrice;  
    public UISprite Spr_NowSettingGemImg;
    public UILabel LabelNowSettingGemEffect; 
    public UISprite Spr_NextSettingGemImg;
    public UILabel LabelNextSettingGemEffect; 
    public GemSettingSlotView _GemSettingSlotView; 
    public GameObject Window_GemList = null;
    public UIGrid Grid_MyGemList = null;    
    public GameObject MyGemListPrefab = null;
    public GameObject Obj_GemListEmpty = null;
    /// <summary>
    /// One entry per row built by AddListGem; SettingGemList clears it together with the grid
    /// children, and it is used to switch selection highlights.
    /// </summary>
    private List<GemSettingListItemView> MyGemViewList = new List<GemSettingListItemView>();    
   
    public void Open()
    {
        this.gameObject.SetActive(true);
    }
    
    public void Close()
    {
        this.gameObject.SetActive(false);
    } 
    
    /// <summary>
    /// Repositions the gem grid every frame while the controller reports IsViewing; Grid_MyGemList
    /// must be assigned, since it is dereferenced without a check.
    /// </summary>
    void LateUpdate()
    {
        if( _HallOfHeroViewController != null && _HallOfHeroViewController.IsViewing == true )
        {
            Grid_MyGemList.Reposition();
        }
    }
    
    /// <summary>
    /// Fills the header from the hero's HeroInfo; the class label is built from the hero base
    /// table's Class and MaxClass, and the grade is shown with a leading "+".
    /// </summary>
    public void SettingHeroGemView(HallOfHeroListItemView _HeroView)
    {
        Label_HeroLV.text = _HeroView.HeroInfo.m_byLevel.ToString();
        Label_HeroClass.text = TownMaster.Instance.ChangeGradeToStarNoBlank( TableManager.GetHeroBase( _HeroView.HeroInfo.m_nUnitIndex ).Class, TableManager.GetHeroBase( _HeroView.HeroInfo.m_nUnitIndex ).MaxClass );
	    Label_Grade.text = "+" + _HeroView.HeroInfo.m_byGrade.ToString();
        // The leader mark is shown only when this hero's DB key equals the user's leader hero key.
        if (_HeroView.HeroInfo.m_nUnitDBKey == UserDataManager.Instance.GetLeaderHeroDBKey())
        {
            Spr_LeaderMark.gameObject.SetActive(true);
        }
        else
        {
            Spr_LeaderMark.gameObject.SetActive(false);
        }
        TownMaster.Instance.SetHeroTypeImg(ref Spr_TypeImg, _HeroView.HeroInfo);
        TownMaster.Instance.Set3DHeroObjForUI(ref  HeroPrefab_Inst, HeroPrefab_Parent, _HeroView.HeroInfo.m_nUnitIndex);
        // The rotate component on the model parent is optional; when present it is retargeted to
        // the model instance that was just set, so touch rotation turns the current hero.
        ObjTouchRotate _ObjTouchRotate = HeroPrefab_Parent.GetComponent<ObjTouchRotate>();
        if (_ObjTouchRotate != null)
        {
            _ObjTouchRotate.target = HeroPrefab_Inst.transform;
        }

        // Each refresh, including those after unlock and equip replies, leaves all three slots
        // non-selectable and locked; only OnGemSettingGuide turns selection back on.
        _GemSettingSlotView.NotCanSelectSlot1();
        _GemSettingSlotView.LockSlot1();
        _GemSettingSlotView.NotCanSelectSlot2();
        _GemSettingSlotView.LockSlot2();
        _GemSettingSlotView.NotCanSelectSlot3();
        _GemSettingSlotView.LockSlot3();
    }
    //장비 슬롯 해금
    public void CallUnLockSlot(GameObject Btn)
    {
        // Slot-unlock button handler; a button without ButtonObjectController is ignored, and
        // otherwise its BtnIndex becomes the slot that DoReleaseGenSlot later sends.
        ButtonObjectController _ButtonObjectController = Btn.gameObject.GetComponent<ButtonObjectController>();
        if( _ButtonObjectController == null )
        {
            return;
        }
        SelectSlot = _ButtonObjectController.BtnIndex;
        OpenReleaseGemSlotNotice();
    }
    
    public void OpenReleaseGemSlotNotice()
    {
        SettingReleaseGemSlotNotice();
        Window_ReleaseGemSlotNotice.SetActive( true );
        // Registers CloseReleaseGemSlotNotice with the back-button manager, so the back key closes
        // this notice window.
        BackButtonManager.Instance.AddBackMessage(this.gameObject,"CloseReleaseGemSlotNotice",null  );
    }
    
    public void SettingReleaseGemSlotNotice()
    {
    }
    
    private int GetOpenSlotGold()
    {
        return 0;
    }

    public void CloseReleaseGemSlotNotice()
    {
        Window_ReleaseGemSlotNotice.SetActive( false );
    }
    
    public void OpenSettingGemNotice( GameObject Btn )
    {
        // Slot button handler for equipping; buttons lacking ButtonObjectController are ignored.
        ButtonObjectController _ButtonObjectController = Btn.GetComponent<ButtonObjectController>();
        if( _ButtonObjectController == null )
        {
            return;
        }
        // The slot is recorded even when no gem is chosen yet; in that case a notice is shown and
        // the confirm window stays closed.
        SelectSlot = _ButtonObjectController.BtnIndex;
        if( SelectItemIndex == 0 )
        {
            TownMaster.Instance.OnNoticeMessage( "장착할 보석을 선택해 주세요." );
            return;
        }
            
        SettingGemSetNoticeWindow( _HallOfHeroViewController.BaseHeroView, SelectItemIndex, SelectSlot );
        Window_SettingGemNotice.gameObject.SetActive( true );
    }
    public void CloseSettingGemNotice()
    {
        Window_SettingGemNotice.gameObject.SetActive( false );
    }
    /// <summary>
    /// The SelectItemIndex parameter hides the field of the same name. The current gem is found by
    /// scanning the hero's slot list for an entry whose m_nSlotIndex matches; the last match wins.
    /// Example: entries {slot 0: item 0, slot 1: item 5012} with slot 1 give nGemItemIndex 5012.
    /// </summary>
    public void SettingGemSetNoticeWindow( HallOfHeroListItemView _HeroView, int SelectItemIndex, int SelectSlotNumber )
    {
        int nGemItemIndex = 0;
        foreach( WD_Struct.GemSlotInfo _GemSlotInfo in _HeroView.HeroInfo.m_kGemSlotList.elementVector )
        {
            if( _GemSlotInfo.m_nSlotIndex == SelectSlotNumber  )
            {
                nGemItemIndex = _GemSlotInfo.m_nItemIndex;
            }
        }
        // Item index 0 means the slot is empty, so the "current gem" image and text are hidden
        // rather than filled.
        if( nGemItemIndex == 0 )
        {
            Spr_NowSettingGemImg.gameObject.SetActive( false );
            LabelNowSettingGemEffect.gameObject.SetActive( false );     
        }
        else
        {
            Spr_NowSettingGemImg.gameObject.SetActive( true );
            LabelNowSettingGemEffect.gameObject.SetActive( true );           
            TownMaster.Instance.SetSpriteImage( ref Spr_NowSettingGemImg, TableManager.GetItemBase( nGemItemIndex ).SpriteName, TableManager.GetItemBase( nGemItemIndex ).AtlasName  );
            LabelNowSettingGemEffect.text = TableManager.GetItemDesc( nGemItemIndex );
        }
        
        
        // The "next gem" side and the price always come from the newly chosen item; the price is
        // that item's HeroEquipNeedGold.
        TownMaster.Instance.SetSpriteImage( ref Spr_NextSettingGemImg, TableManager.GetItemBase( SelectItemIndex ).SpriteName, TableManager.GetItemBase( SelectItemIndex ).AtlasName );
        LabelNextSettingGemEffect.text = TableManager.GetItemDesc( SelectItemIndex );
        
        Label_GemSettingPrice.text = TableManager.GetItemBase( SelectItemIndex ).HeroEquipNeedGold.ToString();
    }
    public void OffGemList()
    {
        Window_GemList.gameObject.SetActive( false );

    }
    public void OnGemList()
    {
        // Clears the choice before rebuilding, so a gem index from an earlier list is not carried
        // into the new one.
        SelectItemIndex = 0;
        SettingGemList( UserDataManager.Instance.MyStoreHouseItemList );
        Window_GemList.gameObject.SetActive( true );
    }
    public void SelectSettingGem( GameObject Btn )
    {
        // The tapped button sits under the list row, so the row component is looked up on the
        // button's parent; anything else is ignored.
        GemSettingListItemView _GemSettingListItemView = Btn.transform.parent.gameObject.GetComponent<GemSettingListItemView>();
        if( _GemSettingListItemView != null )
        {
            SelectItemIndex = _GemSettingListItemView.ItemIndex;
            // Highlights every row whose ItemIndex equals the chosen one and un-highlights the
            // rest, so duplicate rows for the same item light up together.
            foreach( GemSettingListItemView _LitemView in MyGemViewList )
            {
                if( _GemSettingListItemView.ItemIndex == _LitemView.ItemIndex  )
                {
                    _LitemView.OnSelect();
                }
                else
                {
                     _LitemView.OffSelect();
                }
                
            }
            
            // With a gem chosen, all three slots become selectable and any open gem description
            // window is closed.
            OnGemSettingGuide();
            _GemSettingSlotView.CloseGemDescWindow();
        }
    }
    
    //보석장착 가이드
    public void OnGemSettingGuide()
    {
        // Skipped when no slot view is assigned; otherwise all three slot buttons become
        // selectable.
        if( _GemSettingSlotView != null )
        {
            _GemSettingSlotView.CanSelectSlot1();
            _GemSettingSlotView.CanSelectSlot2();
            _GemSettingSlotView.CanSelectSlot3();
        }
    }



    /// <summary>
    /// A null list returns at once, leaving the current rows in place.
    /// </summary>
    public void SettingGemList( WD_Struct.ItemInfoList ItemList )
    {
        if( ItemList ==  null )
        {
            return;
        }
        
        // Indexing by childCount works during the loop because Unity's Destroy takes effect only
        // at the end of the frame.
        for( int i = 0; i < Grid_MyGemList.transform.childCount; i++ )
        {
            GameObject.Destroy( Grid_MyGemList.transform.GetChild(i).gameObject ); 
        }
        MyGemViewList.Clear();
        int nNowViewCount = 0;
        // Only storehouse items whose ItemType string equals the name of the IDT_GEM enum value
        // get a row; the count of added rows decides the empty placeholder.
        foreach( WD_Struct.ItemInfo _ItemInfo in ItemList.elementVector )
        {
            if( TableManager.GetItemBase( _ItemInfo.m_nIndex).ItemType ==  WD_Define.ITEM_TYPE.IDT_GEM.ToString()  )
            {   
                int GemGroupIndex = TableManager.GetItemBase( _ItemInfo.m_nIndex).GemIndex;
                int nLevelLimit = TableManager.GetGemBaseByGemGroup( GemGroupIndex).Level;
                AddListGem( _ItemInfo.m_nIndex, GemGroupIndex ,_ItemInfo.m_nCount, Grid_MyGemList );
                nNowViewCount++;
            }
        }

        // The empty placeholder is optional; it is shown when no gem row was added and hidden
        // otherwise.
        if( Obj_GemListEmpty != null )
        {
            if( nNowViewCount <= 0  )
            {
                Obj_GemListEmpty.SetActive( true );
            }
            else
            {
                Obj_GemListEmpty.SetActive( false );
            }
        }
        Grid_MyGemList.Reposition();
    }
    /// <summary>
    /// Instantiates one row and fills it from the item tables: group index, count (shown as "*"
    /// plus the count), name, description, equip price and sprite. The row starts unselected.
    /// </summary>
    public void AddListGem( int ItemIndex, int GemGroupIndex, int ItemCount, UIGrid Grid )
    {  
        GameObject newSlotItem = ( GameObject)Instantiate( MyGemListPrefab, new Vector3( 0,0,0 ), Quaternion.identity  );
        
        GemSettingListItemView MyStoreHouseListItem = newSlotItem.GetComponent<GemSettingListItemView>();
        MyStoreHouseListItem.ItemIndex = ItemIndex;
        MyStoreHouseListItem.GemGroupIndex = TableManager.GetItemBase( ItemIndex ).GemIndex;
        MyStoreHouseListItem.Count = ItemCount;
        MyStoreHouseListItem.Label_GemName.text = TableManager.GetItemName( ItemIndex );
        MyStoreHouseListItem.Label_GemDesc.text = TableManager.GetItemDesc( ItemIndex );
        
        MyStoreHouseListItem.Label_GemSettingPrice.text = TableManager.GetItemBase( ItemIndex).HeroEquipNeedGold.ToString();
        
        MyStoreHouseListItem.Label_GemCount.text = "*" +ItemCount.ToString();
        MyStoreHouseListItem.OffSelect();
        
        TownMaster.Instance.SetSpriteImage( ref MyStoreHouseListItem.Spr_GemImg, TableManager.GetItemBase( ItemIndex).SpriteName, TableManager.GetItemBase( ItemIndex ).AtlasName  );
        // Points the row's selection message at this object, which receives the row's tap.
        MyStoreHouseListItem.Msg_SelectGem.target = this.gameObject; 
        // After parenting to the grid, local position and scale are reset so the row keeps the
        // prefab's size inside the grid.
        newSlotItem.transform.parent = Grid.gameObject.transform;
        newSlotItem.transform.localPosition = new Vector3( 0, 0,0);
        newSlotItem.transform.localScale = new Vector3( 1,1,1);
        MyGemViewList.Add( MyStoreHouseListItem );
        // A UIPanel on the row is removed, so the row is drawn by the enclosing NGUI panel instead
        // of its own.
        if( newSlotItem.GetComponent<UIPanel>() != null  )
        {
            GameObject.Destroy( newSlotItem.GetComponent<UIPanel>()  );
        }
        Grid.Reposition();
    }
    
    /// <summary>
    /// Gold is checked first with GetOpenSlotGold; on failure a notice is shown and no request is
    /// sent, and the request also needs a BaseHeroView.
    /// </summary>
    public void DoReleaseGenSlot()
    {      
        int OpenSlotGold = GetOpenSlotGold();
        if (DefenceBattleBoard.Instance.IsUsableGold(OpenSlotGold) == false)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
	        return;
        }
        else if( _HallOfHeroViewController.BaseHeroView != null )
        {
            ReqHeroGemSlotUnLock(_HallOfHeroViewController.BaseHeroView.HeroInfo.m_nUnitDBKey, (byte)SelectSlot );            
        }
    }
    
    /// <summary>
    /// Same gold gate as DoReleaseGenSlot, then sends the equip request for SelectSlot and
    /// SelectItemIndex of the base hero.
    /// </summary>
    public void DoSettingGem()
    {
        int OpenSlotGold = GetOpenSlotGold();
        if (DefenceBattleBoard.Instance.IsUsableGold(OpenSlotGold) == false)
        {
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
            return;
        }
        else if( _HallOfHeroViewController.BaseHeroView != null )
        {
            ReqHeroGemSlotSetting(_HallOfHeroViewController.BaseHeroView.HeroInfo.m_nUnitDBKey, (byte)SelectSlot, SelectItemIndex);            
        }
    }
    
    /// <summary>
    /// Builds send, receive and error delegates and hands them to AsyncProcess; the send delegate
    /// fills the unlock request and passes the receive callback along with it, and the reply is
    /// told apart by its repository_id string.
    /// </summary>
    public void ReqHeroGemSlotUnLock(long HeroDBKey, byte SlotIndex )
    {        
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc_)
        {
            WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ proto_req = WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ.CreateInstance();
            proto_req.m_nHeroIdentity = HeroDBKey;
            proto_req.m_bySlotIndex = SlotIndex;

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_UNLOCK_GEM_REQ] proto_req.m_nHeroIdentity : " + proto_req.m_nHeroIdentity.ToString());

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_UNLOCK_GEM_REQ] proto_req.m_bySlotIndex : " + proto_req.m_bySlotIndex.ToString());

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_UNLOCK_GEM_REQ] REQ");

            AsyncSocket.Instance.Send(proto_req, recv_proc_);
        };

        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol proto = (ReaL.Protocol)protocol;

            if (proto.repository_id() == "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK")
            {
                WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK proto_ack = proto as WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_ACK;
                 
                if (Debug.isDebugBuild)
                    Debug.Log("[GSC_HERO_UNLOCK_GEM_ACK] proto_ack.m_bySlotIndex : " + proto_ack.m_bySlotIndex.ToString());

                // On success the base user data is refreshed, and the server-reported slot is
                // marked open in UserDataManager and in each list view of this hero.
                _HallOfHeroViewController.BaseInitUSerDataSetting();
                UserDataManager.Instance.OpenMyHeroGemSlot( HeroDBKey, (byte)proto_ack.m_bySlotIndex );
                
                foreach( HallOfHeroListItemView _HeroView in _HallOfHeroViewController.List_HallOfHeroView )
                {
                    if( _HeroView.HeroInfo.m_nUnitDBKey == HeroDBKey )
                    {
                        // elementVector is indexed directly by the slot number, so the list must
                        // hold one entry per slot in slot order or this goes out of range.
                        _HeroView.HeroInfo.m_kGemSlotList.elementVector[(int)proto_ack.m_bySlotIndex].m_byOpened = 1;
                    }
                }                
                _HallOfHeroViewController.BaseHeroView.HeroInfo.m_kGemSlotList.elementVector[(int)proto_ack.m_bySlotIndex].m_byOpened = 1;                
                // Redraws the header (which relocks slot buttons), shows a success notice, clears
                // every row highlight and closes the unlock window; SelectItemIndex itself is
                // kept.
                SettingHeroGemView( _HallOfHeroViewController.BaseHeroView);
                
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001067, eRegionCode.NONE));
                foreach(GemSettingListItemView _GemSetView in MyGemViewList)
                {
                    _GemSetView.OffSelect();
                }
                CloseReleaseGemSlotNotice();
            }

            // A rejection passes its error code to DetectTownError, but only when TownMaster
            // exists.
            if (proto.repository_id() == "WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK")
            {
                WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK proto_nak = proto as WD_ProtocolTown.GSC_HERO_UNLOCK_GEM_NAK;

                if (Debug.isDebugBuild)
                    Debug.Log("[GSC_HERO_UNLOCK_GEM_NAK] proto_nak.m_wErrorCode : " + proto_nak.m_wErrorCode.ToString());

                if( TownMaster.Instance != null )
                {
                    TownMaster.Instance.DetectTownError(proto_nak.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        };

        error_proc = delegate(Exception error)
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
    
    
    /// <summary>
    /// Returns early with a notice when UserDataManager's Existed equals 1; otherwise the request
    /// follows the same three-delegate pattern as the unlock request.
    /// </summary>
    public void ReqHeroGemSlotSetting(long HeroDBKey, byte SlotIndex, int ItemIndex )
    {
        if(UserDataManager.Instance.Existed == 1)
        {           
            TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001939, eRegionCode.NONE));
            return;
        }
        
        AsyncSocket.Send_Process send_proc = null;
        AsyncSocket.Recv_Process recv_proc = null;
        AsyncSocket.Error_Process error_proc = null;

        send_proc = delegate(AsyncSocketBase.Recv_Process recv_proc_)
        {
            WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ proto_req = WD_ProtocolTown.CGS_HERO_EQUIP_GEM_REQ.CreateInstance();
            proto_req.m_nHeroIdentity = HeroDBKey;
            proto_req.m_bySlotIndex = SlotIndex;
            proto_req.m_nItemIndex = ItemIndex;

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_EQUIP_GEM_REQ] proto_req.m_nHeroIdentity : " + proto_req.m_nHeroIdentity.ToString());

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_EQUIP_GEM_REQ] proto_req.m_bySlotIndex : " + proto_req.m_bySlotIndex.ToString());

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_EQUIP_GEM_REQ] proto_req.m_nItemIndex : " + proto_req.m_nItemIndex.ToString());

            if (Debug.isDebugBuild)
                Debug.Log("[CGS_HERO_EQUIP_GEM_REQ] REQ");

            AsyncSocket.Instance.Send(proto_req, recv_proc_);
        };

        recv_proc = delegate(object protocol)
        {
            ReaL.Protocol proto = (ReaL.Protocol)protocol;

            if (proto.repository_id() == "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK")
            {
                WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK proto_ack = proto as WD_ProtocolTown.GSC_HERO_EQUIP_GEM_ACK;
                 
                if (Debug.isDebugBuild)
                    Debug.Log("[GSC_HERO_EQUIP_GEM_ACK] proto_ack.m_kGemSlotInfo : " + proto_ack.m_kGemSlotInfo.ToString());
                
                // Uses the field SelectSlot as it stands when the reply arrives, not the SlotIndex
                // that was sent.
                _GemSettingSlotView.SettingHeroGemSlot( proto_ack.m_kGemSlotInfo, (byte)SelectSlot );
                
                WD_Struct.UserDataInfo kUserData = UserDataManager.Instance.GetUserData(); // 이벤트 전의 데이터

                // Gold is replaced with the server's total; the snapshot taken just before lets
                // AssetVariance log the change with the item index as description.
                UserDataManager.Instance.SetGold(proto_ack.m_nTotalGold, false);
                // 코인 변화 로그
                string description = String.Format("ItemIndex[{0}]", ItemIndex.ToString());
                PjwdLogUtility.AssetVariance(kUserData, NFreeLogAsset.AssetVarianceType.Hero_EquipGem, description);

                _HallOfHeroViewController.BaseInitUSerDataSetting();
                //소모품 제거
                UserDataManager.Instance.DeleteMyStoreHouseItemListWithCount( ItemIndex, 1 ); 
                // One unit of the gem is removed from the storehouse, and the list is rebuilt,
                // which destroys the old rows and their highlights.
                SettingGemList( UserDataManager.Instance.MyStoreHouseItemList);
                
              
                // Quest progress for gem equipping counts 1 for this hero's unit index, and only
                // when the hero is found by DB key.
                WD_Struct.HeroInfo heroInfo =  UserDataManager.Instance.GetHeroInfoByDBKey( HeroDBKey );
                if( heroInfo != null )
                {
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_GEM_EQUIPMENT_HERO_AMOUNT, heroInfo.m_nUnitIndex, 1 );
                }
                
                // Redraws this header and the hero manage window's gem state for the base hero,
                // shows a success notice and closes the confirm window.
                SettingHeroGemView( _HallOfHeroViewController.BaseHeroView);

                _HeroManageWindowView.SettingHeroGemState( _HallOfHeroViewController.BaseHeroView );
                
                TownMaster.Instance.OnNoticeMessage(TableManager.GetETCString(350001362, eRegionCode.NONE));         
                
                CloseSettingGemNotice();
            }

            // Equip rejections are handled like unlock rejections: the error code goes to
            // DetectTownError when TownMaster exists.
            if (proto.repository_id() == "WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK")
            {
                WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK proto_nak = proto as WD_ProtocolTown.GSC_HERO_EQUIP_GEM_NAK;

                if (Debug.isDebugBuild)
                    Debug.Log("[GSC_HERO_EQUIP_GEM_NAK] proto_nak.m_wErrorCode : " + proto_nak.m_wErrorCode.ToString());

                if( TownMaster.Instance != null )
                {
                    TownMaster.Instance.DetectTownError(proto_nak.m_wErrorCode, "WD_ProtocolTown");
                }
            }
        };

        error_proc = delegate(Exception error)
        {

        };

        AsyncSocket.Instance.AsyncProcess(send_proc, recv_proc, error_proc);
    }
}
