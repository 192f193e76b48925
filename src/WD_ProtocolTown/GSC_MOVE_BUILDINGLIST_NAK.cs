/*
 * Defines a Protocol message that carries only a short error code, registered under "ProtocolTown"
 * with id 134. Factory.Init must run first, because CreateInstance and factoryObject both return
 * the static selfInstance, which starts as null. WritePacket writes the base part and then the
 * code, and ReadPacket reads the code back into this same object.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class GSC_MOVE_BUILDINGLIST_NAK : Protocol
{
	/// <summary>
	/// A signed short with a range of -32768 to 32767; Init resets it to 0.
	/// </summary>
	public short m_wErrorCode;

	public GSC_MOVE_BUILDINGLIST_NAK()
	{
	}

	public static GSC_MOVE_BUILDINGLIST_NAK CreateInstance()
	{
		// This throws a NullReferenceException if no factory has been stored yet.
		return (GSC_MOVE_BUILDINGLIST_NAK)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new GSC_MOVE_BUILDINGLIST_NAK();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK";
	}
	public override void Init()
	{
		GSC_MOVE_BUILDINGLIST_NAK.Init( this );
	}
	static public void Init(GSC_MOVE_BUILDINGLIST_NAK self)
	{
		self.m_wErrorCode = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return GSC_MOVE_BUILDINGLIST_NAK.Factory.Instance();
	}
    public void CopyFrom( GSC_MOVE_BUILDINGLIST_NAK arg )
    {
		m_wErrorCode = arg.m_wErrorCode;
    }

    public bool Compare( GSC_MOVE_BUILDINGLIST_NAK arg )
    {
        bool flag = true;
        // Equality of the two codes decides the result.
        flag &= m_wErrorCode == arg.m_wErrorCode;
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		// This cannot be passed by ref inside a class, so a local referring to the same object is
		// used instead.
		GSC_MOVE_BUILDINGLIST_NAK arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, GSC_MOVE_BUILDINGLIST_NAK arg )
	{
		// The code is the whole body, and Read must take it back the same way.
		Protocol.Write( packet, arg.m_wErrorCode );
	}

	static public void Read( Packet packet, ref GSC_MOVE_BUILDINGLIST_NAK arg )
	{
		Protocol.Read( packet, ref arg.m_wErrorCode );
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Uses id 134 in the "ProtocolTown" group; the returned factory is cast back and kept.
			selfInstance = (GSC_MOVE_BUILDINGLIST_NAK.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 134, new GSC_MOVE_BUILDINGLIST_NAK.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_MOVE_BUILDINGLIST_NAK";
		}
		public override Protocol Create()
		{
            return new GSC_MOVE_BUILDINGLIST_NAK();
		}
	}

}
}
