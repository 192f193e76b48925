/*
 * Carries a 32-bit error code as the failure reply to setting the language type and moves it to
 * and from a Packet. Unlike the other failure replies shown, its code is an Int32, so a peer must
 * read four-byte-wide integers here rather than Int16. Factory.Init has to run before
 * CreateInstance or factoryObject, because both read selfInstance. WritePacket emits the base
 * Protocol part followed by m_iErrorCode, and ReadPacket reads only m_iErrorCode.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_SET_LANGUAGE_TYPE_NAK : Protocol 
    {
        /// <summary>
        /// Int32 allows codes outside the Int16 range, such as 70000. Write and Read select their
        /// overloads by this type.
        /// </summary>
        public Int32	m_iErrorCode;

        public GSC_SET_LANGUAGE_TYPE_NAK()
        {
        }

        public static GSC_SET_LANGUAGE_TYPE_NAK CreateInstance()
        {
            return (GSC_SET_LANGUAGE_TYPE_NAK)GSC_SET_LANGUAGE_TYPE_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SET_LANGUAGE_TYPE_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK";
        }

        public override void Init()
        {
            GSC_SET_LANGUAGE_TYPE_NAK.Init(this);
        }

        public static void Init(GSC_SET_LANGUAGE_TYPE_NAK self)
        {
            // Zeroes the code so a reused instance starts clean.
            self.m_iErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SET_LANGUAGE_TYPE_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_SET_LANGUAGE_TYPE_NAK arg)
        {
            this.m_iErrorCode = arg.m_iErrorCode;
        }

        public Boolean Compare(GSC_SET_LANGUAGE_TYPE_NAK arg)
        {
            Boolean bResult = true;
            // True only for equal codes. For example, 70000 against 70000 gives true.
            bResult &= this.m_iErrorCode == arg.m_iErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SET_LANGUAGE_TYPE_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SET_LANGUAGE_TYPE_NAK obj = this;
            // this cannot be passed by ref in a class, so a local reference carries Read's result
            // onto this object.
            GSC_SET_LANGUAGE_TYPE_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_SET_LANGUAGE_TYPE_NAK arg)
        {
            // The single field must be read back as an Int32 in Read, or the decode misaligns.
            Protocol.Write(packet, arg.m_iErrorCode);
        }

        public static void Read(Packet packet, ref GSC_SET_LANGUAGE_TYPE_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_iErrorCode);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers this reply and stores the shared Factory that CreateInstance depends on.
            /// </summary>
            public static void Init()
            {
                // Id 38 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)38, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_SET_LANGUAGE_TYPE_NAK();
            }
        }
    }
}
