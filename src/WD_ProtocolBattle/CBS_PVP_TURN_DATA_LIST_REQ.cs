/*
 * Defines a battle-group message holding one Int64 tick value, together with its reset, copy,
 * comparison and packet serialisation. The nested Factory registers with ProtocolBroker under a
 * numeric id and keeps the result in a static field. CreateInstance and factoryObject read that
 * field, so Factory.Init must be called first. WritePacket sends the base Protocol part followed
 * by the tick.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_TURN_DATA_LIST_REQ : Protocol 
    {
        /// <summary>
        /// This tick is an Int64, unlike the Int16 tick fields of the other messages in this group,
        /// so the Int64 overloads of Protocol.Write and Read are used. Sender and receiver must
        /// agree on this width.
        /// </summary>
        public Int64	m_nTickTime;

        public CBS_PVP_TURN_DATA_LIST_REQ()
        {
        }

        public static CBS_PVP_TURN_DATA_LIST_REQ CreateInstance()
        {
            return (CBS_PVP_TURN_DATA_LIST_REQ)CBS_PVP_TURN_DATA_LIST_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_PVP_TURN_DATA_LIST_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ";
        }

        public override void Init()
        {
            CBS_PVP_TURN_DATA_LIST_REQ.Init(this);
        }

        public static void Init(CBS_PVP_TURN_DATA_LIST_REQ self)
        {
            self.m_nTickTime = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_TURN_DATA_LIST_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_TURN_DATA_LIST_REQ arg)
        {
            this.m_nTickTime = arg.m_nTickTime;
        }

        public Boolean Compare(CBS_PVP_TURN_DATA_LIST_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_PVP_TURN_DATA_LIST_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_TURN_DATA_LIST_REQ obj = this;
            // The local alias is needed because this cannot be passed by ref in a class. Read
            // assigns only m_nTickTime, so this object is updated in place.
            CBS_PVP_TURN_DATA_LIST_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_TURN_DATA_LIST_REQ arg)
        {
            Protocol.Write(packet, arg.m_nTickTime);
        }

        public static void Read(Packet packet, ref CBS_PVP_TURN_DATA_LIST_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nTickTime);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a new Factory and keeps whatever ProtocolBroker returns, cast to Factory.
            /// Calling it again replaces selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 26 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)26, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_TURN_DATA_LIST_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_TURN_DATA_LIST_REQ();
            }
        }
    }
}
