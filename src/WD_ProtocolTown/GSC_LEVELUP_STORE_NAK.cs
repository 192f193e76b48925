/*
 * Defines a Protocol message that carries only a short error code, registered under "ProtocolTown"
 * with id 131 by Factory.Init. That call must come before CreateInstance or factoryObject, since
 * both return the static selfInstance, which starts as null. WritePacket emits the base part
 * followed by the code, and ReadPacket reads the code back into this instance.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class GSC_LEVELUP_STORE_NAK : Protocol
{
	/// <summary>
	/// A signed short, so it can hold values from -32768 to 32767; Init sets it to 0.
	/// </summary>
	public short m_wErrorCode;

	public GSC_LEVELUP_STORE_NAK()
	{
	}

	public static GSC_LEVELUP_STORE_NAK CreateInstance()
	{
		// This throws a NullReferenceException when no factory has been registered yet.
		return (GSC_LEVELUP_STORE_NAK)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new GSC_LEVELUP_STORE_NAK();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.GSC_LEVELUP_STORE_NAK";
	}
	public override void Init()
	{
		GSC_LEVELUP_STORE_NAK.Init( this );
	}
	static public void Init(GSC_LEVELUP_STORE_NAK self)
	{
		self.m_wErrorCode = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return GSC_LEVELUP_STORE_NAK.Factory.Instance();
	}
    public void CopyFrom( GSC_LEVELUP_STORE_NAK arg )
    {
		m_wErrorCode = arg.m_wErrorCode;
    }

    public bool Compare( GSC_LEVELUP_STORE_NAK arg )
    {
        bool flag = true;
        // The result is true exactly when the two codes are equal.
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
		// This cannot be passed by ref in a class, so the same object is reached through a local.
		GSC_LEVELUP_STORE_NAK arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, GSC_LEVELUP_STORE_NAK arg )
	{
		// The body is just the short code, and Read must consume it the same way.
		Protocol.Write( packet, arg.m_wErrorCode );
	}

	static public void Read( Packet packet, ref GSC_LEVELUP_STORE_NAK arg )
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
			// Uses id 131 in the "ProtocolTown" group; the broker's return value is cast back and
			// stored.
			selfInstance = (GSC_LEVELUP_STORE_NAK.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 131, new GSC_LEVELUP_STORE_NAK.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_LEVELUP_STORE_NAK";
		}
		public override Protocol Create()
		{
            return new GSC_LEVELUP_STORE_NAK();
		}
	}

}
}
