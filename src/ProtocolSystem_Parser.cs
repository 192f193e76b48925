/*
 * Dispatches a decoded protocol object to a per-message handler, passing a caller-chosen context
 * value of type T through unchanged. ProtocolParse reads the object's repository id, downcasts it
 * to the matching WD_ProtocolSystem class and calls that class's virtual Parse method. A subclass
 * overrides only the handlers it needs, and every handler left as is just logs "no parser" with
 * the id.
 */
using UnityEngine;
using System;

using ReaL;

public class ProtocolSystem_Parser<T>
{
    public ProtocolSystem_Parser()
    {

    }
    /// <summary>
    /// Returns false only when the id matches none of the eleven cases. A known id returns true
    /// even when its handler is the logging default, so the result tells whether the id was
    /// recognised, not whether it was acted on. A null protocol throws at the repository_id() call.
    /// </summary>
    public bool ProtocolParse(ReaL.Protocol protocol, T arg)
    {
        bool retVal = true;
        // The cast in each case relies on repository_id() naming the object's own class. For
        // example, a CGS_PING_REQ returns "WD_ProtocolSystem.CGS_PING_REQ", reaches its case and
        // casts without error, while an object whose id named a different class would throw
        // InvalidCastException.
        switch (protocol.repository_id())
        {

            case "WD_ProtocolSystem.STS_GET_CHAT_MSG_NTF":
                ParseSTS_GET_CHAT_MSG_NTF((WD_ProtocolSystem.STS_GET_CHAT_MSG_NTF)protocol, arg);
                break;
            case "WD_ProtocolSystem.CTS_PROMPT_MSG_REQ":
                ParseCTS_PROMPT_MSG_REQ((WD_ProtocolSystem.CTS_PROMPT_MSG_REQ)protocol, arg);
                break;
            case "WD_ProtocolSystem.STC_PROMPT_MSG_ACK":
                ParseSTC_PROMPT_MSG_ACK((WD_ProtocolSystem.STC_PROMPT_MSG_ACK)protocol, arg);
                break;
            case "WD_ProtocolSystem.GSC_DISCONNECT_NTF":
                ParseGSC_DISCONNECT_NTF((WD_ProtocolSystem.GSC_DISCONNECT_NTF)protocol, arg);
                break;
            case "WD_ProtocolSystem.GSC_RANKING_INFO_NTF":
                ParseGSC_RANKING_INFO_NTF((WD_ProtocolSystem.GSC_RANKING_INFO_NTF)protocol, arg);
                break;
            case "WD_ProtocolSystem.CGS_PING_REQ":
                ParseCGS_PING_REQ((WD_ProtocolSystem.CGS_PING_REQ)protocol, arg);
                break;
            case "WD_ProtocolSystem.CGS_IMMEDIATE_NOTICE_REQ":
                ParseCGS_IMMEDIATE_NOTICE_REQ((WD_ProtocolSystem.CGS_IMMEDIATE_NOTICE_REQ)protocol, arg);
                break;
            case "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK":
                ParseGSC_IMMEDIATE_NOTICE_ACK((WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK)protocol, arg);
                break;
            case "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF":
                ParseGSC_IMMEDIATE_NOTICE_NTF((WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF)protocol, arg);
                break;
            case "WD_ProtocolSystem.CGS_RANKING_INFO_REQ":
                ParseCGS_RANKING_INFO_REQ((WD_ProtocolSystem.CGS_RANKING_INFO_REQ)protocol, arg);
                break;
            case "WD_ProtocolSystem.GSC_RANKING_INFO_ACK":
                ParseGSC_RANKING_INFO_ACK((WD_ProtocolSystem.GSC_RANKING_INFO_ACK)protocol, arg);
                break;
            // Unrecognised ids are logged here rather than thrown, and the false result is the
            // caller's only signal.
            default:
                Console.WriteLine("no parser " + protocol.repository_id() );
                retVal = false;
                break;
        }

        return retVal;
    }
    /// <summary>
    /// Default handlers like this one ignore both arguments and only log. Override one in a
    /// subclass to act on the message, where arg is whatever value was handed to ProtocolParse.
    /// </summary>
    public virtual void ParseSTS_GET_CHAT_MSG_NTF( WD_ProtocolSystem.STS_GET_CHAT_MSG_NTF protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseCTS_PROMPT_MSG_REQ( WD_ProtocolSystem.CTS_PROMPT_MSG_REQ protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseSTC_PROMPT_MSG_ACK( WD_ProtocolSystem.STC_PROMPT_MSG_ACK protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseGSC_DISCONNECT_NTF( WD_ProtocolSystem.GSC_DISCONNECT_NTF protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseGSC_RANKING_INFO_NTF( WD_ProtocolSystem.GSC_RANKING_INFO_NTF protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseCGS_PING_REQ( WD_ProtocolSystem.CGS_PING_REQ protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseCGS_IMMEDIATE_NOTICE_REQ( WD_ProtocolSystem.CGS_IMMEDIATE_NOTICE_REQ protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseGSC_IMMEDIATE_NOTICE_ACK( WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseGSC_IMMEDIATE_NOTICE_NTF( WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseCGS_RANKING_INFO_REQ( WD_ProtocolSystem.CGS_RANKING_INFO_REQ protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
    public virtual void ParseGSC_RANKING_INFO_ACK( WD_ProtocolSystem.GSC_RANKING_INFO_ACK protocol, T arg)
    {
        Console.WriteLine("no parser " + protocol.repository_id());
    }
}
