/*
 * Defines a request in the ProtocolShop group that has no fields of its own, so its wire form is
 * only what the base Protocol.Write emits. A nested Factory is registered with ProtocolBroker
 * under id 48. CreateInstance, factoryObject and the broker all reach the message through that
 * registered instance, so Factory.Init must run before CreateInstance is called.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class CGS_BOOBOO_PRESENT_RECVED_REQ : Protocol 
    {
        public CGS_BOOBOO_PRESENT_RECVED_REQ()
        {
        }

        public static CGS_BOOBOO_PRESENT_RECVED_REQ CreateInstance()
        {
            // Factory.Instance returns null until Factory.Init has run, so calling this earlier
            // throws NullReferenceException on the getProtocol call.
            return (CGS_BOOBOO_PRESENT_RECVED_REQ)CGS_BOOBOO_PRESENT_RECVED_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_BOOBOO_PRESENT_RECVED_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ";
        }

        public override void Init()
        {
            CGS_BOOBOO_PRESENT_RECVED_REQ.Init(this);
        }

        public static void Init(CGS_BOOBOO_PRESENT_RECVED_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_BOOBOO_PRESENT_RECVED_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_BOOBOO_PRESENT_RECVED_REQ arg)
        {
        }

        /// <summary>
        /// With no fields to check, any two instances compare equal.
        /// </summary>
        public Boolean Compare(CGS_BOOBOO_PRESENT_RECVED_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The shared Protocol part is written first; the type's own Write adds nothing because
            // it has no fields.
            Protocol.Write(packet, this);
            CGS_BOOBOO_PRESENT_RECVED_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_BOOBOO_PRESENT_RECVED_REQ obj = this;
            // Nothing is taken from the packet, since the static Read has no fields to fill. obj
            // is a local copy of this, so a reassignment inside Read would not replace this
            // instance.
            CGS_BOOBOO_PRESENT_RECVED_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_BOOBOO_PRESENT_RECVED_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_BOOBOO_PRESENT_RECVED_REQ arg)
        {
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
                // Id 48 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)48, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.CGS_BOOBOO_PRESENT_RECVED_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_BOOBOO_PRESENT_RECVED_REQ();
            }
        }
    }
}
