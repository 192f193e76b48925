/*
 * Defines a request message that carries one guild name and converts to and from a Packet. The
 * nested Factory is registered with ProtocolBroker by Factory.Init and kept in selfInstance.
 * CreateInstance and factoryObject both depend on that field, so Factory.Init must run before
 * either is called. WritePacket sends the base Protocol data and then the name, ReadPacket
 * restores the name on this same object, and Init resets it to an empty string.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_OTHER_GUILD_BATTLEINFO_REQ : Protocol 
    {
        /// <summary>
        /// Starts as an empty string, and Init restores that value between uses.
        /// </summary>
        public String	szGuildName = string.Empty;

        public CGS_OTHER_GUILD_BATTLEINFO_REQ()
        {
        }

        public static CGS_OTHER_GUILD_BATTLEINFO_REQ CreateInstance()
        {
            // Gets an object through getProtocol and casts it. It throws NullReferenceException if
            // the factory was never registered.
            return (CGS_OTHER_GUILD_BATTLEINFO_REQ)CGS_OTHER_GUILD_BATTLEINFO_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker on every call, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new CGS_OTHER_GUILD_BATTLEINFO_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ";
        }

        public override void Init()
        {
            CGS_OTHER_GUILD_BATTLEINFO_REQ.Init(this);
        }

        public static void Init(CGS_OTHER_GUILD_BATTLEINFO_REQ self)
        {
            self.szGuildName = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_OTHER_GUILD_BATTLEINFO_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_OTHER_GUILD_BATTLEINFO_REQ arg)
        {
            this.szGuildName = arg.szGuildName;
        }

        /// <summary>
        /// String == compares the characters. Null and empty names do not match, and a null arg
        /// throws.
        /// </summary>
        public Boolean Compare(CGS_OTHER_GUILD_BATTLEINFO_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.szGuildName == arg.szGuildName;
            return bResult;
        }

        /// <summary>
        /// The name follows the base Protocol data, and Read expects it as the only field.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_OTHER_GUILD_BATTLEINFO_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The local alias satisfies Read's ref parameter. The name is stored on this object.
            CGS_OTHER_GUILD_BATTLEINFO_REQ obj = this;
            CGS_OTHER_GUILD_BATTLEINFO_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_OTHER_GUILD_BATTLEINFO_REQ arg)
        {
            Protocol.Write(packet, arg.szGuildName);
        }

        public static void Read(Packet packet, ref CGS_OTHER_GUILD_BATTLEINFO_REQ arg)
        {
            Protocol.Read(packet, ref arg.szGuildName);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// A repeated call registers another Factory and replaces selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 88 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)88, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_OTHER_GUILD_BATTLEINFO_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_OTHER_GUILD_BATTLEINFO_REQ();
            }
        }
    }
}
