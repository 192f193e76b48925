/*
 * Runs the pre-battle placement screen. It builds the soldier button list from the player's stock,
 * or from tutorial or debug data, and turns taps on the field into hero and soldier units. It
 * keeps an undo queue and sends the final arrangement to the server to start the battle. Each
 * spawn adds an entity to EntityMaster and MadeUnitList and usually a record to
 * List_HeroPlacements or List_SoldierPlacements; the start-battle requests serialize those lists.
 * Button counts (RealCount/Count) and NowPopulation move together through RemoveSoldierFromGrid
 * and AddSoldierToGrid. Network calls go through AsyncSocket.AsyncProcess with send, receive and
 * error delegates, and the DidSent flags block repeated requests.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WD_Struct;
using TBL;
using WD_ProtocolBattle;
using TBL.WD_Soldier;
using TBL.WD_HeroFriend;

//====================================================================================================
// UI를 그린다.
//====================================================================================================
public class NewBattleUI_BattleSetting : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys set to 1 when the player ticks the box on a warning popup. Once a key holds
    /// 1, _OnClickBattleStart skips that popup in every later battle, because it reads the key with
    /// a default of 0.
    /// </summary>
    const string BattleStart_EmptySoldier =  "BattleStart_EmptySoldier";
    const string BattleStart_CannotReturnSoldier = "BattleStart_CannotReturnSoldier";
    const string BattleStart_GuildWarWarning = "BattleStart_GuildWarWarning";
    
    public NewBattleSettingData SettingData;
    public NewBattle_StartEffect StartEffect;        
    public GameObject Obj_BattleStart;
    /// <summary>
    /// Objects that ShowBattleStartEffect deactivates when it turns on Obj_BattleStart.
    /// </summary>
    public Transform[] Hide_AtBattleStart;    
    /// <summary>
    /// Parent transform for every hero, rented hero and soldier this screen spawns.
    /// </summary>
    public Transform Units;
    public Transform Buildings;
        
    /// <summary>
    /// Parent of the instantiated soldier buttons when ShowAllSoldier is off. Its parent object
    /// holds the UIPanel cached in Panel_SoldierList.
    /// </summary>
    public UIGrid Grid_SoldierList;
    public GameObject Prefab_SoldierListItem;        
    public BattleTeamView View_BattleTeam;
    /// <summary>
    /// Preset soldier slots. ConfigureRuntimeSoldierItemBattleSettingGeneration reads slot i
    /// together with NetBattleData.mRuntimeSoldierInfo[i], so both arrays share an index.
    /// CheckGeneratableSoldier also reads them to enforce a preset's lock.
    /// </summary>
    public NewBattle_RuntimeSoldierItem[] Inst_RuntimeSoldiersSetting;
    public GameObject Inst_RuntimeSoldierParentSetting;        
    /// <summary>
    /// Instantiated once per rented hero and parented to the hero's NodeBottom in
    /// OnRentHeroGeneration.
    /// </summary>
    public GameObject Prefab_RentHeroCreateEffect;    
    public GameObject Obj_SoldierGrid;
    
    public UIImageButton Btn_BattleStart;
    public UIImageButton Btn_DoBattle;
    /// <summary>
    /// CheckUndoButton switches this button between an enabled look and a disabled look, based on
    /// whether UndoPlaceList holds entries.
    /// </summary>
    public UIImageButton Btn_UndoPlacement;   
    public GameObject Obj_GuildWarCount;    
    public UILabel Label_GuildWarCount;
    
    /// <summary>
    /// Checkbox state is kept in PlayerPrefs under "AttackerAutoMove". Awake2 reads it and
    /// OnClickAttackerHeroMoveType writes it.
    /// </summary>
    public UICheckbox Check_AttackerHeroAutoMove;
    
    public SoundData Snd_BattleStart1;
    public SoundData Snd_BattleStart2;    
        
    private UIPanel Panel_SoldierList;    
    public UIDraggableCamera Draggable_SoldierList;
    
    /// <summary>
    /// The stamina window and the two controller fields below are filled by RecoverHero01–03.
    /// RecoverStamina and ReqTiredHeroRecovery then use them to send the recovery request and
    /// restore the hero button once the server accepts.
    /// </summary>
    public StaminaRecoverWindowView _StaminaRecoverWindowView;       
    public long SelectHeroDBKey = 0;
    private BattleSoldierButtonController _SelectBattleSoldierButtonController = null;
    private ButtonObjectController _SelectButtonObjectController = null;
    
    /// <summary>
    /// Selection state used by OnGeneration. A positive SelectedHeroDBKey picks a hero; otherwise a
    /// positive SelectedUnitIndex picks a soldier type. OffSelectSoldier sets both to -1, meaning
    /// nothing is selected. CheckGeneratableSoldier treats that state as "not generatable".
    /// </summary>
    [System.NonSerialized][HideInInspector]    public long      SelectedHeroDBKey;
    [System.NonSerialized][HideInInspector]    public int       SelectedUnitIndex;
    [System.NonSerialized][HideInInspector]    public int       SelectedUnitLevel = 1;
    /// <summary>
    /// Last soldier index chosen by OnSelectSoldier or CheckSelectableSoldier. DoUndoPlacement
    /// copies it back into SelectedUnitIndex after returning a soldier to the grid.
    /// </summary>
    [System.NonSerialized][HideInInspector]    public int       BeforeSelectedUnitIndex;     
    
    /// <summary>
    /// OnStartArrange enables only the entries whose tweenGroup is 0.
    /// </summary>
    private List<UITweener> TweenObjects = new List<UITweener>();
    
    /// <summary>
    /// Population used by placed soldiers, held in an NFreeSV wrapper accessed through
    /// get/set/add/sub. RemoveSoldierFromGrid adds the table Population of a soldier at the
    /// player's refinement level, and AddSoldierToGrid subtracts it. Both Awake2 and OnEnable2
    /// reset it to 0.
    /// </summary>
    [System.NonSerialized][HideInInspector]    public NFreeSV.NFreeSVInt   NowPopulation = new NFreeSV.NFreeSVInt();
    /// <summary>
    /// One controller per soldier button, looked up by RealIndex (the unit table index). Most
    /// searches take the first match. OnEnable2 clears it before the buttons are rebuilt.
    /// </summary>
    public List<BattleSoldierButtonController> SoldierButtonList = new List<BattleSoldierButtonController >();
    
    /// <summary>
    /// Hero placements sent in the start-battle and guild-war requests. In network modes
    /// ReqGenerationHero appends each entry after overwriting its unique key with the hero's DB
    /// key.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public List<WD_Struct.HeroPlacementInfo> List_HeroPlacements = new List<WD_Struct.HeroPlacementInfo>();
    /// <summary>
    /// Soldier placements converted with SaveToProtocol when the battle start is sent.
    /// DoUndoPlacement removes an entry whose m_nSoldierUniqueKey equals the undone unit's DBKey.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public List<SoldierPlaceInfo> List_SoldierPlacements = new List<SoldierPlaceInfo>();
    /// <summary>
    /// Every entity this screen has spawned. GetMadeUnit, RemoveMadeUnit and IsAlreadyCreatedHero
    /// search it, and OnEnable2 clears it without destroying the entities.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public List< EntitySystem.Entity > MadeUnitList = new List< EntitySystem.Entity>();
    /// <summary>
    /// Appended alongside MadeUnitList by each of the three spawn methods.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public List<EntitySystem.Entity> MadeUnitListForUndo = new List< EntitySystem.Entity>();
    /// <summary>
    /// Groups of placed units that can be taken back. OnClickUndoPlacement always consumes the
    /// entry at index 0, and IsExistHero scans what remains.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public List<UndoPlacementList> UndoPlaceList = new List<UndoPlacementList>();
    
    /// <summary>
    /// Set when the PvP arrange request is sent, and cleared by its error handler or OnEnable2.
    /// OnClickStartArrangeUnit refuses to send again while it is true.
    /// </summary>
    [System.NonSerialized]
    [HideInInspector]
    public bool IsSentEndWaitArrange;
    /// <summary>
    /// Guards against a second arrange request. Set inside the send delegate and cleared on network
    /// error or in OnEnable2.
    /// </summary>
    private bool DidSentStartArrangeUnit = false;
    /// <summary>
    /// Guards against a second start-battle request in network modes. Set inside each send delegate
    /// and cleared only by some failure paths and by OnEnable2.
    /// </summary>
    private bool DidSentStartBattle = false;
    
    public Transform Trans_SlodierLsitGrid;
    public Transform Trans_BottomRight;
    public Transform Trans_StandardBottomRight;
    
    /// <summary>
    /// Makes Update copy the bottom-right anchor position once; after the first frame Update does
    /// nothing.
    /// </summary>
    private bool IsRePosition = false;

    public bool bNextSoldierGenerate = true;
    /// <summary>
    /// Set by CheckSelectableSoldier during the tutorial to the soldier that should be selected
    /// next, while the actual selection is cleared.
    /// </summary>
    public int NextSoldierIndex = 0;
    
    /// <summary>
    /// Prebuilt button objects used when ShowAllSoldier is on. _SettingSoldierGrid reuses the entry
    /// at the given grid position instead of instantiating a prefab, so the list must hold at least
    /// as many entries as buttons requested.
    /// </summary>
    public List<GameObject>         Obj_SoldierButtonList = new List<GameObject>();
    /// <summary>
    /// Scale factor that is not read anywhere in this class.
    /// </summary>
    private float            dWidthForScale = 0.000781f;
    /// <summary>
    /// Earliest real time at which a throttled OnGeneration call may spawn. The starting value -1
    /// lets the first call through.
    /// </summary>
    private float GeneratorableTime              = -1.0f;
    
    /// <summary>
    /// Resolved through NewBattleMaster on every access, so it returns null whenever the master
    /// does not exist, and otherwise the master's Inst_BattleSetting reference rather than
    /// necessarily this component.
    /// </summary>
    public static NewBattleUI_BattleSetting Instance{ get{ return NewBattleMaster.Instance == null ? null : NewBattleMaster.Instance.Inst_BattleSetting; } }

    /// <summary>
    /// Entry point called by the owning code in place of Unity's Awake. It caches the list's
    /// UIPanel, zeroes the population, and restores the auto-move checkbox. PlayerPrefs.GetInt
    /// returns 0 for a missing key, so the checkbox starts unchecked until the player has saved a
    /// choice. The checkbox is then hidden either way.
    /// </summary>
    public void Awake2()
    {
        Panel_SoldierList = (Grid_SoldierList.gameObject.transform.parent).GetComponent< UIPanel >();
        NowPopulation.set(0);

        if(Check_AttackerHeroAutoMove != null)
        {
            int nAttackerMoveState = PlayerPrefs.GetInt("AttackerAutoMove");
            Check_AttackerHeroAutoMove.Set(nAttackerMoveState == 1 ? true : false);
            Check_AttackerHeroAutoMove.gameObject.SetActive(false);
        }            
    }
    
    /// <summary>
    /// Turns both the Camera and the UICamera on the soldier list's drag camera on or off together.
    /// Disabling only one would leave the list either drawn but not draggable, or the reverse.
    /// </summary>
    public void ControlSoldierDraggableCamera(bool bFlag)
    {
        Draggable_SoldierList.GetComponent< Camera >().enabled = bFlag;
        Draggable_SoldierList.GetComponent< UICamera >().enabled = bFlag;
    }    
    
    //====================================================================================================
    // 활성화 함수.
    //====================================================================================================
    public void OnEnable2()
    {        
        if(GlobalData.Instance.IsUseMergeTownBattleScene &&
           GlobalData.Instance.IsBattleTutorial == false)
        {
            // Both send guards must be cleared here, or the next battle's arrange and start
            // requests would be silently refused.
            DidSentStartArrangeUnit = false;
            DidSentStartBattle = false;

            Panel_SoldierList = (Grid_SoldierList.gameObject.transform.parent).GetComponent< UIPanel >();
        
            if(StartEffect != null)
            {
                StartEffect.HideBattleStartEffect();
            }
            
            NowPopulation.set(0);
            // Forgets the previous battle's placements and units. The entities themselves are not
            // removed here.
            List_HeroPlacements.Clear();
            List_SoldierPlacements.Clear();
            MadeUnitList.Clear();
            IsSentEndWaitArrange = false;
            // Re-arms the generation throttle so the first tap of the new battle is never delayed.
            GeneratorableTime = -1.0f;
            SoldierButtonList.Clear();

            if(Grid_SoldierList != null)
            {
                // Removes the old button objects immediately so SettingMySoldierList builds on an
                // empty grid.
                for(int i = 0; i < Grid_SoldierList.transform.childCount; ++i)
                {                    
                    DestroyImmediate(Grid_SoldierList.transform.GetChild(i).gameObject);
                }
            }

            SettingMySoldierList();
            View_BattleTeam.SettingTeamInfo();
            
            if(GlobalData.Instance.ShowAllSoldier)
            {
                Obj_SoldierGrid.SetActive(false);   
            }
            // After rebuilding, everything except DoBattle is hidden. Start2 shows the same
            // elements at once in the non-merged flow.
            Grid_SoldierList.gameObject.SetActive(false);
            View_BattleTeam.gameObject.SetActive(false);            
            Inst_RuntimeSoldierParentSetting.SetActive(false);
            Btn_BattleStart.gameObject.SetActive(false);
            Btn_DoBattle.gameObject.SetActive(true);
            Btn_UndoPlacement.gameObject.SetActive(false);
            IsSentEndWaitArrange = false;
                        
            if(Check_AttackerHeroAutoMove != null)
            {
                Check_AttackerHeroAutoMove.gameObject.SetActive(false);
            }            
        }
    }    
    
    //====================================================================================================
    // 갱신 함수.
    //====================================================================================================
    public void Update()
    {
        if(IsRePosition == false)
        {
            Trans_BottomRight.position = new Vector3(Trans_StandardBottomRight.position.x, Trans_StandardBottomRight.position.y, Trans_StandardBottomRight.position.z);
            IsRePosition = true;
        }
    }

    //====================================================================================================
    // 시작 함수.
    //====================================================================================================
    public void Start2()
    {
        if(GlobalData.Instance.IsUseMergeTownBattleScene &&
           GlobalData.Instance.IsBattleTutorial == false)
        {
            return;            
        }    
        SettingMySoldierList();
        View_BattleTeam.SettingTeamInfo();

        if(GlobalData.Instance.ShowAllSoldier)
        {
            Obj_SoldierGrid.SetActive(false);
        }
        Grid_SoldierList.gameObject.SetActive(true);
        View_BattleTeam.gameObject.SetActive(true);
        Inst_RuntimeSoldierParentSetting.SetActive(true);
        Btn_BattleStart.gameObject.SetActive(false);
        Btn_UndoPlacement.gameObject.SetActive(false);
        Btn_DoBattle.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Linear search returning the first non-null made unit whose UniqueKey matches, or null when
    /// none does.
    /// </summary>
    public EntitySystem.Entity GetMadeUnit(int iUniqueKey)
    {
        for(int i = 0; i < MadeUnitList.Count; ++i)
        {
            if( MadeUnitList[i] != null && 
                MadeUnitList[i].UniqueKey == iUniqueKey)
            {
                return MadeUnitList[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Destroys the first matching unit's GameObject directly and drops it from MadeUnitList.
    /// Unlike RemoveAllMadeUnitList, this does not go through EntityMaster.RemoveEntity.
    /// </summary>
    public void RemoveMadeUnit(int iUniqueKey)
    {
        for(int i = 0; i < MadeUnitList.Count; ++i)
        {
            if( MadeUnitList[i] != null &&
                MadeUnitList[i].UniqueKey == iUniqueKey)
            {
                DestroyImmediate(MadeUnitList[i].gameObject);
                MadeUnitList.RemoveAt(i);   
                break;
            }
        }        
    }
    
    /// <summary>
    /// Removes every made unit through EntityMaster and then empties the list. The list is cleared
    /// only after the loop, so indexing stays valid while removing.
    /// </summary>
    public void RemoveAllMadeUnitList()
    {
        for(int i = 0; i < MadeUnitList.Count; ++i)
        {
            EntityMaster.Instance.RemoveEntity(MadeUnitList[i], true);
        }
        MadeUnitList.Clear();
    }
    
    /// <summary>
    /// Asks the first button for this unit index whether it is cooling down. Returns false when no
    /// button exists for the index.
    /// </summary>
    public bool IsSoldierCooltime(int iUnitIndex)
    {
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if(SoldierButtonList[i].RealIndex.get() == iUnitIndex) 
            {
                return SoldierButtonList[i].IsCooltime();    
            }
        }
        return false;
    }
    
    public void SetSoldierCooltime(int iUnitIndex)
    {
    }    
    
    /// <summary>
    /// Builds the soldier buttons for the current mode. Tutorial attack uses the scripted soldiers,
    /// normal play uses the player's stock, and single test uses the debugger's list. In
    /// ShowAllSoldier mode unowned soldiers are appended as empty buttons. Every button goes
    /// through _SettingSoldierGrid, which also appends to SoldierButtonList.
    /// </summary>
    void SettingMySoldierList()
    {
        // In single-test mode the counts on existing buttons are written back into MySoldierList
        // before the buttons are rebuilt. A unit missing from the list is added at level 1. The
        // old controllers are also re-added to SoldierButtonList.
        if(NetBattleData.Instance.IsSingleTest())
        {
            BattleSoldierButtonController[] kPrevControllers = Grid_SoldierList.GetComponentsInChildren<BattleSoldierButtonController>(true);
            foreach(BattleSoldierButtonController kPrevController in kPrevControllers)
            {                
                WD_Struct.SoldierInfo kInfo = UserDataManager.Instance.MySoldierList.elementVector.Find( 
                                                                                        x => x.m_nUnitIndex == kPrevController.RealIndex.get() );
                if(kInfo != null) kInfo.m_nCount = (short)kPrevController.RealCount.get();
                else 
                {
                    kInfo = new WD_Struct.SoldierInfo();
                    kInfo.m_nUnitIndex  = kPrevController.RealIndex.get();
                    kInfo.m_nCount      = (short)kPrevController.RealCount.get();
                    kInfo.m_byLevel     = 1;
                    UserDataManager.Instance.MySoldierList.elementVector.Add(kInfo);
                }
                kPrevController.UpdateCount();
                SoldierButtonList.Add(kPrevController);
            }            
        }        
        
        // Outside tutorial mode the old buttons are destroyed. In tutorial mode they are kept, and
        // _SettingSoldierGrid merges new counts into them instead of creating duplicates.
        if(NewBattleMaster.Instance.IsTutorialMode == false)                          
        {            
            BattleSoldierButtonController[] kPrevControllers = Grid_SoldierList.GetComponentsInChildren<BattleSoldierButtonController>(true);
            foreach(BattleSoldierButtonController kPrevController in kPrevControllers)
            {
                kPrevController.transform.parent = null;
                DestroyImmediate(kPrevController.gameObject); 
            }    
        }
        
        if(GlobalData.Instance.ShowAllSoldier)
        {
            Obj_SoldierGrid.SetActive(true);
        }
        else
        {
            Grid_SoldierList.gameObject.SetActive(true);            
        }  
        
        // Scripted tutorial soldiers are built at level 3 and entries with a zero count are
        // skipped. The unit index doubles as the grid position argument.
        if( NetBattleData.Instance.IsTutorialAttack() )
        {                                    
            int iGridCount = 0;            
            for(int i = 0; i < MainTutorial.Instance.TutorialAtkSoldiers.Count; ++i)
            {
                TutorialSoldierInfo kInfo = MainTutorial.Instance.TutorialAtkSoldiers[i];
                if(kInfo.UnitCount != 0)
                {
                    WD_Struct.SoldierInfo kSoldierInfo = new WD_Struct.SoldierInfo();                                                                
                    kSoldierInfo.m_nUnitIndex               = kInfo.UnitIndex;
                    kSoldierInfo.m_nCount                   = (short)kInfo.UnitCount;
                    kSoldierInfo.m_byLevel                  = 3;
                    _SettingSoldierGrid(ref kSoldierInfo, kInfo.UnitIndex, kInfo.UnitCount, true);     
                    ++iGridCount;                        
                }
            }
        }      
        else if( NetBattleData.Instance.IsSingleTest() == false && 
                 NetBattleData.Instance.IsTutorial() == false )
        {                
            int iGridCount = 0;            
                         
            // During the main tutorial only the single scripted soldier type is offered, at level
            // 1.
            if(GlobalData.Instance.IsTutorialPlaying)
            {
                WD_Struct.SoldierInfo kSoldierInfo = new WD_Struct.SoldierInfo();                                                                
                kSoldierInfo.m_nUnitIndex = MainTutorial.Instance.GetTutorialSoldierIndex();
                kSoldierInfo.m_nCount     = (short)MainTutorial.Instance.GetTutorialSoldierCount();
                kSoldierInfo.m_byLevel    = 1;                
                _SettingSoldierGrid(ref kSoldierInfo, kSoldierInfo.m_nUnitIndex, kSoldierInfo.m_nCount, true);                   
            }
            else
            { 
                // Only soldier types with a non-zero count get a button. The position argument is
                // the running grid slot in ShowAllSoldier mode, because that mode indexes
                // Obj_SoldierButtonList. Otherwise it is the unit index, which _SettingSoldierGrid
                // multiplies by the collider width.
                for(int i = 0; i < UserDataManager.Instance.MySoldierList.elementVector.Count; ++i)
                {
                    WD_Struct.SoldierInfo kSoldierInfo = UserDataManager.Instance.MySoldierList.elementVector[i];
                    int iUnitCount = UserDataManager.Instance.GetSoldierCount(kSoldierInfo.m_nUnitIndex, true);
                    if(iUnitCount != 0)
                    {
                        _SettingSoldierGrid(ref kSoldierInfo, GlobalData.Instance.ShowAllSoldier ? iGridCount : kSoldierInfo.m_nUnitIndex, iUnitCount, true);
                        ++iGridCount;                        
                    }                              
                }          
            }

            // Fills the remaining pre-built slots with zero-count buttons for soldier types the
            // player does not own. Only the table row whose Level equals the player's refinement
            // level for that soldier is used, so each type appears once. For example, with 3 owned
            // types in slots 0–2, the first unowned type goes into slot 3.
            if(GlobalData.Instance.ShowAllSoldier)
            {
                int iButtonIndex = 0;
                for(int i = 0; i < SoldierBase.list.Count; ++i)
                {
                    if(SoldierBase.list[i].Level != UserDataManager.Instance.GetSoldierRefinementLevel(SoldierBase.list[i].SoldierIndex))
                        continue;

                    int iUnitCount = UserDataManager.Instance.GetSoldierCount(SoldierBase.list[i].SoldierIndex, true);
                    if(iUnitCount > 0) 
                        continue;

                    WD_Struct.SoldierInfo kSoldierInfo = new WD_Struct.SoldierInfo();                    
                    kSoldierInfo.m_nUnitIndex = SoldierBase.list[i].SoldierIndex;
                    kSoldierInfo.m_nCount = 0;
                    kSoldierInfo.m_byLevel = 0;
                    _SettingSoldierGrid(ref kSoldierInfo, iGridCount + iButtonIndex, 0, true);
                    ++iButtonIndex;
                }
            }
        }
        else if( NetBattleData.Instance.IsTutorial() == false &&
                  NetBattleData.Instance.IsSingleTest() && 
                  BattleDebugger.Instance != null )
        {            
            for(int i = 0; i < BattleDebugger.Instance.DebugSoldierLists.Count; ++i)
            {
                WD_Struct.SoldierInfo kSoldierInfo = new WD_Struct.SoldierInfo();                
                kSoldierInfo.m_nUnitIndex = BattleDebugger.Instance.DebugSoldierLists[i];
                kSoldierInfo.m_nCount = (short)BattleDebugger.Instance.DebugSoldierCount;
                kSoldierInfo.m_byLevel = (byte)BattleDebugger.Instance.DebugSoldierLevel;
                _SettingSoldierGrid(ref kSoldierInfo, kSoldierInfo.m_nUnitIndex, kSoldierInfo.m_nCount, true);
            }
        }
    }
    
    /// <summary>
    /// Looks only at active buttons, because GetComponentsInChildren is called without
    /// includeInactive. Returns level 1 when no button matches.
    /// </summary>
    public byte GetSoldierLevel(int iIndex)
    {
       BattleSoldierButtonController[] kControllers = Grid_SoldierList.GetComponentsInChildren<BattleSoldierButtonController>();
       foreach(BattleSoldierButtonController kController in kControllers)
       {
           if(kController.RealIndex.get() == iIndex)
           {
                return (byte)kController.Level;
           }
       }
       return 1;
    }
            
    /// <summary>
    /// Creates or fills one soldier button. In tutorial mode an existing button for the same unit
    /// absorbs the count instead. For example, RealCount 2 plus an incoming 3 becomes 5, and
    /// kInfo.m_nCount is rewritten to 5 through the ref parameter. Otherwise the button is set up
    /// from the soldier resource table at level 1 and appended to SoldierButtonList.
    /// </summary>
    void _SettingSoldierGrid( ref WD_Struct.SoldierInfo kInfo, int iIndex, int nUnitCount, bool bHave = true )
    {
        if (NewBattleMaster.Instance.IsTutorialMode)
        {
            BattleSoldierButtonController[] kControllers = Grid_SoldierList.GetComponentsInChildren<BattleSoldierButtonController>();
            foreach (BattleSoldierButtonController kController in kControllers)
            {
                if (kController.RealIndex.get() == kInfo.m_nUnitIndex)
                {
                    kController.RealCount.add(kInfo.m_nCount);
                    kController.Count += kInfo.m_nCount;
                    kController.Level = kInfo.m_byLevel;
                    kInfo.m_nCount = (short)kController.RealCount.get();
                    kController.UpdateCount();
                    return;
                }
            }
        }

        if(GlobalData.Instance.ShowAllSoldier)
        {            
            // ShowAllSoldier mode reuses the pre-built object at slot iIndex, so iIndex must be a
            // grid position there. The button's Level field is not assigned in this branch; only
            // its level label is.
            GameObject kItem = Obj_SoldierButtonList[iIndex];
            BattleSoldierButtonController kController = kItem.GetComponent<BattleSoldierButtonController>();
            
            TBL.WD_Soldier.SoldierResource.Values kSoldierValue = TableManager.GetSoldierResource(kInfo.m_nUnitIndex, 1);
            // When the resource lookup fails, the button keeps its prefab defaults (no icon, index
            // or count) but is still added to SoldierButtonList.
            if( kSoldierValue != null )
            {                                
                kItem.GetComponent<ButtonObjectController>().BtnIndex = kInfo.m_nUnitIndex;                
                kController.RealIndex.set(kInfo.m_nUnitIndex);
                kController.Index = kInfo.m_nUnitIndex;             
                kController.RealCount.set(nUnitCount);
                kController.Count = nUnitCount;
                kController.Label_Level.text = kInfo.m_byLevel.ToString();
                kItem.GetComponent<BtnSoundView>().BtnSound = UnitManager.Instance.GetUnitSelectSound(kInfo.m_nUnitIndex);
                
                GameObject kTatget = kItem.GetComponent<UIButton>().tweenTarget;
                UIAtlas pkAtlas = BundleResources.Load(string.Format("Atlases/{0}", kSoldierValue.AtlasName), typeof(UIAtlas)) as UIAtlas;                
                kTatget.GetComponent<UISlicedSprite>().atlas = pkAtlas;                    
                kTatget.GetComponent<UISlicedSprite>().spriteName = kSoldierValue.SpriteName1;
              
                kController.UpdateCount();
            }

            // BtnImageSprite is the selection highlight that OnSelectSoldier turns on for the
            // chosen type, so every button starts unhighlighted.
            kController.BtnImageSprite.gameObject.SetActive(false);
            
            kItem.name = kInfo.m_nUnitIndex.ToString();
            SoldierButtonList.Add(kController);
        }
        else
        {
            GameObject kItem                    = Instantiate(Prefab_SoldierListItem) as GameObject;
            BattleSoldierButtonController kController      = kItem.GetComponent<BattleSoldierButtonController>();
            // Initial x is the collider width times iIndex; for example, width 100 and index 2
            // gives 200. Grid_SoldierList.Reposition afterwards lays the children out again.
            int iPos = ((int)((BoxCollider)kItem.collider).size.x) * iIndex;
            if(kItem.GetComponent<UIDragCamera>() != null)
            {
                kItem.GetComponent<UIDragCamera>().draggableCamera = Draggable_SoldierList;
            }
            
            TBL.WD_Soldier.SoldierResource.Values kSoldierValue = TableManager.GetSoldierResource(kInfo.m_nUnitIndex, 1);
            if( kSoldierValue != null )
            {                                
                kItem.GetComponent<ButtonObjectController>().BtnIndex = kInfo.m_nUnitIndex;                
                kController.RealIndex.set(kInfo.m_nUnitIndex);
                kController.Index = kInfo.m_nUnitIndex;             
                kController.RealCount.set(nUnitCount);
                kController.Count = nUnitCount;
                kController.Level = kInfo.m_byLevel;
                kController.Label_Level.text = kInfo.m_byLevel.ToString();
                kItem.GetComponent<BtnSoundView>().BtnSound = UnitManager.Instance.GetUnitSelectSound(kInfo.m_nUnitIndex);
                
                GameObject kTatget = kItem.GetComponent<UIButton>().tweenTarget;
                UIAtlas pkAtlas = BundleResources.Load(string.Format("Atlases/{0}", kSoldierValue.AtlasName), typeof(UIAtlas)) as UIAtlas;                
                kTatget.GetComponent<UISlicedSprite>().atlas = pkAtlas;                    
                kTatget.GetComponent<UISlicedSprite>().spriteName = kSoldierValue.SpriteName1;
              
                kController.UpdateCount();
            }

            kController.BtnImageSprite.gameObject.SetActive(false);
            
            // Routes the button's click message to this component.
            kItem.GetComponent<UIButtonMessage>().target = gameObject;
            kItem.name = kInfo.m_nUnitIndex.ToString();
            kItem.transform.parent = Grid_SoldierList.transform;
            kItem.transform.position = new Vector3(iPos, 0, -1);
            kItem.transform.localScale = new Vector3(1, 1, 1);            
            SoldierButtonList.Add(kController);
            
            // Strips any UIPanel the prefab carries, so the item is left under the grid's own
            // panel.
            if(kItem.GetComponent<UIPanel>() != null)
            {
                Destroy(kItem.GetComponent<UIPanel>());
            }
            Grid_SoldierList.Reposition();
            Grid_SoldierList.repositionNow = true;   
        }
    }
      
    /// <summary>
    /// Undoes one placement group from UndoPlaceList and refreshes the undo button. When no hero
    /// remains in any leftover group, it resets the team view's checks. In PvP it recomputes the
    /// runtime preset slots, because the returned soldiers change the remaining counts.
    /// </summary>
    public void OnClickUndoPlacement()
    {
        if( NewBattleUI_Base.Instance != null )
        {
            // Stamps the shared _startTime with the current real time, as the other click handlers
            // do, even if there is nothing to undo.
            NewBattleUI_Base.Instance._startTime = Time.realtimeSinceStartup;
        }                
        
        if( UndoPlaceList.Count == 0 )
        {
            return;
        }
        
        UndoPlacementList kList = UndoPlaceList[0];
        DoUndoPlacement(kList);
        UndoPlaceList.RemoveAt(0);
        CheckUndoButton();
        
        if(IsExistHero() == false)
        {                            
            View_BattleTeam.ResetCheckTeams();        
        }
        
        if(NetBattleData.Instance != null &&
           NetBattleData.Instance.IsNetPvPType())
        {            
            ConfigureRuntimeSoldierItemBattleSettingGeneration();
        }            
    }
    
    /// <summary>
    /// True when any remaining undo group still contains a HeroUnit.
    /// </summary>
    bool IsExistHero()    
    {
        for(int i = 0; i < UndoPlaceList.Count; ++i)
        {
            UndoPlacementList kUndoList = UndoPlaceList[i];
            for(int j = 0; j < kUndoList.UndoList.Count; ++j)
            {
                SoldierUnit kPrevUnit = kUndoList.UndoList[j] as SoldierUnit;
                if(kPrevUnit is HeroUnit)
                {
                    return true;
                }
            }                    
        }
        return false;
    }
    
    /// <summary>
    /// Enabled when at least one undo group exists. With an empty queue the button is disabled and
    /// all its states use one sprite name; otherwise another sprite name.
    /// </summary>
    public void CheckUndoButton()    
    {        
        if( UndoPlaceList.Count == 0 )
        {            
            Btn_UndoPlacement.target.spriteName = "Button03";
            Btn_UndoPlacement.normalSprite  = "Button03";
            Btn_UndoPlacement.hoverSprite   = "Button03";
            Btn_UndoPlacement.pressedSprite = "Button03";            
            Btn_UndoPlacement.enabled = false;
        }
        else
        {           
            Btn_UndoPlacement.target.spriteName = "Button02";
            Btn_UndoPlacement.normalSprite  = "Button02";
            Btn_UndoPlacement.hoverSprite   = "Button02";
            Btn_UndoPlacement.pressedSprite = "Button02";            
            Btn_UndoPlacement.enabled = true;                
        }
    }
       
    /// <summary>
    /// Reverts each unit in the group. Entries that are not SoldierUnit are skipped. A hero frees
    /// its pathfinding node and is handed to View_BattleTeam.UndoHeroPlacement, without touching
    /// List_HeroPlacements here. A soldier loses its placement record, frees its node, goes back
    /// into its button count (subtracting population), and is removed from EntityMaster.
    /// </summary>
    void DoUndoPlacement(UndoPlacementList kList)
    {        
        for(int i = 0; i < kList.UndoList.Count; ++i)
        {                        
            SoldierUnit kPrevUnit = kList.UndoList[i] as SoldierUnit;
            if(kPrevUnit == null)
            {
                continue;
            }
            
            if(kPrevUnit is HeroUnit)
            {
                Pathfinder.Instance.LeaveNode(kPrevUnit.GetPosition(), kPrevUnit);                
                View_BattleTeam.UndoHeroPlacement(kPrevUnit as HeroUnit);
            }
            else
            {
                for(int j = 0; j < List_SoldierPlacements.Count; ++j)
                {
                    if(List_SoldierPlacements[j].m_nSoldierUniqueKey == kPrevUnit.DBKey)
                    {
                        List_SoldierPlacements.RemoveAt(j);
                        break;
                    }
                }
                
                // LeaveNode reads the unit's position, so it runs before RemoveEntity destroys the
                // unit.
                Pathfinder.Instance.LeaveNode(kPrevUnit.GetPosition(), kPrevUnit);                               
                SelectedUnitIndex = BeforeSelectedUnitIndex;
                MadeUnitList.Remove(kPrevUnit);                
                Instance.AddSoldierToGrid(kPrevUnit.TableIndex, true);               
                EntityMaster.Instance.RemoveEntity(kPrevUnit, true);
            }           
        }
        
        // Buttons that regained stock drop their greyed-out sprite.
        CheckReleaseUnSelectSprite();
    }      
    
    /// <summary>
    /// Every button with a count above 0 releases its unselectable sprite; empty buttons keep
    /// theirs.
    /// </summary>
    private void CheckReleaseUnSelectSprite()
    {
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if(SoldierButtonList[i].Count > 0)
            {
                SoldierButtonList[i].ReleaseUnSelectSprite();
            }
        }
    }
    
    /// <summary>
    /// Starts the arrange phase. Single test, PvE and tutorial switch the battle state locally to
    /// Arrange. A PvP attacker instead sends an arrange request stamped with the next tick, and
    /// only a NAK is handled here. A PvP defender does nothing.
    /// </summary>
    public void OnClickStartArrangeUnit(GameObject kObject)
    {
        if(DidSentStartArrangeUnit)
        {
            return;
        }        
    
        // A non-null clicked object during a target attack marks the target attack as confirmed.
        if(GlobalData.Instance.IsTargetAttack && kObject != null)
        {
            GlobalData.Instance.IsTargetAttackOK = true;
        }

        // Network modes require a live socket; without one the disconnect flow runs and nothing
        // else happens.
        if( NetBattleData.Instance.IsSingleTest() == false &&
            NetBattleData.Instance.IsTutorial() == false &&
            AsyncSocket.Instance.IsConnected() == false ) 
        {
            ObjectManager.Instance.Disconnected(AsyncNetwork.DisconnectReason.Cannnot_Connect);
            return;
        }        
        
        if( NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsNetPvEType() || NetBattleData.Instance.IsTutorial() )
        {                       
             OnStartArrange();
             NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.Arrange, false);
        }
        else if( NetBattleData.Instance.IsAttacker && NetBattleData.Instance.IsNetPvPType() )
        {            
           if(IsSentEndWaitArrange)
           {
               return;
           }
           
           OnStartArrange();
           AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) 
           {
                // The guards are set inside the send delegate, so they change only when the
                // request is actually sent.
                DidSentStartArrangeUnit = true;                
                IsSentEndWaitArrange = true;  
                CBS_PVP_STATE_ARRANGE_REQ SendPtc = CBS_PVP_STATE_ARRANGE_REQ.CreateInstance();
                SendPtc.m_nTickTime = EntityMaster.Instance.GetNextTickTime();
                AsyncSocket.Instance.Send(SendPtc, recv_proc);
                // The tick is registered so AdvancePvPData can match the server's response to this
                // request.
                AdvancePvPData.Instance.AddToResponseList(SendPtc.m_nTickTime);
                
           };
           AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol)
           {  
               ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
               // On rejection, a localized error popup is shown whose OK returns to town.
               if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK")
               {
                   WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK RecvPtc = (WD_ProtocolBattle.SBC_PVP_STATE_ARRANGE_NAK)kProtocol;   
                   CommonPopupView.Instance.onOKMethod = OnClickGoToTown;                   
                   string sz_local = TableManager.GetErrorMessage((int)RecvPtc.m_nErrorCode, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode);
                   CommonPopupView.Instance.ShowWindow(string.Empty, sz_local, false);
               }               
           };         
           // On a network error both guards are cleared and DoBattle is shown again so the player
           // can retry.
           AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
           {  
               Btn_DoBattle.gameObject.SetActive(true);                                              
               DidSentStartArrangeUnit = false;
               IsSentEndWaitArrange = false;
           };                                                                  
           AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess); 
        }        
    }
    
    /// <summary>
    /// Leaves the battle field through NewBattleUI_Base.ReqLeaveFromField. Used as the popup OK
    /// action for PvP start failures.
    /// </summary>
    private void OnClickGoToTown2()
    {
        NewBattleUI_Base.Instance.ReqLeaveFromField(true);        
    }
    
    /// <summary>
    /// Returns to town. In the merged scene this closes the play terrain; otherwise it marks the
    /// town scene and requests the player's building list.
    /// </summary>
    private void OnClickGoToTown()
    {
        if(GlobalData.Instance.IsUseMergeTownBattleScene)
        {
            TerrainManager.Instance.OnPlayTerrainClose(true);
        }
        else
        {
            if( RebuildUIViewController.Instance != null )
            {
                RebuildUIViewController.Instance._startTime = Time.realtimeSinceStartup;
            }
        
            GlobalData.Instance.IsTownScene = true;     
            NewBattleUI_Base.Instance.ReqBuildingList(UserDataManager.Instance.GetUserDBKey());        
        }        
    }
    
    /// <summary>
    /// OK on the empty-soldier popup. If the box is ticked it persists the choice, then retries the
    /// start without the empty check. The not-return check stays on, but it requires at least one
    /// placed soldier, so it cannot fire on the same empty army.
    /// </summary>
    void Callback_OK_EmptySoldier(bool bChecked)
    {
        if(bChecked)
        {
            PlayerPrefs.SetInt(BattleStart_EmptySoldier,  1);
        }
        
        _OnClickBattleStart(Btn_BattleStart.gameObject, false, true);
    }
    
    /// <summary>
    /// Cancel only persists the "don't show again" choice; the battle does not start.
    /// </summary>
    void Callback_Cancel_EmptySoldier(bool bChecked)
    {
        if(bChecked)
        {
            PlayerPrefs.SetInt(BattleStart_EmptySoldier,  1);
        }        
    }
    
    /// <summary>
    /// OK on the not-returning-soldier popup retries with both soldier checks turned off.
    /// </summary>
    void Callback_OK_NotReturnSoldier(bool bChecked)
    {
        if(bChecked)
        {
            PlayerPrefs.SetInt(BattleStart_CannotReturnSoldier,  1);
        }
        
        _OnClickBattleStart(Btn_BattleStart.gameObject, false, false);
    }    
    
    /// <summary>
    /// OK on the guild war warning retries with every popup check off, so the next call goes
    /// straight to the request.
    /// </summary>
    void Callback_OK_GuildWarWarning(bool bChecked)
    {
        if(bChecked)
        {
            PlayerPrefs.SetInt(BattleStart_GuildWarWarning,  1);
        }
        _OnClickBattleStart(Btn_BattleStart.gameObject, false, false);
    }    
    
    void Callback_Cancel_GuildWarWarning(bool bChecked)
    {
        if(bChecked)
        {
            PlayerPrefs.SetInt(BattleStart_GuildWarWarning,  1);
        }        
    }
    
    /// <summary>
    /// Guild war battles show only the guild warning popup. All other modes show the two soldier
    /// popups.
    /// </summary>
    public void OnClickBattleStart(GameObject kObject)
    {
        if (NetBattleData.Instance != null && NetBattleData.Instance.IsNetGuildWarType ()) {
            _OnClickBattleStart (kObject, false, false, true);
        }
        else {
            _OnClickBattleStart (kObject, true, true);
        }
    }
    
    /// <summary>
    /// Stamps the stage and minigame start times, resets the entity frame counter to 0, and starts
    /// the battle with the current time.
    /// </summary>
    void DoEnterStage()
    {
        GlobalData.Instance.StageKeyStartTime = Time.realtimeSinceStartup;
        
        GlobalData.Instance.MinigameMine_StartTime  = Time.realtimeSinceStartup;
        GlobalData.Instance.MinigameThief_StartTime = Time.realtimeSinceStartup;
                
        EntityMaster.Instance.InitializeFrame(0);        
        int iStageMode = 0;
        int iStageIndex = 0;
        
        int iAttackerHero = List_HeroPlacements.Count;
        int iAttackerSoldier = List_SoldierPlacements.Count;        
        
        if( NetBattleData.Instance.IsNetPvPType() )
        {
            iStageMode = 0;
        }
        else if( NetBattleData.Instance.IsNetPvEType() )
        {
            iStageMode = 1;
            iStageIndex = NetBattleData.Instance.CurrentStage;            
        }
        else if( NetBattleData.Instance.IsNetDefencePvEType() )
        {
            iStageMode = 2;
            iStageIndex = NetBattleData.Instance.CurrentDefenceStage;
        }
                
        OnBattleStart(Time.time);
    }
    
    /// <summary>
    /// Guild war counterpart to DoEnterStage: it resets the frame counter and starts the battle
    /// without touching stage timers.
    /// </summary>
    void DoEnterGuildWarStage()
    {
        EntityMaster.Instance.InitializeFrame(0);        
        OnBattleStart(Time.time);
    }
    
    /// <summary>
    /// Validates and starts the battle. Checks run in order: defence board open, socket connected,
    /// at least one attacker unit, then the optional popups. Each failure shows an alert or popup
    /// and returns. A popup's OK re-enters this method with its own check turned off. Network modes
    /// then send one of three requests chosen by battle type, and DidSentStartBattle blocks
    /// duplicates.
    /// </summary>
    public void _OnClickBattleStart(GameObject kObject, bool bCheckPopupEmptySoldier, bool bCheckPopupNotReturnSoldier, bool bCheckPopupGuildWarning = false)
    {
        if(DefenceBattleBoard.Instance != null 
        && DefenceBattleBoard.Instance.IsShowDefenceBatleBoard == true)
        {
            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002941), Color.red);
            return;
        }

        if( NewBattleUI_Base.Instance != null )
        {
            NewBattleUI_Base.Instance._startTime = Time.realtimeSinceStartup;
        }
        
        if( NetBattleData.Instance.IsSingleTest() == false && 
            NetBattleData.Instance.IsTutorial() == false  && 
            AsyncSocket.Instance.IsConnected() == false ) 
        {
            ObjectManager.Instance.Disconnected(AsyncNetwork.DisconnectReason.Cannnot_Connect);
            return;
        }
        
        if(EntityMaster.Instance.GetTeamUnitCount(TeamType.Attacker) == 0)
        {
            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350000124), Color.red);
            return;
        }
        
        // The empty-soldier popup appears only when no attacker soldiers are on the field and the
        // player has not opted out. It is skipped during the main tutorial.
        if(bCheckPopupEmptySoldier && GlobalData.Instance.IsTutorialPlaying == false)
        {
            int nIsExistPlayerPrefs = PlayerPrefs.GetInt(BattleStart_EmptySoldier, 0);
            if(nIsExistPlayerPrefs == 0 && EntityMaster.Instance.GetTeamSoldierCount(TeamType.Attacker) == 0)
            {
                NewBattleUI_SoldierWarnningMsg.Instance.ShowMessage(true, TableManager.GetETCString(350002376), Callback_OK_EmptySoldier, Callback_Cancel_EmptySoldier);
                return;
            }
        }    
        
        // The not-returning-soldier popup needs at least one placed soldier. Its popup has no
        // cancel callback.
        if(bCheckPopupNotReturnSoldier && GlobalData.Instance.IsTutorialPlaying == false)
        {
            int nIsExistPlayerPrefs = PlayerPrefs.GetInt(BattleStart_CannotReturnSoldier, 0);
            if(nIsExistPlayerPrefs == 0 && EntityMaster.Instance.GetTeamSoldierCount(TeamType.Attacker) > 0)
            {
                NewBattleUI_SoldierWarnningMsg.Instance.ShowMessage(false, TableManager.GetETCString(350002378), Callback_OK_NotReturnSoldier, null);
                return;
            }   
        }

        if(bCheckPopupGuildWarning == true && NetBattleData.Instance.IsNetGuildWarType() == true)
        {
            int nIsExistPlayerPrefs = PlayerPrefs.GetInt(BattleStart_GuildWarWarning, 0);
            if(nIsExistPlayerPrefs == 0)
            {
                NewBattleUI_SoldierWarnningMsg.Instance.ShowMessage(true, TableManager.GetETCString(350002984), Callback_OK_GuildWarWarning, Callback_Cancel_GuildWarWarning);
                return;
            }   
        }
        
        //준비된 임시 자료를 결과 화면에 다시 넘긴다.
        if( NetBattleData.Instance.IsNetPvPType() == false )
        {            
            // Outside PvP, the attacker heroes currently on the field are copied to the result
            // screen with their index, key, transcendence, grade and level.
            BetterList<EntitySystem.Entity> LeaderList = EntityMaster.Instance.GetTeamHeros(TeamType.Attacker);
            WD_Struct.HeroPlacementList HeroInfos = new WD_Struct.HeroPlacementList();
            for(int i = 0; i < LeaderList.Count; ++i)
            {
                SoldierUnit kUnit = LeaderList[i] as SoldierUnit;    
                WD_Struct.HeroPlacementInfo kInfo = new WD_Struct.HeroPlacementInfo();
                kInfo.m_nHeroIndex 	       = kUnit.TableIndex;
                kInfo.m_nHeroUniqueKey     = kUnit.UniqueKey;
                kInfo.m_nTranscendenceLevel= (byte)kUnit.Transcendence;
                kInfo.m_nHeroGrade         = (byte)kUnit.Grade;
                kInfo.m_nHeroLevel         = (byte)kUnit.Level;
                HeroInfos.elementVector.Add(kInfo);
            }        
            
            NewBattleUI_Result.Instance.SettingPlacementHero(HeroInfos);
        }
        
        // Single test and tutorial start immediately and hide the clicked button. No request is
        // sent and DidSentStartBattle is not used.
        if( NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsTutorial() )
        {            
            OnBattleStart(Time.time);
            if(kObject != null)
            {
                kObject.gameObject.SetActive(false);
            }
        }
        else 
        {           
            if( DidSentStartBattle )
            {     
                return;
            }       
        
            if( NetBattleData.Instance.IsNetPvEType() )
            {
                // PvE request. Soldier placements are omitted while the main tutorial is playing.
                // The hero list is assigned by reference, so later changes to List_HeroPlacements
                // would reach the protocol object.
                AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
                {         
                    DidSentStartBattle = true;                    
                    ReaL.Protocol kProtocol = null;
                    WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ kPtc = WD_ProtocolBattle.CBS_STAGE_END_ARRANGE_REQ.CreateInstance();                                                                            
                    if(GlobalData.Instance.IsTutorialPlaying == false)
                    {                                                   
                        for( int i = 0; i < List_SoldierPlacements.Count; ++i )
                        {
                            WD_Struct.SoldierPlacementInfo kInfo = new WD_Struct.SoldierPlacementInfo();
                            List_SoldierPlacements[i].SaveToProtocol(ref kInfo);
                            kPtc.m_kSoldierList.elementVector.Add(kInfo);
                        }
                    }
                        
                    kPtc.m_kHeroList.elementVector = List_HeroPlacements;
                    kPtc.m_bIsTutorial = 0;                        
                    if(GlobalData.Instance.IsTutorialPlaying)
                        kPtc.m_bIsTutorial = 1;
                    
                    kProtocol = kPtc;       
                    AsyncSocket.Instance.Send(kProtocol, recv_proc);
                };
                AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol)
                {                                                         
                    ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
                    // On ACK the back button is locked, the stage key count and timer come from
                    // the server, stage quests are credited, and the stage is entered.
                    if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK")
                    {
                        WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK kPtc = (WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_ACK)kProtocol;
                        GlobalData.Instance.BackButtonLock = true;
                        
                        //stage key
                        UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount = kPtc.m_nKeyCount;                        
                        UserDataManager.Instance.MyCommunityInfo.m_nStageKeyRemainSec = kPtc.m_RemainKeySec;  
                        QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_STAGE_AMOUNT, 0, 1);
                                        
                        GlobalData.Instance.FinalBattleStageIndex = NetBattleData.Instance.CurrentStage;
                        DoEnterStage();
                    }
                    else if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK")
                    {
                        WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK kNak = (WD_ProtocolBattle.SBC_STAGE_END_ARRANGE_NAK)kProtocol;
                        
                        // NAK code 18 is ignored and leaves DidSentStartBattle set. Any other code
                        // shows a popup leading back to town and allows another attempt.
                        if( kNak.m_wErrorCode != 18 )
                        {
                            CommonPopupView.Instance.onOKMethod = OnClickGoToTown;                            
                            string sz_local = TableManager.GetErrorMessage((int)kNak.m_wErrorCode, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode);
                            CommonPopupView.Instance.ShowWindow(string.Empty, sz_local, false);     
                            DidSentStartBattle = false;         
                        }
                    }  
                };         
                // A transport error clears the guard so the player can press start again.
                AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
                {              
                    DidSentStartBattle = false;
                };                                                                
                AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);                 
            }
            else if (NetBattleData.Instance.IsNetGuildWarType ()) 
            {
                // Guild war request: heroes are copied element by element, soldiers converted
                // through SaveToProtocol, plus the stage index.
                AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
                {         
                    DidSentStartBattle = true;
                    WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ kSendPacket = WD_ProtocolGuild.CGS_GUILDBATTLE_START_REQ.CreateInstance();
                    for (int i = 0; i < List_HeroPlacements.Count; i++)
                        kSendPacket.m_kHeroList.elementVector.Add (List_HeroPlacements [i]);
                    for (int i = 0; i < List_SoldierPlacements.Count; i++)
                    {
                        WD_Struct.SoldierPlacementInfo kInfo = new WD_Struct.SoldierPlacementInfo();
                        List_SoldierPlacements [i].SaveToProtocol(ref kInfo);
                        kSendPacket.m_kSoldierList.elementVector.Add (kInfo);
                    }

                    kSendPacket.m_nStageIndex = (short)NetBattleData.Instance.GuildWarStageIndex;
                    
                    AsyncSocket.Instance.Send(kSendPacket, recv_proc);
                };
                
                AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol)
                {                                                         
                    ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
                    // On ACK the join count is updated from the server and the guild socket is
                    // told the stage has started before entering it.
                    if(kProtocol.repository_id() == "WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK")
                    {
                        WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK kPtc = (WD_ProtocolGuild.GSC_GUILDBATTLE_START_ACK)kProtocol;
                        GlobalData.Instance.BackButtonLock = true;
                        UserDataManager.Instance.GuildWarMyBattleJoinCount = kPtc.m_byJoinCount;
                        GuildSocket.Instance.SendGuildBattleStart((short)NetBattleData.Instance.GuildWarStageIndex);
                        DoEnterGuildWarStage();
                    }
                    else if(kProtocol.repository_id() == "WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK")
                    {
                        WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK kNak = (WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK)kProtocol;

                        // Only NAK code 40 is acted on, with a warning whose OK exits. Other codes
                        // leave DidSentStartBattle set.
                        if( kNak.m_wErrorCode == 40 )
                        {
                            if(NewBattleUI_GuildWarWarnningMsg.Instance != null)
                            {
                                NewBattleUI_GuildWarWarnningMsg.Instance.ShowMessage(false, TableManager.GetETCString(350003030), NewBattleUI_Base.Instance._OnExit, null);
                            }   
                        }
                    }  
                };         
                AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
                {              
                    DidSentStartBattle = false;
                };   
                AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);
            }
            else
            {            
                // PvP start request, stamped with the next tick and the auto-battle preference,
                // which defaults to 1 when unset.
                AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc)
                {         
                    DidSentStartBattle = true;
                    WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ SendPacket = WD_ProtocolBattle.CBS_PVP_STATE_START_EFFECT_REQ.CreateInstance();
                    byte IsAutoBattle = (byte)PlayerPrefs.GetInt( "AttackerAuto2", 1 );                                    
                    
                    SendPacket.m_nTickTime = EntityMaster.Instance.GetNextTickTime();
                    SendPacket.m_IsAutomode = IsAutoBattle;
                    for( int i = 0; i < List_SoldierPlacements.Count; ++i )
                    {
                        WD_Struct.SoldierPlacementInfo kInfo = new WD_Struct.SoldierPlacementInfo();
                        List_SoldierPlacements[i].SaveToProtocol(ref kInfo);
                        SendPacket.m_kSoldierList.elementVector.Add(kInfo);
                    }
                    
                    SendPacket.m_kHeroList.elementVector = List_HeroPlacements;
                    AsyncSocket.Instance.Send(SendPacket, recv_proc);
                    AdvancePvPData.Instance.AddToResponseList(SendPacket.m_nTickTime);                    
                };
                AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol)
                {                             
                    ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
                    if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK")
                    {
                        WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK kNak = (WD_ProtocolBattle.SBC_PVP_STATE_START_EFFECT_NAK)kProtocol;
                        
                        // NAK 0x1D reloads the soldier list through ReqSoldierList, which shows
                        // its own popup. Code 18 is ignored. Any other code shows a popup that
                        // leaves the field and re-allows the start.
                        if( kNak.m_nErrorCode == 0x1D )
                        {
                            ReqSoldierList(UserDataManager.Instance.GetUserDBKey(), kNak.m_nErrorCode);
                        }
                        else if(kNak.m_nErrorCode == 18)
                        {
                        }                                       
                        else
                        {
                            CommonPopupView.Instance.onOKMethod = OnClickGoToTown2;                                
                            string sz_local = TableManager.GetErrorMessage((int)kNak.m_nErrorCode, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode);
                            CommonPopupView.Instance.ShowWindow(string.Empty, sz_local, false);     
                            DidSentStartBattle = false;
                        }
                    }        
                };                       
                // The error handler does nothing, so after a transport failure DidSentStartBattle
                // stays set.
                AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error)
                {
                };                                                                  
                AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);                 
            }                       
        }
    }

    /// <summary>
    /// Reloads the player's soldier list after the server rejects the start, replacing
    /// MySoldierList with the server's copy. It then shows table error message 4, with an OK that
    /// leaves the field, and clears DidSentStartBattle. The ErrorCode argument is not used.
    /// </summary>
    public void ReqSoldierList(long UserDBKey, short ErrorCode)
    {
        AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) 
        {            
            WD_ProtocolTown.CGS_SOLDIER_LIST_REQ RetPacket = WD_ProtocolTown.CGS_SOLDIER_LIST_REQ.CreateInstance();
            AsyncSocket.Instance.Send(RetPacket, recv_proc);
        };
        AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol) 
        {              
            ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
            if(kProtocol.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LIST_ACK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LIST_ACK Ptc = (WD_ProtocolTown.GSC_SOLDIER_LIST_ACK)kProtocol;
                
                UserDataManager.Instance.MySoldierList = null;
                UserDataManager.Instance.MySoldierList = Ptc.m_kSoldierList;
                
                CommonPopupView.Instance.onOKMethod = OnClickGoToTown2;
                string sz_local = TableManager.GetErrorMessage(4, "WD_ProtocolBattle", GlobalData.Instance.mRegionCode );
                CommonPopupView.Instance.ShowWindow(string.Empty, sz_local, false);
                DidSentStartBattle = false;
            }
            // A NAK is routed to TownMaster's error handler when TownMaster exists.
            if(kProtocol.repository_id() == "WD_ProtocolTown.GSC_SOLDIER_LIST_NAK")
            {
                WD_ProtocolTown.GSC_SOLDIER_LIST_NAK Ptc = (WD_ProtocolTown.GSC_SOLDIER_LIST_NAK )kProtocol;      
                if(TownMaster.Instance != null)
                {
                    TownMaster.Instance.DetectTownError(Ptc.m_wErrorCode, "WD_ProtocolTown");
                }                                   
            }
        };                
        AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
        {          
        };                          
        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess); 
    }

    /// <summary>
    /// Starts every registered tween whose tweenGroup is 0. Other groups are left untouched.
    /// </summary>
    public void OnStartArrange()
    {
        for(int i = 0; i < TweenObjects.Count; ++i)
        {
            UITweener kTweener = TweenObjects[i];
            if(kTweener.tweenGroup == 0)
            {
                kTweener.enabled = true;
            }
        }
    }
    
    /// <summary>
    /// Switches to the BattleAni state. When the loading view is not shown, it plays the start
    /// effect and up to two start sounds; each sound plays only if its clip is set. When loading is
    /// shown, it calls the effect's finish routine directly. Both paths hide the placement area
    /// first. The fSeedTime argument is not read.
    /// </summary>
    public void OnBattleStart(float fSeedTime)
    {
        BattleDebugger.Instance.SetPlunderableItem();        
        
        if(NewBattleUI_Base.Instance.IsBattleLoadingView() == false)
        {
            StartEffect.ShowBattleStartEffect();

            if(Snd_BattleStart1.Clip != null)
            {
                SoundEffectModule.PlayEffect(Snd_BattleStart1.Clip, Snd_BattleStart1.Delay, Snd_BattleStart1.MaxInstance);
            }

            if(Snd_BattleStart2.Clip != null)
            {
                SoundEffectModule.PlayEffect(Snd_BattleStart2.Clip, Snd_BattleStart2.Delay, Snd_BattleStart2.MaxInstance);
            }
                               
            TileLayerHelper.Instance.ShowPlacementArea(false, false);
            NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.BattleAni, false);            
        }
        else
        {          
            TileLayerHelper.Instance.ShowPlacementArea(false, false);
            StartEffect.OnFinishedStartEffect();            
            NewBattleMaster.Instance.ChangeBattleState(NewBattleMaster.BattleState.BattleAni, false);
        }
    }
    
    /// <summary>
    /// Shows the battle-start object and hides every Hide_AtBattleStart member.
    /// </summary>
    void ShowBattleStartEffect()
    {
        Obj_BattleStart.gameObject.SetActive(true);                        
        foreach(Transform kMember in Hide_AtBattleStart)
        {
            kMember.gameObject.SetActive(false);
        }  
    }
    
    /// <summary>
    /// Selects a soldier type from its button. The button's BtnIndex holds the unit index. The
    /// matching button gets its highlight and select effect, and every other button loses them. Any
    /// selected hero and in-battle hero or skill selection is cleared. The select sound plays only
    /// when the type actually changes.
    /// </summary>
    public void OnSelectSoldier(GameObject go)
    {
        if( NewBattleUI_Base.Instance != null )
        {
            NewBattleUI_Base.Instance._startTime = Time.realtimeSinceStartup;
        }
        
        int index = go.GetComponent<ButtonObjectController>().BtnIndex;
        
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if(SoldierButtonList[i].RealIndex.get() == index)
            {
                if(SoldierButtonList[i].BtnImageSprite != null)
                {
                    SoldierButtonList[i].BtnImageSprite.gameObject.SetActive(true);
                }
                if(SoldierButtonList[i].SelectEffect != null)
                {
                    SoldierButtonList[i].SelectEffect.gameObject.SetActive(true);                
                }
            }
            else
            {
                if(SoldierButtonList[i].BtnImageSprite != null)
                {
                    SoldierButtonList[i].BtnImageSprite.gameObject.SetActive(false);
                }
                if(SoldierButtonList[i].SelectEffect != null)
                {
                    SoldierButtonList[i].SelectEffect.gameObject.SetActive(false);                
                }
            }
        }
        
        BtnSoundView kSound = go.GetComponent<BtnSoundView>();
        if(kSound != null && 
           SelectedUnitIndex != index)
        {
            SoundEffectModule.PlayEffect(kSound.BtnSound, 0, 0);
        }
        
        NewBattleUI_BattleSetting.Instance.View_BattleTeam.OffSelectHero();
        SelectedHeroDBKey = 0;
        SelectedUnitIndex = index;
        // Keeps a copy so undo can restore this choice after the grid's selection moves.
        BeforeSelectedUnitIndex = SelectedUnitIndex;
        
        NewBattleUI_InBattle.Instance.SelectedHero = null;
        NewBattleUI_InBattle.Instance.SelectedSkill = null;
        
        if(GlobalData.Instance.IsTutorialPlaying)
        {
            MainTutorial.Instance.OnSelectSoldierForGenerate(SelectedUnitIndex);
        }
    }
    
    /// <summary>
    /// Clears every button highlight and sets both selection keys to -1, the "nothing selected"
    /// value. During the Battle state it also turns off the runtime soldier items.
    /// </summary>
    public void OffSelectSoldier()
    {
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if(SoldierButtonList[i].BtnImageSprite != null)
            {
                SoldierButtonList[i].BtnImageSprite.gameObject.SetActive(false);
            }
            if(SoldierButtonList[i].SelectEffect != null)
            {
                SoldierButtonList[i].SelectEffect.gameObject.SetActive(false);                
            }
        }
        
        SelectedHeroDBKey = -1;
        SelectedUnitIndex = -1;
        
        if(NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle)
        {
            NewBattleUI_InBattle.Instance.OffAllRuntimeSoldierItem();
        }        
    }
    
    /// <summary>
    /// Checks whether a unit may be placed near kNormalPos. It fails when neither key is positive,
    /// or when PvP placement is closed. It also fails when a DB key is given and EntityMaster
    /// already holds an entity under UnitIndex, when the snapped tile cannot take a unit, or when
    /// the tile lies in a disabled area (this case also shows an alert). The snapped position is
    /// local only; Vector3 is a value type, so the caller's position is unchanged.
    /// </summary>
    public bool CheckBaseUnitGeneratorable(Vector3 kNormalPos, long UnitDBKey, int UnitIndex)
    {    
        if( UnitDBKey <= 0 && UnitIndex <= 0 )
        {
            return false;
        }
        
        if( NetBattleData.Instance.IsNetPvPType() && 
            NetBattleData.Instance.m_EnableToPlacement == false )
        {
            return false;
        }
         
        kNormalPos = TileLayerHelper.Instance.GetNearEmptyPos(kNormalPos, UnitManager.Instance.GetUnitSize(UnitIndex), false, false, false, true);        
        if(UnitDBKey != 0 && EntityMaster.Instance.GetEntityByIndex(UnitIndex) != null)                        
        {   
            return false;
        }
        
        if( !TileLayerHelper.Instance.EnablePlace(kNormalPos, 1.0f) )       
        {        
            return false;
        }   
                   
        if( TileLayerHelper.Instance.IsDisableArea(kNormalPos) )
        {       
            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001541), Color.red);
            return false;
        }
   
        return true;
    }
        
    /// <summary>
    /// Returns whether the current selection can spawn. Nothing selected is false. A hero is
    /// allowed only if no made unit carries its DB key. A soldier type is refused when its button
    /// count is 0. It is also refused when the button is runtime-locked and a checked preset slot
    /// for the type needs at least the remaining stock; for example, slot count 5 with RealCount 5
    /// is refused, but RealCount 6 passes.
    /// </summary>
    public bool CheckGeneratableSoldier()
    {        
        if( SelectedHeroDBKey < 0 && SelectedUnitIndex < 0 )
        {
            return false;                       
        }
        
        if(SelectedHeroDBKey > 0)
        {
            if(IsAlreadyCreatedHero(SelectedHeroDBKey))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            // With no button matching SelectedUnitIndex the loop finds nothing to refuse and the
            // method returns true.
            for(int i = 0; i < SoldierButtonList.Count; ++i)
            {
                if( SoldierButtonList[i] == null )
                {
                    continue;
                }

                if( SoldierButtonList[i].RealIndex.get() == SelectedUnitIndex &&
                    SoldierButtonList[i].Count == 0 )
                {
                    return false;
                }

                if( SoldierButtonList[i].RealIndex.get() == SelectedUnitIndex &&
                    SoldierButtonList[i].bRuntimeSoldierLock == true )
                {                                        
                    for(int j = 0; j < Inst_RuntimeSoldiersSetting.Length; ++j)
                    {
                        if(Inst_RuntimeSoldiersSetting[j].UnitIndex == SoldierButtonList[i].RealIndex.get() &&
                           Inst_RuntimeSoldiersSetting[j].UnitCount >= SoldierButtonList[i].RealCount.get() && 
                           Inst_RuntimeSoldiersSetting[j].bLockChecked == true)
                        {
                            NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350002929), Color.red);
                            return false;    
                        }
                    }
                }
            }
        }
        
        return true;            
    }
    
    /// <summary>
    /// Spawns the selected hero or soldier at kPos. With bCheckIdleTime, calls within 0.1 s of the
    /// previous call are dropped, and the timestamp is refreshed on every call that gets past the
    /// throttle. Placement checks run in Arrange, and in Battle only for the attacker; other states
    /// skip them. A selected hero takes priority over a soldier.
    /// </summary>
    public void OnGeneration(Vector3 kPos, bool bCheckCondition = true, bool bCheckIdleTime = false)
    {        
        if(bCheckIdleTime && Time.realtimeSinceStartup < GeneratorableTime)
        {
            return;
        }
        GeneratorableTime = Time.realtimeSinceStartup + 0.1f;
    
        if(NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange)        
        {                       
            if(bCheckCondition && CheckBaseUnitGeneratorable(kPos, SelectedHeroDBKey, SelectedUnitIndex) == false)
            {
                return;
            }                   
        }
        else if(NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Battle)
        {                            
            if( NetBattleData.Instance.IsAttacker )      
            {
                if(bCheckCondition && CheckBaseUnitGeneratorable(kPos, SelectedHeroDBKey, SelectedUnitIndex) == false)
                {
                    return;
                }
            }            
        }
        
        if(SelectedHeroDBKey > 0)
        {
            ReqGenerationHero(kPos, SelectedHeroDBKey);
        }
        else if(SelectedUnitIndex > 0)
        {        
            ReqGenerationSoldier(kPos);            
        }
    }
    
    /// <summary>
    /// Builds a hero placement and spawns it. Single test and tutorial defence take stats from the
    /// debugger, with the DB key cast to int, and do not record a placement. Guild war and other
    /// modes read the player's hero, copy its gem indices, spawn it, and then record the placement
    /// with m_nHeroUniqueKey replaced by the DB key. The spawned unit keeps the incremented key.
    /// The team view is notified last.
    /// </summary>
    public void ReqGenerationHero(Vector3 kPos, long iDBKey)
    {
        int iHeroIndex = 0;
        
        if( NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsTutorialDefence() ) 
        {    
            DebugBattleHero kInfo = BattleDebugger.Instance.GetDebugHero((int)iDBKey);                
            WD_Struct.HeroPlacementInfo HeroPlacementInfo = new WD_Struct.HeroPlacementInfo();
            HeroPlacementInfo.m_nHeroUniqueKey		        = NetBattleData.Instance.IncrementedUniqueKey(false);
            HeroPlacementInfo.m_nHeroIndex 			        = kInfo.HeroIndex;
            HeroPlacementInfo.m_nTranscendenceLevel         = (byte)kInfo.HeroTranscendenceLV;
            HeroPlacementInfo.m_nHeroGrade			        = (byte)kInfo.HeroGrade;
            HeroPlacementInfo.m_nHeroLevel			        = (byte)kInfo.HeroLevel;
            
            // Snaps to the nearest empty tile before converting to the network position. The final
            // flag differs by branch, taken from IsNetPvEType here and IsNetGuildWarType in the
            // guild war branch.
            Vector3 kSavePos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1.0f, false, true, false, true, (NetBattleData.Instance.IsNetPvEType() == false));
            TileLayerHelper.Instance.MakeNetPos(kSavePos, ref HeroPlacementInfo.m_kPos, true);            
            OnHeroGeneration(HeroPlacementInfo, iDBKey);
            iHeroIndex = HeroPlacementInfo.m_nHeroIndex;                        
        }
        else if(NetBattleData.Instance.IsNetGuildWarType())
        {
            WD_Struct.HeroInfo kInfo = UserDataManager.Instance.GetHeroInfoByDBKey(iDBKey);                
            WD_Struct.HeroPlacementInfo HeroPlacementInfo = new WD_Struct.HeroPlacementInfo();
            HeroPlacementInfo.m_nHeroUniqueKey		        = NetBattleData.Instance.IncrementedUniqueKey(false);
            HeroPlacementInfo.m_nHeroIndex 			        = kInfo.m_nUnitIndex;
            HeroPlacementInfo.m_nHeroGrade			        = kInfo.m_byGrade;
            HeroPlacementInfo.m_nHeroLevel			        = kInfo.m_byLevel;
            HeroPlacementInfo.m_nTranscendenceLevel         = kInfo.m_byTranscendenceLevel;            
            
            for(int i=0; i < kInfo.m_kGemSlotList.elementVector.Count; ++i)
            {
                WD_Struct.GemSlotInfo kGemInfo = kInfo.m_kGemSlotList.elementVector[i];
                HeroPlacementInfo.m_kGemSlotList.elementVector.Add(kGemInfo.m_nGemIndex);
            }
            
            Vector3 kSavePos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1.0f, false, true, false, true, (NetBattleData.Instance.IsNetGuildWarType() == false));
            TileLayerHelper.Instance.MakeNetPos(kSavePos, ref HeroPlacementInfo.m_kPos, true);     
            OnHeroGeneration(HeroPlacementInfo, iDBKey);
            iHeroIndex = HeroPlacementInfo.m_nHeroIndex;

            // Overwritten only after OnHeroGeneration has used the incremented key for the unit's
            // UniqueKey, so the sent placement and the unit carry different keys.
            HeroPlacementInfo.m_nHeroUniqueKey = (int)iDBKey;           
            List_HeroPlacements.Add(HeroPlacementInfo);
        }
        else
        {
            WD_Struct.HeroInfo kInfo = UserDataManager.Instance.GetHeroInfoByDBKey(iDBKey);                
            WD_Struct.HeroPlacementInfo HeroPlacementInfo = new WD_Struct.HeroPlacementInfo();
            HeroPlacementInfo.m_nHeroUniqueKey		        = NetBattleData.Instance.IncrementedUniqueKey(false);
            HeroPlacementInfo.m_nHeroIndex 			        = kInfo.m_nUnitIndex;
            HeroPlacementInfo.m_nHeroGrade			        = kInfo.m_byGrade;
            HeroPlacementInfo.m_nHeroLevel			        = kInfo.m_byLevel;
            HeroPlacementInfo.m_nTranscendenceLevel         = kInfo.m_byTranscendenceLevel;            
            
            for(int i=0; i < kInfo.m_kGemSlotList.elementVector.Count; ++i)
            {
                WD_Struct.GemSlotInfo kGemInfo = kInfo.m_kGemSlotList.elementVector[i];
                HeroPlacementInfo.m_kGemSlotList.elementVector.Add(kGemInfo.m_nGemIndex);
            }
            
            Vector3 kSavePos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1.0f, false, true, false, true, (NetBattleData.Instance.IsNetPvEType() == false));
            TileLayerHelper.Instance.MakeNetPos(kSavePos, ref HeroPlacementInfo.m_kPos, true);     
            OnHeroGeneration(HeroPlacementInfo, iDBKey);
            iHeroIndex = HeroPlacementInfo.m_nHeroIndex;

            HeroPlacementInfo.m_nHeroUniqueKey = (int)iDBKey;           
            List_HeroPlacements.Add(HeroPlacementInfo);
        }                
        
        View_BattleTeam.OnMadeHero( ref iDBKey, ref iHeroIndex );
    }
    
    /// <summary>
    /// Spawns a rented hero at kPos, or at the tutorial's fixed summon point when one is set
    /// (non-zero). It hides the rent checkbox first. Spawning uses no spawn effect. Transcendence
    /// is left at the placement info's default.
    /// </summary>
    public void DoGenerationRentHero(int iIndex, short sLevel, byte byGrade, Vector3 kPos, WD_Struct.LongList kGemList)
    {
        NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(false);
            
            
        WD_Struct.HeroPlacementInfo HeroPlacementInfo = new WD_Struct.HeroPlacementInfo();
        HeroPlacementInfo.m_nHeroUniqueKey = NetBattleData.Instance.IncrementedUniqueKey(false);
        HeroPlacementInfo.m_nHeroIndex = iIndex;
        HeroPlacementInfo.m_nHeroLevel = (byte)sLevel;
        HeroPlacementInfo.m_nHeroGrade = byGrade; 
                
        if(GlobalData.Instance.IsTutorialPlaying)
        {
            if(MainTutorial.Instance.RentHeroSummonPos != Vector3.zero)
                kPos = MainTutorial.Instance.RentHeroSummonPos;
        }        
        
        TileLayerHelper.Instance.MakeNetPos(kPos, ref HeroPlacementInfo.m_kPos, true);
        for(int i=0; i < kGemList.elementVector.Count; ++i)
        {
            HeroPlacementInfo.m_kGemSlotList.elementVector.Add(kGemList.elementVector[i]);
        }
        
        Instance.OnRentHeroGeneration(HeroPlacementInfo, true, false);
    }
    
    /// <summary>
    /// Summons the system rent hero described by RentHeroFriendInfo. Single test and tutorial spawn
    /// at once. PvE asks the server with AutoIndex and spawns only on ACK. Other battle types do
    /// nothing.
    /// </summary>
    public void ReqGenerationSystemRentHero(Vector3 kPos, byte AutoIndex)
    {
        WD_Struct.HeroPlacementInfo HeroPlacementInfo       = new WD_Struct.HeroPlacementInfo();
        HeroPlacementInfo.m_nHeroUniqueKey		            = NetBattleData.Instance.IncrementedUniqueKey(false);
        HeroPlacementInfo.m_nHeroIndex 			            = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex;
        HeroPlacementInfo.m_nHeroGrade			            = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroGrade;
        HeroPlacementInfo.m_nHeroLevel			            = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroLevel;
        TileLayerHelper.Instance.MakeNetPos(kPos, ref HeroPlacementInfo.m_kPos, true);  
        
        if(NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsTutorial())
        {
            OnRentHeroGeneration(HeroPlacementInfo);
        }
        else if( NetBattleData.Instance.IsNetPvEType() )        
        {
            AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) 
            {
                // Clears AsyncSocket.StopProcedure before sending.
                AsyncSocket.Instance.StopProcedure = false;
                WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ SendPacket = WD_ProtocolBattle.CBS_SUMMON_SYSTEM_HERO_REQ.CreateInstance();                                                
                SendPacket.m_byIndex = AutoIndex;                
                AsyncSocket.Instance.Send(SendPacket, recv_proc);                
            };
            AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol) 
            {                        
                ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
                if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK")
                {
                
                    WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK Ptc = (WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK)kProtocol;                    

                    DoGenerationRentHero(HeroPlacementInfo.m_nHeroIndex, HeroPlacementInfo.m_nHeroLevel, HeroPlacementInfo.m_nHeroGrade, kPos, HeroPlacementInfo.m_kGemSlotList);
                    int idx = 0;
                    // Marks the rent flag that matches the summoned hero's position in
                    // HeroFriend_Base.list. For example, a match at position 1 sets
                    // m_byHeroRent_2. Matches at position 3 or beyond set nothing, and every
                    // matching row is checked.
                    foreach(HeroFriend_Base.Values kInfo in HeroFriend_Base.list)
                    {
                        if(HeroPlacementInfo.m_nHeroIndex == kInfo.HeroIndex)
                        {
                            if(idx == 0)
                            {
                                UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_1 = 1;
                            }
                            else if(idx == 1)
                            {
                                UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_2 = 1;
                            }
                            else if(idx == 2)
                            {
                                UserDataManager.Instance.MyCommunityInfo.m_byHeroRent_3 = 1;
                            }
                        }
                        ++idx;
                    }
                                        
                    // The nick and index are read before RentHeroFriendInfo is set to null on the
                    // next lines; reading them after that would fail.
                    NetBattleData.Instance.RentedHeroNick  = UserDataManager.Instance.RentHeroFriendInfo.m_UserNick;
                    NetBattleData.Instance.RentedHeroIndex = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex;
                    UserDataManager.Instance.RentHeroFriendInfo.m_bHeroRent = 1;
                    UserDataManager.Instance.RentHeroFriendInfo = null; 
                    UserDataManager.Instance.GetUserCommunity().m_nRentFriendHeroCount++;
                }
                else if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK")
                {
                   // A rejection only hides the rent checkbox; the transport error path instead
                   // calls SetCheckRentHero(false).
                   WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK Ptc = (WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_NAK)kProtocol;
                   NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(false);
                }        
            };         
            AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
            {             
                if(NewBattleUI_InBattle.Instance != null)
                {
                    NewBattleUI_InBattle.Instance.SetCheckRentHero(false);
                }
            };                                                                
            AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);   
        }
    }
    
    /// <summary>
    /// Friend variant of the rent summon. PvE sends the friend's identity, DB index and network
    /// position. The rented nick and index are recorded when sending and again on ACK, and
    /// RentHeroFriendInfo is consumed on ACK.
    /// </summary>
    public void ReqGenerationRentHero(Vector3 kPos)
    {
        WD_Struct.HeroPlacementInfo HeroPlacementInfo       = new WD_Struct.HeroPlacementInfo();
        HeroPlacementInfo.m_nHeroUniqueKey		            = NetBattleData.Instance.IncrementedUniqueKey(false);
        HeroPlacementInfo.m_nHeroIndex 			            = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex;
        HeroPlacementInfo.m_nHeroGrade			            = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroGrade;
        HeroPlacementInfo.m_nHeroLevel			            = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroLevel;
        TileLayerHelper.Instance.MakeNetPos(kPos, ref HeroPlacementInfo.m_kPos, true);  
        
        if(NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsTutorial())
        {
            OnRentHeroGeneration(HeroPlacementInfo);
        }
        else if( NetBattleData.Instance.IsNetPvEType() )        
        {
            AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) 
            {
                AsyncSocket.Instance.StopProcedure = false;
                WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ SendPacket = WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ.CreateInstance();                                                
                SendPacket.m_nFriendIdentity = UserDataManager.Instance.RentHeroFriendInfo.m_nIdentity;
                SendPacket.m_byDBIndex = UserDataManager.Instance.RentHeroFriendInfo.m_byDBIndex;
                TileLayerHelper.Instance.MakeNetPos(kPos, ref SendPacket.m_kPos);               
                NetBattleData.Instance.RentedHeroNick  = UserDataManager.Instance.RentHeroFriendInfo.m_UserNick;
                NetBattleData.Instance.RentedHeroIndex = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex;
                AsyncSocket.Instance.Send(SendPacket, recv_proc);                
            };
            AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol) 
            {                        
                ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;
                if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK")
                {
                              
                    WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK Ptc = (WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_ACK)kProtocol;
                    
                    DoGenerationRentHero(HeroPlacementInfo.m_nHeroIndex, HeroPlacementInfo.m_nHeroLevel, HeroPlacementInfo.m_nHeroGrade, kPos, HeroPlacementInfo.m_kGemSlotList);
                    
                    NetBattleData.Instance.RentedHeroNick  = UserDataManager.Instance.RentHeroFriendInfo.m_UserNick;
                    NetBattleData.Instance.RentedHeroIndex = UserDataManager.Instance.RentHeroFriendInfo.kLeaderHeroInfo.m_nLeaderHeroIndex;
                    UserDataManager.Instance.RentHeroFriendInfo.m_bHeroRent = 1;
                    UserDataManager.Instance.RentHeroFriendInfo = null; 
                    UserDataManager.Instance.GetUserCommunity().m_nRentFriendHeroCount++;
                }
                else if(kProtocol.repository_id() == "WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK")
                {
                   WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK Ptc = (WD_ProtocolBattle.SBC_SUMMON_FRIEND_HERO_NAK)kProtocol;
                   NewBattleUI_InBattle.Instance.Check_RentHeroInfo.gameObject.SetActive(false);
                }        
            };         
            AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
            {             
                if(NewBattleUI_InBattle.Instance != null)
                {
                    NewBattleUI_InBattle.Instance.SetCheckRentHero(false);
                }
            };                                                                
            AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);   
        }
    }
    
    /// <summary>
    /// Spawns one soldier of SelectedUnitIndex, skipped when the index is 0. Single test and
    /// tutorial spawn in any state using the button's level. Guild war and other network modes use
    /// the player's soldier level (level 1 in the main tutorial) and mark the pathfinding node.
    /// They spawn and record the placement only in the Arrange state; in other states nothing is
    /// spawned or recorded.
    /// </summary>
    private void ReqGenerationSoldier(Vector3 kPos)
    {    
        if(SelectedUnitIndex == 0)
        {
            return;
        }
        
        if( NetBattleData.Instance.IsSingleTest() || NetBattleData.Instance.IsTutorial() )
        {    
            // Despite its name, this variable is a soldier placement.
            SoldierPlaceInfo HeroPlacementInfo = new SoldierPlaceInfo();
            HeroPlacementInfo.m_nSoldierUniqueKey   = NetBattleData.Instance.IncrementedUniqueKey(false);
            HeroPlacementInfo.m_nSoldierIndex       = SelectedUnitIndex;
            HeroPlacementInfo.m_nSoldierLevel       = GetSoldierLevel(SelectedUnitIndex);            
            
            Vector3 kSavePos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1.0f, false, true, false, true, (NetBattleData.Instance.IsNetPvEType() == false));
            TileLayerHelper.Instance.MakeNetPos(kSavePos, ref HeroPlacementInfo.m_kPos, true);     
            OnSoldierGeneration(HeroPlacementInfo, true, true);
            List_SoldierPlacements.Add(HeroPlacementInfo);
        }
        else if(NetBattleData.Instance.IsNetGuildWarType())
        {    
            WD_Struct.SoldierInfo kInfo = UserDataManager.Instance.GetSoldierInfo(SelectedUnitIndex);
            SoldierPlaceInfo HeroPlacementInfo = new SoldierPlaceInfo();
            HeroPlacementInfo.m_nSoldierUniqueKey   = NetBattleData.Instance.IncrementedUniqueKey(false);
            HeroPlacementInfo.m_nSoldierLevel       = kInfo.m_byLevel;
            HeroPlacementInfo.m_nSoldierIndex       = SelectedUnitIndex;            
            Vector3 kSavePos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1.0f, false, true, false, true, (NetBattleData.Instance.IsNetGuildWarType() == false));
            TileLayerHelper.Instance.MakeNetPos(kSavePos, ref HeroPlacementInfo.m_kPos, true);
            Pathfinder.Instance.SetEnter(kSavePos);
            if(NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange)
            {
                OnSoldierGeneration(HeroPlacementInfo, true, true);
                List_SoldierPlacements.Add(HeroPlacementInfo);
            }
        }
        else
        {    
            WD_Struct.SoldierInfo kInfo = UserDataManager.Instance.GetSoldierInfo(SelectedUnitIndex);
            if(GlobalData.Instance.IsTutorialPlaying)
            {
                kInfo = new WD_Struct.SoldierInfo();
                kInfo.m_nUnitIndex = SelectedUnitIndex;
                kInfo.m_byLevel = 1;
            }
            SoldierPlaceInfo HeroPlacementInfo = new SoldierPlaceInfo();
            HeroPlacementInfo.m_nSoldierUniqueKey   = NetBattleData.Instance.IncrementedUniqueKey(false);
            HeroPlacementInfo.m_nSoldierLevel       = kInfo.m_byLevel;
            HeroPlacementInfo.m_nSoldierIndex       = SelectedUnitIndex;
            
            Vector3 kSavePos = TileLayerHelper.Instance.GetNearEmptyPos(kPos, 1.0f, false, true, false, true, (NetBattleData.Instance.IsNetPvEType() == false));
            TileLayerHelper.Instance.MakeNetPos(kSavePos, ref HeroPlacementInfo.m_kPos, true);
            Pathfinder.Instance.SetEnter(kSavePos);
            if(NewBattleMaster.Instance.GetBattleState() == NewBattleMaster.BattleState.Arrange)
            {
                OnSoldierGeneration(HeroPlacementInfo, true, true);
                List_SoldierPlacements.Add(HeroPlacementInfo);
            }
        }
    }
    
    /// <summary>
    /// Removes the entity stored under (int)iDBKey and then drops the first hero placement whose
    /// m_nHeroIndex equals that same value. Nothing changes if no entity is found.
    /// </summary>
    public void OnRemoveHeroGeneration(long iDBKey)
    {
        EntitySystem.Entity kUnit = EntityMaster.Instance.GetEntityByIndex((int)iDBKey);        
        if(kUnit != null)
        {
            EntityMaster.Instance.RemoveEntity(kUnit, true);
            WD_Struct.HeroPlacementInfo kPlaceInfo = List_HeroPlacements.Find(x => x.m_nHeroIndex == (int)iDBKey);
            if(kPlaceInfo != null)
            {
                List_HeroPlacements.Remove(kPlaceInfo);
            }
        }
    }
    
    /// <summary>
    /// True when a made HeroUnit carries this DBKeyForServer. Non-hero entries are skipped.
    /// </summary>
    public bool IsAlreadyCreatedHero(long DBKey)
    {
        for(int i=0; i < MadeUnitList.Count; ++i)
        {
            HeroUnit kUnit = MadeUnitList[i] as HeroUnit;
            if(kUnit == null)
            {
                continue;
            }                
            if(kUnit.DBKeyForServer == DBKey)
            {
                return true;
            }
        }
        return false;
    }        
        
    /// <summary>
    /// Instantiates a leader hero from a placement. The network X/Y become world x/z at height
    /// 0.02. A DB key of 0 falls back to the placement's unique key. The hero takes the next
    /// NewBattleMaster.GenerateCount, registers with EntityMaster, both made-unit lists and the
    /// pathfinder, and gets gems, effect and tutorial or defence-trigger hooks. Always returns
    /// true.
    /// </summary>
    public bool OnHeroGeneration(WD_Struct.HeroPlacementInfo kPlaceInfo, long iDBKey, bool bUseSpawnEffect = true, int nGroup = 0)
    {
        Vector3 kPos = new Vector3(kPlaceInfo.m_kPos.m_fPosX, 0.02f, kPlaceInfo.m_kPos.m_fPosY);
        kPos.y = 0.02f;

        NewBattleMaster.Instance.ClearWaitReinforce();
        HeroUnit NewHero                            = UnitManager.Instance.InstantiateUnit(kPlaceInfo.m_nHeroIndex, 1) as HeroUnit;
        NewHero.Group = nGroup;
        NewHero.SetPosition(kPos);
        NewHero.Team                                = TeamType.Attacker;                        
        NewHero.UniqueKey                           = kPlaceInfo.m_nHeroUniqueKey;
        if(iDBKey == 0)
        {
            iDBKey = kPlaceInfo.m_nHeroUniqueKey;
        }
        NewHero.DBKeyForServer                      = iDBKey;                                     
        NewHero.Transcendence                                = kPlaceInfo.m_nTranscendenceLevel;
        NewHero.Grade                               = kPlaceInfo.m_nHeroGrade;
        NewHero.Level                               = kPlaceInfo.m_nHeroLevel;
        NewHero.GenerateCount						= NewBattleMaster.Instance.GenerateCount;
        ++NewBattleMaster.Instance.GenerateCount;
        NewHero.transform.parent 		            = Units;
                
        NewHero.GemList.elementVector.Clear();
        for(int i = 0; i < kPlaceInfo.m_kGemSlotList.elementVector.Count; ++i)
        {
            NewHero.GemList.elementVector.Add(kPlaceInfo.m_kGemSlotList.elementVector[i]);
        }
        
        NewHero.IsLeaderHero = true;
        // Behaviour runs only when the battle is already playing, so units placed during
        // arrangement stay idle.
        NewHero.SetActiveBehavior(NetBattleData.Instance.IsPlaying);
        NewHero.Birth();
        NewHero.OnHPBar();
        EntityMaster.Instance.AddEntity(NewHero);                
        MadeUnitList.Add(NewHero);
        MadeUnitListForUndo.Add(NewHero);        
        Pathfinder.Instance.EnterNode(kPos, NewHero);
        
        if(bUseSpawnEffect)
        {
            EffectManager.Instance.CreateEffect(NewHero.UnitResources.Effect_Spawn, null);
        }
        
        if(GlobalData.Instance.IsTutorialPlaying)
        {    
            MainTutorial.Instance.OnGenerationUnit(NewHero);            
        }
        
        if( NetBattleData.Instance.IsNetDefencePvEType() )
        {                    
            DefencePvEController.Instance.UpdateTrigger_Spawn(NewHero);
        }
        return true;        
    }
    
    /// <summary>
    /// Rented-hero version of OnHeroGeneration. It records the summon key in the plunder UI and
    /// flags the unit as rented. Auto mode follows the in-battle auto checkbox, and the rent
    /// controls are bound to the new hero. It also attaches the rent effect and shows a summon
    /// alert. ClearWaitReinforce runs last here, whereas the other spawners call it first.
    /// </summary>
    public void OnRentHeroGeneration(WD_Struct.HeroPlacementInfo kPlaceInfo, bool bUseSpawnEffect = true, bool bRecheckPos = true)
    {
        Vector3 kPos = new Vector3(kPlaceInfo.m_kPos.m_fPosX, 0.02f, kPlaceInfo.m_kPos.m_fPosY);
        kPos.y = 0.02f;
        
        NewBattleUI_Plunder.Instance.Ctrl_PvPGain.SummonHeroUniqueKey.set(kPlaceInfo.m_nHeroUniqueKey);        
        HeroUnit NewHero                            = UnitManager.Instance.InstantiateUnit(kPlaceInfo.m_nHeroIndex, 1) as HeroUnit;
        NewHero.SetPosition(kPos);
        NewHero.Team                                = TeamType.Attacker;                                
        NewHero.UniqueKey                           = kPlaceInfo.m_nHeroUniqueKey;
        NewHero.Transcendence                       = kPlaceInfo.m_nTranscendenceLevel;
        NewHero.Grade                               = kPlaceInfo.m_nHeroGrade;
        NewHero.Level                               = kPlaceInfo.m_nHeroLevel;
        NewHero.transform.parent 		            = Units;
        NewHero.IsRentedUnit = true;
        
        NewHero.GemList.elementVector.Clear();
        for(int i = 0; i < kPlaceInfo.m_kGemSlotList.elementVector.Count; ++i)
        {
            NewHero.GemList.elementVector.Add(kPlaceInfo.m_kGemSlotList.elementVector[i]);
        }
        
        NewHero.IsLeaderHero = true;
        NewHero.SetActiveBehavior(NetBattleData.Instance.IsPlaying);
        NewHero.Birth();
        NewHero.SetAutoChangeForHalfMode(NewBattleUI_InBattle.Instance.Check_AttackerAuto.isChecked);
        NewHero.OnHPBar();
        EntityMaster.Instance.AddEntity(NewHero);                        
        MadeUnitList.Add(NewHero);
        MadeUnitListForUndo.Add(NewHero);       
        NewBattleUI_InBattle.Instance.SettingRentHeroControl(NewHero);
        Pathfinder.Instance.EnterNode(kPos, NewHero);
        
        if(bUseSpawnEffect)
        {
            EffectManager.Instance.CreateEffect(NewHero.UnitResources.Effect_Spawn, null);
        }
        
        GameObject kGenItem = Instantiate(Prefab_RentHeroCreateEffect) as GameObject;
        if( kGenItem != null )
        {
            kGenItem.transform.parent = NewHero.NodeBottom;
            kGenItem.transform.localPosition = Vector3.zero;
        }

        NewBattleUI_Base.Instance.ShowAlertMessage(TableManager.GetETCString(350001542), Color.white);
        
        if(GlobalData.Instance.IsTutorialPlaying)
        {    
            MainTutorial.Instance.OnGenerationRentUnit(NewHero);
        }
        
        NewBattleMaster.Instance.ClearWaitReinforce();
    }
            
    /// <summary>
    /// Instantiates a soldier at its placement level on the given team. An index of 0 is ignored.
    /// With bReserveGenerate the unit stays out of EntityMaster but still enters MadeUnitList and
    /// the pathfinder. The soldier comes out of the button stock only when bAddPopCount is set and
    /// the spawn side matches the local player's side. For example, a defender-side spawn while the
    /// local player attacks leaves the buttons alone.
    /// </summary>
    public void OnSoldierGeneration(SoldierPlaceInfo kPlaceInfo, bool bUseSpawnEffect = true, bool bAttacker = true, bool bAddPopCount = true, bool bReserveGenerate = false, int nGroup = 0)
    {    
        if(kPlaceInfo.m_nSoldierIndex == 0)
        {
            return;
        }

        NewBattleMaster.Instance.ClearWaitReinforce();
        Vector3 kPos = new Vector3(kPlaceInfo.m_kPos.m_fPosX, 0.02f, kPlaceInfo.m_kPos.m_fPosY);
        kPos.y = 0.02f;
        
        SoldierUnit NewHero                         = UnitManager.Instance.InstantiateUnit(kPlaceInfo.m_nSoldierIndex, (int)kPlaceInfo.m_nSoldierLevel) as SoldierUnit;
        NewHero.Group = nGroup;
        NewHero.SetPosition(kPos);        
        NewHero.Team                                = bAttacker ? TeamType.Attacker : TeamType.Defender;                        
        NewHero.UniqueKey                           = kPlaceInfo.m_nSoldierUniqueKey;                                            
        NewHero.Level                               = kPlaceInfo.m_nSoldierLevel;
        NewHero.transform.parent 		            = Units;
        NewHero.SetActiveBehavior(NetBattleData.Instance.IsPlaying);
        NewHero.Birth();
        if(bReserveGenerate == false)
        {   
            EntityMaster.Instance.AddEntity(NewHero);     
        }
        MadeUnitList.Add(NewHero);
        MadeUnitListForUndo.Add(NewHero);
        Pathfinder.Instance.EnterNode(kPos, NewHero);
        
        if(bUseSpawnEffect)
        {
            EffectManager.Instance.CreateEffect(NewHero.UnitResources.Effect_Spawn, null);
        }
                
        bool bPopDecrease = true;

        if(bAddPopCount && NetBattleData.Instance.IsAttacker == bAttacker)
        {
            RemoveSoldierFromGrid(kPlaceInfo.m_nSoldierIndex, bPopDecrease);    
        }
        
        if( NetBattleData.Instance.IsNetDefencePvEType() )
        {                    
            DefencePvEController.Instance.UpdateTrigger_Spawn(NewHero);
        }
        
        if(GlobalData.Instance.IsTutorialPlaying)
        {    
            MainTutorial.Instance.OnGenerationUnit(NewHero);            
        }
        
        // In PvP the preset slots are recomputed because the button stock has just changed.
        if(NetBattleData.Instance != null &&
           NetBattleData.Instance.IsNetPvPType())
        {            
            ConfigureRuntimeSoldierItemBattleSettingGeneration();
        }
    }
    
    /// <summary>
    /// Calls Select(false) on every non-null button.
    /// </summary>
    public void SetUnselectSoldiers()
    {
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if( SoldierButtonList[i] == null )
            {
                continue;
            }
            SoldierButtonList[i].Select(false);
        }
    }        
    
    /// <summary>
    /// Returns one soldier to its button. With bSubPopPoint the population drops by the soldier's
    /// Population at the player's refinement level; it is left unchanged if the table row is
    /// missing. Only the first matching button is incremented. The method returns true even when no
    /// button matches.
    /// </summary>
    public bool AddSoldierToGrid(int iSoldierIndex, bool bSubPopPoint)
    {
        if(bSubPopPoint)
        {        
            SoldierBase.Values kValue = TableManager.GetSoldierBase(iSoldierIndex, UserDataManager.Instance.GetSoldierRefinementLevel(iSoldierIndex));  
            if( kValue != null ) 
            {
                NowPopulation.sub(kValue.Population);
            }            
        }
        
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if( SoldierButtonList[i] == null )
            {
                continue;
            }            
            if(SoldierButtonList[i].RealIndex.get() == iSoldierIndex)
            {      
                SoldierButtonList[i].RealCount.add(1);    
                SoldierButtonList[i].Count++;
                SoldierButtonList[i].UpdateCount();
                return true;                
            }
        }    
        
        return true;    
    }
    
    /// <summary>
    /// Takes one soldier from the first button of this type that still has stock. With bAddPopPoint
    /// the population rises first, even if no such button exists. When the count reaches 0 the
    /// button is deselected and another selection is chosen; the next-selection behaviour is
    /// disabled during the tutorial. Returns false when no button had stock.
    /// </summary>
    public bool RemoveSoldierFromGrid(int iSoldierIndex, bool bAddPopPoint)
    {
        if(bAddPopPoint)
        {
            SoldierBase.Values kValue = TableManager.GetSoldierBase(iSoldierIndex, UserDataManager.Instance.GetSoldierRefinementLevel(iSoldierIndex));
            if( kValue != null )
            {
                NowPopulation.add(kValue.Population);
            }            
        }
        
        for(int i=0; i < SoldierButtonList.Count; ++i)
        {
            if( SoldierButtonList[i] == null )
            {
                continue;
            }
            if( SoldierButtonList[i].RealIndex.get() == iSoldierIndex &&
                SoldierButtonList[i].RealCount.get() > 0)
            {                
                SoldierButtonList[i].RealCount.sub(1);    
                SoldierButtonList[i].Count--;
                SoldierButtonList[i].UpdateCount();
                if(SoldierButtonList[i].RealCount.get() == 0)
                {
                    SoldierButtonList[i].Select(false);
                    CheckSelectableSoldier(!GlobalData.Instance.IsTutorialPlaying);
                }
                return true; 
            }
        }
        return false;
    }
    
    /// <summary>
    /// Picks a new selection after a soldier type runs out. The first selectable button is marked
    /// selected. Normally it also becomes SelectedUnitIndex. With bNextSoldier false, the selection
    /// is cleared and the type is parked in NextSoldierIndex instead. If no soldier is selectable,
    /// the first selectable hero in the team view is checked and its DB key and unit index become
    /// the selection.
    /// </summary>
    void CheckSelectableSoldier(bool bNextSoldier)
    {
        bool bExistSoldier = false;
        for(int i = 0; i < SoldierButtonList.Count; ++i)
        {
            if(SoldierButtonList[i].IsSelectableSoldier())
            {
                bExistSoldier = true;
                SoldierButtonList[i].Select(true);
                if(bNextSoldier)
                {
                    SelectedUnitIndex = SoldierButtonList[i].Index;
                    BeforeSelectedUnitIndex = SoldierButtonList[i].Index;
                }
                else
                {
                    SelectedUnitIndex = 0;
                    BeforeSelectedUnitIndex = 0;
                    NextSoldierIndex = SoldierButtonList[i].Index;
                }
                break;
            }
        }                
        
        if(bExistSoldier == false)
        {
            SelectedUnitIndex = 0;
            for(int i = 0; i < View_BattleTeam.SoldierButtonController.Length; ++i)
            {
                BattleSoldierButtonController BtnController = View_BattleTeam.SoldierButtonController[i].GetComponent<BattleSoldierButtonController>();
                if(BtnController.IsSelectable())
                {
                    View_BattleTeam.SoldierButtonController[i].GetComponent<UICheckbox>().Set(true);
                    SelectedHeroDBKey = View_BattleTeam.SoldierButtonController[i].GetComponent<ButtonObjectController>().BtnIndex2;
                    SelectedUnitIndex = View_BattleTeam.SoldierButtonController[i].GetComponent<ButtonObjectController>().BtnIndex;
                    break;
                }
            }
        }        
    }
        
    
    /// <summary>
    /// Only updates the realtime label's colour and text. No protocol is sent.
    /// </summary>
    public void ReqLoadingCompletedNTF()
    {
        if(NewBattleUI_Base.Instance != null)
        {
            NewBattleUI_Base.Instance.Label_RealtimeDisplay.color = new Color32(242, 134, 240, 255);
            NewBattleUI_Base.Instance.Label_RealtimeDisplay.text = "Real Time Match";
        }           
    }    
    
    public void NoticeDefenderStartBattle()
    {
        // StartCoroutine with a string finds the coroutine by name, so renaming
        // DefenderStartBattle would make this call silently start nothing.
        StartCoroutine("DefenderStartBattle");
    }
    
    IEnumerator DefenderStartBattle()
    {
        // Waits one second of scaled time before updating the label.
        yield return new WaitForSeconds(1.0f);
        ReqLoadingCompletedNTF();   
    }
    
    public void ShowAttackerHeroMoveType(bool bFlag)
    {            
        bFlag = false;
        if(Check_AttackerHeroAutoMove != null)
        {
            Check_AttackerHeroAutoMove.gameObject.SetActive(bFlag);
        }
    }      
    
    /// <summary>
    /// Saves the checkbox as 1 or 0 under the key Awake2 reads.
    /// </summary>
    public void OnClickAttackerHeroMoveType(GameObject kObject)
    {
        if(Check_AttackerHeroAutoMove == null)
        {
            return;
        }
    
        PlayerPrefs.SetInt("AttackerAutoMove", Check_AttackerHeroAutoMove.isChecked ? 1 : 0);
    }
    
    /// <summary>
    /// Refreshes the runtime soldier info from the debugger in single test, or from GameData
    /// otherwise, then hides every slot. It refills slots in order: idx advances only for filled
    /// slots. During the attack tutorial only info 0 is shown, so a single slot appears. Each slot
    /// shows the preset's unit index and count.
    /// </summary>
    public void ConfigureRuntimeSoldierItemBattleSetting()
    {            
        if(NetBattleData.Instance.IsSingleTest())
        {
            BattleDebugger.Instance.ConfigureRuntimeSoldierInfo();
        }
        else
        {
            GameData.Instance.ConfigureRuntimeSoldierInfo();
        }
        
        for(int i = 0; i < Inst_RuntimeSoldiersSetting.Length; ++i)
        {
            if(Inst_RuntimeSoldiersSetting[i] != null)
            {
                Inst_RuntimeSoldiersSetting[i].Obj_IsNotUse.SetActive(false);
                Inst_RuntimeSoldiersSetting[i].gameObject.SetActive(false);
            }
        }
                
        int idx = 0;        
        for(int i = 0; i < Inst_RuntimeSoldiersSetting.Length; ++i)
        {
            if(Inst_RuntimeSoldiersSetting[i] == null)
            {
                continue;
            }
                       
            if(GlobalData.Instance.IsTutorialPlaying && NetBattleData.Instance.IsTutorialAttack() && i > 0)
            {
                continue;
            }
            
            RuntimeSoldierInfo kInfo = NetBattleData.Instance.mRuntimeSoldierInfo[i];
            
            int nSoldierCount = 0;
            if(NetBattleData.Instance.IsSingleTest())
            {                
                nSoldierCount = UserDataManager.Instance.GetSoldierCount(kInfo.UnitIndex, false);
            }
            else
            {
                nSoldierCount = UserDataManager.Instance.GetSoldierCount(kInfo.UnitIndex);                
            }

            Inst_RuntimeSoldiersSetting[idx].gameObject.SetActive(true);            
            Inst_RuntimeSoldiersSetting[idx].SettingInformation(kInfo.UnitIndex, kInfo.UnitCount);           
            ++idx;
        }
    }    
    
    /// <summary>
    /// Updates each preset slot against the remaining stock, reading info i for slot i. Slots are
    /// skipped when the player owns fewer than the preset count. For a preset of 5 and the button's
    /// remaining RealCount: 4 shows the not-usable overlay; 5 hides it and, when the slot is
    /// lock-checked, locks the button; 6 hides it and, when lock-checked, unlocks the button.
    /// </summary>
    public void ConfigureRuntimeSoldierItemBattleSettingGeneration()
    {
        for(int i = 0; i < Inst_RuntimeSoldiersSetting.Length; ++i)
        {
            if(Inst_RuntimeSoldiersSetting[i] == null)
            {
                continue;
            }
            
            RuntimeSoldierInfo kInfo = NetBattleData.Instance.mRuntimeSoldierInfo[i];
            
            if(UserDataManager.Instance.GetSoldierCount(kInfo.UnitIndex) < kInfo.UnitCount)
                continue;
            
            for(int j = 0; j < SoldierButtonList.Count; ++j)
            {
                if(SoldierButtonList[j].Index == kInfo.UnitIndex)
                {
                    if(SoldierButtonList[j].RealCount.get() < kInfo.UnitCount)
                    {
                        Inst_RuntimeSoldiersSetting[i].Obj_IsNotUse.SetActive(true);
                    }
                    else if(SoldierButtonList[j].RealCount.get() == kInfo.UnitCount)
                    {  
                        Inst_RuntimeSoldiersSetting[i].Obj_IsNotUse.SetActive(false);
                        if(Inst_RuntimeSoldiersSetting[i].bLockChecked)
                        {
                            SoldierButtonList[j].RuntimeSoldierSettingLock(true);  
                        }
                    }  
                    else
                    {
                        Inst_RuntimeSoldiersSetting[i].Obj_IsNotUse.SetActive(false);
                        if(Inst_RuntimeSoldiersSetting[i].bLockChecked)
                        {
                            SoldierButtonList[j].RuntimeSoldierSettingLock(false);  
                        }                        
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Opens the stamina recovery window for the leader hero. It remembers that button's
    /// controllers so a successful recovery can re-enable it. The hero's DB key is taken from
    /// BtnIndex2 into SelectHeroDBKey.
    /// </summary>
    public void RecoverHero01()
    {
        if(View_BattleTeam != null)
        {
            _SelectBattleSoldierButtonController = View_BattleTeam.LeaderItem.GetComponent<BattleSoldierButtonController>();
            _SelectButtonObjectController = View_BattleTeam.LeaderItem.GetComponent<ButtonObjectController>();            
            if(_StaminaRecoverWindowView != null)
            {
                WD_Struct.HeroInfo kInfo = new WD_Struct.HeroInfo();
                kInfo.m_nUnitIndex = _SelectButtonObjectController.BtnIndex;
                kInfo.m_nUnitDBKey = _SelectButtonObjectController.BtnIndex2;
                SelectHeroDBKey = _SelectButtonObjectController.BtnIndex2;
                _StaminaRecoverWindowView.SettingView(kInfo, false);
                _StaminaRecoverWindowView.OpenUI();
            }
        }
    }
    
    /// <summary>
    /// Same as RecoverHero01 for the first partner slot.
    /// </summary>
    public void RecoverHero02()
    {
        if(View_BattleTeam != null)
        {
            _SelectBattleSoldierButtonController = View_BattleTeam.PartnerItem_1.GetComponent<BattleSoldierButtonController>();
            _SelectButtonObjectController = View_BattleTeam.PartnerItem_1.GetComponent<ButtonObjectController>();            
            if(_StaminaRecoverWindowView != null)
            {
                WD_Struct.HeroInfo kInfo = new WD_Struct.HeroInfo();
                kInfo.m_nUnitIndex = _SelectButtonObjectController.BtnIndex;
                kInfo.m_nUnitDBKey = _SelectButtonObjectController.BtnIndex2;
                SelectHeroDBKey = _SelectButtonObjectController.BtnIndex2;
                _StaminaRecoverWindowView.SettingView(kInfo, false);
                _StaminaRecoverWindowView.OpenUI();
            }
        }
    }
    
    /// <summary>
    /// Same as RecoverHero01 for the second partner slot.
    /// </summary>
    public void RecoverHero03()
    {
        if(View_BattleTeam != null)
        {
            _SelectBattleSoldierButtonController = View_BattleTeam.PartnerItem_2.GetComponent<BattleSoldierButtonController>();
            _SelectButtonObjectController = View_BattleTeam.PartnerItem_2.GetComponent<ButtonObjectController>();            
            if(_StaminaRecoverWindowView != null)
            {
                WD_Struct.HeroInfo kInfo = new WD_Struct.HeroInfo();
                kInfo.m_nUnitIndex = _SelectButtonObjectController.BtnIndex;
                kInfo.m_nUnitDBKey = _SelectButtonObjectController.BtnIndex2;
                SelectHeroDBKey = _SelectButtonObjectController.BtnIndex2;
                _StaminaRecoverWindowView.SettingView(kInfo, false);
                _StaminaRecoverWindowView.OpenUI();
            }
        }
    }
    
    /// <summary>
    /// Sends a recovery request when a positive hero DB key was chosen; otherwise it just closes
    /// the window.
    /// </summary>
    public void RecoverStamina()
    {        
        if(SelectHeroDBKey > 0)
        {
            ReqTiredHeroRecovery(SelectHeroDBKey);                    
        }
        else
        {
            if(_StaminaRecoverWindowView != null)
            {
                _StaminaRecoverWindowView.CloseUI();
            }           
	    }             
    }
    
    /// <summary>
    /// Asks the server to recover a tired hero. The remaining tired time is captured while sending
    /// and shared with the receive delegate through the closure. On ACK the new point totals
    /// replace the old ones, the change is logged, the hero leaves the tired list, and the
    /// remembered button is made clickable again. A NAK is shown as a town warning when TownMaster
    /// exists.
    /// </summary>
    public void ReqTiredHeroRecovery(long HeroDBKey)
    {
        int RemainTiredTime = 0;
        AsyncSocketBase.Send_Process SendProcess = delegate(AsyncSocketBase.Recv_Process recv_proc) 
        {
            WD_ProtocolHero.CGS_HERO_RECOVERY_REQ pkSendPacket = WD_ProtocolHero.CGS_HERO_RECOVERY_REQ.CreateInstance();
            pkSendPacket.m_nHeroIdentity = HeroDBKey;
            
            if(HeroTiredController.Instance != null)
            {
                RemainTiredTime = HeroTiredController.Instance.GetHeroRemainTiredTime(HeroDBKey);
            }                      
            
            AsyncSocket.Instance.Send(pkSendPacket, recv_proc);
        };
        AsyncSocketBase.Recv_Process RecvProcess = delegate(object protocol) 
        {              
            ReaL.Protocol kProtocol = (ReaL.Protocol)protocol;

            if(kProtocol.repository_id() == "WD_ProtocolHero.GSC_HERO_RECOVERY_ACK")
            {
                WD_ProtocolHero.GSC_HERO_RECOVERY_ACK pkRecvPacket = (WD_ProtocolHero.GSC_HERO_RECOVERY_ACK)kProtocol;
                
                // Spent amounts are the old totals minus the server's new totals, computed before
                // SetUserPoint overwrites them. For example, 100 cash before and 70 after gives
                // 30.
                int call = UserDataManager.Instance.GetCash() - pkRecvPacket.m_kUserPoint.m_nTotalCashPoint;
                int cgold = UserDataManager.Instance.GetGold(false) - pkRecvPacket.m_kUserPoint.m_nTotalGold;
                
                WD_Struct.HeroInfo kInfo = UserDataManager.Instance.GetHeroInfoByDBKey(HeroDBKey);
                
                WD_Struct.UserDataInfo kUserData = UserDataManager.Instance.GetUserData();
                UserDataManager.Instance.SetUserPoint(pkRecvPacket.m_kUserPoint, false);          
                
                string strKey = "HeroDBKey[" + HeroDBKey + "]";
                PjwdLogUtility.AssetVariance(kUserData, SolriTroLogAsset.AssetVarianceType.Hero_TiredHeroRecovery, strKey);                                            
                
                if(HeroTiredController.Instance != null)
                {
                    HeroTiredController.Instance.RemoveTiredHero(HeroDBKey);
                }
                
                string distype = "0";
                // The log flag is "true" when the hero had no tired time left at send time, and
                // "false" otherwise.
                if(RemainTiredTime <= 0)
                    distype = "true";
                else
                    distype = "false";
                
                PjwdLogUtility.Hero_Recovery(cgold, 0, 0, call, kInfo.m_nUnitIndex, kInfo.m_nUnitDBKey, RemainTiredTime, distype);
                
                if(_StaminaRecoverWindowView != null)
                {
                    _StaminaRecoverWindowView.CloseUI();
                }    
                
                // Undoes the tired look on the button that opened the window: hides its
                // unselectable sprite and tired marker, and re-enables its click and checkbox
                // handlers.
                if(_SelectBattleSoldierButtonController != null)
                {
                    _SelectBattleSoldierButtonController.UnSelectSprite.gameObject.SetActive(false);

                    _SelectBattleSoldierButtonController.GetComponent<UIButtonMessage>().enabled = true;
                    _SelectBattleSoldierButtonController.GetComponent<UICheckbox2>().enabled = true;

                    _SelectBattleSoldierButtonController.Obj_Tired.SetActive(false);
                }         

                BackButtonManager.Instance.DeleteBackMessage();
            }
            
            if(kProtocol.repository_id() == "WD_ProtocolHero.GSC_HERO_RECOVERY_NAK")
            {
                WD_ProtocolHero.GSC_HERO_RECOVERY_NAK pkRecvPacket = (WD_ProtocolHero.GSC_HERO_RECOVERY_NAK)kProtocol;                                                       
                
                if(TownMaster.Instance != null)
                {  
                    TownMaster.Instance.DetectTownWarnning(pkRecvPacket.m_wErrorCode, "WD_ProtocolHero");  
                }                
                return;                         
            }
        };         
        AsyncSocketBase.Error_Process ErrorProcess = delegate(System.Exception error) 
        {              
        };                                                                
        AsyncSocket.Instance.AsyncProcess(SendProcess, RecvProcess, ErrorProcess);                 
    }    
}
