/*
 * Carries an Int64, a byte and a WD_Define.TEAM_SLOT_TYPE value, and registers the type with
 * ProtocolBroker as id 15 of group "ProtocolHero" through the nested Factory. WritePacket emits
 * the base Protocol part and then the three fields in declaration order. ReadPacket reads them
 * back in that same order onto the current instance. The enum travels as a char, so Write and Read
 * must keep that cast. Factory.Init must run before CreateInstance or factoryObject.
 */
using System;
using ReaL;

namespace WD_ProtocolHero
{
    [System.Serializable]
    public class CGS_REGISTER_TEAM_SLOT_REQ : Protocol 
    {
        public Int64	m_nHeroIdentity;
        public byte	m_byTeamIndex;
        /// <summary>
        /// Init sets it to TST_LEADER, not to 0, so a reset instance carries that member.
        /// </summary>
        public WD_Define.TEAM_SLOT_TYPE	m_eSlotType;

        public CGS_REGISTER_TEAM_SLOT_REQ()
        {
        }

        public static CGS_REGISTER_TEAM_SLOT_REQ CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has stored selfInstance.
            return (CGS_REGISTER_TEAM_SLOT_REQ)CGS_REGISTER_TEAM_SLOT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_REGISTER_TEAM_SLOT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ";
        }

        public override void Init()
        {
            CGS_REGISTER_TEAM_SLOT_REQ.Init(this);
        }

        public static void Init(CGS_REGISTER_TEAM_SLOT_REQ self)
        {
            self.m_nHeroIdentity = 0;
            self.m_byTeamIndex = 0;
            self.m_eSlotType = WD_Define.TEAM_SLOT_TYPE.TST_LEADER;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_REGISTER_TEAM_SLOT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_REGISTER_TEAM_SLOT_REQ arg)
        {
            this.m_nHeroIdentity = arg.m_nHeroIdentity;
            this.m_byTeamIndex = arg.m_byTeamIndex;
            this.m_eSlotType = arg.m_eSlotType;
        }

        public Boolean Compare(CGS_REGISTER_TEAM_SLOT_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nHeroIdentity == arg.m_nHeroIdentity;
            bResult &= this.m_byTeamIndex == arg.m_byTeamIndex;
            // Each &= folds in one field, so a single mismatch makes the result false. A null arg
            // throws NullReferenceException.
            bResult &= this.m_eSlotType == arg.m_eSlotType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_REGISTER_TEAM_SLOT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_REGISTER_TEAM_SLOT_REQ obj = this;
            // The fields are assigned through obj, which refers to this, so this object is filled.
            CGS_REGISTER_TEAM_SLOT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_REGISTER_TEAM_SLOT_REQ arg)
        {
            Protocol.Write(packet, arg.m_nHeroIdentity);
            Protocol.Write(packet, arg.m_byTeamIndex);
            // The enum is cast to char, which is 16 bits. If its underlying type is wider, values
            // wrap: 65537 becomes 1.
            Protocol.Write(packet, (char)arg.m_eSlotType);
        }

        public static void Read(Packet packet, ref CGS_REGISTER_TEAM_SLOT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nHeroIdentity);
            Protocol.Read(packet, ref arg.m_byTeamIndex);
            char tempValue1 = '\0';
            // The char is cast straight back to the enum with no range check, so any 16-bit value
            // read becomes a TEAM_SLOT_TYPE, even one that matches no named member.
            Protocol.Read(packet, ref tempValue1); arg.m_eSlotType = (WD_Define.TEAM_SLOT_TYPE)tempValue1;
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers as id 15 in "ProtocolHero". selfInstance stays null until this runs.
            /// </summary>
            public static void Init()
            {
                // Id 15 in "ProtocolHero".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (int)15, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolHero.CGS_REGISTER_TEAM_SLOT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_REGISTER_TEAM_SLOT_REQ();
            }
        }
    }
}
