/*
 * Runs one crystal temple buff production at a time, kept in step with the server. ReqProductBuff
 * sends the start request; its ACK puts the building in BS_DEVELOP, stores the returned buff as
 * the only entry of _ProductingList, and CheckProductList starts a realtime countdown that
 * LateUpdate watches. When the countdown reaches zero, ReqCompleteProductBuff asks the server to
 * finish the buff, while ReqCancelProductBuff ends it early. Each ACK updates user currencies or
 * the active buff list, the progress bar, the view controller and the floating notice icon, which
 * OnBuildingNotice shows only while the building is idle and no tutorial is playing.
 */
using System;
using EntitySystem;
using UnityEngine;

using ReaL;


public class CrystalTempleBuilding : DefaultBuilding
{
    public ProductBehavior ProductBehavior;

    /// <summary>
    /// Holds at most one entry, because every writer clears it before adding. Its first element
    /// drives the countdown and the progress bar.
    /// </summary>
    public WD_Struct.RegisterBuffList _ProductingList = new WD_Struct.RegisterBuffList();

    /// <summary>
    /// Optional view. Every use is null-checked, so server replies still update the building when
    /// no view is open.
    /// </summary>
    public CrystalTempleViewController _CrystalTempleViewController;

    /// <summary>
    /// True while the LateUpdate countdown is armed. CheckProductList sets it; it is cleared before
    /// the completion request and on cancel.
    /// </summary>
    public bool IsReady;
    /// <summary>
    /// Remaining seconds reported by the server when the countdown started.
    /// </summary>
    public float Seconds;
    /// <summary>
    /// Seconds minus the realtime elapsed since _startTime, recomputed every LateUpdate.
    /// </summary>
    public float NowRemainTime;
    /// <summary>
    /// Time.realtimeSinceStartup when the countdown started, so the countdown is not scaled by
    /// Time.timeScale.
    /// </summary>
    public float _startTime;
    public float SliderCountTotal;
    public float SliderCountNow;

    public GameObject BuildingNoticePrefab;
    public string BuildingNoticePrefab_path;

    public GameObject BuildingNoticeInst;
    public string BuildingNoticeInst_path;

    private float fUpdateInterval = 1f;

    /// <summary>
    /// Loads the notice prefab from its path when it is not assigned. If that yields nothing, a
    /// second load from BuildingNoticeInst_path is tried, still into BuildingNoticePrefab.
    /// ProductBehavior is then registered with the base.
    /// </summary>
    protected override void Awake2()
    {
        base.Awake2();

        if (BuildingNoticePrefab == null)
        {
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticePrefab_path) as GameObject;
        }

        if (BuildingNoticePrefab == null)
        {
            BuildingNoticePrefab = BundleResources.Load(BuildingNoticeInst_path) as GameObject;
        }

        AddBehavior(ProductBehavior);
    }
    /// <summary>
    /// Shows or removes the notice once at start, based on the current state.
    /// </summary>
    protected override void Start2()
    {
        base.Start2();

        OnBuildingNotice();
    }

    /// <summary>
    /// Callers invoke this after each BuildingState change in this class so the notice follows the
    /// state: it is present only when the building is idle outside tutorials and destroyed
    /// otherwise.
    /// </summary>
    public void OnBuildingNotice()
    {
        if (BuildingState == WD_Define.BUILDING_STATE.BS_IDLE && !GlobalData.Instance.IsTutorialPlaying)
        {
            MakeBuildingNotice();
        }
        else
        {
            if (BuildingNoticeInst != null)
            {
                // This field only holds the scene instance created by MakeBuildingNotice.
                Destroy(BuildingNoticeInst);
            }
        }
    }

    /// <summary>
    /// Does nothing when the prefab failed to load or a notice already exists. The prefab must
    /// carry FollowTarget, because that component is used without a check. The town camera serves
    /// as both the from and to camera of FollowTarget. The instance is stored and parented under
    /// TownMaster's BuildingIcons only after a BuildingNoticeIconView is found on it.
    /// </summary>
    public void MakeBuildingNotice()
    {
        if (BuildingNoticePrefab != null && BuildingNoticeInst == null)
        {
            GameObject uiObj = Instantiate(BuildingNoticePrefab, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            FollowTarget follow = uiObj.GetComponent<FollowTarget>();
            follow.TargetTransform = this.transform;
            follow.FromCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
            follow.ToCamera = TownMaster.Instance._BuildController.CameraController.TargetCamera;
            BuildingNoticeIconView _BuildingNoticeIconView = uiObj.GetComponent<BuildingNoticeIconView>();
            if (_BuildingNoticeIconView == null)
            {
                return;
            }

            _BuildingNoticeIconView.SetCrystalTemple();

            BuildingNoticeInst = uiObj;

            BuildingNoticeInst.transform.parent = TownMaster.Instance.BuildingIcons;
        }
    }

    /// <summary>
    /// Restores a production from saved building data, but only when the building is in BS_DEVELOP
    /// and has a nonzero DBKey. The saved object index becomes the buff index, and the remaining
    /// build seconds become the remaining time. If that time is already zero or less, completion is
    /// requested immediately and no countdown starts; otherwise CheckProductList arms the
    /// countdown.
    /// </summary>
    public void DevelopStart(WD_Struct.BuildingInfo BuildingInfo)
    {
        if (BuildingState == WD_Define.BUILDING_STATE.BS_DEVELOP && DBKey != 0)
        {
            WD_Struct.RegisterBuffInfo kInfo = new WD_Struct.RegisterBuffInfo();
            kInfo.m_nBuffIndex = BuildingInfo.m_nObjectIndex;
            kInfo.m_dwRemainSec = BuildingInfo.m_nRemainBuildSec;

            _ProductingList.elementVector.Clear();
            _ProductingList.elementVector.Add(kInfo);

            if (_ProductingList.elementVector.Count > 0)
            {
                foreach (WD_Struct.RegisterBuffInfo element in _ProductingList.elementVector)
                {
                    if (element.m_dwRemainSec <= 0)
                    {
                        ReqCompleteProductBuff(GlobalData.Instance.m_MyDBKey);
                        return;
                    }
                }
            }

            CheckProductList();
        }
    }

    /// <summary>
    /// Example: with Seconds 300 and _startTime 1000, at realtime 1120 NowRemainTime is 180.
    /// IsReady is cleared before the completion request so the request is sent once per armed
    /// countdown.
    /// </summary>
    void LateUpdate()
    {
        if (IsReady)
        {
            NowRemainTime = Seconds - (Time.realtimeSinceStartup - _startTime);

            if (NowRemainTime <= 0)
            {
                IsReady = false;

                ReqCompleteProductBuff(UserDataManager.Instance.MyBaseInfo.m_nUserDBKey);
            }

            // SliderCountNow mirrors the remaining time and can go below zero on the final frame.
            SliderCountNow = NowRemainTime;
        }
    }

    /// <summary>
    /// Resets the product bar, fills it with the buff's sprite and atlas from the buff table plus
    /// the remaining seconds, and starts it running.
    /// </summary>
    public void OnRewardProgressBar(WD_Struct.RegisterBuffInfo _Buff)
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();
            ProductBehavior.SettingReward(TableManager.GetBuffBase(_Buff.m_nBuffIndex).SpriteName, TableManager.GetBuffBase(_Buff.m_nBuffIndex).AtlasName, _Buff.m_dwRemainSec);
            ProductBehavior.StartReward();
        }
    }

    /// <summary>
    /// Uses the same setup as OnRewardProgressBar but goes through the stopped-bar path, ending in
    /// the ready state instead of starting the bar.
    /// </summary>
    public void OnReadyRewardProgressBar(WD_Struct.RegisterBuffInfo _Buff)
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.InitReward();
            var buffInfo = TableManager.GetBuffBase(_Buff.m_nBuffIndex);
            ProductBehavior.SettingStopReward(TableManager.GetBuffBase(_Buff.m_nBuffIndex).SpriteName, TableManager.GetBuffBase(_Buff.m_nBuffIndex).AtlasName, _Buff.m_dwRemainSec);
            ProductBehavior.OnReadyReward();
        }
    }


    /// <summary>
    /// Marks the bar finished; CheckProductList calls this when the list is empty.
    /// </summary>
    public void OffRewardProgressBar()
    {
        if (ProductBehavior != null)
        {
            ProductBehavior.OnFinishedReward();
        }
    }

    /// <summary>
    /// Only hands the current list to the view; unlike CheckProductList, it leaves the countdown
    /// alone.
    /// </summary>
    public void CheckAlreadyProductList()
    {
        if (_ProductingList == null)
        {
            return;
        }

        if (_CrystalTempleViewController != null)
        {
            _CrystalTempleViewController.SettingProductingList(_ProductingList);
        }
    }

    /// <summary>
    /// Arms the countdown from the first entry only and leaves the loop after it; an empty list
    /// instead finishes the progress bar. When present, the view is given the list in both cases. A
    /// null list returns before the view is touched.
    /// </summary>
    public void CheckProductList()
    {
        if (_ProductingList == null)
        {
            return;
        }

        if (_ProductingList.elementVector.Count > 0)
        {
            foreach (WD_Struct.RegisterBuffInfo element in _ProductingList.elementVector)
            {
                TBL.WD_Buff.BuffProduction.Values _BuffProduction = TableManager.GetBuffProduction(element.m_nBuffIndex);
                Seconds = element.m_dwRemainSec;
                IsReady = true;
                OnRewardProgressBar(element);
                _startTime = Time.realtimeSinceStartup;
                break;
            }
        }
        else
        {
            OffRewardProgressBar();
        }

        if (_CrystalTempleViewController != null)
        {
            _CrystalTempleViewController.SettingProductingList(_ProductingList);
        }
    }

    /// <summary>
    /// Starts a buff on the server. IsRequestOK stays false from send until an ACK or NAK arrives.
    /// The error handler also sets IsRequestOK back to true after a network error.
    /// </summary>
    public void ReqProductBuff(long UserDBKey, int BuffIndex)
    {
        // The three handlers are declared first and handed to AsyncProcess together. The send
        // handler receives the receive handler and passes it to Send, so the reply is routed back
        // to it.
        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process receive_proc = null;
        AsyncSocketBase.Error_Process err_proc = null;

        send_proc = new AsyncSocketBase.Send_Process
        (
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolTown.CGS_REGISTER_BUFF_REQ req = WD_ProtocolTown.CGS_REGISTER_BUFF_REQ.CreateInstance();
                req.m_nBuffIndex = BuffIndex;

                if (_CrystalTempleViewController != null)
                {
                    _CrystalTempleViewController.IsRequestOK = false;
                }

                AsyncSocket.Instance.Send(req, recv_proc);
            }
        );

        receive_proc = new AsyncSocketBase.Recv_Process
        (
            delegate(System.Object protocol)
            {
                Protocol p = (Protocol)protocol;
                // Replies are told apart by repository_id. ACK and NAK are checked separately, and
                // any other id is ignored.
                if (p.repository_id() == "WD_ProtocolTown.GSC_REGISTER_BUFF_ACK")
                {
                    WD_ProtocolTown.GSC_REGISTER_BUFF_ACK ack = p as WD_ProtocolTown.GSC_REGISTER_BUFF_ACK;

                    WD_Struct.UserDataInfo kUserData = UserDataManager.Instance.GetUserData();

                    // The totals returned by the server replace the local gold, mana stone and
                    // cash values.
                    UserDataManager.Instance.SetGold(ack.m_kUserPoint.m_nTotalGold, false);
                    UserDataManager.Instance.SetManaStone(ack.m_kUserPoint.m_nTotalMana, false);
                    UserDataManager.Instance.SetCash(ack.m_kUserPoint.m_nTotalCashPoint, false);

                    string msg = "BuffIndex[" + BuffIndex.ToString() + "]";
                    PjwdLogUtility.AssetVariance(kUserData, NFreeLogAsset.AssetVarianceType.CrystalTempleBuff_Start, msg);

                    TownMaster.Instance.TownMainView.UserDataSetting();

                    // The state changes to BS_DEVELOP before OnBuildingNotice so the notice is
                    // removed while the buff is in production.
                    BuildingState = WD_Define.BUILDING_STATE.BS_DEVELOP;

                    OnBuildingNotice();

                    // The server's record replaces the list, and CheckProductList starts the
                    // countdown from its remaining seconds.
                    _ProductingList.elementVector.Clear();
                    _ProductingList.elementVector.Add(ack.m_kInfo);

                    CheckProductList();

                    // Town buffs are cleared here and rebuilt by UpdateBuff a few steps later.
                    TownBuffManager.Instance.ClearOriginTownBuff();

                    if (_CrystalTempleViewController != null)
                    {
                        _CrystalTempleViewController.UserDataSetting();
                        _CrystalTempleViewController.IsRequestOK = true;
                    }

                    TownBuffManager.Instance.UpdateBuff();

                    if (_CrystalTempleViewController != null)
                    {
                        _CrystalTempleViewController.UpdateProductBuffViewList();
                    }
                }

                if (p.repository_id() == "WD_ProtocolTown.GSC_REGISTER_BUFF_NAK")
                {
                    WD_ProtocolTown.GSC_REGISTER_BUFF_NAK nak = p as WD_ProtocolTown.GSC_REGISTER_BUFF_NAK;

                    // A refused start only shows the warning; the building state and the list stay
                    // unchanged.
                    TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolTown");

                    if (_CrystalTempleViewController != null)
                    {
                        _CrystalTempleViewController.IsRequestOK = true;
                    }
                }
            }
        );

        err_proc = new AsyncSocketBase.Error_Process
        (
            delegate(System.Exception error)
            {
                if (_CrystalTempleViewController != null)
                {
                    _CrystalTempleViewController.IsRequestOK = true;
                }
                return;
            }
        );

        AsyncSocket.Instance.AsyncProcess
        (
            send_proc,
            receive_proc,
            err_proc
        );
    }

    /// <summary>
    /// The request is sent only from the town scene, and the reply is dropped if the player has
    /// left town by the time it arrives. SlotNumber is used only in the asset log message.
    /// </summary>
    public void ReqCancelProductBuff(long UserDBKey, int SlotNumber)
    {
        if (GlobalData.Instance.mSceneType != eSceneType.TOWN)
        {
            return;
        }
        if (GlobalData.Instance.IsTownScene == false)
        {
            return;
        }

        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process receive_proc = null;
        AsyncSocketBase.Error_Process err_proc = null;

        send_proc = new AsyncSocketBase.Send_Process
        (
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolTown.CGS_CANCEL_BUFF_REQ req = 
                    WD_ProtocolTown.CGS_CANCEL_BUFF_REQ.
                        CreateInstance();

                AsyncSocket.Instance.Send(req, recv_proc);
            }
        );

        receive_proc = new AsyncSocketBase.Recv_Process
        (
            delegate(System.Object protocol)
            {
                if (GlobalData.Instance.mSceneType != eSceneType.TOWN)
                {
                    return;
                }
                if (GlobalData.Instance.IsTownScene == false)
                {
                    return;
                }

                Protocol p = (Protocol)protocol;
                if (p.repository_id() == "WD_ProtocolTown.GSC_CANCEL_BUFF_ACK")
                {
                    WD_ProtocolTown.GSC_CANCEL_BUFF_ACK ack = p as WD_ProtocolTown.GSC_CANCEL_BUFF_ACK;

                    // Disarming IsReady first stops LateUpdate from requesting completion of the
                    // cancelled buff.
                    IsReady = false;
                    OffRewardProgressBar();

                    WD_Struct.UserDataInfo kUserData = UserDataManager.Instance.GetUserData();

                    UserDataManager.Instance.SetGold(ack.m_kUserPoint.m_nTotalGold, false);
                    UserDataManager.Instance.SetManaStone(ack.m_kUserPoint.m_nTotalMana, false);
                    UserDataManager.Instance.SetCash(ack.m_kUserPoint.m_nTotalCashPoint, false);

                    string msg = "SlotNumber[" + SlotNumber.ToString() + "]";
                    PjwdLogUtility.AssetVariance(kUserData, NFreeLogAsset.AssetVarianceType.CrystalTempleBuff_Cancel, msg);

                    TownMaster.Instance.TownMainView.UserDataSetting();

                    // Back to idle, so OnBuildingNotice restores the notice; the emptied list
                    // makes CheckProductList finish the progress bar.
                    BuildingState = WD_Define.BUILDING_STATE.BS_IDLE;
                    OnBuildingNotice();

                    _ProductingList.elementVector.Clear();
                    CheckProductList();

                    TownBuffManager.Instance.ClearOriginTownBuff();

                    // On this path, town buffs are rebuilt only when a view controller is present.
                    if (_CrystalTempleViewController != null)
                    {
                        _CrystalTempleViewController.UserDataSetting();
                        _CrystalTempleViewController.IsRequestOK = true;

                        TownBuffManager.Instance.UpdateBuff();
                        _CrystalTempleViewController.UpdateProductBuffViewList();
                    }
                }

                if (p.repository_id() == "WD_ProtocolTown.GSC_CANCEL_BUFF_NAK")
                {
                    WD_ProtocolTown.GSC_CANCEL_BUFF_NAK nak = p as WD_ProtocolTown.GSC_CANCEL_BUFF_NAK;

                    if (TownMaster.Instance != null)
                    {
                        TownMaster.Instance.DetectTownError(nak.m_wErrorCode, "WD_ProtocolTown");
                    }

                    if (_CrystalTempleViewController != null)
                    {
                        _CrystalTempleViewController.IsRequestOK = true;
                    }
                }
            }
        );

        // Network errors on cancel leave all building and view state as they were.
        err_proc = new AsyncSocketBase.Error_Process
        (
            delegate(System.Exception error)
            {
                return;
            }
        );

        AsyncSocket.Instance.AsyncProcess
        (
            send_proc,
            receive_proc,
            err_proc
        );
    }

    /// <summary>
    /// Asks the server to finish the running buff; as with cancel, it applies only in the town
    /// scene, checked on both send and receive.
    /// </summary>
    public void ReqCompleteProductBuff(long UserDBKey)
    {
        if (GlobalData.Instance.mSceneType != eSceneType.TOWN)
        {
            return;
        }
        if (GlobalData.Instance.IsTownScene == false)
        {
            return;
        }

        AsyncSocketBase.Send_Process send_proc = null;
        AsyncSocketBase.Recv_Process receive_proc = null;
        AsyncSocketBase.Error_Process err_proc = null;

        send_proc = new AsyncSocketBase.Send_Process
        (
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ req = WD_ProtocolTown.CGS_COMPLETE_BUFF_REQ.CreateInstance();

                AsyncSocket.Instance.Send(req, recv_proc);
            }
        );

        receive_proc = new AsyncSocketBase.Recv_Process
        (
            delegate(System.Object protocol)
            {
                if (GlobalData.Instance.mSceneType != eSceneType.TOWN)
                {
                    return;
                }
                if (GlobalData.Instance.IsTownScene == false)
                {
                    return;
                }

                Protocol p = (Protocol)protocol;
                if (p.repository_id() == "WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK")
                {
                    WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK ack = p as WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK;

                    // The idle state and an empty list stop the countdown and finish the bar
                    // before the active buff is replaced.
                    BuildingState = WD_Define.BUILDING_STATE.BS_IDLE;

                    _ProductingList.elementVector.Clear();
                    CheckProductList();

                    TownBuffManager.Instance.ClearOriginTownBuff();

                    // The completed buff becomes the only entry in the user's active buff list;
                    // CheckNowActiveBuff and UpdateBuff then apply it.
                    UserDataManager.Instance.MyBuffList.elementVector.Clear();
                    UserDataManager.Instance.MyBuffList.elementVector.Add(ack.m_kInfo);

                    TownMaster.Instance.TownMenuView.CheckNowActiveBuff();

                    TownBuffManager.Instance.UpdateBuff();

                    if (_CrystalTempleViewController != null)
                    {
                        _CrystalTempleViewController.UpdateProductBuffViewList();
                    }

                    OnBuildingNotice();
                    // Counts one buff of this index toward QT_BUFF_AMOUNT quest conditions.
                    QuestManager.Instance.CheckAllQuestCondition(WD_Define.QUEST_CONDITION.QT_BUFF_AMOUNT, ack.m_kInfo.m_nBuffIndex, 1);
                }

                if (p.repository_id() == "WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK")
                {
                    WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK nak = p as WD_ProtocolTown.GSC_COMPLETE_BUFF_NAK;

                    if (TownMaster.Instance != null)
                    {
                        // A refused completion only shows a warning; nothing here re-arms the
                        // countdown, so LateUpdate does not send the request again.
                        TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolTown");
                    }
                }
            }
        );

        err_proc = new AsyncSocketBase.Error_Process
        (
            delegate(System.Exception error)
            {
                return;
            }
        );

        AsyncSocket.Instance.AsyncProcess
        (
            send_proc,
            receive_proc,
            err_proc
        );
    }
}
