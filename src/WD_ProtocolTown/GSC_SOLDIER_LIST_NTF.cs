/*
 * Defines a message carrying two SoldierInfoList values, m_kSoldierList and m_kGuildSoldierList,
 * with a nested Factory registered with ProtocolBroker in "ProtocolTown". Each operation handles
 * the two lists in the same fixed order: first m_kSoldierList, then m_kGuildSoldierList. That
 * order is part of the packet layout, because Write puts the lists one after the other and Read
 * pulls them back in the same sequence. Reordering only one side would put each list's data into
 * the other field.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_SOLDIER_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Both lists are created with the message, so Init, CopyFrom and Compare can use them
        /// straight away.
        /// </summary>
        public SoldierInfoList	m_kSoldierList = new SoldierInfoList();
        public SoldierInfoList	m_kGuildSoldierList = new SoldierInfoList();

        public GSC_SOLDIER_LIST_NTF()
        {
        }

        public static GSC_SOLDIER_LIST_NTF CreateInstance()
        {
            return (GSC_SOLDIER_LIST_NTF)GSC_SOLDIER_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SOLDIER_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_SOLDIER_LIST_NTF";
        }

        public override void Init()
        {
            GSC_SOLDIER_LIST_NTF.Init(this);
        }

        public static void Init(GSC_SOLDIER_LIST_NTF self)
        {
            self.m_kSoldierList.Init();
            self.m_kGuildSoldierList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SOLDIER_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_SOLDIER_LIST_NTF arg)
        {
            this.m_kSoldierList.CopyFrom((SoldierInfoList)arg.m_kSoldierList);
            this.m_kGuildSoldierList.CopyFrom((SoldierInfoList)arg.m_kGuildSoldierList);
        }

        /// <summary>
        /// Uses &amp; rather than &amp;&amp;, so both lists are compared even when the first
        /// already differs. The result is true only when both Compare calls return true.
        /// </summary>
        public Boolean Compare(GSC_SOLDIER_LIST_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kSoldierList.Compare((SoldierInfoList)arg.m_kSoldierList);
            bResult &= this.m_kGuildSoldierList.Compare((SoldierInfoList)arg.m_kGuildSoldierList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SOLDIER_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SOLDIER_LIST_NTF obj = this;
            GSC_SOLDIER_LIST_NTF.Read(packet, ref obj);
        }

        /// <summary>
        /// Writes m_kSoldierList and then m_kGuildSoldierList, with nothing written between them
        /// here.
        /// </summary>
        public static void Write(Packet packet, GSC_SOLDIER_LIST_NTF arg)
        {
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_kSoldierList);
            SoldierInfoList.Write(packet, (SoldierInfoList)arg.m_kGuildSoldierList);
        }

        /// <summary>
        /// Reads both lists in the order Write used. Each is passed by ref, so SoldierInfoList.Read
        /// may assign a new list to the field.
        /// </summary>
        public static void Read(Packet packet, ref GSC_SOLDIER_LIST_NTF arg)
        {
            SoldierInfoList.Read(packet, ref arg.m_kSoldierList);
            SoldierInfoList.Read(packet, ref arg.m_kGuildSoldierList);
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
                // Id 45 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)45, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_SOLDIER_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_SOLDIER_LIST_NTF();
            }
        }
    }
}
