/*
 * Defines a guild-protocol message whose body is one GuildRankInfoList, with a nested factory that
 * registers it under "ProtocolGuild". Each of Init, CopyFrom, Compare, Write and Read passes
 * straight through to the list's matching method. The list object is created with the message and
 * stays in place: Init clears it, CopyFrom fills it, and only the struct's Read, through ref,
 * could swap it. Factory.Init must run before CreateInstance.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_SUGGEST_GUILD_ACK : Protocol 
    {
        /// <summary>
        /// Created inline, so it exists before Init, CopyFrom or Read is called.
        /// </summary>
        public GuildRankInfoList	m_kSuggestList = new GuildRankInfoList();

        public GSC_SUGGEST_GUILD_ACK()
        {
        }

        public static GSC_SUGGEST_GUILD_ACK CreateInstance()
        {
            // Throws NullReferenceException if called before Factory.Init, because Instance() is
            // still null.
            return (GSC_SUGGEST_GUILD_ACK)GSC_SUGGEST_GUILD_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SUGGEST_GUILD_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK";
        }

        public override void Init()
        {
            GSC_SUGGEST_GUILD_ACK.Init(this);
        }

        public static void Init(GSC_SUGGEST_GUILD_ACK self)
        {
            // Clears the existing list in place without allocating a new one.
            self.m_kSuggestList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SUGGEST_GUILD_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SUGGEST_GUILD_ACK arg)
        {
            // Fills this message's own list, so the two messages do not end up sharing a list
            // object.
            this.m_kSuggestList.CopyFrom((GuildRankInfoList)arg.m_kSuggestList);
        }

        public Boolean Compare(GSC_SUGGEST_GUILD_ACK arg)
        {
            Boolean bResult = true;
            // The result equals the list's own Compare, because true & x is x.
            bResult &= this.m_kSuggestList.Compare((GuildRankInfoList)arg.m_kSuggestList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base Protocol part comes first and the list follows it.
            GSC_SUGGEST_GUILD_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SUGGEST_GUILD_ACK obj = this;
            GSC_SUGGEST_GUILD_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_SUGGEST_GUILD_ACK arg)
        {
            GuildRankInfoList.Write(packet, (GuildRankInfoList)arg.m_kSuggestList);
        }

        public static void Read(Packet packet, ref GSC_SUGGEST_GUILD_ACK arg)
        {
            // m_kSuggestList is passed by ref, so a list that the struct's Read assigns goes
            // straight into the field.
            GuildRankInfoList.Read(packet, ref arg.m_kSuggestList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the registered factory in selfInstance. Until then, Instance() returns null.
            /// </summary>
            public static void Init()
            {
                // Id 23 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)23, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_SUGGEST_GUILD_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SUGGEST_GUILD_ACK();
            }
        }
    }
}
