/*
 * Carries a SoldierInfoList and a RecruitInfoList together as one "ProtocolTown" message,
 * registered under id 56. Every operation walks the fields in the same order, m_UnitList then
 * m_RemainList. Init resets both, CopyFrom copies into the existing list objects, and Compare
 * combines both results. Write and Read serialize the two lists in sequence after the base
 * Protocol data. The nested Factory must be initialized before CreateInstance is used.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_RECRUIT_COMPLETE_ACK : Protocol 
    {
        public SoldierInfoList	m_UnitList = new SoldierInfoList();
        public RecruitInfoList	m_RemainList = new RecruitInfoList();

        public GSC_RECRUIT_COMPLETE_ACK()
        {
        }

        public static GSC_RECRUIT_COMPLETE_ACK CreateInstance()
        {
            // Factory.Instance() stays null until Factory.Init runs, so calling this earlier
            // throws a NullReferenceException.
            return (GSC_RECRUIT_COMPLETE_ACK)GSC_RECRUIT_COMPLETE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_RECRUIT_COMPLETE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK";
        }

        public override void Init()
        {
            GSC_RECRUIT_COMPLETE_ACK.Init(this);
        }

        public static void Init(GSC_RECRUIT_COMPLETE_ACK self)
        {
            self.m_UnitList.Init();
            self.m_RemainList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_RECRUIT_COMPLETE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_RECRUIT_COMPLETE_ACK arg)
        {
            // Neither field is reassigned. Each list's own CopyFrom copies the other message's
            // contents into this message's objects.
            this.m_UnitList.CopyFrom((SoldierInfoList)arg.m_UnitList);
            this.m_RemainList.CopyFrom((RecruitInfoList)arg.m_RemainList);
        }

        public Boolean Compare(GSC_RECRUIT_COMPLETE_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_UnitList.Compare((SoldierInfoList)arg.m_UnitList);
            // Both comparisons always run, because & does not short-circuit. A single mismatching
            // list makes the result false.
            bResult &= this.m_RemainList.Compare((RecruitInfoList)arg.m_RemainList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data goes out first, then the two lists through the static Write.
            Protocol.Write(packet, this);
            GSC_RECRUIT_COMPLETE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_RECRUIT_COMPLETE_ACK obj = this;
            GSC_RECRUIT_COMPLETE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_RECRUIT_COMPLETE_ACK arg)
        {
            // This order defines the wire layout. Read must take m_UnitList before m_RemainList,
            // or each list would be parsed from the other's bytes.
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_UnitList);
            RecruitInfoList.Write(packet, (RecruitInfoList)arg.m_RemainList);
        }

        public static void Read(Packet packet, ref GSC_RECRUIT_COMPLETE_ACK arg)
        {
            SoldierInfoList.Read(packet, ref arg.m_UnitList);
            // Both fields are passed by ref, so each list's Read may install a new object in the
            // field.
            RecruitInfoList.Read(packet, ref arg.m_RemainList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory for this message and keeps the returned object.
            /// CreateInstance and factoryObject read selfInstance, which stays null until this
            /// runs.
            /// </summary>
            public static void Init()
            {
                // Id 56 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)56, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_RECRUIT_COMPLETE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_RECRUIT_COMPLETE_ACK();
            }
        }
    }
}
