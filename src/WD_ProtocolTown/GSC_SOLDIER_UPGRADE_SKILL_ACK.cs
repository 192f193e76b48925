/*
 * Defines a message with two Int32 fields, m_nResult and m_nUpdateSkillIndex, and a nested Factory
 * registered with ProtocolBroker under "ProtocolTown". WritePacket writes the base Protocol data
 * and then both fields via the static Write. ReadPacket reads both fields back via the static
 * Read. Factory.Init has to run before CreateInstance or factoryObject, because both rely on the
 * stored selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_SOLDIER_UPGRADE_SKILL_ACK : Protocol 
    {
        /// <summary>
        /// Both fields default to 0, and Init sets them back to 0.
        /// </summary>
        public Int32	m_nResult;
        public Int32	m_nUpdateSkillIndex;

        public GSC_SOLDIER_UPGRADE_SKILL_ACK()
        {
        }

        /// <summary>
        /// Returns the factory's getProtocol result cast to this type. A null selfInstance makes
        /// this throw.
        /// </summary>
        public static GSC_SOLDIER_UPGRADE_SKILL_ACK CreateInstance()
        {
            return (GSC_SOLDIER_UPGRADE_SKILL_ACK)GSC_SOLDIER_UPGRADE_SKILL_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SOLDIER_UPGRADE_SKILL_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK";
        }

        public override void Init()
        {
            GSC_SOLDIER_UPGRADE_SKILL_ACK.Init(this);
        }

        public static void Init(GSC_SOLDIER_UPGRADE_SKILL_ACK self)
        {
            self.m_nResult = 0;
            self.m_nUpdateSkillIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SOLDIER_UPGRADE_SKILL_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SOLDIER_UPGRADE_SKILL_ACK arg)
        {
            this.m_nResult = arg.m_nResult;
            this.m_nUpdateSkillIndex = arg.m_nUpdateSkillIndex;
        }

        /// <summary>
        /// Both fields must match for true; for example, results 1 and 1 with indexes 4 and 5 give
        /// false.
        /// </summary>
        public Boolean Compare(GSC_SOLDIER_UPGRADE_SKILL_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_nResult == arg.m_nResult;
            bResult &= this.m_nUpdateSkillIndex == arg.m_nUpdateSkillIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_SOLDIER_UPGRADE_SKILL_ACK.Write(packet, this);
        }

        /// <summary>
        /// this cannot be passed by ref inside a class, hence the local obj that Read fills.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            GSC_SOLDIER_UPGRADE_SKILL_ACK obj = this;
            GSC_SOLDIER_UPGRADE_SKILL_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// m_nResult is written before m_nUpdateSkillIndex, and Read must keep that order or the
        /// two values swap.
        /// </summary>
        public static void Write(Packet packet, GSC_SOLDIER_UPGRADE_SKILL_ACK arg)
        {
            Protocol.Write(packet, arg.m_nResult);
            Protocol.Write(packet, arg.m_nUpdateSkillIndex);
        }

        public static void Read(Packet packet, ref GSC_SOLDIER_UPGRADE_SKILL_ACK arg)
        {
            Protocol.Read(packet, ref arg.m_nResult);
            Protocol.Read(packet, ref arg.m_nUpdateSkillIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory as selfInstance, which Instance and
            /// factoryObject hand out.
            /// </summary>
            public static void Init()
            {
                // Id 112 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)112, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_SOLDIER_UPGRADE_SKILL_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SOLDIER_UPGRADE_SKILL_ACK();
            }
        }
    }
}
