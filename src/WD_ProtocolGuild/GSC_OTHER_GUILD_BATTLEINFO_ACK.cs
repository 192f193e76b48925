/*
 * Defines a guild-protocol message whose body is a single GuildBattleStageInfoList, with a nested
 * factory that registers it under "ProtocolGuild". Every operation on the message (Init, CopyFrom,
 * Compare, Write, Read) hands off directly to the list's own method of the same role. The list is
 * created with the message and is never replaced by Init or CopyFrom. Factory.Init has to run
 * before CreateInstance can return anything.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_OTHER_GUILD_BATTLEINFO_ACK : Protocol 
    {
        /// <summary>
        /// Allocated inline, so the list exists before Init or Read touches it.
        /// </summary>
        public GuildBattleStageInfoList	kList = new GuildBattleStageInfoList();

        public GSC_OTHER_GUILD_BATTLEINFO_ACK()
        {
        }

        public static GSC_OTHER_GUILD_BATTLEINFO_ACK CreateInstance()
        {
            // Instance() is null until Factory.Init runs, and calling this earlier throws
            // NullReferenceException.
            return (GSC_OTHER_GUILD_BATTLEINFO_ACK)GSC_OTHER_GUILD_BATTLEINFO_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_OTHER_GUILD_BATTLEINFO_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK";
        }

        public override void Init()
        {
            GSC_OTHER_GUILD_BATTLEINFO_ACK.Init(this);
        }

        public static void Init(GSC_OTHER_GUILD_BATTLEINFO_ACK self)
        {
            // Clears the existing list in place. The field keeps the same object.
            self.kList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_OTHER_GUILD_BATTLEINFO_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_OTHER_GUILD_BATTLEINFO_ACK arg)
        {
            // Fills this message's own list from arg's list instead of taking arg's reference, so
            // the two messages do not share one list.
            this.kList.CopyFrom((GuildBattleStageInfoList)arg.kList);
        }

        public Boolean Compare(GSC_OTHER_GUILD_BATTLEINFO_ACK arg)
        {
            Boolean bResult = true;
            // The result is exactly the list's own Compare, because true & x equals x.
            bResult &= this.kList.Compare((GuildBattleStageInfoList)arg.kList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base part precedes the list. Read on the receiving side must expect the list
            // right after it.
            GSC_OTHER_GUILD_BATTLEINFO_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_OTHER_GUILD_BATTLEINFO_ACK obj = this;
            GSC_OTHER_GUILD_BATTLEINFO_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_OTHER_GUILD_BATTLEINFO_ACK arg)
        {
            GuildBattleStageInfoList.Write(packet, (GuildBattleStageInfoList)arg.kList);
        }

        public static void Read(Packet packet, ref GSC_OTHER_GUILD_BATTLEINFO_ACK arg)
        {
            // kList is passed by ref, so a list that the struct's Read assigns replaces the field
            // directly.
            GuildBattleStageInfoList.Read(packet, ref arg.kList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Keeps the broker's returned factory in selfInstance, which CreateInstance and
            /// factoryObject rely on.
            /// </summary>
            public static void Init()
            {
                // Id 89 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)89, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_OTHER_GUILD_BATTLEINFO_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_OTHER_GUILD_BATTLEINFO_ACK();
            }
        }
    }
}
