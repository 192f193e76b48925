/*
 * Defines a network message that carries three nested records, a GuildDetailInfo, a GuildUserInfo
 * and a UserPointInfo, with the nested factory the broker uses to build it. Factory.Init must run
 * before CreateInstance or factoryObject, because both return the selfInstance that Init stores.
 * Init, CopyFrom, Compare, Write and Read each visit the fields in the same order: guild info,
 * then master info, then user point. Each step is handed to that record type's own method.
 */
using System;
using ReaL;
using WD_GuildStruct;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_MAKE_GUILD_ACK : Protocol 
    {
        /// <summary>
        /// All three records are allocated with the message because Init and CopyFrom call methods
        /// on them directly.
        /// </summary>
        public GuildDetailInfo	m_kGuildInfo = new GuildDetailInfo();
        public GuildUserInfo	m_kMasterInfo = new GuildUserInfo();
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GSC_MAKE_GUILD_ACK()
        {
        }

        public static GSC_MAKE_GUILD_ACK CreateInstance()
        {
            // If Factory.Init has not run, selfInstance is null and this throws
            // NullReferenceException.
            return (GSC_MAKE_GUILD_ACK)GSC_MAKE_GUILD_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This prints "ProtocolCreate" before building the instance, which Factory.Create does
            // not do.
            Console.Write("ProtocolCreate");
            return new GSC_MAKE_GUILD_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_MAKE_GUILD_ACK";
        }

        public override void Init()
        {
            GSC_MAKE_GUILD_ACK.Init(this);
        }

        public static void Init(GSC_MAKE_GUILD_ACK self)
        {
            self.m_kGuildInfo.Init();
            self.m_kMasterInfo.Init();
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_MAKE_GUILD_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_MAKE_GUILD_ACK arg)
        {
            // Each target record stays the same object and copies from its counterpart in arg.
            this.m_kGuildInfo.CopyFrom((GuildDetailInfo)arg.m_kGuildInfo);
            this.m_kMasterInfo.CopyFrom((GuildUserInfo)arg.m_kMasterInfo);
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(GSC_MAKE_GUILD_ACK arg)
        {
            Boolean bResult = true;
            // The &= form keeps checking after a mismatch, and the result is true only if all
            // three records compare equal.
            bResult &= this.m_kGuildInfo.Compare((GuildDetailInfo)arg.m_kGuildInfo);
            bResult &= this.m_kMasterInfo.Compare((GuildUserInfo)arg.m_kMasterInfo);
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part goes first, followed by the three records.
            Protocol.Write(packet, this);
            GSC_MAKE_GUILD_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_MAKE_GUILD_ACK obj = this;
            GSC_MAKE_GUILD_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_MAKE_GUILD_ACK arg)
        {
            // The wire order is guild info, master info, then user point, and Read below uses the
            // same order.
            GuildDetailInfo.Write(packet, (GuildDetailInfo)arg.m_kGuildInfo);
            GuildUserInfo.Write(packet, (GuildUserInfo)arg.m_kMasterInfo);
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref GSC_MAKE_GUILD_ACK arg)
        {
            // Each Read gets a ref to the field, so whatever the record's Read stores there
            // becomes this message's record.
            GuildDetailInfo.Read(packet, ref arg.m_kGuildInfo);
            GuildUserInfo.Read(packet, ref arg.m_kMasterInfo);
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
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
                // Id 5 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)5, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_MAKE_GUILD_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_MAKE_GUILD_ACK();
            }
        }
    }
}
