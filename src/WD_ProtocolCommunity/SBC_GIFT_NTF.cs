/*
 * Defines a serializable message that carries one GiftInfoList and moves it in and out of a
 * Packet. WritePacket writes the base Protocol part and then the list, while ReadPacket reads only
 * the list back into this same instance. Instances come from the nested Factory. Its Init must
 * register it with ProtocolBroker before CreateInstance or factoryObject can return anything but
 * null, and until then CreateInstance throws NullReferenceException.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class SBC_GIFT_NTF : Protocol 
    {
        /// <summary>
        /// The list is created along with the object, so Init, CopyFrom, Compare and Write can call
        /// into it without a null check. Read passes the field by ref, so GiftInfoList.Read is able
        /// to put a different list object in its place.
        /// </summary>
        public GiftInfoList	m_GiftList = new GiftInfoList();

        public SBC_GIFT_NTF()
        {
        }

        public static SBC_GIFT_NTF CreateInstance()
        {
            return (SBC_GIFT_NTF)SBC_GIFT_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_GIFT_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.SBC_GIFT_NTF";
        }

        public override void Init()
        {
            SBC_GIFT_NTF.Init(this);
        }

        public static void Init(SBC_GIFT_NTF self)
        {
            // Resets through the list's own Init instead of assigning a new list, so the same
            // object stays in the field.
            self.m_GiftList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_GIFT_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_GIFT_NTF arg)
        {
            this.m_GiftList.CopyFrom((GiftInfoList)arg.m_GiftList);
        }

        public Boolean Compare(SBC_GIFT_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_GiftList.Compare((GiftInfoList)arg.m_GiftList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_GIFT_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_GIFT_NTF obj = this;
            // The copy into a local exists because C# does not allow `this` to be passed by ref;
            // Read then fills the fields of this very object.
            SBC_GIFT_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_GIFT_NTF arg)
        {
            GiftInfoList.Write(packet, (GiftInfoList)arg.m_GiftList);
        }

        public static void Read(Packet packet, ref SBC_GIFT_NTF arg)
        {
            GiftInfoList.Read(packet, ref arg.m_GiftList);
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
                // Id 29 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)29, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.SBC_GIFT_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_GIFT_NTF();
            }
        }
    }
}
