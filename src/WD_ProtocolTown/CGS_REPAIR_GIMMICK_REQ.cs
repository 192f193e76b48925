/*
 * Defines a Protocol message with two byte flags and a long building identity, registered under
 * "ProtocolTown" with id 135. Factory.Init must run before CreateInstance or factoryObject, since
 * both return the static selfInstance, which starts as null. WritePacket writes the base part and
 * then the three fields. ReadPacket reads the same three fields back in the same order, so the two
 * static methods must change together.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class CGS_REPAIR_GIMMICK_REQ : Protocol
{
	/// <summary>
	/// Held as a byte rather than a bool, so it can take any value from 0 to 255.
	/// </summary>
	public byte m_bAllRepair;
	public byte m_bUseCashPoint;
	public long m_nBuildingIdentity;

	public CGS_REPAIR_GIMMICK_REQ()
	{
	}

	public static CGS_REPAIR_GIMMICK_REQ CreateInstance()
	{
		// This throws a NullReferenceException when Factory.Init has not yet stored a factory.
		return (CGS_REPAIR_GIMMICK_REQ)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new CGS_REPAIR_GIMMICK_REQ();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ";
	}
	public override void Init()
	{
		CGS_REPAIR_GIMMICK_REQ.Init( this );
	}
	static public void Init(CGS_REPAIR_GIMMICK_REQ self)
	{
		// Init zeroes all three fields: no flags set and building identity 0.
		self.m_bAllRepair = 0;
		self.m_bUseCashPoint = 0;
		self.m_nBuildingIdentity = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return CGS_REPAIR_GIMMICK_REQ.Factory.Instance();
	}
    public void CopyFrom( CGS_REPAIR_GIMMICK_REQ arg )
    {
		m_bAllRepair = arg.m_bAllRepair;
		m_bUseCashPoint = arg.m_bUseCashPoint;
		m_nBuildingIdentity = arg.m_nBuildingIdentity;
    }

    public bool Compare( CGS_REPAIR_GIMMICK_REQ arg )
    {
        bool flag = true;
        // &= runs all three comparisons. For example, equal flags but identities 5 and 6 give
        // false.
        flag &= m_bAllRepair == arg.m_bAllRepair;
        flag &= m_bUseCashPoint == arg.m_bUseCashPoint;
        flag &= m_nBuildingIdentity == arg.m_nBuildingIdentity;
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		// This cannot be passed by ref, so a local referring to the same object carries the reads
		// into this instance.
		CGS_REPAIR_GIMMICK_REQ arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, CGS_REPAIR_GIMMICK_REQ arg )
	{
		// The wire order is m_bAllRepair, m_bUseCashPoint, then the long identity. Swapping two of
		// these lines without the same change in Read would make the receiver load one field's
		// data into another.
		Protocol.Write( packet, arg.m_bAllRepair );
		Protocol.Write( packet, arg.m_bUseCashPoint );
		Protocol.Write( packet, arg.m_nBuildingIdentity );
	}

	static public void Read( Packet packet, ref CGS_REPAIR_GIMMICK_REQ arg )
	{
		Protocol.Read( packet, ref arg.m_bAllRepair );
		Protocol.Read( packet, ref arg.m_bUseCashPoint );
		Protocol.Read( packet, ref arg.m_nBuildingIdentity );
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Uses id 135 in the "ProtocolTown" group; the returned factory is cast back and kept
			// as the shared instance.
			selfInstance = (CGS_REPAIR_GIMMICK_REQ.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 135, new CGS_REPAIR_GIMMICK_REQ.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_REPAIR_GIMMICK_REQ";
		}
		public override Protocol Create()
		{
            return new CGS_REPAIR_GIMMICK_REQ();
		}
	}

}
}
