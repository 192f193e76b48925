/*
 * Carries four user-info structures in one message and moves them to and from a Packet in a fixed
 * order. A nested Factory registers with ProtocolBroker under the "ProtocolAuth" family.
 * CreateInstance and factoryObject both go through the instance that registration stores, so
 * Factory.Init must run before either is used. WritePacket writes the Protocol part and then the
 * four structures, and ReadPacket reads the four structures back in the same order. Init, CopyFrom
 * and Compare each delegate to the matching method on every structure.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_USER_REGISTER_ACK : Protocol 
    {
        /// <summary>
        /// The four structures are created with their owner, so Init, CopyFrom and Write can call
        /// into them without null checks; Write and Read, not this declaration order, fix the wire
        /// order.
        /// </summary>
        public UserBaseInfo	m_UserBase = new UserBaseInfo();
        public UserDataInfo	m_UserData = new UserDataInfo();
        public UserCommunityInfo	m_UserCommunity = new UserCommunityInfo();
        public UserHeroTeamInfo	m_UserHeroTeam = new UserHeroTeamInfo();

        public GSC_USER_REGISTER_ACK()
        {
        }

        public static GSC_USER_REGISTER_ACK CreateInstance()
        {
            return (GSC_USER_REGISTER_ACK)GSC_USER_REGISTER_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_USER_REGISTER_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.GSC_USER_REGISTER_ACK";
        }

        public override void Init()
        {
            GSC_USER_REGISTER_ACK.Init(this);
        }

        public static void Init(GSC_USER_REGISTER_ACK self)
        {
            self.m_UserBase.Init();
            self.m_UserData.Init();
            self.m_UserCommunity.Init();
            self.m_UserHeroTeam.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_USER_REGISTER_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_USER_REGISTER_ACK arg)
        {
            this.m_UserBase.CopyFrom((UserBaseInfo)arg.m_UserBase);
            this.m_UserData.CopyFrom((UserDataInfo)arg.m_UserData);
            this.m_UserCommunity.CopyFrom((UserCommunityInfo)arg.m_UserCommunity);
            this.m_UserHeroTeam.CopyFrom((UserHeroTeamInfo)arg.m_UserHeroTeam);
        }

        /// <summary>
        /// Uses &amp;= rather than &amp;&amp; so every structure's Compare runs even after one has
        /// failed; the result is true only when all four match.
        /// </summary>
        public Boolean Compare(GSC_USER_REGISTER_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_UserBase.Compare((UserBaseInfo)arg.m_UserBase);
            bResult &= this.m_UserData.Compare((UserDataInfo)arg.m_UserData);
            bResult &= this.m_UserCommunity.Compare((UserCommunityInfo)arg.m_UserCommunity);
            bResult &= this.m_UserHeroTeam.Compare((UserHeroTeamInfo)arg.m_UserHeroTeam);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_USER_REGISTER_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref inside a class, so the reference goes through a local
            // before Read fills the fields.
            GSC_USER_REGISTER_ACK obj = this;
            GSC_USER_REGISTER_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_USER_REGISTER_ACK arg)
        {
            UserBaseInfo.Write(packet, (UserBaseInfo)arg.m_UserBase);
            UserDataInfo.Write(packet, (UserDataInfo)arg.m_UserData);
            UserCommunityInfo.Write(packet, (UserCommunityInfo)arg.m_UserCommunity);
            UserHeroTeamInfo.Write(packet, (UserHeroTeamInfo)arg.m_UserHeroTeam);
        }

        /// <summary>
        /// Must read the structures in exactly the order Write emits them: base, data, community,
        /// hero team. The ref arguments let each structure's Read replace the field's instance.
        /// </summary>
        public static void Read(Packet packet, ref GSC_USER_REGISTER_ACK arg)
        {
            UserBaseInfo.Read(packet, ref arg.m_UserBase);
            UserDataInfo.Read(packet, ref arg.m_UserData);
            UserCommunityInfo.Read(packet, ref arg.m_UserCommunity);
            UserHeroTeamInfo.Read(packet, ref arg.m_UserHeroTeam);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores whatever registProtocolFactory returns, cast to Factory. Until this runs,
            /// selfInstance stays null and CreateInstance throws a NullReferenceException on its
            /// getProtocol call.
            /// </summary>
            public static void Init()
            {
                // Id 7 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)7, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_USER_REGISTER_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_USER_REGISTER_ACK();
            }
        }
    }
}
