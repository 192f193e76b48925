/*
 * Carries a soldier index, a BuildingInfo and a UserPointInfo as one Protocol message, known to
 * the "ProtocolTown" broker as id 62. CreateInstance and factoryObject both go through
 * Factory.Instance(), so Factory.Init has to have stored the factory first. WritePacket emits the
 * base Protocol data, then the index, building and points. ReadPacket restores those three in the
 * same order.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_SOLDIER_LEVELUP_CANCEL_ACK : Protocol 
    {
        public Int32	m_nSoldierIndex;
        public BuildingInfo	m_kBuildingInfo = new BuildingInfo();
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GSC_SOLDIER_LEVELUP_CANCEL_ACK()
        {
        }

        /// <summary>
        /// Throws NullReferenceException when Factory.Init has not run, because Instance() is still
        /// null.
        /// </summary>
        public static GSC_SOLDIER_LEVELUP_CANCEL_ACK CreateInstance()
        {
            return (GSC_SOLDIER_LEVELUP_CANCEL_ACK)GSC_SOLDIER_LEVELUP_CANCEL_ACK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Prints "ProtocolCreate" to the console and returns a new, uninitialised message.
        /// Factory.Create builds one without printing.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SOLDIER_LEVELUP_CANCEL_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK";
        }

        public override void Init()
        {
            GSC_SOLDIER_LEVELUP_CANCEL_ACK.Init(this);
        }

        /// <summary>
        /// Sets the index to 0 and resets both nested objects in place rather than replacing them.
        /// </summary>
        public static void Init(GSC_SOLDIER_LEVELUP_CANCEL_ACK self)
        {
            self.m_nSoldierIndex = 0;
            self.m_kBuildingInfo.Init();
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SOLDIER_LEVELUP_CANCEL_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SOLDIER_LEVELUP_CANCEL_ACK arg)
        {
            this.m_nSoldierIndex = arg.m_nSoldierIndex;
            this.m_kBuildingInfo.CopyFrom((BuildingInfo)arg.m_kBuildingInfo);
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        /// <summary>
        /// All three comparisons always run because &amp;= does not short-circuit. For example,
        /// index 2 against 5 with equal building and points gives false.
        /// </summary>
        public Boolean Compare(GSC_SOLDIER_LEVELUP_CANCEL_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nSoldierIndex == arg.m_nSoldierIndex;
            bResult &= this.m_kBuildingInfo.Compare((BuildingInfo)arg.m_kBuildingInfo);
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SOLDIER_LEVELUP_CANCEL_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A class's this is read-only and cannot be a ref argument, so the reference is copied
            // to a local first.
            GSC_SOLDIER_LEVELUP_CANCEL_ACK obj = this;
            GSC_SOLDIER_LEVELUP_CANCEL_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// Defines the field order on the wire. Read must use the same sequence of index, building,
        /// points.
        /// </summary>
        public static void Write(Packet packet, GSC_SOLDIER_LEVELUP_CANCEL_ACK arg)
        {
            Protocol.Write(packet, arg.m_nSoldierIndex);
            BuildingInfo.Write(packet, (BuildingInfo)arg.m_kBuildingInfo);
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GSC_SOLDIER_LEVELUP_CANCEL_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nSoldierIndex);
            BuildingInfo.Read(packet, ref arg.m_kBuildingInfo);
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Set only by Init to the factory the broker returns; null before that.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 62 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)62, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_CANCEL_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SOLDIER_LEVELUP_CANCEL_ACK();
            }
        }
    }
}
