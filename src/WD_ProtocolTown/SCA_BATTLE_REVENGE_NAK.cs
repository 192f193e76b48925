/*
 * A server-to-client failure reply of the "ProtocolTown" group that carries one game result code.
 * Writing puts the base Protocol part on the packet and then the code, cast to char; reading casts
 * the char back to eNetResultGame. Its Factory registers under id 104 with ProtocolBroker. It must
 * be initialised before CreateInstance or factoryObject, since Instance returns null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_BATTLE_REVENGE_NAK : Protocol 
    {
        /// <summary>
        /// This is sent as a char, so only codes from 0 to 65535 come back unchanged after a write
        /// and a read.
        /// </summary>
        public eNetResultGame	m_eErrorCode;

        public SCA_BATTLE_REVENGE_NAK()
        {
        }

        public static SCA_BATTLE_REVENGE_NAK CreateInstance()
        {
            return (SCA_BATTLE_REVENGE_NAK)SCA_BATTLE_REVENGE_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SCA_BATTLE_REVENGE_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK";
        }

        public override void Init()
        {
            SCA_BATTLE_REVENGE_NAK.Init(this);
        }

        public static void Init(SCA_BATTLE_REVENGE_NAK self)
        {
            // Init puts the success code back, so calling it clears any earlier error.
            self.m_eErrorCode = eNetResultGame.eNetSuccess_Game;
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_BATTLE_REVENGE_NAK.Factory.Instance();
        }

        public void CopyFrom(SCA_BATTLE_REVENGE_NAK arg)
        {
            this.m_eErrorCode = arg.m_eErrorCode;
        }

        public Boolean Compare(SCA_BATTLE_REVENGE_NAK arg)
        {
            Boolean bResult = true;
            // True only when both result codes match.
            bResult &= this.m_eErrorCode == arg.m_eErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SCA_BATTLE_REVENGE_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SCA_BATTLE_REVENGE_NAK obj = this;
            SCA_BATTLE_REVENGE_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_BATTLE_REVENGE_NAK arg)
        {
            // The enum is converted to char so the char overload of Protocol.Write is used; Read
            // must read the same width.
            Protocol.Write(packet, (char)arg.m_eErrorCode);
        }

        public static void Read(Packet packet, ref SCA_BATTLE_REVENGE_NAK arg)
        {
            char tempValue1 = '\0';
            // The value is read into a temporary char first, because a ref to the enum field
            // cannot bind to the char overload. It is then cast back.
            Protocol.Read(packet, ref tempValue1); arg.m_eErrorCode = (eNetResultGame)tempValue1;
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
                // Id 104 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)104, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_BATTLE_REVENGE_NAK";
            }

            public override Protocol Create()
            {
                return new SCA_BATTLE_REVENGE_NAK();
            }
        }
    }
}
