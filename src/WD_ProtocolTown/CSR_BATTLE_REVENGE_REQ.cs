/*
 * A request with two fields, a 64-bit m_nBattleNumber and the string m_szTargetNick, that are
 * reset together by Init, copied by CopyFrom, compared by Compare and serialized in that order.
 * WritePacket puts the common Protocol part first and then the two fields; ReadPacket reads the
 * two fields back into this object. Factory.Init registers the type as id 102 and must run before
 * CreateInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CSR_BATTLE_REVENGE_REQ : Protocol 
    {
        public Int64	m_nBattleNumber;
        /// <summary>
        /// Starts as string.Empty rather than null, and Init restores that, so Write does not
        /// receive a null nick from an unmodified instance.
        /// </summary>
        public String	m_szTargetNick = string.Empty;

        public CSR_BATTLE_REVENGE_REQ()
        {
        }

        public static CSR_BATTLE_REVENGE_REQ CreateInstance()
        {
            return (CSR_BATTLE_REVENGE_REQ)CSR_BATTLE_REVENGE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CSR_BATTLE_REVENGE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ";
        }

        public override void Init()
        {
            CSR_BATTLE_REVENGE_REQ.Init(this);
        }

        public static void Init(CSR_BATTLE_REVENGE_REQ self)
        {
            self.m_nBattleNumber = 0;
            self.m_szTargetNick = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CSR_BATTLE_REVENGE_REQ.Factory.Instance();
        }

        public void CopyFrom(CSR_BATTLE_REVENGE_REQ arg)
        {
            this.m_nBattleNumber = arg.m_nBattleNumber;
            // Shares the string reference; since .NET strings are immutable, later changes to
            // either object cannot affect the other.
            this.m_szTargetNick = arg.m_szTargetNick;
        }

        public Boolean Compare(CSR_BATTLE_REVENGE_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nBattleNumber == arg.m_nBattleNumber;
            // String == compares contents ordinally, so "Ann" and "ann" differ; both checks run
            // because &= is used.
            bResult &= this.m_szTargetNick == arg.m_szTargetNick;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSR_BATTLE_REVENGE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSR_BATTLE_REVENGE_REQ obj = this;
            CSR_BATTLE_REVENGE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSR_BATTLE_REVENGE_REQ arg)
        {
            // The number is written before the nick, and Read must take them in the same order or
            // each field would read the other's data.
            Protocol.Write(packet, arg.m_nBattleNumber);
            Protocol.Write(packet, arg.m_szTargetNick);
        }

        public static void Read(Packet packet, ref CSR_BATTLE_REVENGE_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nBattleNumber);
            Protocol.Read(packet, ref arg.m_szTargetNick);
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
                // Id 102 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)102, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CSR_BATTLE_REVENGE_REQ";
            }

            public override Protocol Create()
            {
                return new CSR_BATTLE_REVENGE_REQ();
            }
        }
    }
}
