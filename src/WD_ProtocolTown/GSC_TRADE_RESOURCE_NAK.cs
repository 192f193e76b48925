/*
 * Carries a single 16-bit error code as a "ProtocolTown" message. WritePacket writes the base
 * Protocol part and then the code. ReadPacket reads only the code back into this instance, so
 * whoever reads the packet has to consume the base part first. Init zeroes the code, and CopyFrom
 * and Compare handle just that one value.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_TRADE_RESOURCE_NAK : Protocol 
    {
        /// <summary>
        /// Int16, so it can hold -32768 to 32767. Init resets it to 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_TRADE_RESOURCE_NAK()
        {
        }

        public static GSC_TRADE_RESOURCE_NAK CreateInstance()
        {
            // Fails with NullReferenceException until Factory.Init has stored the registered
            // factory in selfInstance.
            return (GSC_TRADE_RESOURCE_NAK)GSC_TRADE_RESOURCE_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs "ProtocolCreate" to the console every time, unlike Factory.Create, and returns
            // a message that has not been through Init.
            Console.Write("ProtocolCreate");
            return new GSC_TRADE_RESOURCE_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK";
        }

        public override void Init()
        {
            GSC_TRADE_RESOURCE_NAK.Init(this);
        }

        public static void Init(GSC_TRADE_RESOURCE_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_TRADE_RESOURCE_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_TRADE_RESOURCE_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_TRADE_RESOURCE_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Base part first, error code second; Read below expects the packet to be positioned
            // at the code.
            Protocol.Write(packet, this);
            GSC_TRADE_RESOURCE_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // A local stands in for this, because this cannot be passed by ref inside a class.
            GSC_TRADE_RESOURCE_NAK obj = this;
            GSC_TRADE_RESOURCE_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_TRADE_RESOURCE_NAK arg)
        {
            // Must stay in step with Read: one Int16 written here and one Int16 read there.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_TRADE_RESOURCE_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Has to run before CreateInstance or factoryObject is used. It records the factory
            /// the broker returns in selfInstance.
            /// </summary>
            public static void Init()
            {
                // Id 69 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)69, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_TRADE_RESOURCE_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_TRADE_RESOURCE_NAK();
            }
        }
    }
}
