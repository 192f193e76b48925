/*
 * Defines a message carrying two UserQuestList values and three QuestInfo values, registered as id
 * 73 of the "ProtocolTown" set. WritePacket writes the base Protocol part, then m_UserQuests,
 * m_kMissionList and the daily, weekly and monthly QuestInfo in that order. Read consumes them in
 * the same order into this instance. Init, CopyFrom and Compare visit the same five fields and
 * delegate each to its struct's own method, so a new field must be added to all of them and to
 * Write and Read.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_QUEST_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Both lists and all three infos are created here so no member is null before Init or
        /// Read; Read takes each by ref and may replace it.
        /// </summary>
        public UserQuestList	m_UserQuests = new UserQuestList();
        /// <summary>
        /// Same type as m_UserQuests; only its position in Write and Read tells the two apart on
        /// the wire.
        /// </summary>
        public UserQuestList	m_kMissionList = new UserQuestList();
        public QuestInfo	kAddDailyInfo = new QuestInfo();
        public QuestInfo	kAddWeekInfo = new QuestInfo();
        public QuestInfo	kAddMonthInfo = new QuestInfo();

        public GSC_QUEST_LIST_NTF()
        {
        }

        public static GSC_QUEST_LIST_NTF CreateInstance()
        {
            return (GSC_QUEST_LIST_NTF)GSC_QUEST_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_QUEST_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_QUEST_LIST_NTF";
        }

        public override void Init()
        {
            GSC_QUEST_LIST_NTF.Init(this);
        }

        public static void Init(GSC_QUEST_LIST_NTF self)
        {
            // Resets every member in place rather than creating new ones.
            self.m_UserQuests.Init();
            self.m_kMissionList.Init();
            self.kAddDailyInfo.Init();
            self.kAddWeekInfo.Init();
            self.kAddMonthInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_QUEST_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_QUEST_LIST_NTF arg)
        {
            this.m_UserQuests.CopyFrom((UserQuestList)arg.m_UserQuests);
            this.m_kMissionList.CopyFrom((UserQuestList)arg.m_kMissionList);
            this.kAddDailyInfo.CopyFrom((QuestInfo)arg.kAddDailyInfo);
            this.kAddWeekInfo.CopyFrom((QuestInfo)arg.kAddWeekInfo);
            this.kAddMonthInfo.CopyFrom((QuestInfo)arg.kAddMonthInfo);
        }

        public Boolean Compare(GSC_QUEST_LIST_NTF arg)
        {
            Boolean bResult = true;
            // &= runs all five Compare calls regardless of earlier results; one false among them
            // makes the whole result false.
            bResult &= this.m_UserQuests.Compare((UserQuestList)arg.m_UserQuests);
            bResult &= this.m_kMissionList.Compare((UserQuestList)arg.m_kMissionList);
            bResult &= this.kAddDailyInfo.Compare((QuestInfo)arg.kAddDailyInfo);
            bResult &= this.kAddWeekInfo.Compare((QuestInfo)arg.kAddWeekInfo);
            bResult &= this.kAddMonthInfo.Compare((QuestInfo)arg.kAddMonthInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_QUEST_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_QUEST_LIST_NTF obj = this;
            GSC_QUEST_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_QUEST_LIST_NTF arg)
        {
            // Both lists share a type, so swapping these two lines would not fail; it would
            // silently exchange their contents for a reader expecting this order.
            UserQuestList.Write(packet, (UserQuestList)arg.m_UserQuests);
            UserQuestList.Write(packet, (UserQuestList)arg.m_kMissionList);
            QuestInfo.Write(packet, (QuestInfo)arg.kAddDailyInfo);
            QuestInfo.Write(packet, (QuestInfo)arg.kAddWeekInfo);
            QuestInfo.Write(packet, (QuestInfo)arg.kAddMonthInfo);
        }

        public static void Read(Packet packet, ref GSC_QUEST_LIST_NTF arg)
        {
            // Must follow Write's order exactly; the two UserQuestList reads are told apart only
            // by sequence.
            UserQuestList.Read(packet, ref arg.m_UserQuests);
            UserQuestList.Read(packet, ref arg.m_kMissionList);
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

            /// <summary>
            /// Must run before CreateInstance or factoryObject; until then selfInstance is null.
            /// </summary>
            public static void Init()
            {
                // Id 73 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)73, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_QUEST_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_QUEST_LIST_NTF();
            }
        }
    }
}
