/*
 * Wraps one GuildFindInfo record as a guild protocol message, registered as id 29 of
 * "ProtocolGuild". Every operation delegates to GuildFindInfo: Init, CopyFrom and Compare call its
 * instance methods, while Write and Read call its static pair. The wire layout after the
 * Protocol.Write part is therefore whatever GuildFindInfo defines. Instances come from the nested
 * Factory once Factory.Init has registered it.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_FIND_GUILD_ACK : Protocol 
    {
        /// <summary>
        /// Allocated with the message, so Init, CopyFrom and Compare never see it as null. Read
        /// passes it by ref, which lets GuildFindInfo.Read replace the object as well as fill it.
        /// </summary>
        public GuildFindInfo	m_kInfo = new GuildFindInfo();

        public GSC_FIND_GUILD_ACK()
        {
        }

        public static GSC_FIND_GUILD_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run yet.
            return (GSC_FIND_GUILD_ACK)GSC_FIND_GUILD_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_FIND_GUILD_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_FIND_GUILD_ACK";
        }

        public override void Init()
        {
            GSC_FIND_GUILD_ACK.Init(this);
        }

        public static void Init(GSC_FIND_GUILD_ACK self)
        {
            self.m_kInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_FIND_GUILD_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_FIND_GUILD_ACK arg)
        {
            // Keeps this message's own m_kInfo object and hands arg's record to its CopyFrom,
            // instead of assigning the reference. arg must not be null.
            this.m_kInfo.CopyFrom((GuildFindInfo)arg.m_kInfo);
        }

        public Boolean Compare(GSC_FIND_GUILD_ACK arg)
        {
            Boolean bResult = true;
            // The whole result comes from GuildFindInfo.Compare, since the record is the only
            // field.
            bResult &= this.m_kInfo.Compare((GuildFindInfo)arg.m_kInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The Protocol.Write part goes first, followed by the GuildFindInfo record.
            Protocol.Write(packet, this);
            GSC_FIND_GUILD_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_FIND_GUILD_ACK obj = this;
            // Because the local holds the this reference, a replacement of m_kInfo by
            // GuildFindInfo.Read lands on this instance.
            GSC_FIND_GUILD_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_FIND_GUILD_ACK arg)
        {
            GuildFindInfo.Write(packet, (GuildFindInfo)arg.m_kInfo);
        }

        public static void Read(Packet packet, ref GSC_FIND_GUILD_ACK arg)
        {
            GuildFindInfo.Read(packet, ref arg.m_kInfo);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers id 29; CreateInstance and factoryObject depend on the value stored here.
            /// </summary>
            public static void Init()
            {
                // Id 29 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)29, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_FIND_GUILD_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_FIND_GUILD_ACK();
            }
        }
    }
}
