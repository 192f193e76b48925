/*
 * Checks the protocol message layer, with the constructor running every Init list first. The first
 * test walks the top-level Protocol types in the assembly by reflection and checks that each one
 * with a registered factory makes exactly that type, names it by its full name and holds a
 * group/ID key no other type takes. The second test sends a login request, its reply and the
 * end-of-login push through one PacketBuffer into an AuthParser and compares what arrives with
 * what was sent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ReaL;
using WD_ProtocolAuth;
using WD_Struct;
using Xunit;

namespace Game.Tests
{
    public class MessageTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each Fact, so this registration runs
        /// before every test, not once per run.
        /// </summary>
        public MessageTests()
        {
            // What AsyncSocket and the other sockets run at start (some of them twice).
            ProtocolAuth_Init.Init();
            ProtocolSystem_Init.Init();
            ProtocolBattle_Init.Init();
            ProtocolTown_Init.Init();
            ProtocolCommunity_Init.Init();
            ProtocolShop_Init.Init();
            ProtocolGuild_Init.Init();
            ProtocolHero_Init.Init();
            ProtocolServerChat_Init.Init();
            ProtocolServerGuildEvent_Init.Init();
            ProtocolUDPServer_Init.Init();
            ProtocolLogin_Init.Init();
            WD_Struct_Init.Init();
            WD_GuildStruct_Init.Init();
            idlbase_Init.Init();
            ProtocolAuth_Init.Init();
        }

        [Fact]
        public void EveryRegisteredFactoryMakesItsOwnClassUnderItsOwnKey()
        {
            // Maps each group/ID key to the first type that claimed it, so a later claimer is
            // reported together with that first one.
            Dictionary<string, string> kKeys = new Dictionary<string, string>();
            List<string> kFaults = new List<string>();
            int nMessages = 0;
            foreach (Type kType in typeof(Protocol).Assembly.GetTypes())
            {
                // GetNestedType with a name alone finds only a public nested type; null skips the
                // type as having no factory.
                Type kFactoryType = kType.GetNestedType("Factory");
                // Table rows (TBL.*.X.Values) are nested and named after their table; the loader tests cover them.
                if (kType.IsAbstract || !typeof(Protocol).IsAssignableFrom(kType) || kFactoryType == null || kType.IsNested)
                    continue;
                // Only types in a namespace starting with WD_Protocol are counted toward the total
                // and faulted when unregistered; other Protocol types with no factory instance are
                // skipped silently.
                bool bMessage = kType.Namespace != null && kType.Namespace.StartsWith("WD_Protocol");
                // A Factory with no public selfInstance field makes GetField return null and
                // GetValue throw, failing the test; a null value is read as never registered.
                ProtocolFactory kFactory = (ProtocolFactory)kFactoryType.GetField("selfInstance").GetValue(null);
                if (kFactory == null)
                {
                    // A message no Init list registers cannot be read off the wire.
                    if (bMessage)
                        kFaults.Add(kType.FullName + " is registered by no Init list");
                    continue;
                }
                if (bMessage)
                    nMessages++;

                Protocol kMade = kFactory.getProtocol();
                // Type.EmptyTypes picks the public static parameterless CreateInstance; a type
                // lacking one gets null from GetMethod, and Invoke then throws.
                Protocol kInstance = (Protocol)kType.GetMethod("CreateInstance", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes).Invoke(null, null);
                if (kMade.GetType() != kType || kInstance.GetType() != kType)
                    kFaults.Add(kType.FullName + " factory makes " + kMade.GetType().FullName);
                if (kFactory.repository_id() != kType.FullName || kMade.repository_id() != kType.FullName)
                    kFaults.Add(kType.FullName + " is named " + kFactory.repository_id() + " / " + kMade.repository_id());

                // The key joins group and ID, so an ID may repeat across groups but not within
                // one.
                string szKey = kFactory.m_szGroup + "/" + kFactory.m_nID;
                string szOther;
                if (kKeys.TryGetValue(szKey, out szOther))
                    kFaults.Add(szKey + " taken by " + szOther + " and " + kType.FullName);
                else
                    kKeys.Add(szKey, kType.FullName);
            }

            Assert.Empty(kFaults);
            // The lengths of the message Init lists (Auth 37 ... UDPServer 14, Login 2) add up to 634.
            Assert.Equal(634, nMessages);
        }

        /// <summary>
        /// The user key 90000000001 and the identities 1L &lt;&lt; 33 and 1L &lt;&lt; 40 lie beyond
        /// the 32-bit range, and the nickname has non-ASCII characters, so the round trip changes
        /// them if long or text fields lose bits or bytes.
        /// </summary>
        static GSC_USER_LOGIN_ACK MakeLoginAck()
        {
            GSC_USER_LOGIN_ACK kAck = GSC_USER_LOGIN_ACK.CreateInstance();
            kAck.m_nTag = 1;
            kAck.m_UserBase.m_nUserDBKey = 90000000001L;
            kAck.m_UserBase.m_szUserID = "guest-7";
            kAck.m_UserBase.m_szUserNick = "용사 Hero";
            kAck.m_UserData.m_wLevel = 12;
            kAck.m_UserData.m_nGold = 4500;
            kAck.m_UserData.m_nLeaderHeroIdentity = 1L << 33;
            kAck.m_UserData.m_byTutorialStep = 9;
            kAck.m_UserData.m_nBuffIndex_2 = 3;
            kAck.m_UserData.m_nBuffRemainSec_2 = 600;
            kAck.m_UserData.m_eBDDeckType = (WD_Define.BUILDING_DECK_TYPE)1;
            kAck.m_UserCommunity.m_byAttendanceView = 1;
            kAck.m_UserCommunity.m_nStageKeyCount = 5;
            kAck.m_UserCommunity.m_kChatKey = "chat";
            HeroTeamInfo kTeam = new HeroTeamInfo();
            kTeam.m_byTeamIndex = 2;
            kTeam.m_kHeroList.elementVector.AddRange(new long[] { 11, 1L << 40 });
            kAck.m_UserHeroTeam.m_byAltarTeamIndex = 2;
            kAck.m_UserHeroTeam.m_kHeroTeamInfoList.elementVector.Add(kTeam);
            kAck.m_UserEventInfo.m_byMonthlyCount = 4;
            kAck.m_UserEventInfo.m_nRemainSurpriseTime = 3600;
            kAck.m_UserEventTutorial.m_kEventTutorialList.elementVector.AddRange(new[] { 101, 205 });
            kAck.m_IsCreatedNickName = 1;
            return kAck;
        }

        /// <summary>
        /// Adds each parsed message to the list passed as arg; the NAK and disconnect handlers add
        /// null instead, so either arriving fails the IsType checks below.
        /// </summary>
        class AuthParser : ProtocolAuth_Parser<List<Protocol>>
        {
            public override void ParseCGS_USER_LOGIN_REQ(CGS_USER_LOGIN_REQ protocol, List<Protocol> arg) { arg.Add(protocol); }
            public override void ParseGSC_USER_LOGIN_ACK(GSC_USER_LOGIN_ACK protocol, List<Protocol> arg) { arg.Add(protocol); }
            public override void ParseGSC_USER_LOGIN_NAK(GSC_USER_LOGIN_NAK protocol, List<Protocol> arg) { arg.Add(null); }
            public override void ParseGSC_USER_END_LOGIN_NTF(GSC_USER_END_LOGIN_NTF protocol, List<Protocol> arg) { arg.Add(protocol); }
            public override void ParseGSC_DISCONNECT_NTF(GSC_DISCONNECT_NTF protocol, List<Protocol> arg) { arg.Add(null); }
        }

        [Fact]
        public void LoginExchangeRoundTripsAndReachesItsParseMethods()
        {
            CGS_USER_LOGIN_REQ kReq = CGS_USER_LOGIN_REQ.CreateInstance();
            kReq.m_nTag = 1;
            kReq.eAccountType = WD_Define.ACCOUNT_TYPE.AT_STANDALONE;
            kReq.m_szPID = "guest-7";
            kReq.m_IsSimpleLogin = 1;
            GSC_USER_LOGIN_ACK kAck = MakeLoginAck();
            GSC_USER_END_LOGIN_NTF kEnd = GSC_USER_END_LOGIN_NTF.CreateInstance();

            // One stream, as the socket receives it: the request, its reply, then the push.
            PacketBuffer kBuffer = new PacketBuffer();
            foreach (Protocol kSent in new Protocol[] { kReq, kAck, kEnd })
            {
                byte[] kFrame = NetCoreTests.Frame(kSent);
                kBuffer.addBuffer(kFrame, kFrame.Length);
            }

            AuthParser kParser = new AuthParser();
            List<Protocol> kParsed = new List<Protocol>();
            Packet kPacket = new Packet();
            // readPacket refills the same kPacket on each call and returns false once the buffer
            // yields no further packet.
            while (kBuffer.readPacket(ref kPacket))
                Assert.True(kParser.ProtocolParse(ProtocolBroker.createProtocol(kPacket), kParsed));

            Assert.Equal(3, kParsed.Count);
            CGS_USER_LOGIN_REQ kReadReq = Assert.IsType<CGS_USER_LOGIN_REQ>(kParsed[0]);
            Assert.True(kReq.Compare(kReadReq));
            // The request never sets m_szGameToken, and the test expects it back as an empty
            // string, not null.
            Assert.Equal(string.Empty, kReadReq.m_szGameToken);

            GSC_USER_LOGIN_ACK kReadAck = Assert.IsType<GSC_USER_LOGIN_ACK>(kParsed[1]);
            Assert.True(kAck.Compare(kReadAck));
            // Besides Compare, single fields are checked directly, including a long past 32 bits
            // and an int list.
            Assert.Equal(1, kReadAck.m_nTag);
            Assert.Equal("용사 Hero", kReadAck.m_UserBase.m_szUserNick);
            Assert.Equal(1L << 40, kReadAck.m_UserHeroTeam.m_kHeroTeamInfoList.elementVector[0].m_kHeroList.elementVector[1]);
            Assert.Equal(new[] { 101, 205 }, kReadAck.m_UserEventTutorial.m_kEventTutorialList.elementVector);

            GSC_USER_END_LOGIN_NTF kReadEnd = Assert.IsType<GSC_USER_END_LOGIN_NTF>(kParsed[2]);
            Assert.Equal(0, kReadEnd.m_nTag);
        }
    }
}
