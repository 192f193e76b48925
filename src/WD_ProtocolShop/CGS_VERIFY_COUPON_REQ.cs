/*
 * Carries one 64-bit coupon sequence value as a message registered in "ProtocolShop" by the nested
 * Factory. WritePacket writes the base Protocol data followed by the value, and ReadPacket reads
 * the value back into this instance. The Factory provides instances once Factory.Init has cached
 * it in selfInstance, and Init resets the value to zero.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_VERIFY_COUPON_REQ : Protocol 
    {
        /// <summary>
        /// Int64, so Write and Read use the Int64 overloads of Protocol.Write and Protocol.Read.
        /// </summary>
        public Int64	m_llCouponSeq;

        public CGS_VERIFY_COUPON_REQ()
        {
        }

        public static CGS_VERIFY_COUPON_REQ CreateInstance()
        {
            return (CGS_VERIFY_COUPON_REQ)CGS_VERIFY_COUPON_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_VERIFY_COUPON_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_VERIFY_COUPON_REQ";
        }

        public override void Init()
        {
            CGS_VERIFY_COUPON_REQ.Init(this);
        }

        public static void Init(CGS_VERIFY_COUPON_REQ self)
        {
            self.m_llCouponSeq = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_VERIFY_COUPON_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_VERIFY_COUPON_REQ arg)
        {
            this.m_llCouponSeq = arg.m_llCouponSeq;
        }

        /// <summary>
        /// Returns true only when both hold the same value; a null arg throws
        /// NullReferenceException at the field access.
        /// </summary>
        public Boolean Compare(CGS_VERIFY_COUPON_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_llCouponSeq == arg.m_llCouponSeq;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_VERIFY_COUPON_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_VERIFY_COUPON_REQ obj = this;
            CGS_VERIFY_COUPON_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_VERIFY_COUPON_REQ arg)
        {
            Protocol.Write(packet, arg.m_llCouponSeq);
        }

        /// <summary>
        /// Assigns through arg, which ReadPacket binds to this, so the decoded value ends up in the
        /// receiving object.
        /// </summary>
        public static void Read(Packet packet, ref CGS_VERIFY_COUPON_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_llCouponSeq);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Calling this again registers another new Factory and overwrites selfInstance with
            /// whatever the broker returns.
            /// </summary>
            public static void Init()
            {
                // Id 54 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)54, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_VERIFY_COUPON_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_VERIFY_COUPON_REQ();
            }
        }
    }
}
