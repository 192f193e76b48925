/*
 * Carries a battle result enum in a battle-group message registered under index 4, sending the
 * value as a char on the wire. Init resets the result to eNetSuccess_Battle, and CopyFrom and
 * Compare handle that single field. Write and Read convert between the enum and a char.
 * Factory.Init must run before CreateInstance or factoryObject, because both go through the static
 * selfInstance, which is null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_INVASION_NAK : Protocol 
    {
        /// <summary>
        /// Init sets this to eNetSuccess_Battle.
        /// </summary>
        public eNetResultBattle	m_eResult;

        public SBC_INVASION_NAK()
        {
        }

        public static SBC_INVASION_NAK CreateInstance()
        {
            return (SBC_INVASION_NAK)SBC_INVASION_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_INVASION_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_INVASION_NAK";
        }

        public override void Init()
        {
            SBC_INVASION_NAK.Init(this);
        }

        public static void Init(SBC_INVASION_NAK self)
        {
            self.m_eResult = eNetResultBattle.eNetSuccess_Battle;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_INVASION_NAK.Factory.Instance();
        }

        public void CopyFrom(SBC_INVASION_NAK arg)
        {
            this.m_eResult = arg.m_eResult;
        }

        public Boolean Compare(SBC_INVASION_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_eResult == arg.m_eResult;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_INVASION_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_INVASION_NAK obj = this;
            SBC_INVASION_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_INVASION_NAK arg)
        {
            Protocol.Write(packet, (char)arg.m_eResult);
        }

        public static void Read(Packet packet, ref SBC_INVASION_NAK arg)
        {
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.m_eResult = (eNetResultBattle)tempValue1;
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
                // Index 4 in the "ProtocolBattle" group.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)4, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_INVASION_NAK";
            }

            public override Protocol Create()
            {
                return new SBC_INVASION_NAK();
            }
        }
    }
}
