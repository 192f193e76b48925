/*
 * Carries one Int16 stage index in a "ProtocolBattle" request and moves it through a Packet. The
 * nested Factory, registered with ProtocolBroker, supplies the instances that CreateInstance hands
 * out and that factoryObject reports, so it must be registered first. WritePacket writes the base
 * Protocol part ahead of the index, while ReadPacket reads only the index.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_DEFENCE_STAGE_JOIN_REQ : Protocol 
    {
        /// <summary>
        /// An Int16, so values run from -32768 to 32767; Init resets it to zero and nothing here
        /// checks the range.
        /// </summary>
        public Int16	m_nDefenceStageIndex;

        public CBS_DEFENCE_STAGE_JOIN_REQ()
        {
        }

        public static CBS_DEFENCE_STAGE_JOIN_REQ CreateInstance()
        {
            return (CBS_DEFENCE_STAGE_JOIN_REQ)CBS_DEFENCE_STAGE_JOIN_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Unlike Factory.Create, this also writes a console marker.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_DEFENCE_STAGE_JOIN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ";
        }

        public override void Init()
        {
            CBS_DEFENCE_STAGE_JOIN_REQ.Init(this);
        }

        public static void Init(CBS_DEFENCE_STAGE_JOIN_REQ self)
        {
            self.m_nDefenceStageIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_DEFENCE_STAGE_JOIN_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_DEFENCE_STAGE_JOIN_REQ arg)
        {
            this.m_nDefenceStageIndex = arg.m_nDefenceStageIndex;
        }

        /// <summary>
        /// Equal indexes, such as 5 and 5, make the result true; any other pair gives false.
        /// </summary>
        public Boolean Compare(CBS_DEFENCE_STAGE_JOIN_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nDefenceStageIndex == arg.m_nDefenceStageIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_DEFENCE_STAGE_JOIN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_DEFENCE_STAGE_JOIN_REQ obj = this;
            CBS_DEFENCE_STAGE_JOIN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_DEFENCE_STAGE_JOIN_REQ arg)
        {
            Protocol.Write(packet, arg.m_nDefenceStageIndex);
        }

        /// <summary>
        /// Reads the same single Int16 that Write emits, taken from the packet's next position
        /// after anything already consumed.
        /// </summary>
        public static void Read(Packet packet, ref CBS_DEFENCE_STAGE_JOIN_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nDefenceStageIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Pairs this factory with the "ProtocolBattle" family name; the cast assumes the
            /// broker hands back a Factory.
            /// </summary>
            public static void Init()
            {
                // Id 73 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)73, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_DEFENCE_STAGE_JOIN_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_DEFENCE_STAGE_JOIN_REQ();
            }
        }
    }
}
