/*
 * Defines the "ProtocolAuth" message with id 3, which bundles several user records from WD_Struct
 * with a one-byte nickname flag. Every method walks the same seven fields in the same order: base,
 * data, community, hero team, event, the flag, then tutorial. Init, CopyFrom and Compare call each
 * record's own method, and the static Write and Read do the same for packets. Adding a field
 * therefore means adding it to all of them at the matching position. Factory.Init must register
 * the factory before CreateInstance or factoryObject can be used.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_USER_LOGIN_ACK : Protocol 
    {
        /// <summary>
        /// Each record is created at declaration, so Init, CopyFrom, Compare and Write can call
        /// into it on a freshly built message without a null check.
        /// </summary>
        public UserBaseInfo	m_UserBase = new UserBaseInfo();
        public UserDataInfo	m_UserData = new UserDataInfo();
        public UserCommunityInfo	m_UserCommunity = new UserCommunityInfo();
        public UserHeroTeamInfo	m_UserHeroTeam = new UserHeroTeamInfo();
        public UserEventInfo	m_UserEventInfo = new UserEventInfo();
        /// <summary>
        /// Stored as a byte rather than a bool. Init sets it to 0, and Write and Read pass it
        /// through the byte overloads of Protocol.Write and Protocol.Read.
        /// </summary>
        public byte	m_IsCreatedNickName;
        public UserEventTutorialInfo	m_UserEventTutorial = new UserEventTutorialInfo();

        public GSC_USER_LOGIN_ACK()
        {
        }

        public static GSC_USER_LOGIN_ACK CreateInstance()
        {
            return (GSC_USER_LOGIN_ACK)GSC_USER_LOGIN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_USER_LOGIN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.GSC_USER_LOGIN_ACK";
        }

        public override void Init()
        {
            GSC_USER_LOGIN_ACK.Init(this);
        }

        public static void Init(GSC_USER_LOGIN_ACK self)
        {
            self.m_UserBase.Init();
            self.m_UserData.Init();
            self.m_UserCommunity.Init();
            self.m_UserHeroTeam.Init();
            self.m_UserEventInfo.Init();
            self.m_IsCreatedNickName = 0;
            self.m_UserEventTutorial.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_USER_LOGIN_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_USER_LOGIN_ACK arg)
        {
            // Calls CopyFrom on this message's own records instead of taking arg's references, so
            // the two messages keep separate record objects. What each record copies is up to its
            // own type.
            this.m_UserBase.CopyFrom((UserBaseInfo)arg.m_UserBase);
            this.m_UserData.CopyFrom((UserDataInfo)arg.m_UserData);
            this.m_UserCommunity.CopyFrom((UserCommunityInfo)arg.m_UserCommunity);
            this.m_UserHeroTeam.CopyFrom((UserHeroTeamInfo)arg.m_UserHeroTeam);
            this.m_UserEventInfo.CopyFrom((UserEventInfo)arg.m_UserEventInfo);
            this.m_IsCreatedNickName = arg.m_IsCreatedNickName;
            this.m_UserEventTutorial.CopyFrom((UserEventTutorialInfo)arg.m_UserEventTutorial);
        }

        public Boolean Compare(GSC_USER_LOGIN_ACK arg)
        {
            Boolean bResult = true;
            // &= keeps going after a mismatch, so every record's Compare runs. The result is true
            // only if all seven parts match.
            bResult &= this.m_UserBase.Compare((UserBaseInfo)arg.m_UserBase);
            bResult &= this.m_UserData.Compare((UserDataInfo)arg.m_UserData);
            bResult &= this.m_UserCommunity.Compare((UserCommunityInfo)arg.m_UserCommunity);
            bResult &= this.m_UserHeroTeam.Compare((UserHeroTeamInfo)arg.m_UserHeroTeam);
            bResult &= this.m_UserEventInfo.Compare((UserEventInfo)arg.m_UserEventInfo);
            bResult &= this.m_IsCreatedNickName == arg.m_IsCreatedNickName;
            bResult &= this.m_UserEventTutorial.Compare((UserEventTutorialInfo)arg.m_UserEventTutorial);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_USER_LOGIN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_USER_LOGIN_ACK obj = this;
            GSC_USER_LOGIN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_USER_LOGIN_ACK arg)
        {
            UserBaseInfo.Write(packet, (UserBaseInfo)arg.m_UserBase);
            UserDataInfo.Write(packet, (UserDataInfo)arg.m_UserData);
            UserCommunityInfo.Write(packet, (UserCommunityInfo)arg.m_UserCommunity);
            UserHeroTeamInfo.Write(packet, (UserHeroTeamInfo)arg.m_UserHeroTeam);
            UserEventInfo.Write(packet, (UserEventInfo)arg.m_UserEventInfo);
            // The flag sits between the event record and the tutorial record, and Read takes it at
            // the same point. Moving it on one side only would misalign the parts that follow.
            Protocol.Write(packet, arg.m_IsCreatedNickName);
            UserEventTutorialInfo.Write(packet, (UserEventTutorialInfo)arg.m_UserEventTutorial);
        }

        public static void Read(Packet packet, ref GSC_USER_LOGIN_ACK arg)
        {
            // Records are passed by ref, so each record's Read may fill the existing object or
            // replace the reference stored in this message.
            UserBaseInfo.Read(packet, ref arg.m_UserBase);
            UserDataInfo.Read(packet, ref arg.m_UserData);
            UserCommunityInfo.Read(packet, ref arg.m_UserCommunity);
            UserHeroTeamInfo.Read(packet, ref arg.m_UserHeroTeam);
            UserEventInfo.Read(packet, ref arg.m_UserEventInfo);
            Protocol.Read(packet, ref arg.m_IsCreatedNickName);
            UserEventTutorialInfo.Read(packet, ref arg.m_UserEventTutorial);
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
                // Id 3 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)3, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_USER_LOGIN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_USER_LOGIN_ACK();
            }
        }
    }
}
