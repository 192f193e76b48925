/*
 * Holds one 16-bit error code as message 41 of "ProtocolShop" and moves it between this object and
 * a Packet. Factory.Init registers the factory with the broker and must run before CreateInstance
 * or factoryObject, both of which read selfInstance. WritePacket writes the base Protocol part and
 * then the code, and ReadPacket reads the code back. CopyFrom and Compare handle only that field.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_NPC_BUY_ITEM_NAK : Protocol 
    {
        public Int16	m_wErrorCode;

        public GSC_NPC_BUY_ITEM_NAK()
        {
        }

        public static GSC_NPC_BUY_ITEM_NAK CreateInstance()
        {
            // NullReferenceException results if Factory.Init has not been called. An
            // InvalidCastException results if getProtocol gives another type.
            return (GSC_NPC_BUY_ITEM_NAK)GSC_NPC_BUY_ITEM_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // "ProtocolCreate" is printed on each call here, but not in Factory.Create.
            Console.Write("ProtocolCreate");
            return new GSC_NPC_BUY_ITEM_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK";
        }

        public override void Init()
        {
            GSC_NPC_BUY_ITEM_NAK.Init(this);
        }

        public static void Init(GSC_NPC_BUY_ITEM_NAK self)
        {
            // The error code returns to 0.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_NPC_BUY_ITEM_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_NPC_BUY_ITEM_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_NPC_BUY_ITEM_NAK arg)
        {
            Boolean bResult = true;
            // For example, 4 and 4 give true, and 4 and 0 give false.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part comes first in the packet, followed by the error code.
            Protocol.Write(packet, this);
            GSC_NPC_BUY_ITEM_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // `this` cannot be a ref argument, so the local alias is passed.
            GSC_NPC_BUY_ITEM_NAK obj = this;
            GSC_NPC_BUY_ITEM_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_NPC_BUY_ITEM_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_NPC_BUY_ITEM_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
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
                // Id 41 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)41, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_NPC_BUY_ITEM_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_NPC_BUY_ITEM_NAK();
            }
        }
    }
}
