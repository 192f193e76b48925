/*
 * Carries four result values in a "ProtocolBattle" request: two byte rates, an Int16 play time and
 * a byte count. Write and Read move them in the fixed order destroy rate, kill rate, play time,
 * crystal energy count, and WritePacket puts the base Protocol part in front of them. Init zeroes
 * all four, CopyFrom copies them and Compare checks them all. Instances come from the nested
 * Factory once Factory.Init has registered it.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_DEFENCE_STAGE_RESULT_REQ : Protocol 
    {
        /// <summary>
        /// The byte fields hold 0 to 255 each and the Int16 holds -32768 to 32767; nothing here
        /// limits them further.
        /// </summary>
        public byte	m_nDestroyRate;
        public byte	m_nKillRate;
        public Int16	m_nPlayTime;
        public byte	m_nCrystalEnergyCnt;

        public CBS_DEFENCE_STAGE_RESULT_REQ()
        {
        }

        public static CBS_DEFENCE_STAGE_RESULT_REQ CreateInstance()
        {
            return (CBS_DEFENCE_STAGE_RESULT_REQ)CBS_DEFENCE_STAGE_RESULT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs a console marker on every call.
            Console.Write("ProtocolCreate");
            return new CBS_DEFENCE_STAGE_RESULT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ";
        }

        public override void Init()
        {
            CBS_DEFENCE_STAGE_RESULT_REQ.Init(this);
        }

        public static void Init(CBS_DEFENCE_STAGE_RESULT_REQ self)
        {
            self.m_nDestroyRate = 0;
            self.m_nKillRate = 0;
            self.m_nPlayTime = 0;
            self.m_nCrystalEnergyCnt = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_DEFENCE_STAGE_RESULT_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_DEFENCE_STAGE_RESULT_REQ arg)
        {
            this.m_nDestroyRate = arg.m_nDestroyRate;
            this.m_nKillRate = arg.m_nKillRate;
            this.m_nPlayTime = arg.m_nPlayTime;
            this.m_nCrystalEnergyCnt = arg.m_nCrystalEnergyCnt;
        }

        public Boolean Compare(CBS_DEFENCE_STAGE_RESULT_REQ arg)
        {
            // &= evaluates every comparison. With destroy 80, kill 60, time 120 and crystal 3 on
            // both sides the result is true, and changing any one, say time to 121, makes it
            // false.
            Boolean bResult = true;
            bResult &= this.m_nDestroyRate == arg.m_nDestroyRate;
            bResult &= this.m_nKillRate == arg.m_nKillRate;
            bResult &= this.m_nPlayTime == arg.m_nPlayTime;
            bResult &= this.m_nCrystalEnergyCnt == arg.m_nCrystalEnergyCnt;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_DEFENCE_STAGE_RESULT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The local is needed because this cannot be passed by ref.
            CBS_DEFENCE_STAGE_RESULT_REQ obj = this;
            CBS_DEFENCE_STAGE_RESULT_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// The order here defines the layout: swapping two writes without swapping the matching
        /// reads in Read would shift every later field.
        /// </summary>
        public static void Write(Packet packet, CBS_DEFENCE_STAGE_RESULT_REQ arg)
        {
            Protocol.Write(packet, arg.m_nDestroyRate);
            Protocol.Write(packet, arg.m_nKillRate);
            Protocol.Write(packet, arg.m_nPlayTime);
            Protocol.Write(packet, arg.m_nCrystalEnergyCnt);
        }

        public static void Read(Packet packet, ref CBS_DEFENCE_STAGE_RESULT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nDestroyRate);
            Protocol.Read(packet, ref arg.m_nKillRate);
            Protocol.Read(packet, ref arg.m_nPlayTime);
            Protocol.Read(packet, ref arg.m_nCrystalEnergyCnt);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Must run before CreateInstance, whose getProtocol call goes through the selfInstance
            /// stored here.
            /// </summary>
            public static void Init()
            {
                // Id 76 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)76, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_DEFENCE_STAGE_RESULT_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_DEFENCE_STAGE_RESULT_REQ();
            }
        }
    }
}
