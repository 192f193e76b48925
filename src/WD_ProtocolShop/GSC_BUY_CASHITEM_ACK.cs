/*
 * Carries a transaction ID string, with a nested factory that registers the type with
 * ProtocolBroker. The string starts as string.Empty and Init resets it to that, so neither a new
 * instance nor a freshly reset one holds null. WritePacket writes the base Protocol data and then
 * the string, and ReadPacket reads the string into this object. Factory.Init must run before
 * CreateInstance or factoryObject.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_BUY_CASHITEM_ACK : Protocol 
    {
        /// <summary>
        /// The initialiser means a new instance compares and copies without meeting a null string.
        /// </summary>
        public String	m_szTransactionID = string.Empty;

        public GSC_BUY_CASHITEM_ACK()
        {
        }

        public static GSC_BUY_CASHITEM_ACK CreateInstance()
        {
            return (GSC_BUY_CASHITEM_ACK)GSC_BUY_CASHITEM_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BUY_CASHITEM_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_BUY_CASHITEM_ACK";
        }

        public override void Init()
        {
            GSC_BUY_CASHITEM_ACK.Init(this);
        }

        public static void Init(GSC_BUY_CASHITEM_ACK self)
        {
            self.m_szTransactionID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUY_CASHITEM_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_BUY_CASHITEM_ACK arg)
        {
            // Shares the string reference. Strings are immutable, so assigning a new value to
            // arg's field later does not change this one.
            this.m_szTransactionID = arg.m_szTransactionID;
        }

        public Boolean Compare(GSC_BUY_CASHITEM_ACK arg)
        {
            Boolean bResult = true;
            // String == compares by value with ordinal rules: "A1" against "A1" is true, and "A1"
            // against "a1" is false.
            bResult &= this.m_szTransactionID == arg.m_szTransactionID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BUY_CASHITEM_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BUY_CASHITEM_ACK obj = this;
            // Read fills the field through a reference to this same object.
            GSC_BUY_CASHITEM_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BUY_CASHITEM_ACK arg)
        {
            Protocol.Write(packet, arg.m_szTransactionID);
        }

        public static void Read(Packet packet, ref GSC_BUY_CASHITEM_ACK arg)
        {
            // Reads the string in the same position that Write put it.
            Protocol.Read(packet, ref arg.m_szTransactionID);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Instance and CreateInstance return nothing useful until this has stored the
            /// registered factory.
            /// </summary>
            public static void Init()
            {
                // Id 31 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)31, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_BUY_CASHITEM_ACK";
            }

            public override Protocol Create()
            {
                // Creates a new instance without the console print that the message's own Create
                // makes.
                return new GSC_BUY_CASHITEM_ACK();
            }
        }
    }
}
