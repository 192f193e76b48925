/*
 * Registers the WD_ProtocolSystem message factories with the protocol broker and maps repository
 * id strings back to CLR types. Init must run before any message's CreateInstance or factoryObject
 * is used, because both read the static selfInstance that each Factory.Init assigns.
 */
using UnityEngine;
using System;

using ReaL;

public class ProtocolSystem_Init
{
    public ProtocolSystem_Init()
    {
    }
    /// <summary>
    /// Each call stores the broker's return value in that factory's static selfInstance. For the
    /// factories in WD_ProtocolSystem.cs the broker key is "ProtocolSystem" plus a slot number, so
    /// STS_GET_CHAT_MSG_NTF takes 0 and CTS_PROMPT_MSG_REQ takes 1.
    /// </summary>
    public static void Init()
    {
        WD_ProtocolSystem.STS_GET_CHAT_MSG_NTF.Factory.Init();
        WD_ProtocolSystem.CTS_PROMPT_MSG_REQ.Factory.Init();
        WD_ProtocolSystem.STC_PROMPT_MSG_ACK.Factory.Init();
        WD_ProtocolSystem.GSC_DISCONNECT_NTF.Factory.Init();
        WD_ProtocolSystem.GSC_RANKING_INFO_NTF.Factory.Init();
        WD_ProtocolSystem.CGS_PING_REQ.Factory.Init();
        WD_ProtocolSystem.CGS_IMMEDIATE_NOTICE_REQ.Factory.Init();
        WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK.Factory.Init();
        WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF.Factory.Init();
        WD_ProtocolSystem.CGS_RANKING_INFO_REQ.Factory.Init();
        WD_ProtocolSystem.GSC_RANKING_INFO_ACK.Factory.Init();
    }
    /// <summary>
    /// Keys are the strings each message's repository_id() builds, for example "WD_ProtocolSystem"
    /// + ".CGS_PING_REQ". An unknown name, or null (which a string switch sends to default), is
    /// logged and yields null, so callers must check the result.
    /// </summary>
    public static Type GetType(string type_name)
    {
        Type retVal = (Type)null;
        switch (type_name)
        {
            case "WD_ProtocolSystem.STS_GET_CHAT_MSG_NTF": retVal = typeof(WD_ProtocolSystem.STS_GET_CHAT_MSG_NTF); break;
            case "WD_ProtocolSystem.CTS_PROMPT_MSG_REQ": retVal = typeof(WD_ProtocolSystem.CTS_PROMPT_MSG_REQ); break;
            case "WD_ProtocolSystem.STC_PROMPT_MSG_ACK": retVal = typeof(WD_ProtocolSystem.STC_PROMPT_MSG_ACK); break;
            case "WD_ProtocolSystem.GSC_DISCONNECT_NTF": retVal = typeof(WD_ProtocolSystem.GSC_DISCONNECT_NTF); break;
            case "WD_ProtocolSystem.GSC_RANKING_INFO_NTF": retVal = typeof(WD_ProtocolSystem.GSC_RANKING_INFO_NTF); break;
            case "WD_ProtocolSystem.CGS_PING_REQ": retVal = typeof(WD_ProtocolSystem.CGS_PING_REQ); break;
            case "WD_ProtocolSystem.CGS_IMMEDIATE_NOTICE_REQ": retVal = typeof(WD_ProtocolSystem.CGS_IMMEDIATE_NOTICE_REQ); break;
            case "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK": retVal = typeof(WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK); break;
            case "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF": retVal = typeof(WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_NTF); break;
            case "WD_ProtocolSystem.CGS_RANKING_INFO_REQ": retVal = typeof(WD_ProtocolSystem.CGS_RANKING_INFO_REQ); break;
            case "WD_ProtocolSystem.GSC_RANKING_INFO_ACK": retVal = typeof(WD_ProtocolSystem.GSC_RANKING_INFO_ACK); break;
			default: Console.WriteLine("no type " + type_name); break;
        }
        return retVal;
    }

}
