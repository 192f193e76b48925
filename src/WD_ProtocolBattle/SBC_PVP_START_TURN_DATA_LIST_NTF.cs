/*
 * Defines a message with no fields, so its packet holds only the base Protocol part. WritePacket
 * writes that part before the empty static Write, and ReadPacket reads nothing beyond it. The
 * nested Factory registers the type with ProtocolBroker under "ProtocolBattle" and keeps the
 * returned factory in selfInstance. CreateInstance and factoryObject depend on that field, so
 * Factory.Init must run first.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_PVP_START_TURN_DATA_LIST_NTF : Protocol 
    {
        public SBC_PVP_START_TURN_DATA_LIST_NTF()
        {
        }

        public static SBC_PVP_START_TURN_DATA_LIST_NTF CreateInstance()
        {
            // Throws NullReferenceException when Factory.Init has not stored the factory yet.
            return (SBC_PVP_START_TURN_DATA_LIST_NTF)SBC_PVP_START_TURN_DATA_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_PVP_START_TURN_DATA_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF";
        }

        public override void Init()
        {
            SBC_PVP_START_TURN_DATA_LIST_NTF.Init(this);
        }

        /// <summary>
        /// Nothing to reset, because the type declares no fields.
        /// </summary>
        public static void Init(SBC_PVP_START_TURN_DATA_LIST_NTF self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_PVP_START_TURN_DATA_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(SBC_PVP_START_TURN_DATA_LIST_NTF arg)
        {
        }

        /// <summary>
        /// Always true, since there are no fields and a null arg is never dereferenced.
        /// </summary>
        public Boolean Compare(SBC_PVP_START_TURN_DATA_LIST_NTF arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Writes only the base Protocol part, because the static Write is empty.
            Protocol.Write(packet, this);
            SBC_PVP_START_TURN_DATA_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_PVP_START_TURN_DATA_LIST_NTF obj = this;
            SBC_PVP_START_TURN_DATA_LIST_NTF.Read(packet, ref obj);
        }

        /// <summary>
        /// Empty. A field added to the class needs matching calls here and in Read, in the same
        /// order.
        /// </summary>
        public static void Write(Packet packet, SBC_PVP_START_TURN_DATA_LIST_NTF arg)
        {
        }

        public static void Read(Packet packet, ref SBC_PVP_START_TURN_DATA_LIST_NTF arg)
        {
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
                // Id 28 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)28, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                // Must stay equal to the outer class's repository_id string.
                return "WD_ProtocolBattle.SBC_PVP_START_TURN_DATA_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new SBC_PVP_START_TURN_DATA_LIST_NTF();
            }
        }
    }
}
