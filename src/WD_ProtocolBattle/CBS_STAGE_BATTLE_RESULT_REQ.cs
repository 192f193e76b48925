/*
 * Defines a battle-group message carrying two byte counters, m_nDestroyRate and
 * m_nSpecialSkillCnt, and a LongList named m_kHeroList. Reset, copy, comparison and serialisation
 * visit these three fields in declaration order, handing the list to LongList's matching methods.
 * A nested Factory registers the type with ProtocolBroker. CreateInstance and factoryObject go
 * through the factory that Factory.Init stored.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_STAGE_BATTLE_RESULT_REQ : Protocol 
    {
        /// <summary>
        /// Both counters are bytes, so they range over 0..255. Assigning a larger int needs an
        /// explicit cast, which wraps in unchecked code, e.g. 300 becomes 44.
        /// </summary>
        public byte	m_nDestroyRate;
        public byte	m_nSpecialSkillCnt;
        /// <summary>
        /// Created with the message and then reused: Init and CopyFrom act on it in place, while
        /// LongList.Read gets it by ref and may swap it.
        /// </summary>
        public LongList	m_kHeroList = new LongList();

        public CBS_STAGE_BATTLE_RESULT_REQ()
        {
        }

        public static CBS_STAGE_BATTLE_RESULT_REQ CreateInstance()
        {
            return (CBS_STAGE_BATTLE_RESULT_REQ)CBS_STAGE_BATTLE_RESULT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_STAGE_BATTLE_RESULT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ";
        }

        public override void Init()
        {
            CBS_STAGE_BATTLE_RESULT_REQ.Init(this);
        }

        public static void Init(CBS_STAGE_BATTLE_RESULT_REQ self)
        {
            self.m_nDestroyRate = 0;
            self.m_nSpecialSkillCnt = 0;
            self.m_kHeroList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_STAGE_BATTLE_RESULT_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_STAGE_BATTLE_RESULT_REQ arg)
        {
            this.m_nDestroyRate = arg.m_nDestroyRate;
            this.m_nSpecialSkillCnt = arg.m_nSpecialSkillCnt;
            this.m_kHeroList.CopyFrom((LongList)arg.m_kHeroList);
        }

        public Boolean Compare(CBS_STAGE_BATTLE_RESULT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
            bResult &= this.m_nSpecialSkillCnt == arg.m_nSpecialSkillCnt;
            // Element comparison is delegated to LongList.Compare. Because of &=, the scalar
            // results still count, so one differing byte makes the whole result false.
            bResult &= this.m_kHeroList.Compare((LongList)arg.m_kHeroList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_STAGE_BATTLE_RESULT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_STAGE_BATTLE_RESULT_REQ obj = this;
            // Works on this object through a local alias, because this cannot be passed by ref in
            // a class.
            CBS_STAGE_BATTLE_RESULT_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// The two single bytes come first and the list follows. Read below reads them back in that
        /// sequence.
        /// </summary>
        public static void Write(Packet packet, CBS_STAGE_BATTLE_RESULT_REQ arg)
        {
            Protocol.Write(packet, arg.m_nDestroyRate);
            Protocol.Write(packet, arg.m_nSpecialSkillCnt);
            LongList.Write(packet, (LongList)arg.m_kHeroList);
        }

        public static void Read(Packet packet, ref CBS_STAGE_BATTLE_RESULT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nDestroyRate);
            Protocol.Read(packet, ref arg.m_nSpecialSkillCnt);
            LongList.Read(packet, ref arg.m_kHeroList);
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
                // Id 64 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)64, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_STAGE_BATTLE_RESULT_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_STAGE_BATTLE_RESULT_REQ();
            }
        }
    }
}
