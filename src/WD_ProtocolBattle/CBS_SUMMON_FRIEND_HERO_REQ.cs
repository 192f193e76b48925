/*
 * Bundles an Int32 m_nFriendIdentity, a byte m_byDBIndex and a NetFloatPos position into one
 * battle-group message. Reset, copy, comparison and serialisation go through the fields in that
 * order. The position is handled by NetFloatPos's own Init, CopyFrom, Compare, Write and Read. The
 * nested Factory registers with ProtocolBroker, and CreateInstance and factoryObject depend on
 * Factory.Init having stored it.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolBattle
{
    [System.Serializable]
    public class CBS_SUMMON_FRIEND_HERO_REQ : Protocol 
    {
        public Int32	m_nFriendIdentity;
        /// <summary>
        /// Because the field is a byte, only indices 0..255 fit. An int above that needs an
        /// explicit cast and wraps, e.g. 260 becomes 4.
        /// </summary>
        public byte	m_byDBIndex;
        /// <summary>
        /// Allocated with the message. Init and CopyFrom work on this instance, while
        /// NetFloatPos.Read receives the field by ref and may replace it.
        /// </summary>
        public NetFloatPos	m_kPos = new NetFloatPos();

        public CBS_SUMMON_FRIEND_HERO_REQ()
        {
        }

        public static CBS_SUMMON_FRIEND_HERO_REQ CreateInstance()
        {
            return (CBS_SUMMON_FRIEND_HERO_REQ)CBS_SUMMON_FRIEND_HERO_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CBS_SUMMON_FRIEND_HERO_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ";
        }

        public override void Init()
        {
            CBS_SUMMON_FRIEND_HERO_REQ.Init(this);
        }

        public static void Init(CBS_SUMMON_FRIEND_HERO_REQ self)
        {
            self.m_nFriendIdentity = 0;
            self.m_byDBIndex = 0;
            self.m_kPos.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CBS_SUMMON_FRIEND_HERO_REQ.Factory.Instance();
        }

        public void CopyFrom(CBS_SUMMON_FRIEND_HERO_REQ arg)
        {
            this.m_nFriendIdentity = arg.m_nFriendIdentity;
            this.m_byDBIndex = arg.m_byDBIndex;
            this.m_kPos.CopyFrom((NetFloatPos)arg.m_kPos);
        }

        public Boolean Compare(CBS_SUMMON_FRIEND_HERO_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nFriendIdentity == arg.m_nFriendIdentity;
            bResult &= this.m_byDBIndex == arg.m_byDBIndex;
            // Position equality is whatever NetFloatPos.Compare decides. Because of &=, all three
            // checks are still evaluated before returning.
            bResult &= this.m_kPos.Compare((NetFloatPos)arg.m_kPos);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CBS_SUMMON_FRIEND_HERO_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CBS_SUMMON_FRIEND_HERO_REQ obj = this;
            CBS_SUMMON_FRIEND_HERO_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CBS_SUMMON_FRIEND_HERO_REQ arg)
        {
            // The wire order is identity, then index byte, then position. Read mirrors it line for
            // line.
            Protocol.Write(packet, arg.m_nFriendIdentity);
            Protocol.Write(packet, arg.m_byDBIndex);
            NetFloatPos.Write(packet, (NetFloatPos)arg.m_kPos);
        }

        public static void Read(Packet packet, ref CBS_SUMMON_FRIEND_HERO_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nFriendIdentity);
            Protocol.Read(packet, ref arg.m_byDBIndex);
            NetFloatPos.Read(packet, ref arg.m_kPos);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers a fresh Factory and stores ProtocolBroker's result, cast to Factory. The
            /// cast throws if the broker returns some other factory type.
            /// </summary>
            public static void Init()
            {
                // Id 61 in "ProtocolBattle".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolBattle", (int)61, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolBattle.CBS_SUMMON_FRIEND_HERO_REQ";
            }

            public override Protocol Create()
            {
                return new CBS_SUMMON_FRIEND_HERO_REQ();
            }
        }
    }
}
