/*
 * Defines a battle-group notification that carries a battle state, an event tick, a byte destroy
 * rate and three plundered amounts. A nested factory registers it with ProtocolBroker. The six
 * fields are plain value types, so Init, CopyFrom, Compare, Write and Read all walk them in the
 * same declaration order. WritePacket emits the base Protocol part before them, while ReadPacket
 * reads only the six fields. CreateInstance and factoryObject depend on Factory.Init having set
 * selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_BATTLE_STATE_UPDATE_NTF : Protocol 
    {
        /// <summary>
        /// A plain Int32. This file gives no meaning to particular values.
        /// </summary>
        public Int32	m_nBattleState;
        public Int32	m_nEventTick;
        /// <summary>
        /// The only byte field, 0 to 255. All the other fields are Int32.
        /// </summary>
        public byte	m_nDestroyRate;
        /// <summary>
        /// Int32, so any amount above 2147483647 cannot be represented.
        /// </summary>
        public Int32	m_nPlunderedGold;
        public Int32	m_nPlunderedMana;
        public Int32	m_nPlunderedSoul;

        public CBS_PVP_BATTLE_STATE_UPDATE_NTF()
        {
        }

        public static CBS_PVP_BATTLE_STATE_UPDATE_NTF CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not yet stored the factory.
            return (CBS_PVP_BATTLE_STATE_UPDATE_NTF)CBS_PVP_BATTLE_STATE_UPDATE_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes a console marker every time it is called. Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CBS_PVP_BATTLE_STATE_UPDATE_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF";
        }

        public override void Init()
        {
            CBS_PVP_BATTLE_STATE_UPDATE_NTF.Init(this);
        }

        public static void Init(CBS_PVP_BATTLE_STATE_UPDATE_NTF self)
        {
            // All six fields go back to 0, so a reused object carries nothing over from an earlier
            // message.
            self.m_nBattleState = 0;
            self.m_nEventTick = 0;
            self.m_nDestroyRate = 0;
            self.m_nPlunderedGold = 0;
            self.m_nPlunderedMana = 0;
            self.m_nPlunderedSoul = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_BATTLE_STATE_UPDATE_NTF.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_BATTLE_STATE_UPDATE_NTF arg)
        {
            // Value-type fields, so the copy shares no state with arg. A null arg throws.
            this.m_nBattleState = arg.m_nBattleState;
            this.m_nEventTick = arg.m_nEventTick;
            this.m_nDestroyRate = arg.m_nDestroyRate;
            this.m_nPlunderedGold = arg.m_nPlunderedGold;
            this.m_nPlunderedMana = arg.m_nPlunderedMana;
            this.m_nPlunderedSoul = arg.m_nPlunderedSoul;
        }

        public Boolean Compare(CBS_PVP_BATTLE_STATE_UPDATE_NTF arg)
        {
            Boolean bResult = true;
            // Uses non-short-circuit &=, so all six fields are compared. The result is true only
            // if every one matches.
            bResult &= this.m_nBattleState == arg.m_nBattleState;
            bResult &= this.m_nEventTick == arg.m_nEventTick;
            bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
            bResult &= this.m_nPlunderedGold == arg.m_nPlunderedGold;
            bResult &= this.m_nPlunderedMana == arg.m_nPlunderedMana;
            bResult &= this.m_nPlunderedSoul == arg.m_nPlunderedSoul;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part is written before the six fields.
            Protocol.Write(packet, this);
            CBS_PVP_BATTLE_STATE_UPDATE_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_BATTLE_STATE_UPDATE_NTF obj = this;
            CBS_PVP_BATTLE_STATE_UPDATE_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_BATTLE_STATE_UPDATE_NTF arg)
        {
            // This order must match Read field for field. Swapping two Int32 writes would put
            // their values into the wrong fields without any error, because both have the same
            // type.
            Protocol.Write(packet, arg.m_nBattleState);
            Protocol.Write(packet, arg.m_nEventTick);
            Protocol.Write(packet, arg.m_nDestroyRate);
            Protocol.Write(packet, arg.m_nPlunderedGold);
            Protocol.Write(packet, arg.m_nPlunderedMana);
            Protocol.Write(packet, arg.m_nPlunderedSoul);
        }

        public static void Read(Packet packet, ref CBS_PVP_BATTLE_STATE_UPDATE_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_nBattleState);
            Protocol.Read(packet, ref arg.m_nEventTick);
            // Reads one byte, the counterpart of Write's byte for m_nDestroyRate.
            Protocol.Read(packet, ref arg.m_nDestroyRate);
            Protocol.Read(packet, ref arg.m_nPlunderedGold);
            Protocol.Read(packet, ref arg.m_nPlunderedMana);
            Protocol.Read(packet, ref arg.m_nPlunderedSoul);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the factory object returned by the broker. Instance returns null until this
            /// runs.
            /// </summary>
            public static void Init()
            {
                // Id 40 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)40, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_BATTLE_STATE_UPDATE_NTF";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_BATTLE_STATE_UPDATE_NTF();
            }
        }
    }
}
