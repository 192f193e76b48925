/*
 * A reply holding a single UserPointInfo, created with the message and handled by its own Init,
 * CopyFrom, Compare, Write and Read. WritePacket sends the common Protocol part and then the user
 * points; ReadPacket reads the points back into this object. Factory.Init registers the type as id
 * 27 and must come before CreateInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GCS_RESOURCE_HARVEST_ACK : Protocol 
    {
        /// <summary>
        /// Never null on a new message, so Init, CopyFrom and Compare can call into it directly;
        /// Read may replace it through the ref parameter.
        /// </summary>
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GCS_RESOURCE_HARVEST_ACK()
        {
        }

        public static GCS_RESOURCE_HARVEST_ACK CreateInstance()
        {
            // Depends on Factory.Init; before it, Instance() returns null and this throws
            // NullReferenceException.
            return (GCS_RESOURCE_HARVEST_ACK)GCS_RESOURCE_HARVEST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GCS_RESOURCE_HARVEST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK";
        }

        public override void Init()
        {
            GCS_RESOURCE_HARVEST_ACK.Init(this);
        }

        public static void Init(GCS_RESOURCE_HARVEST_ACK self)
        {
            // Resets the existing UserPointInfo via its Init rather than replacing it.
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GCS_RESOURCE_HARVEST_ACK.Factory.Instance();
        }

        public void CopyFrom(GCS_RESOURCE_HARVEST_ACK arg)
        {
            // Only forwards the source object; UserPointInfo.CopyFrom determines what is copied.
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(GCS_RESOURCE_HARVEST_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The common part is written before the user points, the same order every message here
            // uses.
            GCS_RESOURCE_HARVEST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GCS_RESOURCE_HARVEST_ACK obj = this;
            GCS_RESOURCE_HARVEST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GCS_RESOURCE_HARVEST_ACK arg)
        {
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GCS_RESOURCE_HARVEST_ACK arg)
        {
            // The ref parameter lets UserPointInfo.Read fill the field or store a new object in
            // it, which becomes this message's because ReadPacket passes a reference to this.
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
                // Id 27 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)27, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GCS_RESOURCE_HARVEST_ACK";
            }

            public override Protocol Create()
            {
                return new GCS_RESOURCE_HARVEST_ACK();
            }
        }
    }
}
