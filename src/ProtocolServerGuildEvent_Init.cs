/*
 * Registers the twenty guild event message factories with the protocol broker and maps each
 * message's full name string back to its CLR type. The list opens with a register request,
 * acknowledgement and rejection, followed by pairs in which each CGES message ending in NTF comes
 * just before the GESC message ending in BRC with the same name stem. Init has to run before code
 * asks any of these classes for its factory instance. GetType and Init list the same twenty names
 * in the same order, so a message added to one list must also be added to the other.
 */
using System;
using System.Collections.Generic;

using ReaL;

public class ProtocolServerGuildEvent_Init
{
    private static Dictionary<string,int> map;

    public ProtocolServerGuildEvent_Init()
    {
    }

    /// <summary>
    /// The trailing numbers count the calls from 0 to 19 in order. In the chat group, each such
    /// number is the id that class's Factory.Init passes to the broker, so keep these numbers in
    /// step with the guild classes' own registrations whenever a message is added, removed or
    /// moved.
    /// </summary>
    public static void Init(){
        WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ.Factory.Init(); //0
        WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK.Factory.Init(); //1
        WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK.Factory.Init(); //2
        WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC.Factory.Init(); //3
        WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF.Factory.Init(); //4
        WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC.Factory.Init(); //5
        WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF.Factory.Init(); //6
        WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC.Factory.Init(); //7
        WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF.Factory.Init(); //8
        WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC.Factory.Init(); //9
        WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF.Factory.Init(); //10
        WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC.Factory.Init(); //11
        WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF.Factory.Init(); //12
        WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC.Factory.Init(); //13
        WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF.Factory.Init(); //14
        WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC.Factory.Init(); //15
        WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF.Factory.Init(); //16
        WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC.Factory.Init(); //17
        WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF.Factory.Init(); //18
        WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC.Factory.Init(); //19
    }
    /// <summary>
    /// Each case string has the form namespace, dot, class name, the same form the chat classes
    /// return from repository_id, so a message's id string can be passed straight in to get its
    /// Type.
    /// </summary>
    public static Type GetType(string type_name)
    {
        Type target = null;
        switch(type_name){
        case "WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_REGISTER_REQ);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_REGISTER_ACK);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_REGISTER_NAK);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_REGISTER_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_GUILD_OUT_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_GUILD_OUT_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_GUILD_KICK_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_GUILD_KICK_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_GUILD_ACCEPT_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_GUILD_ACCEPT_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_GUILD_CHAT_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_GUILD_CHAT_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_WRITE_UNIT_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_WRITE_UNIT_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_USER_GUILD_REPLY_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_USER_GUILD_REPLY_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_START_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_START_BRC);
            break;
        case "WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF":
            target = typeof(WD_ProtocolGuildEvent.CGES_GUILD_BATTLE_END_NTF);
            break;
        case "WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC":
            target = typeof(WD_ProtocolGuildEvent.GESC_GUILD_BATTLE_END_BRC);
            break;
        // An unrecognised name is logged and null is returned, so callers must check the result
        // before using it, for example before passing it to reflection calls.
        default:
            System.Console.WriteLine("no type "+type_name);
            break;
        }
        return target;
    }
}
