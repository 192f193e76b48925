/*
 * Defines a guild-protocol message that carries a guild detail record, a user list, a message list
 * and two byte flags, with a nested factory that registers it under "ProtocolGuild". The three
 * nested objects are created along with the message. Init and CopyFrom never replace them; both
 * call into them instead. Write emits the fields in the order info, user list, message list,
 * reward flag, result flag, and Read consumes them in that same order. Changing the order on one
 * side without the other misaligns every field that follows.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_MY_GUILD_DETAIL_INFO_NTF : Protocol 
    {
        /// <summary>
        /// Created inline, so Init, CopyFrom and Compare can call into it without a null check.
        /// </summary>
        public GuildDetailInfo	m_GuildInfo = new GuildDetailInfo();
        public GuildUserList	m_kUserList = new GuildUserList();
        public GuildMsgList	m_kMsgList = new GuildMsgList();
        /// <summary>
        /// byte, so the range is 0 to 255. Init sets both flags to 0.
        /// </summary>
        public byte	m_bRewardFlag;
        public byte	m_bResultFlag;

        public GSC_MY_GUILD_DETAIL_INFO_NTF()
        {
        }

        public static GSC_MY_GUILD_DETAIL_INFO_NTF CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not stored selfInstance yet.
            return (GSC_MY_GUILD_DETAIL_INFO_NTF)GSC_MY_GUILD_DETAIL_INFO_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_MY_GUILD_DETAIL_INFO_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF";
        }

        public override void Init()
        {
            GSC_MY_GUILD_DETAIL_INFO_NTF.Init(this);
        }

        public static void Init(GSC_MY_GUILD_DETAIL_INFO_NTF self)
        {
            // Resets the nested objects in place rather than allocating new ones, so the
            // references held in these fields survive Init.
            self.m_GuildInfo.Init();
            self.m_kUserList.Init();
            self.m_kMsgList.Init();
            self.m_bRewardFlag = 0;
            self.m_bResultFlag = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_MY_GUILD_DETAIL_INFO_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_MY_GUILD_DETAIL_INFO_NTF arg)
        {
            // Copies into this object's own instances. After the call, this and arg still hold
            // separate nested objects.
            this.m_GuildInfo.CopyFrom((GuildDetailInfo)arg.m_GuildInfo);
            this.m_kUserList.CopyFrom((GuildUserList)arg.m_kUserList);
            this.m_kMsgList.CopyFrom((GuildMsgList)arg.m_kMsgList);
            this.m_bRewardFlag = arg.m_bRewardFlag;
            this.m_bResultFlag = arg.m_bResultFlag;
        }

        public Boolean Compare(GSC_MY_GUILD_DETAIL_INFO_NTF arg)
        {
            Boolean bResult = true;
            // All five checks run, because &= does not short-circuit. For example, if only
            // m_bResultFlag differs, bResult stays true through four steps and turns false at the
            // last.
            bResult &= this.m_GuildInfo.Compare((GuildDetailInfo)arg.m_GuildInfo);
            bResult &= this.m_kUserList.Compare((GuildUserList)arg.m_kUserList);
            bResult &= this.m_kMsgList.Compare((GuildMsgList)arg.m_kMsgList);
            bResult &= this.m_bRewardFlag == arg.m_bRewardFlag;
            bResult &= this.m_bResultFlag == arg.m_bResultFlag;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base Protocol part goes first, then the five fields in the order that Read
            // expects.
            GSC_MY_GUILD_DETAIL_INFO_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_MY_GUILD_DETAIL_INFO_NTF obj = this;
            GSC_MY_GUILD_DETAIL_INFO_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_MY_GUILD_DETAIL_INFO_NTF arg)
        {
            GuildDetailInfo.Write(packet, (GuildDetailInfo)arg.m_GuildInfo);
            GuildUserList.Write(packet, (GuildUserList)arg.m_kUserList);
            GuildMsgList.Write(packet, (GuildMsgList)arg.m_kMsgList);
            Protocol.Write(packet, arg.m_bRewardFlag);
            Protocol.Write(packet, arg.m_bResultFlag);
        }

        public static void Read(Packet packet, ref GSC_MY_GUILD_DETAIL_INFO_NTF arg)
        {
            // Passed by ref, so if the struct's Read assigns a new object, that object goes
            // straight into the field.
            GuildDetailInfo.Read(packet, ref arg.m_GuildInfo);
            GuildUserList.Read(packet, ref arg.m_kUserList);
            GuildMsgList.Read(packet, ref arg.m_kMsgList);
            Protocol.Read(packet, ref arg.m_bRewardFlag);
            Protocol.Read(packet, ref arg.m_bResultFlag);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the registered factory in selfInstance. Instance() returns null before this.
            /// </summary>
            public static void Init()
            {
                // Id 3 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)3, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_MY_GUILD_DETAIL_INFO_NTF();
            }
        }
    }
}
