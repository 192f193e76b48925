/*
 * Defines a "ProtocolAuth" message that holds one string, m_szUserNick, and moves it between an
 * object and a Packet. WritePacket has the base Protocol write its part first and then appends the
 * nick. ReadPacket reads the nick back through the static Read. CreateInstance and factoryObject
 * depend on Factory.Init having stored the registered factory in selfInstance, so registration has
 * to come first.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_CHECK_NICK_REQ : Protocol 
    {
        public String	m_szUserNick = string.Empty;

        public CGS_CHECK_NICK_REQ()
        {
        }

        public static CGS_CHECK_NICK_REQ CreateInstance()
        {
            // Relies on selfInstance; before Factory.Init runs, this call fails with
            // NullReferenceException.
            return (CGS_CHECK_NICK_REQ)CGS_CHECK_NICK_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Only this instance-level Create prints the text; Factory.Create builds the same
            // object without any output.
            Console.Write("ProtocolCreate");
            return new CGS_CHECK_NICK_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_CHECK_NICK_REQ";
        }

        public override void Init()
        {
            CGS_CHECK_NICK_REQ.Init(this);
        }

        public static void Init(CGS_CHECK_NICK_REQ self)
        {
            self.m_szUserNick = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CHECK_NICK_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CHECK_NICK_REQ arg)
        {
            this.m_szUserNick = arg.m_szUserNick;
        }

        public Boolean Compare(CGS_CHECK_NICK_REQ arg)
        {
            Boolean bResult = true;
            // Compares by string value; if arg is null, reading its field throws.
            bResult &= this.m_szUserNick == arg.m_szUserNick;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The static Write adds only m_szUserNick, after whatever the base writer emitted.
            CGS_CHECK_NICK_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CHECK_NICK_REQ obj = this;
            // this cannot be passed by ref, so a local alias is handed to Read, which fills the
            // fields of this same object.
            CGS_CHECK_NICK_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CHECK_NICK_REQ arg)
        {
            Protocol.Write(packet, arg.m_szUserNick);
        }

        public static void Read(Packet packet, ref CGS_CHECK_NICK_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szUserNick);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Replaces any earlier selfInstance with the object the broker returns for this id.
            /// </summary>
            public static void Init()
            {
                // Id 9 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)9, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_CHECK_NICK_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CHECK_NICK_REQ();
            }
        }
    }
}
