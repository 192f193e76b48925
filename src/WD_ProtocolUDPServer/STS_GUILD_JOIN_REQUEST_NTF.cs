/*
* WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF
*/
using System;


// contents
namespace WD_ProtocolUDPServer
{
	[System.Serializable]
	public class STS_GUILD_JOIN_REQUEST_NTF : ReaL.Protocol
	{
		public Int32 m_nGuildSeq;
		/// <summary>
		/// Allocated up front: Init and CopyFrom reuse this object rather than replacing it, and
		/// Read receives it by ref.
		/// </summary>
		public WD_GuildStruct.GuildJoinRequsterInfo m_kJoinRequester = new WD_GuildStruct.GuildJoinRequsterInfo();
	
		public STS_GUILD_JOIN_REQUEST_NTF()
		{
		}
	
		public static STS_GUILD_JOIN_REQUEST_NTF CreateInstance()
		{
			// Depends on ProtocolUDPServer_Init.Init having set Factory.selfInstance; otherwise
			// Instance() is null and the getProtocol call throws.
			return (STS_GUILD_JOIN_REQUEST_NTF)STS_GUILD_JOIN_REQUEST_NTF.Factory.Instance().getProtocol() ;
		}
	
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new STS_GUILD_JOIN_REQUEST_NTF();
		}
	
		public override string repository_id()
		{
			return "WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF";
		}
	
		public override void Init()
		{
			Init( this );
		}
	
		/// <summary>
		/// Zeroes m_nGuildSeq and leaves the nested requester's reset to its own Init.
		/// </summary>
		public static void Init( STS_GUILD_JOIN_REQUEST_NTF self )
		{
			self.m_nGuildSeq = 0;
			self.m_kJoinRequester.Init();
		}
	
		public override ReaL.ProtocolFactory factoryObject()
		{
			return STS_GUILD_JOIN_REQUEST_NTF.Factory.Instance();
		}
	
		public void CopyFrom( STS_GUILD_JOIN_REQUEST_NTF arg )
		{
			m_nGuildSeq = arg.m_nGuildSeq;
			m_kJoinRequester.CopyFrom( arg.m_kJoinRequester );
		}
	
		/// <summary>
		/// Both checks always run because of &amp;=. The result is true only if m_nGuildSeq matches
		/// and the nested Compare returns true.
		/// </summary>
		public bool Compare( STS_GUILD_JOIN_REQUEST_NTF arg )
		{
			bool rt = true;
			rt &= ( m_nGuildSeq == arg.m_nGuildSeq ) ;
			rt &= ( m_kJoinRequester.Compare(arg.m_kJoinRequester) ) ;
			return rt;
		}
	
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this);
		}
	
		public override void ReadPacket(ReaL.Packet packet)
		{
			// this cannot be passed by ref in a class, so a local copy of the reference is passed
			// instead; the object being filled is the same.
			STS_GUILD_JOIN_REQUEST_NTF self = this;
			Read( packet, ref self);
		}
	
		public static void Write(ReaL.Packet packet, STS_GUILD_JOIN_REQUEST_NTF arg)
		{
			ReaL.Protocol.Write( packet, arg.m_nGuildSeq );
			WD_GuildStruct.GuildJoinRequsterInfo.Write( packet, arg.m_kJoinRequester );
		}
	
		/// <summary>
		/// Must read in Write's order, m_nGuildSeq then the requester, so that the bytes each step
		/// reads line up.
		/// </summary>
		public static void Read(ReaL.Packet packet,ref STS_GUILD_JOIN_REQUEST_NTF arg)
		{
			ReaL.Protocol.Read( packet, ref arg.m_nGuildSeq );
			WD_GuildStruct.GuildJoinRequsterInfo.Read( packet, ref arg.m_kJoinRequester );
		}
		
		// factory 
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
		
			public static STS_GUILD_JOIN_REQUEST_NTF.Factory selfInstance = null;
			public static void Init()
			{
				// Number 2 matches this being the third call in ProtocolUDPServer_Init.Init,
				// counted from zero.
				selfInstance = (STS_GUILD_JOIN_REQUEST_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolUDPServer", 2, new STS_GUILD_JOIN_REQUEST_NTF.Factory() );
			}
		
			public static STS_GUILD_JOIN_REQUEST_NTF.Factory Instance()
			{
				return selfInstance;
			}
		
			/// <summary>
			/// Returns the same id as the message class itself, so the factory and the objects it
			/// creates agree on the name.
			/// </summary>
			public override string repository_id()
			{
				return "WD_ProtocolUDPServer.STS_GUILD_JOIN_REQUEST_NTF";
			}
		
			public override ReaL.Protocol Create()
			{
				return new STS_GUILD_JOIN_REQUEST_NTF();
			}
		}
	}

} // end module WD_ProtocolUDPServer
