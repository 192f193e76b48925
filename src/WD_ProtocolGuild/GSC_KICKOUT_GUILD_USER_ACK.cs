/*
 * Defines a network message with no payload fields, so a packet built from it holds only what
 * Protocol.Write(packet, this) writes, plus the nested factory the broker uses to build it.
 * Factory.Init must run before CreateInstance or factoryObject, because both return the
 * selfInstance that Init stores. Because there is no state, Init, CopyFrom, Write and Read are
 * empty and Compare always returns true.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_KICKOUT_GUILD_USER_ACK : Protocol 
    {
        public GSC_KICKOUT_GUILD_USER_ACK()
        {
        }

        public static GSC_KICKOUT_GUILD_USER_ACK CreateInstance()
        {
            // This throws NullReferenceException if called before Factory.Init stores
            // selfInstance.
            return (GSC_KICKOUT_GUILD_USER_ACK)GSC_KICKOUT_GUILD_USER_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This prints "ProtocolCreate" to the console; Factory.Create returns the same type
            // without printing.
            Console.Write("ProtocolCreate");
            return new GSC_KICKOUT_GUILD_USER_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK";
        }

        public override void Init()
        {
            GSC_KICKOUT_GUILD_USER_ACK.Init(this);
        }

        public static void Init(GSC_KICKOUT_GUILD_USER_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_KICKOUT_GUILD_USER_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_KICKOUT_GUILD_USER_ACK arg)
        {
        }

        public Boolean Compare(GSC_KICKOUT_GUILD_USER_ACK arg)
        {
            // With no fields to check, any two instances compare equal.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The second call writes nothing, so the packet holds only the base Protocol part.
            Protocol.Write(packet, this);
            GSC_KICKOUT_GUILD_USER_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The static Read is empty, so this instance stays as it was.
            GSC_KICKOUT_GUILD_USER_ACK obj = this;
            GSC_KICKOUT_GUILD_USER_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_KICKOUT_GUILD_USER_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_KICKOUT_GUILD_USER_ACK arg)
        {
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
                // Id 38 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)38, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_KICKOUT_GUILD_USER_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_KICKOUT_GUILD_USER_ACK();
            }
        }
    }
}
