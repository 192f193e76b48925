/*
 * Keeps stage keys refilling on a server-timed countdown. Each frame, Update compares the stored
 * key count with a global cap. Below the cap, it counts down the remaining seconds from the last
 * server reply and, at zero, asks the server to create a key. The reply and error handlers reset
 * both the remaining seconds and GlobalData.StageKeyStartTime, which restarts the countdown.
 * IsServerRequest blocks new sends while a request is pending.
 */
using System;
using System.Collections;
using ReaL;
using TBL;
using UnityEngine;
using WD_ProtocolTown;

public class StageKeyController : MonoBehaviour
{
    /// <summary>
    /// Set when the request is sent, and cleared by the ACK, NAK or error handler, and by
    /// InitGameView.
    /// </summary>
    private bool IsServerRequest;
    private static StageKeyController mInstance = null;
    public float NowRemainTime;
    /// <summary>
    /// Holds -1 until Start loads the global key cap.
    /// </summary>
    private short mGlobalValueKey = -1;

    private void Awake()
    {
        StageKeyController.mInstance = this;
    }

    private void Start()
    {
        this.mGlobalValueKey = (short) TableManager.GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_AUTOCREATKEY_COUNT).GlobalTypeValue;
    }

    public void InitGameView()
    {
        this.IsServerRequest = false;
    }

    /// <summary>
    /// Waits one real-time second by default, then calls ReqCreateKey again if the socket is still
    /// connected.
    /// </summary>
    private IEnumerator ReReqCreateKey()
    {
        yield return new WaitForSeconds(1f);
        if (AsyncSocket.Instance.IsConnected())
        {
            this.ReqCreateKey();
        }
    }

    /// <summary>
    /// Does nothing unless the socket is connected, the user is logged in and no request is
    /// pending. The three delegates are handed to AsyncProcess: one sends, one handles the reply
    /// and one handles errors.
    /// </summary>
    public void ReqCreateKey()
    {
        if (AsyncSocket.Instance.IsConnected())
        {
            if (!this.IsServerRequest)
            {
                if (GlobalData.Instance.IsLogin)
                {
                    AsyncSocketBase.Send_Process process = null;
                    AsyncSocketBase.Recv_Process process2 = null;
                    AsyncSocketBase.Error_Process process3 = null;
                    process = delegate (AsyncSocketBase.Recv_Process recv_proc) {
                        CGS_CREATE_KEY_REQ cg = CGS_CREATE_KEY_REQ.CreateInstance();
                        AsyncSocket.Instance.Send(cg, recv_proc);
                        this.IsServerRequest = true;
                    };
                    process2 = delegate (object protocol) {
                        Protocol protocol1 = (Protocol) protocol;
                        // Replies are told apart by their repository_id string, so one handler
                        // serves both the ACK and the NAK.
                        if (protocol1.repository_id() == "WD_ProtocolTown.GSC_CREATE_KEY_ACK")
                        {
                            GSC_CREATE_KEY_ACK gsc_create_key_ack = protocol1 as GSC_CREATE_KEY_ACK;
                            this.IsServerRequest = false;
                            // On ACK, the server's key count and remaining seconds are stored and
                            // the countdown restarts now. The mine and thief minigame start times
                            // are reset at the same moment.
                            UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount = gsc_create_key_ack.m_nKeyCount;
                            UserDataManager.Instance.MyCommunityInfo.m_nStageKeyRemainSec = gsc_create_key_ack.m_nRemainSec;
                            GlobalData.Instance.StageKeyStartTime = Time.realtimeSinceStartup;
                            GlobalData.Instance.MinigameMine_StartTime = Time.realtimeSinceStartup;
                            GlobalData.Instance.MinigameThief_StartTime = Time.realtimeSinceStartup;
                        }
                        if (protocol1.repository_id() == "WD_ProtocolTown.GSC_CREATE_KEY_NAK")
                        {
                            this.IsServerRequest = false;
                            // On NAK, the remaining time is set to 3 and the clock restarted, so
                            // Update tries again about three seconds later.
                            UserDataManager.Instance.MyCommunityInfo.m_nStageKeyRemainSec = 3;
                            GlobalData.Instance.StageKeyStartTime = Time.realtimeSinceStartup;
                        }
                    };
                    process3 = delegate (Exception error) {
                        // A failed request is treated like a NAK: the countdown restarts at 3
                        // seconds and the pending flag clears.
                        UserDataManager.Instance.MyCommunityInfo.m_nStageKeyRemainSec = 3;
                        GlobalData.Instance.StageKeyStartTime = Time.realtimeSinceStartup;
                        this.IsServerRequest = false;
                    };
                    AsyncSocket.Instance.AsyncProcess(process, process2, process3);
                }
            }
        }
    }

    private void Update()
    {
        if ((UserDataManager.Instance != null) && (UserDataManager.Instance.MyCommunityInfo != null))
        {
            // At or above the cap the countdown stops, and the world map gets 0 as the remaining
            // time.
            if (UserDataManager.Instance.MyCommunityInfo.m_nStageKeyCount >= this.mGlobalValueKey)
            {
                if (WorldMapUIViewController.Instance != null)
                {
                    WorldMapUIViewController.Instance.CheckStageKey(0);
                }
            }
            else
            {
                // The remaining time is the server's seconds minus the real time since the last
                // reply; for example, 60 minus 45 elapsed gives 15. Real time is not affected by
                // time scale.
                this.NowRemainTime = UserDataManager.Instance.MyCommunityInfo.m_nStageKeyRemainSec - (Time.realtimeSinceStartup - GlobalData.Instance.StageKeyStartTime);
                if (WorldMapUIViewController.Instance != null)
                {
                    // The cast truncates toward zero, so 14.7 is shown as 14.
                    WorldMapUIViewController.Instance.CheckStageKey((int) this.NowRemainTime);
                }
                if (this.NowRemainTime <= 0f)
                {
                    // This runs every frame while the time is at or below zero, and the pending
                    // flag decides whether a new send goes out.
                    this.ReqCreateKey();
                }
            }
        }
    }

    /// <summary>
    /// Null until a StageKeyController has run Awake; each later Awake replaces it.
    /// </summary>
    public static StageKeyController Instance
    {
        get
        {
            return StageKeyController.mInstance;
        }
    }
}
