/*
 * Carries one 16-bit error code in a battle-group message registered under index 8. Factory.Init
 * registers the factory and keeps it in selfInstance, which CreateInstance and factoryObject read.
 * Until Factory.Init has run, those two get a null factory. Init resets the code to 0, and
 * CopyFrom and Compare handle that single field. WritePacket writes the base Protocol data
 * followed by the code, while ReadPacket reads only the code.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_BATTLE_LOAD_COMPLETE_NAK : Protocol 
    {
        /// <summary>
        /// An Int16 with range -32768..32767. It is 0 on construction and Init sets 0 again.
        /// </summary>
        public Int16	m_nErrorCode;

        public SBC_BATTLE_LOAD_COMPLETE_NAK()
        {
        }

        public static SBC_BATTLE_LOAD_COMPLETE_NAK CreateInstance()
        {
            return (SBC_BATTLE_LOAD_COMPLETE_NAK)SBC_BATTLE_LOAD_COMPLETE_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_BATTLE_LOAD_COMPLETE_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK";
        }

        public override void Init()
        {
            SBC_BATTLE_LOAD_COMPLETE_NAK.Init(this);
        }

        public static void Init(SBC_BATTLE_LOAD_COMPLETE_NAK self)
        {
            self.m_nErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_BATTLE_LOAD_COMPLETE_NAK.Factory.Instance();
        }

        public void CopyFrom(SBC_BATTLE_LOAD_COMPLETE_NAK arg)
        {
            this.m_nErrorCode = arg.m_nErrorCode;
        }

        public Boolean Compare(SBC_BATTLE_LOAD_COMPLETE_NAK arg)
        {
            Boolean bResult = true;
            // True only when the two codes match exactly. arg must be non-null.
            bResult &= this.m_nErrorCode == arg.m_nErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Order matters here: base data first, then the code. The reading side must follow
            // this layout.
            SBC_BATTLE_LOAD_COMPLETE_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Passes a local copy of the reference, because `this` can't be passed by ref.
            SBC_BATTLE_LOAD_COMPLETE_NAK obj = this;
            SBC_BATTLE_LOAD_COMPLETE_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_BATTLE_LOAD_COMPLETE_NAK arg)
        {
            Protocol.Write(packet, arg.m_nErrorCode);
        }

        public static void Read(Packet packet, ref SBC_BATTLE_LOAD_COMPLETE_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_nErrorCode);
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
                // Index 8 in the "ProtocolBattle" group.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)8, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_NAK";
            }

            public override Protocol Create()
            {
                return new SBC_BATTLE_LOAD_COMPLETE_NAK();
            }
        }
    }
}
