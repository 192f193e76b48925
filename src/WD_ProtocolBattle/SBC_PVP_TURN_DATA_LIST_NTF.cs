/*
 * Defines a battle protocol message that carries a ByteList of turn data plus a separate 32-bit
 * size value, with copy, compare and Packet serialization. The static Write and Read put the byte
 * list first and the size after it, and that order is the wire layout. WritePacket adds the base
 * Protocol data in front of both. The nested Factory is registered with ProtocolBroker under
 * "ProtocolBattle" id 29, and it must be initialized before CreateInstance or factoryObject is
 * called.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_TURN_DATA_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Created at construction so Init and CopyFrom can call into it. Read passes it by ref, so
        /// ByteList.Read may store a different list object here.
        /// </summary>
        public ByteList	m_szTurnData = new ByteList();
        /// <summary>
        /// Held apart from the list: Init sets it to 0, and CopyFrom, Compare, Write and Read each
        /// treat it separately. No shown code derives it from the list's contents.
        /// </summary>
        public Int32	m_nSize;

        public SBC_PVP_TURN_DATA_LIST_NTF()
        {
        }

        public static SBC_PVP_TURN_DATA_LIST_NTF CreateInstance()
        {
            // Fails with NullReferenceException while selfInstance is null.
            return (SBC_PVP_TURN_DATA_LIST_NTF)SBC_PVP_TURN_DATA_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Printed here only; Factory.Create is silent.
            Console.Write("ProtocolCreate");
            return new SBC_PVP_TURN_DATA_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF";
        }

        public override void Init()
        {
            SBC_PVP_TURN_DATA_LIST_NTF.Init(this);
        }

        public static void Init(SBC_PVP_TURN_DATA_LIST_NTF self)
        {
            self.m_szTurnData.Init();
            self.m_nSize = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_TURN_DATA_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_TURN_DATA_LIST_NTF arg)
        {
            this.m_szTurnData.CopyFrom((ByteList)arg.m_szTurnData);
            this.m_nSize = arg.m_nSize;
        }

        public Boolean Compare(SBC_PVP_TURN_DATA_LIST_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_szTurnData.Compare((ByteList)arg.m_szTurnData);
            // Both fields are always checked because &= does not short-circuit. Equal lists with
            // sizes 10 and 12 give true and then false, so the result is false.
            bResult &= this.m_nSize == arg.m_nSize;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base data is written before the list and the size.
            Protocol.Write(packet, this);
            SBC_PVP_TURN_DATA_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_TURN_DATA_LIST_NTF obj = this;
            SBC_PVP_TURN_DATA_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_PVP_TURN_DATA_LIST_NTF arg)
        {
            ByteList.Write(packet, (ByteList)arg.m_szTurnData);
            // Written after the list, so a reader must consume the whole ByteList before it
            // reaches the size.
            Protocol.Write(packet, arg.m_nSize);
        }

        public static void Read(Packet packet, ref SBC_PVP_TURN_DATA_LIST_NTF arg)
        {
            // Goes through obj, which aliases this, so the list and size read here are stored on
            // this instance.
            ByteList.Read(packet, ref arg.m_szTurnData);
            Protocol.Read(packet, ref arg.m_nSize);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory, cast to Factory, as selfInstance. Instance()
            /// returns null until then.
            /// </summary>
            public static void Init()
            {
                // Id 29 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)29, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_PVP_TURN_DATA_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_TURN_DATA_LIST_NTF();
            }
        }
    }
}
