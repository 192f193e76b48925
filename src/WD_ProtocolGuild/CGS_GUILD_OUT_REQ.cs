/*
 * Defines a request message that carries a single type byte and converts to and from a Packet. The
 * nested Factory, registered with ProtocolBroker by Factory.Init and kept in selfInstance,
 * supplies instances to CreateInstance and factoryObject, so registration must happen before
 * either is called. WritePacket sends the base Protocol data and then the byte, and ReadPacket
 * reads the byte back into this object. Init sets the byte to zero.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_GUILD_OUT_REQ : Protocol 
    {
        /// <summary>
        /// A byte holds only 0 to 255, and Init resets it to 0.
        /// </summary>
        public byte	m_byType;

        public CGS_GUILD_OUT_REQ()
        {
        }

        public static CGS_GUILD_OUT_REQ CreateInstance()
        {
            // Throws NullReferenceException when Factory.Init has not run, because Instance() is
            // then null.
            return (CGS_GUILD_OUT_REQ)CGS_GUILD_OUT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker for each object created this way. Factory.Create prints
            // nothing.
            Console.Write("ProtocolCreate");
            return new CGS_GUILD_OUT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_GUILD_OUT_REQ";
        }

        public override void Init()
        {
            CGS_GUILD_OUT_REQ.Init(this);
        }

        public static void Init(CGS_GUILD_OUT_REQ self)
        {
            self.m_byType = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GUILD_OUT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GUILD_OUT_REQ arg)
        {
            this.m_byType = arg.m_byType;
        }

        /// <summary>
        /// Compares the byte values. A null arg throws.
        /// </summary>
        public Boolean Compare(CGS_GUILD_OUT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_byType == arg.m_byType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The byte follows the base Protocol data, and Read must take exactly one byte to stay
            // aligned.
            Protocol.Write(packet, this);
            CGS_GUILD_OUT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Local alias for Read's ref parameter. The byte is stored on this object.
            CGS_GUILD_OUT_REQ obj = this;
            CGS_GUILD_OUT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_GUILD_OUT_REQ arg)
        {
            Protocol.Write(packet, arg.m_byType);
        }

        public static void Read(Packet packet, ref CGS_GUILD_OUT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_byType);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory each time it is called and overwrites selfInstance with the
            /// result.
            /// </summary>
            public static void Init()
            {
                // Id 16 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)16, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_GUILD_OUT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_GUILD_OUT_REQ();
            }
        }
    }
}
