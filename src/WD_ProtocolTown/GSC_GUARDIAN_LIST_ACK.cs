/*
 * Carries the reply to a guardian list request as two soldier lists, the main one and a guild-unit
 * one. The nested Factory registers the type under "ProtocolTown" id 81 and keeps the returned
 * factory in selfInstance, which CreateInstance and factoryObject both read, so Factory.Init has
 * to come first. WritePacket sends the base Protocol part and then both lists. ReadPacket fills
 * both lists back from the packet in that same order.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_GUARDIAN_LIST_ACK : Protocol 
    {
        /// <summary>
        /// Both lists are created with the object; Read takes them by ref and may swap in new
        /// instances.
        /// </summary>
        public SoldierInfoList	m_kList = new SoldierInfoList();
        public SoldierInfoList	m_kGuildUnitList = new SoldierInfoList();

        public GSC_GUARDIAN_LIST_ACK()
        {
        }

        public static GSC_GUARDIAN_LIST_ACK CreateInstance()
        {
            // Fails with a NullReferenceException if Factory.Init has not stored selfInstance yet.
            return (GSC_GUARDIAN_LIST_ACK)GSC_GUARDIAN_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Console output on every call; the factory's Create makes the same object silently.
            Console.Write("ProtocolCreate");
            return new GSC_GUARDIAN_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK";
        }

        public override void Init()
        {
            GSC_GUARDIAN_LIST_ACK.Init(this);
        }

        public static void Init(GSC_GUARDIAN_LIST_ACK self)
        {
            self.m_kList.Init();
            // Each list resets itself; no other state is held.
            self.m_kGuildUnitList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUARDIAN_LIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUARDIAN_LIST_ACK arg)
        {
            this.m_kList.CopyFrom((SoldierInfoList)arg.m_kList);
            // Each list copies from its namesake in arg, so m_kList is never filled from arg's
            // guild list.
            this.m_kGuildUnitList.CopyFrom((SoldierInfoList)arg.m_kGuildUnitList);
        }

        public Boolean Compare(GSC_GUARDIAN_LIST_ACK arg)
        {
            Boolean bResult = true;
            // Both comparisons always run because &= does not short-circuit; one differing list
            // makes the result false.
            bResult &= this.m_kList.Compare((SoldierInfoList)arg.m_kList);
            bResult &= this.m_kGuildUnitList.Compare((SoldierInfoList)arg.m_kGuildUnitList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_GUARDIAN_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_GUARDIAN_LIST_ACK obj = this;
            // this cannot be a ref argument in a class, so a local copy of the reference goes in
            // its place.
            GSC_GUARDIAN_LIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUARDIAN_LIST_ACK arg)
        {
            // Both fields have the same type, so if Read used a different order the packet would
            // still parse, but the main and guild lists would silently trade places.
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_kList);
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_kGuildUnitList);
        }

        public static void Read(Packet packet, ref GSC_GUARDIAN_LIST_ACK arg)
        {
            // Same order as Write: the main list, then the guild-unit list.
            SoldierInfoList.Read(packet, ref arg.m_kList);
            SoldierInfoList.Read(packet, ref arg.m_kGuildUnitList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory as id 81 in "ProtocolTown" and keeps the broker's returned
            /// object; the matching NAK takes 82.
            /// </summary>
            public static void Init()
            {
                // Id 81 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)81, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                // Has to match the message's repository_id exactly.
                return "WD_ProtocolTown.GSC_GUARDIAN_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUARDIAN_LIST_ACK();
            }
        }
    }
}
