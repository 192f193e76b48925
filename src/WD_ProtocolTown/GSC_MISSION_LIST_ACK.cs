/*
 * Defines a message that carries a UserQuestList and three QuestInfo values, registered as id 143
 * of the "ProtocolTown" set. WritePacket writes the base Protocol part, then the list, then the
 * daily, weekly and monthly QuestInfo in that order. Read consumes them in the same order, so
 * adding or moving a field means changing Write and Read together. Init, CopyFrom and Compare walk
 * the same four fields and delegate to each struct's own method.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_MISSION_LIST_ACK : Protocol 
    {
        /// <summary>
        /// All four fields are created at construction so the delegating methods never meet null;
        /// Read passes each by ref, so it may swap in new objects.
        /// </summary>
        public UserQuestList	m_kList = new UserQuestList();
        public QuestInfo	kAddDailyInfo = new QuestInfo();
        public QuestInfo	kAddWeekInfo = new QuestInfo();
        public QuestInfo	kAddMonthInfo = new QuestInfo();

        public GSC_MISSION_LIST_ACK()
        {
        }

        public static GSC_MISSION_LIST_ACK CreateInstance()
        {
            return (GSC_MISSION_LIST_ACK)GSC_MISSION_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_MISSION_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_MISSION_LIST_ACK";
        }

        public override void Init()
        {
            GSC_MISSION_LIST_ACK.Init(this);
        }

        public static void Init(GSC_MISSION_LIST_ACK self)
        {
            // Resets each member in place, keeping the existing object references.
            self.m_kList.Init();
            self.kAddDailyInfo.Init();
            self.kAddWeekInfo.Init();
            self.kAddMonthInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_MISSION_LIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_MISSION_LIST_ACK arg)
        {
            // Each member copies through its own CopyFrom, so how deep the copy goes is decided by
            // UserQuestList and QuestInfo.
            this.m_kList.CopyFrom((UserQuestList)arg.m_kList);
            this.kAddDailyInfo.CopyFrom((QuestInfo)arg.kAddDailyInfo);
            this.kAddWeekInfo.CopyFrom((QuestInfo)arg.kAddWeekInfo);
            this.kAddMonthInfo.CopyFrom((QuestInfo)arg.kAddMonthInfo);
        }

        public Boolean Compare(GSC_MISSION_LIST_ACK arg)
        {
            Boolean bResult = true;
            // &= evaluates every member's Compare even after one fails; the result is true only if
            // all four report equal, e.g. true, true, false, true gives false.
            bResult &= this.m_kList.Compare((UserQuestList)arg.m_kList);
            bResult &= this.kAddDailyInfo.Compare((QuestInfo)arg.kAddDailyInfo);
            bResult &= this.kAddWeekInfo.Compare((QuestInfo)arg.kAddWeekInfo);
            bResult &= this.kAddMonthInfo.Compare((QuestInfo)arg.kAddMonthInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_MISSION_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_MISSION_LIST_ACK obj = this;
            GSC_MISSION_LIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_MISSION_LIST_ACK arg)
        {
            // This order, the list and then daily, weekly and monthly, is the wire order that Read
            // below must match.
            UserQuestList.Write(packet, (UserQuestList)arg.m_kList);
            QuestInfo.Write(packet, (QuestInfo)arg.kAddDailyInfo);
            QuestInfo.Write(packet, (QuestInfo)arg.kAddWeekInfo);
            QuestInfo.Write(packet, (QuestInfo)arg.kAddMonthInfo);
        }

        public static void Read(Packet packet, ref GSC_MISSION_LIST_ACK arg)
        {
            // Reading out of order would put one QuestInfo's data into another's field.
            UserQuestList.Read(packet, ref arg.m_kList);
            QuestInfo.Read(packet, ref arg.kAddDailyInfo);
            QuestInfo.Read(packet, ref arg.kAddWeekInfo);
            QuestInfo.Read(packet, ref arg.kAddMonthInfo);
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
                // Id 143 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)143, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_MISSION_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_MISSION_LIST_ACK();
            }
        }
    }
}
