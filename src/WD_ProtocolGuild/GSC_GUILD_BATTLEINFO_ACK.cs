/*
 * Carries a GuildBattleInfo record, a one-byte join count, a GuildBattleStageInfoList and a
 * one-byte flag, plus a nested factory registered with ProtocolBroker. The two nested objects are
 * created with the message and reused in place by Init, CopyFrom, Compare and Read through their
 * own methods. Write and Read process the four fields in one fixed order, which forms the wire
 * layout, so both must change together. Factory.Init has to run before CreateInstance.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILD_BATTLEINFO_ACK : Protocol 
    {
        /// <summary>
        /// Eager construction keeps this non-null for Init, CopyFrom, Compare and Write. A null
        /// here would make each of them throw.
        /// </summary>
        public GuildBattleInfo	kBattleInfo = new GuildBattleInfo();
        /// <summary>
        /// Unsigned byte, so it ranges from 0 to 255.
        /// </summary>
        public byte	m_byBattleJoinCount;
        public GuildBattleStageInfoList	kList = new GuildBattleStageInfoList();
        /// <summary>
        /// Stored as a whole byte, not a bool, so Compare treats 1 and 2 as different even though
        /// both are nonzero.
        /// </summary>
        public byte	m_bDefaultWinRewardFlag;

        public GSC_GUILD_BATTLEINFO_ACK()
        {
        }

        public static GSC_GUILD_BATTLEINFO_ACK CreateInstance()
        {
            // NullReferenceException results if Factory.Init has not set selfInstance.
            return (GSC_GUILD_BATTLEINFO_ACK)GSC_GUILD_BATTLEINFO_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_GUILD_BATTLEINFO_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK";
        }

        public override void Init()
        {
            GSC_GUILD_BATTLEINFO_ACK.Init(this);
        }

        /// <summary>
        /// Zeroes both bytes and has each nested object reset itself, without replacing those
        /// objects.
        /// </summary>
        public static void Init(GSC_GUILD_BATTLEINFO_ACK self)
        {
            self.kBattleInfo.Init();
            self.m_byBattleJoinCount = 0;
            self.kList.Init();
            self.m_bDefaultWinRewardFlag = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILD_BATTLEINFO_ACK.Factory.Instance();
        }

        /// <summary>
        /// Copies into the existing nested objects through their CopyFrom, so nothing is shared
        /// with arg afterward.
        /// </summary>
        public void CopyFrom(GSC_GUILD_BATTLEINFO_ACK arg)
        {
            this.kBattleInfo.CopyFrom((GuildBattleInfo)arg.kBattleInfo);
            this.m_byBattleJoinCount = arg.m_byBattleJoinCount;
            this.kList.CopyFrom((GuildBattleStageInfoList)arg.kList);
            this.m_bDefaultWinRewardFlag = arg.m_bDefaultWinRewardFlag;
        }

        public Boolean Compare(GSC_GUILD_BATTLEINFO_ACK arg)
        {
            // Non-short-circuit &= makes every field get compared even after an earlier mismatch.
            Boolean bResult = true;
            bResult &= this.kBattleInfo.Compare((GuildBattleInfo)arg.kBattleInfo);
            bResult &= this.m_byBattleJoinCount == arg.m_byBattleJoinCount;
            bResult &= this.kList.Compare((GuildBattleStageInfoList)arg.kList);
            bResult &= this.m_bDefaultWinRewardFlag == arg.m_bDefaultWinRewardFlag;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Writes the base part first, then the four fields in Write's order.
            Protocol.Write(packet, this);
            GSC_GUILD_BATTLEINFO_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_GUILD_BATTLEINFO_ACK obj = this;
            GSC_GUILD_BATTLEINFO_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILD_BATTLEINFO_ACK arg)
        {
            // Order must match Read exactly. For example, swapping the two byte fields on one side
            // only would hand the join count to the flag and the flag to the join count.
            GuildBattleInfo.Write(packet, (GuildBattleInfo)arg.kBattleInfo);
            Protocol.Write(packet, arg.m_byBattleJoinCount);
            GuildBattleStageInfoList.Write(packet, (GuildBattleStageInfoList)arg.kList);
            Protocol.Write(packet, arg.m_bDefaultWinRewardFlag);
        }

        public static void Read(Packet packet, ref GSC_GUILD_BATTLEINFO_ACK arg)
        {
            // The nested Read calls receive ref access to the fields, so they may fill the
            // existing objects or replace them.
            GuildBattleInfo.Read(packet, ref arg.kBattleInfo);
            Protocol.Read(packet, ref arg.m_byBattleJoinCount);
            GuildBattleStageInfoList.Read(packet, ref arg.kList);
            Protocol.Read(packet, ref arg.m_bDefaultWinRewardFlag);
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
                // Id 74 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)74, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILD_BATTLEINFO_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILD_BATTLEINFO_ACK();
            }
        }
    }
}
