/*
 * Wires up the authentication message types: it runs the static Factory initialization of each one
 * and maps their fully qualified names back to Type objects. Init and GetType both cover the same
 * 37 message types, and ProtocolAuth_Parser below dispatches on the same names. A message type
 * added to one list is not picked up by the other, so both need a new entry.
 */
using System;
using ReaL;
using WD_ProtocolAuth;

/// <summary>
/// The class has no fields, so an instance carries no state and both working members are static.
/// </summary>
public class ProtocolAuth_Init {

	public ProtocolAuth_Init () {
	}

	/// <summary>
	/// Calls Init on the static Factory of every message type, one after another, with no checks or
	/// return value; any exception thrown by one Init stops the remaining calls.
	/// </summary>
	public static void Init()
	{
		// Each request is followed by its matching ACK, NAK or NTF replies, in the same order as
		// the GetType cases below, which makes gaps easy to spot when comparing the two lists.
		CLS_CURRENT_VERSION_REQ.Factory.Init();
		LSC_CURRENT_VERSION_ACK.Factory.Init();
		CGS_USER_LOGIN_REQ.Factory.Init();
		GSC_USER_LOGIN_ACK.Factory.Init();
		GSC_USER_LOGIN_NAK.Factory.Init();
		GSC_USER_END_LOGIN_NTF.Factory.Init();
		CGS_USER_REGISTER_REQ.Factory.Init();
		GSC_USER_REGISTER_ACK.Factory.Init();
		GSC_USER_REGISTER_NAK.Factory.Init();
		CGS_CHECK_NICK_REQ.Factory.Init();
		GSC_CHECK_NICK_ACK.Factory.Init();
		GSC_CHECK_NICK_NAK.Factory.Init();
		CGS_CREATE_USER_REQ.Factory.Init();
		GSC_CREATE_USER_ACK.Factory.Init();
		GSC_CREATE_USER_NAK.Factory.Init();
		GSC_DISCONNECT_NTF.Factory.Init();
		CGS_CREATE_USERNICK_REQ.Factory.Init();
		GSC_CREATE_USERNICK_ACK.Factory.Init();
		GSC_CREATE_USERNICK_NAK.Factory.Init();
		CGS_CHANGE_ACCOUNT_REQ.Factory.Init();
		GSC_CHANGE_ACCOUNT_ACK.Factory.Init();
		GSC_CHANGE_ACCOUNT_NAK.Factory.Init();
		CGS_USER_UNREGISTER_REQ.Factory.Init();
		GSC_USER_UNREGISTER_ACK.Factory.Init();
		GSC_USER_UNREGISTER_NAK.Factory.Init();
		CGS_USER_CANCEL_UNREGISTER_REQ.Factory.Init();
		GSC_USER_CANCEL_UNREGISTER_ACK.Factory.Init();
		GSC_USER_CANCEL_UNREGISTER_NAK.Factory.Init();
		CGS_FENRETO_SECURITY_REQ.Factory.Init();
		GSC_FENRETO_SECURITY_ACK.Factory.Init();
		GSC_FENRETO_SECURITY_NAK.Factory.Init();
		CGS_FENRETO_SECURAPP_TOKEN_REQ.Factory.Init();
		GSC_FENRETO_SECURAPP_TOKEN_ACK.Factory.Init();
		GSC_FENRETO_SECURAPP_TOKEN_NAK.Factory.Init();
		CGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ.Factory.Init();
		GSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK.Factory.Init();
		GSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK.Factory.Init();
	}

	/// <summary>
	/// Turns a fully qualified message name, such as "WD_ProtocolAuth.CGS_USER_LOGIN_REQ", into its
	/// Type. For example, "WD_ProtocolAuth.GSC_CHECK_NICK_ACK" returns typeof(GSC_CHECK_NICK_ACK),
	/// while the short name "GSC_CHECK_NICK_ACK" matches no case and returns null.
	/// </summary>
	public static Type GetType(string type_name){
		Type type = null;
		// A string switch compares ordinally and case-sensitively, so the namespace prefix and
		// exact casing must match. A null type_name matches no case and falls through to default.
		switch (type_name){
			case "WD_ProtocolAuth.CLS_CURRENT_VERSION_REQ" : type = typeof(CLS_CURRENT_VERSION_REQ); break;
			case "WD_ProtocolAuth.LSC_CURRENT_VERSION_ACK" : type = typeof(LSC_CURRENT_VERSION_ACK); break;
			case "WD_ProtocolAuth.CGS_USER_LOGIN_REQ" : type = typeof(CGS_USER_LOGIN_REQ); break;
			case "WD_ProtocolAuth.GSC_USER_LOGIN_ACK" : type = typeof(GSC_USER_LOGIN_ACK); break;
			case "WD_ProtocolAuth.GSC_USER_LOGIN_NAK" : type = typeof(GSC_USER_LOGIN_NAK); break;
			case "WD_ProtocolAuth.GSC_USER_END_LOGIN_NTF" : type = typeof(GSC_USER_END_LOGIN_NTF); break;
			case "WD_ProtocolAuth.CGS_USER_REGISTER_REQ" : type = typeof(CGS_USER_REGISTER_REQ); break;
			case "WD_ProtocolAuth.GSC_USER_REGISTER_ACK" : type = typeof(GSC_USER_REGISTER_ACK); break;
			case "WD_ProtocolAuth.GSC_USER_REGISTER_NAK" : type = typeof(GSC_USER_REGISTER_NAK); break;
			case "WD_ProtocolAuth.CGS_CHECK_NICK_REQ" : type = typeof(CGS_CHECK_NICK_REQ); break;
			case "WD_ProtocolAuth.GSC_CHECK_NICK_ACK" : type = typeof(GSC_CHECK_NICK_ACK); break;
			case "WD_ProtocolAuth.GSC_CHECK_NICK_NAK" : type = typeof(GSC_CHECK_NICK_NAK); break;
			case "WD_ProtocolAuth.CGS_CREATE_USER_REQ" : type = typeof(CGS_CREATE_USER_REQ); break;
			case "WD_ProtocolAuth.GSC_CREATE_USER_ACK" : type = typeof(GSC_CREATE_USER_ACK); break;
			case "WD_ProtocolAuth.GSC_CREATE_USER_NAK" : type = typeof(GSC_CREATE_USER_NAK); break;
			case "WD_ProtocolAuth.GSC_DISCONNECT_NTF" : type = typeof(GSC_DISCONNECT_NTF); break;
			case "WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ" : type = typeof(CGS_CREATE_USERNICK_REQ); break;
			case "WD_ProtocolAuth.GSC_CREATE_USERNICK_ACK" : type = typeof(GSC_CREATE_USERNICK_ACK); break;
			case "WD_ProtocolAuth.GSC_CREATE_USERNICK_NAK" : type = typeof(GSC_CREATE_USERNICK_NAK); break;
			case "WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ" : type = typeof(CGS_CHANGE_ACCOUNT_REQ); break;
			case "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK" : type = typeof(GSC_CHANGE_ACCOUNT_ACK); break;
			case "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_NAK" : type = typeof(GSC_CHANGE_ACCOUNT_NAK); break;
			case "WD_ProtocolAuth.CGS_USER_UNREGISTER_REQ" : type = typeof(CGS_USER_UNREGISTER_REQ); break;
			case "WD_ProtocolAuth.GSC_USER_UNREGISTER_ACK" : type = typeof(GSC_USER_UNREGISTER_ACK); break;
			case "WD_ProtocolAuth.GSC_USER_UNREGISTER_NAK" : type = typeof(GSC_USER_UNREGISTER_NAK); break;
			case "WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ" : type = typeof(CGS_USER_CANCEL_UNREGISTER_REQ); break;
			case "WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_ACK" : type = typeof(GSC_USER_CANCEL_UNREGISTER_ACK); break;
			case "WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_NAK" : type = typeof(GSC_USER_CANCEL_UNREGISTER_NAK); break;
			case "WD_ProtocolAuth.CGS_FENRETO_SECURITY_REQ" : type = typeof(CGS_FENRETO_SECURITY_REQ); break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURITY_ACK" : type = typeof(GSC_FENRETO_SECURITY_ACK); break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURITY_NAK" : type = typeof(GSC_FENRETO_SECURITY_NAK); break;
			case "WD_ProtocolAuth.CGS_FENRETO_SECURAPP_TOKEN_REQ" : type = typeof(CGS_FENRETO_SECURAPP_TOKEN_REQ); break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_TOKEN_ACK" : type = typeof(GSC_FENRETO_SECURAPP_TOKEN_ACK); break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_TOKEN_NAK" : type = typeof(GSC_FENRETO_SECURAPP_TOKEN_NAK); break;
			case "WD_ProtocolAuth.CGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ" : type = typeof(CGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ); break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK" : type = typeof(GSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK); break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK" : type = typeof(GSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK); break;
			// An unknown name only logs "no type " plus the name to the console and leaves type
			// null, so callers must check for null themselves; a null name prints just "no type ".
			default: System.Console.WriteLine("no type "+type_name);break;
		}
		// Returns null for every unmatched name and never throws.
		return type;
	}

}
