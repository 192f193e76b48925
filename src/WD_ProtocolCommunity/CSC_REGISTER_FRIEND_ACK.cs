/*
 * Wraps a single FriendInfo as a ProtocolCommunity message registered under id 14. Init, CopyFrom,
 * Compare, Write and Read all delegate to the FriendInfo of the same name, so the payload layout
 * is defined there. WritePacket writes the base Protocol part before the FriendInfo.
 * CreateInstance and factoryObject use selfInstance, which only Factory.Init sets.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CSC_REGISTER_FRIEND_ACK : Protocol 
    {
        /// <summary>
        /// Holds the same text that both repository_id overrides return as literals, so all three
        /// must be changed together.
        /// </summary>
        public const string repositoryID = "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK";
        /// <summary>
        /// Allocated with the message, so the delegating calls have an object to work on unless
        /// null is assigned later.
        /// </summary>
        public FriendInfo	m_FriendInfo = new FriendInfo();

        public CSC_REGISTER_FRIEND_ACK()
        {
        }

        public static CSC_REGISTER_FRIEND_ACK CreateInstance()
        {
            // Fails with NullReferenceException if Factory.Init has not yet stored the factory.
            return (CSC_REGISTER_FRIEND_ACK)CSC_REGISTER_FRIEND_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Produces console output on each call, unlike Factory.Create.
            Console.Write("ProtocolCreate");
            return new CSC_REGISTER_FRIEND_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK";
        }

        public override void Init()
        {
            CSC_REGISTER_FRIEND_ACK.Init(this);
        }

        public static void Init(CSC_REGISTER_FRIEND_ACK self)
        {
            self.m_FriendInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CSC_REGISTER_FRIEND_ACK.Factory.Instance();
        }

        public void CopyFrom(CSC_REGISTER_FRIEND_ACK arg)
        {
            // Whether nested data is shared or duplicated is decided by FriendInfo.CopyFrom.
            this.m_FriendInfo.CopyFrom((FriendInfo)arg.m_FriendInfo);
        }

        public Boolean Compare(CSC_REGISTER_FRIEND_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_FriendInfo.Compare((FriendInfo)arg.m_FriendInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSC_REGISTER_FRIEND_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSC_REGISTER_FRIEND_ACK obj = this;
            // A local copy is required because this cannot be passed by ref inside a class.
            CSC_REGISTER_FRIEND_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSC_REGISTER_FRIEND_ACK arg)
        {
            FriendInfo.Write(packet, (FriendInfo)arg.m_FriendInfo);
        }

        public static void Read(Packet packet, ref CSC_REGISTER_FRIEND_ACK arg)
        {
            // Passing the field by ref lets FriendInfo.Read replace the object as well as fill it.
            FriendInfo.Read(packet, ref arg.m_FriendInfo);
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
                // Id 14 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)14, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CSC_REGISTER_FRIEND_ACK";
            }

            public override Protocol Create()
            {
                return new CSC_REGISTER_FRIEND_ACK();
            }
        }
    }
}
