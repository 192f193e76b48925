/*
 * Serializes a fully populated invasion message into the exact bytes a socket sends, feeds those
 * bytes back through a PacketBuffer in pieces, and rebuilds the message through ProtocolBroker to
 * check it is unchanged. Frame is the shared encoder and ReadInTwoPieces the shared decoder; each
 * test combines them with a different input: a whole message, an unregistered key followed by a
 * valid frame, and encrypted and plain frames. Encryption is process-wide state on Packet, so the
 * encryption test resets it in a finally block.
 */
using System;
using System.Text;
using ReaL;
using WD_ProtocolBattle;
using WD_Struct;
using Xunit;

namespace Game.Tests
{
    public class NetCoreTests
    {
        public NetCoreTests()
        {
            // The sockets run the Init lists more than once; registering twice must keep working.
            SBC_INVASION_NTF.Factory.Init();
            SBC_INVASION_NTF.Factory.Init();
            // The NAK factory is needed because the unknown-key test decodes a NAK through
            // ProtocolBroker.
            SBC_INVASION_NAK.Factory.Init();
        }

        /// <summary>
        /// The values cover edge cases: a nickname mixing Korean and Latin text, negative gold and
        /// points, a key above 32 bits (1L &lt;&lt; 40 = 1099511627776), int.MaxValue, a negative
        /// float, and nested lists. The second hero is default-constructed, so empty nested lists
        /// must round-trip too.
        /// </summary>
        static SBC_INVASION_NTF MakeInvasion()
        {
            SBC_INVASION_NTF kNtf = SBC_INVASION_NTF.CreateInstance();
            kNtf.m_nTag = 4711;
            kNtf.m_AttackerInfo.m_nIdentity = 7;
            kNtf.m_AttackerInfo.m_szUserNick = "공격자 Attacker";
            kNtf.m_AttackerInfo.m_wLevel = 31;
            kNtf.m_AttackerInfo.m_byDBIndex = 2;
            kNtf.m_DefenderInfo.m_szUserNick = "Defender";
            kNtf.m_DefenderInfo.m_nUserGold = -5;

            HeroPlacementInfo kHero = new HeroPlacementInfo();
            kHero.m_nHeroUniqueKey = 1L << 40;
            kHero.m_nHeroIndex = 12;
            kHero.m_nHeroGrade = 200;
            kHero.m_kPos.m_fPosX = 1.5f;
            kHero.m_kPos.m_fPosY = -3.25f;
            kHero.m_kGemSlotList.elementVector.AddRange(new[] { 3, 0, 99 });
            kNtf.m_kDefenderHeroList.elementVector.Add(kHero);
            kNtf.m_kDefenderHeroList.elementVector.Add(new HeroPlacementInfo());

            BattleBuildingData kBuilding = new BattleBuildingData();
            kBuilding.m_nUniqueKey = 100;
            kBuilding.m_byState = 3;
            kBuilding.m_Pos.m_fPosX = 10f;
            kNtf.m_kBuildingList.elementVector.Add(kBuilding);

            BattleBunkerBuildingData kBunker = new BattleBunkerBuildingData();
            kBunker.m_nUniqueKey = 101;
            BunkerUnitInfo kUnit = new BunkerUnitInfo();
            kUnit.m_nUnitIndex = 5;
            kUnit.m_nUnitCount = 300;
            kBunker.m_BunkerUnits.elementVector.Add(kUnit);
            kNtf.m_kBunkerBDList.elementVector.Add(kBunker);

            BattleResourceBuildingData kResource = new BattleResourceBuildingData();
            kResource.m_nResourceAmount = 123456;
            kNtf.m_kResourceBDList.elementVector.Add(kResource);

            kNtf.m_nWinBattlePoint = 25;
            kNtf.m_nDefeatBattlePoint = -12;
            kNtf.m_nPlunderableGold = int.MaxValue;
            kNtf.m_IsBot = 1;
            kNtf.m_fBattleTick = 0.05f;
            return kNtf;
        }

        // The frame the socket sends for the message (MessageTests reads a stream of them too).
        internal static byte[] Frame(Protocol kProtocol)
        {
            // WritePacket serializes the message, and setValidPacket(true) comes before the size
            // and buffer are read. Only getPacketSize bytes are copied, so the returned array is
            // exactly one frame.
            Packet kPacket = new Packet();
            kProtocol.WritePacket(kPacket);
            kPacket.setValidPacket(true);
            byte[] kBytes = new byte[kPacket.getPacketSize()];
            Array.Copy(kPacket.getPacketBuffer(), kBytes, kBytes.Length);
            return kBytes;
        }

        /// <summary>
        /// Decodes a frame that arrives in two reads. For a 301-byte frame, 150 bytes go in first
        /// and 151 after. readPacket must report false while the frame is incomplete, true once it
        /// is whole, and false again because the buffer holds only that one frame.
        /// </summary>
        static SBC_INVASION_NTF ReadInTwoPieces(byte[] kFrame)
        {
            PacketBuffer kBuffer = new PacketBuffer();
            kBuffer.Init();
            Packet kPacket = new Packet();
            int nHalf = kFrame.Length / 2;
            kBuffer.addBuffer(kFrame, nHalf);
            Assert.False(kBuffer.readPacket(ref kPacket));

            byte[] kRest = new byte[kFrame.Length - nHalf];
            Array.Copy(kFrame, nHalf, kRest, 0, kRest.Length);
            kBuffer.addBuffer(kRest, kRest.Length);
            Assert.True(kBuffer.readPacket(ref kPacket));
            Assert.False(kBuffer.readPacket(ref kPacket));

            // IsType fails if the broker returns null or a different message type.
            return Assert.IsType<SBC_INVASION_NTF>(ProtocolBroker.createProtocol(kPacket));
        }

        [Fact]
        public void MessageSplitAcrossReadsComesBackWhole()
        {
            SBC_INVASION_NTF kSent = MakeInvasion();

            SBC_INVASION_NTF kReceived = ReadInTwoPieces(Frame(kSent));

            Assert.True(kSent.Compare(kReceived));
            Assert.Equal(4711, kReceived.m_nTag);
            // GetSize must predict the full frame length, since the frame is built and measured
            // separately.
            Assert.Equal(kSent.GetSize(), Frame(kSent).Length);
        }

        [Fact]
        public void UnknownKeyGivesNullAndTheStreamStaysInStep()
        {
            // Written by hand with the same leading fields a message writes: a group string and
            // two longs, then an int payload. 9999 is used as a key that no factory registered.
            Packet kUnknown = new Packet();
            Protocol.Write(kUnknown, "ProtocolBattle");
            Protocol.Write(kUnknown, 9999L);
            Protocol.Write(kUnknown, 0L);
            Protocol.Write(kUnknown, 42);
            kUnknown.setValidPacket(true);

            SBC_INVASION_NAK kNak = SBC_INVASION_NAK.CreateInstance();
            kNak.m_eResult = eNetResultBattle.eNetFailed_OverlapLogin;
            byte[] kNakFrame = Frame(kNak);

            PacketBuffer kBuffer = new PacketBuffer();
            // The unknown frame and the NAK frame share one buffer back to back. The second
            // readPacket only finds the NAK if the broker's null result still consumed exactly the
            // first frame.
            kBuffer.addBuffer(kUnknown.getPacketBuffer(), kUnknown.getPacketSize());
            kBuffer.addBuffer(kNakFrame, kNakFrame.Length);
            Packet kPacket = new Packet();

            Assert.True(kBuffer.readPacket(ref kPacket));
            Assert.Null(ProtocolBroker.createProtocol(kPacket));
            Assert.True(kBuffer.readPacket(ref kPacket));
            SBC_INVASION_NAK kRead = Assert.IsType<SBC_INVASION_NAK>(ProtocolBroker.createProtocol(kPacket));
            Assert.Equal(eNetResultBattle.eNetFailed_OverlapLogin, kRead.m_eResult);
        }

        [Fact]
        public void EncryptedFramesRoundTripAndPlainOnesStillRead()
        {
            SBC_INVASION_NTF kSent = MakeInvasion();
            // Encryption is turned off first, so kPlainFrame is plain whatever state earlier tests
            // left behind.
            Packet.SetEnableEncrypt(false);
            byte[] kPlainFrame = Frame(kSent);
            try
            {
                Packet.SetEncrypt(Packet.EncryptType.Encrypt_JW_v100, "ENCRYPT_KEY_PLACEHOLDER");
                Packet.SetEnableEncrypt(true);
                byte[] kEncryptedFrame = Frame(kSent);

                // The test expects the fifth byte of an encrypted frame to carry FLAG_ENCRYPTED.
                Assert.Equal(Packet.FLAG_ENCRYPTED, kEncryptedFrame[4]);
                // The group name that every message writes must not appear as readable text once
                // the frame is encrypted.
                Assert.DoesNotContain("ProtocolBattle", Encoding.ASCII.GetString(kEncryptedFrame));
                Assert.True(kSent.Compare(ReadInTwoPieces(kEncryptedFrame)));
                // Table files are written plain and read while the socket's encryption is on.
                Assert.True(kSent.Compare(ReadInTwoPieces(kPlainFrame)));

                // Replays and turn lists switch to Encrypt_None: frames go out plain again.
                Packet.SetEncrypt(Packet.EncryptType.Encrypt_None, "ENCRYPT_KEY_PLACEHOLDER");
                // Even with encryption enabled, Encrypt_None must produce byte-for-byte the same
                // frame as the plain one.
                Assert.Equal(kPlainFrame, Frame(kSent));
            }
            finally
            {
                // The key stays, so frames other tests encrypt meanwhile still read back.
                Packet.SetEnableEncrypt(false);
                Packet.SetEncrypt(Packet.EncryptType.Encrypt_JW_v100, "ENCRYPT_KEY_PLACEHOLDER");
            }
        }
    }
}
