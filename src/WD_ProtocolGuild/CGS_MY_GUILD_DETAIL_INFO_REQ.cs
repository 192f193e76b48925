/*
 * Defines a request message with no fields of its own. Converting it to a Packet produces only the
 * base Protocol data, because the class-level Write and Read are empty. Factory.Init registers the
 * nested Factory with ProtocolBroker and stores it in selfInstance. CreateInstance and
 * factoryObject read that field, so they only work once Factory.Init has run.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_MY_GUILD_DETAIL_INFO_REQ : Protocol 
    {
        public CGS_MY_GUILD_DETAIL_INFO_REQ()
        {
        }

        public static CGS_MY_GUILD_DETAIL_INFO_REQ CreateInstance()
        {
            // Casts the object from getProtocol to this type. It throws NullReferenceException
            // while selfInstance is null.
            return (CGS_MY_GUILD_DETAIL_INFO_REQ)CGS_MY_GUILD_DETAIL_INFO_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker every time, which Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CGS_MY_GUILD_DETAIL_INFO_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_MY_GUILD_DETAIL_INFO_REQ";
        }

        public override void Init()
        {
            CGS_MY_GUILD_DETAIL_INFO_REQ.Init(this);
        }

        /// <summary>
        /// Nothing to reset, because there are no fields.
        /// </summary>
        public static void Init(CGS_MY_GUILD_DETAIL_INFO_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_MY_GUILD_DETAIL_INFO_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_MY_GUILD_DETAIL_INFO_REQ arg)
        {
        }

        /// <summary>
        /// Always true, because there is nothing to compare.
        /// </summary>
        public Boolean Compare(CGS_MY_GUILD_DETAIL_INFO_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base Protocol.Write adds data. The class Write is empty.
            Protocol.Write(packet, this);
            CGS_MY_GUILD_DETAIL_INFO_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_MY_GUILD_DETAIL_INFO_REQ obj = this;
            CGS_MY_GUILD_DETAIL_INFO_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// No payload. If a field is added, it goes here and in Read in the same order.
        /// </summary>
        public static void Write(Packet packet, CGS_MY_GUILD_DETAIL_INFO_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_MY_GUILD_DETAIL_INFO_REQ arg)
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
            /// Each call registers a new Factory and overwrites selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 0 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)0, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_MY_GUILD_DETAIL_INFO_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_MY_GUILD_DETAIL_INFO_REQ();
            }
        }
    }
}
