/*
 * Defines a reply message holding a server index and a ChatServerInfoList. WritePacket writes the
 * base Protocol part, then m_nServerIndex, then the list. Read takes the same two fields in the
 * same order, so any change to one of them must be made to the other. The nested Factory registers
 * the class with ProtocolBroker under "ProtocolCommunity" and id 70, and CreateInstance needs
 * Factory.Init to have run first.
 */
using ReaL;
using WD_ProtocolCommunity;
using System;
using System.Xml.Serialization;
using WD_Struct;

namespace WD_ProtocolCommunity {
[System.Serializable]
public class GSC_CHATSERVER_LIST_ACK : Protocol
{
	public short m_nServerIndex;
	/// <summary>
	/// The list is allocated when the object is built, so Init, CopyFrom and Compare always call
	/// into an existing list.
	/// </summary>
	public ChatServerInfoList kList = new ChatServerInfoList();

	public GSC_CHATSERVER_LIST_ACK() {}

	public static GSC_CHATSERVER_LIST_ACK CreateInstance()
	{
		return (GSC_CHATSERVER_LIST_ACK) GSC_CHATSERVER_LIST_ACK.Factory.Instance().getProtocol();
	}

	public override Protocol	Create() { System.Console.Write("ProtocolCreate"); return new GSC_CHATSERVER_LIST_ACK();}
	public override string 		repository_id() { return "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK"; }
	public override void		Init() { Init(this); }

	static public void Init(GSC_CHATSERVER_LIST_ACK self)
	{
		// Resets the index to 0 and has the list reset itself.
		self.m_nServerIndex = (short) 0;
	    self.kList.Init();
	}

	public override ProtocolFactory factoryObject() {
		return GSC_CHATSERVER_LIST_ACK.Factory.Instance();
	}

	public void CopyFrom(GSC_CHATSERVER_LIST_ACK arg) {
		m_nServerIndex = arg.m_nServerIndex;
		// Copies into this object's own list instead of taking the argument's list reference.
		kList.CopyFrom( arg.kList);
	}

	public bool Compare(GSC_CHATSERVER_LIST_ACK arg)
	{
		bool ret = true;
		ret &= (m_nServerIndex == arg.m_nServerIndex);
		// Both fields must match; once a check fails, &= keeps the result false.
		ret &= kList.Compare(arg.kList);
		return ret;
	}

	public override void WritePacket(Packet packet)
	{
		Protocol.Write(packet, this);
		Write(packet, this);
	}

	public override void ReadPacket(Packet packet)
	{
		GSC_CHATSERVER_LIST_ACK _arg =  this;
		// A local copy is needed because this cannot be passed by ref.
		GSC_CHATSERVER_LIST_ACK.Read(packet, ref _arg);
	}

	static public void Write(Packet packet, GSC_CHATSERVER_LIST_ACK arg)
	{
		Protocol.Write(packet, arg.m_nServerIndex);
		ChatServerInfoList.Write(packet, arg.kList);
	}

	static public void Read(Packet packet, ref GSC_CHATSERVER_LIST_ACK arg)
	{
		Protocol.Read(packet, ref arg.m_nServerIndex);
		ChatServerInfoList.Read(packet, ref arg.kList);
	}

	new public class Factory : ProtocolFactory
	{
		static public long count = 0;

		public Factory()
		{
		}

		static public GSC_CHATSERVER_LIST_ACK.Factory selfInstance = null;
		static public void Init()
		{
			// Keeps the factory that ProtocolBroker returns; until this runs, Instance returns
			// null.
			selfInstance = (GSC_CHATSERVER_LIST_ACK.Factory) ProtocolBroker.registProtocolFactory("ProtocolCommunity", 70, new GSC_CHATSERVER_LIST_ACK.Factory());
		}
		static public GSC_CHATSERVER_LIST_ACK.Factory Instance()
		{
			return selfInstance;
		}

		public override string repository_id() { return "WD_ProtocolCommunity.GSC_CHATSERVER_LIST_ACK"; }
		public override Protocol Create() { return new GSC_CHATSERVER_LIST_ACK(); }
	}
};

}
