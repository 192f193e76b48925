/*
 * Carries one 16-bit error code in a battle-group message registered under index 2. Factory.Init
 * stores the registered factory in selfInstance, and CreateInstance and factoryObject read it, so
 * they need Factory.Init to have run. Init resets the code to 0, and CopyFrom and Compare handle
 * that single field. WritePacket writes the base Protocol data and then the code, while ReadPacket
 * reads just the code from the packet's current position.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_REGISTER_PVP_MATCH_NAK : Protocol 
    {
        /// <summary>
        /// A signed Int16 with range -32768..32767. It is 0 after Init.
        /// </summary>
        public Int16	m_wErrorCode;

        public SBC_REGISTER_PVP_MATCH_NAK()
        {
        }

        public static SBC_REGISTER_PVP_MATCH_NAK CreateInstance()
        {
            return (SBC_REGISTER_PVP_MATCH_NAK)SBC_REGISTER_PVP_MATCH_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_REGISTER_PVP_MATCH_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK";
        }

        public override void Init()
        {
            // The virtual Init forwards to the static overload, which does the actual reset.
            SBC_REGISTER_PVP_MATCH_NAK.Init(this);
        }

        public static void Init(SBC_REGISTER_PVP_MATCH_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_REGISTER_PVP_MATCH_NAK.Factory.Instance();
        }

        public void CopyFrom(SBC_REGISTER_PVP_MATCH_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(SBC_REGISTER_PVP_MATCH_NAK arg)
        {
            Boolean bResult = true;
            // True only when the two codes are equal. A null arg throws.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_REGISTER_PVP_MATCH_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Passes a local copy of the reference, because `this` can't be passed by ref.
            SBC_REGISTER_PVP_MATCH_NAK obj = this;
            SBC_REGISTER_PVP_MATCH_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_REGISTER_PVP_MATCH_NAK arg)
        {
            // Writes one Int16. Read must take the same type at the same point.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref SBC_REGISTER_PVP_MATCH_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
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
                // Index 2 in the "ProtocolBattle" group. Instance returns the object stored here.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)2, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_REGISTER_PVP_MATCH_NAK";
            }

            public override Protocol Create()
            {
                return new SBC_REGISTER_PVP_MATCH_NAK();
            }
        }
    }
}
