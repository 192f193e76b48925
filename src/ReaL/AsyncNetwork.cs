using System;

namespace AsyncNetwork
{
	/// <summary>
	/// Buffer handed along with a socket event. The socket passes none yet (every event carries
	/// null), so it holds nothing.
	/// </summary>
	public class Telegram
	{
	}

	/// <summary>
	/// A socket callback's event, queued for the main thread.
	/// </summary>
	public class SocketEvent
	{
		public SocketEventType mType;
		public Telegram mNetBuffer;
	}

	/// <summary>
	/// A sent request waiting for its reply: AsyncSocketBase keys these by tag (mTQID) and hands
	/// the reply with that tag to mRecvProcess.
	/// </summary>
	public class TQContainer
	{
		public ReaL.Protocol mSendProtocol;
		public AsyncSocketBase.Recv_Process mRecvProcess;
		public long mTQID;
		public DateTime mSendTime;
	}
}

namespace ReaL
{
	/// <summary>
	/// A send step and the handler of its reply, as AsyncSocketBase.AsyncProcessQueueMode stores them.
	/// </summary>
	public class SendRecvProcess
	{
		public AsyncSocketBase.Send_Process mSendProcess;
		public AsyncSocketBase.Recv_Process mRecvProcess;

		public SendRecvProcess(AsyncSocketBase.Send_Process kSendProcess, AsyncSocketBase.Recv_Process kRecvProcess)
		{
			mSendProcess = kSendProcess;
			mRecvProcess = kRecvProcess;
		}
	}

	/// <summary>
	/// Entry of the socket's inspector list of test server addresses; the code reads no field of it.
	/// </summary>
	[Serializable]
	public class NetTestAddress
	{
	}
}
