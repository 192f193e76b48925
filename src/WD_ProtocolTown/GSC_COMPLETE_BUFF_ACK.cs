/*
 * Carries one BuffInfo record as a "ProtocolTown" message and streams it through a Packet.
 * WritePacket writes the base Protocol data and then lets BuffInfo.Write serialize the record;
 * ReadPacket hands the record to BuffInfo.Read. Init, CopyFrom and Compare all delegate to the
 * matching BuffInfo methods. The nested Factory must be registered by Factory.Init before
 * CreateInstance works.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_COMPLETE_BUFF_ACK : Protocol 
    {
        /// <summary>
        /// Allocated at construction, so Init, CopyFrom and Compare can call into it without a null
        /// check.
        /// </summary>
        public BuffInfo	m_kInfo = new BuffInfo();

        public GSC_COMPLETE_BUFF_ACK()
        {
        }

        public static GSC_COMPLETE_BUFF_ACK CreateInstance()
        {
            return (GSC_COMPLETE_BUFF_ACK)GSC_COMPLETE_BUFF_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_COMPLETE_BUFF_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK";
        }

        public override void Init()
        {
            GSC_COMPLETE_BUFF_ACK.Init(this);
        }

        public static void Init(GSC_COMPLETE_BUFF_ACK self)
        {
            self.m_kInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_COMPLETE_BUFF_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_COMPLETE_BUFF_ACK arg)
        {
            // The field keeps its own BuffInfo object; only its contents are taken from
            // arg.m_kInfo.
            this.m_kInfo.CopyFrom((BuffInfo)arg.m_kInfo);
        }

        public Boolean Compare(GSC_COMPLETE_BUFF_ACK arg)
        {
            Boolean bResult = true;
            // Equality is whatever BuffInfo.Compare decides for the two records.
            bResult &= this.m_kInfo.Compare((BuffInfo)arg.m_kInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_COMPLETE_BUFF_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_COMPLETE_BUFF_ACK obj = this;
            GSC_COMPLETE_BUFF_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_COMPLETE_BUFF_ACK arg)
        {
            BuffInfo.Write(packet, (BuffInfo)arg.m_kInfo);
        }

        public static void Read(Packet packet, ref GSC_COMPLETE_BUFF_ACK arg)
        {
            // The ref lets BuffInfo.Read either fill the existing record or put a new one into
            // this message.
            BuffInfo.Read(packet, ref arg.m_kInfo);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// The broker takes this factory under the group name and id given here, and
            /// selfInstance holds what it returns.
            /// </summary>
            public static void Init()
            {
                // Id 96 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)96, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_COMPLETE_BUFF_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_COMPLETE_BUFF_ACK();
            }
        }
    }
}
