/*
 * Serializable request carrying one guild name string, written to and read from a Packet by the
 * static Write and Read. WritePacket emits the base Protocol part before the name, and ReadPacket
 * fills only the name of this instance. Instances come from the nested Factory. Its Init must
 * register it with ProtocolBroker before CreateInstance or factoryObject return a non-null
 * factory.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_CHECK_GUILD_NAME_REQ : Protocol 
    {
        /// <summary>
        /// Starts as string.Empty rather than null, and Init restores that. CopyFrom copies
        /// whatever reference the source holds, null included.
        /// </summary>
        public String	m_szGuildName = string.Empty;

        public CGS_CHECK_GUILD_NAME_REQ()
        {
        }

        public static CGS_CHECK_GUILD_NAME_REQ CreateInstance()
        {
            return (CGS_CHECK_GUILD_NAME_REQ)CGS_CHECK_GUILD_NAME_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_CHECK_GUILD_NAME_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ";
        }

        public override void Init()
        {
            CGS_CHECK_GUILD_NAME_REQ.Init(this);
        }

        public static void Init(CGS_CHECK_GUILD_NAME_REQ self)
        {
            self.m_szGuildName = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CHECK_GUILD_NAME_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CHECK_GUILD_NAME_REQ arg)
        {
            this.m_szGuildName = arg.m_szGuildName;
        }

        public Boolean Compare(CGS_CHECK_GUILD_NAME_REQ arg)
        {
            Boolean bResult = true;
            // An ordinal, case-sensitive comparison, so names that differ only in letter case are
            // unequal.
            bResult &= this.m_szGuildName == arg.m_szGuildName;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_CHECK_GUILD_NAME_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The local copy exists only because `this` cannot be passed by ref; Read assigns into
            // the same object's field.
            CGS_CHECK_GUILD_NAME_REQ obj = this;
            CGS_CHECK_GUILD_NAME_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CHECK_GUILD_NAME_REQ arg)
        {
            Protocol.Write(packet, arg.m_szGuildName);
        }

        public static void Read(Packet packet, ref CGS_CHECK_GUILD_NAME_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szGuildName);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// The broker's result is cast to Factory and stored; if the broker returned another
            /// type, the cast would throw InvalidCastException.
            /// </summary>
            public static void Init()
            {
                // Id 7 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)7, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_CHECK_GUILD_NAME_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CHECK_GUILD_NAME_REQ();
            }
        }
    }
}
