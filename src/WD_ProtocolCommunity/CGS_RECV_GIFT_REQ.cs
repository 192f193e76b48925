/*
 * Defines a community message with an Int64 m_llGiftIdentity and two WD_Define enums, registered
 * as id 26 in "ProtocolCommunity". Factory.Init must run before CreateInstance or factoryObject,
 * which read Factory.selfInstance, null until then. WritePacket writes the base Protocol part,
 * then the Int64, then each enum converted to char. Read reverses this, reading chars and casting
 * them back to the enum types.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_RECV_GIFT_REQ : Protocol 
    {
        public Int64	m_llGiftIdentity;
        public WD_Define.GIFT_TYPE	m_eGiftType;
        public WD_Define.GIFT_CATEGORY	m_eGiftCategory;

        public CGS_RECV_GIFT_REQ()
        {
        }

        public static CGS_RECV_GIFT_REQ CreateInstance()
        {
            return (CGS_RECV_GIFT_REQ)CGS_RECV_GIFT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_RECV_GIFT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_RECV_GIFT_REQ";
        }

        public override void Init()
        {
            CGS_RECV_GIFT_REQ.Init(this);
        }

        public static void Init(CGS_RECV_GIFT_REQ self)
        {
            self.m_llGiftIdentity = 0;
            // Resets to GIFT_NORMAL and GC_NORMAL rather than to 0. If those members are not 0, a
            // reset object differs from a freshly constructed one.
            self.m_eGiftType = WD_Define.GIFT_TYPE.GIFT_NORMAL;
            self.m_eGiftCategory = WD_Define.GIFT_CATEGORY.GC_NORMAL;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_RECV_GIFT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_RECV_GIFT_REQ arg)
        {
            this.m_llGiftIdentity = arg.m_llGiftIdentity;
            this.m_eGiftType = arg.m_eGiftType;
            this.m_eGiftCategory = arg.m_eGiftCategory;
        }

        public Boolean Compare(CGS_RECV_GIFT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_llGiftIdentity == arg.m_llGiftIdentity;
            bResult &= this.m_eGiftType == arg.m_eGiftType;
            // All three comparisons run, and enum values are compared by number.
            bResult &= this.m_eGiftCategory == arg.m_eGiftCategory;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_RECV_GIFT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_RECV_GIFT_REQ obj = this;
            CGS_RECV_GIFT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_RECV_GIFT_REQ arg)
        {
            Protocol.Write(packet, arg.m_llGiftIdentity);
            // Enums travel as char, a 16-bit value. The default unchecked cast keeps the low 16
            // bits, so only numbers from 0 to 65535 survive the round trip.
            Protocol.Write(packet, (char)arg.m_eGiftType);
            Protocol.Write(packet, (char)arg.m_eGiftCategory);
        }

        public static void Read(Packet packet, ref CGS_RECV_GIFT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_llGiftIdentity);
            char tempValue1 = '\0';
            // The char is cast straight to GIFT_TYPE with no check, so a number that names no
            // member is stored as is.
            Protocol.Read(packet, ref tempValue1); arg.m_eGiftType = (WD_Define.GIFT_TYPE)tempValue1;
            char tempValue2 = '\0';
            // Same conversion for the category. Both chars must follow the Int64 in exactly this
            // order, matching Write.
            Protocol.Read(packet, ref tempValue2); arg.m_eGiftCategory = (WD_Define.GIFT_CATEGORY)tempValue2;
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Call once at startup. Before that, CreateInstance throws NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 26 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)26, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_RECV_GIFT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_RECV_GIFT_REQ();
            }
        }
    }
}
