/*
 * Routes a received chat message to a typed handler by matching its repository_id string, casting
 * it to the concrete class and passing along a caller-supplied argument of type T unchanged. The
 * five handlers are virtual and by default only print the id, so a subclass overrides the ones it
 * acts on. ProtocolParse is the single entry point; it returns false only when the id matches none
 * of the five chat messages.
 */
using System;
using System.Collections.Generic;

using ReaL;

public class ProtocolServerChat_Parser<T> {
    private static Dictionary<string,int> map;

	public ProtocolServerChat_Parser(){
    }

    /// <summary>
    /// Returns true for any of the five known ids even when the chosen handler is the default one
    /// that only prints, so true means the message was routed, not that anything acted on it.
    /// </summary>
    public bool ProtocolParse(Protocol protocol, T arg)
	{
        bool bRet = true;
        switch(protocol.repository_id()){
        case "WD_ProtocolChat.CCTS_USER_REGISTER_REQ":
            ParseCCTS_USER_REGISTER_REQ((WD_ProtocolChat.CCTS_USER_REGISTER_REQ)protocol, arg);
            break;
        case "WD_ProtocolChat.CTSC_USER_REGISTER_ACK":
            ParseCTSC_USER_REGISTER_ACK((WD_ProtocolChat.CTSC_USER_REGISTER_ACK)protocol, arg);
            break;
        case "WD_ProtocolChat.CTSC_USER_REGISTER_NAK":
            ParseCTSC_USER_REGISTER_NAK((WD_ProtocolChat.CTSC_USER_REGISTER_NAK)protocol, arg);
            break;
        case "WD_ProtocolChat.CCTS_USER_CHATTING_NTF":
            ParseCCTS_USER_CHATTING_NTF((WD_ProtocolChat.CCTS_USER_CHATTING_NTF)protocol, arg);
            break;
        case "WD_ProtocolChat.CTSC_USER_CHATTING_BRC":
            ParseCTSC_USER_CHATTING_BRC((WD_ProtocolChat.CTSC_USER_CHATTING_BRC)protocol, arg);
            break;
        // Any other id is logged and reported as false; this includes
        // "WD_ProtocolLogin.TEST_PACKET_REP", which has no case here.
        default:
            System.Console.WriteLine("no parser "+protocol.repository_id());
            bRet = false;
            break;
        }
        return bRet;
	}

    /// <summary>
    /// Default handlers only print the id, so a subclass must override every handler it needs;
    /// ProtocolParse gives no other sign that a message reached one of these defaults.
    /// </summary>
    public virtual void ParseCCTS_USER_REGISTER_REQ(WD_ProtocolChat.CCTS_USER_REGISTER_REQ protocol, T arg)
    {
        System.Console.WriteLine("no parser "+protocol.repository_id());
    }
    public virtual void ParseCTSC_USER_REGISTER_ACK(WD_ProtocolChat.CTSC_USER_REGISTER_ACK protocol, T arg)
    {
        System.Console.WriteLine("no parser "+protocol.repository_id());
    }
    public virtual void ParseCTSC_USER_REGISTER_NAK(WD_ProtocolChat.CTSC_USER_REGISTER_NAK protocol, T arg)
    {
        System.Console.WriteLine("no parser "+protocol.repository_id());
    }
    public virtual void ParseCCTS_USER_CHATTING_NTF(WD_ProtocolChat.CCTS_USER_CHATTING_NTF protocol, T arg)
    {
        System.Console.WriteLine("no parser "+protocol.repository_id());
    }
    public virtual void ParseCTSC_USER_CHATTING_BRC(WD_ProtocolChat.CTSC_USER_CHATTING_BRC protocol, T arg)
    {
        System.Console.WriteLine("no parser "+protocol.repository_id());
    }
}
