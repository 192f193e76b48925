/*
 * Carries a count and a gift list as a server notice and moves it to and from a Packet. Its fields
 * and wire layout match the gift-list reply, but it registers separately under its own id and
 * repository string. Factory.Init has to run first, because CreateInstance and factoryObject both
 * depend on selfInstance, which is null until then. WritePacket emits the base Protocol part, then
 * m_nNewCount, then m_GiftList, and ReadPacket restores those two fields in the same sequence.
 * Init resets the count to 0 and calls Init on the existing list.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_GIFT_LIST_NTF : Protocol 
    {
        public Int32	m_nNewCount;
        /// <summary>
        /// Created up front, so the list is never null before Init or CopyFrom runs. Read receives
        /// it by ref and can swap in a different object.
        /// </summary>
        public GiftInfoList	m_GiftList = new GiftInfoList();

        public GSC_GIFT_LIST_NTF()
        {
        }

        public static GSC_GIFT_LIST_NTF CreateInstance()
        {
            return (GSC_GIFT_LIST_NTF)GSC_GIFT_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_GIFT_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_GIFT_LIST_NTF";
        }

        public override void Init()
        {
            GSC_GIFT_LIST_NTF.Init(this);
        }

        public static void Init(GSC_GIFT_LIST_NTF self)
        {
            self.m_nNewCount = 0;
            self.m_GiftList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GIFT_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_GIFT_LIST_NTF arg)
        {
            this.m_nNewCount = arg.m_nNewCount;
            // Hands arg's list to GiftInfoList.CopyFrom and keeps this object's own list
            // reference.
            this.m_GiftList.CopyFrom((GiftInfoList)arg.m_GiftList);
        }

        public Boolean Compare(GSC_GIFT_LIST_NTF arg)
        {
            Boolean bResult = true;
            // Every field is evaluated because &= does not short-circuit. Equal counts with
            // different lists still yield false.
            bResult &= this.m_nNewCount == arg.m_nNewCount;
            bResult &= this.m_GiftList.Compare((GiftInfoList)arg.m_GiftList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_GIFT_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The local exists only because this is read-only inside a class and cannot be passed
            // as a ref argument.
            GSC_GIFT_LIST_NTF obj = this;
            GSC_GIFT_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GIFT_LIST_NTF arg)
        {
            // The count must precede the list here and in Read. Any reordering on one side alone
            // corrupts every value decoded after it.
            Protocol.Write(packet, arg.m_nNewCount);
            GiftInfoList.Write(packet, (GiftInfoList)arg.m_GiftList);
        }

        public static void Read(Packet packet, ref GSC_GIFT_LIST_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_nNewCount);
            GiftInfoList.Read(packet, ref arg.m_GiftList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Overwrites selfInstance with the broker's returned object. Until this runs,
            /// factoryObject returns null.
            /// </summary>
            public static void Init()
            {
                // Id 25 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)25, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_GIFT_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_GIFT_LIST_NTF();
            }
        }
    }
}
