/*
 * Declares a "ProtocolLogin" message with no payload: Init, CopyFrom, Write and Read do nothing
 * and Compare always returns true, so WritePacket puts only the base part into a packet. Its
 * nested Factory registers under "ProtocolLogin" with number 0 and caches the result, which
 * CreateInstance and factoryObject read through Instance(), so Factory.Init must run before
 * either.
 */
using System;

namespace WD_ProtocolLogin
{
	// testƒpƒPƒbƒg
	[global::System.Serializable]
	public class TEST_PACKET_REQ : ReaL.Protocol
	{

		//! ƒRƒ“ƒXƒgƒ‰ƒNƒ^
		public  TEST_PACKET_REQ () 
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬
		public static TEST_PACKET_REQ CreateInstance()
		{
			// Throws NullReferenceException if Factory.Init has not stored the factory yet.
			return ( TEST_PACKET_REQ )Factory.Instance().getProtocol();
		}

		//! •ª–ì‚µ‚½Instance¶¬
		public override global::ReaL.Protocol Create()
		{
			global::System.Console.Write("ProtocolCreate");
		    return new TEST_PACKET_REQ();
		}
		
		//! ƒŠƒ|ƒWƒgƒŠID
		public override string repository_id()
		{
			return "WD_ProtocolLogin.TEST_PACKET_REQ";
		}
		
		//! ‰Šú‰»
		public override void Init()
		{
			Init(this);
		}
		
		//!  self‚©‚ç‰Šú‰»
		public static void Init( TEST_PACKET_REQ self )
		{
		}
		
		//! ƒtƒ@ƒNƒgƒŠ‚Ì—p‚Ì“o˜^Ší
		public override ReaL.ProtocolFactory factoryObject()
		{
			return TEST_PACKET_REQ.Factory.Instance();
		}

		public void CopyFrom( TEST_PACKET_REQ arg )
		{
		}

		public bool Compare( TEST_PACKET_REQ arg )
		{
			bool bResult = true;
			// There are no fields to compare, so any two instances, or even a null arg, give true.
			return bResult;
		}

		//! ƒpƒPƒbƒg‚É“á‚éB
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, ( ReaL.Protocol )this );
			TEST_PACKET_REQ.Write( packet, this );
		}

		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public override void ReadPacket( ReaL.Packet packet )
		{
			TEST_PACKET_REQ self = this;
			// Read is empty, so this consumes nothing from the packet.
			TEST_PACKET_REQ.Read( packet, ref self );
		}
		
		//! ƒpƒPƒbƒg‚É“á‚éB
		public static void Write( ReaL.Packet packet, TEST_PACKET_REQ arg )
		{
		}
		
		//! ƒpƒPƒbƒg‚©‚ç“Ç‚Ýo‚·
		public static void Read(ReaL.Packet packet, ref TEST_PACKET_REQ arg)
		{
		}

		//! ƒCƒ“ƒXƒ^ƒ“ƒX¶¬ƒNƒ‰ƒX
		public new class Factory : ReaL.ProtocolFactory
		{
			public static long count;
			public static TEST_PACKET_REQ.Factory selfInstance = null;
			
			//! ÅˆÊ‚ÌInstance¶¬
			public static void Init() {
				// Number 0 in the "ProtocolLogin" group. A second call replaces the cached
				// factory, and a non-Factory result throws InvalidCastException.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolLogin", 0, new Factory());
			}
		
			//! Instance¶¬
		    public static Factory Instance() {
				return selfInstance;
		    }	

			//! ƒŠƒ|ƒWƒgƒŠID
			public override string repository_id() {
				return "WD_ProtocolLogin.TEST_PACKET_REQ";
			}

			//! Instance¶¬
			public override ReaL.Protocol Create()
			{
				return new TEST_PACKET_REQ();
			}
		}

	}

}
