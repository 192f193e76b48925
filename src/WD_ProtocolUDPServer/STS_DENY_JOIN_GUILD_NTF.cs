/*
* WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF
*/
using System;


// contents
namespace WD_ProtocolUDPServer
{
	[System.Serializable]
	public class STS_DENY_JOIN_GUILD_NTF : ReaL.Protocol
	{
		public Int32 m_nGuildSeq;
		public string m_szGuildName = string.Empty;
		/// <summary>
		/// Only an Int32 and strings are held, so Init, CopyFrom and Compare never touch a nested
		/// object here.
		/// </summary>
		public string m_szUserNick = string.Empty;
	
		public STS_DENY_JOIN_GUILD_NTF()
		{
		}
	
		public static STS_DENY_JOIN_GUILD_NTF CreateInstance()
		{
			return (STS_DENY_JOIN_GUILD_NTF)STS_DENY_JOIN_GUILD_NTF.Factory.Instance().getProtocol() ;
		}
	
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new STS_DENY_JOIN_GUILD_NTF();
		}
	
		public override string repository_id()
		{
			return "WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF";
		}
	
		public override void Init()
		{
			Init( this );
		}
	
		/// <summary>
		/// Restores the values a new object starts with, 0 and two empty strings, so after this
		/// call the object matches a newly constructed one.
		/// </summary>
		public static void Init( STS_DENY_JOIN_GUILD_NTF self )
		{
			self.m_nGuildSeq = 0;
			self.m_szGuildName = string.Empty;
			self.m_szUserNick = string.Empty;
		}
	
		public override ReaL.ProtocolFactory factoryObject()
		{
			return STS_DENY_JOIN_GUILD_NTF.Factory.Instance();
		}
	
		/// <summary>
		/// Every field is an Int32 or an immutable string, so after copying the two objects share
		/// nothing that can change.
		/// </summary>
		public void CopyFrom( STS_DENY_JOIN_GUILD_NTF arg )
		{
			m_nGuildSeq = arg.m_nGuildSeq;
			m_szGuildName = arg.m_szGuildName;
			m_szUserNick = arg.m_szUserNick;
		}
	
		/// <summary>
		/// String == compares contents, so two separately read names with the same characters count
		/// as equal.
		/// </summary>
		public bool Compare( STS_DENY_JOIN_GUILD_NTF arg )
		{
			bool rt = true;
			rt &= ( m_nGuildSeq == arg.m_nGuildSeq ) ;
			rt &= ( m_szGuildName == arg.m_szGuildName ) ;
			rt &= ( m_szUserNick == arg.m_szUserNick ) ;
			return rt;
		}
	
		/// <summary>
		/// The base ReaL.Protocol part is written before this class's fields, while ReadPacket
		/// reads only the fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this);
		}
	
		public override void ReadPacket(ReaL.Packet packet)
		{
			STS_DENY_JOIN_GUILD_NTF self = this;
			Read( packet, ref self);
		}
	
		public static void Write(ReaL.Packet packet, STS_DENY_JOIN_GUILD_NTF arg)
		{
			ReaL.Protocol.Write( packet, arg.m_nGuildSeq );
			ReaL.Protocol.Write( packet, arg.m_szGuildName );
			ReaL.Protocol.Write( packet, arg.m_szUserNick );
		}
	
		/// <summary>
		/// Field order must stay m_nGuildSeq, m_szGuildName, m_szUserNick, the same as Write, or
		/// the two strings are read into each other's place.
		/// </summary>
		public static void Read(ReaL.Packet packet,ref STS_DENY_JOIN_GUILD_NTF arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nGuildSeq );
			ReaL.Protocol.Read( packet, ref arg.m_szGuildName );
			ReaL.Protocol.Read( packet, ref arg.m_szUserNick );
		}
		
		// factory 
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
		
			public static STS_DENY_JOIN_GUILD_NTF.Factory selfInstance = null;
			public static void Init()
			{
				// Registers number 4, the fifth call in ProtocolUDPServer_Init.Init counted from
				// zero.
				selfInstance = (STS_DENY_JOIN_GUILD_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 4, new STS_DENY_JOIN_GUILD_NTF.Factory() );
			}
		
			public static STS_DENY_JOIN_GUILD_NTF.Factory Instance()
			{
				return selfInstance;
			}
		
			public override string repository_id()
			{
				return "WD_ProtocolUDPServer.STS_DENY_JOIN_GUILD_NTF";
			}
		
			/// <summary>
			/// Returns a fresh object without the console print that the message's own Create adds.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new STS_DENY_JOIN_GUILD_NTF();
			}
		}
	}

} // end module WD_ProtocolUDPServer
