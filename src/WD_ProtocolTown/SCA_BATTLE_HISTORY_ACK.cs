/*
 * Wraps one BattleHistoryList as a "ProtocolTown" message. WritePacket emits the base Protocol
 * part and then the list, and ReadPacket reads the list back into this instance. Init, CopyFrom
 * and Compare delegate to the list's own methods. Factory.Init has to be called before
 * CreateInstance, because until then the factory reference is null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_BATTLE_HISTORY_ACK : Protocol 
    {
        /// <summary>
        /// Created with the message, so Init and CopyFrom always have this instance's own list to
        /// work on.
        /// </summary>
        public BattleHistoryList	m_kBattleHistoryList = new BattleHistoryList();

        public SCA_BATTLE_HISTORY_ACK()
        {
        }

        public static SCA_BATTLE_HISTORY_ACK CreateInstance()
        {
            // NullReferenceException results if Factory.Init has not stored selfInstance yet.
            return (SCA_BATTLE_HISTORY_ACK)SCA_BATTLE_HISTORY_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes "ProtocolCreate" to the console on each call, while Factory.Create builds the
            // same object without output.
            Console.Write("ProtocolCreate");
            return new SCA_BATTLE_HISTORY_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK";
        }

        public override void Init()
        {
            SCA_BATTLE_HISTORY_ACK.Init(this);
        }

        public static void Init(SCA_BATTLE_HISTORY_ACK self)
        {
            self.m_kBattleHistoryList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_BATTLE_HISTORY_ACK.Factory.Instance();
        }

        public void CopyFrom(SCA_BATTLE_HISTORY_ACK arg)
        {
            // Copies into the list this message owns rather than sharing arg's list object.
            this.m_kBattleHistoryList.CopyFrom((BattleHistoryList)arg.m_kBattleHistoryList);
        }

        public Boolean Compare(SCA_BATTLE_HISTORY_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kBattleHistoryList.Compare((BattleHistoryList)arg.m_kBattleHistoryList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base part first and the list after it; ReadPacket starts at the list.
            Protocol.Write(packet, this);
            SCA_BATTLE_HISTORY_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref in a class, hence the local reference.
            SCA_BATTLE_HISTORY_ACK obj = this;
            SCA_BATTLE_HISTORY_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_BATTLE_HISTORY_ACK arg)
        {
            BattleHistoryList.Write(packet, (BattleHistoryList)arg.m_kBattleHistoryList);
        }

        public static void Read(Packet packet, ref SCA_BATTLE_HISTORY_ACK arg)
        {
            // The field is passed by ref, so BattleHistoryList.Read may fill the existing list or
            // store a different one in it.
            BattleHistoryList.Read(packet, ref arg.m_kBattleHistoryList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory, which Instance, CreateInstance and
            /// factoryObject all depend on.
            /// </summary>
            public static void Init()
            {
                // Id 99 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)99, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_BATTLE_HISTORY_ACK";
            }

            public override Protocol Create()
            {
                return new SCA_BATTLE_HISTORY_ACK();
            }
        }
    }
}
