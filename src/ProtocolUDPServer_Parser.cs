/*
 * Routes a received ReaL.Protocol to a per-message handler picked by its repository_id string,
 * carrying a caller-supplied value of type T through unchanged. ProtocolParse casts the message to
 * the class that string names and calls the matching virtual Parse method. A subclass overrides
 * the handlers it needs, and a handler left as is only prints "no parser" with the id. The case
 * strings must match each message class's repository_id and the names in
 * ProtocolUDPServer_Init.GetType.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// T has no constraint and is never read here, so arg may be any value, null included, as long as
/// the overriding handlers accept it.
/// </summary>
public class ProtocolUDPServer_Parser<T>
{
	static Dictionary< string, int > msId;
	public ProtocolUDPServer_Parser()
	{
			
	}
	/// <summary>
	/// protocol must not be null, since repository_id() is called on it before a case is chosen.
	/// The method returns false only for an unmatched id, so true does not mean an overriding
	/// handler ran.
	/// </summary>
	public bool  ProtocolParse( ReaL.Protocol protocol, T arg )
	{
		bool rt = true;
		switch( protocol.repository_id() )
		{
			// Each explicit cast throws InvalidCastException if an object reports this id but is
			// of another class. The message classes shown each return their own full name, so the
			// cast holds for them.
			case "WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF":
				ParseSTS_GUILD_NORMAL_MSG_UPDATE_NTF( (WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF":
				ParseSTS_GUILD_UNIT_MSG_UPDATE_NTF( (WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF":
				ParseSTS_GUILD_JOIN_REQUEST_NTF( (WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF":
				ParseSTS_ACCEPT_JOIN_GUILD_NTF( (WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF":
				ParseSTS_DENY_JOIN_GUILD_NTF( (WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_OUT_NTF":
				ParseSTS_GUILD_OUT_NTF( (WD_ProtocolUDPServer.STS_GUILD_OUT_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF":
				ParseSTS_GUILD_DESTROY_NTF( (WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF":
				ParseSTS_CHANGE_GUILDER_GRADE_NTF( (WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF":
				ParseSTS_CHANGE_GUILD_EMBLEM_NTF( (WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF":
				ParseSTS_GUILD_INTRODUCE_NTF( (WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF":
				ParseSTS_GUILD_NOTICE_NTF( (WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF":
				ParseSTS_GUILD_USER_LEVEL_UPDATE_NTF( (WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF":
				ParseSTS_GIVE_GUILD_UNIT_NTF( (WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF )protocol, arg );
				break;
		
			case "WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF":
				ParseSTS_UPDATE_USER_GP_NTF( (WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF )protocol, arg );
				break;
		
		// Any other id, an empty one among them, prints "no parser" plus the id and makes
		// ProtocolParse return false without throwing.
		default:
			Console.WriteLine("no parser " + protocol.repository_id() );
			rt = false;
			break;
		};
		return rt;
	}
	
	/// <summary>
	/// The base handlers only log, and the message still counts as parsed. An override replaces
	/// this print entirely, so it must log for itself if that output is wanted.
	/// </summary>
	public virtual void ParseSTS_GUILD_NORMAL_MSG_UPDATE_NTF( WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_UNIT_MSG_UPDATE_NTF( WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_JOIN_REQUEST_NTF( WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_ACCEPT_JOIN_GUILD_NTF( WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_DENY_JOIN_GUILD_NTF( WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_OUT_NTF( WD_ProtocolUDPServer.STS_GUILD_OUT_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_DESTROY_NTF( WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_CHANGE_GUILDER_GRADE_NTF( WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_CHANGE_GUILD_EMBLEM_NTF( WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_INTRODUCE_NTF( WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_NOTICE_NTF( WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GUILD_USER_LEVEL_UPDATE_NTF( WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	public virtual void ParseSTS_GIVE_GUILD_UNIT_NTF( WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
	/// <summary>
	/// This is the last of the fourteen handlers. Adding a message means adding both a case to
	/// ProtocolParse and a virtual method here, or the new id falls to the default case.
	/// </summary>
	public virtual void ParseSTS_UPDATE_USER_GP_NTF( WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF protocol, T arg )
	{
		Console.WriteLine("no parser " + protocol.repository_id() );
	}
	
}
