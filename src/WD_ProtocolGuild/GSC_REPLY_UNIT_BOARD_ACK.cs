/*
 * Defines a guild-protocol message that carries an Int32 m_nTotHonorPoint and two Int16 counts,
 * m_wCurCount and m_wMaxCount, with a nested factory that registers it under "ProtocolGuild".
 * Write puts the three values on the packet in declaration order, and Read takes them back in the
 * same order. Swapping any two lines on one side only would mix the types up and misread
 * everything after. Factory.Init must run before CreateInstance or factoryObject.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_REPLY_UNIT_BOARD_ACK : Protocol 
    {
        /// <summary>
        /// Int32, range -2147483648 to 2147483647. First on the wire.
        /// </summary>
        public Int32	m_nTotHonorPoint;
        /// <summary>
        /// Int16, written second. Nothing here checks it against m_wMaxCount.
        /// </summary>
        public Int16	m_wCurCount;
        /// <summary>
        /// Int16, written last.
        /// </summary>
        public Int16	m_wMaxCount;

        public GSC_REPLY_UNIT_BOARD_ACK()
        {
        }

        public static GSC_REPLY_UNIT_BOARD_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not set selfInstance yet.
            return (GSC_REPLY_UNIT_BOARD_ACK)GSC_REPLY_UNIT_BOARD_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_REPLY_UNIT_BOARD_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK";
        }

        public override void Init()
        {
            GSC_REPLY_UNIT_BOARD_ACK.Init(this);
        }

        public static void Init(GSC_REPLY_UNIT_BOARD_ACK self)
        {
            // All three fields return to 0, so a reused message sends zeros until they are set.
            self.m_nTotHonorPoint = 0;
            self.m_wCurCount = 0;
            self.m_wMaxCount = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_REPLY_UNIT_BOARD_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_REPLY_UNIT_BOARD_ACK arg)
        {
            // Three plain value copies. A null arg throws NullReferenceException.
            this.m_nTotHonorPoint = arg.m_nTotHonorPoint;
            this.m_wCurCount = arg.m_wCurCount;
            this.m_wMaxCount = arg.m_wMaxCount;
        }

        public Boolean Compare(GSC_REPLY_UNIT_BOARD_ACK arg)
        {
            Boolean bResult = true;
            // All three checks run. For values (100, 2, 5) against (100, 2, 6), bResult goes true,
            // true, false and returns false.
            bResult &= this.m_nTotHonorPoint == arg.m_nTotHonorPoint;
            bResult &= this.m_wCurCount == arg.m_wCurCount;
            bResult &= this.m_wMaxCount == arg.m_wMaxCount;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Base part first, then the three values in the order listed in Write.
            GSC_REPLY_UNIT_BOARD_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_REPLY_UNIT_BOARD_ACK obj = this;
            GSC_REPLY_UNIT_BOARD_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_REPLY_UNIT_BOARD_ACK arg)
        {
            // The order here is the wire order: honor point, current count, maximum count.
            Protocol.Write(packet, arg.m_nTotHonorPoint);
            Protocol.Write(packet, arg.m_wCurCount);
            Protocol.Write(packet, arg.m_wMaxCount);
        }

        public static void Read(Packet packet, ref GSC_REPLY_UNIT_BOARD_ACK arg)
        {
            // Mirrors Write: Int32 first, then the two Int16 values.
            Protocol.Read(packet, ref arg.m_nTotHonorPoint);
            Protocol.Read(packet, ref arg.m_wCurCount);
            Protocol.Read(packet, ref arg.m_wMaxCount);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Stores the broker's returned factory in selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 56 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)56, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_REPLY_UNIT_BOARD_ACK();
            }
        }
    }
}
