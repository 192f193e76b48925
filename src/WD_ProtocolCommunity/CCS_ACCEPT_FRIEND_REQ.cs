/*
 * Defines a community message carrying an Int32 m_nFriendIdentity, a byte m_byDBIndex and a byte
 * m_nResult, registered as id 19 in "ProtocolCommunity". Factory.Init must run before
 * CreateInstance or factoryObject, as both rely on Factory.selfInstance, which starts null.
 * WritePacket writes the base Protocol part and then the three fields in declaration order.
 * ReadPacket fills the existing object with the same three fields in the same order. Init,
 * CopyFrom, Compare, Write and Read each list the same three fields, so a new field has to be
 * added to all of them.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CCS_ACCEPT_FRIEND_REQ : Protocol 
    {
        public Int32	m_nFriendIdentity;
        public byte	m_byDBIndex;
        public byte	m_nResult;

        public CCS_ACCEPT_FRIEND_REQ()
        {
        }

        public static CCS_ACCEPT_FRIEND_REQ CreateInstance()
        {
            // Throws NullReferenceException while selfInstance is still null, and
            // InvalidCastException if getProtocol returns an object of another type.
            return (CCS_ACCEPT_FRIEND_REQ)CCS_ACCEPT_FRIEND_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CCS_ACCEPT_FRIEND_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ";
        }

        public override void Init()
        {
            CCS_ACCEPT_FRIEND_REQ.Init(this);
        }

        public static void Init(CCS_ACCEPT_FRIEND_REQ self)
        {
            self.m_nFriendIdentity = 0;
            self.m_byDBIndex = 0;
            self.m_nResult = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CCS_ACCEPT_FRIEND_REQ.Factory.Instance();
        }

        public void CopyFrom(CCS_ACCEPT_FRIEND_REQ arg)
        {
            this.m_nFriendIdentity = arg.m_nFriendIdentity;
            this.m_byDBIndex = arg.m_byDBIndex;
            this.m_nResult = arg.m_nResult;
        }

        public Boolean Compare(CCS_ACCEPT_FRIEND_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nFriendIdentity == arg.m_nFriendIdentity;
            bResult &= this.m_byDBIndex == arg.m_byDBIndex;
            // All three comparisons run because &= does not short-circuit. The result is true only
            // if every field matches.
            bResult &= this.m_nResult == arg.m_nResult;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CCS_ACCEPT_FRIEND_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CCS_ACCEPT_FRIEND_REQ obj = this;
            // The fields land in this object, because obj aliases it and Read never reassigns obj.
            CCS_ACCEPT_FRIEND_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CCS_ACCEPT_FRIEND_REQ arg)
        {
            // The order is Int32, byte, byte, and Read follows it. Reading a byte first would take
            // part of the Int32 and shift m_byDBIndex and m_nResult.
            Protocol.Write(packet, arg.m_nFriendIdentity);
            Protocol.Write(packet, arg.m_byDBIndex);
            Protocol.Write(packet, arg.m_nResult);
        }

        public static void Read(Packet packet, ref CCS_ACCEPT_FRIEND_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nFriendIdentity);
            Protocol.Read(packet, ref arg.m_byDBIndex);
            Protocol.Read(packet, ref arg.m_nResult);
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
                // Id 19 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)19, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CCS_ACCEPT_FRIEND_REQ";
            }

            public override Protocol Create()
            {
                return new CCS_ACCEPT_FRIEND_REQ();
            }
        }
    }
}
