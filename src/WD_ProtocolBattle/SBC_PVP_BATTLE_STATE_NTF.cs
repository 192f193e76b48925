/*
 * Carries a battle state snapshot of seven numeric fields: a battle state value, two tick counts,
 * a one-byte destroy rate and three plundered amounts. A nested Factory registers the type with
 * ProtocolBroker under category "ProtocolBattle" and keeps the returned factory in a static field.
 * CreateInstance and factoryObject both read that field, so Factory.Init has to run first. Sending
 * goes through WritePacket, which writes the base Protocol part and then calls the static Write.
 * Receiving goes through ReadPacket into the static Read, which fills the fields of the same
 * object in the same order.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_BATTLE_STATE_NTF : Protocol 
    {
        public Int32	m_nBattleState;
        public Int32	m_nCurrentTick;
        public Int32	m_nEventTick;
        /// <summary>
        /// This field is a byte, not an Int32, so Protocol.Write and Protocol.Read pick their byte
        /// overloads. Changing its type changes the layout that the other side must match.
        /// </summary>
        public byte	m_nDestroyRate;
        public Int32	m_nPlunderedGold;
        public Int32	m_nPlunderedMana;
        public Int32	m_nPlunderedSoul;

        public SBC_PVP_BATTLE_STATE_NTF()
        {
        }

        public static SBC_PVP_BATTLE_STATE_NTF CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, because Instance then
            // returns null.
            return (SBC_PVP_BATTLE_STATE_NTF)SBC_PVP_BATTLE_STATE_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_BATTLE_STATE_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF";
        }

        public override void Init()
        {
            SBC_PVP_BATTLE_STATE_NTF.Init(this);
        }

        /// <summary>
        /// Puts every field back to zero, so afterwards Compare against a freshly constructed
        /// instance returns true.
        /// </summary>
        public static void Init(SBC_PVP_BATTLE_STATE_NTF self)
        {
            self.m_nBattleState = 0;
            self.m_nCurrentTick = 0;
            self.m_nEventTick = 0;
            self.m_nDestroyRate = 0;
            self.m_nPlunderedGold = 0;
            self.m_nPlunderedMana = 0;
            self.m_nPlunderedSoul = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_BATTLE_STATE_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_BATTLE_STATE_NTF arg)
        {
            this.m_nBattleState = arg.m_nBattleState;
            this.m_nCurrentTick = arg.m_nCurrentTick;
            this.m_nEventTick = arg.m_nEventTick;
            this.m_nDestroyRate = arg.m_nDestroyRate;
            this.m_nPlunderedGold = arg.m_nPlunderedGold;
            this.m_nPlunderedMana = arg.m_nPlunderedMana;
            this.m_nPlunderedSoul = arg.m_nPlunderedSoul;
        }

        /// <summary>
        /// Uses &amp;= rather than an early return, so every field is compared. For example, if
        /// only m_nPlunderedGold differs (100 against 120), the step at 77 turns bResult false, and
        /// the later true results cannot set it back. A null arg throws NullReferenceException on
        /// the first field access.
        /// </summary>
        public Boolean Compare(SBC_PVP_BATTLE_STATE_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nBattleState == arg.m_nBattleState;
            bResult &= this.m_nCurrentTick == arg.m_nCurrentTick;
            bResult &= this.m_nEventTick == arg.m_nEventTick;
            bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
            bResult &= this.m_nPlunderedGold == arg.m_nPlunderedGold;
            bResult &= this.m_nPlunderedMana == arg.m_nPlunderedMana;
            bResult &= this.m_nPlunderedSoul == arg.m_nPlunderedSoul;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_PVP_BATTLE_STATE_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read takes its target by ref, so this is copied to a local first. Read only writes
            // into fields and never reassigns arg, so the values land in this object.
            SBC_PVP_BATTLE_STATE_NTF obj = this;
            SBC_PVP_BATTLE_STATE_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_BATTLE_STATE_NTF arg)
        {
            // Each call picks its Protocol.Write overload from the field's type. Read below must
            // use the same order and types, or every later field is read from the wrong bytes.
            Protocol.Write(packet, arg.m_nBattleState);
            Protocol.Write(packet, arg.m_nCurrentTick);
            Protocol.Write(packet, arg.m_nEventTick);
            Protocol.Write(packet, arg.m_nDestroyRate);
            Protocol.Write(packet, arg.m_nPlunderedGold);
            Protocol.Write(packet, arg.m_nPlunderedMana);
            Protocol.Write(packet, arg.m_nPlunderedSoul);
        }

        public static void Read(Packet packet, ref SBC_PVP_BATTLE_STATE_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_nBattleState);
            Protocol.Read(packet, ref arg.m_nCurrentTick);
            Protocol.Read(packet, ref arg.m_nEventTick);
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

            /// <summary>
            /// Null until Init below runs, and Instance returns it unchanged.
            /// </summary>
            public static Factory selfInstance = null;

            /// <summary>
            /// The cast throws InvalidCastException if the broker hands back an object of another
            /// type.
            /// </summary>
            public static void Init()
            {
                // Id 42 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)42, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            /// <summary>
            /// Returns the same string as the outer class's repository_id, so a rename has to
            /// change both.
            /// </summary>
            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_BATTLE_STATE_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_BATTLE_STATE_NTF();
            }
        }
    }
}
