/*
 * Chat-server client on AsyncSocketBase with a persistent singleton, queued outgoing requests and
 * queued receive callbacks run from FixedUpdate2. RecvPacket appends and parses in one step and
 * hands every protocol without a tag callback to a single chat parser. After a failed connect,
 * Update retries every RECONNECT_INTERVAL seconds until MaxTime has passed since the first
 * failure, then calls onFailureConnect. SettingChatServer stores the address, port and user id,
 * and SendChatToServer sends a chat message only while connected.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;
using UnityEngine;
using System.Net.Sockets;
using AsyncNetwork;


public class ChatSocket : AsyncSocketBase
{
    /// <summary>
    /// Seconds of failed reconnecting allowed, measured from the first failure of a retry run.
    /// </summary>
    float MaxTime = 15.0f;
    /// <summary>
    /// Time.time of the first failure in the current retry run; -1 means not yet stamped, and the
    /// next Update stamps it.
    /// </summary>
    float CurTime = 0.0f;

    /// <summary>
    /// Time.time of the last retry; it starts at 0, so if at least 3.5 s of game time have passed,
    /// the first Update after a failure retries at once.
    /// </summary>
    float PrevTryTime = 0.0f;
    /// <summary>
    /// Set by OnFailureConnect and cleared when the retry time runs out; Update does nothing while
    /// it is false.
    /// </summary>
    bool mReconnectUsable = false;
    public const float RECONNECT_INTERVAL = 3.5f;
    public delegate void Delegate_FailureConnect();
    public Delegate_FailureConnect onFailureConnect = null;

    private static bool mIsLoadProtocol = false;
    /// <summary>
    /// False until the first completed connect; while false, CheckNetworkUsableForSend skips the
    /// reachability check.
    /// </summary>
    private static bool mIsCheckNetworkUsable = false;

    private bool mCompleteConnected = false;
    private long mUserIdentity;
    private int mGuildIdentity;

    [System.NonSerialized]
    [HideInInspector]
    public bool mIsRegistered;

    private List<CallBackPair> mTempQueueFunc = new List<CallBackPair>();
    WD_ProtocolServerChatParser mParserServerChat = new WD_ProtocolServerChatParser();

    private static ChatSocket mInstance = null;
    /// <summary>
    /// Lazy singleton like the game socket's, but loads the ChatSocket prefab with Resources.Load;
    /// returns null once isShuttingDown is set.
    /// </summary>
    public static ChatSocket Instance
    {
        get
        {
            if (isShuttingDown)
                return null;

            if (null == mInstance)
            {
                mInstance = (ChatSocket)FindObjectOfType(typeof(ChatSocket));

                if (null == mInstance)
                {
                    GameObject ob = (GameObject)Instantiate(Resources.Load("Network/ChatSocket"));
                    ob.name = "ChatSocket";
                    mInstance = ob.GetComponent<ChatSocket>();
                    DontDestroyOnLoad(ob);
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Registers the chat protocols once per process, since the static flag is set here, then
    /// claims the singleton and survives scene loads; duplicate objects destroy themselves.
    /// </summary>
    void Awake()
    {
        if (mInstance == null || mInstance == this)
        {
            if (false == mIsLoadProtocol)
            {
                ProtocolServerChat_Init.Init();
                mIsLoadProtocol = true;
            }

            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Reconnect loop, active only after a failure and while not connected. E.g. first failure at
    /// t=10 with PrevTryTime 0: retries near 10, 13.5, 17, 20.5 and 24, and at 25 the elapsed 15 s
    /// reaches MaxTime and onFailureConnect fires.
    /// </summary>
    void Update()
    {
        if(false == mReconnectUsable)
            return;

        if(IsConnected())
            return;

        if (CurTime < 0.0f)
            CurTime = Time.time;

        // MaxTime is compared with the seconds elapsed since the first failed connect. From 15
        // s onward, the next Update reports failure and stops retrying.
        if (Time.time - CurTime >= MaxTime)
        {
            if(null != onFailureConnect)
                onFailureConnect();
            // Clearing the flag ends retrying; a later OnFailureConnect starts a fresh run with
            // CurTime reset.
            mReconnectUsable = false;
        }
        else if (Time.time - PrevTryTime >= RECONNECT_INTERVAL)
        {
            Connect();
            PrevTryTime = Time.time;
        }
    }

    /// <summary>
    /// Appends and parses under the mPacketBuffer lock in one step, queuing each protocol with its
    /// tag callback or a fallback to the chat parser; the callbacks still run later in
    /// FixedUpdate2.
    /// </summary>
    protected override void RecvPacket(int nRecvCount)
    {
        lock (mPacketBuffer)
        {
            mPacketBuffer.addBuffer(mBuffer, nRecvCount);

            ReaL.Packet iPacket = new ReaL.Packet();

            try
            {
                int nReadPos = 0;
                while (mPacketBuffer.readPacket(ref iPacket))
                {
                    nReadPos += iPacket.getPacketSize();

                    ReaL.Protocol Recv_Protocol = ReaL.ProtocolBroker.createProtocol(iPacket);
                    if (null == Recv_Protocol)
                    {
                        // A packet the broker cannot turn into a protocol is not queued; if a
                        // NewBattleMaster exists it is notified of a network error.
                        if (null != NewBattleMaster.Instance)
                            NewBattleMaster.Instance.OnNetworkErrorOccured();
                    }
                    else
                    {
                        AsyncSocketBase.Recv_Process InPreset = GetTQ(Recv_Protocol.m_nTag);
                        CallBackPair QPair = new CallBackPair();
                        QPair.mArg = Recv_Protocol;
                        // A protocol the chat parser does not accept is dropped.
                        if (null == InPreset)
                            InPreset = delegate(object RecvArg)
                            {
                                ReaL.Protocol iProtocol = (ReaL.Protocol)RecvArg;

                                if (mParserServerChat.ProtocolParse(iProtocol, this))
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

    protected override void OnCompleteConnect()
    {
        base.OnCompleteConnect();

        // Turns on reachability checks in CheckNetworkUsableForSend.
        mIsCheckNetworkUsable = true;

        mCompleteConnected = true;
    }

    /// <summary>
    /// Only the first failure of a run resets CurTime to -1, so failures from the retries
    /// themselves do not restart the 15 s window.
    /// </summary>
    protected override void OnFailureConnect()
    {
        base.OnFailureConnect();

        if (false == mReconnectUsable)
            CurTime = -1.0f;
        mReconnectUsable = true;
    }


    /// <summary>
    /// Same rules as the game socket's check, but keyed on this socket's own instance and flag.
    /// </summary>
    public static bool CheckNetworkUsableForSend(bool bNotUsableReconnect)
    {
        if (null == mInstance)
            return true;

        if (false == mIsCheckNetworkUsable)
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
    /// Drops requests that FixedUpdate2 has not flushed yet; their reply callbacks are never
    /// registered.
    /// </summary>
    public void ClearNetEventList()
    {
        mNetEventList.Clear();
    }


    public bool IsInternetUsable()
    {
        return SolriTroUtils.IsNetworkUsable();
    }


    /// <summary>
    /// Delivers a pending disconnect callback, flushes queued sends when connected, then runs every
    /// queued receive callback. Callback exceptions are not caught here, so one that throws ends
    /// the step and leaves the rest of the snapshot queued.
    /// </summary>
    protected override void FixedUpdate2()
    {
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
            // With mNetSendAfterAck set, queued requests are held while mPrevSendTag is nonzero.
            if (false == mNetSendAfterAck || mPrevSendTag == 0)
            {
                for (int i = 0; i < mNetEventList.Count; ++i)
                {
                    NetEventQueue NetEv = mNetEventList[i];

                    AddTQ(NetEv.mProtocol, NetEv.mRecvProcess);

                    mPrevSendTag = NetEv.mProtocol.m_nTag;

                    // A failed send fires the pending error handler once and clears it; the list
                    // is still cleared below, so failed requests are not retried.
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

                mNetEventList.Clear();
            }
        }

        // The snapshot lets callbacks run without holding mQueueFunc while RecvPacket keeps
        // queuing.
        mTempQueueFunc.Clear();
        lock (mQueueFunc)
        {
            mTempQueueFunc.AddRange(mQueueFunc);
        }

        for (int i = 0; i < mTempQueueFunc.Count; ++i)
        {
            CallBackPair CallBack = mTempQueueFunc[i];

            // The entry is removed before its callback runs, so one that throws is not run again.
            lock (mQueueFunc)
            {
                mQueueFunc.Remove(CallBack);
            }

            if (null != CallBack.mCallbackFunc)
            {
                CallBack.mCallbackFunc(CallBack.mArg);
                mErrorProcess = null;
            }
        }
    }

    /// <summary>
    /// Reports Network_Unusable to disconnected directly, fires and clears the pending error
    /// handler, then shuts down.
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

    /// <summary>
    /// Only stores the target and user id; nothing connects here. The port is a short, so only
    /// values up to 32767 fit.
    /// </summary>
    public void SettingChatServer(string szAddress, short port, long nUserIdentity)
    {
        mServerIP = szAddress;
        mServerPort = port;
        mUserIdentity = nUserIdentity;
    }

    /// <summary>
    /// Sends a CCTS_USER_CHATTING_NTF carrying the player's nick and the message, with no reply or
    /// error handler; nothing is sent while not connected.
    /// </summary>
    public void SendChatToServer(string Msg)
    {
        if (false == IsConnected())
            return;

        Send_Process ProcSend = null;
        Recv_Process ProcRecv = null;
        Error_Process ProcError = null;

        ProcSend = delegate(Recv_Process recv_proc)
        {
            WD_ProtocolChat.CCTS_USER_CHATTING_NTF Ping = WD_ProtocolChat.CCTS_USER_CHATTING_NTF.CreateInstance();
            Ping.m_szUserNick = UserDataManager.Instance.GetMyNick();
            Ping.m_szMessage = Msg;
            Instance.Send(Ping, recv_proc);
        };

        Instance.AsyncProcess(ProcSend, null, null);
    }
}
