/*
 * Carries two byte fields, m_bFlag and m_bFirstEnter, along the same path as the other battle
 * messages. Factory.Init registers the type with ProtocolBroker and must run before CreateInstance
 * or factoryObject. WritePacket writes the base Protocol part and then both bytes. ReadPacket
 * reads them back into the same object in the same order.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_JOIN_DEFENDER_NTF : Protocol 
    {
        /// <summary>
        /// The two fields are written and read in this declaration order. Swapping the two calls in
        /// only Write or only Read would swap the values on arrival.
        /// </summary>
        public byte	m_bFlag;
        public byte	m_bFirstEnter;

        public SBC_PVP_JOIN_DEFENDER_NTF()
        {
        }

        public static SBC_PVP_JOIN_DEFENDER_NTF CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has run.
            return (SBC_PVP_JOIN_DEFENDER_NTF)SBC_PVP_JOIN_DEFENDER_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_JOIN_DEFENDER_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF";
        }

        public override void Init()
        {
            SBC_PVP_JOIN_DEFENDER_NTF.Init(this);
        }

        /// <summary>
        /// Both bytes go back to zero, matching a newly constructed instance.
        /// </summary>
        public static void Init(SBC_PVP_JOIN_DEFENDER_NTF self)
        {
            self.m_bFlag = 0;
            self.m_bFirstEnter = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_JOIN_DEFENDER_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_JOIN_DEFENDER_NTF arg)
        {
            this.m_bFlag = arg.m_bFlag;
            this.m_bFirstEnter = arg.m_bFirstEnter;
        }

        /// <summary>
        /// Checks both fields even after a mismatch. For example, flags 1 and 1 with first-enter 0
        /// and 1 give true and then false, so the result is false. A null arg throws.
        /// </summary>
        public Boolean Compare(SBC_PVP_JOIN_DEFENDER_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_bFlag == arg.m_bFlag;
            bResult &= this.m_bFirstEnter == arg.m_bFirstEnter;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_PVP_JOIN_DEFENDER_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A ref argument needs a variable, so this is copied to a local. Read only writes
            // fields, so both values end up on this object.
            SBC_PVP_JOIN_DEFENDER_NTF obj = this;
            SBC_PVP_JOIN_DEFENDER_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_JOIN_DEFENDER_NTF arg)
        {
            Protocol.Write(packet, arg.m_bFlag);
            Protocol.Write(packet, arg.m_bFirstEnter);
        }

        public static void Read(Packet packet, ref SBC_PVP_JOIN_DEFENDER_NTF arg)
        {
            Protocol.Read(packet, ref arg.m_bFlag);
            Protocol.Read(packet, ref arg.m_bFirstEnter);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the factory returned by the broker. The cast throws InvalidCastException for
            /// any other type.
            /// </summary>
            public static void Init()
            {
                // Id 47 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)47, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_JOIN_DEFENDER_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_JOIN_DEFENDER_NTF();
            }
        }
    }
}
