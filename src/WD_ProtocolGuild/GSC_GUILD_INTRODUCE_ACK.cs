/*
 * Defines a message with no payload of its own, plus a nested factory registered through
 * ProtocolBroker. WritePacket emits only the base Protocol part, because the type's own Write adds
 * nothing. Init, CopyFrom and Read have nothing to do. Factory.Init must still run before
 * CreateInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILD_INTRODUCE_ACK : Protocol 
    {
        public GSC_GUILD_INTRODUCE_ACK()
        {
        }

        public static GSC_GUILD_INTRODUCE_ACK CreateInstance()
        {
            // Fails with NullReferenceException if Factory.Init has not run.
            return (GSC_GUILD_INTRODUCE_ACK)GSC_GUILD_INTRODUCE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker per call, which Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_GUILD_INTRODUCE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK";
        }

        public override void Init()
        {
            GSC_GUILD_INTRODUCE_ACK.Init(this);
        }

        public static void Init(GSC_GUILD_INTRODUCE_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILD_INTRODUCE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILD_INTRODUCE_ACK arg)
        {
        }

        public Boolean Compare(GSC_GUILD_INTRODUCE_ACK arg)
        {
            // With no fields to check, any two instances compare equal.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base part reaches the packet, since Write below is empty.
            Protocol.Write(packet, this);
            GSC_GUILD_INTRODUCE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Reads nothing, so the packet's position is left unchanged.
            GSC_GUILD_INTRODUCE_ACK obj = this;
            GSC_GUILD_INTRODUCE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILD_INTRODUCE_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_GUILD_INTRODUCE_ACK arg)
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
            /// Stores the broker's returned factory, which Instance() and factoryObject rely on.
            /// </summary>
            public static void Init()
            {
                // Id 44 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)44, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILD_INTRODUCE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILD_INTRODUCE_ACK();
            }
        }
    }
}
