/*
 * Carries one RankingInfo value as a network message in the "ProtocolTown" group. WritePacket
 * sends the base Protocol data and then the RankingInfo, and ReadPacket fills the existing
 * RankingInfo from the packet. Init, CopyFrom and Compare all hand their work to that same field.
 * Instances come from the nested Factory. Its Init must run first, because CreateInstance and
 * factoryObject read its static selfInstance, which starts as null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_RANKING_INFO_NTF : Protocol 
    {
        public RankingInfo	m_kRankingInfo = new RankingInfo();

        public GSC_RANKING_INFO_NTF()
        {
        }

        public static GSC_RANKING_INFO_NTF CreateInstance()
        {
            // This goes through the registered factory's getProtocol, not the constructor. Until
            // Factory.Init has run, Instance() returns null and this call throws a
            // NullReferenceException.
            return (GSC_RANKING_INFO_NTF)GSC_RANKING_INFO_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes this text to the console, with no newline, each time this overload runs. The
            // nested Factory.Create builds the same object without writing anything.
            Console.Write("ProtocolCreate");
            return new GSC_RANKING_INFO_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_RANKING_INFO_NTF";
        }

        public override void Init()
        {
            GSC_RANKING_INFO_NTF.Init(this);
        }

        public static void Init(GSC_RANKING_INFO_NTF self)
        {
            self.m_kRankingInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_RANKING_INFO_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_RANKING_INFO_NTF arg)
        {
            // The field keeps pointing at this message's own RankingInfo object, and
            // RankingInfo.CopyFrom does the copying into it.
            this.m_kRankingInfo.CopyFrom((RankingInfo)arg.m_kRankingInfo);
        }

        public Boolean Compare(GSC_RANKING_INFO_NTF arg)
        {
            Boolean bResult = true;
            // &= always evaluates the comparison, even when bResult is already false. The result
            // is true only if the two RankingInfo objects compare equal.
            bResult &= this.m_kRankingInfo.Compare((RankingInfo)arg.m_kRankingInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_RANKING_INFO_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref inside a class, so a local copy of the reference is
            // handed to Read.
            GSC_RANKING_INFO_NTF obj = this;
            GSC_RANKING_INFO_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_RANKING_INFO_NTF arg)
        {
            RankingInfo.Write(packet, (RankingInfo)arg.m_kRankingInfo);
        }

        public static void Read(Packet packet, ref GSC_RANKING_INFO_NTF arg)
        {
            // Because the field is passed by ref, RankingInfo.Read may replace the field's object
            // as well as fill it.
            RankingInfo.Read(packet, ref arg.m_kRankingInfo);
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
                // Id 141 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)141, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_RANKING_INFO_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_RANKING_INFO_NTF();
            }
        }
    }
}
