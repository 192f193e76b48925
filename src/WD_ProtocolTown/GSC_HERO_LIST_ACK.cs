/*
 * Carries the reply to a hero list request as one UserHeroList. The nested Factory registers the
 * type as id 1 in "ProtocolTown" and keeps the returned factory. CreateInstance and factoryObject
 * go through that factory, so Factory.Init must run before them. WritePacket sends the base
 * Protocol part and then the list, while ReadPacket reads back only the list.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_HERO_LIST_ACK : Protocol 
    {
        /// <summary>
        /// Holds the same text that both repository_id methods return as literals, so changing one
        /// without the others makes them disagree.
        /// </summary>
        public const string repositoryID = "WD_ProtocolTown.GSC_HERO_LIST_ACK";
        /// <summary>
        /// Created with the object; Read may swap in another instance through its ref parameter.
        /// </summary>
        public UserHeroList	m_UserHeroList = new UserHeroList();

        public GSC_HERO_LIST_ACK()
        {
        }

        public static GSC_HERO_LIST_ACK CreateInstance()
        {
            // Throws a NullReferenceException while selfInstance is still null, which holds until
            // Factory.Init has run.
            return (GSC_HERO_LIST_ACK)GSC_HERO_LIST_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes console output each time; Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_HERO_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_HERO_LIST_ACK";
        }

        public override void Init()
        {
            GSC_HERO_LIST_ACK.Init(this);
        }

        public static void Init(GSC_HERO_LIST_ACK self)
        {
            // Only the hero list needs resetting, and it does so through its own Init.
            self.m_UserHeroList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_HERO_LIST_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_HERO_LIST_ACK arg)
        {
            // Copies into this object's list rather than taking arg's reference.
            this.m_UserHeroList.CopyFrom((UserHeroList)arg.m_UserHeroList);
        }

        public Boolean Compare(GSC_HERO_LIST_ACK arg)
        {
            Boolean bResult = true;
            // Returns exactly what the list's Compare reports.
            bResult &= this.m_UserHeroList.Compare((UserHeroList)arg.m_UserHeroList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base part precedes the list on the wire.
            GSC_HERO_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_HERO_LIST_ACK obj = this;
            // this is not accepted as a ref argument inside a class, hence the local.
            GSC_HERO_LIST_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_HERO_LIST_ACK arg)
        {
            UserHeroList.Write(packet, (UserHeroList)arg.m_UserHeroList);
        }

        public static void Read(Packet packet, ref GSC_HERO_LIST_ACK arg)
        {
            // Reads the list by ref, matching Write.
            UserHeroList.Read(packet, ref arg.m_UserHeroList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers id 1 in "ProtocolTown"; the matching NAK takes 2.
            /// </summary>
            public static void Init()
            {
                // Id 1 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)1, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                // Must match repositoryID and the message's repository_id.
                return "WD_ProtocolTown.GSC_HERO_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_HERO_LIST_ACK();
            }
        }
    }
}
