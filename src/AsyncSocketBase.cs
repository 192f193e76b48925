/*
 * Keeps one TCP connection to a game server inside a Unity component, sending protocol objects and
 * turning received bytes into queued reply callbacks. Connect starts an asynchronous connect. Its
 * completion callback runs on a socket thread: it marks the connection up, posts a connect event
 * and starts a receive loop that appends bytes to a shared packet buffer under a lock. Each
 * FixedUpdate parses complete packets from that buffer, matches each reply's tag to the receive
 * callback stored when the request was sent, and adds the pair to a callback list. Errors seen on
 * socket threads are only recorded in a state field for FixedUpdate to act on. Disconnects are
 * reported by setting bDisconnectCallback and eDisconnectReason rather than by invoking the
 * disconnected delegate directly.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices; // DLL support
using System.Net;
using System.Net.Sockets;
using ReaL;


public class AsyncSocketBase : MonoBehaviour
{
	/// <summary>
	/// Read once in Awake, where it and mEncryptType are handed to Packet.SetEncrypt; changing it
	/// later has no effect here unless SetEncrypt is called again.
	/// </summary>
	public string EncryptKey = "ENCRYPT_KEY_PLACEHOLDER";

	public Packet.EncryptType mEncryptType;
	public bool IsNetTestMode = false;

	public string mTestAddress = "game-qa.example";
	public List<NetTestAddress> NetTestList = new List<NetTestAddress>();

	public string mServerIP = "192.168.20.131";
	public int mServerPort = 7606;

	/// <summary>
	/// Seconds added to Time.realtimeSinceStartup to set mDisconnectTime after an unintended
	/// disconnect. With 3.0 and a failure at 100.0 s, FixedUpdate sets bDisconnectCallback on its
	/// first tick after 103.0 s.
	/// </summary>
	public float mTryTimeForDisconnected = 3.0f;

	/// <summary>
	/// When true, FixedUpdate calls CheckNetworkUsable; ClearConnections turns it off and every
	/// successful connect turns it back on.
	/// </summary>
	public bool mUseInternetAccessable = true;
	/// <summary>
	/// Minimum gap, in Time.time seconds, between two reachability checks in CheckNetworkUsable.
	/// </summary>
	public float InternetAccessableCheckTime = 1.0f;

	public uint mEncryptVariable = 0xF1A01C3E;
	public int   mNetEventTimeout = 0;
	/// <summary>
	/// When true, Send(protocol, callback) only queues into mNetEventList and never sends at once.
	/// Awake saves its inspector value so SetDefaultValueSendAfterAck can restore it.
	/// </summary>
	public bool  mNetSendAfterAck = false;

	/// <summary>
	/// Copied from mServerIP and mServerPort once BeginConnect has been issued without throwing, so
	/// GetServerAddress shows the last attempted target even if that connect later fails.
	/// </summary>
	public string mConnectedIP = null;
	public int mConnectedPort = 0;

	public float mPrevTime = 0f;

	// we want to handle exceptions and notify caller
	public delegate void Error_Process(Exception exception);
	/// <summary>
	/// Receives the parsed reply; ProcessParsingPacket pairs it with the protocol whose tag matches
	/// the request it was registered with.
	/// </summary>
	public delegate void Recv_Process(object protocol);
	/// <summary>
	/// Gets the receive callback so the sending code can register it together with its request.
	/// </summary>
	public delegate void Send_Process(Recv_Process recv_process);
	public delegate void Disconnected(AsyncNetwork.DisconnectReason eReason);

	/// <summary>
	/// True from the start of Connect until the connect completes or fails; Connect returns early
	/// while it is set, so only one attempt runs at a time.
	/// </summary>
	[NonSerialized]
	[HideInInspector]
	public	bool 		IsConnecting = false;
	
	/// <summary>
	/// Set by the first login request sent on a connection and cleared when a connect succeeds;
	/// Send drops further login requests on the same connection.
	/// </summary>
	[NonSerialized]
	[HideInInspector]	
	public 	bool 		bSentLogin = false;

	/// <summary>
	/// Size of mBuffer and the most bytes a single BeginReceive can deliver.
	/// </summary>
	private const int MAX_BUFFER_SIZE = 8192;
	
	/// <summary>
	/// Connect, Shutdown and the other teardown paths replace or null this while socket callbacks
	/// may still be running, which is why several methods copy it into a local first.
	/// </summary>
	protected Socket					mSocket = null;
	/// <summary>
	/// Reused for every receive: RecvPacket hands the filled part to mPacketBuffer.addBuffer before
	/// StartReceive begins the next read into it.
	/// </summary>
	protected byte[]					mBuffer = new byte[MAX_BUFFER_SIZE];
	
	// protocol receive packet
	protected int						mReceivedSize = 0;
	
	// network socket event
	protected AsyncNetwork.AsyncNetState 		mNetState = AsyncNetwork.AsyncNetState.NetIdle;
	/// <summary>
	/// Filled from socket threads by SetSocketEvent and drained on the main thread by
	/// DoProcessSocketEvent; both lock the list itself.
	/// </summary>
	private List<AsyncNetwork.SocketEvent> 	mCallbackEvents = new List<AsyncNetwork.SocketEvent>();
	/// <summary>
	/// Requests held back by Send(protocol, callback) while disconnected or while sends wait for
	/// acknowledgement; Shutdown clears it.
	/// </summary>
	protected List<AsyncNetwork.NetEventQueue>	mNetEventList = new List<AsyncNetwork.NetEventQueue>();
	/// <summary>
	/// Protocol and receive-callback pairs produced by ProcessParsingPacket, added under a lock on
	/// this list.
	/// </summary>
	protected List<AsyncNetwork.CallBackPair>	mQueueFunc = new List<AsyncNetwork.CallBackPair>();
	
	/// <summary>
	/// Bytes from the receive thread accumulate here; RecvPacket and ProcessParsingPacket both lock
	/// this object, so appending and parsing never overlap.
	/// </summary>
	protected PacketBuffer 				mPacketBuffer = new PacketBuffer();
		
	/// <summary>
	/// Tag of the last request sent directly; reset to 0 when its reply arrives while
	/// mNetSendAfterAck is true.
	/// </summary>
	protected long mPrevSendTag = 0;

	private IPAddress mServerIPAddr = IPAddress.Any;
	
	// network event timeout
	protected float									mElapsedTime = 0.0f;
	
	// we want to handle exceptions and notify caller
	protected Error_Process mErrorProcess = null; 

	// transaction queue for RECV_FUNCTION
	protected long	mTQSerial = 0;	
	/// <summary>
	/// Maps a request tag to its receive callback. AddTQ inserts the entry and GetTQ removes it on
	/// the first matching reply, so each callback is found at most once.
	/// </summary>
	private Dictionary<long, AsyncNetwork.TQContainer>	mTQMap = new Dictionary<long, AsyncNetwork.TQContainer>();
	
	/// <summary>
	/// AsyncProcessQueueMode appends send/receive pairs here.
	/// </summary>
	private List<SendRecvProcess>	mSendProcesses = new List<SendRecvProcess>();

	public Disconnected					disconnected;
	
	/// <summary>
	/// Reason reported with the next disconnect flag; Shutdown, DoDisconnect and connect failures
	/// overwrite it.
	/// </summary>
	protected 	AsyncNetwork.DisconnectReason 	eDisconnectReason = AsyncNetwork.DisconnectReason.Cannnot_Connect;	
	
	//------------------------------------------------------------------
	// For Diconnect
	//------------------------------------------------------------------
	protected	bool		bDisconnectCallback = false;
	/// <summary>
	/// Together with mDisconnectTime this delays the disconnect flag: while it is set and
	/// mDisconnectTime is positive, FixedUpdate turns it into bDisconnectCallback once that time
	/// has passed.
	/// </summary>
	protected	bool		bDisconnectedFromServer = false;
	protected	float		mDisconnectTime = 0;

	private float		fPrevCheckTime = 0f;

	private	bool		mDefaultSendAfterAck = false;

	/// <summary>
	/// Written by socket-thread callbacks and read once per FixedUpdate, which resets it to None
	/// before acting, so each recorded error is handled once.
	/// </summary>
	protected AsyncNetwork.AsyncErrorState mErrorState;

	//-------------------------------------------------------
	// Awake - OnDestroy
	//-------------------------------------------------------
	[HideInInspector]
	static protected bool	isShuttingDown = false;
	
	static protected DateTime mNow = DateTime.Now;

	void Awake()
	{
		// Awake runs this setup before the subclass hook Awake2: Packet encryption is configured
		// and the send-after-ack default is saved.
		this.mPrevTime = Time.realtimeSinceStartup;

		Packet.SetEncrypt(mEncryptType, EncryptKey);

		this.mIsConnected = false;
		mDefaultSendAfterAck = mNetSendAfterAck;
		
		Awake2();
	}

	// Awake() must be called for this method to be called
	protected virtual void Awake2() 
	{
		this.eDisconnectReason = AsyncNetwork.DisconnectReason.Cannnot_Connect;
		this.bDisconnectCallback = false;
	}

	/// <summary>
	/// Tears down without any disconnect notice. It clears a pending callback flag, stops
	/// reachability checks and, by default, drops the disconnected delegate, so later Shutdown or
	/// connect failures no longer set bDisconnectCallback.
	/// </summary>
	public void	ClearConnections(bool bDelDisconnected=true)
	{
		bDisconnectCallback = false;
		mUseInternetAccessable = false;

		if(bDelDisconnected) disconnected = null;

		Socket tmpSocket = this.mSocket;
		// Close is called only when the socket reports Connected; a socket still connecting is
		// just released when mSocket is cleared below.
		if(tmpSocket != null)
		{
			if( tmpSocket.Connected )
			{
				tmpSocket.Close();
				tmpSocket = null;
			}
		}

		IsConnecting = false;	
		this.mIsConnected = false;
		this.mErrorProcess = null;
		this.mSocket = null;
	}
	
	// FixedUpdate를 돌면서 Memory 침범하며 ApplicationQuit에서 mSocket.Close.
	// Update때문에 Hang Up, 
	void OnApplicationQuit()
	{
		// mFinished makes FixedUpdate and Callback_ReceiveComplete return at once from here on.
		this.mFinished = true;
		this.mErrorProcess = null;
		this.mIsConnected = false;
		if(this.mSocket != null && this.mSocket.Connected)
		{
			this.mSocket.Close();
			this.mSocket = null;			
		}
		
	}

	/// <summary>
	/// Set by the connect callbacks on a socket thread and cleared by every teardown path;
	/// IsConnected reports it.
	/// </summary>
	protected bool mIsConnected = false;
	protected bool mFinished = false;			// Shutdown flag (application)

	//
	public virtual bool IsConnected()
	{
		return mIsConnected; 
	}

	/// <summary>
	/// Closes the socket and reports the disconnect through flags. An intentional shutdown sets
	/// bDisconnectCallback at once. An unintended one passes a SOCKET exception to mErrorProcess,
	/// if set, and then delays the flag by mTryTimeForDisconnected. bIgnoreCallback, or a null
	/// disconnected delegate, skips all reporting.
	/// </summary>
	public void Shutdown(bool bIntentional, AsyncNetwork.DisconnectReason eReason, bool bIgnoreCallback = false)
	{
		Socket kSocket = this.mSocket;
		// mSocket is cleared before closing, so a pending receive on this socket fails the
		// AsyncState check in Callback_ReceiveComplete and is left alone.
		this.mSocket = null;
		this.mIsConnected = false;

		// Errors from Close are swallowed so the state reset below always runs.
		try
		{
			if(kSocket != null)
			{
	   			if(kSocket.Connected) 
				{
					kSocket.Close();
					kSocket = null;
				}
			}
		}
		catch (Exception)
		{
		}

		// Queued requests are dropped, not replayed, when the connection goes down.
		mNetEventList.Clear();
		mNetState = AsyncNetwork.AsyncNetState.NetIdle;

		if(disconnected != null && !bIgnoreCallback)
		{
			eDisconnectReason = eReason;
			
			if(bIntentional == true)
			{
				bDisconnectCallback = true;

			}
			else 
			{
				if(mErrorProcess != null)
				{
					try
					{
						throw new Exception("SOCKET");
					}
					catch (Exception exception)
					{
						// mErrorProcess is called once and then cleared, so a handler registered
						// by AsyncProcess sees at most one failure.
						mErrorProcess(exception);
						mErrorProcess = null;

						bDisconnectedFromServer = true;
						mDisconnectTime = Time.realtimeSinceStartup + mTryTimeForDisconnected;
					}
				}
				else
				{
					mErrorProcess = null;
					bDisconnectedFromServer = true;
					mDisconnectTime = Time.realtimeSinceStartup + mTryTimeForDisconnected;
				}
			}
		}
	}

	//-------------------------------------------------------
	// Normal process
	// Receive packet will be queued 
	//-------------------------------------------------------
	public void AsyncProcess(Send_Process send_process, Recv_Process recv_process, Error_Process error_process)
	{
		// error process for thread, Receive packet will be queued 
		this.mErrorProcess = error_process;

		// real packet send to server 
		send_process(recv_process);
	}

	//-------------------------------------------------------
	//	processing 1vs1 recv_process 
	// run main thread
	//-------------------------------------------------------
	public void AsyncProcessQueueMode(Send_Process send_process, Recv_Process recv_process, Error_Process error_process)
	{
		// Unlike AsyncProcess, nothing is sent here; the pair is only stored, and the error
		// handler replaces any earlier one.
		mSendProcesses.Add(new SendRecvProcess(send_process,recv_process));
		// error process for thread, Receive packet will be queued 
		this.mErrorProcess = error_process;
	}

	//-------------------------------------------------------
	//	Asynchronous Send
	//-------------------------------------------------------
	public int Send(ReaL.Protocol kProtocol, Recv_Process kRecvProcess)
	{
		// Sends at once only when connected, send-after-ack is off and nothing is already queued,
		// which keeps queued requests ahead of new ones. Otherwise the request goes to
		// mNetEventList and 1 is returned without sending; when disconnected, a connect is started
		// as well.
		if(this.IsConnected() == true)
		{
			if(mNetSendAfterAck == false && mNetEventList.Count == 0)
			{
				// AddTQ assigns the new tag before the protocol is written, so the reply carrying
				// that tag finds kRecvProcess.
				AddTQ(kProtocol, kRecvProcess);
				mPrevSendTag = kProtocol.m_nTag;

				return Send(kProtocol);

			}
			else
			{
				AsyncNetwork.NetEventQueue kQueue;
				kQueue = new AsyncNetwork.NetEventQueue();
			
				kQueue.mProtocol = kProtocol;
				kQueue.mRecvProcess = kRecvProcess;
				mNetEventList.Add(kQueue);

				return 1;	
			}
		}
		else
		{
			// Connect returns at once while an attempt is running, so repeated sends while offline
			// only queue requests.
			Connect();

			AsyncNetwork.NetEventQueue kQueue;
			kQueue = new AsyncNetwork.NetEventQueue();
			
			kQueue.mProtocol = kProtocol;
			kQueue.mRecvProcess = kRecvProcess;
			
			mNetEventList.Add(kQueue);

			return 1;	
		}
	}


	//-------------------------------------------------------
	//	Connect server
	//-------------------------------------------------------
	public void Connect()
	{
		// Starts one asynchronous connect; the result arrives in ConnectComplete on a socket
		// thread.
		if(this.IsConnected() == true || this.IsConnecting )
		{
			return;
		}


		// A socket left from an earlier attempt is discarded before a new one is made.
		if(this.mSocket != null)
		{
			if(this.mSocket.Connected)
			{
				this.mSocket.Close();
			}
			this.mSocket = null;
		}

		IsConnecting = true;
		// Pending disconnect reporting is cancelled so a delayed flag from the previous connection
		// cannot fire during this attempt.
		this.bDisconnectedFromServer = false;
		this.bDisconnectCallback = false;
		this.mDisconnectTime = 0;

		this.mNetState = AsyncNetwork.AsyncNetState.NetConnecting;
		this.mErrorState = AsyncNetwork.AsyncErrorState.None;
	   
		try 
		{
			GlobalData.Instance.ScreenLog("Support OS IPv6 => " + Socket.SupportsIPv6);
			// On iOS the host is resolved first and the socket's address family follows the first
			// resolved address, so an IPv6-only result gets an IPv6 socket. Other platforms always
			// use an IPv4 socket and pass the host string to BeginConnect.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				IPHostEntry iPHostEntry = Dns.GetHostEntry(this.mServerIP);

				if (iPHostEntry.AddressList.Length == 0)
				{
					// Throwing here lands in the catch below, so an empty lookup is reported as
					// Cannnot_Connect.
					throw new Exception("Address List is null");
				}

				if (Socket.SupportsIPv6 && iPHostEntry.AddressList[0].AddressFamily == AddressFamily.InterNetworkV6)
				{
					this.mSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
				}
				else
				{
					this.mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				}
				this.mSocket.NoDelay = true;

				this.mSocket.BeginConnect(iPHostEntry.AddressList[0], this.mServerPort, new AsyncCallback(this.ConnectComplete), null);
			}
			else
			{
				this.mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				this.mSocket.NoDelay = true;
				this.mSocket.BeginConnect(this.mServerIP, this.mServerPort, new AsyncCallback(this.ConnectComplete), null);
			}

			mConnectedIP = mServerIP;
			mConnectedPort = mServerPort;
		}
		catch (Exception)
		{
			// Synchronous failures, such as a failed lookup or BeginConnect throwing, are reported
			// the same way as asynchronous ones in ConnectComplete.
			if(disconnected != null)
			{
				bDisconnectCallback = true;
				eDisconnectReason = AsyncNetwork.DisconnectReason.Cannnot_Connect;
			}

			this.mNetState = AsyncNetwork.AsyncNetState.NetIdle;
			IsConnecting = false;
		}
	}

	public string GetServerAddress()
	{
		// Before any successful BeginConnect, the IP is null and the port 0, giving ":0".
		return mConnectedIP + ":" + mConnectedPort;
	}
	
	//-------------------------------------------------------
	// Add recv_process to TQ
	//-------------------------------------------------------
	protected void AddTQ(ReaL.Protocol protocol, Recv_Process kRecvProcess)
	{
		// Tags start at 1 and only grow, so 0 never names a request, and GetTQ ignores tags of 0
		// or less. Dictionary.Add would throw on a repeated tag.
		mTQSerial++;
		protocol.m_nTag = mTQSerial;

		AsyncNetwork.TQContainer kTQContainer = new AsyncNetwork.TQContainer();
		kTQContainer.mSendProtocol = protocol;
		kTQContainer.mRecvProcess = kRecvProcess;
		kTQContainer.mTQID = mTQSerial;
		kTQContainer.mSendTime = System.DateTime.Now;
		
		mTQMap.Add(protocol.m_nTag, kTQContainer);
	}



	void FixedUpdate()
	{
		if(mFinished)
			return;
		if(isShuttingDown)
			return;

		// Parsing runs before error handling, so bytes already received become callbacks before a
		// receive error closes the connection.
		ProcessParsingPacket();



		// 强行结束连接
		if (mErrorState == AsyncNetwork.AsyncErrorState.ReceiveError)
		{
			// The state is reset before acting. DoDisconnect then reports a server disconnect, and
			// the rest of this tick, including Update2, is skipped.
			mErrorState = AsyncNetwork.AsyncErrorState.None;
			DoDisconnect();
			return;
		}



		// These states come from Callback_SendComplete. The intentional one sets the disconnect
		// flag at once; the other goes through the delayed path in Shutdown.
		if (mErrorState == AsyncNetwork.AsyncErrorState.SendError_Intentional)
		{
			mErrorState = AsyncNetwork.AsyncErrorState.None;
			Shutdown(true, AsyncNetwork.DisconnectReason.Network_Unusable);
		}
		else if (mErrorState == AsyncNetwork.AsyncErrorState.SendError)
		{
			mErrorState = AsyncNetwork.AsyncErrorState.None;
			Shutdown(false, AsyncNetwork.DisconnectReason.Network_Unusable);
		}

		Update2();

		if(mUseInternetAccessable == true)
		{
			CheckNetworkUsable();
		}


		// Turns a delayed disconnect into bDisconnectCallback. A zero mDisconnectTime makes this a
		// no-op, which is how Connect and a successful connect cancel it.
		if(bDisconnectedFromServer == true && mDisconnectTime > 0.0f)
		{
			if(Time.realtimeSinceStartup > mDisconnectTime )
			{
				bDisconnectCallback = true;
				bDisconnectedFromServer = false;
				mDisconnectTime = 0;
			}
		}// if(bDisconnectedFromServer == true && mDisconnectTime > 0)

		mPrevTime = Time.realtimeSinceStartup;
	}

	protected float GetDeltaTime()
	{
		return Time.fixedDeltaTime;
	}

	/// <summary>
	/// Throttled by Time.time: with InternetAccessableCheckTime 1.0 and a check at 10.2 s, the next
	/// check runs on the first tick at or after 11.2 s. The timestamp is updated before the
	/// connection test, so a tick while disconnected still uses up the interval.
	/// </summary>
	private void CheckNetworkUsable()
	{
		if((Time.time - fPrevCheckTime) < InternetAccessableCheckTime )
		{
			return;
		}

		fPrevCheckTime = Time.time;

		if(mSocket == null || !IsConnected() )
		{
			return;
		}

		if( NFreeUtils.IsNetworkUsable() == false )
		{
			// An unreachable network is treated as an unintended disconnect, so the flag is
			// delayed by mTryTimeForDisconnected.
			Shutdown(false, AsyncNetwork.DisconnectReason.Network_Unusable);

			return;
		}
		
	
	}
	
	//-------------------------------------------------------
	// FixedUpdate2() must be called for this method to be called
	//-------------------------------------------------------
	protected virtual void Update2()
	{
		// Subclasses that override Update2 must call this base, or connect events stop being
		// dispatched and FixedUpdate2 stops running.
		DoProcessSocketEvent();

		FixedUpdate2();
	}

	//-------------------------------------------------------
	// FixedUpdate2() must be called only in this method
	//-------------------------------------------------------
	protected virtual void FixedUpdate2()
	{
	}

	/// <summary>
	/// OnCompleteConnect runs on the main thread inside DoProcessSocketEvent while mCallbackEvents
	/// is locked. OnFailureConnect is called from ConnectAsyncComplete on the thread that reports
	/// the completion.
	/// </summary>
	protected virtual void OnCompleteConnect() {}
	protected virtual void OnFailureConnect() {}

	//-------------------------------------------------------
	// 이벤트 Dispatcher
	//-------------------------------------------------------
	private void DoProcessSocketEvent()
	{
		// Events are added from socket threads under the same lock this loop holds while it reads
		// and clears the list.
		lock (mCallbackEvents)
		{
		// Only CompleteConnect events are acted on; null entries and other types are discarded
		// when the list is cleared.
		for (int i=0; i<mCallbackEvents.Count; ++i)
		{
			if (mCallbackEvents[i] == null)
				continue;

			if (mCallbackEvents[i].mType == AsyncNetwork.SocketEventType.CompleteConnect)
			{
				EventCallbackConnect(mCallbackEvents[i]);
			}
		}

		mCallbackEvents.Clear();
		}
	}

	private void SetSocketEvent(AsyncNetwork.SocketEventType eType, AsyncNetwork.Telegram kBuf)
	{
		AsyncNetwork.SocketEvent kEvent = new AsyncNetwork.SocketEvent();
		kEvent.mType = eType;
	    kEvent.mNetBuffer = kBuf;

		// Called from socket-thread callbacks; this lock pairs with the one in
		// DoProcessSocketEvent.
		lock (mCallbackEvents)
		{
			mCallbackEvents.Add(kEvent);
		}
	}

	//-------------------------------------------------------
	// AsyncSocket に対するメソッド
	//-------------------------------------------------------
	private void EventCallbackConnect(AsyncNetwork.SocketEvent kEvent)
	{
		OnCompleteConnect();
	}

	//-------------------------------------------------------
	// Callback 함수들 (async version)
	//-------------------------------------------------------
	protected void ConnectAsyncComplete(object kObject, SocketAsyncEventArgs kArg)
	{
	    // Completes a SocketAsyncEventArgs-based connect with the same state changes as
	    // ConnectComplete, and also calls OnFailureConnect on failure.
	    if (kArg.SocketError == SocketError.Success)
	    {
			SetSocketEvent(AsyncNetwork.SocketEventType.CompleteConnect, null);

			this.bDisconnectedFromServer = false;
			mDisconnectTime = 0;
	        mNetState = AsyncNetwork.AsyncNetState.NetConnected;

			mIsConnected = true;
			bSentLogin = false;
			mUseInternetAccessable = true;

			IsConnecting = false;

			// Receiving starts only after mIsConnected and the other flags are set.
			StartReceive();
	    }
		else
		{
			if(disconnected != null)
			{
				bDisconnectCallback = true;
				eDisconnectReason = AsyncNetwork.DisconnectReason.Cannnot_Connect;
			}

			OnFailureConnect();
			mNetState = AsyncNetwork.AsyncNetState.NetIdle;
			IsConnecting = false;
		}

        return;
	}

	//-------------------------------------------------------
	// Callback 함수들
	//-------------------------------------------------------
	protected void ConnectComplete(IAsyncResult ar)
	{
		try
		{
			// Returns if mSocket has been cleared since the connect was begun.
			if(this.mSocket == null)		return;

			// EndConnect throws when the connect failed; the catch reports that as
			// Cannnot_Connect.
			this.mSocket.EndConnect(ar);
			SetSocketEvent(AsyncNetwork.SocketEventType.CompleteConnect, null);

			this.bDisconnectedFromServer = false;
			mDisconnectTime = 0;
			mNetState = AsyncNetwork.AsyncNetState.NetConnected;

			mIsConnected = true;
			bSentLogin = false;
			mUseInternetAccessable = true;
			
			IsConnecting = false;
			StartReceive();
		}
		catch (Exception) 
		{
			if(disconnected != null)
			{
				bDisconnectCallback = true;
				eDisconnectReason = AsyncNetwork.DisconnectReason.Cannnot_Connect;
			}
			mNetState = AsyncNetwork.AsyncNetState.NetIdle;
			IsConnecting = false;
		}
	}


    protected void StartReceive()
    {
		// The socket is passed as the async state so Callback_ReceiveComplete can tell whether a
		// completed receive belongs to the current socket.
		mSocket.BeginReceive(mBuffer, 0, MAX_BUFFER_SIZE, SocketFlags.None, Callback_ReceiveComplete, mSocket);
    }

	/// <summary>
	/// Unity Socket : 수신 완료
	/// </summary>
	/// <param name="ar"></param>
	private void Callback_ReceiveComplete(IAsyncResult ar)
	{
		if(mFinished )		// 앱 종료?
			return;

		try
		{
			// A receive ends on the socket it was begun on; one of a socket closed or replaced since is left alone.
			if(ar.AsyncState != this.mSocket)		return;

			// EndReceive is called on the socket the receive was begun on.
			int recvCount = ((Socket)ar.AsyncState).EndReceive(ar);

			// 리시브가 '0' 패킷이 올 경우 -> 연결종료
			if (recvCount == 0)
			{
				// Zero bytes means the peer closed the connection. Only the state is set here;
				// FixedUpdate performs the disconnect on the main thread.
				mErrorState = AsyncNetwork.AsyncErrorState.ReceiveError;
			}
			else	// 정상적인 데이터가 들어왔을 시 처리
			{
				// The bytes are stored before the next receive is begun, since both use mBuffer.
				this.RecvPacket(recvCount);

				// 다시 수신 대기!
				this.StartReceive();
			}
		}
		catch
		{
			// Any failure ends the receive loop, because StartReceive is not called again.
			mErrorState = AsyncNetwork.AsyncErrorState.ReceiveError;
		}

	}
	
	//-------------------------------------------------------
	//	Send Real signals to server
	//-------------------------------------------------------
	public virtual int Send(ReaL.Protocol protocol)
	{
		// Writes the protocol into a Packet and sends it synchronously on the calling thread.
		// Returns 0 when not connected and 1 otherwise, including when the send throws or a
		// repeated login is dropped.
		if(!this.IsConnected()) 
		{
			return 0;
		}

		if( this.mSocket == null || this.mSocket.Connected == false )
		{
			return 0;
		}

		bool bNoRepeatPacket = false;
		int code = 0;

		if (!IsConnected()) 
			return 0;

		Packet packet = new Packet();
		protocol.WritePacket(packet);
		packet.setValidPacket(true);
		
		// Only the first login request per connection goes out; later ones return 1 without
		// sending.
		if( protocol.repository_id().CompareTo("WD_ProtocolAuth.CGS_USER_LOGIN_REQ") == 0 )
		{
			if(bSentLogin)		return 1;

			bSentLogin = true;
			bNoRepeatPacket = true;
		}
		else if( protocol.repository_id().CompareTo("WD_ProtocolSystem.CGS_PING_REQ") == 0 )
		{
			bNoRepeatPacket = true;
		}
		
		try
		{
			mSocket.Send(packet.getPacketBuffer(), packet.getPacketSize(), SocketFlags.None);
		}
		catch (Exception exception2)
		{
			// A failed send is not recorded in mErrorState. It calls mErrorProcess once, clears
			// it, and starts the delayed disconnect path.
			if(mErrorProcess != null)
			{
				mErrorProcess(exception2);
			}

			mErrorProcess = null;

			this.bDisconnectedFromServer = true;

			mDisconnectTime = Time.realtimeSinceStartup + mTryTimeForDisconnected;
		}

		return 1;
	}

	/// <summary>
	/// Unlike Shutdown, this closes the socket even when it is not connected and sets no disconnect
	/// flags.
	/// </summary>
	protected void SocketDisconnect()
	{
		Socket tmpSocket = this.mSocket;
		if(tmpSocket != null )
		{
			tmpSocket.Close();
			tmpSocket = null;
		}

		mIsConnected = false;
		this.mSocket = null;
	}

	private void Callback_SendComplete(object sender, SocketAsyncEventArgs e)
	{
	    // Requires e.UserToken to hold a bool retry flag. Only the error state is recorded here;
	    // FixedUpdate turns it into a Shutdown on the main thread.
	    if (e.SocketError != SocketError.Success)
	    {
			bool bRetry = (bool)e.UserToken;
			if(bRetry)	// 로그인할 때, CGS_USER_LOGIN_REQ 에 대한 에러는 재접속 시도를 해본다.
			{
				mErrorState = AsyncNetwork.AsyncErrorState.SendError_Intentional;
			}
			else
			{
				mErrorState = AsyncNetwork.AsyncErrorState.SendError;
			}
	    }
	}

	// kind of call backs for dis-connectiong from server
	// Server's initiative
	//-------------------------------------------------------
	// done for each socket
	//-------------------------------------------------------
	public virtual void DoDisconnect()
	{
		// Reports a server-side disconnect with the Server_Disconnect reason and the delayed flag.
		// Shutdown is then called with bIgnoreCallback true, so it does not overwrite that reason
		// with Client_Disconnect.
		if(disconnected != null)
		{
			eDisconnectReason = AsyncNetwork.DisconnectReason.Server_Disconnect;
			bDisconnectedFromServer = true;
			mDisconnectTime = Time.realtimeSinceStartup + mTryTimeForDisconnected;
		}

		Shutdown(true, AsyncNetwork.DisconnectReason.Client_Disconnect, true);
	}

	public void SetDefaultValueSendAfterAck()
	{
		mNetSendAfterAck = mDefaultSendAfterAck;
	}


	
	//-------------------------------------------------------
	//	TQ (Tag Queue) : recv_process finding
	//-------------------------------------------------------
	protected Recv_Process GetTQ(long nTag)
	{
		// Returns null for tags of 0 or less and for tags with no entry. A found entry is removed,
		// so a second reply with tag 5 gets null after the first one took the callback.
		Recv_Process kRecvProcess = null;

		if(nTag <= 0)
		{
			return kRecvProcess;
		}

		if(mTQMap.ContainsKey(nTag))
		{
			AsyncNetwork.TQContainer kContainer = mTQMap[nTag];

			kRecvProcess = kContainer.mRecvProcess;

			mTQMap.Remove(nTag);
		}
		
		return kRecvProcess;
	}
	
	//--------------------------------------------------
	// rebuild packet from buffer,  every packet are queued
	//--------------------------------------------------
	protected virtual void ProcessParsingPacket()
	{
	    // Runs on the main thread each FixedUpdate and drains every complete packet while holding
	    // the buffer lock, so RecvPacket on the receive thread waits meanwhile. One Packet object
	    // is reused for every readPacket call.
	    try
	    {
			lock(mPacketBuffer)
	        {
				Packet packet = new Packet();
	            while (mPacketBuffer.readPacket(ref packet))
	            {
					Protocol protocol = ProtocolBroker.createProtocol(packet);
					// A reply with no matching tag is still queued, with a null callback.
					Recv_Process kRecvProcess = GetTQ(protocol.m_nTag);
					AsyncNetwork.CallBackPair kCallback = new AsyncNetwork.CallBackPair();

					kCallback.mArg = protocol;
					kCallback.mCallbackFunc = kRecvProcess;

					// With send-after-ack on, the reply to the last directly sent request clears
					// mPrevSendTag.
					if(mNetSendAfterAck == true)
					{
						if(mPrevSendTag == protocol.m_nTag)
						{
							mPrevSendTag = 0;
						}
					}

					lock(mQueueFunc)
					{
						mQueueFunc.Add(kCallback);
					}
	            }// while
	        }// lock
	    }
	    catch (Exception exception1)
	    {
			// An exception stops this tick's parsing and goes to mErrorProcess if one is set;
			// otherwise it is dropped.
			if(mErrorProcess != null)
			{
				mErrorProcess(exception1);
			}
			else
			{
			}
		}
	}
	
	//-------------------------------------------------------
	//	Recv packet
	//-------------------------------------------------------
	protected virtual void RecvPacket(int nRecvCount)
	{
		lock (mPacketBuffer)
        {
        	mPacketBuffer.addBuffer(mBuffer, nRecvCount);
		}
	}
}
