/*
 * Defines an error reply carrying a single short error code. Its members mirror the other error
 * reply: Init zeroes the code, Compare and CopyFrom handle only that field, and WritePacket writes
 * the base Protocol part and then the code. The nested Factory registers the class with
 * ProtocolBroker under "ProtocolCommunity" and id 68. CreateInstance depends on Factory.Init
 * having stored the factory first.
 */
using ReaL;
using WD_ProtocolCommunity;
using System;
using System.Xml.Serialization;
using WD_Struct;

namespace WD_ProtocolCommunity {
[System.Serializable]
public class GSC_FACEBOOK_REWARD_NAK : Protocol
{
	public short m_wErrorCode;

	public GSC_FACEBOOK_REWARD_NAK() {}

	public static GSC_FACEBOOK_REWARD_NAK CreateInstance()
	{
		// Throws a NullReferenceException if called before Factory.Init, because Instance is still
		// null then.
		return (GSC_FACEBOOK_REWARD_NAK) GSC_FACEBOOK_REWARD_NAK.Factory.Instance().getProtocol();
	}

	public override Protocol	Create() { System.Console.Write("ProtocolCreate"); return new GSC_FACEBOOK_REWARD_NAK();}
	public override string 		repository_id() { return "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK"; }
	public override void		Init() { Init(this); }

	static public void Init(GSC_FACEBOOK_REWARD_NAK self)
	{
		self.m_wErrorCode = (short) 0;
	}

	public override ProtocolFactory factoryObject() {
		return GSC_FACEBOOK_REWARD_NAK.Factory.Instance();
	}

	public void CopyFrom(GSC_FACEBOOK_REWARD_NAK arg) {
		m_wErrorCode = arg.m_wErrorCode;
	}

	public bool Compare(GSC_FACEBOOK_REWARD_NAK arg)
	{
		bool ret = true;
		// With only one field, the result is just whether the two error codes are equal.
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
		GSC_FACEBOOK_REWARD_NAK _arg =  this;
		// The reference is copied into a local because this cannot be passed by ref.
		GSC_FACEBOOK_REWARD_NAK.Read(packet, ref _arg);
	}

	static public void Write(Packet packet, GSC_FACEBOOK_REWARD_NAK arg)
	{
		Protocol.Write(packet, arg.m_wErrorCode);
	}

	static public void Read(Packet packet, ref GSC_FACEBOOK_REWARD_NAK arg)
	{
		Protocol.Read(packet, ref arg.m_wErrorCode);
	}

	new public class Factory : ProtocolFactory
	{
		static public long count = 0;

		public Factory()
		{
		}

		static public GSC_FACEBOOK_REWARD_NAK.Factory selfInstance = null;
		static public void Init()
		{
			// Instance returns the factory stored here, and stays null until this runs.
			selfInstance = (GSC_FACEBOOK_REWARD_NAK.Factory) ProtocolBroker.registProtocolFactory("ProtocolCommunity", 68, new GSC_FACEBOOK_REWARD_NAK.Factory());
		}
		static public GSC_FACEBOOK_REWARD_NAK.Factory Instance()
		{
			return selfInstance;
		}

		public override string repository_id() { return "WD_ProtocolCommunity.GSC_FACEBOOK_REWARD_NAK"; }
		public override Protocol Create() { return new GSC_FACEBOOK_REWARD_NAK(); }
	}
};

}
