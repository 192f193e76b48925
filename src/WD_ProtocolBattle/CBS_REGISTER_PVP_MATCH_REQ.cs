/*
 * Carries a single byte named as a rematch marker in a battle-group message registered under index
 * 0. Factory.Init stores the registered factory in selfInstance, which CreateInstance and
 * factoryObject read, so both need Factory.Init to run first. Init zeroes the byte, and CopyFrom
 * and Compare handle it. WritePacket writes the base Protocol data and then the byte, while
 * ReadPacket reads only the byte.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_REGISTER_PVP_MATCH_REQ : Protocol 
    {
        /// <summary>
        /// A byte holding 0..255 rather than a bool. Compare matches exact values, so 1 and 2 count
        /// as different.
        /// </summary>
        public byte	m_bIsReMatch;

        public CBS_REGISTER_PVP_MATCH_REQ()
        {
        }

        public static CBS_REGISTER_PVP_MATCH_REQ CreateInstance()
        {
            return (CBS_REGISTER_PVP_MATCH_REQ)CBS_REGISTER_PVP_MATCH_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_REGISTER_PVP_MATCH_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ";
        }

        public override void Init()
        {
            CBS_REGISTER_PVP_MATCH_REQ.Init(this);
        }

        public static void Init(CBS_REGISTER_PVP_MATCH_REQ self)
        {
            // Sets 0, the same value a freshly constructed object has, so calling Init on a used
            // object returns it to that state.
            self.m_bIsReMatch = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_REGISTER_PVP_MATCH_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_REGISTER_PVP_MATCH_REQ arg)
        {
            this.m_bIsReMatch = arg.m_bIsReMatch;
        }

        public Boolean Compare(CBS_REGISTER_PVP_MATCH_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_bIsReMatch == arg.m_bIsReMatch;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_REGISTER_PVP_MATCH_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local alias for `this`, because a class instance can't pass `this` by ref.
            CBS_REGISTER_PVP_MATCH_REQ obj = this;
            CBS_REGISTER_PVP_MATCH_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_REGISTER_PVP_MATCH_REQ arg)
        {
            // Writes one byte. Read must take the same type at the same point or later data is
            // misread.
            Protocol.Write(packet, arg.m_bIsReMatch);
        }

        public static void Read(Packet packet, ref CBS_REGISTER_PVP_MATCH_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_bIsReMatch);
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
                // Index 0 in the "ProtocolBattle" group.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)0, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_REGISTER_PVP_MATCH_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_REGISTER_PVP_MATCH_REQ();
            }
        }
    }
}
