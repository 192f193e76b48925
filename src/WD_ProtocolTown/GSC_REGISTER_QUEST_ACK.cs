/*
 * Wraps one QuestInfo as a Protocol message that the "ProtocolTown" broker knows under id 75.
 * Factory.Init has to run before CreateInstance or factoryObject, because both return the factory
 * instance that Init stores. WritePacket emits the base Protocol data and then the QuestInfo,
 * while ReadPacket fills only the QuestInfo back into this object.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_REGISTER_QUEST_ACK : Protocol 
    {
        public QuestInfo	m_kQuestInfo = new QuestInfo();

        public GSC_REGISTER_QUEST_ACK()
        {
        }

        /// <summary>
        /// Casts whatever the registered factory's getProtocol returns. Before Factory.Init has
        /// run, Instance() yields null and this call throws NullReferenceException.
        /// </summary>
        public static GSC_REGISTER_QUEST_ACK CreateInstance()
        {
            return (GSC_REGISTER_QUEST_ACK)GSC_REGISTER_QUEST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_REGISTER_QUEST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_REGISTER_QUEST_ACK";
        }

        public override void Init()
        {
            GSC_REGISTER_QUEST_ACK.Init(this);
        }

        public static void Init(GSC_REGISTER_QUEST_ACK self)
        {
            self.m_kQuestInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_REGISTER_QUEST_ACK.Factory.Instance();
        }

        /// <summary>
        /// Copies into this message's own QuestInfo instead of taking arg's reference. The field
        /// keeps its current object and only its contents come from arg. arg must not be null.
        /// </summary>
        public void CopyFrom(GSC_REGISTER_QUEST_ACK arg)
        {
            this.m_kQuestInfo.CopyFrom((QuestInfo)arg.m_kQuestInfo);
        }

        public Boolean Compare(GSC_REGISTER_QUEST_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kQuestInfo.Compare((QuestInfo)arg.m_kQuestInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_REGISTER_QUEST_ACK.Write(packet, this);
        }

        /// <summary>
        /// Reads only the QuestInfo. The base part that WritePacket writes through
        /// Protocol.Write(packet, this) is not read here.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref inside a class, so a local copy of the reference goes
            // to Read.
            GSC_REGISTER_QUEST_ACK obj = this;
            GSC_REGISTER_QUEST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_REGISTER_QUEST_ACK arg)
        {
            QuestInfo.Write(packet, (QuestInfo)arg.m_kQuestInfo);
        }

        public static void Read(Packet packet, ref GSC_REGISTER_QUEST_ACK arg)
        {
            QuestInfo.Read(packet, ref arg.m_kQuestInfo);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Null until Init runs; Instance() returns it as is.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 75 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)75, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_REGISTER_QUEST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_REGISTER_QUEST_ACK();
            }
        }
    }
}
