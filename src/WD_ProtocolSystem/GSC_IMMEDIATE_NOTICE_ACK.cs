/*
 * Defines a serializable acknowledgement that carries an integer and a string, registered with
 * ReaL.ProtocolBroker through a nested factory under id 7. CreateInstance and factoryObject read
 * Factory.selfInstance, so Factory.Init has to run first. On the wire the string comes before the
 * integer, because the order follows Write and Read, not the order in which the fields are
 * declared.
 */
using System;
using ReaL;
namespace WD_ProtocolSystem{
	[Serializable]
	public class GSC_IMMEDIATE_NOTICE_ACK : Protocol{
		public static GSC_IMMEDIATE_NOTICE_ACK CreateInstance()
		{
			return (GSC_IMMEDIATE_NOTICE_ACK)GSC_IMMEDIATE_NOTICE_ACK.Factory.Instance().getProtocol();
		}
		public int m_nTest;

		public string m_szGMNick = string.Empty;

		public GSC_IMMEDIATE_NOTICE_ACK(){}
		/// <summary>
		/// Unlike Factory.Create, this override also writes "ProtocolCreate" to the console before
		/// it builds the new object.
		/// </summary>
		public override Protocol Create(){System.Console.Write("ProtocolCreate");return new GSC_IMMEDIATE_NOTICE_ACK();}
		public override string repository_id(){return "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK";}

		public override void Init(){Init(this);}
		public static void Init(GSC_IMMEDIATE_NOTICE_ACK self){self.m_szGMNick = string.Empty;
	self.m_nTest = 0;
	}
		public override ReaL.ProtocolFactory factoryObject(){return GSC_IMMEDIATE_NOTICE_ACK.Factory.Instance();}

		public void CopyFrom(GSC_IMMEDIATE_NOTICE_ACK arg){	m_szGMNick = arg.m_szGMNick;
	m_nTest = arg.m_nTest;
	}
		public bool Compare(GSC_IMMEDIATE_NOTICE_ACK arg)
		{	bool ret = true;
		// Uses &= instead of an early return, so every field is checked; strings compare by value.
		ret &= m_szGMNick == arg.m_szGMNick;
		ret &= m_nTest == arg.m_nTest;
		return ret;
		}

	
		public override void WritePacket(ReaL.Packet packet){ReaL.Protocol.Write  (packet, (Protocol)this);	GSC_IMMEDIATE_NOTICE_ACK.Write(packet, this);}
		/// <summary>
		/// Read needs a ref argument, so a local copy of the this reference is passed and the
		/// fields of this object are filled.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)	{GSC_IMMEDIATE_NOTICE_ACK data = this;	GSC_IMMEDIATE_NOTICE_ACK.Read(packet, ref data);}
		/// <summary>
		/// Field order here must match Read: m_szGMNick first, then m_nTest.
		/// </summary>
		public static void Write(ReaL.Packet packet, GSC_IMMEDIATE_NOTICE_ACK arg)
		{
			ReaL.Protocol.Write(packet, arg.m_szGMNick);
			ReaL.Protocol.Write(packet, arg.m_nTest);
		}
			public static void Read(ReaL.Packet packet, ref GSC_IMMEDIATE_NOTICE_ACK arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_szGMNick);
			ReaL.Protocol.Read(packet, ref arg.m_nTest);
		}
			
		// Factory to produce object of the same type.
		public class Factory : ReaL.ProtocolFactory 
		{
			
			public static Factory Instance() {return selfInstance;}
			public static long count = 0;
			public Factory(){}
			public static Factory selfInstance = null;
			public static void Init() {selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem",7,new Factory());}

			public override string repository_id(){return "WD_ProtocolSystem.GSC_IMMEDIATE_NOTICE_ACK";}
			public override Protocol Create() {return new GSC_IMMEDIATE_NOTICE_ACK();}
		}
	}
}
