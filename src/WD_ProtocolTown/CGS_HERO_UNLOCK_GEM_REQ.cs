/*
 * Carries a request that names a hero by a 64-bit identity and a one-byte slot index, and moves it
 * between objects and packets. Callers get an instance from CreateInstance, which asks the
 * registered Factory for a protocol, so Factory.Init must run first to fill selfInstance.
 * WritePacket writes the base Protocol data and then the two fields. ReadPacket fills the two
 * fields back in the same order. Init sets both fields to zero, and CopyFrom and Compare work
 * field by field.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_HERO_UNLOCK_GEM_REQ : Protocol 
    {
        public Int64	m_nHeroIdentity;
        /// <summary>
        /// A single byte, so slot indexes run from 0 to 255.
        /// </summary>
        public byte	m_bySlotIndex;

        public CGS_HERO_UNLOCK_GEM_REQ()
        {
        }

        public static CGS_HERO_UNLOCK_GEM_REQ CreateInstance()
        {
            // Factory.Instance() stays null until Factory.Init has run, so a call before that
            // throws NullReferenceException. The cast expects the factory to hand back this
            // message type.
            return (CGS_HERO_UNLOCK_GEM_REQ)CGS_HERO_UNLOCK_GEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This logs to the console on every call. Factory.Create builds the same type without
            // logging.
            Console.Write("ProtocolCreate");
            return new CGS_HERO_UNLOCK_GEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ";
        }

        public override void Init()
        {
            CGS_HERO_UNLOCK_GEM_REQ.Init(this);
        }

        public static void Init(CGS_HERO_UNLOCK_GEM_REQ self)
        {
            self.m_nHeroIdentity = 0;
            self.m_bySlotIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_HERO_UNLOCK_GEM_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_HERO_UNLOCK_GEM_REQ arg)
        {
            this.m_nHeroIdentity = arg.m_nHeroIdentity;
            this.m_bySlotIndex = arg.m_bySlotIndex;
        }

        public Boolean Compare(CGS_HERO_UNLOCK_GEM_REQ arg)
        {
            // The code uses &= rather than returning early, so every field is checked. For
            // example, identities 7 and 7 with slots 1 and 2 give true & false, which is false.
            Boolean bResult = true;
            bResult &= this.m_nHeroIdentity == arg.m_nHeroIdentity;
            bResult &= this.m_bySlotIndex == arg.m_bySlotIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data goes first, then this class's own fields.
            Protocol.Write(packet, this);
            CGS_HERO_UNLOCK_GEM_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_HERO_UNLOCK_GEM_REQ obj = this;
            // obj refers to this, so the values read through the ref land on this instance.
            CGS_HERO_UNLOCK_GEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_HERO_UNLOCK_GEM_REQ arg)
        {
            Protocol.Write(packet, arg.m_nHeroIdentity);
            Protocol.Write(packet, arg.m_bySlotIndex);
        }

        public static void Read(Packet packet, ref CGS_HERO_UNLOCK_GEM_REQ arg)
        {
            // These reads must stay in the same order as the writes in Write above, because the
            // fields are read by position and carry no names.
            Protocol.Read(packet, ref arg.m_nHeroIdentity);
            Protocol.Read(packet, ref arg.m_bySlotIndex);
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
                // Id 114 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)114, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_HERO_UNLOCK_GEM_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_HERO_UNLOCK_GEM_REQ();
            }
        }
    }
}
