/*
 * Carries a 16-bit shop index and a 32-bit cash-point amount as a message that the nested Factory
 * registers in "ProtocolShop". Once Factory.Init stores the Factory, it supplies instances through
 * CreateInstance and factoryObject. WritePacket puts the base Protocol data before the two fields,
 * and ReadPacket reads just the two fields, index first, matching the order in Write. Init,
 * CopyFrom and Compare each touch both fields.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_BUY_TRADE_RESOURCE_REQ : Protocol 
    {
        /// <summary>
        /// Int16, so values above 32767 don't fit; Write and Read use the Int16 overloads for it.
        /// </summary>
        public Int16	m_nShopIndex;
        public Int32	m_nNeedCashPoint;

        public CGS_BUY_TRADE_RESOURCE_REQ()
        {
        }

        public static CGS_BUY_TRADE_RESOURCE_REQ CreateInstance()
        {
            return (CGS_BUY_TRADE_RESOURCE_REQ)CGS_BUY_TRADE_RESOURCE_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Unlike Factory.Create, this writes "ProtocolCreate" to the console. It then returns a
        /// new object whose fields are still at their default of zero.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_BUY_TRADE_RESOURCE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ";
        }

        public override void Init()
        {
            CGS_BUY_TRADE_RESOURCE_REQ.Init(this);
        }

        public static void Init(CGS_BUY_TRADE_RESOURCE_REQ self)
        {
            self.m_nShopIndex = 0;
            self.m_nNeedCashPoint = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_BUY_TRADE_RESOURCE_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_BUY_TRADE_RESOURCE_REQ arg)
        {
            this.m_nShopIndex = arg.m_nShopIndex;
            this.m_nNeedCashPoint = arg.m_nNeedCashPoint;
        }

        /// <summary>
        /// Uses &amp;= rather than &amp;&amp;, so both fields are always compared. For example,
        /// index 4 vs 4 with points 100 vs 120 gives true &amp; false = false.
        /// </summary>
        public Boolean Compare(CGS_BUY_TRADE_RESOURCE_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nShopIndex == arg.m_nShopIndex;
            bResult &= this.m_nNeedCashPoint == arg.m_nNeedCashPoint;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_BUY_TRADE_RESOURCE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_BUY_TRADE_RESOURCE_REQ obj = this;
            CGS_BUY_TRADE_RESOURCE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_BUY_TRADE_RESOURCE_REQ arg)
        {
            Protocol.Write(packet, arg.m_nShopIndex);
            Protocol.Write(packet, arg.m_nNeedCashPoint);
        }

        /// <summary>
        /// The index is read before the cash points, mirroring Write; changing the order on only
        /// one side would pair the values with the wrong fields.
        /// </summary>
        public static void Read(Packet packet, ref CGS_BUY_TRADE_RESOURCE_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nShopIndex);
            Protocol.Read(packet, ref arg.m_nNeedCashPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// The broker's result is cast to Factory and cached in selfInstance, which Instance
            /// and factoryObject then return.
            /// </summary>
            public static void Init()
            {
                // Id 9 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)9, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_BUY_TRADE_RESOURCE_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_BUY_TRADE_RESOURCE_REQ();
            }
        }
    }
}
