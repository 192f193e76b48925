/*
 * Defines a "ProtocolTown" message with no fields of its own. The static Write and Read do
 * nothing, so its packet holds only what Protocol.Write emits for the base class. Init, CopyFrom
 * and Compare are empty as well. The nested Factory must be registered by Factory.Init before
 * CreateInstance or factoryObject are used.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_CANCEL_GUARDIAN_ACK : Protocol 
    {
        public GSC_CANCEL_GUARDIAN_ACK()
        {
        }

        public static GSC_CANCEL_GUARDIAN_ACK CreateInstance()
        {
            // Needs Factory.Init first; otherwise Instance() returns null and this call throws
            // NullReferenceException.
            return (GSC_CANCEL_GUARDIAN_ACK)GSC_CANCEL_GUARDIAN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_CANCEL_GUARDIAN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK";
        }

        public override void Init()
        {
            GSC_CANCEL_GUARDIAN_ACK.Init(this);
        }

        public static void Init(GSC_CANCEL_GUARDIAN_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CANCEL_GUARDIAN_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CANCEL_GUARDIAN_ACK arg)
        {
        }

        /// <summary>
        /// Two instances always compare equal, since there are no fields to test.
        /// </summary>
        public Boolean Compare(GSC_CANCEL_GUARDIAN_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_CANCEL_GUARDIAN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CANCEL_GUARDIAN_ACK obj = this;
            // Passes a local copy of this by ref, so even if Read assigned a new object to arg,
            // this instance would stay the same.
            GSC_CANCEL_GUARDIAN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CANCEL_GUARDIAN_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_CANCEL_GUARDIAN_ACK arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// This is the only place selfInstance is set; until it runs, every Instance() call
            /// gives null.
            /// </summary>
            public static void Init()
            {
                // Id 87 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)87, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_CANCEL_GUARDIAN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CANCEL_GUARDIAN_ACK();
            }
        }
    }
}
