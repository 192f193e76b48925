/*
 * Dispatches a received Protocol message to a per-type handler chosen by its repository_id string,
 * passing along a caller-supplied argument of type T. Subclasses override only the Parse methods
 * for the messages they handle. Every handler left alone falls back to a console "no parser"
 * message. ProtocolParse returns false only when the id matches none of the 37 known names, so a
 * true result does not mean an override ran. The names and order follow ProtocolAuth_Init, and a
 * new message type needs a case here and a virtual Parse method as well.
 */
using System;
using ReaL;
using WD_ProtocolAuth;

/// <summary>
/// T is unconstrained and is forwarded unchanged to the chosen handler; this base class never reads
/// it, so its meaning, and whether null is allowed, is up to the overriding subclass.
/// </summary>
public class ProtocolAuth_Parser<T> {

	/// <summary>
	/// No fields to set up, so the constructor does nothing.
	/// </summary>
	public ProtocolAuth_Parser () {
	}

	/// <summary>
	/// Reads protocol.repository_id(), picks the matching case, casts protocol to that concrete
	/// class and calls the virtual handler for it. A null protocol throws NullReferenceException at
	/// the repository_id call, before any case is tried.
	/// </summary>
	public bool ProtocolParse(Protocol protocol, T arg)
	{
		// Starts as true and is cleared only in the default branch, so every recognized id yields
		// true.
		bool result = true;
		// The switch compares ordinally and case-sensitively, so ids must carry the
		// "WD_ProtocolAuth." prefix exactly as written.
		switch (protocol.repository_id()){
			// Each cast is an explicit downcast. If an object reports an id whose class does not
			// match its runtime type, the cast throws InvalidCastException instead of returning
			// false.
			case "WD_ProtocolAuth.CLS_CURRENT_VERSION_REQ" : ParseCLS_CURRENT_VERSION_REQ((CLS_CURRENT_VERSION_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.LSC_CURRENT_VERSION_ACK" : ParseLSC_CURRENT_VERSION_ACK((LSC_CURRENT_VERSION_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_USER_LOGIN_REQ" : ParseCGS_USER_LOGIN_REQ((CGS_USER_LOGIN_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_LOGIN_ACK" : ParseGSC_USER_LOGIN_ACK((GSC_USER_LOGIN_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_LOGIN_NAK" : ParseGSC_USER_LOGIN_NAK((GSC_USER_LOGIN_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_END_LOGIN_NTF" : ParseGSC_USER_END_LOGIN_NTF((GSC_USER_END_LOGIN_NTF)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_USER_REGISTER_REQ" : ParseCGS_USER_REGISTER_REQ((CGS_USER_REGISTER_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_REGISTER_ACK" : ParseGSC_USER_REGISTER_ACK((GSC_USER_REGISTER_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_REGISTER_NAK" : ParseGSC_USER_REGISTER_NAK((GSC_USER_REGISTER_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_CHECK_NICK_REQ" : ParseCGS_CHECK_NICK_REQ((CGS_CHECK_NICK_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CHECK_NICK_ACK" : ParseGSC_CHECK_NICK_ACK((GSC_CHECK_NICK_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CHECK_NICK_NAK" : ParseGSC_CHECK_NICK_NAK((GSC_CHECK_NICK_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_CREATE_USER_REQ" : ParseCGS_CREATE_USER_REQ((CGS_CREATE_USER_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CREATE_USER_ACK" : ParseGSC_CREATE_USER_ACK((GSC_CREATE_USER_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CREATE_USER_NAK" : ParseGSC_CREATE_USER_NAK((GSC_CREATE_USER_NAK)protocol, arg);break;
			// GSC_DISCONNECT_NTF has no request partner in this list and is dispatched like any
			// other id.
			case "WD_ProtocolAuth.GSC_DISCONNECT_NTF" : ParseGSC_DISCONNECT_NTF((GSC_DISCONNECT_NTF)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ" : ParseCGS_CREATE_USERNICK_REQ((CGS_CREATE_USERNICK_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CREATE_USERNICK_ACK" : ParseGSC_CREATE_USERNICK_ACK((GSC_CREATE_USERNICK_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CREATE_USERNICK_NAK" : ParseGSC_CREATE_USERNICK_NAK((GSC_CREATE_USERNICK_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ" : ParseCGS_CHANGE_ACCOUNT_REQ((CGS_CHANGE_ACCOUNT_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_ACK" : ParseGSC_CHANGE_ACCOUNT_ACK((GSC_CHANGE_ACCOUNT_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_CHANGE_ACCOUNT_NAK" : ParseGSC_CHANGE_ACCOUNT_NAK((GSC_CHANGE_ACCOUNT_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_USER_UNREGISTER_REQ" : ParseCGS_USER_UNREGISTER_REQ((CGS_USER_UNREGISTER_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_UNREGISTER_ACK" : ParseGSC_USER_UNREGISTER_ACK((GSC_USER_UNREGISTER_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_UNREGISTER_NAK" : ParseGSC_USER_UNREGISTER_NAK((GSC_USER_UNREGISTER_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ" : ParseCGS_USER_CANCEL_UNREGISTER_REQ((CGS_USER_CANCEL_UNREGISTER_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_ACK" : ParseGSC_USER_CANCEL_UNREGISTER_ACK((GSC_USER_CANCEL_UNREGISTER_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_USER_CANCEL_UNREGISTER_NAK" : ParseGSC_USER_CANCEL_UNREGISTER_NAK((GSC_USER_CANCEL_UNREGISTER_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_FENRETO_SECURITY_REQ" : ParseCGS_FENRETO_SECURITY_REQ((CGS_FENRETO_SECURITY_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURITY_ACK" : ParseGSC_FENRETO_SECURITY_ACK((GSC_FENRETO_SECURITY_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURITY_NAK" : ParseGSC_FENRETO_SECURITY_NAK((GSC_FENRETO_SECURITY_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_FENRETO_SECURAPP_TOKEN_REQ" : ParseCGS_FENRETO_SECURAPP_TOKEN_REQ((CGS_FENRETO_SECURAPP_TOKEN_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_TOKEN_ACK" : ParseGSC_FENRETO_SECURAPP_TOKEN_ACK((GSC_FENRETO_SECURAPP_TOKEN_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_TOKEN_NAK" : ParseGSC_FENRETO_SECURAPP_TOKEN_NAK((GSC_FENRETO_SECURAPP_TOKEN_NAK)protocol, arg);break;
			case "WD_ProtocolAuth.CGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ" : ParseCGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ((CGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK" : ParseGSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK((GSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK)protocol, arg);break;
			case "WD_ProtocolAuth.GSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK" : ParseGSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK((GSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK)protocol, arg);break;
			// Unknown ids log "no parser " plus the id and make the method return false. Because
			// repository_id() is called a second time here, it should return the same value on
			// each call for the log to match the switched value.
			default: System.Console.WriteLine("no parser "+protocol.repository_id());result = false;break;
		}
		// Example: a subclass overrides only ParseCGS_USER_LOGIN_REQ. A CGS_USER_LOGIN_REQ runs
		// the override and returns true, and a GSC_DISCONNECT_NTF runs the base handler, prints
		// "no parser", and still returns true. An unknown id prints "no parser" and returns false.
		return result;
	}

	/// <summary>
	/// Default handler shared in form by all 37 methods below: it ignores arg and only prints "no
	/// parser " plus the message id. Override it in a subclass to handle this message; calling base
	/// is not needed.
	/// </summary>
	public virtual void ParseCLS_CURRENT_VERSION_REQ(CLS_CURRENT_VERSION_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseLSC_CURRENT_VERSION_ACK(LSC_CURRENT_VERSION_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_USER_LOGIN_REQ(CGS_USER_LOGIN_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_LOGIN_ACK(GSC_USER_LOGIN_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_LOGIN_NAK(GSC_USER_LOGIN_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_END_LOGIN_NTF(GSC_USER_END_LOGIN_NTF protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_USER_REGISTER_REQ(CGS_USER_REGISTER_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_REGISTER_ACK(GSC_USER_REGISTER_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_REGISTER_NAK(GSC_USER_REGISTER_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_CHECK_NICK_REQ(CGS_CHECK_NICK_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CHECK_NICK_ACK(GSC_CHECK_NICK_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CHECK_NICK_NAK(GSC_CHECK_NICK_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_CREATE_USER_REQ(CGS_CREATE_USER_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CREATE_USER_ACK(GSC_CREATE_USER_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CREATE_USER_NAK(GSC_CREATE_USER_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	/// <summary>
	/// Like the other defaults, this one returns normally after printing, so an unhandled message
	/// type never surfaces as an error to the caller of ProtocolParse.
	/// </summary>
	public virtual void ParseGSC_DISCONNECT_NTF(GSC_DISCONNECT_NTF protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_CREATE_USERNICK_REQ(CGS_CREATE_USERNICK_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CREATE_USERNICK_ACK(GSC_CREATE_USERNICK_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CREATE_USERNICK_NAK(GSC_CREATE_USERNICK_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_CHANGE_ACCOUNT_REQ(CGS_CHANGE_ACCOUNT_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CHANGE_ACCOUNT_ACK(GSC_CHANGE_ACCOUNT_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_CHANGE_ACCOUNT_NAK(GSC_CHANGE_ACCOUNT_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_USER_UNREGISTER_REQ(CGS_USER_UNREGISTER_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_UNREGISTER_ACK(GSC_USER_UNREGISTER_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_UNREGISTER_NAK(GSC_USER_UNREGISTER_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_USER_CANCEL_UNREGISTER_REQ(CGS_USER_CANCEL_UNREGISTER_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_CANCEL_UNREGISTER_ACK(GSC_USER_CANCEL_UNREGISTER_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_USER_CANCEL_UNREGISTER_NAK(GSC_USER_CANCEL_UNREGISTER_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	/// <summary>
	/// Each signature takes the concrete message class, so an override can read that message's own
	/// members directly without casting again.
	/// </summary>
	public virtual void ParseCGS_FENRETO_SECURITY_REQ(CGS_FENRETO_SECURITY_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_FENRETO_SECURITY_ACK(GSC_FENRETO_SECURITY_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_FENRETO_SECURITY_NAK(GSC_FENRETO_SECURITY_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_FENRETO_SECURAPP_TOKEN_REQ(CGS_FENRETO_SECURAPP_TOKEN_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_FENRETO_SECURAPP_TOKEN_ACK(GSC_FENRETO_SECURAPP_TOKEN_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_FENRETO_SECURAPP_TOKEN_NAK(GSC_FENRETO_SECURAPP_TOKEN_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseCGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ(CGS_FENRETO_SECURAPP_VERIFY_VALUE_REQ protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	public virtual void ParseGSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK(GSC_FENRETO_SECURAPP_VERIFY_VALUE_ACK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
	/// <summary>
	/// The last of the defaults. Each handler's name is "Parse" followed by the part of its id
	/// after "WD_ProtocolAuth.", which keeps the case list above and these methods easy to match
	/// up.
	/// </summary>
	public virtual void ParseGSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK(GSC_FENRETO_SECURAPP_VERIFY_VALUE_NAK protocol, T arg){System.Console.WriteLine("no parser " + protocol.repository_id());}
}
