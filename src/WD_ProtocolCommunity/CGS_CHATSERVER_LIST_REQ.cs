/*
 * Defines a request message with no fields of its own, so Init, CopyFrom, Write and Read do
 * nothing and Compare always returns true. The nested Factory registers the class with
 * ProtocolBroker under "ProtocolCommunity" and id 69.
 */
using ReaL;
using WD_ProtocolCommunity;
using System;
using System.Xml.Serialization;
using WD_Struct;

namespace WD_ProtocolCommunity {
[System.Serializable]
public class CGS_CHATSERVER_LIST_REQ : Protocol
{

	public CGS_CHATSERVER_LIST_REQ() {}

	public static CGS_CHATSERVER_LIST_REQ CreateInstance()
	{
		// Instance is null until Factory.Init runs, so calling this earlier throws a
		// NullReferenceException.
		return (CGS_CHATSERVER_LIST_REQ) CGS_CHATSERVER_LIST_REQ.Factory.Instance().getProtocol();
	}

	/// <summary>
	/// Unlike Factory.Create, this override also writes "ProtocolCreate" to the console.
	/// </summary>
	public override Protocol	Create() { System.Console.Write("ProtocolCreate"); return new CGS_CHATSERVER_LIST_REQ();}
	public override string 		repository_id() { return "WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ"; }
	public override void		Init() { Init(this); }

	static public void Init(CGS_CHATSERVER_LIST_REQ self)
	{
	}

	public override ProtocolFactory factoryObject() {
		return CGS_CHATSERVER_LIST_REQ.Factory.Instance();
	}

	public void CopyFrom(CGS_CHATSERVER_LIST_REQ arg) {
	}

	public bool Compare(CGS_CHATSERVER_LIST_REQ arg)
	{
		bool ret = true;
		return ret;
	}

	public override void WritePacket(Packet packet)
	{
		// The static Write below is empty, so the base Protocol.Write call is all this message
		// adds to the packet.
		Protocol.Write(packet, this);
		Write(packet, this);
	}

	public override void ReadPacket(Packet packet)
	{
		CGS_CHATSERVER_LIST_REQ _arg =  this;
		// Read takes its argument by ref and this cannot be passed by ref, so a local copy of the
		// reference is passed.
		CGS_CHATSERVER_LIST_REQ.Read(packet, ref _arg);
	}

	static public void Write(Packet packet, CGS_CHATSERVER_LIST_REQ arg)
	{
	}

	static public void Read(Packet packet, ref CGS_CHATSERVER_LIST_REQ arg)
	{
	}

	new public class Factory : ProtocolFactory
	{
		static public long count = 0;

		public Factory()
		{
		}

		static public CGS_CHATSERVER_LIST_REQ.Factory selfInstance = null;
		static public void Init()
		{
			selfInstance = (CGS_CHATSERVER_LIST_REQ.Factory) ProtocolBroker.registProtocolFactory("ProtocolCommunity", 69, new CGS_CHATSERVER_LIST_REQ.Factory());
		}
		static public CGS_CHATSERVER_LIST_REQ.Factory Instance()
		{
			return selfInstance;
		}

		public override string repository_id() { return "WD_ProtocolCommunity.CGS_CHATSERVER_LIST_REQ"; }
		public override Protocol Create() { return new CGS_CHATSERVER_LIST_REQ(); }
	}
};

}
