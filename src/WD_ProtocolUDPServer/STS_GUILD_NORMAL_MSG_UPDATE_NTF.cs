/*
* WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF
*/
using System;


// contents
namespace WD_ProtocolUDPServer
{
	[System.Serializable]
	public class STS_GUILD_NORMAL_MSG_UPDATE_NTF : ReaL.Protocol
	{
		public Int32 m_nGuildSeq;
		/// <summary>
		/// Allocated with the object so Init and CopyFrom can reset or fill it in place.
		/// </summary>
		public WD_GuildStruct.GuildMsg_Normal m_kNormalMessage = new WD_GuildStruct.GuildMsg_Normal();
	
		public STS_GUILD_NORMAL_MSG_UPDATE_NTF()
		{
		}
	
		public static STS_GUILD_NORMAL_MSG_UPDATE_NTF CreateInstance()
		{
			// Fails with NullReferenceException until Factory.Init has stored the broker's factory
			// in selfInstance.
			return (STS_GUILD_NORMAL_MSG_UPDATE_NTF)STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory.Instance().getProtocol() ;
		}
	
		/// <summary>
		/// Prints "ProtocolCreate" with no newline on each call, which Factory.Create does not do.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new STS_GUILD_NORMAL_MSG_UPDATE_NTF();
		}
	
		public override string repository_id()
		{
			return "WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF";
		}
	
		public override void Init()
		{
			Init( this );
		}
	
		/// <summary>
		/// Resets to the starting state: m_nGuildSeq to 0, and the nested message through its own
		/// Init.
		/// </summary>
		public static void Init( STS_GUILD_NORMAL_MSG_UPDATE_NTF self )
		{
			self.m_nGuildSeq = 0;
			self.m_kNormalMessage.Init();
		}
	
		public override ReaL.ProtocolFactory factoryObject()
		{
			return STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory.Instance();
		}
	
		/// <summary>
		/// Copies m_nGuildSeq by value and the nested message through its CopyFrom, so this object
		/// keeps its own nested instance.
		/// </summary>
		public void CopyFrom( STS_GUILD_NORMAL_MSG_UPDATE_NTF arg )
		{
			m_nGuildSeq = arg.m_nGuildSeq;
			m_kNormalMessage.CopyFrom( arg.m_kNormalMessage );
		}
	
		public bool Compare( STS_GUILD_NORMAL_MSG_UPDATE_NTF arg )
		{
			bool rt = true;
			rt &= ( m_nGuildSeq == arg.m_nGuildSeq ) ;
			rt &= ( m_kNormalMessage.Compare(arg.m_kNormalMessage) ) ;
			return rt;
		}
	
		/// <summary>
		/// The base ReaL.Protocol part goes out first, then m_nGuildSeq and the nested message.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this);
		}
	
		public override void ReadPacket(ReaL.Packet packet)
		{
			// this cannot be passed by ref inside a class, hence the local.
			STS_GUILD_NORMAL_MSG_UPDATE_NTF self = this;
			Read( packet, ref self);
		}
	
		public static void Write(ReaL.Packet packet, STS_GUILD_NORMAL_MSG_UPDATE_NTF arg)
		{
			ReaL.Protocol.Write( packet, arg.m_nGuildSeq );
			WD_GuildStruct.GuildMsg_Normal.Write( packet, arg.m_kNormalMessage );
		}
	
		/// <summary>
		/// Reads m_nGuildSeq and then the nested message, the same order Write uses.
		/// </summary>
		public static void Read(ReaL.Packet packet,ref STS_GUILD_NORMAL_MSG_UPDATE_NTF arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nGuildSeq );
			WD_GuildStruct.GuildMsg_Normal.Read( packet, ref arg.m_kNormalMessage );
		}
		
		// factory 
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
		
			public static STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory selfInstance = null;
			public static void Init()
			{
				// Registers number 0, as the first call in ProtocolUDPServer_Init.Init.
				selfInstance = (STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 0, new STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory() );
			}
		
			/// <summary>
			/// Returns null until Init has run; factoryObject and CreateInstance both go through
			/// here.
			/// </summary>
			public static STS_GUILD_NORMAL_MSG_UPDATE_NTF.Factory Instance()
			{
				return selfInstance;
			}
		
			public override string repository_id()
			{
				return "WD_ProtocolUDPServer.STS_GUILD_NORMAL_MSG_UPDATE_NTF";
			}
		
			public override ReaL.Protocol Create()
			{
				return new STS_GUILD_NORMAL_MSG_UPDATE_NTF();
			}
		}
	}

} // end module WD_ProtocolUDPServer
