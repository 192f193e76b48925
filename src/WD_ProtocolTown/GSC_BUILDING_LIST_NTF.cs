/*
 * Carries a single UserBuildingList as a message in the "ProtocolTown" group. The list is created
 * with the message, and Init, CopyFrom, Compare, Write and Read all pass the work on to the
 * matching UserBuildingList member. WritePacket emits the base Protocol data first and then the
 * list. The nested Factory registers the type with ProtocolBroker, and its Init must run first or
 * CreateInstance and factoryObject receive null.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_BUILDING_LIST_NTF : Protocol 
    {
        /// <summary>
        /// It is never null after construction, because of this initializer.
        /// </summary>
        public UserBuildingList	m_UserBuildingList = new UserBuildingList();

        public GSC_BUILDING_LIST_NTF()
        {
        }

        /// <summary>
        /// Fetches the instance from the registered factory's getProtocol and casts it. Before
        /// Factory.Init runs, Instance() is null and this throws NullReferenceException.
        /// </summary>
        public static GSC_BUILDING_LIST_NTF CreateInstance()
        {
            return (GSC_BUILDING_LIST_NTF)GSC_BUILDING_LIST_NTF.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Only this override prints "ProtocolCreate". Factory.Create builds the same object
        /// without console output.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BUILDING_LIST_NTF();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_BUILDING_LIST_NTF";
        }

        public override void Init()
        {
            GSC_BUILDING_LIST_NTF.Init(this);
        }

        public static void Init(GSC_BUILDING_LIST_NTF self)
        {
            self.m_UserBuildingList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUILDING_LIST_NTF.Factory.Instance();
        }

        /// <summary>
        /// Copies arg's list into the one this message already owns instead of sharing arg's
        /// object. How deep the copy goes depends on UserBuildingList.CopyFrom.
        /// </summary>
        public void CopyFrom(GSC_BUILDING_LIST_NTF arg)
        {
            this.m_UserBuildingList.CopyFrom((UserBuildingList)arg.m_UserBuildingList);
        }

        /// <summary>
        /// The outcome is the list comparison result, ANDed into an initial true.
        /// </summary>
        public Boolean Compare(GSC_BUILDING_LIST_NTF arg)
        {
            Boolean bResult = true;
            bResult &= this.m_UserBuildingList.Compare((UserBuildingList)arg.m_UserBuildingList);
            return bResult;
        }

        /// <summary>
        /// Base Protocol data first, then the list. Changing this order changes what a reader must
        /// expect.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BUILDING_LIST_NTF.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BUILDING_LIST_NTF obj = this;
            GSC_BUILDING_LIST_NTF.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_BUILDING_LIST_NTF arg)
        {
            UserBuildingList.Write(packet, (UserBuildingList)arg.m_UserBuildingList);
        }

        /// <summary>
        /// Passing the field by ref lets UserBuildingList.Read either fill the existing list or
        /// swap in a new one.
        /// </summary>
        public static void Read(Packet packet, ref GSC_BUILDING_LIST_NTF arg)
        {
            UserBuildingList.Read(packet, ref arg.m_UserBuildingList);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers the Factory and keeps the broker's returned object. selfInstance is null
            /// until this runs.
            /// </summary>
            public static void Init()
            {
                // Id 7 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)7, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_BUILDING_LIST_NTF";
            }

            public override Protocol Create()
            {
                return new GSC_BUILDING_LIST_NTF();
            }
        }
    }
}
