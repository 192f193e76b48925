/*
* WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF
*/
using System;


// contents
namespace WD_ProtocolUDPServer
{
	[System.Serializable]
	public class STS_GUILD_UNIT_MSG_UPDATE_NTF : ReaL.Protocol
	{
		public Int32 m_nGuildSeq;
		/// <summary>
		/// Allocated with the object; Init, CopyFrom and Compare all call into it, so it must not
		/// be set to null.
		/// </summary>
		public WD_GuildStruct.GuildMsg_Unit m_kUnitMessage = new WD_GuildStruct.GuildMsg_Unit();
	
		public STS_GUILD_UNIT_MSG_UPDATE_NTF()
		{
		}
	
		public static STS_GUILD_UNIT_MSG_UPDATE_NTF CreateInstance()
		{
			// Takes an object through the factory's getProtocol and casts it. This throws
			// NullReferenceException if ProtocolUDPServer_Init.Init has not run.
			return (STS_GUILD_UNIT_MSG_UPDATE_NTF)STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory.Instance().getProtocol() ;
		}
	
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new STS_GUILD_UNIT_MSG_UPDATE_NTF();
		}
	
		public override string repository_id()
		{
			return "WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF";
		}
	
		/// <summary>
		/// The override forwards to the static Init, which zeroes m_nGuildSeq and resets the nested
		/// unit message.
		/// </summary>
		public override void Init()
		{
			Init( this );
		}
	
		public static void Init( STS_GUILD_UNIT_MSG_UPDATE_NTF self )
		{
			self.m_nGuildSeq = 0;
			self.m_kUnitMessage.Init();
		}
	
		/// <summary>
		/// Returns Factory.selfInstance, which is null until Factory.Init runs.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory.Instance();
		}
	
		/// <summary>
		/// Fills the existing nested object through its CopyFrom rather than taking the source's
		/// instance.
		/// </summary>
		public void CopyFrom( STS_GUILD_UNIT_MSG_UPDATE_NTF arg )
		{
			m_nGuildSeq = arg.m_nGuildSeq;
			m_kUnitMessage.CopyFrom( arg.m_kUnitMessage );
		}
	
		/// <summary>
		/// Compares the nested message through its own Compare; arg must not be null.
		/// </summary>
		public bool Compare( STS_GUILD_UNIT_MSG_UPDATE_NTF arg )
		{
			bool rt = true;
			rt &= ( m_nGuildSeq == arg.m_nGuildSeq ) ;
			rt &= ( m_kUnitMessage.Compare(arg.m_kUnitMessage) ) ;
			return rt;
		}
	
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this);
		}
	
		public override void ReadPacket(ReaL.Packet packet)
		{
			STS_GUILD_UNIT_MSG_UPDATE_NTF self = this;
			Read( packet, ref self);
		}
	
		/// <summary>
		/// Writes m_nGuildSeq then the nested message, and Read below must consume them in that
		/// order.
		/// </summary>
		public static void Write(ReaL.Packet packet, STS_GUILD_UNIT_MSG_UPDATE_NTF arg)
		{
			ReaL.Protocol.Write( packet, arg.m_nGuildSeq );
			WD_GuildStruct.GuildMsg_Unit.Write( packet, arg.m_kUnitMessage );
		}
	
		public static void Read(ReaL.Packet packet,ref STS_GUILD_UNIT_MSG_UPDATE_NTF arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nGuildSeq );
			WD_GuildStruct.GuildMsg_Unit.Read( packet, ref arg.m_kUnitMessage );
		}
		
		// factory 
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
		
			public static STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory selfInstance = null;
			public static void Init()
			{
				// Registers number 1, the second call in ProtocolUDPServer_Init.Init counted from
				// zero.
				selfInstance = (STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 1, new STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory() );
			}
		
			public static STS_GUILD_UNIT_MSG_UPDATE_NTF.Factory Instance()
			{
				return selfInstance;
			}
		
			public override string repository_id()
			{
				return "WD_ProtocolUDPServer.STS_GUILD_UNIT_MSG_UPDATE_NTF";
			}
		
			/// <summary>
			/// Plain construction with no console output and no Init call; the new object already
			/// has m_nGuildSeq 0 and a fresh nested message.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new STS_GUILD_UNIT_MSG_UPDATE_NTF();
			}
		}
	}

} // end module WD_ProtocolUDPServer
