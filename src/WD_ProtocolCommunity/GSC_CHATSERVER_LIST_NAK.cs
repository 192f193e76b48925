/*
 * Defines an error reply that carries one short error code. Init sets the code to zero, and
 * CopyFrom and Compare work on that single field. Write and Read move the code into and out of a
 * Packet, and WritePacket writes the base Protocol part before it. The nested Factory registers
 * the class with ProtocolBroker under "ProtocolCommunity" and id 71. CreateInstance and
 * factoryObject both rely on Factory.Init having run.
 */
using ReaL;
using WD_ProtocolCommunity;
using System;
using System.Xml.Serialization;
using WD_Struct;

namespace WD_ProtocolCommunity {
[System.Serializable]
public class GSC_CHATSERVER_LIST_NAK : Protocol
{
	public short m_wErrorCode;

	public GSC_CHATSERVER_LIST_NAK() {}

	public static GSC_CHATSERVER_LIST_NAK CreateInstance()
	{
		// Before Factory.Init, Instance is null, so this call throws a NullReferenceException.
		return (GSC_CHATSERVER_LIST_NAK) GSC_CHATSERVER_LIST_NAK.Factory.Instance().getProtocol();
	}

	/// <summary>
	/// Writes "ProtocolCreate" to the console; Factory.Create builds the same type without that
	/// output.
	/// </summary>
	public override Protocol	Create() { System.Console.Write("ProtocolCreate"); return new GSC_CHATSERVER_LIST_NAK();}
	public override string 		repository_id() { return "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK"; }
	public override void		Init() { Init(this); }

	static public void Init(GSC_CHATSERVER_LIST_NAK self)
	{
		self.m_wErrorCode = (short) 0;
	}

	public override ProtocolFactory factoryObject() {
		return GSC_CHATSERVER_LIST_NAK.Factory.Instance();
	}

	public void CopyFrom(GSC_CHATSERVER_LIST_NAK arg) {
		m_wErrorCode = arg.m_wErrorCode;
	}

	public bool Compare(GSC_CHATSERVER_LIST_NAK arg)
	{
		bool ret = true;
		ret &= (m_wErrorCode == arg.m_wErrorCode);
		return ret;
	}

	public override void WritePacket(Packet packet)
	{
		Protocol.Write(packet, this);
		Write(packet, this);
	}

	public override void ReadPacket(Packet packet)
	{
		GSC_CHATSERVER_LIST_NAK _arg =  this;
		// Read needs a ref argument, which this cannot be, so the reference is copied into a local
		// first.
		GSC_CHATSERVER_LIST_NAK.Read(packet, ref _arg);
	}

	static public void Write(Packet packet, GSC_CHATSERVER_LIST_NAK arg)
	{
		Protocol.Write(packet, arg.m_wErrorCode);
	}

	static public void Read(Packet packet, ref GSC_CHATSERVER_LIST_NAK arg)
	{
		Protocol.Read(packet, ref arg.m_wErrorCode);
	}

	new public class Factory : ProtocolFactory
	{
		static public long count = 0;

		public Factory()
		{
		}

		static public GSC_CHATSERVER_LIST_NAK.Factory selfInstance = null;
		static public void Init()
		{
			// Until this assignment runs, Instance and everything built on it see null.
			selfInstance = (GSC_CHATSERVER_LIST_NAK.Factory) ProtocolBroker.registProtocolFactory("ProtocolCommunity", 71, new GSC_CHATSERVER_LIST_NAK.Factory());
		}
		static public GSC_CHATSERVER_LIST_NAK.Factory Instance()
		{
			return selfInstance;
		}

		public override string repository_id() { return "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_NAK"; }
		public override Protocol Create() { return new GSC_CHATSERVER_LIST_NAK(); }
	}
};

}
