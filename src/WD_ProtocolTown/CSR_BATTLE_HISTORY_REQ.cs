/*
 * Holds a request type with no data of its own, whose WritePacket emits only the common Protocol
 * part and whose ReadPacket reads nothing further; the nested Factory registers it as id 98 under
 * "ProtocolTown". Factory.Init must precede CreateInstance and factoryObject, which read the
 * static selfInstance set there.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CSR_BATTLE_HISTORY_REQ : Protocol 
    {
        public CSR_BATTLE_HISTORY_REQ()
        {
        }

        public static CSR_BATTLE_HISTORY_REQ CreateInstance()
        {
            // Casts the result of getProtocol; before Factory.Init, Instance() is null and this
            // throws NullReferenceException.
            return (CSR_BATTLE_HISTORY_REQ)CSR_BATTLE_HISTORY_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints to standard output, then returns a new instance without calling Init on it.
            Console.Write("ProtocolCreate");
            return new CSR_BATTLE_HISTORY_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ";
        }

        public override void Init()
        {
            CSR_BATTLE_HISTORY_REQ.Init(this);
        }

        public static void Init(CSR_BATTLE_HISTORY_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CSR_BATTLE_HISTORY_REQ.Factory.Instance();
        }

        /// <summary>
        /// Nothing to copy, so the call has no effect.
        /// </summary>
        public void CopyFrom(CSR_BATTLE_HISTORY_REQ arg)
        {
        }

        public Boolean Compare(CSR_BATTLE_HISTORY_REQ arg)
        {
            Boolean bResult = true;
            // Any two instances compare equal, since no field is compared.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSR_BATTLE_HISTORY_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSR_BATTLE_HISTORY_REQ obj = this;
            // The ref parameter receives a local copy of this; the empty Read leaves both
            // untouched.
            CSR_BATTLE_HISTORY_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSR_BATTLE_HISTORY_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CSR_BATTLE_HISTORY_REQ arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Assigned on each Init call; a second Init replaces it with the newly registered
            /// factory.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 98 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)98, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CSR_BATTLE_HISTORY_REQ";
            }

            public override Protocol Create()
            {
                return new CSR_BATTLE_HISTORY_REQ();
            }
        }
    }
}
