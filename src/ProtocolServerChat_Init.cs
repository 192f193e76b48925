/*
 * Registers the five chat message factories with the protocol broker and maps each message's full
 * name string back to its CLR type. Call Init before any chat message's CreateInstance or
 * factoryObject, because each Factory.Instance stays null until that class's own Factory.Init has
 * run.
 */
using System;
using System.Collections.Generic;

using ReaL;

public class ProtocolServerChat_Init
{
    private static Dictionary<string,int> map;

    public ProtocolServerChat_Init()
    {
    }

    /// <summary>
    /// Each trailing number equals the id that class's Factory.Init passes to the broker under the
    /// "ProtocolServerChat" group, from 0 for the register request to 4 for the chat broadcast.
    /// </summary>
    public static void Init(){
        WD_ProtocolChat.CCTS_USER_REGISTER_REQ.Factory.Init(); //0
        WD_ProtocolChat.CTSC_USER_REGISTER_ACK.Factory.Init(); //1
        WD_ProtocolChat.CTSC_USER_REGISTER_NAK.Factory.Init(); //2
        WD_ProtocolChat.CCTS_USER_CHATTING_NTF.Factory.Init(); //3
        WD_ProtocolChat.CTSC_USER_CHATTING_BRC.Factory.Init(); //4
    }
    public static Type GetType(string type_name)
    {
        Type target = null;
        switch(type_name){
        case "WD_ProtocolChat.CCTS_USER_REGISTER_REQ":
            target = typeof(WD_ProtocolChat.CCTS_USER_REGISTER_REQ);
            break;
        case "WD_ProtocolChat.CTSC_USER_REGISTER_ACK":
            target = typeof(WD_ProtocolChat.CTSC_USER_REGISTER_ACK);
            break;
        case "WD_ProtocolChat.CTSC_USER_REGISTER_NAK":
            target = typeof(WD_ProtocolChat.CTSC_USER_REGISTER_NAK);
            break;
        case "WD_ProtocolChat.CCTS_USER_CHATTING_NTF":
            target = typeof(WD_ProtocolChat.CCTS_USER_CHATTING_NTF);
            break;
        case "WD_ProtocolChat.CTSC_USER_CHATTING_BRC":
            target = typeof(WD_ProtocolChat.CTSC_USER_CHATTING_BRC);
            break;
        // An unrecognised name is logged and null is returned, so callers must check the result
        // before using it.
        default:
            System.Console.WriteLine("no type "+type_name);
            break;
        }
        return target;
    }
}
