/*
 * Defines a battle-group message with no fields of its own, registered under index 7. Init,
 * CopyFrom, Write and Read have empty bodies, and Compare returns true for any argument. The body
 * therefore adds nothing to a Packet beyond what the base Protocol.Write call in WritePacket
 * emits. As with the other messages here, Factory.Init must run before CreateInstance or
 * factoryObject, since both reach the static selfInstance, which is null until then.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_BATTLE_LOAD_COMPLETE_ACK : Protocol 
    {
        public SBC_BATTLE_LOAD_COMPLETE_ACK()
        {
        }

        public static SBC_BATTLE_LOAD_COMPLETE_ACK CreateInstance()
        {
            return (SBC_BATTLE_LOAD_COMPLETE_ACK)SBC_BATTLE_LOAD_COMPLETE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Console output happens on this path but not in Factory.Create.
            Console.Write("ProtocolCreate");
            return new SBC_BATTLE_LOAD_COMPLETE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK";
        }

        public override void Init()
        {
            SBC_BATTLE_LOAD_COMPLETE_ACK.Init(this);
        }

        public static void Init(SBC_BATTLE_LOAD_COMPLETE_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_BATTLE_LOAD_COMPLETE_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_BATTLE_LOAD_COMPLETE_ACK arg)
        {
        }

        public Boolean Compare(SBC_BATTLE_LOAD_COMPLETE_ACK arg)
        {
            // With no fields to check, the result stays true for any argument, null included,
            // because arg is never read.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            SBC_BATTLE_LOAD_COMPLETE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_BATTLE_LOAD_COMPLETE_ACK obj = this;
            SBC_BATTLE_LOAD_COMPLETE_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// Adds nothing. The only bytes this message puts in a packet come from the base
        /// Protocol.Write call in WritePacket.
        /// </summary>
        public static void Write(Packet packet, SBC_BATTLE_LOAD_COMPLETE_ACK arg)
        {
        }

        public static void Read(Packet packet, ref SBC_BATTLE_LOAD_COMPLETE_ACK arg)
        {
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
                // Index 7 in the "ProtocolBattle" group.
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)7, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_BATTLE_LOAD_COMPLETE_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_BATTLE_LOAD_COMPLETE_ACK();
            }
        }
    }
}
