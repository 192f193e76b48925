/*
 * Defines a message whose only payload is a SoldierInfoList, plus the nested Factory registered
 * with ProtocolBroker in the "ProtocolTown" group. Every field operation is delegated to the list:
 * Init, CopyFrom, Compare, Write and Read each call the matching SoldierInfoList member.
 * Factory.Init must run before CreateInstance, which reads the stored selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_SOLDIER_LIST_ACK : Protocol 
    {
        /// <summary>
        /// Created with the message, so Init and CopyFrom can call into it without a null check.
        /// Read takes it by ref and so may replace it.
        /// </summary>
        public SoldierInfoList	m_kSoldierList = new SoldierInfoList();

        public GSC_SOLDIER_LIST_ACK()
        {
        }

        public static GSC_SOLDIER_LIST_ACK CreateInstance()
        {
            return (GSC_SOLDIER_LIST_ACK)GSC_SOLDIER_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SOLDIER_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_SOLDIER_LIST_ACK";
        }

        public override void Init()
        {
            GSC_SOLDIER_LIST_ACK.Init(this);
        }

        /// <summary>
        /// Clears the existing list through its own Init rather than assigning a new one.
        /// </summary>
        public static void Init(GSC_SOLDIER_LIST_ACK self)
        {
            self.m_kSoldierList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SOLDIER_LIST_ACK.Factory.Instance();
        }

        /// <summary>
        /// Fills this message's own list via CopyFrom, leaving the field pointing at the same
        /// SoldierInfoList object.
        /// </summary>
        public void CopyFrom(GSC_SOLDIER_LIST_ACK arg)
        {
            this.m_kSoldierList.CopyFrom((SoldierInfoList)arg.m_kSoldierList);
        }

        /// <summary>
        /// The result depends solely on SoldierInfoList.Compare of the two lists.
        /// </summary>
        public Boolean Compare(GSC_SOLDIER_LIST_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kSoldierList.Compare((SoldierInfoList)arg.m_kSoldierList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SOLDIER_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SOLDIER_LIST_ACK obj = this;
            GSC_SOLDIER_LIST_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// Writes only the list. The base data is added by WritePacket, which calls this after
        /// Protocol.Write.
        /// </summary>
        public static void Write(Packet packet, GSC_SOLDIER_LIST_ACK arg)
        {
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_kSoldierList);
        }

        public static void Read(Packet packet, ref GSC_SOLDIER_LIST_ACK arg)
        {
            SoldierInfoList.Read(packet, ref arg.m_kSoldierList);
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
                // Id 43 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)43, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_SOLDIER_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SOLDIER_LIST_ACK();
            }
        }
    }
}
