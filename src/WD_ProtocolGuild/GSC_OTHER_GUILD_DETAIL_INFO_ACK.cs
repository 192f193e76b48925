/*
 * Defines a guild-protocol message that carries a guild detail record and a user list, with a
 * nested factory that registers it under "ProtocolGuild". It has the same layout as the first two
 * fields of the detail notification but without the message list or flags. Both nested objects are
 * created with the message and reset or filled in place. Write sends the detail record and then
 * the user list, and Read takes them back in that order.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_OTHER_GUILD_DETAIL_INFO_ACK : Protocol 
    {
        /// <summary>
        /// Initialised inline so that every method can call into it directly.
        /// </summary>
        public GuildDetailInfo	m_GuildInfo = new GuildDetailInfo();
        /// <summary>
        /// Comes second on the wire, after m_GuildInfo.
        /// </summary>
        public GuildUserList	m_kUserList = new GuildUserList();

        public GSC_OTHER_GUILD_DETAIL_INFO_ACK()
        {
        }

        public static GSC_OTHER_GUILD_DETAIL_INFO_ACK CreateInstance()
        {
            // Requires Factory.Init to have run first. Otherwise Instance() is null and this
            // throws NullReferenceException.
            return (GSC_OTHER_GUILD_DETAIL_INFO_ACK)GSC_OTHER_GUILD_DETAIL_INFO_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_OTHER_GUILD_DETAIL_INFO_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK";
        }

        public override void Init()
        {
            GSC_OTHER_GUILD_DETAIL_INFO_ACK.Init(this);
        }

        public static void Init(GSC_OTHER_GUILD_DETAIL_INFO_ACK self)
        {
            // Resets both nested objects in place, detail record first.
            self.m_GuildInfo.Init();
            self.m_kUserList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_OTHER_GUILD_DETAIL_INFO_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_OTHER_GUILD_DETAIL_INFO_ACK arg)
        {
            // Fills this message's own objects. The references in these fields stay the same after
            // copying.
            this.m_GuildInfo.CopyFrom((GuildDetailInfo)arg.m_GuildInfo);
            this.m_kUserList.CopyFrom((GuildUserList)arg.m_kUserList);
        }

        public Boolean Compare(GSC_OTHER_GUILD_DETAIL_INFO_ACK arg)
        {
            Boolean bResult = true;
            // Both comparisons always run. If the detail records match but the user lists differ,
            // bResult goes true, then false.
            bResult &= this.m_GuildInfo.Compare((GuildDetailInfo)arg.m_GuildInfo);
            bResult &= this.m_kUserList.Compare((GuildUserList)arg.m_kUserList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Base part first, then the detail record and the user list.
            GSC_OTHER_GUILD_DETAIL_INFO_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_OTHER_GUILD_DETAIL_INFO_ACK obj = this;
            GSC_OTHER_GUILD_DETAIL_INFO_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_OTHER_GUILD_DETAIL_INFO_ACK arg)
        {
            GuildDetailInfo.Write(packet, (GuildDetailInfo)arg.m_GuildInfo);
            // The user list must follow the detail record, because Read consumes them in that
            // order.
            GuildUserList.Write(packet, (GuildUserList)arg.m_kUserList);
        }

        public static void Read(Packet packet, ref GSC_OTHER_GUILD_DETAIL_INFO_ACK arg)
        {
            GuildDetailInfo.Read(packet, ref arg.m_GuildInfo);
            // ref lets the struct's Read swap in a new object directly into the field.
            GuildUserList.Read(packet, ref arg.m_kUserList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Sets selfInstance from the broker's return value. Instance() gives null before this
            /// call.
            /// </summary>
            public static void Init()
            {
                // Id 26 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)26, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_OTHER_GUILD_DETAIL_INFO_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_OTHER_GUILD_DETAIL_INFO_ACK();
            }
        }
    }
}
