/*
 * Defines a battle-group reply message with eight fields, registered with ProtocolBroker as
 * "ProtocolBattle" id 39 through its nested Factory. The fields are a byte flag, two tick values,
 * three plunderable amounts, an attacker nickname and an attacker level. Factory.Init has to run
 * before CreateInstance or factoryObject, since both rely on Factory.selfInstance. Init, CopyFrom,
 * Compare, Write and Read all walk the same eight fields in the same order. The static Write and
 * Read define the wire layout, so adding or moving a field means changing both together; otherwise
 * a reader takes bytes meant for one field as another.
 */
using System;
using ReaL;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class SBC_CHECK_EXIST_PLAYING_GAME_ACK : Protocol 
    {
        public byte	m_bExisted;
        public Int32	m_nTickTime;
        public Int32	m_nPlunderableGold;
        public Int32	m_nPlunderableManaStone;
        public Int32	m_nPlunderableSoul;
        /// <summary>
        /// Starts as string.Empty rather than null, and Init restores that value, so a fresh or
        /// reset message never holds a null nickname.
        /// </summary>
        public String	m_szAttackerNick = string.Empty;
        public Int16	m_nAttackerLevel;
        public Int32	m_nNeedToCurrentTicktime;

        public SBC_CHECK_EXIST_PLAYING_GAME_ACK()
        {
        }

        public static SBC_CHECK_EXIST_PLAYING_GAME_ACK CreateInstance()
        {
            return (SBC_CHECK_EXIST_PLAYING_GAME_ACK)SBC_CHECK_EXIST_PLAYING_GAME_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new SBC_CHECK_EXIST_PLAYING_GAME_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK";
        }

        public override void Init()
        {
            SBC_CHECK_EXIST_PLAYING_GAME_ACK.Init(this);
        }

        public static void Init(SBC_CHECK_EXIST_PLAYING_GAME_ACK self)
        {
            self.m_bExisted = 0;
            self.m_nTickTime = 0;
            self.m_nPlunderableGold = 0;
            self.m_nPlunderableManaStone = 0;
            self.m_nPlunderableSoul = 0;
            self.m_szAttackerNick = string.Empty;
            self.m_nAttackerLevel = 0;
            self.m_nNeedToCurrentTicktime = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return SBC_CHECK_EXIST_PLAYING_GAME_ACK.Factory.Instance();
        }

        public void CopyFrom(SBC_CHECK_EXIST_PLAYING_GAME_ACK arg)
        {
            this.m_bExisted = arg.m_bExisted;
            this.m_nTickTime = arg.m_nTickTime;
            this.m_nPlunderableGold = arg.m_nPlunderableGold;
            this.m_nPlunderableManaStone = arg.m_nPlunderableManaStone;
            this.m_nPlunderableSoul = arg.m_nPlunderableSoul;
            // Copies the string reference. .NET strings are immutable, so later reassigning arg's
            // nickname leaves this copy unchanged.
            this.m_szAttackerNick = arg.m_szAttackerNick;
            this.m_nAttackerLevel = arg.m_nAttackerLevel;
            this.m_nNeedToCurrentTicktime = arg.m_nNeedToCurrentTicktime;
        }

        public Boolean Compare(SBC_CHECK_EXIST_PLAYING_GAME_ACK arg)
        {
            Boolean bResult = true;
            // The &= form evaluates every comparison even after one fails. If only m_nTickTime
            // differs (100 against 120), bResult turns false at this line and stays false to the
            // end.
            bResult &= this.m_bExisted == arg.m_bExisted;
            bResult &= this.m_nTickTime == arg.m_nTickTime;
            bResult &= this.m_nPlunderableGold == arg.m_nPlunderableGold;
            bResult &= this.m_nPlunderableManaStone == arg.m_nPlunderableManaStone;
            bResult &= this.m_nPlunderableSoul == arg.m_nPlunderableSoul;
            // String == compares text, so two separately read nicknames with equal contents match.
            // A null nickname never equals string.Empty.
            bResult &= this.m_szAttackerNick == arg.m_szAttackerNick;
            bResult &= this.m_nAttackerLevel == arg.m_nAttackerLevel;
            bResult &= this.m_nNeedToCurrentTicktime == arg.m_nNeedToCurrentTicktime;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The shared Protocol.Write(packet, this) runs first, so the eight fields follow
            // whatever it writes.
            Protocol.Write(packet, this);
            SBC_CHECK_EXIST_PLAYING_GAME_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The value of this is copied to a local because this cannot be passed by ref in a
            // class. Read fills the same object through that local.
            SBC_CHECK_EXIST_PLAYING_GAME_ACK obj = this;
            SBC_CHECK_EXIST_PLAYING_GAME_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SBC_CHECK_EXIST_PLAYING_GAME_ACK arg)
        {
            // This order is the wire layout, from the flag first to m_nNeedToCurrentTicktime last.
            Protocol.Write(packet, arg.m_bExisted);
            Protocol.Write(packet, arg.m_nTickTime);
            Protocol.Write(packet, arg.m_nPlunderableGold);
            Protocol.Write(packet, arg.m_nPlunderableManaStone);
            Protocol.Write(packet, arg.m_nPlunderableSoul);
            Protocol.Write(packet, arg.m_szAttackerNick);
            Protocol.Write(packet, arg.m_nAttackerLevel);
            Protocol.Write(packet, arg.m_nNeedToCurrentTicktime);
        }

        public static void Read(Packet packet, ref SBC_CHECK_EXIST_PLAYING_GAME_ACK arg)
        {
            // Reads in exactly Write's order. Reordering only one side shifts every later field.
            Protocol.Read(packet, ref arg.m_bExisted);
            Protocol.Read(packet, ref arg.m_nTickTime);
            Protocol.Read(packet, ref arg.m_nPlunderableGold);
            Protocol.Read(packet, ref arg.m_nPlunderableManaStone);
            Protocol.Read(packet, ref arg.m_nPlunderableSoul);
            Protocol.Read(packet, ref arg.m_szAttackerNick);
            Protocol.Read(packet, ref arg.m_nAttackerLevel);
            Protocol.Read(packet, ref arg.m_nNeedToCurrentTicktime);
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
                // Id 39 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)39, new Factory());
            }

            /// <summary>
            /// Returns null until Init has stored the registered factory.
            /// </summary>
            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.SBC_CHECK_EXIST_PLAYING_GAME_ACK";
            }

            public override Protocol Create()
            {
                return new SBC_CHECK_EXIST_PLAYING_GAME_ACK();
            }
        }
    }
}
