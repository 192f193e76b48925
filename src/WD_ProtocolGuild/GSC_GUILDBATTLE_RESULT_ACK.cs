/*
 * Carries a result record made of two UserPointInfo point sets, two 32-bit honor values, two float
 * rates, guild point totals, a rank string and a RecoveryHeroList. The nested objects are created
 * with the message and then reused: Init, CopyFrom, Read and Compare all act on them in place
 * through their own matching methods. Write and Read walk the ten fields in one fixed order, and
 * that order is the wire layout, so any field added or moved must be changed in both together.
 * Factory.Init must run before CreateInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILDBATTLE_RESULT_ACK : Protocol 
    {
        /// <summary>
        /// Constructed eagerly so that Init, CopyFrom, Compare and Write can call into it without a
        /// null check. If it were null, each of those would throw.
        /// </summary>
        public UserPointInfo	kTotalPoint = new UserPointInfo();
        public Int32	m_nTotalHonorPoint;
        public Int32	m_nAddHonorPoint;
        public UserPointInfo	kAddPoint = new UserPointInfo();
        public Single	m_fDestroyRate;
        public Single	m_fStageDestroyRate;
        public Int32	m_nGuildTotalPoint;
        /// <summary>
        /// The initializer and Init keep this non-null, so a fresh message writes and compares as
        /// empty text. CopyFrom assigns the other message's reference directly, so a null there is
        /// copied as null.
        /// </summary>
        public String	m_szRankString = string.Empty;
        public RecoveryHeroList	m_kRecoveryHeroList = new RecoveryHeroList();
        public Int32	m_nGuildAddPoint;

        public GSC_GUILDBATTLE_RESULT_ACK()
        {
        }

        public static GSC_GUILDBATTLE_RESULT_ACK CreateInstance()
        {
            // Depends on Factory.Init having run. Otherwise Instance() is null and this throws
            // NullReferenceException.
            return (GSC_GUILDBATTLE_RESULT_ACK)GSC_GUILDBATTLE_RESULT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_GUILDBATTLE_RESULT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK";
        }

        public override void Init()
        {
            GSC_GUILDBATTLE_RESULT_ACK.Init(this);
        }

        /// <summary>
        /// Zeroes the scalars, empties the string and asks each nested object to reset itself, so
        /// the existing nested instances keep their identity.
        /// </summary>
        public static void Init(GSC_GUILDBATTLE_RESULT_ACK self)
        {
            self.kTotalPoint.Init();
            self.m_nTotalHonorPoint = 0;
            self.m_nAddHonorPoint = 0;
            self.kAddPoint.Init();
            self.m_fDestroyRate = (float)0.0;
            self.m_fStageDestroyRate = (float)0.0;
            self.m_nGuildTotalPoint = 0;
            self.m_szRankString = string.Empty;
            self.m_kRecoveryHeroList.Init();
            self.m_nGuildAddPoint = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILDBATTLE_RESULT_ACK.Factory.Instance();
        }

        /// <summary>
        /// Copies into this message's own nested objects through their CopyFrom, so no point set or
        /// hero list is shared with arg. A null arg throws NullReferenceException.
        /// </summary>
        public void CopyFrom(GSC_GUILDBATTLE_RESULT_ACK arg)
        {
            this.kTotalPoint.CopyFrom((UserPointInfo)arg.kTotalPoint);
            this.m_nTotalHonorPoint = arg.m_nTotalHonorPoint;
            this.m_nAddHonorPoint = arg.m_nAddHonorPoint;
            this.kAddPoint.CopyFrom((UserPointInfo)arg.kAddPoint);
            this.m_fDestroyRate = arg.m_fDestroyRate;
            this.m_fStageDestroyRate = arg.m_fStageDestroyRate;
            this.m_nGuildTotalPoint = arg.m_nGuildTotalPoint;
            this.m_szRankString = arg.m_szRankString;
            this.m_kRecoveryHeroList.CopyFrom((RecoveryHeroList)arg.m_kRecoveryHeroList);
            this.m_nGuildAddPoint = arg.m_nGuildAddPoint;
        }

        public Boolean Compare(GSC_GUILDBATTLE_RESULT_ACK arg)
        {
            // &= does not short-circuit, so every field is compared even after a mismatch. The
            // rates use ==, so a NaN rate makes a message compare unequal even to itself.
            Boolean bResult = true;
            bResult &= this.kTotalPoint.Compare((UserPointInfo)arg.kTotalPoint);
            bResult &= this.m_nTotalHonorPoint == arg.m_nTotalHonorPoint;
            bResult &= this.m_nAddHonorPoint == arg.m_nAddHonorPoint;
            bResult &= this.kAddPoint.Compare((UserPointInfo)arg.kAddPoint);
            bResult &= this.m_fDestroyRate == arg.m_fDestroyRate;
            bResult &= this.m_fStageDestroyRate == arg.m_fStageDestroyRate;
            bResult &= this.m_nGuildTotalPoint == arg.m_nGuildTotalPoint;
            bResult &= this.m_szRankString == arg.m_szRankString;
            bResult &= this.m_kRecoveryHeroList.Compare((RecoveryHeroList)arg.m_kRecoveryHeroList);
            bResult &= this.m_nGuildAddPoint == arg.m_nGuildAddPoint;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Writes the base part first, then the ten fields in the order Write lists them.
            Protocol.Write(packet, this);
            GSC_GUILDBATTLE_RESULT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Nested Read calls get ref access to the fields themselves, so they can replace those
            // objects rather than only fill them.
            GSC_GUILDBATTLE_RESULT_ACK obj = this;
            GSC_GUILDBATTLE_RESULT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILDBATTLE_RESULT_ACK arg)
        {
            // This order must match Read line for line. For example, if m_nAddHonorPoint were
            // moved ahead of m_nTotalHonorPoint on one side only, both are Int32, so the two honor
            // values would arrive silently swapped.
            UserPointInfo.Write(packet, (UserPointInfo)arg.kTotalPoint);
            Protocol.Write(packet, arg.m_nTotalHonorPoint);
            Protocol.Write(packet, arg.m_nAddHonorPoint);
            UserPointInfo.Write(packet, (UserPointInfo)arg.kAddPoint);
            Protocol.Write(packet, arg.m_fDestroyRate);
            Protocol.Write(packet, arg.m_fStageDestroyRate);
            Protocol.Write(packet, arg.m_nGuildTotalPoint);
            Protocol.Write(packet, arg.m_szRankString);
            RecoveryHeroList.Write(packet, (RecoveryHeroList)arg.m_kRecoveryHeroList);
            Protocol.Write(packet, arg.m_nGuildAddPoint);
        }

        public static void Read(Packet packet, ref GSC_GUILDBATTLE_RESULT_ACK arg)
        {
            UserPointInfo.Read(packet, ref arg.kTotalPoint);
            Protocol.Read(packet, ref arg.m_nTotalHonorPoint);
            Protocol.Read(packet, ref arg.m_nAddHonorPoint);
            UserPointInfo.Read(packet, ref arg.kAddPoint);
            Protocol.Read(packet, ref arg.m_fDestroyRate);
            Protocol.Read(packet, ref arg.m_fStageDestroyRate);
            Protocol.Read(packet, ref arg.m_nGuildTotalPoint);
            Protocol.Read(packet, ref arg.m_szRankString);
            RecoveryHeroList.Read(packet, ref arg.m_kRecoveryHeroList);
            Protocol.Read(packet, ref arg.m_nGuildAddPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Stays null until Init below stores the broker's result.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 83 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)83, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILDBATTLE_RESULT_ACK";
            }

            /// <summary>
            /// Builds a new message without the console marker that the instance Create prints.
            /// </summary>
            public override Protocol Create()
            {
                return new GSC_GUILDBATTLE_RESULT_ACK();
            }
        }
    }
}
