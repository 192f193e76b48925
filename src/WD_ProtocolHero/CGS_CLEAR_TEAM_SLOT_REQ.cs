/*
 * Carries one Int64, m_nHeroIdentity, and registers the type with ProtocolBroker as id 18 of group
 * "ProtocolHero" through the nested Factory. WritePacket writes the base Protocol part and then
 * the Int64. ReadPacket reads the Int64 into the instance it is called on. CreateInstance and
 * factoryObject both depend on Factory.Init having stored selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolHero
{
    [System.Serializable]
    public class CGS_CLEAR_TEAM_SLOT_REQ : Protocol 
    {
        /// <summary>
        /// Init sets it to 0. It is the single field that is serialised, copied and compared.
        /// </summary>
        public Int64	m_nHeroIdentity;

        public CGS_CLEAR_TEAM_SLOT_REQ()
        {
        }

        public static CGS_CLEAR_TEAM_SLOT_REQ CreateInstance()
        {
            // Throws NullReferenceException if called before Factory.Init.
            return (CGS_CLEAR_TEAM_SLOT_REQ)CGS_CLEAR_TEAM_SLOT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints on every call. Factory.Create builds the object without printing.
            Console.Write("ProtocolCreate");
            return new CGS_CLEAR_TEAM_SLOT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ";
        }

        public override void Init()
        {
            CGS_CLEAR_TEAM_SLOT_REQ.Init(this);
        }

        public static void Init(CGS_CLEAR_TEAM_SLOT_REQ self)
        {
            self.m_nHeroIdentity = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CLEAR_TEAM_SLOT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CLEAR_TEAM_SLOT_REQ arg)
        {
            this.m_nHeroIdentity = arg.m_nHeroIdentity;
        }

        public Boolean Compare(CGS_CLEAR_TEAM_SLOT_REQ arg)
        {
            Boolean bResult = true;
            // True only for equal Int64 values. A null arg throws NullReferenceException.
            bResult &= this.m_nHeroIdentity == arg.m_nHeroIdentity;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part is written before m_nHeroIdentity.
            Protocol.Write(packet, this);
            CGS_CLEAR_TEAM_SLOT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CLEAR_TEAM_SLOT_REQ obj = this;
            // The value is assigned through obj, which refers to this, so this is updated.
            CGS_CLEAR_TEAM_SLOT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CLEAR_TEAM_SLOT_REQ arg)
        {
            // Write and Read both use Int64, so the field takes eight bytes' worth of Int64 on
            // each side.
            Protocol.Write(packet, arg.m_nHeroIdentity);
        }

        public static void Read(Packet packet, ref CGS_CLEAR_TEAM_SLOT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nHeroIdentity);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers as id 18 in "ProtocolHero". Instance() returns null until this has run.
            /// </summary>
            public static void Init()
            {
                // Id 18 in "ProtocolHero".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (int)18, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolHero.CGS_CLEAR_TEAM_SLOT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CLEAR_TEAM_SLOT_REQ();
            }
        }
    }
}
