/*
 * Defines a Protocol message with no fields, so only what the base Protocol.Write(packet, this)
 * emits is sent, and a receiver can tell only which message arrived. Factory.Init registers it
 * under "ProtocolTown" with id 133. That call must come before CreateInstance or factoryObject,
 * which both return the static selfInstance, which starts as null.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class GSC_MOVE_BUILDINGLIST_ACK : Protocol
{

	public GSC_MOVE_BUILDINGLIST_ACK()
	{
	}

	public static GSC_MOVE_BUILDINGLIST_ACK CreateInstance()
	{
		// This throws a NullReferenceException when Factory.Init has not run.
		return (GSC_MOVE_BUILDINGLIST_ACK)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new GSC_MOVE_BUILDINGLIST_ACK();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK";
	}
	public override void Init()
	{
		GSC_MOVE_BUILDINGLIST_ACK.Init( this );
	}
	static public void Init(GSC_MOVE_BUILDINGLIST_ACK self)
	{
	}
	public override ProtocolFactory factoryObject()
	{
		return GSC_MOVE_BUILDINGLIST_ACK.Factory.Instance();
	}
    public void CopyFrom( GSC_MOVE_BUILDINGLIST_ACK arg )
    {
    }

    public bool Compare( GSC_MOVE_BUILDINGLIST_ACK arg )
    {
        bool flag = true;
        // With nothing to compare, any two instances are reported equal.
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		// This cannot be passed by ref, so a local is used; Read has no fields to fill here.
		GSC_MOVE_BUILDINGLIST_ACK arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, GSC_MOVE_BUILDINGLIST_ACK arg )
	{
	}

	static public void Read( Packet packet, ref GSC_MOVE_BUILDINGLIST_ACK arg )
	{
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Uses id 133 in the "ProtocolTown" group; the cast assumes the broker returns this
			// Factory type.
			selfInstance = (GSC_MOVE_BUILDINGLIST_ACK.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 133, new GSC_MOVE_BUILDINGLIST_ACK.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_ACK";
		}
		public override Protocol Create()
		{
            return new GSC_MOVE_BUILDINGLIST_ACK();
		}
	}

}
}
