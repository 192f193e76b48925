/*
 * Defines a request message that carries one target nickname and converts to and from a Packet.
 * The nested Factory is registered with ProtocolBroker by Factory.Init and kept in selfInstance.
 * CreateInstance and factoryObject both read that field, so neither works before Factory.Init has
 * run. WritePacket sends the base Protocol data and then the nickname, ReadPacket restores the
 * nickname on this object, and Init clears it to an empty string.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_KICKOUT_GUILD_USER_REQ : Protocol 
    {
        /// <summary>
        /// Starts empty rather than null, so Write has a value to send unless null is assigned
        /// later.
        /// </summary>
        public String	m_szTargetNick = string.Empty;

        public CGS_KICKOUT_GUILD_USER_REQ()
        {
        }

        public static CGS_KICKOUT_GUILD_USER_REQ CreateInstance()
        {
            // Casts the object from getProtocol to this type. It throws NullReferenceException
            // when selfInstance is null.
            return (CGS_KICKOUT_GUILD_USER_REQ)CGS_KICKOUT_GUILD_USER_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker each call. Factory.Create skips this.
            Console.Write("ProtocolCreate");
            return new CGS_KICKOUT_GUILD_USER_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ";
        }

        public override void Init()
        {
            CGS_KICKOUT_GUILD_USER_REQ.Init(this);
        }

        public static void Init(CGS_KICKOUT_GUILD_USER_REQ self)
        {
            self.m_szTargetNick = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_KICKOUT_GUILD_USER_REQ.Factory.Instance();
        }

        /// <summary>
        /// Copies only the string reference, which is enough because strings cannot be changed.
        /// </summary>
        public void CopyFrom(CGS_KICKOUT_GUILD_USER_REQ arg)
        {
            this.m_szTargetNick = arg.m_szTargetNick;
        }

        /// <summary>
        /// Matches only identical character sequences. A null nickname never equals an empty one,
        /// and a null arg throws.
        /// </summary>
        public Boolean Compare(CGS_KICKOUT_GUILD_USER_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_szTargetNick == arg.m_szTargetNick;
            return bResult;
        }

        /// <summary>
        /// The nickname follows the base Protocol data, so Read must take exactly this one string.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_KICKOUT_GUILD_USER_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Local alias for Read's ref parameter. The nickname lands on this object.
            CGS_KICKOUT_GUILD_USER_REQ obj = this;
            CGS_KICKOUT_GUILD_USER_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_KICKOUT_GUILD_USER_REQ arg)
        {
            Protocol.Write(packet, arg.m_szTargetNick);
        }

        public static void Read(Packet packet, ref CGS_KICKOUT_GUILD_USER_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szTargetNick);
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
                // Id 37 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)37, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_KICKOUT_GUILD_USER_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_KICKOUT_GUILD_USER_REQ();
            }
        }
    }
}
