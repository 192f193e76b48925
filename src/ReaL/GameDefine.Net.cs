// The network event queue items of GameDefine.cs. They hold AsyncSocketBase.Recv_Process, so they
// compile together with the sockets, while the rest of GameDefine.cs (ReaL.ILoader, the enums) does not
// need them.
namespace AsyncNetwork
{
	/// <summary>
	/// One item on the network event queue. Together it holds the event kind, the protocol and the
	/// handler that will process the reply.
	/// </summary>
	public struct NetEventQueue
	{
		public AsyncNetEvent mEventType;
		public ReaL.Protocol mProtocol;
		public AsyncSocketBase.Recv_Process mRecvProcess;
	}

	public struct CallBackPair
	{
		public AsyncSocketBase.Recv_Process mCallbackFunc;
		public System.Object mArg;
	}
}
