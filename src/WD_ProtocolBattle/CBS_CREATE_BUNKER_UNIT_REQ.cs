/*
 * Carries one Int32 value, m_UniqueIndex, in a "ProtocolBattle" request and moves it to and from a
 * Packet. WritePacket emits the base Protocol part and then the index, while ReadPacket reads just
 * the index. Instances come from the nested Factory registered with ProtocolBroker, so
 * Factory.Init must run before CreateInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_CREATE_BUNKER_UNIT_REQ : Protocol 
    {
        /// <summary>
        /// Any Int32 is accepted, from -2147483648 to 2147483647; the code does not check it, it
        /// only copies, compares and serialises it.
        /// </summary>
        public Int32	m_UniqueIndex;

        public CBS_CREATE_BUNKER_UNIT_REQ()
        {
        }

        public static CBS_CREATE_BUNKER_UNIT_REQ CreateInstance()
        {
            return (CBS_CREATE_BUNKER_UNIT_REQ)CBS_CREATE_BUNKER_UNIT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_CREATE_BUNKER_UNIT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ";
        }

        public override void Init()
        {
            CBS_CREATE_BUNKER_UNIT_REQ.Init(this);
        }

        public static void Init(CBS_CREATE_BUNKER_UNIT_REQ self)
        {
            self.m_UniqueIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_CREATE_BUNKER_UNIT_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_CREATE_BUNKER_UNIT_REQ arg)
        {
            this.m_UniqueIndex = arg.m_UniqueIndex;
        }

        /// <summary>
        /// True only when both indexes are equal: 42 and 42 gives true, 42 and 43 gives false.
        /// </summary>
        public Boolean Compare(CBS_CREATE_BUNKER_UNIT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_UniqueIndex == arg.m_UniqueIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_CREATE_BUNKER_UNIT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref inside a class, so a local holds the reference for
            // Read.
            CBS_CREATE_BUNKER_UNIT_REQ obj = this;
            CBS_CREATE_BUNKER_UNIT_REQ.Read(packet, ref obj);
        }

        /// <summary>
        /// Write and Read handle the same Int32 field, so the reader takes back exactly the value
        /// written.
        /// </summary>
        public static void Write(Packet packet, CBS_CREATE_BUNKER_UNIT_REQ arg)
        {
            Protocol.Write(packet, arg.m_UniqueIndex);
        }

        public static void Read(Packet packet, ref CBS_CREATE_BUNKER_UNIT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_UniqueIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Until this stores the broker's return value, Instance returns null.
            /// </summary>
            public static void Init()
            {
                // Id 79 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)79, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_CREATE_BUNKER_UNIT_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_CREATE_BUNKER_UNIT_REQ();
            }
        }
    }
}
