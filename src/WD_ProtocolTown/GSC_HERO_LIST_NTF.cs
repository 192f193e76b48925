/*
 * Defines a network message that carries one UserHeroList and is registered as id 3 of the
 * "ProtocolTown" set. Sending goes through WritePacket, which writes the base Protocol part and
 * then the list. Receiving goes through ReadPacket, which fills the list in place. The nested
 * Factory must be registered by Factory.Init before CreateInstance or factoryObject are used,
 * because both read its static selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_HERO_LIST_NTF : Protocol 
    {
        /// <summary>
        /// Created at construction so Init, CopyFrom, Compare and Write never see null; Read takes
        /// it by ref, so after a read it may hold a different instance.
        /// </summary>
        public UserHeroList	m_UserHeroList = new UserHeroList();

        public GSC_HERO_LIST_NTF()
        {
        }

        public static GSC_HERO_LIST_NTF CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, since Instance() then
            // returns null; the cast throws if getProtocol returns another type.
            return (GSC_HERO_LIST_NTF)GSC_HERO_LIST_NTF.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes a console marker on every call; Factory.Create below builds the same object
            // without it.
            Console.Write("ProtocolCreate");
            return new GSC_HERO_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_HERO_LIST_NTF";
        }

        public override void Init()
        {
            GSC_HERO_LIST_NTF.Init(this);
        }

        public static void Init(GSC_HERO_LIST_NTF self)
        {
            // Resets the existing list in place rather than replacing it, so outside references to
            // m_UserHeroList stay valid.
            self.m_UserHeroList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_HERO_LIST_NTF.Factory.Instance();
        }

        public void CopyFrom(GSC_HERO_LIST_NTF arg)
        {
            this.m_UserHeroList.CopyFrom((UserHeroList)arg.m_UserHeroList);
        }

        public Boolean Compare(GSC_HERO_LIST_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_UserHeroList.Compare((UserHeroList)arg.m_UserHeroList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_HERO_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_HERO_LIST_NTF obj = this;
            GSC_HERO_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_HERO_LIST_NTF arg)
        {
            UserHeroList.Write(packet, (UserHeroList)arg.m_UserHeroList);
        }

        public static void Read(Packet packet, ref GSC_HERO_LIST_NTF arg)
        {
            UserHeroList.Read(packet, ref arg.m_UserHeroList);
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
                // Id 3 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)3, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_HERO_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_HERO_LIST_NTF();
            }
        }
    }
}
