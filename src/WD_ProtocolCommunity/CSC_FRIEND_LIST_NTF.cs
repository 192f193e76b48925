/*
 * Wraps a FriendList as a ProtocolCommunity message registered under id 12. Every operation (Init,
 * CopyFrom, Compare, Write, Read) is handed to the matching FriendList member, so the wire layout
 * and equality rules come from FriendList. WritePacket writes the base Protocol part before the
 * list. Factory.Init must run before CreateInstance or factoryObject, since both use selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CSC_FRIEND_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Created with the message, so Init, CopyFrom and Compare can call into it without a null
        /// check unless a caller assigns null.
        /// </summary>
        public FriendList	m_FriendList = new FriendList();

        public CSC_FRIEND_LIST_NTF()
        {
        }

        public static CSC_FRIEND_LIST_NTF CreateInstance()
        {
            // Casts the getProtocol result of the factory held in selfInstance; this is null, and
            // so throws NullReferenceException, before Factory.Init.
            return (CSC_FRIEND_LIST_NTF)CSC_FRIEND_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes console output each call; the nested Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new CSC_FRIEND_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF";
        }

        public override void Init()
        {
            CSC_FRIEND_LIST_NTF.Init(this);
        }

        public static void Init(CSC_FRIEND_LIST_NTF self)
        {
            self.m_FriendList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CSC_FRIEND_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(CSC_FRIEND_LIST_NTF arg)
        {
            // How deeply entries are copied is decided by FriendList.CopyFrom.
            this.m_FriendList.CopyFrom((FriendList)arg.m_FriendList);
        }

        public Boolean Compare(CSC_FRIEND_LIST_NTF arg)
        {
            Boolean bResult = true;
            // The whole result comes from FriendList.Compare.
            bResult &= this.m_FriendList.Compare((FriendList)arg.m_FriendList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CSC_FRIEND_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CSC_FRIEND_LIST_NTF obj = this;
            // this cannot be passed by ref in a class, so the local stands in for it.
            CSC_FRIEND_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CSC_FRIEND_LIST_NTF arg)
        {
            FriendList.Write(packet, (FriendList)arg.m_FriendList);
        }

        public static void Read(Packet packet, ref CSC_FRIEND_LIST_NTF arg)
        {
            // The field is passed by ref, so FriendList.Read may either fill the existing list or
            // assign a new one to the field.
            FriendList.Read(packet, ref arg.m_FriendList);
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
                // Id 12 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)12, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CSC_FRIEND_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new CSC_FRIEND_LIST_NTF();
            }
        }
    }
}
