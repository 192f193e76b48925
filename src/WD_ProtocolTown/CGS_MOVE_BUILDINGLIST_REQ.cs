/*
 * Defines a Protocol message that holds a building deck choice and a WD_Struct.BuildingMoveList,
 * registered under "ProtocolTown" with id 132. Factory.Init must run first so that CreateInstance
 * and factoryObject find a non-null selfInstance. WritePacket sends the base part, then the deck
 * type as a char, then the list through BuildingMoveList.Write. ReadPacket reads the char and the
 * list back in that order. The list object is created with the message and is reset, copied and
 * compared through its own methods rather than replaced.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
[System.Serializable]
public class CGS_MOVE_BUILDINGLIST_REQ : Protocol
{
	public WD_Define.BUILDING_DECK_TYPE eDeckType;
	/// <summary>
	/// Built at construction, so Init, CopyFrom and Compare can call into it without a null check.
	/// </summary>
	public WD_Struct.BuildingMoveList m_kList = new WD_Struct.BuildingMoveList();

	public CGS_MOVE_BUILDINGLIST_REQ()
	{
	}

	public static CGS_MOVE_BUILDINGLIST_REQ CreateInstance()
	{
		return (CGS_MOVE_BUILDINGLIST_REQ)Factory.Instance().getProtocol();
	}

	public override Protocol Create()
	{
		Console.Write("ProtocolCreate");
		return new CGS_MOVE_BUILDINGLIST_REQ();
	}
	public override string repository_id()
	{
		return "WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ";
	}
	public override void Init()
	{
		CGS_MOVE_BUILDINGLIST_REQ.Init( this );
	}
	static public void Init(CGS_MOVE_BUILDINGLIST_REQ self)
	{
		// After Init the deck is BD_DECK_1 and the list is reset through its own Init.
		self.eDeckType = WD_Define.BUILDING_DECK_TYPE.BD_DECK_1;
		self.m_kList.Init();
	}
	public override ProtocolFactory factoryObject()
	{
		return CGS_MOVE_BUILDINGLIST_REQ.Factory.Instance();
	}
    public void CopyFrom( CGS_MOVE_BUILDINGLIST_REQ arg )
    {
		eDeckType = arg.eDeckType;
		// Keeps this message's own list object and fills it from arg's list through
		// BuildingMoveList.CopyFrom.
		m_kList.CopyFrom( arg.m_kList );
    }

    public bool Compare( CGS_MOVE_BUILDINGLIST_REQ arg )
    {
        bool flag = true;
        flag &= eDeckType == arg.eDeckType;
        // Both the deck and the list must match for the result to stay true.
        flag &= m_kList.Compare(arg.m_kList);
        return flag;
    }

	public override void WritePacket( Packet packet )
	{
		Protocol.Write( packet, this );
        Write(packet, this );
	}

	public override void ReadPacket( Packet packet )
	{
		CGS_MOVE_BUILDINGLIST_REQ arg = this;
		// This cannot be passed by ref, so a local that refers to the same object is passed
		// instead.
		Read( packet, ref arg );
	}
	static public void Write( Packet packet, CGS_MOVE_BUILDINGLIST_REQ arg )
	{
		// The enum goes on the wire as a 16-bit char. If the enum's underlying type is wider, the
		// cast truncates in the default unchecked context; for example, 65537 would be sent as 1.
		Protocol.Write( packet, (char)arg.eDeckType );
		WD_Struct.BuildingMoveList.Write( packet, arg.m_kList );
	}

	static public void Read( Packet packet, ref CGS_MOVE_BUILDINGLIST_REQ arg )
	{
		char _reserved1 = '\0';
		Protocol.Read( packet, ref _reserved1 );
		// The cast back does no range check, so a char that matches no BUILDING_DECK_TYPE member
		// still becomes an enum value.
		arg.eDeckType = (WD_Define.BUILDING_DECK_TYPE)_reserved1;
		// Passed by ref so BuildingMoveList.Read can fill the existing list or put another in its
		// place.
		WD_Struct.BuildingMoveList.Read( packet, ref arg.m_kList );
	}

	public class Factory : ProtocolFactory
	{
		static public long count = 0;
		static public Factory selfInstance = null;
        public Factory() { }
		static public void Init()
		{
			// Uses id 132 in the "ProtocolTown" group; the cast assumes the broker returns this
			// Factory type.
			selfInstance = (CGS_MOVE_BUILDINGLIST_REQ.Factory)ProtocolBroker.registProtocolFactory( "ProtocolTown", 132, new CGS_MOVE_BUILDINGLIST_REQ.Factory() );
		}
		static public Factory Instance()
		{
			return selfInstance;
		}
		public override string repository_id()
		{
			return "WD_ProtocolTown.CGS_MOVE_BUILDINGLIST_REQ";
		}
		public override Protocol Create()
		{
            return new CGS_MOVE_BUILDINGLIST_REQ();
		}
	}

}
}
