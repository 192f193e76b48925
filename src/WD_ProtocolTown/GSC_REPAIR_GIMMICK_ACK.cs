/*
 * Wraps a WD_Struct.UserPointInfo and a byte so that they can travel in a Packet, and its Factory
 * registers the message under "ProtocolTown". Factory.Init has to run before CreateInstance or
 * factoryObject, because both return the static selfInstance, which starts as null. WritePacket
 * adds the base part and then the body, and ReadPacket reads the body back into this same object.
 * The point info object lasts as long as the message and is reset, copied and compared through
 * UserPointInfo's own methods.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
/// <summary>
/// Success reply to the repair, id 136, carrying the player's point balances after the repair and a
/// result byte.
/// </summary>
[System.Serializable]
public class GSC_REPAIR_GIMMICK_ACK : Protocol
{
	/// <summary>
	/// Built at construction, so Init, CopyFrom and Compare can call into it without a null check.
	/// </summary>
	public WD_Struct.UserPointInfo m_kUserPoint = new WD_Struct.UserPointInfo();
	public byte m_bResult;

	public GSC_REPAIR_GIMMICK_ACK()
	{
	}

	public static GSC_REPAIR_GIMMICK_ACK CreateInstance()
	{
		// This throws a NullReferenceException when Factory.Init has not run.
		return (GSC_REPAIR_GIMMICK_ACK)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new GSC_REPAIR_GIMMICK_ACK();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK";
	}
	public override void Init()
	{
		GSC_REPAIR_GIMMICK_ACK.Init( this );
	}
	static public void Init(GSC_REPAIR_GIMMICK_ACK self)
	{
		// Init resets the point info in place and clears the result to 0.
		self.m_kUserPoint.Init();
		self.m_bResult = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return GSC_REPAIR_GIMMICK_ACK.Factory.Instance();
	}
    public void CopyFrom( GSC_REPAIR_GIMMICK_ACK arg )
    {
		// Fills this message's own point info from arg's rather than taking arg's object.
		m_kUserPoint.CopyFrom( arg.m_kUserPoint );
		this.m_bResult = arg.m_bResult;
    }

    public bool Compare( GSC_REPAIR_GIMMICK_ACK arg )
    {
        bool flag = true;
        // Both the point info and the result byte must match for true.
        flag &= m_kUserPoint.Compare(arg.m_kUserPoint);
        flag &= this.m_bResult == arg.m_bResult;
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		// This cannot be passed by ref, so a local pointing at the same object is used instead.
		GSC_REPAIR_GIMMICK_ACK arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, GSC_REPAIR_GIMMICK_ACK arg )
	{
		// The body is the serialised point info (its layout is set by UserPointInfo.Write), then the result byte.
		WD_Struct.UserPointInfo.Write( packet, arg.m_kUserPoint );
		Protocol.Write(packet, arg.m_bResult);
	}

	static public void Read( Packet packet, ref GSC_REPAIR_GIMMICK_ACK arg )
	{
		// Read in the same order Write uses. Passing by ref lets UserPointInfo.Read fill the
		// existing object or put another in its place.
		WD_Struct.UserPointInfo.Read( packet, ref arg.m_kUserPoint );
		Protocol.Read(packet, ref arg.m_bResult);
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// The cast assumes the broker hands back this Factory type; the stored object is what
			// Instance() returns.
			selfInstance = (GSC_REPAIR_GIMMICK_ACK.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 136, new GSC_REPAIR_GIMMICK_ACK.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_REPAIR_GIMMICK_ACK";
		}
		public override Protocol Create()
		{
            return new GSC_REPAIR_GIMMICK_ACK();
		}
	}

}
}
