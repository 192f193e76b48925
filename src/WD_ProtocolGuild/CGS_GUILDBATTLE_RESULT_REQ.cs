/*
 * Serializable request that carries a GuildStageBDDataList, a float destroy rate and a
 * LongLongList, moved through a Packet in that order. Init, CopyFrom, Compare, Write and Read all
 * walk the three fields in the same sequence and hand the two lists to their own helpers.
 * WritePacket puts the base Protocol part first and ReadPacket fills only the fields. Instances
 * come from the nested Factory once its Init has registered it.
 */
using System;
using ReaL;
using WD_GuildStruct;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_GUILDBATTLE_RESULT_REQ : Protocol 
    {
        /// <summary>
        /// Created with the object. It is replaced only if GuildStageBDDataList.Read assigns
        /// through its ref argument; Init and CopyFrom work on the existing list.
        /// </summary>
        public GuildStageBDDataList	kBDList = new GuildStageBDDataList();
        /// <summary>
        /// A single-precision float that Compare checks with ==, so the match is exact. For
        /// example, 0.1f and a computed 0.1000001f differ, and two NaN rates are unequal.
        /// </summary>
        public Single	m_fDestroyRate;
        public LongLongList	m_kHeroList = new LongLongList();

        public CGS_GUILDBATTLE_RESULT_REQ()
        {
        }

        public static CGS_GUILDBATTLE_RESULT_REQ CreateInstance()
        {
            return (CGS_GUILDBATTLE_RESULT_REQ)CGS_GUILDBATTLE_RESULT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_GUILDBATTLE_RESULT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ";
        }

        public override void Init()
        {
            CGS_GUILDBATTLE_RESULT_REQ.Init(this);
        }

        public static void Init(CGS_GUILDBATTLE_RESULT_REQ self)
        {
            self.kBDList.Init();
            self.m_fDestroyRate = (float)0.0;
            self.m_kHeroList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GUILDBATTLE_RESULT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GUILDBATTLE_RESULT_REQ arg)
        {
            // Fills the existing lists through their own CopyFrom rather than assigning arg's list
            // references, so this message keeps its own list objects.
            this.kBDList.CopyFrom((GuildStageBDDataList)arg.kBDList);
            this.m_fDestroyRate = arg.m_fDestroyRate;
            this.m_kHeroList.CopyFrom((LongLongList)arg.m_kHeroList);
        }

        public Boolean Compare(CGS_GUILDBATTLE_RESULT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.kBDList.Compare((GuildStageBDDataList)arg.kBDList);
            bResult &= this.m_fDestroyRate == arg.m_fDestroyRate;
            bResult &= this.m_kHeroList.Compare((LongLongList)arg.m_kHeroList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_GUILDBATTLE_RESULT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_GUILDBATTLE_RESULT_REQ obj = this;
            CGS_GUILDBATTLE_RESULT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_GUILDBATTLE_RESULT_REQ arg)
        {
            // The wire order is list, rate, list, and Read follows the same order. Moving a line
            // in one method without the other misreads every later field.
            GuildStageBDDataList.Write(packet, (GuildStageBDDataList)arg.kBDList);
            Protocol.Write(packet, arg.m_fDestroyRate);
            LongLongList.Write(packet, (LongLongList)arg.m_kHeroList);
        }

        public static void Read(Packet packet, ref CGS_GUILDBATTLE_RESULT_REQ arg)
        {
            GuildStageBDDataList.Read(packet, ref arg.kBDList);
            Protocol.Read(packet, ref arg.m_fDestroyRate);
            LongLongList.Read(packet, ref arg.m_kHeroList);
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
                // Id 82 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)82, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_GUILDBATTLE_RESULT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_GUILDBATTLE_RESULT_REQ();
            }
        }
    }
}
