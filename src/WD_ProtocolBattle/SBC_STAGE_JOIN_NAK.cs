/*
 * Defines a battle-group failure reply carrying one Int16 error code, with a nested factory
 * registered in ProtocolBroker. WritePacket writes the Protocol part and then the code, and
 * ReadPacket restores the code on this object. Init, CopyFrom and Compare each touch only that one
 * field. Factory.Init must run before CreateInstance can reach a factory.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_STAGE_JOIN_NAK : Protocol 
    {
        /// <summary>
        /// Starts at 0 and is set back to 0 by Init; any Int16 is carried as is, since no check is
        /// made here.
        /// </summary>
        public Int16	m_wErrorCode;

        public SBC_STAGE_JOIN_NAK()
        {
        }

        public static SBC_STAGE_JOIN_NAK CreateInstance()
        {
            return (SBC_STAGE_JOIN_NAK)SBC_STAGE_JOIN_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_STAGE_JOIN_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_STAGE_JOIN_NAK";
        }

        public override void Init()
        {
            SBC_STAGE_JOIN_NAK.Init(this);
        }

        public static void Init(SBC_STAGE_JOIN_NAK self)
        {
            // Gives a used instance the same zero code a new one has.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_STAGE_JOIN_NAK.Factory.Instance();
        }

        public void CopyFrom(SBC_STAGE_JOIN_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(SBC_STAGE_JOIN_NAK arg)
        {
            Boolean bResult = true;
            // True only if both codes are equal, for example 5 and 5; 5 and 0 gives false.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_STAGE_JOIN_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_STAGE_JOIN_NAK obj = this;
            SBC_STAGE_JOIN_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_STAGE_JOIN_NAK arg)
        {
            // The static Write and Read handle this one field and must stay matched if fields are
            // added.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref SBC_STAGE_JOIN_NAK arg)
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
                // Id 57 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)57, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_STAGE_JOIN_NAK";
            }

            public override Protocol Create()
            {
                return new SBC_STAGE_JOIN_NAK();
            }
        }
    }
}
