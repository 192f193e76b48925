/*
 * Carries one RecruitInfoList as a "ProtocolTown" message registered under id 47. WritePacket
 * sends the base Protocol data and then the list, and ReadPacket reads the list back into m_kList.
 * Init, CopyFrom and Compare all delegate to the list's own methods. The nested Factory has to be
 * initialized before CreateInstance or factoryObject is called, because both return or use its
 * static selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_RECRUIT_LIST_ACK : Protocol 
    {
        public RecruitInfoList	m_kList = new RecruitInfoList();

        public GSC_RECRUIT_LIST_ACK()
        {
        }

        public static GSC_RECRUIT_LIST_ACK CreateInstance()
        {
            // Obtains the object from the registered factory's getProtocol. Before Factory.Init,
            // Instance() returns null and this throws.
            return (GSC_RECRUIT_LIST_ACK)GSC_RECRUIT_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_RECRUIT_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_RECRUIT_LIST_ACK";
        }

        public override void Init()
        {
            GSC_RECRUIT_LIST_ACK.Init(this);
        }

        public static void Init(GSC_RECRUIT_LIST_ACK self)
        {
            self.m_kList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_RECRUIT_LIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_RECRUIT_LIST_ACK arg)
        {
            // m_kList keeps its own object, and RecruitInfoList.CopyFrom copies the other
            // message's list into it.
            this.m_kList.CopyFrom((RecruitInfoList)arg.m_kList);
        }

        public Boolean Compare(GSC_RECRUIT_LIST_ACK arg)
        {
            Boolean bResult = true;
            // The result is true only when RecruitInfoList.Compare reports the two lists equal.
            bResult &= this.m_kList.Compare((RecruitInfoList)arg.m_kList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_RECRUIT_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_RECRUIT_LIST_ACK obj = this;
            GSC_RECRUIT_LIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_RECRUIT_LIST_ACK arg)
        {
            RecruitInfoList.Write(packet, (RecruitInfoList)arg.m_kList);
        }

        public static void Read(Packet packet, ref GSC_RECRUIT_LIST_ACK arg)
        {
            // Passing the field by ref lets RecruitInfoList.Read replace the list object in this
            // message, not only fill it.
            RecruitInfoList.Read(packet, ref arg.m_kList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the factory returned by the broker. Instance() returns null until this has
            /// run.
            /// </summary>
            public static void Init()
            {
                // Id 47 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)47, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_RECRUIT_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_RECRUIT_LIST_ACK();
            }
        }
    }
}
