/*
 * Defines a battle-group message whose only payload is one BattleTurnData, with a nested factory
 * that registers it with ProtocolBroker and builds new instances. WritePacket writes the Protocol
 * part and then the turn data, and ReadPacket fills the existing m_TurnData in place.
 * CreateInstance and factoryObject both go through the static selfInstance, which only
 * Factory.Init sets, so Init has to run first.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_TURN_DATA_NTF : Protocol 
    {
        /// <summary>
        /// Allocated by the field initializer, so Init, CopyFrom and Compare have an object to call
        /// into right after construction.
        /// </summary>
        public BattleTurnData	m_TurnData = new BattleTurnData();

        public SBC_PVP_TURN_DATA_NTF()
        {
        }

        public static SBC_PVP_TURN_DATA_NTF CreateInstance()
        {
            // Instance() returns null until Factory.Init has run, so calling this earlier throws a
            // NullReferenceException.
            return (SBC_PVP_TURN_DATA_NTF)SBC_PVP_TURN_DATA_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_TURN_DATA_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF";
        }

        public override void Init()
        {
            SBC_PVP_TURN_DATA_NTF.Init(this);
        }

        public static void Init(SBC_PVP_TURN_DATA_NTF self)
        {
            self.m_TurnData.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_TURN_DATA_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_TURN_DATA_NTF arg)
        {
            // Fills this instance's own m_TurnData rather than assigning arg's reference to the
            // field.
            this.m_TurnData.CopyFrom((BattleTurnData)arg.m_TurnData);
        }

        public Boolean Compare(SBC_PVP_TURN_DATA_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_TurnData.Compare((BattleTurnData)arg.m_TurnData);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_PVP_TURN_DATA_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_TURN_DATA_NTF obj = this;
            // `this` cannot be passed by ref in a class, so a local copy of the reference is
            // passed instead; the field ref inside Read still reaches this object's m_TurnData.
            SBC_PVP_TURN_DATA_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_TURN_DATA_NTF arg)
        {
            BattleTurnData.Write(packet, (BattleTurnData)arg.m_TurnData);
        }

        public static void Read(Packet packet, ref SBC_PVP_TURN_DATA_NTF arg)
        {
            BattleTurnData.Read(packet, ref arg.m_TurnData);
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
                // Id 25 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)25, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_TURN_DATA_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_TURN_DATA_NTF();
            }
        }
    }
}
