/*
 * Defines a Protocol message that carries a byte store level and three int totals, registered
 * under "ProtocolTown" with id 130 by Factory.Init. CreateInstance and factoryObject depend on
 * that registration, because both read the static selfInstance, which stays null until then.
 * WritePacket writes the base part and then the four fields, and ReadPacket reads them back into
 * this instance in the same order. CopyFrom and Compare cover the same four fields.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class GSC_LEVELUP_STORE_ACK : Protocol
{
	/// <summary>
	/// A byte, so the level ranges from 0 to 255.
	/// </summary>
	public byte m_byStoreLevel;
	/// <summary>
	/// The three totals are signed ints, each holding values from -2,147,483,648 to 2,147,483,647.
	/// </summary>
	public int m_nTotalGold;
	public int m_nTotalManaStone;
	public int m_nTotalCashPoint;

	public GSC_LEVELUP_STORE_ACK()
	{
	}

	public static GSC_LEVELUP_STORE_ACK CreateInstance()
	{
		// This throws a NullReferenceException if Factory.Init has not run, because Instance() is
		// then null.
		return (GSC_LEVELUP_STORE_ACK)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new GSC_LEVELUP_STORE_ACK();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.GSC_LEVELUP_STORE_ACK";
	}
	public override void Init()
	{
		GSC_LEVELUP_STORE_ACK.Init( this );
	}
	static public void Init(GSC_LEVELUP_STORE_ACK self)
	{
		// After Init the message reports level 0 and all three totals as 0.
		self.m_byStoreLevel = 0;
		self.m_nTotalGold = 0;
		self.m_nTotalManaStone = 0;
		self.m_nTotalCashPoint = 0;
	}
	public override ProtocolFactory factoryObject()
	{
		return GSC_LEVELUP_STORE_ACK.Factory.Instance();
	}
    public void CopyFrom( GSC_LEVELUP_STORE_ACK arg )
    {
		m_byStoreLevel = arg.m_byStoreLevel;
		m_nTotalGold = arg.m_nTotalGold;
		m_nTotalManaStone = arg.m_nTotalManaStone;
		m_nTotalCashPoint = arg.m_nTotalCashPoint;
    }

    public bool Compare( GSC_LEVELUP_STORE_ACK arg )
    {
        bool flag = true;
        // True only when all four fields match. For example, the same level with gold 100 against
        // 101 gives false.
        flag &= m_byStoreLevel == arg.m_byStoreLevel;
        flag &= m_nTotalGold == arg.m_nTotalGold;
        flag &= m_nTotalManaStone == arg.m_nTotalManaStone;
        flag &= m_nTotalCashPoint == arg.m_nTotalCashPoint;
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		// This cannot be passed by ref, so a local pointing at the same object is used and the
		// reads land in this instance.
		GSC_LEVELUP_STORE_ACK arg = this;
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, GSC_LEVELUP_STORE_ACK arg )
	{
		// The wire order is level, gold, mana stone, then cash point. Read must take them in this
		// same order, or values land in the wrong fields.
		Protocol.Write( packet, arg.m_byStoreLevel );
		Protocol.Write( packet, arg.m_nTotalGold );
		Protocol.Write( packet, arg.m_nTotalManaStone );
		Protocol.Write( packet, arg.m_nTotalCashPoint );
	}

	static public void Read( Packet packet, ref GSC_LEVELUP_STORE_ACK arg )
	{
		Protocol.Read( packet, ref arg.m_byStoreLevel );
		Protocol.Read( packet, ref arg.m_nTotalGold );
		Protocol.Read( packet, ref arg.m_nTotalManaStone );
		Protocol.Read( packet, ref arg.m_nTotalCashPoint );
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Uses id 130 in the "ProtocolTown" group; the cast assumes the broker returns this
			// Factory type.
			selfInstance = (GSC_LEVELUP_STORE_ACK.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 130, new GSC_LEVELUP_STORE_ACK.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.GSC_LEVELUP_STORE_ACK";
		}
		public override Protocol Create()
		{
            return new GSC_LEVELUP_STORE_ACK();
		}
	}

}
}
