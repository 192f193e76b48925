/*
 * Defines a Protocol message that carries one long building identity and can be written to and
 * read from a Packet. Factory.Init must run before CreateInstance or factoryObject is used,
 * because both read the static selfInstance, which starts as null. To send, WritePacket runs the
 * base writer and then the static Write. To receive, ReadPacket hands the object to the static
 * Read, which must take the fields in the same order Write emits them.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class CGS_CANCEL_BUILDING_REQ : Protocol
{
	public long m_nBuildingIdentity;

	public CGS_CANCEL_BUILDING_REQ()
	{
	}

	public static CGS_CANCEL_BUILDING_REQ CreateInstance()
	{
		// If Factory.Init has not run, Instance() returns null and this line throws a
		// NullReferenceException. The cast assumes getProtocol returns this message type.
		return (CGS_CANCEL_BUILDING_REQ)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		// Unlike Factory.Create, this path writes a trace to the console, with no newline, before
		// building a fresh instance.
		Console.Write("ProtocolCreate");
		return new CGS_CANCEL_BUILDING_REQ();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ";
	}
	public override void Init()
	{
		CGS_CANCEL_BUILDING_REQ.Init( this );
	}
	static public void Init(CGS_CANCEL_BUILDING_REQ self)
	{
		// Zero is what a message holds after Init, before any building identity is set.
		self.m_nBuildingIdentity = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return CGS_CANCEL_BUILDING_REQ.Factory.Instance();
	}
    public void CopyFrom( CGS_CANCEL_BUILDING_REQ arg )
    {
		m_nBuildingIdentity = arg.m_nBuildingIdentity;
    }

    public bool Compare( CGS_CANCEL_BUILDING_REQ arg )
    {
        bool flag = true;
        // &= evaluates every field instead of stopping at the first mismatch; with one field the
        // result is just whether the identities are equal.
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
		// Inside a class, this cannot be passed by ref, so it is copied to a local that points at
		// the same object; Read then fills this instance's field.
		CGS_CANCEL_BUILDING_REQ arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, CGS_CANCEL_BUILDING_REQ arg )
	{
		// The body is just the long identity, and Read must mirror exactly this sequence.
		Protocol.Write( packet, arg.m_nBuildingIdentity );
	}

	static public void Read( Packet packet, ref CGS_CANCEL_BUILDING_REQ arg )
	{
		Protocol.Read( packet, ref arg.m_nBuildingIdentity );
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Registers under group "ProtocolTown" with id 138 and keeps the object the broker
			// returns. The cast throws InvalidCastException if that object is not this Factory
			// type.
			selfInstance = (CGS_CANCEL_BUILDING_REQ.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 138, new CGS_CANCEL_BUILDING_REQ.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_CANCEL_BUILDING_REQ";
		}
		public override Protocol Create()
		{
            return new CGS_CANCEL_BUILDING_REQ();
		}
	}

}
}
