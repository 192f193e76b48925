/*
 * Defines a Protocol message that carries only a short error code, registered under "ProtocolTown"
 * with id 137. Factory.Init must run before CreateInstance or factoryObject, since both read the
 * static selfInstance, which starts as null. WritePacket sends the base part followed by the code,
 * and ReadPacket reads the code back into this instance.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class GSC_REPAIR_GIMMICK_NAK : Protocol
{
	/// <summary>
	/// A signed short ranging from -32768 to 32767, set to 0 by Init.
	/// </summary>
	public short m_wErrorCode;

	public GSC_REPAIR_GIMMICK_NAK()
	{
	}

	public static GSC_REPAIR_GIMMICK_NAK CreateInstance()
	{
		// This throws a NullReferenceException when no factory has been registered.
		return (GSC_REPAIR_GIMMICK_NAK)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new GSC_REPAIR_GIMMICK_NAK();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK";
	}
	public override void Init()
	{
		GSC_REPAIR_GIMMICK_NAK.Init( this );
	}
	static public void Init(GSC_REPAIR_GIMMICK_NAK self)
	{
		self.m_wErrorCode = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return GSC_REPAIR_GIMMICK_NAK.Factory.Instance();
	}
    public void CopyFrom( GSC_REPAIR_GIMMICK_NAK arg )
    {
		m_wErrorCode = arg.m_wErrorCode;
    }

    public bool Compare( GSC_REPAIR_GIMMICK_NAK arg )
    {
        bool flag = true;
        // The result is simply whether the two codes are equal.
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
		// This cannot be passed by ref, so the same object is passed through a local.
		GSC_REPAIR_GIMMICK_NAK arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, GSC_REPAIR_GIMMICK_NAK arg )
	{
		// The body is the code alone, and Read must mirror it.
		Protocol.Write( packet, arg.m_wErrorCode );
	}

	static public void Read( Packet packet, ref GSC_REPAIR_GIMMICK_NAK arg )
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
			// Uses id 137 in the "ProtocolTown" group; the cast assumes the broker returns this
			// Factory type.
			selfInstance = (GSC_REPAIR_GIMMICK_NAK.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 137, new GSC_REPAIR_GIMMICK_NAK.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_REPAIR_GIMMICK_NAK";
		}
		public override Protocol Create()
		{
            return new GSC_REPAIR_GIMMICK_NAK();
		}
	}

}
}
