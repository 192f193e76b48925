/*
 * Defines a protocol type with no fields that the ReaL protocol broker can create by id.
 * Factory.Init registers one Factory under "idlbase" and keeps it in selfInstance. CreateInstance
 * and factoryObject go through that instance, so Factory.Init must run before CreateInstance,
 * which otherwise calls through a null instance. Writing runs Protocol.Write for the base part,
 * then this type's own Write, which, like Read, CopyFrom and Init, has no fields to handle.
 */
using System;
using ReaL;

namespace IDL
{
    [System.Serializable]
    public class SystemDateTime : Protocol 
    {
        public SystemDateTime()
        {
        }

        public static SystemDateTime CreateInstance()
        {
            return (SystemDateTime)SystemDateTime.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SystemDateTime();
        }

        /// <summary>
        /// Matches Factory.repository_id; both give the same name for this type.
        /// </summary>
        public override string repository_id()
        {
            return "IDL.SystemDateTime";
        }

        public override void Init()
        {
            SystemDateTime.Init(this);
        }

        public static void Init(SystemDateTime self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SystemDateTime.Factory.Instance();
        }

        public void CopyFrom(SystemDateTime arg)
        {
        }

        public Boolean Compare(SystemDateTime arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SystemDateTime.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read takes a ref, and this can't be passed by ref in a class, so a local copy of the
            // reference is passed.
            SystemDateTime obj = this;
            SystemDateTime.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SystemDateTime arg)
        {
        }

        public static void Read(Packet packet, ref SystemDateTime arg)
        {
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
                // Id 1 in "idlbase".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("idlbase", (int)1, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "IDL.SystemDateTime";
            }

            public override Protocol Create()
            {
                return new SystemDateTime();
            }
        }
    }
}
