/*
 * Carries three values through the battle protocol group: a message type, an entity index and an
 * entity level. The static Write emits them in the order type, index, level, and Read consumes
 * them in that same order, with the enum travelling as a char. Instances come from the Factory,
 * which Factory.Init must register before CreateInstance or factoryObject is used.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_BATTLE_MSG_NTF : Protocol 
    {
        /// <summary>
        /// Sent and received as a char, so only enum values that survive a cast to char and back
        /// arrive unchanged.
        /// </summary>
        public WD_Define.BATTLE_MSG_TYPE	m_eType;
        public Int32	m_EntityIdx;
        public byte	m_EntityLv;

        public SBC_PVP_BATTLE_MSG_NTF()
        {
        }

        public static SBC_PVP_BATTLE_MSG_NTF CreateInstance()
        {
            return (SBC_PVP_BATTLE_MSG_NTF)SBC_PVP_BATTLE_MSG_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_BATTLE_MSG_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF";
        }

        public override void Init()
        {
            SBC_PVP_BATTLE_MSG_NTF.Init(this);
        }

        public static void Init(SBC_PVP_BATTLE_MSG_NTF self)
        {
            // Resets the type to BMT_START and both numbers to zero, so two freshly initialised
            // instances compare equal.
            self.m_eType = WD_Define.BATTLE_MSG_TYPE.BMT_START;
            self.m_EntityIdx = 0;
            self.m_EntityLv = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_BATTLE_MSG_NTF.Factory.Instance();
        }

        /// <summary>
        /// All three fields are value types, so a plain assignment copies each one completely.
        /// </summary>
        public void CopyFrom(SBC_PVP_BATTLE_MSG_NTF arg)
        {
            this.m_eType = arg.m_eType;
            this.m_EntityIdx = arg.m_EntityIdx;
            this.m_EntityLv = arg.m_EntityLv;
        }

        public Boolean Compare(SBC_PVP_BATTLE_MSG_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_eType == arg.m_eType;
            // Each field is folded in with &=, so a single mismatch, such as m_EntityLv 3 against
            // 4, makes the result false while the remaining fields are still compared.
            bResult &= this.m_EntityIdx == arg.m_EntityIdx;
            bResult &= this.m_EntityLv == arg.m_EntityLv;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_PVP_BATTLE_MSG_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_BATTLE_MSG_NTF obj = this;
            SBC_PVP_BATTLE_MSG_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_BATTLE_MSG_NTF arg)
        {
            // The enum is cast to char so that the char overload of Protocol.Write is chosen; Read
            // mirrors this with a char temporary.
            Protocol.Write(packet, (char)arg.m_eType);
            Protocol.Write(packet, arg.m_EntityIdx);
            Protocol.Write(packet, arg.m_EntityLv);
        }

        public static void Read(Packet packet, ref SBC_PVP_BATTLE_MSG_NTF arg)
        {
            char tempValue1 = '\0';
            // The enum field cannot be passed by ref to the char overload, so the value is read
            // into a char first and then cast back; a received 2 becomes the BATTLE_MSG_TYPE whose
            // value is 2.
            Protocol.Read(packet, ref tempValue1); arg.m_eType = (WD_Define.BATTLE_MSG_TYPE)tempValue1;
            Protocol.Read(packet, ref arg.m_EntityIdx);
            // The level comes last on both sides; swapping the order in only Write or only Read
            // would misread the index and the level.
            Protocol.Read(packet, ref arg.m_EntityLv);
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
                // Id 49 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)49, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_BATTLE_MSG_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_BATTLE_MSG_NTF();
            }
        }
    }
}
