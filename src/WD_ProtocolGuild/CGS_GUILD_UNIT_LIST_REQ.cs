/*
 * Defines a request message with no fields of its own. Sending it puts only the base Protocol data
 * into the Packet, and reading it consumes nothing more. The nested Factory is registered under
 * the guild protocol group by Factory.Init and kept in selfInstance, and CreateInstance and
 * factoryObject read that field. Factory.Init therefore has to run before any instance is
 * requested.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_GUILD_UNIT_LIST_REQ : Protocol 
    {
        public CGS_GUILD_UNIT_LIST_REQ()
        {
        }

        public static CGS_GUILD_UNIT_LIST_REQ CreateInstance()
        {
            // Throws NullReferenceException if selfInstance is still null.
            return (CGS_GUILD_UNIT_LIST_REQ)CGS_GUILD_UNIT_LIST_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker each time, which Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CGS_GUILD_UNIT_LIST_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ";
        }

        public override void Init()
        {
            CGS_GUILD_UNIT_LIST_REQ.Init(this);
        }

        /// <summary>
        /// Nothing to clear, because there are no fields.
        /// </summary>
        public static void Init(CGS_GUILD_UNIT_LIST_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GUILD_UNIT_LIST_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GUILD_UNIT_LIST_REQ arg)
        {
        }

        /// <summary>
        /// Returns true for any argument, because there are no fields.
        /// </summary>
        public Boolean Compare(CGS_GUILD_UNIT_LIST_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The packet carries only what Protocol.Write adds for the base part.
            Protocol.Write(packet, this);
            CGS_GUILD_UNIT_LIST_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_GUILD_UNIT_LIST_REQ obj = this;
            CGS_GUILD_UNIT_LIST_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// Empty because there is no payload. Write and Read must change together so the byte order
        /// stays matched.
        /// </summary>
        public static void Write(Packet packet, CGS_GUILD_UNIT_LIST_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_GUILD_UNIT_LIST_REQ arg)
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
            /// Each call registers a new Factory and replaces selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 58 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)58, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_GUILD_UNIT_LIST_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_GUILD_UNIT_LIST_REQ();
            }
        }
    }
}
