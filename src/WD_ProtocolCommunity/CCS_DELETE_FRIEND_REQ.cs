/*
 * Defines a community message with an Int32 m_nDeleteIdentity and a byte m_byDBIndex, registered
 * as id 16 in "ProtocolCommunity". CreateInstance and factoryObject both go through
 * Factory.selfInstance, so Factory.Init has to run first. WritePacket sends the base Protocol part
 * and then the two fields. ReadPacket refills an existing object with the two fields in the same
 * order. Init, CopyFrom, Compare, Write and Read all list the same two fields and must change
 * together.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CCS_DELETE_FRIEND_REQ : Protocol 
    {
        public Int32	m_nDeleteIdentity;
        public byte	m_byDBIndex;

        public CCS_DELETE_FRIEND_REQ()
        {
        }

        public static CCS_DELETE_FRIEND_REQ CreateInstance()
        {
            return (CCS_DELETE_FRIEND_REQ)CCS_DELETE_FRIEND_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CCS_DELETE_FRIEND_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ";
        }

        public override void Init()
        {
            CCS_DELETE_FRIEND_REQ.Init(this);
        }

        /// <summary>
        /// Sets both fields back to zero, the same values a freshly constructed object starts with.
        /// </summary>
        public static void Init(CCS_DELETE_FRIEND_REQ self)
        {
            self.m_nDeleteIdentity = 0;
            self.m_byDBIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CCS_DELETE_FRIEND_REQ.Factory.Instance();
        }

        public void CopyFrom(CCS_DELETE_FRIEND_REQ arg)
        {
            this.m_nDeleteIdentity = arg.m_nDeleteIdentity;
            this.m_byDBIndex = arg.m_byDBIndex;
        }

        public Boolean Compare(CCS_DELETE_FRIEND_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nDeleteIdentity == arg.m_nDeleteIdentity;
            bResult &= this.m_byDBIndex == arg.m_byDBIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CCS_DELETE_FRIEND_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CCS_DELETE_FRIEND_REQ obj = this;
            // Only the two fields are read, not what Protocol.Write(packet, this) wrote before
            // them, so the packet must already be past that part.
            CCS_DELETE_FRIEND_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CCS_DELETE_FRIEND_REQ arg)
        {
            // Int32 then byte, and Read takes them in this order. Swapping either side would
            // misread both values.
            Protocol.Write(packet, arg.m_nDeleteIdentity);
            Protocol.Write(packet, arg.m_byDBIndex);
        }

        public static void Read(Packet packet, ref CCS_DELETE_FRIEND_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nDeleteIdentity);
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
            /// Call once at startup. Before that, Instance returns null and CreateInstance fails
            /// with NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 16 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)16, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CCS_DELETE_FRIEND_REQ";
            }

            public override Protocol Create()
            {
                return new CCS_DELETE_FRIEND_REQ();
            }
        }
    }
}
