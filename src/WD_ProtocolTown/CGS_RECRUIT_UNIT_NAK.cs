/*
 * Carries a failure reply made of one 16-bit error code, serialized after the base Protocol data.
 * CreateInstance uses the Factory that Init registers under id 51 in the "ProtocolTown" group, so
 * that call must come first. Init sets the code to zero, CopyFrom copies it, and Compare checks
 * only this code. The static Write and Read each handle exactly this one Int16.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_RECRUIT_UNIT_NAK : Protocol 
    {
        /// <summary>
        /// This is a signed 16-bit value, so codes range from -32768 to 32767.
        /// </summary>
        public Int16	m_wErrorCode;

        public CGS_RECRUIT_UNIT_NAK()
        {
        }

        public static CGS_RECRUIT_UNIT_NAK CreateInstance()
        {
            // If Factory.Init has not filled selfInstance, this throws NullReferenceException.
            return (CGS_RECRUIT_UNIT_NAK)CGS_RECRUIT_UNIT_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Only this Create logs to the console. Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CGS_RECRUIT_UNIT_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK";
        }

        public override void Init()
        {
            CGS_RECRUIT_UNIT_NAK.Init(this);
        }

        public static void Init(CGS_RECRUIT_UNIT_NAK self)
        {
            // Zero is the value after a reset.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_RECRUIT_UNIT_NAK.Factory.Instance();
        }

        public void CopyFrom(CGS_RECRUIT_UNIT_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(CGS_RECRUIT_UNIT_NAK arg)
        {
            Boolean bResult = true;
            // For example, codes 3 and 3 compare equal, while 3 and 4 do not.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data comes before the error code.
            Protocol.Write(packet, this);
            CGS_RECRUIT_UNIT_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_RECRUIT_UNIT_NAK obj = this;
            // obj points at this, so the code read from the packet ends up on this instance.
            CGS_RECRUIT_UNIT_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_RECRUIT_UNIT_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref CGS_RECRUIT_UNIT_NAK arg)
        {
            // This reads the single Int16 that Write emits.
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
                // Id 51 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)51, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_RECRUIT_UNIT_NAK";
            }

            public override Protocol Create()
            {
                return new CGS_RECRUIT_UNIT_NAK();
            }
        }
    }
}
