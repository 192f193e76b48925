/*
 * Defines a battle-group notification that carries a BattleTurnInfoList followed by an Int16
 * current tick, plus the factory that registers it with ProtocolBroker. The list object is created
 * with the message, and the list type's own methods handle resetting, copying, comparing and
 * serialization. On the wire the list comes first and the tick second, in both Write and Read.
 * Factory.Init must run before CreateInstance or factoryObject can return a usable factory.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_CHANGE_REALTIME_NTF : Protocol 
    {
        /// <summary>
        /// Created at construction, so Init and CopyFrom can call into it straight away.
        /// </summary>
        public BattleTurnInfoList	m_KDataList = new BattleTurnInfoList();
        /// <summary>
        /// An Int16, from -32768 to 32767. Init sets it to 0.
        /// </summary>
        public Int16	m_CurrentTick;

        public CBS_PVP_CHANGE_REALTIME_NTF()
        {
        }

        public static CBS_PVP_CHANGE_REALTIME_NTF CreateInstance()
        {
            // Throws NullReferenceException when Factory.Init has not stored a factory.
            return (CBS_PVP_CHANGE_REALTIME_NTF)CBS_PVP_CHANGE_REALTIME_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker. Factory.Create creates the same object without one.
            Console.Write("ProtocolCreate");
            return new CBS_PVP_CHANGE_REALTIME_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF";
        }

        public override void Init()
        {
            CBS_PVP_CHANGE_REALTIME_NTF.Init(this);
        }

        public static void Init(CBS_PVP_CHANGE_REALTIME_NTF self)
        {
            self.m_KDataList.Init();
            self.m_CurrentTick = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_CHANGE_REALTIME_NTF.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_CHANGE_REALTIME_NTF arg)
        {
            // Copies into this message's existing list through its CopyFrom, without reassigning
            // the field to arg's list.
            this.m_KDataList.CopyFrom((BattleTurnInfoList)arg.m_KDataList);
            this.m_CurrentTick = arg.m_CurrentTick;
        }

        public Boolean Compare(CBS_PVP_CHANGE_REALTIME_NTF arg)
        {
            Boolean bResult = true;
            // The list is compared by BattleTurnInfoList.Compare, and the result is true only if
            // the ticks also match.
            bResult &= this.m_KDataList.Compare((BattleTurnInfoList)arg.m_KDataList);
            bResult &= this.m_CurrentTick == arg.m_CurrentTick;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol part first, then the list and the tick.
            Protocol.Write(packet, this);
            CBS_PVP_CHANGE_REALTIME_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_CHANGE_REALTIME_NTF obj = this;
            CBS_PVP_CHANGE_REALTIME_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_CHANGE_REALTIME_NTF arg)
        {
            BattleTurnInfoList.Write(packet, (BattleTurnInfoList)arg.m_KDataList);
            Protocol.Write(packet, arg.m_CurrentTick);
        }

        public static void Read(Packet packet, ref CBS_PVP_CHANGE_REALTIME_NTF arg)
        {
            // The list must be read before the tick, mirroring Write. The ref allows the list's
            // Read to replace the field's object.
            BattleTurnInfoList.Read(packet, ref arg.m_KDataList);
            Protocol.Read(packet, ref arg.m_CurrentTick);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory and keeps the broker's return value, cast to Factory, as
            /// selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 53 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)53, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_CHANGE_REALTIME_NTF";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_CHANGE_REALTIME_NTF();
            }
        }
    }
}
