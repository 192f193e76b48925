/*
 * Defines a message carrying one signed 16-bit error code, with a nested factory that
 * ProtocolBroker records. The base Protocol part and then the code go out through WritePacket.
 * ReadPacket reads only the code into the existing object. Factory.Init is a prerequisite for
 * CreateInstance and factoryObject, since selfInstance is null until it runs.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILDBATTLE_START_NAK : Protocol 
    {
        /// <summary>
        /// The range is −32768 to 32767. A fresh or reset message holds 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_GUILDBATTLE_START_NAK()
        {
        }

        public static GSC_GUILDBATTLE_START_NAK CreateInstance()
        {
            // Relies on Factory.Init having run; a null selfInstance makes this throw
            // NullReferenceException.
            return (GSC_GUILDBATTLE_START_NAK)GSC_GUILDBATTLE_START_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Each call prints a console marker, which Factory.Create does not do.
            Console.Write("ProtocolCreate");
            return new GSC_GUILDBATTLE_START_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK";
        }

        public override void Init()
        {
            GSC_GUILDBATTLE_START_NAK.Init(this);
        }

        public static void Init(GSC_GUILDBATTLE_START_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILDBATTLE_START_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILDBATTLE_START_NAK arg)
        {
            // A null arg throws NullReferenceException.
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_GUILDBATTLE_START_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Writes the base part before the error code. Reading it back takes only the code.
            Protocol.Write(packet, this);
            GSC_GUILDBATTLE_START_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Uses a local alias because this cannot be a ref argument. A new object assigned
            // inside Read would not reach this instance.
            GSC_GUILDBATTLE_START_NAK obj = this;
            GSC_GUILDBATTLE_START_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILDBATTLE_START_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_GUILDBATTLE_START_NAK arg)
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
            /// Stores the broker's returned factory object, which Instance() later hands out.
            /// </summary>
            public static void Init()
            {
                // Id 81 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)81, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILDBATTLE_START_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILDBATTLE_START_NAK();
            }
        }
    }
}
