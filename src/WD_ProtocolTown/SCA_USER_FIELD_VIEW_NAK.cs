/*
 * A server-to-client failure reply of the "ProtocolTown" group that carries one 16-bit error code.
 * Writing puts the base Protocol part on the packet and then the Int16; reading fills the field
 * straight from the packet. Its Factory registers under id 107. It must be initialised before
 * CreateInstance or factoryObject, because Instance returns null until Init stores the factory.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_USER_FIELD_VIEW_NAK : Protocol 
    {
        /// <summary>
        /// A raw 16-bit code with no enum behind it; 0 is the value Init gives it.
        /// </summary>
        public Int16	m_wErrorCode;

        public SCA_USER_FIELD_VIEW_NAK()
        {
        }

        public static SCA_USER_FIELD_VIEW_NAK CreateInstance()
        {
            return (SCA_USER_FIELD_VIEW_NAK)SCA_USER_FIELD_VIEW_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SCA_USER_FIELD_VIEW_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK";
        }

        public override void Init()
        {
            SCA_USER_FIELD_VIEW_NAK.Init(this);
        }

        public static void Init(SCA_USER_FIELD_VIEW_NAK self)
        {
            // Clears any earlier code, so a reinitialised instance reads as 0.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_USER_FIELD_VIEW_NAK.Factory.Instance();
        }

        public void CopyFrom(SCA_USER_FIELD_VIEW_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(SCA_USER_FIELD_VIEW_NAK arg)
        {
            Boolean bResult = true;
            // True only when both codes are equal.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SCA_USER_FIELD_VIEW_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SCA_USER_FIELD_VIEW_NAK obj = this;
            SCA_USER_FIELD_VIEW_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_USER_FIELD_VIEW_NAK arg)
        {
            // The code is written at its Int16 width, and Read takes the same type back, so both
            // sides must change together.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref SCA_USER_FIELD_VIEW_NAK arg)
        {
            // The field is passed by ref, so the packet value lands directly in the message with
            // no temporary.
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
                // Id 107 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)107, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_USER_FIELD_VIEW_NAK";
            }

            public override Protocol Create()
            {
                return new SCA_USER_FIELD_VIEW_NAK();
            }
        }
    }
}
