/// <summary>
/// Sends a packet to the server node it is meant for. The battle node is reached over the game
/// connection (AsyncSocket), like every other battle request.
/// </summary>
public class NetNodeManager
{
    static NetNodeManager mInstance;
    public static NetNodeManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new NetNodeManager();
            return mInstance;
        }
    }

    public int SocketSend(ServerNodeType eNode, ReaL.Protocol kProtocol)
    {
        return AsyncSocket.Instance.Send(kProtocol);
    }
}
