/*
 * Carries a 32-bit item index followed by a point structure. A nested factory registers the type
 * with ProtocolBroker. Init, CopyFrom, Compare, Write and Read each handle the index first and
 * then call the point structure's matching method. WritePacket puts the base Protocol data ahead
 * of both fields. CreateInstance and factoryObject need Factory.Init to have run first.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_BUY_ITEM_ACK : Protocol 
    {
        public Int32	m_nItemIndex;
        /// <summary>
        /// Created together with the message, so Init and CopyFrom can call into it directly.
        /// </summary>
        public UserPoint	m_kUserPoint = new UserPoint();

        public GSC_BUY_ITEM_ACK()
        {
        }

        public static GSC_BUY_ITEM_ACK CreateInstance()
        {
            return (GSC_BUY_ITEM_ACK)GSC_BUY_ITEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BUY_ITEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_BUY_ITEM_ACK";
        }

        public override void Init()
        {
            GSC_BUY_ITEM_ACK.Init(this);
        }

        public static void Init(GSC_BUY_ITEM_ACK self)
        {
            self.m_nItemIndex = 0;
            // The index is zeroed in place, and the point structure is reset through its own Init.
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUY_ITEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_BUY_ITEM_ACK arg)
        {
            this.m_nItemIndex = arg.m_nItemIndex;
            // The point data is copied into this object's existing structure rather than sharing
            // arg's instance. The cast is to the field's own type.
            this.m_kUserPoint.CopyFrom((UserPoint)arg.m_kUserPoint);
        }

        public Boolean Compare(GSC_BUY_ITEM_ACK arg)
        {
            Boolean bResult = true;
            // Both checks always run. With indexes 4 and 4 but different points, the result is
            // true &= false, which gives false.
            bResult &= this.m_nItemIndex == arg.m_nItemIndex;
            bResult &= this.m_kUserPoint.Compare((UserPoint)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BUY_ITEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BUY_ITEM_ACK obj = this;
            // Read writes into this object through the local reference.
            GSC_BUY_ITEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BUY_ITEM_ACK arg)
        {
            // The index comes first and the point structure second, matching the order in Read.
            Protocol.Write(packet, arg.m_nItemIndex);
            UserPoint.Write(packet, (UserPoint)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GSC_BUY_ITEM_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nItemIndex);
            // The point field is passed by ref, so UserPoint.Read may replace the instance.
            UserPoint.Read(packet, ref arg.m_kUserPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the registered factory. Calling this again replaces it.
            /// </summary>
            public static void Init()
            {
                // Id 1 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)1, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_BUY_ITEM_ACK";
            }

            public override Protocol Create()
            {
                // Returns a new instance without the console output of the message's own Create.
                return new GSC_BUY_ITEM_ACK();
            }
        }
    }
}
