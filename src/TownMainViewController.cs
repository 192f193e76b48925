/*
 * Runs the town main screen: it resets the server-request flags, switches the menu and land
 * cameras when the view turns on or off, and does per-frame work. That work covers the
 * build-placement accept button, the live cash price for finishing the selected construction, and
 * the town's resident characters. Start registers the view with TownMaster, resets the flags,
 * closes every popup through ViewInit, and then calls CheckForceMoveWorldMap. Tooltips work in two
 * steps: a Select* call stores one index and the touched transform, and a long touch later shows
 * the matching tooltip. MakeResident rebuilds the hero residents while keeping Shilia, makes sure
 * Shilia exists, and then starts a coroutine that adds builder NPCs to buildings under
 * construction.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using WD_DefineAndErrorCode;
using WD_Define;
using WD_Struct;
using WD_ProtocolBattle;
using GameCore;
using GameUtility;
using JetUILib;
using Tapjoy;
using LitJson;


public partial class TownMainViewController : GameViewController
{
    /// <summary>
    /// Start, InitGameView and UIOn reset this flag along with the upgrade and repair flags, so a
    /// view that reappears never begins with a request marked pending.
    /// </summary>
    [System.NonSerialized]
    [UnityEngine.HideInInspector]
    public bool IsServerRequestBuild = false;
    [System.NonSerialized]
    [UnityEngine.HideInInspector]
    public bool IsServerRequestUpgrade = false;
    [System.NonSerialized]
    [UnityEngine.HideInInspector]
    public bool IsServerRequestRepair = false;
	
    public bool IsDebug_MoveBuildingNotCheck;

    //어떤 카메라가 어떤 입력을 처리를 할껀가. 뭘 보여줄건가. 
    public UICamera         MenuCamera; //어노테이션 처리를 하면 안드로이드에서 Screen Size Error가 나온다

    public UICamera         GamePlayCamera;
    public UICamera         UIViewCamera; //어노테이션 처리를 하면 안드로이드에서 Screen Size Error가 나온다
    public GameObject       Buildings;



    public GameObject       BuildingConstructionEffects; // 건물짓는 이펙트 부모 오브젝트

    public GameViewController[]  ViewControllers;
	
    public GameViewController _SelectGameViewController;
	
    public GamePlayViewController   _GamePlayViewController;

    [UnityEngine.HideInInspector]
    public GameObject newObstacleObject;

    public GameObject NetErrorObj;
    public UILabel NetErrorMsg;

    public GameObject[]     List_BaseMenu;
    public ViewType NowViewType;
    public ViewType OldViewType = ViewType.TownMenu;
    public BaseMenuType NowBaseMenuType = BaseMenuType.Max;
    public BaseMenuType OldBaseMenuType = BaseMenuType.Max;

    public UIPanel MainButtonWindow;
    public UIPanel SubButtonWindow;
    public List<GameObject> List_BuildModeHide = new List<GameObject>();

    public GameObject QuestAlretObj;
    public GameObject RebuildObj;
    public GameObject ReBuildeReturnButton;
    public GameObject BuildObj;
    public TownMenuViewController _TownMenuViewController;
    public SearchViewController _SearchViewController;
    public GameObject BuildCommandBar;
    public GameObject InstantBuildModeUI;
    
    [UnityEngine.HideInInspector]
    public bool TownMenuOn = false;

    [UnityEngine.HideInInspector]
    public bool IsLoadingOk = false;
	
    [UnityEngine.HideInInspector]
    public bool IsOpenMenu = false;
    public List<GameObject> TownMenuSubMenu;
	
    public GameObject ResidentPrefab;
    public List<GameObject> ResidentPrefabList;
    public List<GameObject> ResidentList;
	
    public GameObject ResidentParentOBJ;
    /// <summary>
    /// Used only to number the names of spawned resident objects. MakeResident sets it to
    /// ResidentList's size after clearing, and each spawn adds one.
    /// </summary>
    int ResidentCount = 0; // default count;

    public BuildingLevelUpWindowView _BuildingLevelUpWindowView;
    public GameObject BuildingUpgradeWindow;
    private DefaultBuilding UpgradeReadyBuilding = null;
    public BuildingInfoWindowView _BuildingInfoWindowView;
    public GameObject BuildingInfoWindow;
    public HeroInfoWindowView _HeroInfoWindowView;

    /// <summary>
    /// While true, LateUpdate recomputes the cash price of finishing the selected building every
    /// frame and pushes it to _UseCashView.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool IsOnUseCashWindow;
    public UseCashView _UseCashView;
    [UnityEngine.HideInInspector]
    public int UseCashValue = 0;
    int UseCashType;

    public BuildController MainBuilder;
    WD_ProtocolBattle.SBC_INVASION_NTF Now_Protocol;
    AsyncSocket Now_AsyncSocket = null;

    [System.NonSerialized]
    [UnityEngine.HideInInspector]
    public int SelectedTeamIndex = 1; //건물 지을때 1번 팀

    protected float BeforeRequestTime = 0;
    protected long BeforeRequestBuildingDBKey = -1;
    public GameObject _ObstacleDestroyer;
    public GameObject _GimmickRestoreHelper;

    public GameObject Obj_GimmickRestoreWindow;
    public GimmickRestoreView _GimmickRestoreView;

    public GameObject Obj_ConvertCashUse;
    public UILabel Label_ConvertCashUseTitle;
    public UILabel Label_ConvertCashUseNeedResourceMsg;
    public UILabel Label_ConvertCashUseNeedCash;
    public UIButtonMessage Msg_ConvertCashUse;

    /// <summary>
    /// Stamped with Time.realtimeSinceStartup whenever the tooltip is hidden, so the value does not
    /// depend on Time.timeScale.
    /// </summary>
    private float TooltipHideTime;

    int NeedConvertCashPoint;

    public GameObject Obj_GoCashShop;
    public UseCashView UseCashView_GoCashShop;

    public GameObject Obj_GoStoreHouse;

    public GameObject Obj_CancelBuildingUpgradeWindow;
    public UIButtonMessage Msg_CancelBuilding;
    public UILabel Label_CancelBuilding_Title;
    public UILabel Label_CancelBuilding_Desc;

    public NewSkillTooltipController Ctrl_Tooltip;
    public Transform Transform_TouchTransform;
    /// <summary>
    /// The six ToolTip*Index fields form one selection, with -1 meaning unset. Each Select* method
    /// clears all six before setting its own, so ShowTooltip finds at most one of them set.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int ToolTipSkillIndex = -1;
    [UnityEngine.HideInInspector]
    public int ToolTipBuffIndex = -1;
    [UnityEngine.HideInInspector]
    public int ToolTipItemIndex = -1;
    [UnityEngine.HideInInspector]
    public int ToolTipGemIndex = -1;
    [UnityEngine.HideInInspector]
    public int ToolTipSoliderIndex = -1;
    [UnityEngine.HideInInspector]
    public int ToolTipHeroTypeIndex = -1;
    /// <summary>
    /// True from a long-touch show until OnEventLongTouch_Off runs.
    /// </summary>
    [UnityEngine.HideInInspector]
    public bool bExistEventLongTouch = false;


    public GameObject NEW_CHANNEL_Popup;
    public UILabel NEW_CHANNEL_PopupNameLabel;
    public UILabel NEW_CHANNEL_PopupDescriptionLabel;

    public GameObject USED_CHANNEL_Popup;
    public UILabel USED_CHANNEL_PopupNameLabel;
    public UILabel USED_CHANNEL_PopupDescriptionLabel01;
    public UILabel USED_CHANNEL_PopupDescriptionLabel02;
    public UILabel USED_CHANNEL_PopupDescriptionLabel03;

    public UISprite FolderButtonAlphaBackground;
    public UIImageButton FolderButtonImageButton;
    public UISprite FolderButtonImage;
    public GameObject Obj_MoveArrow;
    public GameObject FolderButtonNewObject;
    public List<TweenPosition> FolderBtnTweenPosition = new List<TweenPosition>();
    public bool isFolderOpen = false;
    public BlackSmithSkillUpWindowView _BlackSmithSkillUpWindowView;

    /// <summary>
    /// A property rather than a cached field, so each use reads the current TileLayerHelper
    /// singleton.
    /// </summary>
    private TileLayerHelper _tileLayerHelper
    {
        get { return TileLayerHelper.Instance; }
    }

    // 부비 클릭 유도 가이드
    public GameObject Obj_BoobooClickGuide;
    
    /// <summary>
    /// Filled lazily by SetCameraActive so GetComponent runs only once per component.
    /// </summary>
    private Camera mUIMenuCamera_Camera_TownMain;
    private UICamera mUIMenuUICamera_UICanera_TownMain;

    private bool IsServerRequest;

    //-----------------------------------------------
    // .Foundation (기본)
    //-----------------------------------------------
    void Awake()
    {
    } // end Awake

    /// <summary>
    /// Caches the Camera and UICamera on UIViewCamera the first time, then sets both to bActive,
    /// writing enabled only when it differs. If UIViewCamera is null and nothing is cached, the
    /// call changes nothing.
    /// </summary>
    public void SetCameraActive(bool bActive)
    {
        if (UIViewCamera != null)
        {
            if (mUIMenuCamera_Camera_TownMain == null)
                mUIMenuCamera_Camera_TownMain = UIViewCamera.GetComponent<Camera>();
            if (mUIMenuUICamera_UICanera_TownMain == null)
                mUIMenuUICamera_UICanera_TownMain = UIViewCamera.GetComponent<UICamera>();
        }

        if (mUIMenuCamera_Camera_TownMain != null && mUIMenuCamera_Camera_TownMain.enabled != bActive)
            mUIMenuCamera_Camera_TownMain.enabled = bActive;
        if (mUIMenuUICamera_UICanera_TownMain != null && mUIMenuUICamera_UICanera_TownMain.enabled != bActive)
            mUIMenuUICamera_UICanera_TownMain.enabled = bActive;
    }

    /// <summary>
    /// Registering with TownMaster comes first, so the view is reachable through TownMaster before
    /// ViewInit and CheckForceMoveWorldMap run.
    /// </summary>
    void Start()
    {
        TownMaster.Instance.TownMainView = this;

        IsServerRequestBuild = false;
        IsServerRequestUpgrade = false;
        IsServerRequestRepair = false;
        IsServerRequest = false;

        ViewInit();

        CheckForceMoveWorldMap();
    }
    
    /// <summary>
    /// Clears only the three build, upgrade and repair flags; IsServerRequest is reset only in
    /// Start.
    /// </summary>
    public override void InitGameView()
    {
        IsServerRequestBuild = false;
        IsServerRequestUpgrade = false;
        IsServerRequestRepair = false;
    }
    
    //-----------------------------------------------
    // .Base UIController
    //-----------------------------------------------
    public override void UIOn()
    {
        // UIOn mirrors UIOff: it turns MenuCamera's Camera and UICamera and the LandCamera
        // singleton back on, so town input resumes after another view disabled them.
        InitUSerDataSetting();
        // 이전 뷰에서 카메라와 UI 카메라의 세팅이 겹치는 문제 해결 
        MenuCamera.GetComponent<Camera>().enabled = true;
        MenuCamera.GetComponent<UICamera>().enabled = true;
        if (LandCamera.Instance != null)
            LandCamera.Instance.enabled = true;

        IsServerRequestBuild = false;
        IsServerRequestUpgrade = false;
        IsServerRequestRepair = false;        
    } // end UIOn

    /// <summary>
    /// Turns off the same components UIOn turns on, and leaves LandCamera alone when its singleton
    /// does not exist.
    /// </summary>
    public override void UIOff()
    {
        MenuCamera.GetComponent<Camera>().enabled = false;
        MenuCamera.GetComponent<UICamera>().enabled = false;
        if (LandCamera.Instance != null)
            LandCamera.Instance.enabled = false;
    } // end UIOff


    public override void UpdateViewList()
    {
        //-- TownMainViewController의 업데이트는 따로 대기리스트를 요청하는 것이 아니라.
        //-- 대기큐를 건물이 동시에 모으고 있어서 MainCharacter를 통해서 뿌림.

        UpdateBuildingInfo();
        UpdategUpgradeBuilding();
    }


    //-- 디폴트 유저 설정이 아니라 서버에서 실제 준 값으로 UI를 설정.
    private void SettingUserInfoFromServer()
    {
        //- 유저이름
        _TownMenuViewController.UserName.text = UserDataManager.Instance.GetMyNick();
        _TownMenuViewController.UserName.Update();
        
        //- 지도위의 악세서리 케릭터(들)
        if (TownMaster.Instance != null)
        {
            TownMaster.Instance.LeaderHeroSetting();
        } // end if
    } // end SettingUserInfoFromServer


    void Update()
    {
        //- CheckUpdatePvPDepositResource 은 첫체크후 1분단위 업데이트
        CheckUpdatePvPDepositResource();
        
        // fPrevMakeTime is never reset here, so once it reaches 2 seconds MakeShilia is called
        // every frame. It returns at once while mResidentShilia exists, so a new Shilia spawns
        // only when none is tracked.
        fPrevMakeTime += Time.deltaTime;
        if (fPrevMakeTime >= 2.0f)
        {
            MakeShilia();
        }
    }

    void LateUpdate()
    {
        // Returning early means IsLoadingOk becomes true only on the first LateUpdate in which
        // TownMaster exists.
        if (TownMaster.Instance == null)
        {
            return;
        }

        if (!IsLoadingOk)
        {
            IsLoadingOk = true;
        }

        //- 건물 배치 상태 체크
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD
            || TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
        {
            // In build or remodeling mode, this runs every frame so the accept button tracks
            // whether the selected obstacle's current tile is valid as it moves.
            if (MainBuilder.SelectedObstacle != null
                && BuildCommandBar.GetComponent<BuildCommandBarView>() != null)
            {
                if (CheckCanBuildOKTile(MainBuilder.SelectedObstacle, MainBuilder._SelectDefaultScript))
                {
                    BuildCommandBar.GetComponent<BuildCommandBarView>().EnableAcceptBtn();
                }
                else
                {
                    BuildCommandBar.GetComponent<BuildCommandBarView>().DIsableAcceptBtn();
                }
            } // end if
        }

        // 지을 떄 돈빠자 되는 보부비 리프레쉬 코드
        if( IsOnUseCashWindow )
        {
            // The refresh is skipped unless the selected building, its ConstructionBehavior and
            // its progress bar instance all exist, because the remaining time is read from that
            // progress bar.
            if( _GamePlayViewController.SelectDefaultBuildingScript != null
             && _GamePlayViewController.SelectDefaultBuildingScript.ConstructionBehavior != null
             && _GamePlayViewController.SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst() )
            {
                // With IsFreeForDown set, a remaining time at or below the
                // GT_HERORECOVER_UNUSETIME global value costs nothing. Example: with a threshold
                // of 300 and 250 left, the price is 0; with 400 left and CashPerTime 60, the price
                // is Ceil(6.67) = 7.
                if (GlobalData.Instance.IsFreeForDown)
                {
                    if (_GamePlayViewController.SelectDefaultBuildingScript.BuildingState == BUILDING_STATE.BS_BUILD)
                    {
                        float fRemainingTime = _GamePlayViewController.SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime;
                        if (fRemainingTime <= TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_HERORECOVER_UNUSETIME).GlobalTypeValue)
                            fRemainingTime = 0.0f;

                        // Ceil bills any partial unit in full: 125 seconds left at CashPerTime 60
                        // gives 2.08, which rounds up to 3.
                        _GamePlayViewController.NeedCashValue = (int)Mathf.Ceil(fRemainingTime / GlobalData.Instance.CashPerTime);
                        _UseCashView.SetCash(_GamePlayViewController.NeedCashValue);
                    }
                    else if (_GamePlayViewController.SelectDefaultBuildingScript.BuildingState == BUILDING_STATE.BS_UPGRADE)
                    {
                        int nNextGrade = TableManager.GetBuildingInfo(_GamePlayViewController.SelectDefaultBuildingScript.TableIndex).NextBuilding_Index;
                        float fRemainingTime = _GamePlayViewController.SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime;
                        if (fRemainingTime <= TableManager.GetGlobalBaseByType(GLOBALVALUE_TYPE.GT_HERORECOVER_UNUSETIME).GlobalTypeValue)
                            fRemainingTime = 0.0f;

                        _GamePlayViewController.NeedCashValue = (int)Mathf.Ceil(fRemainingTime / GlobalData.Instance.CashPerTime);
                        _UseCashView.SetCash(_GamePlayViewController.NeedCashValue);
                    }
                }
                else
                {
                    // Without IsFreeForDown there is no free threshold, so any remaining time
                    // above zero costs at least 1.
                    if (_GamePlayViewController.SelectDefaultBuildingScript.BuildingState == BUILDING_STATE.BS_BUILD)
                    {
                        _GamePlayViewController.NeedCashValue = (int)Mathf.Ceil(_GamePlayViewController.SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime / GlobalData.Instance.CashPerTime);
                        _UseCashView.SetCash(_GamePlayViewController.NeedCashValue);
                    }
                    else if (_GamePlayViewController.SelectDefaultBuildingScript.BuildingState == BUILDING_STATE.BS_UPGRADE)
                    {
                        int nNextGrade = TableManager.GetBuildingInfo(_GamePlayViewController.SelectDefaultBuildingScript.TableIndex).NextBuilding_Index;
                        _GamePlayViewController.NeedCashValue = (int)Mathf.Ceil(_GamePlayViewController.SelectDefaultBuildingScript.ConstructionBehavior.GetProgressBarInst().NowRemainTime / GlobalData.Instance.CashPerTime);

                        // During the tutorial, finishing an upgrade is priced at 0, overriding the
                        // computed value. The build-state branch above has no such override.
                        if (GlobalData.Instance.IsTutorialPlaying)
                        {
                            _GamePlayViewController.NeedCashValue = 0;
                        }

                        _UseCashView.SetCash(_GamePlayViewController.NeedCashValue);
                    }
                }
            }
        }

        CheckFolderBtnNew();
    }

    //-----------------------------------------------
    // .TownMainViewController
    //-----------------------------------------------

    private void ViewInit()
    {
        // Puts every mode bar, popup and window into its closed state, whatever state the scene
        // left them in.
        BuildCommandBar.SetActive(false);
        InstantBuildModeUI.SetActive(false);
        RebuildObj.SetActive(false);
        BuildObj.SetActive(false);

        if (Ctrl_Tooltip != null)
        {
            Ctrl_Tooltip.gameObject.SetActive(true);
        }

        CloseNeedCashWindow();
        CloseUseCashWindow();
        
        InvokeCloseBuildUpgradeWindow();

        CloseGimmickRestoreWindow();

        CloseCancelBuildingUpgradeWindow();

        InvokeBuildingModeOff();

        CloseConvertCashUse();

        CloseGoCashShop();
        CloseGoStoreHouse();

        NEW_CHANNEL_Popup.SetActive(false);
        USED_CHANNEL_Popup.SetActive(false);
    }

    /// <summary>
    /// 오른쪽 상단에 간략화 된 베이스 메뉴를 보이게 한다.
    /// </summary>
    public void OnBaseMenuSimple()
    {
        if (_GameViewMenuBaseView != null && _GameViewMenuBaseView != null)
        {
            _GameViewMenuBaseView.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 오른쪽 상단에 간략화 된 베이스 메뉴를 숨긴다.
    /// </summary>
    public void OffBaseMenuSimple()
    {
        // OnBaseMenuSimple 을 부를 때가 아니면 모두 숨긴다.
        if (_GameViewMenuBaseView != null)
        {
            _GameViewMenuBaseView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the tooltip for whichever Select* call ran last, then registers OnEventLongTouch_Off
    /// as a back-button action.
    /// </summary>
    void OnEventLongTouch_On()
    {
        ShowTooltip(true);
        bExistEventLongTouch = true;

        // The IsSameMessage check stops repeated long touches from stacking duplicate back
        // messages.
        if (!BackButtonManager.Instance.IsSameMessage("OnEventLongTouch_Off"))
        {
            BackButtonManager.Instance.AddBackMessage(gameObject, "OnEventLongTouch_Off");
        }
    }

	// PK의 Upgrade(건물 짓는이펙트)이 제대로 넘길시 불려짐.
	public void ClearBuildingEffects()
	{
		// With no effect parent assigned, there is nothing to clear.
		if( BuildingConstructionEffects == null )
		{
			return;
		}

        // Unity's Destroy takes effect at the end of the frame, so childCount and the child
        // indices stay stable during this loop and every child is visited.
        for (int ii = 0; ii < BuildingConstructionEffects.transform.childCount; ii++)
        {
            Transform buildingTransform = BuildingConstructionEffects.transform.GetChild(ii);
            if (buildingTransform != null)
            {
                Destroy(buildingTransform.gameObject);
            }
        }
	} 

	/// <summary>
	/// Sets all six indices to -1, the value ShowTooltip treats as nothing selected.
	/// </summary>
	private void AllToolTipClear()
    {
        ToolTipSkillIndex = -1;
        ToolTipItemIndex = -1;
        ToolTipGemIndex = -1;
        ToolTipBuffIndex = -1;
        ToolTipSoliderIndex = -1;
        ToolTipHeroTypeIndex = -1;
    }

    void OnEventLongTouch_Off()
    {
        // The selection is cleared before hiding, so a later long touch with no new Select* call
        // shows nothing.
        AllToolTipClear();

        ShowTooltip(false);
        bExistEventLongTouch = false;
    }

    // 보부프 버프 툴팁
    public void SelectBuff(GameObject Btn)
    {
        // Records only which buff to show and which button was touched; the tooltip itself appears
        // on the long touch. Buttons without a ToolTipDataView are ignored.
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        Transform_TouchTransform = Btn.transform;

        AllToolTipClear();
        ToolTipBuffIndex = kDataView.BuffIndex;
    }

    // 병력 툴팁
    public void SelectSoldier(GameObject Btn)
    {
        // Follows the same record-only pattern as SelectBuff, keyed by SoldierIndex.
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        Transform_TouchTransform = Btn.transform;

        AllToolTipClear();
        ToolTipSoliderIndex = kDataView.SoldierIndex;
    }

    // 베이스 메뉴 스킬 툴팁
    public void SelectSkill(GameObject Btn)
    {
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        Transform_TouchTransform = Btn.transform;

        AllToolTipClear();
        ToolTipSkillIndex = kDataView.SkillIndex;
    }
    

    // 베이스 메뉴 스킬 UP 툴팁
    public void SelectSkillForBlackSmith(GameObject Btn)
    {
        // Unlike the other Select* methods, this opens the blacksmith skill-up window immediately
        // and leaves the tooltip selection and Transform_TouchTransform untouched.
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        _BlackSmithSkillUpWindowView.SettingSkillInfo(kDataView.SkillIndex);
        _BlackSmithSkillUpWindowView.OnUI();
    }

    // 아이템 툴팁
    public void SelectItem(GameObject Btn)
    {
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        Transform_TouchTransform = Btn.transform;

        AllToolTipClear();
        ToolTipItemIndex = kDataView.ItemIndex;
    }

    // 젬 툴팁
    public void SelectGem(GameObject Btn)
    {
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        Transform_TouchTransform = Btn.transform;

        AllToolTipClear();
        ToolTipGemIndex = kDataView.GemIndex;
    }

    // 영웅타입 툴팁
    public void SelectHeroType(GameObject Btn)
    {
        ToolTipDataView kDataView = Btn.gameObject.GetComponent<ToolTipDataView>();
        if (kDataView == null)
        {
            return;
        }

        Transform_TouchTransform = Btn.transform;

        AllToolTipClear();
        ToolTipHeroTypeIndex = kDataView.HeroTypeIndex;
    }

    private void ShowTooltip(bool bShow)
    {
        if (bShow)
        {
            // Indices are checked in a fixed order: skill, buff, item, gem, soldier, then hero
            // type. With none set, nothing is shown. Every tooltip opens at the current touch
            // position with Anchor.Bottom and 10.0f.
            if (ToolTipSkillIndex != -1)
            {
                NewSkillTooltipController.ShowSkillTooltip( ToolTipSkillIndex, TouchDispatcher.GetTouchPosition(),
                                                         NewSkillTooltipController.Anchor.Bottom, 10.0f );
            }
            else if (ToolTipBuffIndex != -1)
            {
                NewSkillTooltipController.ShowBuffTooltip( ToolTipBuffIndex, TouchDispatcher.GetTouchPosition(),
                                                         NewSkillTooltipController.Anchor.Bottom, 10.0f );
            }
            else if (ToolTipItemIndex != -1)
            {
                NewSkillTooltipController.ShowItemTooltip( ToolTipItemIndex, TouchDispatcher.GetTouchPosition(),
                                                         NewSkillTooltipController.Anchor.Bottom, 10.0f );
            }
            else if (ToolTipGemIndex != -1)
            {
                NewSkillTooltipController.ShowGemTooltip( ToolTipGemIndex, TouchDispatcher.GetTouchPosition(),
                                                         NewSkillTooltipController.Anchor.Bottom, 10.0f );
            }
            else if (ToolTipSoliderIndex != -1)
            {
                NewSkillTooltipController.ShowSoldierTooltip( ToolTipSoliderIndex, TouchDispatcher.GetTouchPosition(),
                                                           NewSkillTooltipController.Anchor.Bottom, 10.0f );
            }
            else if (ToolTipHeroTypeIndex != -1)
            {
                NewSkillTooltipController.ShowHeroTypeTooltip( ToolTipHeroTypeIndex, TouchDispatcher.GetTouchPosition(),
                                                            NewSkillTooltipController.Anchor.Bottom, 10.0f );
            }
        }
        else
        {
            // Hiding always happens and always updates TooltipHideTime, whether or not a tooltip
            // was showing.
            NewSkillTooltipController.HideTooltip();
            TooltipHideTime = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Uses ToolTipBuffIndex as SelectBuff left it. The tooltip is placed at the TownMenuView
    /// buff-info transform's localPosition when that transform exists, and at the touch otherwise.
    /// Unlike OnEventLongTouch_On, this method registers no back-button message.
    /// </summary>
    void OnEventLongTouch_On_TownBuff()
    {
        if ( TownMaster.Instance.TownMenuView.Transform_BuffInfoTootip != null )
        {
            NewSkillTooltipController.ShowBuffTooltip( ToolTipBuffIndex, 
                                                       TownMaster.Instance.TownMenuView.Transform_BuffInfoTootip.localPosition,
                                                    NewSkillTooltipController.Anchor.Bottom, 10.0f );
        }
        else
        {
            NewSkillTooltipController.ShowBuffTooltip( ToolTipBuffIndex, TouchDispatcher.GetTouchPosition(),
                                                         NewSkillTooltipController.Anchor.Bottom, 10.0f );
        }

        bExistEventLongTouch = true;
    }

    /// <summary>
    /// Spawns a single Shilia resident near the city hall. The spawn point is the position of the
    /// last obstacle-group child that has a CityHallBuilding, or the origin if none does;
    /// GetNearEmptyPos then moves it to a free spot that fits her Size. She is entered into
    /// Pathfinder and ResidentList, and mResidentShilia prevents a second copy.
    /// </summary>
    public void MakeShilia()
    {
        //-- 실리아가 있으면 생략
        if (mResidentShilia != null)
            return;

        Vector3 spawnWorldPosition = new Vector3(0.0f, 0.0f, 0.0f);
        Transform[] obstacles = new Transform[MainBuilder._obstacleGroup.transform.childCount];;
        for (int ii = 0; ii < MainBuilder._obstacleGroup.transform.childCount; ii++)
        {
            obstacles[ii] = MainBuilder._obstacleGroup.transform.GetChild(ii);
            if (obstacles[ii].GetComponent<CityHallBuilding>() != null)
                spawnWorldPosition = obstacles[ii].transform.position;
        }

        if ((ResidentParentOBJ != null) && (mResidentShilia == null))
        {
            Resident resident = UnitManager.Instance.InstantiateShilia();
            if (resident != null)
            {
                resident.UniqueKey = 101L;

                resident.gameObject.name = "Resident (" + ResidentCount + ")";
                resident.gameObject.transform.parent = ResidentParentOBJ.transform;
                resident.transform.position = TileLayerHelper.Instance.GetNearEmptyPos(spawnWorldPosition, resident.Size, true, false, false, true, false);
                // Registered with Pathfinder only after her position is set, so the node she
                // enters is the final one.
                Pathfinder.Instance.EnterNode( resident.transform.position, resident );
                resident.transform.localEulerAngles = new Vector3(0, 180, 0);
                ResidentList.Add(resident.gameObject);
                ResidentCount++;

                mResidentShilia = resident;
            }
        }
    }
    /// <summary>
    /// MakeResident's clear-out skips this resident, so refreshing residents does not respawn
    /// Shilia.
    /// </summary>
    Resident mResidentShilia = null;
    /// <summary>
    /// Seconds accumulated in Update before MakeShilia starts being called.
    /// </summary>
    float fPrevMakeTime = 0f;

    /// <summary>
    /// 입주민을 생성한다.
    /// </summary>
    public void MakeResident()
    {
        if (TownMaster.Instance == null)
        {
            return;
        }

        // Residents are never rebuilt in build or remodeling mode.
        if (TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.BUILD
            || TownMaster.Instance.GetMode() == TownMaster.TOWN_MODE.REMODELING)
        {
            return;
        }

        // 지도위에 보이는 악세서리 캐릭터(들)이 우선 순위.
        //--==  데이터 갱신할 때도 호출됨으로 일단 지우고 봄.
        if (ResidentParentOBJ != null)
        {
            // Every child resident except Shilia is released from its pathfinding node, removed
            // from ResidentList and destroyed. Because Destroy is deferred, the loop still sees
            // all the children.
            Transform[] currentResidents = new Transform[ResidentParentOBJ.transform.childCount];
            for (int ii = 0; ii < ResidentParentOBJ.transform.childCount; ii++)
            {
                currentResidents[ii] = ResidentParentOBJ.transform.GetChild(ii);
                Resident currentResident = currentResidents[ii].GetComponent<Resident>();

                if (currentResident == mResidentShilia)
                {
                    continue;
                }

                if (currentResident != null)
                {
                    currentResident.ClearNode();
                }

                ResidentList.Remove(currentResident.gameObject);
                Destroy(currentResidents[ii].gameObject);
            }

            //-- 빌더컨트롤러가 안 쓰인다고 해서 interval이냐, 현재 빌딩 있는 것.
            //-- 빌딩자체의 BuildState에 따라서 active하게 두면 될듯.
            if (BuilderController.Instance != null)
            {
                BuilderController.Instance.WorkingBuilderCount = 0;
            }

            // Numbering restarts from what is left in ResidentList; for example, it starts at 1
            // when only Shilia remains.
            ResidentCount = ResidentList.Count;
        }

        //-- 내 영웅들 표시.

        WD_Struct.HeroTeamInfo heroTeamCount = UserDataManager.Instance.GetTeamHero(SelectedTeamIndex);
        if (heroTeamCount != null)
        {
            for (int ii = 0; ii < heroTeamCount.m_kHeroList.elementVector.Count; ii++)
            {
                HeroInfo heroInfo = UserDataManager.Instance.GetHeroInfoByDBKey(heroTeamCount.m_kHeroList.elementVector[ii]);
                if (heroInfo == null)
                {
                    continue;
                }

                //-- 해당 DBKey로 제단의 DBKey를 가져옴.
                if ((UserDataManager.Instance.MyBuildingList == null) || (UserDataManager.Instance.GetAltarDBKeyFromHeroDBKey(heroInfo.m_nUnitDBKey) > 0))
                {
                    continue;
                }

                // A hero whose unit table index already has a resident is not spawned again, so
                // two heroes that share a unit index produce one resident.
                bool isAbleCreate = true;
                for (int jj = 0; jj < ResidentList.Count; jj++)
                {
                    if (ResidentList[jj] == null)
                        continue;
                    //-- 따로 심은 것 말고 지도에 배정된 것.
                    if (ResidentList[jj].GetComponent<Resident>().TableIndex == heroInfo.m_nUnitIndex)
                    {
                        isAbleCreate = false;
                    }
                }

                if (isAbleCreate)
                {
                    Resident resident = UnitManager.Instance.InstantiateUnitForResident(heroInfo.m_nUnitIndex, 1);
                    if (resident == null)
                    {
                        continue;
                    }
                    
                    resident.UniqueKey = heroInfo.m_nUnitDBKey;

                    resident.gameObject.name = "Resident (" + ResidentCount + ")";
                    resident.gameObject.transform.parent = ResidentParentOBJ.transform;
                    Vector3 spawnWorldPosition = Vector3.zero;
                    // Fills spawnWorldPosition through the ref argument with a random free
                    // position of size 1.
                    _tileLayerHelper.GetRandomEmptyPos(1f, ref spawnWorldPosition, false, false, false, false, false);

                    resident.transform.position = spawnWorldPosition;
                    resident.transform.localEulerAngles = new Vector3(0, 180, 0);
                    Pathfinder.Instance.EnterNode(spawnWorldPosition, resident);

                    ResidentList.Add(resident.gameObject);
                    ResidentCount++;
                }
            }
        }

        // With a ResidentPrefab assigned, the method returns early if a resident with the fixed
        // table index below already exists under the parent; this also skips the builder NPC
        // coroutine and GetCityhall. Otherwise it calls MakeShilia.
        if (ResidentPrefab != null)
        {
            bool isCreateCurrentResidentForAccessaryCharacter = false;

            Transform[] currentResidents = new Transform[ResidentParentOBJ.transform.childCount];
            for (int ii = 0; ii < ResidentParentOBJ.transform.childCount; ii++)
            {
                currentResidents[ii] = ResidentParentOBJ.transform.GetChild(ii);
                if (currentResidents[ii].GetComponent<Resident>() != null && currentResidents[ii].GetComponent<Resident>().TableIndex == 10900001)
                    isCreateCurrentResidentForAccessaryCharacter = true;
            }

            if (isCreateCurrentResidentForAccessaryCharacter)
            {
                return;
            }
            else
            {
                Vector3 spawnWorldPosition = new Vector3(0.0f, 0.0f, 0.0f);
                Transform[] obstacles = new Transform[MainBuilder._obstacleGroup.transform.childCount];;
                for (int ii = 0; ii < MainBuilder._obstacleGroup.transform.childCount; ii++)
                {
                    obstacles[ii] = MainBuilder._obstacleGroup.transform.GetChild(ii);
                    if (obstacles[ii].GetComponent<CityHallBuilding>() != null)
                        spawnWorldPosition = obstacles[ii].transform.position;
                }

                MakeShilia();
            }
        }

        // Started by name, so StopCoroutine("CreateBuilderNPC") can stop it. It runs after the
        // resident rebuild above.
        StartCoroutine("CreateBuilderNPC");

        GetCityhall();
    }

    IEnumerator CreateBuilderNPC()
    {
        // After a 0.5-second wait, each non-null UpdateBuildings entry that is in the build or
        // upgrade state gets one MakeNPC_Dabi call.
        yield return new WaitForSeconds(0.5f);

        for (int ii = 0; ii < EntityMaster.Instance.UpdateBuildings.size; ii++ )
        {
            DefaultBuilding defaultBuilding = EntityMaster.Instance.UpdateBuildings[ii];
            if( defaultBuilding == null ) continue;

            if ((defaultBuilding.BuildingState == BUILDING_STATE.BS_BUILD)
                || (defaultBuilding.BuildingState == BUILDING_STATE.BS_UPGRADE))
            {
                MakeNPC_Dabi(defaultBuilding);
            }
        }
    } // end CreateBuilderNPC


}
