/*
 * Packs a BattleTurnUserData record, an Int16 tick and an Int32 entity index into one battle-group
 * message. Reset, copy, comparison and serialisation each handle the nested record through
 * BattleTurnUserData's own method and the two numbers directly, always in the same field order.
 * The nested Factory registers with ProtocolBroker. CreateInstance and factoryObject rely on
 * Factory.Init having stored it.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_PVP_USER_CONTROL_REQ : Protocol 
    {
        /// <summary>
        /// The initialiser builds this record, so it is never null after construction. Init and
        /// CopyFrom reuse this instance, while Read receives it by ref and may replace it.
        /// </summary>
        public BattleTurnUserData	m_TurnUserData = new BattleTurnUserData();
        public Int16	m_nTickTime;
        public Int32	m_nEntityIndex;

        public CBS_PVP_USER_CONTROL_REQ()
        {
        }

        public static CBS_PVP_USER_CONTROL_REQ CreateInstance()
        {
            // Throws if Factory.Init has not run, since Instance() is then null.
            return (CBS_PVP_USER_CONTROL_REQ)CBS_PVP_USER_CONTROL_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_PVP_USER_CONTROL_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ";
        }

        public override void Init()
        {
            CBS_PVP_USER_CONTROL_REQ.Init(this);
        }

        public static void Init(CBS_PVP_USER_CONTROL_REQ self)
        {
            self.m_TurnUserData.Init();
            self.m_nTickTime = 0;
            self.m_nEntityIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_PVP_USER_CONTROL_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_PVP_USER_CONTROL_REQ arg)
        {
            this.m_TurnUserData.CopyFrom((BattleTurnUserData)arg.m_TurnUserData);
            this.m_nTickTime = arg.m_nTickTime;
            this.m_nEntityIndex = arg.m_nEntityIndex;
        }

        public Boolean Compare(CBS_PVP_USER_CONTROL_REQ arg)
        {
            Boolean bResult = true;
            // The &= operator keeps evaluating after a mismatch, so all three comparisons run. The
            // result is true only if the record and both numbers match, e.g. equal records with
            // ticks 3 and 4 give false.
            bResult &= this.m_TurnUserData.Compare((BattleTurnUserData)arg.m_TurnUserData);
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            bResult &= this.m_nEntityIndex == arg.m_nEntityIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_PVP_USER_CONTROL_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_PVP_USER_CONTROL_REQ obj = this;
            CBS_PVP_USER_CONTROL_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_PVP_USER_CONTROL_REQ arg)
        {
            // The nested record is written before the tick and the entity index. Read takes them
            // back in this same sequence, so the two methods must change together.
            BattleTurnUserData.Write(packet, (BattleTurnUserData)arg.m_TurnUserData);
            Protocol.Write(packet, arg.m_nTickTime);
            Protocol.Write(packet, arg.m_nEntityIndex);
        }

        public static void Read(Packet packet, ref CBS_PVP_USER_CONTROL_REQ arg)
        {
            BattleTurnUserData.Read(packet, ref arg.m_TurnUserData);
            Protocol.Read(packet, ref arg.m_nTickTime);
            Protocol.Read(packet, ref arg.m_nEntityIndex);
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
                // Id 22 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)22, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_PVP_USER_CONTROL_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_PVP_USER_CONTROL_REQ();
            }
        }
    }
}
