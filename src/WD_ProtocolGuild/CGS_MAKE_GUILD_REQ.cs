/*
 * Defines a request message that carries a guild name and an emblem number and converts to and
 * from a Packet. The nested Factory is registered with ProtocolBroker by Factory.Init and stored
 * in selfInstance. CreateInstance and factoryObject use that stored factory, so Factory.Init must
 * run first. WritePacket sends the base Protocol data, then the name, then the emblem. Read takes
 * them back in that same order, and Init resets them to an empty string and 0.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_MAKE_GUILD_REQ : Protocol 
    {
        public String	m_szGuildName = string.Empty;
        /// <summary>
        /// A 32-bit signed value. Init sets it to 0.
        /// </summary>
        public Int32	m_nEmblem;

        public CGS_MAKE_GUILD_REQ()
        {
        }

        public static CGS_MAKE_GUILD_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run.
            return (CGS_MAKE_GUILD_REQ)CGS_MAKE_GUILD_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker each time, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new CGS_MAKE_GUILD_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_MAKE_GUILD_REQ";
        }

        public override void Init()
        {
            CGS_MAKE_GUILD_REQ.Init(this);
        }

        public static void Init(CGS_MAKE_GUILD_REQ self)
        {
            self.m_szGuildName = string.Empty;
            self.m_nEmblem = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_MAKE_GUILD_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_MAKE_GUILD_REQ arg)
        {
            this.m_szGuildName = arg.m_szGuildName;
            this.m_nEmblem = arg.m_nEmblem;
        }

        /// <summary>
        /// Each &amp;= folds in one field, so the result is true only when both match. For example,
        /// equal names with emblems 3 and 5 give true and then false.
        /// </summary>
        public Boolean Compare(CGS_MAKE_GUILD_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_szGuildName == arg.m_szGuildName;
            bResult &= this.m_nEmblem == arg.m_nEmblem;
            return bResult;
        }

        /// <summary>
        /// The base Protocol data goes first, then the fields as Write orders them.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_MAKE_GUILD_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_MAKE_GUILD_REQ obj = this;
            CGS_MAKE_GUILD_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// The name goes before the emblem. Read uses the same order, so swapping either side alone
        /// would misread both values.
        /// </summary>
        public static void Write(Packet packet, CGS_MAKE_GUILD_REQ arg)
        {
            Protocol.Write(packet, arg.m_szGuildName);
            Protocol.Write(packet, arg.m_nEmblem);
        }

        /// <summary>
        /// Must stay in step with Write: first the string, then the Int32.
        /// </summary>
        public static void Read(Packet packet, ref CGS_MAKE_GUILD_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szGuildName);
            Protocol.Read(packet, ref arg.m_nEmblem);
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
                // Id 4 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)4, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_MAKE_GUILD_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_MAKE_GUILD_REQ();
            }
        }
    }
}
