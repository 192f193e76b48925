/*
 * Defines a guild-protocol message with no fields of its own, plus a nested factory that registers
 * it with ProtocolBroker. The body-level Write and Read are empty. WritePacket therefore puts only
 * the base Protocol part on the packet, and ReadPacket consumes nothing. CreateInstance and
 * factoryObject depend on Factory.Init having stored selfInstance first.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_MY_GUILD_DETAIL_INFO_ACK : Protocol 
    {
        public GSC_MY_GUILD_DETAIL_INFO_ACK()
        {
        }

        public static GSC_MY_GUILD_DETAIL_INFO_ACK CreateInstance()
        {
            // Instance() returns null until Factory.Init has run, so calling this earlier throws
            // NullReferenceException.
            return (GSC_MY_GUILD_DETAIL_INFO_ACK)GSC_MY_GUILD_DETAIL_INFO_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_MY_GUILD_DETAIL_INFO_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_ACK";
        }

        public override void Init()
        {
            GSC_MY_GUILD_DETAIL_INFO_ACK.Init(this);
        }

        public static void Init(GSC_MY_GUILD_DETAIL_INFO_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_MY_GUILD_DETAIL_INFO_ACK.Factory.Instance();
        }

        /// <summary>
        /// There are no fields, so copying leaves this object exactly as it was.
        /// </summary>
        public void CopyFrom(GSC_MY_GUILD_DETAIL_INFO_ACK arg)
        {
        }

        public Boolean Compare(GSC_MY_GUILD_DETAIL_INFO_ACK arg)
        {
            // Always true, because there is nothing to compare. Any two instances count as equal.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only this call emits anything. The Write call that follows adds nothing to the
            // packet.
            Protocol.Write(packet, this);
            GSC_MY_GUILD_DETAIL_INFO_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_MY_GUILD_DETAIL_INFO_ACK obj = this;
            // Read is empty, so this call leaves the packet untouched.
            GSC_MY_GUILD_DETAIL_INFO_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_MY_GUILD_DETAIL_INFO_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_MY_GUILD_DETAIL_INFO_ACK arg)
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
            /// Casts the broker's return value to Factory and keeps it in selfInstance. Until this
            /// runs, Instance() returns null.
            /// </summary>
            public static void Init()
            {
                // Id 1 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)1, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_MY_GUILD_DETAIL_INFO_ACK();
            }
        }
    }
}
