/*
 * Defines a battle-group message that reports a result: a tick time, three byte fields, a
 * special-skill count, an AttackerReqResultDataInfo and a BattleTurnInfoList. The two nested
 * objects are created with the message and are reset, copied, compared and serialized through
 * their own Init, CopyFrom, Compare, Write and Read. WritePacket writes the base Protocol part and
 * then every field in a fixed order. ReadPacket reads the same fields back in that order. The
 * Factory must be initialized before CreateInstance or factoryObject can return anything other
 * than null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_BATTLE_RESULT_REQ : Protocol 
    {
        /// <summary>
        /// An Int16, so it ranges from -32768 to 32767.
        /// </summary>
        public Int16	m_nTickTime;
        /// <summary>
        /// A byte from 0 to 255. Init sets it to 0.
        /// </summary>
        public byte	m_nDestroyRate;
        public byte	m_bStoreHouseDestroy;
        public byte	m_bCityHallDestroy;
        public byte	m_nSpecialSkillCnt;
        /// <summary>
        /// Created when the message is constructed, so Init and CopyFrom can work on it without a
        /// null check.
        /// </summary>
        public AttackerReqResultDataInfo	m_kAttackerInfo = new AttackerReqResultDataInfo();
        /// <summary>
        /// Created together with the message. Write puts it last, after the attacker info.
        /// </summary>
        public BattleTurnInfoList	m_KDataList = new BattleTurnInfoList();

        public CBS_PVP_BATTLE_RESULT_REQ()
        {
        }

        public static CBS_PVP_BATTLE_RESULT_REQ CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has run.
            return (CBS_PVP_BATTLE_RESULT_REQ)CBS_PVP_BATTLE_RESULT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints to the console each time. Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CBS_PVP_BATTLE_RESULT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ";
        }

        public override void Init()
        {
            CBS_PVP_BATTLE_RESULT_REQ.Init(this);
        }

        public static void Init(CBS_PVP_BATTLE_RESULT_REQ self)
        {
            self.m_nTickTime = 0;
            self.m_nDestroyRate = 0;
            self.m_bStoreHouseDestroy = 0;
            self.m_bCityHallDestroy = 0;
            self.m_nSpecialSkillCnt = 0;
            // The nested objects are reset through their own Init. The existing instances are kept
            // rather than replaced.
            self.m_kAttackerInfo.Init();
            self.m_KDataList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_BATTLE_RESULT_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_BATTLE_RESULT_REQ arg)
        {
            this.m_nTickTime = arg.m_nTickTime;
            this.m_nDestroyRate = arg.m_nDestroyRate;
            this.m_bStoreHouseDestroy = arg.m_bStoreHouseDestroy;
            this.m_bCityHallDestroy = arg.m_bCityHallDestroy;
            this.m_nSpecialSkillCnt = arg.m_nSpecialSkillCnt;
            // Copies into this message's own nested objects through their CopyFrom. The field
            // references themselves are not reassigned, so they are not switched to arg's objects.
            this.m_kAttackerInfo.CopyFrom((AttackerReqResultDataInfo)arg.m_kAttackerInfo);
            this.m_KDataList.CopyFrom((BattleTurnInfoList)arg.m_KDataList);
        }

        public Boolean Compare(CBS_PVP_BATTLE_RESULT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
            bResult &= this.m_bStoreHouseDestroy == arg.m_bStoreHouseDestroy;
            bResult &= this.m_bCityHallDestroy == arg.m_bCityHallDestroy;
            bResult &= this.m_nSpecialSkillCnt == arg.m_nSpecialSkillCnt;
            // Equality of the nested objects is decided by their own Compare methods. The result
            // is true only if the five scalars and both nested objects all match.
            bResult &= this.m_kAttackerInfo.Compare((AttackerReqResultDataInfo)arg.m_kAttackerInfo);
            bResult &= this.m_KDataList.Compare((BattleTurnInfoList)arg.m_KDataList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol part first, then the message fields.
            Protocol.Write(packet, this);
            CBS_PVP_BATTLE_RESULT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_BATTLE_RESULT_REQ obj = this;
            CBS_PVP_BATTLE_RESULT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_BATTLE_RESULT_REQ arg)
        {
            // The field order here must mirror Read exactly: tick time, the four bytes, attacker
            // info, then the turn list.
            Protocol.Write(packet, arg.m_nTickTime);
            Protocol.Write(packet, arg.m_nDestroyRate);
            Protocol.Write(packet, arg.m_bStoreHouseDestroy);
            Protocol.Write(packet, arg.m_bCityHallDestroy);
            Protocol.Write(packet, arg.m_nSpecialSkillCnt);
            AttackerReqResultDataInfo.Write(packet, (AttackerReqResultDataInfo)arg.m_kAttackerInfo);
            BattleTurnInfoList.Write(packet, (BattleTurnInfoList)arg.m_KDataList);
        }

        public static void Read(Packet packet, ref CBS_PVP_BATTLE_RESULT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nTickTime);
            Protocol.Read(packet, ref arg.m_nDestroyRate);
            Protocol.Read(packet, ref arg.m_bStoreHouseDestroy);
            Protocol.Read(packet, ref arg.m_bCityHallDestroy);
            Protocol.Read(packet, ref arg.m_nSpecialSkillCnt);
            // Passing the field by ref lets the nested Read fill the object in place or replace
            // the reference.
            AttackerReqResultDataInfo.Read(packet, ref arg.m_kAttackerInfo);
            BattleTurnInfoList.Read(packet, ref arg.m_KDataList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory and keeps the broker's result, cast to Factory, as
            /// selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 18 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)18, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_BATTLE_RESULT_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_BATTLE_RESULT_REQ();
            }
        }
    }
}
