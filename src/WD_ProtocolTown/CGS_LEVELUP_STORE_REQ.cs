/*
 * Defines a Protocol message with no fields of its own, so its static Write and Read add nothing
 * and only what the base Protocol.Write(packet, this) emits goes out. A receiver can therefore
 * learn only which message arrived. Factory.Init registers it under "ProtocolTown" with id 129.
 * That call must come before CreateInstance or factoryObject, since both return the static
 * selfInstance, which starts as null.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class CGS_LEVELUP_STORE_REQ : Protocol
{
	public CGS_LEVELUP_STORE_REQ()
	{
	}

	public static CGS_LEVELUP_STORE_REQ CreateInstance()
	{
		// Goes through getProtocol on the registered factory; this throws a NullReferenceException
		// if Factory.Init has not run.
		return (CGS_LEVELUP_STORE_REQ)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new CGS_LEVELUP_STORE_REQ();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.CGS_LEVELUP_STORE_REQ";
	}
	public override void Init()
	{
		CGS_LEVELUP_STORE_REQ.Init( this );
	}
	static public void Init(CGS_LEVELUP_STORE_REQ self)
	{
	}
	public override ProtocolFactory factoryObject()
	{
		return CGS_LEVELUP_STORE_REQ.Factory.Instance();
	}
    public void CopyFrom( CGS_LEVELUP_STORE_REQ arg )
    {
    }

    public bool Compare( CGS_LEVELUP_STORE_REQ arg )
    {
        bool flag = true;
        // With no fields to compare, any two instances are reported equal.
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		// The local copy is needed because this cannot be passed by ref; for this message Read
		// does nothing with it.
		CGS_LEVELUP_STORE_REQ arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, CGS_LEVELUP_STORE_REQ arg )
	{
	}

	static public void Read( Packet packet, ref CGS_LEVELUP_STORE_REQ arg )
	{
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Uses id 129 in the "ProtocolTown" group, then casts the broker's return value back
			// and stores it as the shared instance.
			selfInstance = (CGS_LEVELUP_STORE_REQ.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 129, new CGS_LEVELUP_STORE_REQ.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_LEVELUP_STORE_REQ";
		}
		public override Protocol Create()
		{
            return new CGS_LEVELUP_STORE_REQ();
		}
	}

}
}
