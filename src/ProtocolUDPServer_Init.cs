/*
 * Registers the factory of each of fourteen WD_ProtocolUDPServer message classes through Init, and
 * turns a message's full repository id string back into its Type through GetType. Init has to run
 * before any message's CreateInstance or factoryObject, because each Factory.Instance only returns
 * a static field that its own Factory.Init fills in. Each Factory.Init passes
 * ReaL.ProtocolBroker.registProtocolFactory the group "ProtocolUDPServer" and a hard-coded number.
 * GetType's case strings must equal what each class returns from repository_id.
 */
using System;
using System.Collections.Generic;
public class ProtocolUDPServer_Init
{
	static Dictionary< string, int > msId;
	
	/// <summary>
	/// For the message classes shown, the number each one registers equals its call's position
	/// here, counted from zero: STS_ACCEPT_JOIN_GUILD_NTF is the fourth call and registers 3.
	/// </summary>
	public static void Init()
	{
			WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_OUT_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF.Factory.Init();
		
			WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF.Factory.Init();
		
	}
	
	/// <summary>
	/// The switch matches whole names, namespace included, and is case-sensitive.
	/// </summary>
	public static Type GetType(string type_name)
	{
		Type rt = null;
		switch( type_name )
		{
			case "WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_OUT_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_OUT_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_DESTROY_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_CHANGE_GUILDER_GRADE_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_CHANGE_GUILD_EMBLEM_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_INTRODUCE_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_NOTICE_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GUILD_USER_LEVEL_UPDATE_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_GIVE_GUILD_UNIT_NTF ); 
				break;
		
			case "WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF":
				rt = typeof( WD_ProtocolUDPServer.STS_UPDATE_USER_GP_NTF ); 
				break;
		
		// Any other name prints a line and leaves rt null, so callers must check the result for
		// null. That includes a short name without the namespace, an empty string or null.
		default:
			Console.WriteLine("no type " + type_name);
			break;
		};
		return rt;
	}
}
