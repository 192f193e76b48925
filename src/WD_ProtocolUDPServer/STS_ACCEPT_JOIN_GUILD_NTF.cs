/*
* WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF
*/
using System;


// contents
namespace WD_ProtocolUDPServer
{
	/// <summary>
	/// Serializable allows .NET serialization of the public fields; the packet layout used with the
	/// broker is built separately by Write and Read below.
	/// </summary>
	[System.Serializable]
	public class STS_ACCEPT_JOIN_GUILD_NTF : ReaL.Protocol
	{
		public Int32 m_nGuildSeq;
		public string m_szGuildName = string.Empty;
		/// <summary>
		/// Allocated with the object so Init, CopyFrom and Compare can work on it in place without
		/// null checks.
		/// </summary>
		public WD_GuildStruct.GuildUserInfo m_kNewJoinUser = new WD_GuildStruct.GuildUserInfo();
	
		public STS_ACCEPT_JOIN_GUILD_NTF()
		{
		}
	
		/// <summary>
		/// Takes an object from the registered factory's getProtocol; before Factory.Init has run,
		/// Instance() is null and this throws NullReferenceException.
		/// </summary>
		public static STS_ACCEPT_JOIN_GUILD_NTF CreateInstance()
		{
			return (STS_ACCEPT_JOIN_GUILD_NTF)STS_ACCEPT_JOIN_GUILD_NTF.Factory.Instance().getProtocol() ;
		}
	
		/// <summary>
		/// Unlike Factory.Create, this prints "ProtocolCreate" without a newline before returning a
		/// fresh object.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new STS_ACCEPT_JOIN_GUILD_NTF();
		}
	
		public override string repository_id()
		{
			return "WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF";
		}
	
		public override void Init()
		{
			Init( this );
		}
	
		public static void Init( STS_ACCEPT_JOIN_GUILD_NTF self )
		{
			self.m_nGuildSeq = 0;
			self.m_szGuildName = string.Empty;
			self.m_kNewJoinUser.Init();
		}
	
		public override ReaL.ProtocolFactory factoryObject()
		{
			return STS_ACCEPT_JOIN_GUILD_NTF.Factory.Instance();
		}
	
		/// <summary>
		/// The string is shared by reference, which is harmless because strings are immutable. The
		/// nested user info is filled through its own CopyFrom rather than by taking the source's
		/// object.
		/// </summary>
		public void CopyFrom( STS_ACCEPT_JOIN_GUILD_NTF arg )
		{
			m_nGuildSeq = arg.m_nGuildSeq;
			m_szGuildName = arg.m_szGuildName;
			m_kNewJoinUser.CopyFrom( arg.m_kNewJoinUser );
		}
	
		/// <summary>
		/// Uses &amp;= instead of &amp;&amp;, so every field is compared even after a mismatch; arg
		/// must not be null.
		/// </summary>
		public bool Compare( STS_ACCEPT_JOIN_GUILD_NTF arg )
		{
			bool rt = true;
			rt &= ( m_nGuildSeq == arg.m_nGuildSeq ) ;
			rt &= ( m_szGuildName == arg.m_szGuildName ) ;
			rt &= ( m_kNewJoinUser.Compare(arg.m_kNewJoinUser) ) ;
			return rt;
		}
	
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this);
		}
	
		public override void ReadPacket(ReaL.Packet packet)
		{
			// A local is needed because this cannot be passed by ref inside a class.
			STS_ACCEPT_JOIN_GUILD_NTF self = this;
			Read( packet, ref self);
		}
	
		public static void Write(ReaL.Packet packet, STS_ACCEPT_JOIN_GUILD_NTF arg)
		{
			ReaL.Protocol.Write( packet, arg.m_nGuildSeq );
			ReaL.Protocol.Write( packet, arg.m_szGuildName );
			WD_GuildStruct.GuildUserInfo.Write( packet, arg.m_kNewJoinUser );
		}
	
		public static void Read(ReaL.Packet packet,ref STS_ACCEPT_JOIN_GUILD_NTF arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nGuildSeq );
			ReaL.Protocol.Read( packet, ref arg.m_szGuildName );
			WD_GuildStruct.GuildUserInfo.Read( packet, ref arg.m_kNewJoinUser );
		}
		
		// factory 
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
		
			public static STS_ACCEPT_JOIN_GUILD_NTF.Factory selfInstance = null;
			public static void Init()
			{
				// Number 3 matches this class being the fourth call in
				// ProtocolUDPServer_Init.Init, counted from zero. The broker's return value is
				// cast back to this Factory type.
				selfInstance = (STS_ACCEPT_JOIN_GUILD_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 3, new STS_ACCEPT_JOIN_GUILD_NTF.Factory() );
			}
		
			public static STS_ACCEPT_JOIN_GUILD_NTF.Factory Instance()
			{
				return selfInstance;
			}
		
			public override string repository_id()
			{
				return "WD_ProtocolUDPServer.STS_ACCEPT_JOIN_GUILD_NTF";
			}
		
			public override ReaL.Protocol Create()
			{
				return new STS_ACCEPT_JOIN_GUILD_NTF();
			}
		}
	}

} // end module WD_ProtocolUDPServer
