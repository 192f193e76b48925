/*
 * Carries a single Int16 error code as a message registered under "ProtocolAuth" with id 18.
 * WritePacket writes the base Protocol part and then the code. ReadPacket passes a local reference
 * by ref to the static Read, which fills the code. Init zeroes the code, and CopyFrom and Compare
 * handle only that field. Factory.Init must run before CreateInstance, because selfInstance starts
 * as null.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_CREATE_USERNICK_NAK : Protocol 
    {
        /// <summary>
        /// The Int16 range of -32768 to 32767 bounds any code sent. Init resets it to 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_CREATE_USERNICK_NAK()
        {
        }

        public static GSC_CREATE_USERNICK_NAK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not stored the factory.
            return (GSC_CREATE_USERNICK_NAK)GSC_CREATE_USERNICK_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints to the console, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new GSC_CREATE_USERNICK_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.GSC_CREATE_USERNICK_NAK";
        }

        public override void Init()
        {
            GSC_CREATE_USERNICK_NAK.Init(this);
        }

        public static void Init(GSC_CREATE_USERNICK_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CREATE_USERNICK_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_CREATE_USERNICK_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_CREATE_USERNICK_NAK arg)
        {
            Boolean bResult = true;
            // True only when both codes are equal.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_CREATE_USERNICK_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The reference is copied to a local because this cannot be passed by ref.
            GSC_CREATE_USERNICK_NAK obj = this;
            GSC_CREATE_USERNICK_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CREATE_USERNICK_NAK arg)
        {
            // This one field is the whole payload, and Read below must consume the same single
            // field.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_CREATE_USERNICK_NAK arg)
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
            /// Registers under "ProtocolAuth" with id 18 and keeps the broker's returned factory
            /// for Instance.
            /// </summary>
            public static void Init()
            {
                // Id 18 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)18, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_CREATE_USERNICK_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_CREATE_USERNICK_NAK();
            }
        }
    }
}
