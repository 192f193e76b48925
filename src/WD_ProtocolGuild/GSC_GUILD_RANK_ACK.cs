/*
 * Defines a network message that carries a GuildRankInfoList and two Int32 counters, with the
 * nested factory the broker uses to build it. Factory.Init must run before CreateInstance or
 * factoryObject, because both return the selfInstance that Init stores. Init, CopyFrom, Compare,
 * Write and Read all walk the fields in the same order: the list, then m_nRemainRankingSec, then
 * m_nRemainRewardSec. CopyFrom keeps this message's own list object and asks it to copy from the
 * source's list.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILD_RANK_ACK : Protocol 
    {
        /// <summary>
        /// The list is created with the message because Init and CopyFrom call methods on it
        /// directly.
        /// </summary>
        public GuildRankInfoList	m_kHighRankList = new GuildRankInfoList();
        public Int32	m_nRemainRankingSec;
        public Int32	m_nRemainRewardSec;

        public GSC_GUILD_RANK_ACK()
        {
        }

        public static GSC_GUILD_RANK_ACK CreateInstance()
        {
            // If Factory.Init has not run, selfInstance is null and this throws
            // NullReferenceException.
            return (GSC_GUILD_RANK_ACK)GSC_GUILD_RANK_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Only this path prints "ProtocolCreate"; Factory.Create builds the instance silently.
            Console.Write("ProtocolCreate");
            return new GSC_GUILD_RANK_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILD_RANK_ACK";
        }

        public override void Init()
        {
            GSC_GUILD_RANK_ACK.Init(this);
        }

        public static void Init(GSC_GUILD_RANK_ACK self)
        {
            // Init resets the list through its own Init and zeroes both counters, so a reused
            // instance carries nothing over from its last use.
            self.m_kHighRankList.Init();
            self.m_nRemainRankingSec = 0;
            self.m_nRemainRewardSec = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILD_RANK_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILD_RANK_ACK arg)
        {
            this.m_kHighRankList.CopyFrom((GuildRankInfoList)arg.m_kHighRankList);
            this.m_nRemainRankingSec = arg.m_nRemainRankingSec;
            this.m_nRemainRewardSec = arg.m_nRemainRewardSec;
        }

        public Boolean Compare(GSC_GUILD_RANK_ACK arg)
        {
            Boolean bResult = true;
            // All three comparisons run because of &=. A single mismatch makes the result false,
            // for example equal lists but counters of 30 and 31.
            bResult &= this.m_kHighRankList.Compare((GuildRankInfoList)arg.m_kHighRankList);
            bResult &= this.m_nRemainRankingSec == arg.m_nRemainRankingSec;
            bResult &= this.m_nRemainRewardSec == arg.m_nRemainRewardSec;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_GUILD_RANK_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_GUILD_RANK_ACK obj = this;
            GSC_GUILD_RANK_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILD_RANK_ACK arg)
        {
            // The wire order is the list, then m_nRemainRankingSec, then m_nRemainRewardSec, each
            // counter as an Int32. Read below follows the same order.
            GuildRankInfoList.Write(packet, (GuildRankInfoList)arg.m_kHighRankList);
            Protocol.Write(packet, arg.m_nRemainRankingSec);
            Protocol.Write(packet, arg.m_nRemainRewardSec);
        }

        public static void Read(Packet packet, ref GSC_GUILD_RANK_ACK arg)
        {
            // Read gets a ref to the field itself, so it can fill or replace the list that this
            // message holds.
            GuildRankInfoList.Read(packet, ref arg.m_kHighRankList);
            Protocol.Read(packet, ref arg.m_nRemainRankingSec);
            Protocol.Read(packet, ref arg.m_nRemainRewardSec);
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
                // Id 20 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)20, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILD_RANK_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILD_RANK_ACK();
            }
        }
    }
}
