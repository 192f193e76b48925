/*
 * Serializable request with a single Int32 emblem value that it writes to and reads from a Packet.
 * WritePacket emits the base Protocol part and then the value, and ReadPacket reads only the value
 * back into this object. CreateInstance and factoryObject both rely on the nested Factory that its
 * Init registers with ProtocolBroker, and both see null until that Init has run.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_CHANGE_GUILD_EMBLEM_REQ : Protocol 
    {
        /// <summary>
        /// Passed through as is with no range check, so any Int32, negatives included, round-trips.
        /// </summary>
        public Int32	m_nEmblem;

        public CGS_CHANGE_GUILD_EMBLEM_REQ()
        {
        }

        public static CGS_CHANGE_GUILD_EMBLEM_REQ CreateInstance()
        {
            return (CGS_CHANGE_GUILD_EMBLEM_REQ)CGS_CHANGE_GUILD_EMBLEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Returns a fresh instance whose emblem is 0 from default initialization, after
            // writing "ProtocolCreate" to the console. It does not call Init.
            Console.Write("ProtocolCreate");
            return new CGS_CHANGE_GUILD_EMBLEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ";
        }

        public override void Init()
        {
            CGS_CHANGE_GUILD_EMBLEM_REQ.Init(this);
        }

        /// <summary>
        /// Resets the emblem to 0. A field added to the class needs a reset here as well as a
        /// matching line in CopyFrom, Compare, Write and Read.
        /// </summary>
        public static void Init(CGS_CHANGE_GUILD_EMBLEM_REQ self)
        {
            self.m_nEmblem = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CHANGE_GUILD_EMBLEM_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CHANGE_GUILD_EMBLEM_REQ arg)
        {
            this.m_nEmblem = arg.m_nEmblem;
        }

        public Boolean Compare(CGS_CHANGE_GUILD_EMBLEM_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nEmblem == arg.m_nEmblem;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_CHANGE_GUILD_EMBLEM_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CHANGE_GUILD_EMBLEM_REQ obj = this;
            CGS_CHANGE_GUILD_EMBLEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CHANGE_GUILD_EMBLEM_REQ arg)
        {
            // Read must mirror this exactly: one Int32, with nothing else following in this type's
            // part of the packet.
            Protocol.Write(packet, arg.m_nEmblem);
        }

        public static void Read(Packet packet, ref CGS_CHANGE_GUILD_EMBLEM_REQ arg)
        {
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
                // Id 40 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)40, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_CHANGE_GUILD_EMBLEM_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CHANGE_GUILD_EMBLEM_REQ();
            }
        }
    }
}
