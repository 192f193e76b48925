/*
 * A reply message that holds a RecruitInfoList and a UserPointInfo and moves them to and from a
 * Packet by calling those types' own Write and Read. Factory.Init registers the Factory as id 53
 * in "ProtocolTown" and stores it in selfInstance for CreateInstance and factoryObject. Init,
 * CopyFrom and Compare each delegate member by member to the nested objects. On the wire, the list
 * comes first and the user point second.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_CANCEL_UNIT_ACK : Protocol 
    {
        /// <summary>
        /// Created along with the message, so Init and CopyFrom can call into it straight away
        /// without a null check.
        /// </summary>
        public RecruitInfoList	m_List = new RecruitInfoList();
        /// <summary>
        /// Also created up front. Its Init, CopyFrom, Compare, Write and Read are all called on
        /// this object.
        /// </summary>
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public CGS_CANCEL_UNIT_ACK()
        {
        }

        public static CGS_CANCEL_UNIT_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not yet set selfInstance.
            return (CGS_CANCEL_UNIT_ACK)CGS_CANCEL_UNIT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes a marker to the console each call, which Factory.Create does not do.
            Console.Write("ProtocolCreate");
            return new CGS_CANCEL_UNIT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_CANCEL_UNIT_ACK";
        }

        public override void Init()
        {
            CGS_CANCEL_UNIT_ACK.Init(this);
        }

        public static void Init(CGS_CANCEL_UNIT_ACK self)
        {
            self.m_List.Init();
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CANCEL_UNIT_ACK.Factory.Instance();
        }

        public void CopyFrom(CGS_CANCEL_UNIT_ACK arg)
        {
            // The contents are copied into this message's own member objects, and the field
            // references are left unchanged here.
            this.m_List.CopyFrom((RecruitInfoList)arg.m_List);
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(CGS_CANCEL_UNIT_ACK arg)
        {
            Boolean bResult = true;
            // Both members' Compare calls run because &= does not short-circuit. A null arg
            // throws.
            bResult &= this.m_List.Compare((RecruitInfoList)arg.m_List);
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part comes before the members, and ReadPacket does not read it, so it must
            // already be consumed.
            Protocol.Write(packet, this);
            CGS_CANCEL_UNIT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CANCEL_UNIT_ACK obj = this;
            CGS_CANCEL_UNIT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CANCEL_UNIT_ACK arg)
        {
            // The list is written before the user point, and Read must keep that same order.
            RecruitInfoList.Write(packet, (RecruitInfoList)arg.m_List);
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        public static void Read(Packet packet, ref CGS_CANCEL_UNIT_ACK arg)
        {
            // The members are passed by ref, so Read can fill them in place or replace the
            // objects.
            RecruitInfoList.Read(packet, ref arg.m_List);
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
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
                // Id 53 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)53, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_CANCEL_UNIT_ACK";
            }

            public override Protocol Create()
            {
                return new CGS_CANCEL_UNIT_ACK();
            }
        }
    }
}
