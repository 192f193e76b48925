/*
 * Keeps one persistent component that counts down three server-given timers and turns them into
 * flags: when PVP battle closes, when it reopens, and when the single ranking reward can be
 * claimed. All three countdowns start from the same real-time moment taken in Awake, and Update
 * checks them only after Start has run. Each timer latches its flag once it reaches zero and is
 * never checked again. When the reward timer fires, or when CheckNowMaintenanceState is called, a
 * reward request goes to the server only if the Town scene is loaded, its TownMaster exists and
 * the reward has not been received yet.
 */
using UnityEngine;
using ReaL;
using WD_Define;
using WD_ProtocolCommunity;
using TBL;

public class AutoMaintenanceSystem : MonoBehaviour
{
    private bool IsStart;
    public float _startTime;
    public bool IsCanReceiveSingleRankingReward;
    public bool IsCanPVPBattle = true;

    /// <summary>
    /// Each timer has a latch flag, the seconds remaining as read from the user community data in
    /// Awake, and a live remaining value that can go below zero on the frame it expires and then
    /// stops updating.
    /// </summary>
    private bool IsBlockBattle; public float RemainTime_BlockBattle; public float NowRemainTime_BlockBattle;
    private bool IsOpenBattle; public float RemainTime_OpenBattle; public float NowRemainTime_OpenBattle;
    private bool IsReqSingleRankingReward; public float RemainTime_ReqSingleRankingReward; public float NowRemainTime_ReqSingleRankingReward;

    private static AsyncSocketBase.Send_Process abs;
    private static AsyncSocketBase.Error_Process abt;

    private static AutoMaintenanceSystem mInstance = null;
    /// <summary>
    /// Returns the known instance, else searches the scene, else instantiates the prefab from
    /// Resources and keeps it across scene loads.
    /// </summary>
    public static AutoMaintenanceSystem Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(AutoMaintenanceSystem)) as AutoMaintenanceSystem;

                if (mInstance == null)
                {
                    GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Global/AutoMaintenanceSystem"));
                    obj.name = "AutoMaintenanceSystem";
                    mInstance = obj.GetComponent<AutoMaintenanceSystem>();
                    DontDestroyOnLoad(mInstance.gameObject);
                }
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // The first instance survives scene loads; any later copy destroys its own GameObject so
        // only one keeps ticking.
        if (mInstance == null || mInstance == this)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        //타이머 초기세팅
        RemainTime_BlockBattle = UserDataManager.Instance.GetUserCommunity().m_nBattleCloseRemainSec;
        RemainTime_OpenBattle = UserDataManager.Instance.GetUserCommunity().m_nBattleOpenRemainSec;
        RemainTime_ReqSingleRankingReward = UserDataManager.Instance.GetUserCommunity().m_nBattleRankRemainSec;
        // Shared origin for all three countdowns; real time is used so Time.timeScale does not
        // slow or stop them.
        _startTime = Time.realtimeSinceStartup;
    }

    // Use this for initialization
    void Start()
    {
        IsStart = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Checks run block first, then open: if both reach zero on the same frame, the open check
        // runs last and PVP ends up allowed.
        if (IsStart)
        {
            if (!IsBlockBattle)
            {
                CheckBlockBattleTime();
            }

            if (!IsOpenBattle)
            {
                CheckOpenBattleTime();
            }

            if (!IsReqSingleRankingReward)
            {
                CheckReqSingleRankingRewardTime();
            }
        }
    }

    //점검이 유지중인지 체크.
    private void CheckBlockBattleTime()
    {
        // Example: 60 seconds remaining at Awake and 45 real seconds elapsed gives 15; once this
        // reaches zero, PVP is blocked.
        NowRemainTime_BlockBattle = RemainTime_BlockBattle - (Time.realtimeSinceStartup - _startTime);

        if (NowRemainTime_BlockBattle <= 0f)
        {
            IsBlockBattle = true;
            IsCanPVPBattle = false;
        }
    }

    //점검이 해제되었는지 체크.
    private void CheckOpenBattleTime()
    {
        NowRemainTime_OpenBattle = RemainTime_OpenBattle - (Time.realtimeSinceStartup - _startTime);

        if (NowRemainTime_OpenBattle <= 0f)
        {
            IsOpenBattle = true;
            IsCanPVPBattle = true;
        }
    }

    //싱글 랭킹보상을 받을 수 있는지 체크
    private void CheckReqSingleRankingRewardTime()
    {
        NowRemainTime_ReqSingleRankingReward = RemainTime_ReqSingleRankingReward - (Time.realtimeSinceStartup - _startTime);

        if (NowRemainTime_ReqSingleRankingReward <= 0f)
        {
            IsReqSingleRankingReward = true;
            IsCanReceiveSingleRankingReward = true;

            // If the scene is not Town at this moment, the request has to wait for a later
            // CheckNowMaintenanceState call, since this timer is not checked again.
            if (Application.loadedLevelName == "Town" && TownMaster.Instance != null && (!GlobalData.Instance.IsAlreadyGetSingleRankingReward))
            {
                TownMaster.Instance._PopupViewController.CloseAllPopup();
                ReqSingleRankingReward();
            }
        }
    }

    /// <summary>
    /// Recomputes PVP availability from the latched flags: blocked only when the close time has
    /// passed and the reopen time has not. It also retries the pending reward request under the
    /// same Town conditions as the timer.
    /// </summary>
    public void CheckNowMaintenanceState()
    {
        if (IsBlockBattle)
        {
            if (IsOpenBattle)
            {
                IsCanPVPBattle = true;
            }
            else
            {
                IsCanPVPBattle = false;
            }
        }
        else
        {
            IsCanPVPBattle = true;
        }

        if (IsCanReceiveSingleRankingReward && Application.loadedLevelName == "Town" && TownMaster.Instance != null && (!GlobalData.Instance.IsAlreadyGetSingleRankingReward))
        {
            TownMaster.Instance._PopupViewController.CloseAllPopup();
            ReqSingleRankingReward();
        }
    }

    private void ReqSingleRankingReward()
    {
        AsyncSocketBase.Send_Process async_send = null;
        AsyncSocketBase.Recv_Process async_recv = null;
        AsyncSocketBase.Error_Process async_error = null;

        //송신부
        async_send = (recv_proc) =>
        {
            CGS_RANKING_REWARD_REQ protocol = CGS_RANKING_REWARD_REQ.CreateInstance();
            if (Debug.isDebugBuild) { }
            AsyncSocket.Instance.Send((ReaL.Protocol)protocol, recv_proc);
        };

        //수신부
        async_recv = delegate(object protocol) //Susccess
        {
            ReaL.Protocol recv = (ReaL.Protocol)protocol;
            // Only the ranking reward acknowledgement is handled; any other protocol changes
            // nothing.
            if (recv.repository_id() == "WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK")
            {
                if (Debug.isDebugBuild) { }
                WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK gsc = recv as WD_ProtocolCommunity.GSC_RANKING_REWARD_ACK;

                // These flags are cleared before the result is checked, so a zero result still
                // ends the pending claim but leaves IsAlreadyGetSingleRankingReward unset.
                IsCanReceiveSingleRankingReward = false;
                GlobalData.Instance.isNeedBPRenewWindow = false;
                GlobalData.Instance.isExgistRankingReward = false;

                if (gsc.m_nResult == 0)
                {
                    return;
                }

                // Only single-ranking gifts are added; when there are several, the mailbox index
                // kept is the last one's.
                for (int i = 0; i < gsc.m_GiftList.elementVector.Count; i++)
                {
                    if (gsc.m_GiftList.elementVector[i].m_eGiftType == WD_Define.GIFT_TYPE.GIFT_SINGLE_RANKING)
                    {
                        UserDataManager.Instance.AddMyGiftList(gsc.m_GiftList.elementVector[i]);
                        GlobalData.Instance.RankingRewardMailBoxIndex   =   gsc.m_GiftList.elementVector[i].m_nMailBoxIndex;
                        GlobalData.Instance.isExgistRankingReward = true;
                    }
                }

                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance._PresentBoxViewController.CheckNewPresentBox();
                }

                // Before and after battle points are stored globally for the reward window, and
                // the current value also becomes the user's BP.
                GlobalData.Instance.RankingRewardPreBattlePoint = gsc.m_nPreBattlePoint;
                GlobalData.Instance.RankingRewardCurBattlePoint = gsc.m_nCurBattlePoint;

                UserDataManager.Instance.SetBP(gsc.m_nCurBattlePoint);

                // The reward window is shown only while TownMaster.Instance exists.
                if (TownMaster.Instance != null)
                {
                    TownMaster.Instance._RankingRewardWindowView.SettingInfoBPRenew();

                    TownMaster.Instance._RankingRewardWindowView.SettingInfoRankingReward(GlobalData.Instance.RankingRewardMailBoxIndex);

                    TownMaster.Instance._RankingRewardWindowView.OnBPRenewWindow();
                }

                // Marking the reward received stops both the timer path and
                // CheckNowMaintenanceState from requesting it again.
                GlobalData.Instance.IsAlreadyGetSingleRankingReward = true;
            }
        };

        //Error
        async_error = delegate(System.Exception error)
        {
            // The exception is only copied to a local; no flag changes, so a later
            // CheckNowMaintenanceState can request the reward again.
            System.Exception error_ = error;
        };

        // Hands the send, receive and error steps to AsyncSocket to run.
        AsyncSocket.Instance.AsyncProcess(async_send, async_recv, async_error);
    }
}
