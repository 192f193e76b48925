/*
 * Defines a request message with one Int32 m_QuestIndex and a nested factory that registers the
 * type with ProtocolBroker. The static selfInstance is set only by Factory.Init, and
 * CreateInstance and factoryObject read it, so Init must come first. WritePacket puts the base
 * Protocol part and then the index into the packet. ReadPacket sends this through the static Read,
 * which sets the index in place.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_REWARD_QUEST_REQ : Protocol 
    {
        /// <summary>
        /// The static Write sends this as a single Int32 and Read restores it. Init and CopyFrom
        /// are the only other places in this type that assign it.
        /// </summary>
        public Int32	m_QuestIndex;

        public CGS_REWARD_QUEST_REQ()
        {
        }

        public static CGS_REWARD_QUEST_REQ CreateInstance()
        {
            return (CGS_REWARD_QUEST_REQ)CGS_REWARD_QUEST_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_REWARD_QUEST_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_REWARD_QUEST_REQ";
        }

        public override void Init()
        {
            CGS_REWARD_QUEST_REQ.Init(this);
        }

        public static void Init(CGS_REWARD_QUEST_REQ self)
        {
            self.m_QuestIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_REWARD_QUEST_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_REWARD_QUEST_REQ arg)
        {
            this.m_QuestIndex = arg.m_QuestIndex;
        }

        /// <summary>
        /// &amp;= combines per-field results, so adding a field means adding one more line here. A
        /// null arg throws NullReferenceException.
        /// </summary>
        public Boolean Compare(CGS_REWARD_QUEST_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_QuestIndex == arg.m_QuestIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_REWARD_QUEST_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_REWARD_QUEST_REQ obj = this;
            CGS_REWARD_QUEST_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_REWARD_QUEST_REQ arg)
        {
            Protocol.Write(packet, arg.m_QuestIndex);
        }

        /// <summary>
        /// Must mirror Write field for field; here that is just the one index.
        /// </summary>
        public static void Read(Packet packet, ref CGS_REWARD_QUEST_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_QuestIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Each call creates and registers a new Factory, and selfInstance holds only the
            /// latest value the broker hands back.
            /// </summary>
            public static void Init()
            {
                // Id 77 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)77, new Factory());
            }

            /// <summary>
            /// Returns null until Init has run, and callers here do not check for that.
            /// </summary>
            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_REWARD_QUEST_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_REWARD_QUEST_REQ();
            }
        }
    }
}
