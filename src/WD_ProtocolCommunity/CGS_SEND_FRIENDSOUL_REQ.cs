/*
 * Defines a community message with an Int32 m_nFriendIdentity and a byte m_byDBIndex, registered
 * as id 30 in "ProtocolCommunity". CreateInstance and factoryObject both depend on
 * Factory.selfInstance, which is null until Factory.Init runs, so that call comes first.
 * WritePacket writes the base Protocol part and the two fields. ReadPacket loads the same two
 * fields, in the same order, into an existing object. Any new field must be added to Init,
 * CopyFrom, Compare, Write and Read alike.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_SEND_FRIENDSOUL_REQ : Protocol 
    {
        public Int32	m_nFriendIdentity;
        public byte	m_byDBIndex;

        public CGS_SEND_FRIENDSOUL_REQ()
        {
        }

        public static CGS_SEND_FRIENDSOUL_REQ CreateInstance()
        {
            // Obtains the object from the registered factory's getProtocol, not from new. Throws
            // NullReferenceException before Factory.Init has run.
            return (CGS_SEND_FRIENDSOUL_REQ)CGS_SEND_FRIENDSOUL_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_SEND_FRIENDSOUL_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ";
        }

        public override void Init()
        {
            // Delegates to the static Init so that the same reset can be applied to any instance.
            CGS_SEND_FRIENDSOUL_REQ.Init(this);
        }

        public static void Init(CGS_SEND_FRIENDSOUL_REQ self)
        {
            self.m_nFriendIdentity = 0;
            self.m_byDBIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_SEND_FRIENDSOUL_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_SEND_FRIENDSOUL_REQ arg)
        {
            this.m_nFriendIdentity = arg.m_nFriendIdentity;
            this.m_byDBIndex = arg.m_byDBIndex;
        }

        public Boolean Compare(CGS_SEND_FRIENDSOUL_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nFriendIdentity == arg.m_nFriendIdentity;
            bResult &= this.m_byDBIndex == arg.m_byDBIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_SEND_FRIENDSOUL_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_SEND_FRIENDSOUL_REQ obj = this;
            // Does not read the part that Protocol.Write(packet, this) put ahead of the fields, so
            // the packet must already be past it.
            CGS_SEND_FRIENDSOUL_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_SEND_FRIENDSOUL_REQ arg)
        {
            // Int32 first, byte second; Read must use the same order and types.
            Protocol.Write(packet, arg.m_nFriendIdentity);
            Protocol.Write(packet, arg.m_byDBIndex);
        }

        public static void Read(Packet packet, ref CGS_SEND_FRIENDSOUL_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nFriendIdentity);
            Protocol.Read(packet, ref arg.m_byDBIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's result for a new Factory. Instance returns null until this has
            /// run.
            /// </summary>
            public static void Init()
            {
                // Id 30 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)30, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_SEND_FRIENDSOUL_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_SEND_FRIENDSOUL_REQ();
            }
        }
    }
}
