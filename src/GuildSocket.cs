/*
 * Keeps one persistent connection to the guild event server, joins the guild once connected, and
 * sends guild notifications such as chat, accepts, kicks and battle results. Each send is queued
 * and goes out in FixedUpdate2 once the socket is connected. Incoming bytes are split into
 * protocols on the receive path and queued as callbacks under a lock. FixedUpdate2 later runs
 * those callbacks and reports socket errors, on the frame loop rather than on the receiving
 * thread. Update drives a timed reconnect loop that starts only after a failed connect and gives
 * up after a fixed window.
 */
using UnityEngine;
using System.Collections.Generic;

using ReaL;

public class GuildSocket : AsyncSocketBase
{
    /// <summary>
    /// Seconds between reconnect attempts made by Update while disconnected.
    /// </summary>
    public const float RECONNECT_INTERVAL	= 3.5f;

    public delegate void Delegate_FailureConnect();
    /// <summary>
    /// Called once when the reconnect window in Update runs out without a connection.
    /// </summary>
    public Delegate_FailureConnect onFailureConnect;

    #region member variable

    /// <summary>
    /// Shared singleton; set by Awake or by the Instance getter, whichever runs first.
    /// </summary>
    static	GuildSocket								mInstance = null;

    /// <summary>
    /// Static so protocol registration runs once per process, even if the object is destroyed and
    /// created again.
    /// </summary>
    static	bool									mIsLoadProtocol;
    /// <summary>
    /// Set on the first successful connect; nothing in this class clears it.
    /// </summary>
    bool											mCompleteConnected;

    /// <summary>
    /// Reused each FixedUpdate2 as a snapshot of mQueueFunc, so callbacks run without holding the
    /// lock.
    /// </summary>
    List<AsyncNetwork.CallBackPair> mTempQueueFunc = new List<AsyncNetwork.CallBackPair>();

    /// <summary>
    /// Fallback handler for received protocols that have no per-tag callback waiting for them.
    /// </summary>
    WD_ProtocolServerGuildEventParser				mParserServerGuild = new WD_ProtocolServerGuildEventParser();

    /// <summary>
    /// Identities stored by ConnectToGuildServer and copied into every outgoing guild packet.
    /// </summary>
    long											mUserIdentity;
    int												mGuildIdentity;

    /// <summary>
    /// Length in seconds of one reconnect round, counted from CurTime.
    /// </summary>
    float											MaxTime = 15.0f;
    /// <summary>
    /// Time the current disconnected round started; 0 means no round is running.
    /// </summary>
    float											CurTime;
    float											PrevTryTime;
    /// <summary>
    /// Gate for the reconnect loop; OnFailureConnect opens it and Update closes it when the window
    /// expires.
    /// </summary>
    bool											mReconnectUsable;

    public bool IsLoadSaveGuildMsg;
    /// <summary>
    /// Guild chat history copied from the register acknowledgement in JoinGuild.
    /// </summary>
    public System.Collections.Generic.List<string>	List_SaveGuildMsg = new List<string>();
    #endregion

    #region property
    /// <summary>
    /// Returns null during shutdown so late callers do not recreate the object. Otherwise it reuses
    /// a scene instance, or loads and instantiates the prefab and keeps it across scene loads.
    /// </summary>
    public static GuildSocket Instance
    {
        get
        {
            if (AsyncSocketBase.isShuttingDown)
                return null;

            if ( mInstance == null)
            {
                mInstance = (GuildSocket) FindObjectOfType(typeof(GuildSocket));

                if (mInstance == null)
                {
                    GameObject obj					= (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Network/GuildSocket"));
                    obj.name						= "GuildSocket";
                    mInstance						= obj.GetComponent<GuildSocket>();
                    DontDestroyOnLoad(obj);
                }
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Stays false until the first completed connect. Until then CheckNetworkUsableForSend reports
    /// every send as usable.
    /// </summary>
    static	bool									mIsCheckNetworkUsable;
#endregion
    #region Monobehaviour Function
    /// <summary>
    /// Keeps the first instance and destroys any later copy, for example one placed in a scene
    /// loaded afterwards.
    /// </summary>
    void Awake()
    {
        if ( mInstance == null || mInstance == this )
        {
            if ( mIsLoadProtocol == false )
            {
                ProtocolServerGuildEvent_Init.Init();
                mIsLoadProtocol						= true;
            }

            mInstance								= this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Reconnect loop. Example: the link drops at t=100, so CurTime=100. Connect fires whenever 3.5
    /// s have passed since PrevTryTime, about 100, 103.5, 107, 110.5 and 114. At t=115 the 15 s
    /// window is spent, so onFailureConnect runs and the loop stops until another failed connect.
    /// </summary>
    void Update()
    {
        // 체크 시간을 기준으로 실행
        if ( mReconnectUsable == false )
        {
            return;
        }
        // A live connection ends any running round, so the next drop starts a fresh 15 s window.
        if (IsConnected()  == true)
        {
            CurTime = 0.0f;
            return;
        }

        // MaxTime is measured from the first disconnected frame of this retry round. Once it has
        // passed, failure is reported and retrying stops.
        if ( CurTime <= 0.0f )
        {
            CurTime = Time.time;
        }
        if ( Time.time - CurTime >= MaxTime )
        {
            if ( onFailureConnect != null )
            {
                onFailureConnect();
            }
            mReconnectUsable						= false;
            CurTime = 0.0f;
        }
        else if ( Time.time - PrevTryTime >= RECONNECT_INTERVAL )
        {
            Connect();
            PrevTryTime = Time.time;
        }
    }
    #endregion

    /// <summary>
    /// Runs with each chunk of received bytes. Complete packets are turned into protocols and
    /// queued as callbacks for FixedUpdate2. Partial data stays in mPacketBuffer until later chunks
    /// complete it.
    /// </summary>
    protected override void RecvPacket(int nRecvCount)
    {
        lock ( mPacketBuffer )
        {
            // Bytes are appended first, so a packet split across two receives is read whole on the
            // second call.
            mPacketBuffer.addBuffer(mBuffer, nRecvCount);

            Packet kPacket				= new Packet();
            try
            {
                int nRecvPacketByte		= 0;
                while ( mPacketBuffer.readPacket(ref kPacket) )
                {
                    nRecvPacketByte		+= kPacket.getPacketSize();

                    // A null result means the packet did not decode to a known protocol; the
                    // battle master, if present, is told about a network error.
                    Protocol kProtocol	= ProtocolBroker.createProtocol( kPacket );
                    if ( kProtocol == null )
                    {
                        if (NewBattleMaster.Instance != null)
                        {
                            NewBattleMaster.Instance.OnNetworkErrorOccured();
                        }
                    }
                    else
                    {
                        // Looks up the receive callback registered for this tag by AddTQ when the
                        // matching request was sent.
                        AsyncSocketBase.Recv_Process procRecv = GetTQ(kProtocol.m_nTag);

                        AsyncNetwork.CallBackPair kCallBack;
                        kCallBack					= new AsyncNetwork.CallBackPair();
                        kCallBack.mArg				= kProtocol;
                        // Unsolicited server events have no registered callback, so they go to the
                        // guild event parser instead.
                        if ( procRecv == null )
                        {
                            procRecv				=
                            delegate(System.Object Recv_Protocol)
                            {
                                Protocol protocol = (Protocol)Recv_Protocol;
                                if ( mParserServerGuild.ProtocolParse( protocol, this ) == true )
                                {
                                    return ;
                                }
                                return;
                            };
                        }
                        kCallBack.mCallbackFunc		= procRecv;
                        // mQueueFunc is also read by FixedUpdate2, so every add and remove takes
                        // its lock.
                        lock (mQueueFunc)
                        {
                            mQueueFunc.Add(kCallBack);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception from decoding or dispatch goes to the current error handler, if
                // one is set; the packets left in the buffer are not read in this call.
                if (mErrorProcess != null)
                {
                    mErrorProcess(ex);
                }
            }
        }
    }

    /// <summary>
    /// Turns on network checks for sends and registers the user with the guild as the first
    /// exchange on the new connection.
    /// </summary>
    protected override void OnCompleteConnect()
    {
        base.OnCompleteConnect();

        mIsCheckNetworkUsable					= true;
        mCompleteConnected						= true;

        JoinGuild();
    }

    protected override void OnFailureConnect()
    {
        base.OnFailureConnect();

        // Opens the reconnect loop in Update; without this a failed first connect would not be
        // retried.
        mReconnectUsable						= true;
    }

    /// <summary>
    /// Tells callers whether a send may go ahead. It returns true when there is no instance, before
    /// any connect has completed, or on platforms other than Android, iPhone and the Windows
    /// editor. On those three it returns false when the internet check fails, and disconnects first
    /// if bNotUsableReconnect is true.
    /// </summary>
    public static bool CheckNetworkUsableForSend(bool bNotUsableReconnect)
    {
        if ( mInstance == null )
        {
            return true;
        }

        if ( mIsCheckNetworkUsable == false )
        {
            return true;
        }

        if ( Application.platform == RuntimePlatform.Android )
        { 
            if ( Instance.IsInternetUsable() == false )
            {
                if ( bNotUsableReconnect == true )
                {
                    Instance.DoDisconnect();
                }
                return false;
            }
            return true;
        }

        if ( Application.platform == RuntimePlatform.IPhonePlayer )
        {
            if ( Instance.IsInternetUsable() == false )
            {
                if ( bNotUsableReconnect == true )
                {
                    Instance.DoDisconnect();
                }
                return false;
            }
            return true;
        }

        if ( Application.platform == RuntimePlatform.WindowsEditor )
        {
            if ( Instance.IsInternetUsable() == false )
            {
                if ( bNotUsableReconnect == true )
                {
                    Instance.DoDisconnect();
                }
                return false;
            }
            return true;
        }

        return true;
    }

    public bool IsInternetUsable()
    {
        return NFreeUtils.IsNetworkUsable();
    }

    /// <summary>
    /// Frame-loop pump with three steps in order: report a pending disconnect once, flush queued
    /// sends while connected, then run the received callbacks.
    /// </summary>
    protected override void FixedUpdate2()
    {
        // bDisconnectCallback is cleared after the handler runs, so each disconnect is reported
        // once.
        if ( bDisconnectCallback && disconnected != null )
        {
            disconnected(eDisconnectReason);
            bDisconnectCallback = false;

            if ( mErrorProcess != null )
            {
                try
                {
                    // The error handler takes an exception, so one is created here to carry the
                    // socket failure. The handler is cleared after use so it is called at most
                    // once.
                    throw new System.Exception("SOCKET");
                }
                catch (System.Exception ex)
                {
                    mErrorProcess(ex);
                    mErrorProcess					= null;
                }
            }
            else
            {
                mErrorProcess						= null;
            }
        }

        if ( mNetState == AsyncNetwork.AsyncNetState.NetConnected )
        {
            // Sends are flushed only when acknowledgements are not awaited, or when no tag has
            // been sent yet.
            if ( mNetSendAfterAck == false || mPrevSendTag == 0 )
            {
                int i									= 0;
                for( i=0; i<mNetEventList.Count; ++i )
                {
                    AsyncNetwork.NetEventQueue kNetEvent	= mNetEventList[i];

                    // The receive callback is registered before sending so RecvPacket can find it
                    // by tag when the reply arrives.
                    AddTQ( kNetEvent.mProtocol, kNetEvent.mRecvProcess );

                    mPrevSendTag						= kNetEvent.mProtocol.m_nTag;
                    // A return of 0 from Send is treated as a failed send and reported through the
                    // error handler.
                    if ( Send(kNetEvent.mProtocol) == 0 )
                    {
                        if ( mErrorProcess != null )
                        {
                            try
                            {
                                throw new System.Exception("SOCKET");
                            }
                            catch (System.Exception ex)
                            {
                                mErrorProcess(ex);
                                mErrorProcess				= null;
                            }
                        }
                        else
                        {
                            mErrorProcess					= null;
                        }
                    }
                }
                // The whole list is cleared after the loop, including entries whose send returned
                // 0, so they are not retried.
                mNetEventList.Clear();
            }
        }

        // The snapshot lets RecvPacket keep adding under the lock while callbacks run here without
        // holding it.
        mTempQueueFunc.Clear();
        lock (mQueueFunc)
        {
            mTempQueueFunc.AddRange(mQueueFunc);
        }

        for ( int i=0; i<mTempQueueFunc.Count; ++i )
        {
            AsyncNetwork.CallBackPair pair				= mTempQueueFunc[i];

            // The entry is removed before its callback runs, so one that throws is not run again.
            lock (mQueueFunc)
            {
                mQueueFunc.Remove(pair);
            }
            if ( pair.mCallbackFunc != null )
            {
                pair.mCallbackFunc(pair.mArg);
                // After a callback has run, the error handler is dropped so a later error does not
                // reach it.
                mErrorProcess							= null;
            }
        }

    }

    /// <summary>
    /// Forces a disconnect: the disconnected listener gets Network_Unusable, the error handler is
    /// called once and cleared, and the socket is shut down.
    /// </summary>
    public override void DoDisconnect()
    {
        if (disconnected != null)
        {
            disconnected(AsyncNetwork.DisconnectReason.Network_Unusable);
        }

        if (mErrorProcess != null)
        {
            try
            {
                throw new System.Exception("SOCKET");
            }
            catch (System.Exception ex)
            {
                mErrorProcess(ex);
                mErrorProcess = null;
            }
        }
        else
        {
            mErrorProcess = null;
        }

        Shutdown(true, AsyncNetwork.DisconnectReason.Network_Unusable, true);
    }
    /// <summary>
    /// Reconnects with the address, port and identities from the last call to the four-argument
    /// overload.
    /// </summary>
    public void ConnectToGuildServer()
    {
        Connect();
    }


    /// <summary>
    /// The address, port and identities must be stored before Connect, because OnCompleteConnect
    /// calls JoinGuild, which reads them.
    /// </summary>
    public void ConnectToGuildServer( string szAddress, short port, long nUserIdentity, int nGuildIdentity )
    {
        mServerIP = szAddress;
        mServerPort = port;

        mUserIdentity							= nUserIdentity;
        mGuildIdentity							= nGuildIdentity;

        Connect();
    }

    /// <summary>
    /// Registers this user with the guild server. The request is queued through
    /// AsyncSocket.Instance, while proc1 sends it on this guild socket through Instance.Send.
    /// </summary>
    void JoinGuild()
    {
        Send_Process proc1 =
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ kSend;
                kSend								= WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ.CreateInstance();

                // The long identity is narrowed to int here and in every guild packet below.
                kSend.m_nUserIdentity = (int)mUserIdentity;
                kSend.m_nGuildIdentity = mGuildIdentity;
                kSend.m_szUserNick = UserDataManager.Instance.GetMyNick();
                if( GuildManager.Instance != null )
                {
                    // The guild key is sent only when a GuildManager exists; otherwise the field
                    // keeps the value CreateInstance gave it.
                    kSend.m_szKey						= GuildManager.Instance.MyGuildDetailInfo.m_szKey;
                }
                Instance.Send(kSend, recv_proc);
            };

        Recv_Process proc2 =
            delegate(System.Object protocol)
            {
                Protocol recv = (Protocol)protocol;
                // The reply is matched by repository id, so an ack and a nak are each handled by
                // their own branch.
                if( recv.repository_id()== "WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK" )
                {
                    WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK ack = recv as WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK;


                    // The saved history is cleared before the server list is copied, so each join
                    // replaces it rather than appending.
                    List_SaveGuildMsg.Clear();

                    for(int i = 0; i < ack.m_kChatList.elementVector.Count;i++)
                    {
                        List_SaveGuildMsg.Add(ack.m_kChatList.elementVector[i]);
                    }
                }
                if( recv.repository_id()== "WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK" )
                {
                    WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK nak = recv as WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK;

                    // A rejected registration passes the server error code to the town warning
                    // display.
                    TownMaster.Instance.DetectTownWarnning(nak.m_wErrorCode, "WD_ProtocolGuildEvent");
                }
            };

        Error_Process proc3 =
            delegate(System.Exception error)
            {
            };

        AsyncSocket.Instance.AsyncProcess( proc1, proc2, proc3 );
    }
    #region Send Packet
    // Player Join Packet 서버로 보내주기 (보내는 작업은 Guild Server 만 있다)
    public void SendGuildAcceptToServer(int AcceptUserIdentity, string AccpetUserName, short AccpetUserLevel)
    {
        // Like the other guild notifications below, this is queued with no receive or error
        // handler, so no reply is processed for it.
        Send_Process proc1 =
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF kSend;
                kSend = WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF.CreateInstance();

                kSend.m_nUserIdentity = (int)mUserIdentity;
                kSend.m_nAcceptIdentity = AcceptUserIdentity;
                kSend.m_nGuildIdentity = mGuildIdentity;
                kSend.m_szUserNick = AccpetUserName;

                kSend.m_nLevel = AccpetUserLevel;
                kSend.m_byDBIndex = 1;
                Instance.Send(kSend, recv_proc);
            };

        Instance.AsyncProcess(proc1, null, null);
    }

    /// <summary>
    /// Tells the guild server that this user left; only the two identities are sent.
    /// </summary>
    public void SendGuildOutToServer()
    {
        Send_Process proc1 =
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF kSend;
                kSend = WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF.CreateInstance();

                kSend.m_nUserIdentity = (int)mUserIdentity;
                kSend.m_nGuildIdentity = mGuildIdentity;
                Instance.Send(kSend, recv_proc);
            };

        Instance.AsyncProcess(proc1, null, null);
    }

    /// <summary>
    /// The kicked identity is narrowed from long to int before it is sent.
    /// </summary>
    public void SendGuildKickToServer(long KickUserIdentity)
    {
        Send_Process proc1 =
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF kSend;
                kSend = WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF.CreateInstance();

                kSend.m_nUserIdentity = (int)mUserIdentity;
                kSend.m_nGuildIdentity = mGuildIdentity;
                kSend.m_nKickIdentity = (int)KickUserIdentity;

                Instance.Send(kSend, recv_proc);
            };

        Instance.AsyncProcess(proc1, null, null);
    }

    /// <summary>
    /// The sender nick is read when the queued send runs, not when this method is called.
    /// </summary>
    public void SendChatToServer(string Msg)
    {
        Send_Process proc1 =
        delegate (AsyncSocketBase.Recv_Process recv_proc)
        {
            WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF kSend;
            kSend = WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF.CreateInstance();

            kSend.m_nUserIdentity = (int)mUserIdentity;
            kSend.m_nGuildIdentity = mGuildIdentity;
            kSend.m_szUserNick = UserDataManager.Instance.GetMyNick();

            kSend.m_szChatMsg = Msg;

            Instance.Send(kSend, recv_proc);
        };

        Instance.AsyncProcess(proc1, null, null);
    }

    /// <summary>
    /// Current and MaxCount are bytes, so counts are limited to 0 to 255.
    /// </summary>
    public void SendGuildSoldierWantToServer(int MsgIdentity, string Author, byte Current, byte MaxCount)
    {
        Send_Process proc1 =
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF kSend;
                kSend = WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF.CreateInstance();

                kSend.m_nUserIdentity = (int)mUserIdentity;
                kSend.m_nGuildIdentity = mGuildIdentity;
                kSend.m_nMsgIdentity = MsgIdentity;
                kSend.m_szAuthor = Author;
                kSend.m_nCurrent = Current;
                kSend.m_nMaxCount = MaxCount;

                Instance.Send(kSend, recv_proc);
            };

        Instance.AsyncProcess(proc1, null, null);
    }

    /// <summary>
    /// UserGuildPoint is a byte, so the total guild points sent are limited to 0 to 255.
    /// </summary>
    public void SendGuildSoldierSendToServer(int MsgIdentity, string Author, byte Current, byte MaxCount, byte UserGuildPoint)
    {
        Send_Process proc1 =
            delegate(AsyncSocketBase.Recv_Process recv_proc)
            {
                WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF kSend;
                kSend = WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF.CreateInstance();

                kSend.m_nUserIdentity = (int)mUserIdentity;
                kSend.m_nGuildIdentity = mGuildIdentity;
                kSend.m_nMsgIdentity = MsgIdentity;
                kSend.m_szUser = Author;
                kSend.m_nCurCount = Current;
                kSend.m_nMaxCount = MaxCount;
                kSend.m_nUserTotalGP = UserGuildPoint;

                Instance.Send(kSend, recv_proc);
            };

        Instance.AsyncProcess(proc1, null, null);
    }

    /// <summary>
    /// Announces to the guild server that a guild battle on StageIndex has begun.
    /// </summary>
    public void SendGuildBattleStart( short StageIndex )
    {
        Send_Process proc1 =
            delegate( AsyncSocketBase.Recv_Process recv_proc )
        {
            WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF kSend;
            kSend										= WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF.CreateInstance();

            kSend.m_nUserIdentity						= (int)mUserIdentity;
            kSend.m_nGuildIdentity						= mGuildIdentity;
            kSend.m_nStageIndex							= StageIndex;

            Instance.Send( kSend, recv_proc );
        };

        Instance.AsyncProcess(proc1, null, null);
    }

    public void SendGuildBattleEnd( short StageIndex, float DestroyRate, string RankString, int GuildTotalPoint  )
    {
        Send_Process proc1 =
            delegate( AsyncSocketBase.Recv_Process recv_proc )
            {
                WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF kSend;
                kSend										= WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF.CreateInstance();

                kSend.m_nUserIdentity						= (int)mUserIdentity;
                kSend.m_nGuildIdentity						= mGuildIdentity;
                kSend.m_nStageIndex							= StageIndex;
                kSend.m_fDestroyRate						= DestroyRate;
                kSend.m_szRankString						= RankString;
                // Narrowed to short, so values above 32767 wrap: 40000 is sent as -25536.
                kSend.m_nGuildTotalBattlePoint				= (short)GuildTotalPoint;

                Instance.Send( kSend, recv_proc );
            };

        Instance.AsyncProcess(proc1, null, null);
    }
    #endregion
}
