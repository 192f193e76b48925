/*
 * Defines a reply message with no fields of its own and the nested factory that registers it with
 * ProtocolBroker in the "ProtocolGuild" group. Since there is nothing to store, Init, CopyFrom,
 * Write and Read are empty, Compare is always true, and the packet holds only the base Protocol
 * part. CreateInstance and factoryObject both go through the factory kept by Factory.Init, so that
 * call must come first. Before it, they get null.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_CHANGE_GUILD_USER_CLASS_ACK : Protocol 
    {
        public GSC_CHANGE_GUILD_USER_CLASS_ACK()
        {
        }

        public static GSC_CHANGE_GUILD_USER_CLASS_ACK CreateInstance()
        {
            // Gets the object through the registered factory's getProtocol and casts it to this
            // type.
            return (GSC_CHANGE_GUILD_USER_CLASS_ACK)GSC_CHANGE_GUILD_USER_CLASS_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_CHANGE_GUILD_USER_CLASS_ACK();
        }

        public override string repository_id()
        {
            // Returns the same name as Factory.repository_id.
            return "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK";
        }

        public override void Init()
        {
            GSC_CHANGE_GUILD_USER_CLASS_ACK.Init(this);
        }

        public static void Init(GSC_CHANGE_GUILD_USER_CLASS_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CHANGE_GUILD_USER_CLASS_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CHANGE_GUILD_USER_CLASS_ACK arg)
        {
        }

        public Boolean Compare(GSC_CHANGE_GUILD_USER_CLASS_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part is the whole content, since the static Write adds nothing.
            Protocol.Write(packet, this);
            GSC_CHANGE_GUILD_USER_CLASS_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CHANGE_GUILD_USER_CLASS_ACK obj = this;
            GSC_CHANGE_GUILD_USER_CLASS_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CHANGE_GUILD_USER_CLASS_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_CHANGE_GUILD_USER_CLASS_ACK arg)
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
            /// Gives the broker a new Factory. The broker's return value, cast to Factory, is what
            /// Instance() later hands out.
            /// </summary>
            public static void Init()
            {
                // Id 35 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)35, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_CHANGE_GUILD_USER_CLASS_ACK";
            }

            public override Protocol Create()
            {
                // Builds a new message directly, without the console output of the outer Create.
                return new GSC_CHANGE_GUILD_USER_CLASS_ACK();
            }
        }
    }
}
