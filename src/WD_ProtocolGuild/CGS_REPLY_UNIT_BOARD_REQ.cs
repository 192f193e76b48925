/*
 * Defines a request carrying a message sequence number and a GuildSupportUnitList, with a nested
 * factory that registers the type with ProtocolBroker in the "ProtocolGuild" group. Packets are
 * laid out as the base Protocol part, then m_nMsgSeq, then the list, and Read takes the fields
 * back in that same order. The list object is created with the message and reused: Init and
 * CopyFrom act on it in place instead of replacing it. Factory.Init has to run before
 * CreateInstance or factoryObject, which use its stored instance.
 */
using System;
using ReaL;
using WD_GuildStruct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_REPLY_UNIT_BOARD_REQ : Protocol 
    {
        public Int32	m_nMsgSeq;
        /// <summary>
        /// Created together with the message so that Init, CopyFrom and Compare have an object to
        /// call into.
        /// </summary>
        public GuildSupportUnitList	m_kList = new GuildSupportUnitList();

        public CGS_REPLY_UNIT_BOARD_REQ()
        {
        }

        public static CGS_REPLY_UNIT_BOARD_REQ CreateInstance()
        {
            return (CGS_REPLY_UNIT_BOARD_REQ)CGS_REPLY_UNIT_BOARD_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_REPLY_UNIT_BOARD_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ";
        }

        public override void Init()
        {
            CGS_REPLY_UNIT_BOARD_REQ.Init(this);
        }

        public static void Init(CGS_REPLY_UNIT_BOARD_REQ self)
        {
            // Resets the sequence to 0 and clears the existing list through its own Init, keeping
            // the same list object.
            self.m_nMsgSeq = 0;
            self.m_kList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_REPLY_UNIT_BOARD_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_REPLY_UNIT_BOARD_REQ arg)
        {
            this.m_nMsgSeq = arg.m_nMsgSeq;
            // Hands the copy to the list's own CopyFrom instead of taking over arg's list object.
            this.m_kList.CopyFrom((GuildSupportUnitList)arg.m_kList);
        }

        public Boolean Compare(CGS_REPLY_UNIT_BOARD_REQ arg)
        {
            Boolean bResult = true;
            // The &= operator does not short-circuit, so the list comparison runs even when the
            // sequence numbers already differ. The result is true only if both match.
            bResult &= this.m_nMsgSeq == arg.m_nMsgSeq;
            bResult &= this.m_kList.Compare((GuildSupportUnitList)arg.m_kList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_REPLY_UNIT_BOARD_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_REPLY_UNIT_BOARD_REQ obj = this;
            CGS_REPLY_UNIT_BOARD_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_REPLY_UNIT_BOARD_REQ arg)
        {
            // This order fixes the packet layout. For m_nMsgSeq 7, the Int32 7 is written first
            // and then the list, and Read must keep the same order.
            Protocol.Write(packet, arg.m_nMsgSeq);
            GuildSupportUnitList.Write(packet, (GuildSupportUnitList)arg.m_kList);
        }

        public static void Read(Packet packet, ref CGS_REPLY_UNIT_BOARD_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nMsgSeq);
            // The list field is passed by ref, so GuildSupportUnitList.Read may fill the existing
            // list or put a new one in the field.
            GuildSupportUnitList.Read(packet, ref arg.m_kList);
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
                // Id 55 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)55, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_REPLY_UNIT_BOARD_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_REPLY_UNIT_BOARD_REQ();
            }
        }
    }
}
