/*
 * Carries a UserPointInfo record followed by a 32-bit honor total as a guild protocol message,
 * registered as id 86 of "ProtocolGuild". Every method handles the two fields in the same order:
 * first the record through UserPointInfo's own methods, then the integer. That order is also the
 * wire layout after the Protocol.Write part, so Write and Read must keep it in step. Instances
 * come from the nested Factory after Factory.Init has registered it with ProtocolBroker.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILDBATTLE_DEFAULT_WIN_ACK : Protocol 
    {
        /// <summary>
        /// Allocated with the message so that Init, CopyFrom and Compare can call into it directly.
        /// Read passes it by ref, which lets UserPointInfo.Read replace it.
        /// </summary>
        public UserPointInfo	kTotalPoint = new UserPointInfo();
        /// <summary>
        /// Signed 32-bit, from -2147483648 to 2147483647; Init resets it to 0.
        /// </summary>
        public Int32	m_nTotalHonorPoint;

        public GSC_GUILDBATTLE_DEFAULT_WIN_ACK()
        {
        }

        public static GSC_GUILDBATTLE_DEFAULT_WIN_ACK CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run.
            return (GSC_GUILDBATTLE_DEFAULT_WIN_ACK)GSC_GUILDBATTLE_DEFAULT_WIN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_GUILDBATTLE_DEFAULT_WIN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK";
        }

        public override void Init()
        {
            GSC_GUILDBATTLE_DEFAULT_WIN_ACK.Init(this);
        }

        public static void Init(GSC_GUILDBATTLE_DEFAULT_WIN_ACK self)
        {
            self.kTotalPoint.Init();
            self.m_nTotalHonorPoint = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILDBATTLE_DEFAULT_WIN_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILDBATTLE_DEFAULT_WIN_ACK arg)
        {
            // The record is copied through UserPointInfo.CopyFrom into this message's own object,
            // while the integer is copied by value. arg must not be null.
            this.kTotalPoint.CopyFrom((UserPointInfo)arg.kTotalPoint);
            this.m_nTotalHonorPoint = arg.m_nTotalHonorPoint;
        }

        public Boolean Compare(GSC_GUILDBATTLE_DEFAULT_WIN_ACK arg)
        {
            Boolean bResult = true;
            // The &= operator does not short-circuit, so both checks always run. For example,
            // equal points with honor 100 against 120 give true & false, which is false.
            bResult &= this.kTotalPoint.Compare((UserPointInfo)arg.kTotalPoint);
            bResult &= this.m_nTotalHonorPoint == arg.m_nTotalHonorPoint;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_GUILDBATTLE_DEFAULT_WIN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_GUILDBATTLE_DEFAULT_WIN_ACK obj = this;
            GSC_GUILDBATTLE_DEFAULT_WIN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILDBATTLE_DEFAULT_WIN_ACK arg)
        {
            // The record is written before the honor total, and Read must take them back in this
            // same order.
            UserPointInfo.Write(packet, (UserPointInfo)arg.kTotalPoint);
            Protocol.Write(packet, arg.m_nTotalHonorPoint);
        }

        public static void Read(Packet packet, ref GSC_GUILDBATTLE_DEFAULT_WIN_ACK arg)
        {
            // Mirrors Write: the record is read first, then the Int32. Swapping these would
            // misread every later byte.
            UserPointInfo.Read(packet, ref arg.kTotalPoint);
            Protocol.Read(packet, ref arg.m_nTotalHonorPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Registers id 86 and keeps the returned factory in selfInstance for later lookups.
            /// </summary>
            public static void Init()
            {
                // Id 86 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)86, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILDBATTLE_DEFAULT_WIN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILDBATTLE_DEFAULT_WIN_ACK();
            }
        }
    }
}
