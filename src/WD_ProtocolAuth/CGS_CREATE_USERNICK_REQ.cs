/*
 * Defines a "ProtocolAuth" message with a single string payload, m_szCreateNick. Serialising runs
 * the base Protocol writer and then the static Write, which adds the nick. Deserialising goes
 * through the static Read, which fills the nick in place. Instances come either from
 * CreateInstance, which goes through the registered Factory's getProtocol, or directly from the
 * constructors. Both CreateInstance and factoryObject need Factory.Init to have run first.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_CREATE_USERNICK_REQ : Protocol 
    {
        public String	m_szCreateNick = string.Empty;

        public CGS_CREATE_USERNICK_REQ()
        {
        }

        public static CGS_CREATE_USERNICK_REQ CreateInstance()
        {
            // Returns whatever getProtocol gives, cast to this type; a different type throws
            // InvalidCastException, and an unregistered factory throws NullReferenceException.
            return (CGS_CREATE_USERNICK_REQ)CGS_CREATE_USERNICK_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_CREATE_USERNICK_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ";
        }

        public override void Init()
        {
            CGS_CREATE_USERNICK_REQ.Init(this);
        }

        public static void Init(CGS_CREATE_USERNICK_REQ self)
        {
            // Sets the field to an empty string, which matches the field initializer.
            self.m_szCreateNick = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CREATE_USERNICK_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CREATE_USERNICK_REQ arg)
        {
            // Copies the string reference; strings are immutable, so sharing the reference is
            // enough for a copy.
            this.m_szCreateNick = arg.m_szCreateNick;
        }

        public Boolean Compare(CGS_CREATE_USERNICK_REQ arg)
        {
            Boolean bResult = true;
            // A value comparison of the strings; a null arg throws.
            bResult &= this.m_szCreateNick == arg.m_szCreateNick;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The order is fixed: base data first, then m_szCreateNick, and Read must stay aligned
            // with that order.
            CGS_CREATE_USERNICK_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CREATE_USERNICK_REQ obj = this;
            // A local alias is needed because ref cannot take this; Read only assigns into the
            // fields of the object it is given.
            CGS_CREATE_USERNICK_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CREATE_USERNICK_REQ arg)
        {
            Protocol.Write(packet, arg.m_szCreateNick);
        }

        public static void Read(Packet packet, ref CGS_CREATE_USERNICK_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szCreateNick);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a fresh Factory and stores the broker's result, which Instance() hands out
            /// from then on.
            /// </summary>
            public static void Init()
            {
                // Id 16 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)16, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_CREATE_USERNICK_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CREATE_USERNICK_REQ();
            }
        }
    }
}
