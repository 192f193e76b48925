/*
 * Defines a message that carries one Int16 error code, with a nested Factory that ProtocolBroker
 * uses to build it for the "ProtocolTown" group. The static Init, Write and Read do the field
 * work, and the instance Init, WritePacket and ReadPacket forward to them. Factory.Init has to be
 * called once before CreateInstance, since selfInstance stays null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_SOLDIER_LEVELUP_NAK : Protocol 
    {
        /// <summary>
        /// Serialized by Protocol.Write and read back by Protocol.Read. Its Int16 type picks the
        /// overload used for both.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_SOLDIER_LEVELUP_NAK()
        {
        }

        public static GSC_SOLDIER_LEVELUP_NAK CreateInstance()
        {
            // Depends on Factory.Init having set selfInstance. Otherwise Instance returns null and
            // getProtocol is called on null.
            return (GSC_SOLDIER_LEVELUP_NAK)GSC_SOLDIER_LEVELUP_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SOLDIER_LEVELUP_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK";
        }

        public override void Init()
        {
            GSC_SOLDIER_LEVELUP_NAK.Init(this);
        }

        public static void Init(GSC_SOLDIER_LEVELUP_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SOLDIER_LEVELUP_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_SOLDIER_LEVELUP_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_SOLDIER_LEVELUP_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        /// <summary>
        /// The base Protocol.Write call comes before the field, so the error code follows whatever
        /// the base writes in the packet.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SOLDIER_LEVELUP_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SOLDIER_LEVELUP_NAK obj = this;
            // A local copy of this is needed because this is not assignable in a class and so
            // cannot be a ref argument.
            GSC_SOLDIER_LEVELUP_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_SOLDIER_LEVELUP_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_SOLDIER_LEVELUP_NAK arg)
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
                // Id 60 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)60, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_SOLDIER_LEVELUP_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_SOLDIER_LEVELUP_NAK();
            }
        }
    }
}
