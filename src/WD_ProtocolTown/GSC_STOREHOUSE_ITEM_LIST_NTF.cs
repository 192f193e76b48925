/*
 * Defines a message whose payload is one ItemInfoList, with a nested Factory registered with
 * ProtocolBroker in the "ProtocolTown" group. All field work is handed to ItemInfoList: Init
 * clears it, CopyFrom copies into it, Compare compares it, and Write and Read serialize it.
 * Factory.Init must have run before CreateInstance is called, since that reads the stored
 * selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_STOREHOUSE_ITEM_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Created with the message, so Init and CopyFrom can use it at once. Read receives it by
        /// ref and may assign a different list.
        /// </summary>
        public ItemInfoList	m_kList = new ItemInfoList();

        public GSC_STOREHOUSE_ITEM_LIST_NTF()
        {
        }

        public static GSC_STOREHOUSE_ITEM_LIST_NTF CreateInstance()
        {
            return (GSC_STOREHOUSE_ITEM_LIST_NTF)GSC_STOREHOUSE_ITEM_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_STOREHOUSE_ITEM_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF";
        }

        public override void Init()
        {
            GSC_STOREHOUSE_ITEM_LIST_NTF.Init(this);
        }

        public static void Init(GSC_STOREHOUSE_ITEM_LIST_NTF self)
        {
            self.m_kList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_STOREHOUSE_ITEM_LIST_NTF.Factory.Instance();
        }

        /// <summary>
        /// Keeps this message's own list object and fills it via ItemInfoList.CopyFrom rather than
        /// taking arg's reference.
        /// </summary>
        public void CopyFrom(GSC_STOREHOUSE_ITEM_LIST_NTF arg)
        {
            this.m_kList.CopyFrom((ItemInfoList)arg.m_kList);
        }

        public Boolean Compare(GSC_STOREHOUSE_ITEM_LIST_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kList.Compare((ItemInfoList)arg.m_kList);
            return bResult;
        }

        /// <summary>
        /// The base Protocol data goes first, then the list through the static Write.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_STOREHOUSE_ITEM_LIST_NTF.Write(packet, this);
        }

        /// <summary>
        /// A local copy of the reference is used because this cannot be passed by ref in a class.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            GSC_STOREHOUSE_ITEM_LIST_NTF obj = this;
            GSC_STOREHOUSE_ITEM_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_STOREHOUSE_ITEM_LIST_NTF arg)
        {
            ItemInfoList.Write(packet, (ItemInfoList)arg.m_kList);
        }

        public static void Read(Packet packet, ref GSC_STOREHOUSE_ITEM_LIST_NTF arg)
        {
            ItemInfoList.Read(packet, ref arg.m_kList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory and keeps the broker's returned one for Instance.
            /// </summary>
            public static void Init()
            {
                // Id 32 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)32, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_STOREHOUSE_ITEM_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_STOREHOUSE_ITEM_LIST_NTF();
            }
        }
    }
}
