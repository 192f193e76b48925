/*
 * Carries a single 16-bit error code, with a nested factory that registers the type with
 * ProtocolBroker. Init resets the code, while CopyFrom and Compare act on that one field.
 * WritePacket emits the base Protocol data and then the code, and ReadPacket reads the code back
 * into this same object. CreateInstance and factoryObject both depend on Factory.Init having set
 * selfInstance first.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_BOOBOO_PRESENT_RECVED_NAK : Protocol 
    {
        /// <summary>
        /// As an Int16, the code can hold values from -32768 to 32767.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_BOOBOO_PRESENT_RECVED_NAK()
        {
        }

        public static GSC_BOOBOO_PRESENT_RECVED_NAK CreateInstance()
        {
            return (GSC_BOOBOO_PRESENT_RECVED_NAK)GSC_BOOBOO_PRESENT_RECVED_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BOOBOO_PRESENT_RECVED_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK";
        }

        public override void Init()
        {
            GSC_BOOBOO_PRESENT_RECVED_NAK.Init(this);
        }

        public static void Init(GSC_BOOBOO_PRESENT_RECVED_NAK self)
        {
            // Sets the code back to 0. The constructor does not call this, although a new field
            // already starts at 0.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BOOBOO_PRESENT_RECVED_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_BOOBOO_PRESENT_RECVED_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_BOOBOO_PRESENT_RECVED_NAK arg)
        {
            Boolean bResult = true;
            // For example, codes 3 and 3 give true, while 3 and 5 give false. A null arg throws
            // NullReferenceException.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BOOBOO_PRESENT_RECVED_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BOOBOO_PRESENT_RECVED_NAK obj = this;
            // obj points at this object, so the fields that Read sets land on this instance. If
            // Read reassigned arg, this object would stay unchanged.
            GSC_BOOBOO_PRESENT_RECVED_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BOOBOO_PRESENT_RECVED_NAK arg)
        {
            // Read must take the same field in the same order, or the values a peer decodes will
            // be misaligned.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_BOOBOO_PRESENT_RECVED_NAK arg)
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

            /// <summary>
            /// Stores what registration returns, so Instance returns null until this runs. A second
            /// call replaces that stored factory.
            /// </summary>
            public static void Init()
            {
                // Id 50 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)50, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_BOOBOO_PRESENT_RECVED_NAK";
            }

            public override Protocol Create()
            {
                // Skips the console output that the message's own Create prints.
                return new GSC_BOOBOO_PRESENT_RECVED_NAK();
            }
        }
    }
}
