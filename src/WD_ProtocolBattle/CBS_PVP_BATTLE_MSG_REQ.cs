/*
 * Defines a battle-group message that carries a BATTLE_MSG_TYPE value, an Int32 entity index and a
 * byte entity level, plus the factory that registers it. The enum travels as a char. Write casts
 * it down, and Read reads a char and casts it back to the enum. Write and Read handle the three
 * fields in the same fixed order. Factory.Init must run before CreateInstance or factoryObject.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_BATTLE_MSG_REQ : Protocol 
    {
        /// <summary>
        /// Init sets this to BMT_START rather than to a numeric zero.
        /// </summary>
        public WD_Define.BATTLE_MSG_TYPE	m_eType;
        public Int32	m_EntityIdx;
        /// <summary>
        /// Limited to 0 through 255 by the byte type.
        /// </summary>
        public byte	m_EntityLv;

        public CBS_PVP_BATTLE_MSG_REQ()
        {
        }

        public static CBS_PVP_BATTLE_MSG_REQ CreateInstance()
        {
            // Throws NullReferenceException when Factory.Instance is still null, that is, before
            // Factory.Init.
            return (CBS_PVP_BATTLE_MSG_REQ)CBS_PVP_BATTLE_MSG_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Console output on every call. Factory.Create skips it.
            Console.Write("ProtocolCreate");
            return new CBS_PVP_BATTLE_MSG_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ";
        }

        public override void Init()
        {
            CBS_PVP_BATTLE_MSG_REQ.Init(this);
        }

        public static void Init(CBS_PVP_BATTLE_MSG_REQ self)
        {
            // Resets all three fields so that a reused instance holds no values from an earlier
            // message.
            self.m_eType = WD_Define.BATTLE_MSG_TYPE.BMT_START;
            self.m_EntityIdx = 0;
            self.m_EntityLv = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_BATTLE_MSG_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_BATTLE_MSG_REQ arg)
        {
            this.m_eType = arg.m_eType;
            this.m_EntityIdx = arg.m_EntityIdx;
            this.m_EntityLv = arg.m_EntityLv;
        }

        public Boolean Compare(CBS_PVP_BATTLE_MSG_REQ arg)
        {
            Boolean bResult = true;
            // Every field is compared, and any mismatch makes the result false. A null arg throws.
            bResult &= this.m_eType == arg.m_eType;
            bResult &= this.m_EntityIdx == arg.m_EntityIdx;
            bResult &= this.m_EntityLv == arg.m_EntityLv;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol part first, then type, index and level. ReadPacket reads only the
            // latter three.
            Protocol.Write(packet, this);
            CBS_PVP_BATTLE_MSG_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_BATTLE_MSG_REQ obj = this;
            CBS_PVP_BATTLE_MSG_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_BATTLE_MSG_REQ arg)
        {
            Protocol.Write(packet, (char)arg.m_eType);
            Protocol.Write(packet, arg.m_EntityIdx);
            Protocol.Write(packet, arg.m_EntityLv);
        }

        public static void Read(Packet packet, ref CBS_PVP_BATTLE_MSG_REQ arg)
        {
            // The enum is read through a char temporary because Protocol.Read is called with a
            // char reference here, not an enum one.
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.m_eType = (WD_Define.BATTLE_MSG_TYPE)tempValue1;
            Protocol.Read(packet, ref arg.m_EntityIdx);
            Protocol.Read(packet, ref arg.m_EntityLv);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory. Instance returns null until this runs.
            /// </summary>
            public static void Init()
            {
                // Id 48 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)48, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_BATTLE_MSG_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_BATTLE_MSG_REQ();
            }
        }
    }
}
