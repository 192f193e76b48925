/*
 * Declares a message with no fields of its own, registered with ProtocolBroker as id 22 of group
 * "ProtocolHero" through the nested Factory. Its payload is only what Protocol.Write(packet, this)
 * emits. ReadPacket reads nothing. CreateInstance and factoryObject work only after Factory.Init
 * has stored selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolHero
{
    [System.Serializable]
    public class GSC_CHANGE_LEADER_ACK : Protocol 
    {
        public GSC_CHANGE_LEADER_ACK()
        {
        }

        public static GSC_CHANGE_LEADER_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run yet.
            return (GSC_CHANGE_LEADER_ACK)GSC_CHANGE_LEADER_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs on every call, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new GSC_CHANGE_LEADER_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK";
        }

        public override void Init()
        {
            GSC_CHANGE_LEADER_ACK.Init(this);
        }

        public static void Init(GSC_CHANGE_LEADER_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CHANGE_LEADER_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CHANGE_LEADER_ACK arg)
        {
        }

        public Boolean Compare(GSC_CHANGE_LEADER_ACK arg)
        {
            Boolean bResult = true;
            // Always true, because there are no fields to compare.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The only call that writes bytes. The type-specific Write after it is empty.
            Protocol.Write(packet, this);
            GSC_CHANGE_LEADER_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CHANGE_LEADER_ACK obj = this;
            // Read is empty, so the packet's read position does not move.
            GSC_CHANGE_LEADER_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CHANGE_LEADER_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_CHANGE_LEADER_ACK arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers under id 22. The returned object is kept in selfInstance for Instance().
            /// </summary>
            public static void Init()
            {
                // Id 22 in "ProtocolHero".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (int)22, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_CHANGE_LEADER_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CHANGE_LEADER_ACK();
            }
        }
    }
}
