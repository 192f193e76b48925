/*
 * Defines a field-less message in the "ProtocolAuth" set, so its packet carries only what the base
 * Protocol writer produces. The static Write and Read are empty, so ReadPacket leaves an instance
 * unchanged. The nested Factory is registered through Factory.Init, and selfInstance holds the
 * factory from then on. CreateInstance and factoryObject read selfInstance and return null or fail
 * if Init has not run.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_FENRETO_SECURITY_REQ : Protocol 
    {
        public CGS_FENRETO_SECURITY_REQ()
        {
        }

        public static CGS_FENRETO_SECURITY_REQ CreateInstance()
        {
            // Throws NullReferenceException before Factory.Init, because selfInstance starts as
            // null.
            return (CGS_FENRETO_SECURITY_REQ)CGS_FENRETO_SECURITY_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes to the console on every call; the factory's Create does not.
            Console.Write("ProtocolCreate");
            return new CGS_FENRETO_SECURITY_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_FENRETO_SECURITY_REQ";
        }

        public override void Init()
        {
            CGS_FENRETO_SECURITY_REQ.Init(this);
        }

        public static void Init(CGS_FENRETO_SECURITY_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_FENRETO_SECURITY_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_FENRETO_SECURITY_REQ arg)
        {
        }

        public Boolean Compare(CGS_FENRETO_SECURITY_REQ arg)
        {
            Boolean bResult = true;
            // Always true, because the type has no fields.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Only the base writer adds bytes; the static Write that follows is empty.
            CGS_FENRETO_SECURITY_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_FENRETO_SECURITY_REQ obj = this;
            // Read is empty, so this call changes nothing.
            CGS_FENRETO_SECURITY_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_FENRETO_SECURITY_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_FENRETO_SECURITY_REQ arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Each call registers a new Factory and overwrites selfInstance with the broker's
            /// return value.
            /// </summary>
            public static void Init()
            {
                // Id 28 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)28, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_FENRETO_SECURITY_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_FENRETO_SECURITY_REQ();
            }
        }
    }
}
