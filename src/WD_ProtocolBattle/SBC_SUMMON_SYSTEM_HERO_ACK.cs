/*
 * Defines a battle message with no fields, registered as id 71 in the "ProtocolBattle" group, so
 * its arrival is its whole content. Factory.Init must run first, since CreateInstance and
 * factoryObject read Factory.selfInstance, which starts null. WritePacket emits only the base
 * Protocol part. The static Write and Read, Init and CopyFrom do nothing, and Compare always
 * returns true.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_SUMMON_SYSTEM_HERO_ACK : Protocol 
    {
        public SBC_SUMMON_SYSTEM_HERO_ACK()
        {
        }

        public static SBC_SUMMON_SYSTEM_HERO_ACK CreateInstance()
        {
            return (SBC_SUMMON_SYSTEM_HERO_ACK)SBC_SUMMON_SYSTEM_HERO_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints "ProtocolCreate" to standard output on each call; Factory.Create builds the
            // same object without printing.
            Console.Write("ProtocolCreate");
            return new SBC_SUMMON_SYSTEM_HERO_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK";
        }

        public override void Init()
        {
            SBC_SUMMON_SYSTEM_HERO_ACK.Init(this);
        }

        public static void Init(SBC_SUMMON_SYSTEM_HERO_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_SUMMON_SYSTEM_HERO_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_SUMMON_SYSTEM_HERO_ACK arg)
        {
        }

        /// <summary>
        /// Always true, since there are no fields to differ. A null argument gets the same result
        /// because it is never dereferenced.
        /// </summary>
        public Boolean Compare(SBC_SUMMON_SYSTEM_HERO_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base Protocol part reaches the packet, because the static Write adds
            // nothing. ReadPacket likewise consumes nothing.
            Protocol.Write(packet, this);
            SBC_SUMMON_SYSTEM_HERO_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SBC_SUMMON_SYSTEM_HERO_ACK obj = this;
            SBC_SUMMON_SYSTEM_HERO_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_SUMMON_SYSTEM_HERO_ACK arg)
        {
        }

        public static void Read(Packet packet, ref SBC_SUMMON_SYSTEM_HERO_ACK arg)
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
            /// Call once before any CreateInstance. Until then Instance returns null and
            /// CreateInstance throws NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 71 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)71, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_SUMMON_SYSTEM_HERO_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_SUMMON_SYSTEM_HERO_ACK();
            }
        }
    }
}
