/*
 * Defines a community message carrying one string, m_szPID, registered as id 39 in
 * "ProtocolCommunity". Factory.Init must run before CreateInstance or factoryObject, since both
 * use Factory.selfInstance, which starts null. WritePacket writes the base Protocol part and then
 * the string. ReadPacket fills an existing object with the string through the static Read.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CCS_VISIT_FACEBOOK_USER_REQ : Protocol 
    {
        /// <summary>
        /// Starts as an empty string and Init restores that, so a fresh or reset object does not
        /// hold null here.
        /// </summary>
        public String	m_szPID = string.Empty;

        public CCS_VISIT_FACEBOOK_USER_REQ()
        {
        }

        public static CCS_VISIT_FACEBOOK_USER_REQ CreateInstance()
        {
            return (CCS_VISIT_FACEBOOK_USER_REQ)CCS_VISIT_FACEBOOK_USER_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CCS_VISIT_FACEBOOK_USER_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ";
        }

        public override void Init()
        {
            CCS_VISIT_FACEBOOK_USER_REQ.Init(this);
        }

        public static void Init(CCS_VISIT_FACEBOOK_USER_REQ self)
        {
            self.m_szPID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CCS_VISIT_FACEBOOK_USER_REQ.Factory.Instance();
        }

        public void CopyFrom(CCS_VISIT_FACEBOOK_USER_REQ arg)
        {
            // Copies the reference only. Strings are immutable, so the two objects cannot affect
            // each other through it.
            this.m_szPID = arg.m_szPID;
        }

        public Boolean Compare(CCS_VISIT_FACEBOOK_USER_REQ arg)
        {
            Boolean bResult = true;
            // String == compares characters ordinally, so a difference in case alone makes the
            // result false.
            bResult &= this.m_szPID == arg.m_szPID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CCS_VISIT_FACEBOOK_USER_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CCS_VISIT_FACEBOOK_USER_REQ obj = this;
            // Read receives a ref to obj, an alias of this, and does not reassign it, so the
            // string ends up in this object.
            CCS_VISIT_FACEBOOK_USER_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CCS_VISIT_FACEBOOK_USER_REQ arg)
        {
            // Read must take a string at the same position.
            Protocol.Write(packet, arg.m_szPID);
        }

        public static void Read(Packet packet, ref CCS_VISIT_FACEBOOK_USER_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szPID);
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
                // Id 39 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)39, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CCS_VISIT_FACEBOOK_USER_REQ";
            }

            public override Protocol Create()
            {
                return new CCS_VISIT_FACEBOOK_USER_REQ();
            }
        }
    }
}
