/*
 * Carries a one-byte m_byContinue value followed by a UserBuildingList as a "ProtocolTown"
 * message. Both fields are handled in the same order everywhere: Init, CopyFrom, Compare, Write
 * and Read. The list object exists from construction, and its contents are handled by
 * UserBuildingList's own Init, CopyFrom, Compare, Write and Read. WritePacket adds the base
 * Protocol data in front. The nested Factory must be initialized before CreateInstance or
 * factoryObject are used.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_BUILDING_LIST_ACK : Protocol 
    {
        /// <summary>
        /// This holds the same text that both repository_id methods return as literals, so the
        /// three have to be changed together.
        /// </summary>
        public const string repositoryID = "WD_ProtocolTown.GSC_BUILDING_LIST_ACK";
        public byte	m_byContinue;
        /// <summary>
        /// The initializer creates the list, so the delegating calls below never see null here.
        /// </summary>
        public UserBuildingList	m_UserBuildingList = new UserBuildingList();

        public GSC_BUILDING_LIST_ACK()
        {
        }

        /// <summary>
        /// Returns the factory's getProtocol result cast to this type. If Factory.Init has not run,
        /// this throws NullReferenceException.
        /// </summary>
        public static GSC_BUILDING_LIST_ACK CreateInstance()
        {
            return (GSC_BUILDING_LIST_ACK)GSC_BUILDING_LIST_ACK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Prints "ProtocolCreate" to the console, which Factory.Create does not, and then returns
        /// a new instance.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_BUILDING_LIST_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_BUILDING_LIST_ACK";
        }

        public override void Init()
        {
            GSC_BUILDING_LIST_ACK.Init(this);
        }

        public static void Init(GSC_BUILDING_LIST_ACK self)
        {
            self.m_byContinue = 0;
            self.m_UserBuildingList.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_BUILDING_LIST_ACK.Factory.Instance();
        }

        /// <summary>
        /// The byte is copied directly, but the list is copied into this instance's own
        /// UserBuildingList, so arg's list object is not shared.
        /// </summary>
        public void CopyFrom(GSC_BUILDING_LIST_ACK arg)
        {
            this.m_byContinue = arg.m_byContinue;
            this.m_UserBuildingList.CopyFrom((UserBuildingList)arg.m_UserBuildingList);
        }

        /// <summary>
        /// Each field comparison is ANDed into bResult, so one mismatch in either the byte or the
        /// list makes the result false.
        /// </summary>
        public Boolean Compare(GSC_BUILDING_LIST_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_byContinue == arg.m_byContinue;
            bResult &= this.m_UserBuildingList.Compare((UserBuildingList)arg.m_UserBuildingList);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_BUILDING_LIST_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_BUILDING_LIST_ACK obj = this;
            GSC_BUILDING_LIST_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// The byte is written first and the list after it. Read consumes them in this same order,
        /// so the two must change together.
        /// </summary>
        public static void Write(Packet packet, GSC_BUILDING_LIST_ACK arg)
        {
            Protocol.Write(packet, arg.m_byContinue);
            UserBuildingList.Write(packet, (UserBuildingList)arg.m_UserBuildingList);
        }

        /// <summary>
        /// The list field is passed by ref, so UserBuildingList.Read may fill the existing object
        /// or replace it.
        /// </summary>
        public static void Read(Packet packet, ref GSC_BUILDING_LIST_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_byContinue);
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
            /// Before this call, selfInstance is null and Instance() returns null.
            /// </summary>
            public static void Init()
            {
                // Id 5 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)5, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_BUILDING_LIST_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_BUILDING_LIST_ACK();
            }
        }
    }
}
