/*
 * Defines a battle-group reply with no payload fields, and a nested factory that registers it with
 * ProtocolBroker and creates new instances. Only Protocol.Write adds anything when it is sent, and
 * reading it consumes nothing beyond that. Init, CopyFrom and Compare have no state to work on, so
 * Compare always returns true.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_STAGE_JOIN_ACK : Protocol 
    {
        public SBC_STAGE_JOIN_ACK()
        {
        }

        public static SBC_STAGE_JOIN_ACK CreateInstance()
        {
            // Fails with a NullReferenceException if Factory.Init has not yet set selfInstance.
            return (SBC_STAGE_JOIN_ACK)SBC_STAGE_JOIN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_STAGE_JOIN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_STAGE_JOIN_ACK";
        }

        public override void Init()
        {
            SBC_STAGE_JOIN_ACK.Init(this);
        }

        /// <summary>
        /// Empty: with no fields there is no state to reset.
        /// </summary>
        public static void Init(SBC_STAGE_JOIN_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_STAGE_JOIN_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_STAGE_JOIN_ACK arg)
        {
        }

        public Boolean Compare(SBC_STAGE_JOIN_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Only Protocol.Write adds anything to the packet, because the static Write below is
            // empty.
            SBC_STAGE_JOIN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_STAGE_JOIN_ACK obj = this;
            SBC_STAGE_JOIN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_STAGE_JOIN_ACK arg)
        {
        }

        public static void Read(Packet packet, ref SBC_STAGE_JOIN_ACK arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Null until Init runs; Instance() returns it unchanged, with no lazy creation.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 56 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)56, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_STAGE_JOIN_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_STAGE_JOIN_ACK();
            }
        }
    }
}
