/*
 * Carries one 32-bit gold amount in a battle-group message registered under index 1. Factory.Init
 * stores the registered factory in selfInstance, which CreateInstance and factoryObject read, so
 * both need Factory.Init to have run. Init resets the amount to 0, and CopyFrom and Compare handle
 * that single field. WritePacket writes the base Protocol data followed by the amount, while
 * ReadPacket reads only the amount.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_REGISTER_PVP_MATCH_ACK : Protocol 
    {
        /// <summary>
        /// An Int32 with range -2147483648..2147483647. It is 0 after Init.
        /// </summary>
        public Int32	m_nResultGold;

        public SBC_REGISTER_PVP_MATCH_ACK()
        {
        }

        public static SBC_REGISTER_PVP_MATCH_ACK CreateInstance()
        {
            return (SBC_REGISTER_PVP_MATCH_ACK)SBC_REGISTER_PVP_MATCH_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console. Factory.Create builds the same object
            // without that output.
            Console.Write("ProtocolCreate");
            return new SBC_REGISTER_PVP_MATCH_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK";
        }

        public override void Init()
        {
            SBC_REGISTER_PVP_MATCH_ACK.Init(this);
        }

        public static void Init(SBC_REGISTER_PVP_MATCH_ACK self)
        {
            self.m_nResultGold = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_REGISTER_PVP_MATCH_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_REGISTER_PVP_MATCH_ACK arg)
        {
            this.m_nResultGold = arg.m_nResultGold;
        }

        public Boolean Compare(SBC_REGISTER_PVP_MATCH_ACK arg)
        {
            Boolean bResult = true;
            // An exact integer match. arg must be non-null.
            bResult &= this.m_nResultGold == arg.m_nResultGold;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_REGISTER_PVP_MATCH_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Passes a local copy of the reference, because `this` can't be passed by ref.
            SBC_REGISTER_PVP_MATCH_ACK obj = this;
            SBC_REGISTER_PVP_MATCH_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_REGISTER_PVP_MATCH_ACK arg)
        {
            // Writes one Int32. Read takes the same type at the same position so the stream stays
            // aligned.
            Protocol.Write(packet, arg.m_nResultGold);
        }

        public static void Read(Packet packet, ref SBC_REGISTER_PVP_MATCH_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nResultGold);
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
                // Index 1 in the "ProtocolBattle" group.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)1, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_REGISTER_PVP_MATCH_ACK();
            }
        }
    }
}
