/*
 * Defines a network message with no fields of its own, so its content is only what
 * Protocol.Write(packet, this) emits, plus the nested factory the broker uses to build it.
 * Factory.Init must run before CreateInstance or factoryObject, because both return the
 * selfInstance that Init stores. Init, CopyFrom, Write and Read do nothing, and Compare always
 * returns true, because there is no state to reset, copy, serialize or compare.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_JOIN_GUILD_ACK : Protocol 
    {
        public GSC_JOIN_GUILD_ACK()
        {
        }

        public static GSC_JOIN_GUILD_ACK CreateInstance()
        {
            // If Factory.Init has not run, selfInstance is null and this throws
            // NullReferenceException.
            return (GSC_JOIN_GUILD_ACK)GSC_JOIN_GUILD_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this prints "ProtocolCreate" before returning the new
            // instance.
            Console.Write("ProtocolCreate");
            return new GSC_JOIN_GUILD_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_JOIN_GUILD_ACK";
        }

        public override void Init()
        {
            GSC_JOIN_GUILD_ACK.Init(this);
        }

        public static void Init(GSC_JOIN_GUILD_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_JOIN_GUILD_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_JOIN_GUILD_ACK arg)
        {
        }

        public Boolean Compare(GSC_JOIN_GUILD_ACK arg)
        {
            // With no fields to check, any two instances compare equal.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base Protocol part reaches the packet, because the Write call after it adds
            // no bytes.
            Protocol.Write(packet, this);
            GSC_JOIN_GUILD_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read has nothing to fill, so this leaves the instance unchanged.
            GSC_JOIN_GUILD_ACK obj = this;
            GSC_JOIN_GUILD_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_JOIN_GUILD_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_JOIN_GUILD_ACK arg)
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
                // Id 11 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)11, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_JOIN_GUILD_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_JOIN_GUILD_ACK();
            }
        }
    }
}
