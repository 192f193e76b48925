/*
 * A reply holding a BuildingInfo and a UserPointInfo, each created with the message so every
 * method can call into them without a null check. Init, CopyFrom, Compare, Write and Read all
 * delegate to those two types member by member, always building info first and user points second.
 * WritePacket emits the common Protocol part followed by both structures, ReadPacket fills them
 * back in that order, and Factory.Init registers the type as id 9.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GCS_CREATE_BUILDING_ACK : Protocol 
    {
        public BuildingInfo	m_kBuildingInfo = new BuildingInfo();
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GCS_CREATE_BUILDING_ACK()
        {
        }

        public static GCS_CREATE_BUILDING_ACK CreateInstance()
        {
            return (GCS_CREATE_BUILDING_ACK)GCS_CREATE_BUILDING_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GCS_CREATE_BUILDING_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GCS_CREATE_BUILDING_ACK";
        }

        public override void Init()
        {
            GCS_CREATE_BUILDING_ACK.Init(this);
        }

        public static void Init(GCS_CREATE_BUILDING_ACK self)
        {
            // Calls Init on the existing objects rather than replacing them.
            self.m_kBuildingInfo.Init();
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GCS_CREATE_BUILDING_ACK.Factory.Instance();
        }

        public void CopyFrom(GCS_CREATE_BUILDING_ACK arg)
        {
            // Each member's CopyFrom decides how deep the copy goes; this method only forwards the
            // two source objects.
            this.m_kBuildingInfo.CopyFrom((BuildingInfo)arg.m_kBuildingInfo);
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(GCS_CREATE_BUILDING_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kBuildingInfo.Compare((BuildingInfo)arg.m_kBuildingInfo);
            // &= lets both member Compare calls run even after the first returns false.
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GCS_CREATE_BUILDING_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GCS_CREATE_BUILDING_ACK obj = this;
            // Because obj refers to this, fields filled or replaced through arg in Read are this
            // object's fields.
            GCS_CREATE_BUILDING_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GCS_CREATE_BUILDING_ACK arg)
        {
            // Building info precedes user points on the wire, and Read below must keep that order.
            BuildingInfo.Write(packet, (BuildingInfo)arg.m_kBuildingInfo);
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GCS_CREATE_BUILDING_ACK arg)
        {
            // Passing the fields by ref allows each structure's Read to fill them or put a new
            // object in their place.
            BuildingInfo.Read(packet, ref arg.m_kBuildingInfo);
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 9 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)9, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GCS_CREATE_BUILDING_ACK";
            }

            public override Protocol Create()
            {
                return new GCS_CREATE_BUILDING_ACK();
            }
        }
    }
}
