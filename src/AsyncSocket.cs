/*
 * Game-server client built on AsyncSocketBase, kept as one persistent component. Received bytes
 * are appended in RecvPacket, then ProcessParsingPacket turns each complete packet into a protocol
 * and queues it with either the callback registered for its tag or a fallback that offers it to
 * the domain parsers in turn. FixedUpdate2 drives everything else each step: it reports
 * disconnects, flushes queued outgoing requests, sends keep-alive pings, shuts down when no ping
 * reply arrives by the deadline, and finally runs the queued callbacks. In this file mQueueFunc is
 * touched only under its lock, since the receive side adds to it while FixedUpdate2 drains it.
 * Sends first pass a platform reachability check that can force a disconnect.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using System.Net.Sockets;
using AsyncNetwork;

public class AsyncSocket : AsyncSocketBase
{
    /// <summary>
    /// When set, FixedUpdate2 returns before running any queued callbacks, so received protocols
    /// pile up in mQueueFunc; disconnect handling, send flushing and pings still run.
    /// </summary>
    public bool StopProcedure;
    /// <summary>
    /// Checked before the callback loop and again after each callback, so setting it from inside a
    /// callback stops the loop right after that callback and leaves later entries queued for the
    /// next step.
    /// </summary>
    public bool PassProcedure;

    /// <summary>
    /// Fallback parsers for protocols that arrive with no tag callback; the default handler built
    /// in ProcessParsingPacket tries them in a fixed order and stops at the first whose
    /// ProtocolParse returns true.
    /// </summary>
    WD_ProtocolBattleParser mParserBattle = new WD_ProtocolBattleParser();
    WD_ProtocolGuildParser mParserGuild = new WD_ProtocolGuildParser();
    WD_ProtocolSystemParser mParserSystem = new WD_ProtocolSystemParser();
    WD_ProtocolCommunityParser mParserCommunity = new WD_ProtocolCommunityParser();
    WD_ProtocolAuthParser mParserAuth = new WD_ProtocolAuthParser();
    WD_ProtocolTownParser mParserTown = new WD_ProtocolTownParser();

    /// <summary>
    /// Serves as the lock held while FixedUpdate2 runs the queued callbacks, and is cleared at the
    /// end of that loop.
    /// </summary>
    private List<byte> mNetPacketList = new List<byte>();
    static bool IsLoadProtocol = false;
    /// <summary>
    /// False until the first completed connect; while false, CheckNetworkUsableForSend lets every
    /// send through without a reachability check.
    /// </summary>
    public static bool IsCheckNetworkUsable = false;
    /// <summary>
    /// A ping goes out every 180 s. Each reply pushes the receive deadline one ping interval plus
    /// PingReceiveTimeout seconds ahead.
    /// </summary>
    public float SendPingPacketInterval = (60.0f * 3);
    /// <summary>
    /// Grace added on top of SendPingPacketInterval whenever the reply deadline is set; with the
    /// field defaults the deadline lies 180 + 5 = 185 s after the last reply or connect.
    /// </summary>
    public float PingReceiveTimeout = 5.0f;
    public float NetDisconnectTimeout = 15.0f;
    /// <summary>
    /// A future realtime moment after which CheckSendPing sends the next ping, not the time of the
    /// last send.
    /// </summary>
    float mPrevSendPingTime = 0f;
    /// <summary>
    /// Realtime deadline for the next ping reply; FixedUpdate2 shuts the connection down once it
    /// passes, and 0 switches the check off.
    /// </summary>
    float mPrevReceivePingTime = 0f;
    /// <summary>
    /// Realtime when the last ping left, used with the reply time to compute mPingTime.
    /// </summary>
    float mPingSendTime = 0.0f;
    float mPingTime = 0.0f;
    float mReceiveCheckTime = 0.0f;
    /// <summary>
    /// Realtime at which the app was paused; reset to 0 on each resume while connected.
    /// </summary>
    float mPauseTime = 0.0f;

    NetworkReachability mConnectedReach = NetworkReachability.NotReachable;
    NetworkReachability mCurrentReach = NetworkReachability.NotReachable;
    bool IsNetworkUnusable = false;
    List<CallBackPair> mTempQueueFunc = new List<CallBackPair>();
    /// <summary>
    /// Set by OnCompleteConnect and consumed once by FixedUpdate2, which then records the
    /// reachability at connect time into mConnectedReach.
    /// </summary>
    bool mCompleteConnected = false;
    private bool IsEnableToCreate = true;

    /// <summary>
    /// Unity calls this with true on pause and false on resume; a resume after more than 180 s of
    /// pause tears the session down and loads the login scene, e.g. paused at 100 s and resumed at
    /// 290 s gives 190 &gt; 180.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        // Nothing is recorded while disconnected, so a pause in that state is never timed.
        if (false == Instance.IsConnected())
            return;

        if (isPause)
        {
            mPauseTime = Time.realtimeSinceStartup;
        }
        else
        {
            if (Time.realtimeSinceStartup - mPauseTime > 180.0f)
            {
                if (null != ObjectManager.Instance)
                {
                    ObjectManager.Instance.SetServerWarnning(true);
                }
                if (null != SceneChangeMaster.Instance)
                {
                    SceneChangeMaster.Instance.InitTownScene();
                }
                // Clearing the disconnected callback first means FixedUpdate2 will not invoke it
                // for this shutdown, since this path does its own cleanup and scene change.
                Instance.disconnected = null;
                Instance.Shutdown(true, DisconnectReason.Client_Disconnect, false);
                GlobalData.Instance.IsReceiveCommunityPacket = false;
                GlobalData.Instance.IsBoobooCalculateStart = false;
                GlobalData.Instance.SetLoadingImageType(LoadingImageType.LOADING_QUICK);
                GuildSocket.Instance.ClearConnections(true);
                LevelLoadManager.LoadLevel("NewLogin");
            }

            mPauseTime = 0.0f;
        }

    }

    private static AsyncSocket mInstance = null;
    /// <summary>
    /// Lazy singleton accessor: returns null once isShuttingDown is set, otherwise reuses an
    /// instance already in the scene or, if none exists, registers the protocols and instantiates
    /// the NetworkClient prefab, which must carry an AsyncSocket component, keeping it across scene
    /// loads.
    /// </summary>
    public static AsyncSocket Instance
    {
        get
        {
            if (isShuttingDown)
            {
                return null;
            }

            if (mInstance == null)
            {
                mInstance = (AsyncSocket)FindObjectOfType(typeof(AsyncSocket));

                if (mInstance == null)
                {
                    if (false == IsLoadProtocol)
                    {
                        ProtocolAuth_Init.Init();
                        ProtocolSystem_Init.Init();
                        ProtocolBattle_Init.Init();
                        ProtocolTown_Init.Init();
                        ProtocolCommunity_Init.Init();
                        ProtocolShop_Init.Init();
                        ProtocolGuild_Init.Init();
                        ProtocolHero_Init.Init();
                    }

                    // Instantiating runs the new object's Awake, which finds mInstance still null
                    // and claims the singleton; the assignment below stores the same component.
                    GameObject ob = (GameObject)Instantiate(BundleResources.Load("Network/NetworkClient"));
                    ob.name = "NetworkClient";
                    mInstance = ob.GetComponent<AsyncSocket>();

                    DontDestroyOnLoad(ob);
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Resets reachability state and applies the encryption settings to packets, then either keeps
    /// this object as the singleton or destroys it when another instance already holds the role.
    /// </summary>
    void Awake()
    {
        mConnectedReach = NetworkReachability.NotReachable;
        mCurrentReach = NetworkReachability.NotReachable;

        ReaL.Packet.SetEncrypt(mEncryptType, EncryptKey);

        if (mInstance == null || mInstance == this)
        {
            if (false == IsLoadProtocol)
            {
                ProtocolAuth_Init.Init();
                ProtocolSystem_Init.Init();
                ProtocolBattle_Init.Init();
                ProtocolTown_Init.Init();
                ProtocolCommunity_Init.Init();
                ProtocolShop_Init.Init();
                ProtocolGuild_Init.Init();
                ProtocolHero_Init.Init();
            }

            mInstance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second NetworkClient, such as one placed in a newly loaded scene, removes itself
            // so only the first survives.
            Destroy(gameObject);
        }
    }

    protected override void Awake2()
    {
        base.Awake2();

        // The first ping is delayed by one full interval from now.
        mPrevSendPingTime = Time.realtimeSinceStartup + SendPingPacketInterval;
    }

    //! Check Send Ping
    void CheckSendPing()
    {
        // Called from FixedUpdate2 only while the state is NetConnected; both the logical
        // connection and the raw socket must be up before a ping goes out.
        if (false == IsConnected()) return;

        if (null == mSocket || false == mSocket.Connected)
            return;

        if (Time.realtimeSinceStartup > mPrevSendPingTime)
        {
            // The next ping time is moved ahead before sending, so the ping is not attempted again
            // on every step while this one is outstanding.
            mPrevSendPingTime = Time.realtimeSinceStartup + SendPingPacketInterval;
            RealSendPing();
        }
    }

    /// <summary>
    /// Returns the round-trip time in seconds of the last answered ping, or 0 before any reply has
    /// arrived.
    /// </summary>
    public float GetPingTime()
    {
        if (mPingTime == 0)
            return 0;

        return mPingTime;
    }

    /// <summary>
    /// After each scene load both deadlines are pushed ahead, so time spent loading does not count
    /// toward a ping timeout.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        SetPingReceiveTimeOut();
    }

    public void SetPingReceiveTimeOut()
    {
        // Also moves the base class's disconnect deadline mTryTimeForDisconnected seconds ahead.
        mDisconnectTime = Time.realtimeSinceStartup + mTryTimeForDisconnected;
        mPrevReceivePingTime = Time.realtimeSinceStartup + SendPingPacketInterval + PingReceiveTimeout;
    }

    /// <summary>
    /// Sends one CGS_PING_REQ through AsyncProcess with a reply handler that extends the receive
    /// deadline and records the round-trip time.
    /// </summary>
    void RealSendPing()
    {
        Send_Process ProcSend = null;
        Recv_Process ProcRecv = null;
        Error_Process ProcError = null;

        ProcSend = delegate(Recv_Process recv_proc)
        {
            WD_ProtocolSystem.CGS_PING_REQ Ping = WD_ProtocolSystem.CGS_PING_REQ.CreateInstance();
            // Stamped just before sending, so a ping sent at 100.00 and answered at 100.12 gives
            // mPingTime 0.12 s.
            mPingSendTime = Time.realtimeSinceStartup;
            Instance.Send(Ping, recv_proc);
        };

        ProcRecv = delegate(object protocol)
        {
            ReaL.Protocol Recv_Protocol = (ReaL.Protocol)protocol;

            // A reply of any other type leaves both the deadline and the ping time unchanged.
            WD_ProtocolSystem.CGS_PING_REQ Ping = Recv_Protocol as WD_ProtocolSystem.CGS_PING_REQ;
            if (null != Ping)
            {
                mPrevReceivePingTime = Time.realtimeSinceStartup + SendPingPacketInterval + PingReceiveTimeout;
                mPingTime = Time.realtimeSinceStartup - mPingSendTime;
            }
        };

        ProcError = delegate(Exception error)
        {
            Exception e = error;
        };

        Instance.AsyncProcess(ProcSend, ProcRecv, ProcError);
    }

    /// <summary>
    /// Extends the reply deadline with the same formula a ping reply uses, for callers that treat
    /// other traffic as proof of life.
    /// </summary>
    public void ProcessReceivePing()
    {
        mPrevReceivePingTime = Time.realtimeSinceStartup + SendPingPacketInterval + PingReceiveTimeout;
    }

    /// <summary>
    /// Runs under the mPacketBuffer lock, which RecvPacket also takes, so bytes are not appended
    /// while packets are being read out. Protocols are only queued here; their callbacks run later
    /// in FixedUpdate2.
    /// </summary>
    protected override void ProcessParsingPacket()
    {
        lock (mPacketBuffer)
        {
            try
            {
                ReaL.Packet iPacket = new ReaL.Packet();
                int nReadPos = 0;

                while (mPacketBuffer.readPacket(ref iPacket))
                {
                    nReadPos += iPacket.getPacketSize();

                    ReaL.Protocol Recv_Protocol = ReaL.ProtocolBroker.createProtocol(iPacket);
                    // A packet the broker cannot turn into a protocol is not queued; if a
                    // NewBattleMaster exists it is told a network error occurred.
                    if (null == Recv_Protocol)
                    {
                        if (null != NewBattleMaster.Instance)
                            NewBattleMaster.Instance.OnNetworkErrorOccured();
                    }
                    else
                    {
                        AsyncSocketBase.Recv_Process InPreset = GetTQ(Recv_Protocol.m_nTag);
                        CallBackPair QPair = new CallBackPair();
                        QPair.mArg = Recv_Protocol;
                        // Protocols without a tag callback get a fallback that offers them to the
                        // parsers in the order battle, guild, system, auth, town, community; the
                        // first that returns true ends the search, and one that no parser accepts
                        // is dropped.
                        if (null == InPreset)
                            InPreset = delegate(object RecvArg)
                            {
                                ReaL.Protocol iProtocol = (ReaL.Protocol)RecvArg;

                                if (mParserBattle.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }

                                if (mParserGuild.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }

                                if (mParserSystem.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }

                                if (mParserAuth.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }

                                if (mParserTown.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }

                                if (mParserTown.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }

                                if (mParserCommunity.ProtocolParse(iProtocol, this))
                                {
                                    return;
                                }
                            };

                        QPair.mCallbackFunc = InPreset;
                        lock (mQueueFunc)
                        {
                            mQueueFunc.Add(QPair);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception ends parsing for this call; it goes to the current mErrorProcess,
                // if any.
                if (null != mErrorProcess)
                {
                    mErrorProcess(e);
                }
                else
                {
                }
            }
        }
    }

    /// <summary>
    /// Only appends nRecvCount bytes from mBuffer to the packet buffer; turning them into protocols
    /// is left to ProcessParsingPacket.
    /// </summary>
    protected override void RecvPacket(int nRecvCount)
    {
        lock (mPacketBuffer)
        {
            mPacketBuffer.addBuffer(mBuffer, nRecvCount);
        }
    }

    public WD_ProtocolBattleParser GetBattleParser()
    {
        return mParserBattle;
    }

    protected override void OnCompleteConnect()
    {
        base.OnCompleteConnect();

        // The reply deadline starts counting from the moment of connection.
        mPrevReceivePingTime = Time.realtimeSinceStartup + SendPingPacketInterval + PingReceiveTimeout;

        IsCheckNetworkUsable = true;

        mCompleteConnected = true;

        ObjectManager.Instance.InitDisconnectedFromServer(false);
    }

    private void InitDisconnectFromServer()
    {
        ObjectManager.Instance.InitDisconnectedFromServer(false);
    }

    /// <summary>
    /// Per-step driver in a fixed order: record reachability after a connect, enforce the ping
    /// reply deadline, deliver a pending disconnect callback, flush queued sends and check for a
    /// due ping, then run queued receive callbacks.
    /// </summary>
    protected override void FixedUpdate2()
    {
        if (mCompleteConnected)
        {
            mConnectedReach = Application.internetReachability;
            mCurrentReach = mConnectedReach;
            mCompleteConnected = false;
        }

        mCurrentReach = Application.internetReachability;

        // The deadline is not enforced while a level is loading or the connection is down, and a
        // deadline of 0 means the check is off.
        if (false == Application.isLoadingLevel && IsConnected() && mPrevReceivePingTime > 0f)
        {
            // While the SDK manager is busy the deadline is pushed ahead on every step, so no
            // timeout fires until it finishes, and the full 185 s then counts from that point.
            if (false == SolriTroSDKManager.Instance.IsProcessing())
            {
                if (Time.realtimeSinceStartup > mPrevReceivePingTime)
                {
                    Shutdown(true, DisconnectReason.Network_Unusable, false);
                    // Resetting to 0 keeps this branch from firing again until OnCompleteConnect
                    // sets a new deadline; the early return also skips this step's callbacks.
                    mPrevReceivePingTime = 0f;
                    return;
                }
            }
            else
            {
                mPrevReceivePingTime = Time.realtimeSinceStartup + SendPingPacketInterval + PingReceiveTimeout;
            }
        }

        // A pending disconnect is reported here; then the pending error handler, if any, is called
        // once with a SOCKET exception and cleared.
        if (bDisconnectCallback && null != disconnected)
        {
            disconnected(eDisconnectReason);

            bDisconnectCallback = false;
            if (null != mErrorProcess)
            {
                try
                {
                    throw new Exception("SOCKET");
                }
                catch (System.Exception E)
                {
                    mErrorProcess(E);
                    mErrorProcess = null;
                }
            }
            else
                mErrorProcess = null;
        }

        if (mNetState == AsyncNetState.NetConnected)
        {
            // With mNetSendAfterAck set, queued requests are held while mPrevSendTag is nonzero;
            // otherwise the whole list is sent at once.
            if (false == mNetSendAfterAck || mPrevSendTag == 0)
            {
                for (int i = 0; i < mNetEventList.Count; ++i)
                {
                    NetEventQueue NetEv = mNetEventList[i];

                    // Each reply callback is registered under its tag before the send, so a reply
                    // can find it through GetTQ; mPrevSendTag ends up holding the tag of the last
                    // request in the list.
                    AddTQ(NetEv.mProtocol, NetEv.mRecvProcess);
                    mPrevSendTag = NetEv.mProtocol.m_nTag;
                    // A return of 0 from Send, which includes a failed reachability check, fires
                    // the pending error handler once and clears it.
                    if (Send(NetEv.mProtocol) == 0)
                    {
                        if (null != mErrorProcess)
                        {
                            try
                            {
                                throw new Exception("SOCKET");
                            }
                            catch (System.Exception E)
                            {
                                mErrorProcess(E);
                                mErrorProcess = null;
                            }
                        }
                        else
                            mErrorProcess = null;
                    }
                }

                // The list is cleared even if some sends failed, so failed requests are not
                // retried.
                mNetEventList.Clear();
            }

            CheckSendPing();
        }

        if (StopProcedure)
            return;

        // A snapshot is taken under the lock so callbacks run without holding mQueueFunc while the
        // receive side keeps queuing; entries added meanwhile wait for the next step.
        mTempQueueFunc.Clear();
        lock (mQueueFunc)
        {
            mTempQueueFunc.AddRange(mQueueFunc);
        }

        lock (mNetPacketList)
        {
            if (false == PassProcedure)
            {
                for (int i = 0; i < mTempQueueFunc.Count; i++)
                {
                    CallBackPair CallBack = mTempQueueFunc[i];

                    // The entry is removed before its callback runs, so one that throws is not run again.
                    lock (mQueueFunc)
                    {
                        mQueueFunc.Remove(CallBack);
                    }

                    if (null != CallBack.mCallbackFunc)
                    {
                        // Release builds catch and discard callback exceptions so later callbacks
                        // still run; debug builds let them propagate, which abandons the rest of
                        // the snapshot, and those entries stay queued.
                        if (false == Debug.isDebugBuild)
                        {
                            try
                            {
                                CallBack.mCallbackFunc(CallBack.mArg);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        else
                            CallBack.mCallbackFunc(CallBack.mArg);

                        // Running any callback clears mErrorProcess, so an error handler left from
                        // an earlier request does not outlive the next delivered reply.
                        mErrorProcess = null;
                    }

                    if (PassProcedure)
                        return;
                }
            }
            mNetPacketList.Clear();
        }
    }

    public bool IsInternetUsable()
    {
        return SolriTroUtils.IsNetworkUsable();
    }

    /// <summary>
    /// Every protocol sent through this override first passes CheckNetworkUsableForSend(true); when
    /// the network is judged unusable the socket is disconnected and 0 is returned without sending.
    /// </summary>
    public override int Send(ReaL.Protocol protocol)
    {
        if (false == CheckNetworkUsableForSend(true))
            return 0;

        return base.Send(protocol);
    }

    /// <summary>
    /// Returns true without checking when no instance exists yet, before the first connect, or on
    /// platforms other than Android, iPhone and the Windows editor; on those three it asks
    /// SolriTroUtils.IsNetworkUsable and, when that fails, disconnects if bNotUsableReconnect is
    /// true and returns false.
    /// </summary>
    public static bool CheckNetworkUsableForSend(bool bNotUsableReconnect)
    {
        if (null == mInstance)
            return true;

        if (false == IsCheckNetworkUsable)
            return true;

        if (RuntimePlatform.Android == Application.platform)
        {
            if (false == Instance.IsInternetUsable())
            {
                if (bNotUsableReconnect)
                    Instance.DoDisconnect();
                return false;
            }
            return true;
        }
		if(RuntimePlatform.IPhonePlayer == Application.platform)
		{
			if(false == Instance.IsInternetUsable())
			{
				if(bNotUsableReconnect)
					Instance.DoDisconnect();
				return false;
			}
			return true;
		}
        if (RuntimePlatform.WindowsEditor == Application.platform)
        {
            if (false == Instance.IsInternetUsable())
            {
                if (bNotUsableReconnect)
                    Instance.DoDisconnect();
                return false;
            }
            return true;
        }

        return true;
    }

    /// <summary>
    /// Forced disconnect: calls disconnected directly with Network_Unusable instead of through the
    /// bDisconnectCallback path in FixedUpdate2, fires and clears the pending error handler, then
    /// shuts down.
    /// </summary>
    public override void DoDisconnect()
    {
        if (null != disconnected)
        {
            disconnected(DisconnectReason.Network_Unusable);
        }

        if (null != mErrorProcess)
        {
            try
            {
                throw new Exception("SOCKET");
            }
            catch (System.Exception E)
            {
                mErrorProcess(E);
                mErrorProcess = null;
            }
        }
        else
            mErrorProcess = null;

        Shutdown(true, DisconnectReason.Network_Unusable, true);
    }

    //--------------------------------------------------------------------------
    //! Native callback functions
    //--------------------------------------------------------------------------



    //--------------------------------------------------------------------------
    //! Network is not reachable
    //--------------------------------------------------------------------------
    public void OnNetworkNotReachable(string szValue)
    {
        if (false == IsConnected())
            return;
        if (false == IsCheckNetworkUsable)
            return;
    }
    //--------------------------------------------------------------------------
    //! Connect through WiFi
    //--------------------------------------------------------------------------
    public void OnNetworkViaWiFi(string szValue)
    {
        if (false == IsConnected())
            return;
        if (false == IsCheckNetworkUsable)
            return;
    }

    //--------------------------------------------------------------------------
    //! Connect through carrier data network
    //--------------------------------------------------------------------------
    public void OnNetworkViaWWAN(string szValue)
    {
        if (false == IsConnected())
            return;
        if (false == IsCheckNetworkUsable)
            return;
    }
}
