/*
 * Carries a defender ID string in a battle-group message. Factory.Init registers a factory under
 * index 3, and Init resets the ID to the empty string. CopyFrom and Compare work on that one
 * field, and Write and Read put it into and take it out of a Packet. The static selfInstance stays
 * null until Factory.Init runs, so CreateInstance and factoryObject depend on it being called
 * first.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_INVASION_REQ : Protocol 
    {
        /// <summary>
        /// Starts as string.Empty rather than null, and Init resets it to string.Empty.
        /// </summary>
        public String	m_DefenderID = string.Empty;

        public CBS_INVASION_REQ()
        {
        }

        public static CBS_INVASION_REQ CreateInstance()
        {
            return (CBS_INVASION_REQ)CBS_INVASION_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_INVASION_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_INVASION_REQ";
        }

        public override void Init()
        {
            CBS_INVASION_REQ.Init(this);
        }

        public static void Init(CBS_INVASION_REQ self)
        {
            self.m_DefenderID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_INVASION_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_INVASION_REQ arg)
        {
            // Copies the reference. C# strings are immutable, so nothing done through arg
            // afterward can change this value.
            this.m_DefenderID = arg.m_DefenderID;
        }

        public Boolean Compare(CBS_INVASION_REQ arg)
        {
            Boolean bResult = true;
            // String == compares contents, so two separate strings with the same characters match,
            // and null equals only null.
            bResult &= this.m_DefenderID == arg.m_DefenderID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_INVASION_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local takes the place of `this` because `this` can't be passed by ref. A
            // reassignment inside Read would not replace this object.
            CBS_INVASION_REQ obj = this;
            CBS_INVASION_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_INVASION_REQ arg)
        {
            Protocol.Write(packet, arg.m_DefenderID);
        }

        public static void Read(Packet packet, ref CBS_INVASION_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_DefenderID);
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
                // Index 3 in the "ProtocolBattle" group. Instance returns the object stored here.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)3, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_INVASION_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_INVASION_REQ();
            }
        }
    }
}
