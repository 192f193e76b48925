/*
 * Serializable request that carries a target nickname and a one-byte accept flag, written to and
 * read from a Packet in a fixed order. WritePacket puts the base Protocol part first and then the
 * two fields, while ReadPacket fills only the two fields of this instance. CreateInstance goes
 * through the nested Factory, which stays null until Factory.Init has registered it with
 * ProtocolBroker.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_ACCEPT_JOIN_GUILD_REQ : Protocol 
    {
        public String	m_szTargetNick = string.Empty;
        /// <summary>
        /// A raw byte, so every value from 0 to 255 round-trips through Write and Read unchanged;
        /// Init resets it to 0.
        /// </summary>
        public byte	m_bAccept;

        public CGS_ACCEPT_JOIN_GUILD_REQ()
        {
        }

        public static CGS_ACCEPT_JOIN_GUILD_REQ CreateInstance()
        {
            return (CGS_ACCEPT_JOIN_GUILD_REQ)CGS_ACCEPT_JOIN_GUILD_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_ACCEPT_JOIN_GUILD_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ";
        }

        public override void Init()
        {
            CGS_ACCEPT_JOIN_GUILD_REQ.Init(this);
        }

        public static void Init(CGS_ACCEPT_JOIN_GUILD_REQ self)
        {
            self.m_szTargetNick = string.Empty;
            self.m_bAccept = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_ACCEPT_JOIN_GUILD_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_ACCEPT_JOIN_GUILD_REQ arg)
        {
            this.m_szTargetNick = arg.m_szTargetNick;
            this.m_bAccept = arg.m_bAccept;
        }

        public Boolean Compare(CGS_ACCEPT_JOIN_GUILD_REQ arg)
        {
            Boolean bResult = true;
            // String == compares content ordinally and case-sensitively, so "Abc" and "abc" count
            // as different nicks. The &= operator keeps evaluating every field rather than
            // stopping at the first mismatch.
            bResult &= this.m_szTargetNick == arg.m_szTargetNick;
            bResult &= this.m_bAccept == arg.m_bAccept;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_ACCEPT_JOIN_GUILD_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_ACCEPT_JOIN_GUILD_REQ obj = this;
            CGS_ACCEPT_JOIN_GUILD_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_ACCEPT_JOIN_GUILD_REQ arg)
        {
            // The write order is the wire layout, nick first and then the byte. Read must take the
            // fields in the same order, or each field would be filled from the other's bytes.
            Protocol.Write(packet, arg.m_szTargetNick);
            Protocol.Write(packet, arg.m_bAccept);
        }

        public static void Read(Packet packet, ref CGS_ACCEPT_JOIN_GUILD_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szTargetNick);
            Protocol.Read(packet, ref arg.m_bAccept);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory with ProtocolBroker and keeps the returned factory in
            /// selfInstance, which Instance, CreateInstance and factoryObject read. It must run
            /// before any of them is used.
            /// </summary>
            public static void Init()
            {
                // Id 13 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)13, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_ACCEPT_JOIN_GUILD_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_ACCEPT_JOIN_GUILD_REQ();
            }
        }
    }
}
