/*
 * Models a request in the ProtocolTown group that has no fields. Initialising, copying,
 * serialising and deserialising it are all no-ops, and Compare returns true for any argument, even
 * null. Factory.Init registers the nested Factory with ProtocolBroker under id 39 and caches the
 * cast result in selfInstance. CreateInstance asks that cached factory for an object via
 * getProtocol, and factoryObject hands back the same instance, so until Factory.Init runs both
 * paths see a null factory.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_COMPLETE_ITEM_REQ : Protocol 
    {
        public CGS_COMPLETE_ITEM_REQ()
        {
        }

        public static CGS_COMPLETE_ITEM_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, since Instance() would
            // return null.
            return (CGS_COMPLETE_ITEM_REQ)CGS_COMPLETE_ITEM_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_COMPLETE_ITEM_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ";
        }

        public override void Init()
        {
            CGS_COMPLETE_ITEM_REQ.Init(this);
        }

        public static void Init(CGS_COMPLETE_ITEM_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_COMPLETE_ITEM_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_COMPLETE_ITEM_REQ arg)
        {
        }

        public Boolean Compare(CGS_COMPLETE_ITEM_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_COMPLETE_ITEM_REQ.Write(packet, this);
        }

        /// <summary>
        /// Only the message-specific Read runs here; obj aliases this so the static reader can take
        /// it by ref.
        /// </summary>
        public override void ReadPacket(Packet packet)
        {
            CGS_COMPLETE_ITEM_REQ obj = this;
            CGS_COMPLETE_ITEM_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_COMPLETE_ITEM_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_COMPLETE_ITEM_REQ arg)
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
            /// The cast assumes ProtocolBroker returns a Factory; any other type would raise
            /// InvalidCastException.
            /// </summary>
            public static void Init()
            {
                // Id 39 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)39, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_COMPLETE_ITEM_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_COMPLETE_ITEM_REQ();
            }
        }
    }
}
