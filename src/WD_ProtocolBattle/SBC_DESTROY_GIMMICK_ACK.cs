/*
 * Defines a battle-group message with no fields, registered with ProtocolBroker as
 * "ProtocolBattle" id 83 through its nested Factory. Its static Write and Read are empty.
 * WritePacket therefore emits only the shared Protocol.Write(packet, this) part, and ReadPacket
 * takes nothing from the packet. Factory.Init must run before CreateInstance or factoryObject,
 * which use Factory.selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_DESTROY_GIMMICK_ACK : Protocol 
    {
        public SBC_DESTROY_GIMMICK_ACK()
        {
        }

        public static SBC_DESTROY_GIMMICK_ACK CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has stored selfInstance.
            return (SBC_DESTROY_GIMMICK_ACK)SBC_DESTROY_GIMMICK_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs "ProtocolCreate" to the console, while Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new SBC_DESTROY_GIMMICK_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK";
        }

        public override void Init()
        {
            SBC_DESTROY_GIMMICK_ACK.Init(this);
        }

        public static void Init(SBC_DESTROY_GIMMICK_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_DESTROY_GIMMICK_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_DESTROY_GIMMICK_ACK arg)
        {
        }

        public Boolean Compare(SBC_DESTROY_GIMMICK_ACK arg)
        {
            // No fields to compare, so this always returns true.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // This shared call is the only thing that puts bytes on the packet for this message.
            Protocol.Write(packet, this);
            SBC_DESTROY_GIMMICK_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_DESTROY_GIMMICK_ACK obj = this;
            SBC_DESTROY_GIMMICK_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_DESTROY_GIMMICK_ACK arg)
        {
        }

        /// <summary>
        /// Reads nothing and leaves arg unchanged.
        /// </summary>
        public static void Read(Packet packet, ref SBC_DESTROY_GIMMICK_ACK arg)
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
            /// The factory returned by registration is kept in selfInstance, and Instance() hands
            /// that value out.
            /// </summary>
            public static void Init()
            {
                // Id 83 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)83, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_DESTROY_GIMMICK_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_DESTROY_GIMMICK_ACK();
            }
        }
    }
}
