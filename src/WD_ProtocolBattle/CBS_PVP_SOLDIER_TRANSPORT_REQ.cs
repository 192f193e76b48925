/*
 * Defines a battle-group message that carries an Int32 soldier index and a byte soldier count,
 * together with the factory that registers it with ProtocolBroker. WritePacket writes the base
 * Protocol part, then the index, then the count. ReadPacket reads the index and the count in that
 * same order. Factory.Init must run before CreateInstance or factoryObject, because selfInstance
 * is null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_SOLDIER_TRANSPORT_REQ : Protocol 
    {
        /// <summary>
        /// An Int32. Written before the count, and Read expects it first.
        /// </summary>
        public Int32	m_nSoldierIndex;
        /// <summary>
        /// A byte, so at most 255 fits. A larger number cannot be stored here.
        /// </summary>
        public byte	m_bySoldierCount;

        public CBS_PVP_SOLDIER_TRANSPORT_REQ()
        {
        }

        public static CBS_PVP_SOLDIER_TRANSPORT_REQ CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has set selfInstance.
            return (CBS_PVP_SOLDIER_TRANSPORT_REQ)CBS_PVP_SOLDIER_TRANSPORT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints a console marker on every call. The factory's Create does not.
            Console.Write("ProtocolCreate");
            return new CBS_PVP_SOLDIER_TRANSPORT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ";
        }

        public override void Init()
        {
            CBS_PVP_SOLDIER_TRANSPORT_REQ.Init(this);
        }

        public static void Init(CBS_PVP_SOLDIER_TRANSPORT_REQ self)
        {
            // Both fields return to 0, so a reused message starts empty.
            self.m_nSoldierIndex = 0;
            self.m_bySoldierCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_SOLDIER_TRANSPORT_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_SOLDIER_TRANSPORT_REQ arg)
        {
            this.m_nSoldierIndex = arg.m_nSoldierIndex;
            this.m_bySoldierCount = arg.m_bySoldierCount;
        }

        public Boolean Compare(CBS_PVP_SOLDIER_TRANSPORT_REQ arg)
        {
            Boolean bResult = true;
            // Both fields are compared even if the first differs. The result is true only when
            // index and count both match.
            bResult &= this.m_nSoldierIndex == arg.m_nSoldierIndex;
            bResult &= this.m_bySoldierCount == arg.m_bySoldierCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base Protocol part first, then index and count. ReadPacket reads only the latter
            // two.
            Protocol.Write(packet, this);
            CBS_PVP_SOLDIER_TRANSPORT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_SOLDIER_TRANSPORT_REQ obj = this;
            CBS_PVP_SOLDIER_TRANSPORT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_SOLDIER_TRANSPORT_REQ arg)
        {
            // The index must go before the count. Reversing this without also changing Read would
            // mix an Int32 with a byte on the receiving side.
            Protocol.Write(packet, arg.m_nSoldierIndex);
            Protocol.Write(packet, arg.m_bySoldierCount);
        }

        public static void Read(Packet packet, ref CBS_PVP_SOLDIER_TRANSPORT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nSoldierIndex);
            Protocol.Read(packet, ref arg.m_bySoldierCount);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory with the broker and keeps the returned object as
            /// selfInstance for Instance to return.
            /// </summary>
            public static void Init()
            {
                // Id 50 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)50, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_SOLDIER_TRANSPORT_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_SOLDIER_TRANSPORT_REQ();
            }
        }
    }
}
