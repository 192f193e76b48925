/*
 * Carries a UserPointInfo and a RegisterBuffInfo together, as a "ProtocolTown" message registered
 * under id 90. All operations visit m_kUserPoint first and m_kInfo second. Init resets both,
 * CopyFrom copies into the existing objects, and Compare combines both results. WritePacket sends
 * the base Protocol data and then both fields, and ReadPacket reads them back in the same order.
 * The nested Factory must be initialized before CreateInstance or factoryObject is used.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_REGISTER_BUFF_ACK : Protocol 
    {
        public UserPointInfo	m_kUserPoint = new UserPointInfo();
        public RegisterBuffInfo	m_kInfo = new RegisterBuffInfo();

        public GSC_REGISTER_BUFF_ACK()
        {
        }

        public static GSC_REGISTER_BUFF_ACK CreateInstance()
        {
            // Before Factory.Init runs, Instance() returns null and this call throws a
            // NullReferenceException.
            return (GSC_REGISTER_BUFF_ACK)GSC_REGISTER_BUFF_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_REGISTER_BUFF_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_REGISTER_BUFF_ACK";
        }

        public override void Init()
        {
            GSC_REGISTER_BUFF_ACK.Init(this);
        }

        public static void Init(GSC_REGISTER_BUFF_ACK self)
        {
            self.m_kUserPoint.Init();
            self.m_kInfo.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_REGISTER_BUFF_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_REGISTER_BUFF_ACK arg)
        {
            // Both fields keep this message's own objects. Each type's CopyFrom copies the other
            // message's values into them.
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
            this.m_kInfo.CopyFrom((RegisterBuffInfo)arg.m_kInfo);
        }

        public Boolean Compare(GSC_REGISTER_BUFF_ACK arg)
        {
            Boolean bResult = true;
            // & evaluates both comparisons every time. One unequal field makes the whole result
            // false.
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            bResult &= this.m_kInfo.Compare((RegisterBuffInfo)arg.m_kInfo);
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol data goes out before either field.
            Protocol.Write(packet, this);
            GSC_REGISTER_BUFF_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_REGISTER_BUFF_ACK obj = this;
            GSC_REGISTER_BUFF_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_REGISTER_BUFF_ACK arg)
        {
            // This order fixes the wire layout. Read must take UserPointInfo before
            // RegisterBuffInfo, or each would be parsed from the other's bytes.
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
            RegisterBuffInfo.Write(packet, (RegisterBuffInfo)arg.m_kInfo);
        }

        public static void Read(Packet packet, ref GSC_REGISTER_BUFF_ACK arg)
        {
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
            // Both fields go by ref, so each Read may replace the field's object.
            RegisterBuffInfo.Read(packet, ref arg.m_kInfo);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Keeps the factory returned by the broker. selfInstance is null until this runs.
            /// </summary>
            public static void Init()
            {
                // Id 90 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)90, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_REGISTER_BUFF_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_REGISTER_BUFF_ACK();
            }
        }
    }
}
