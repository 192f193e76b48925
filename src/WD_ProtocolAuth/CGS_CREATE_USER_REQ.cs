/*
 * Defines a "ProtocolAuth" message that has no fields of its own. WritePacket emits only what the
 * base Protocol writer produces, because the static Write adds nothing, and ReadPacket reads
 * nothing. Because the type has no state, CopyFrom and Init do nothing and Compare always returns
 * true. Factory.Init must register the factory before CreateInstance or factoryObject can return
 * anything other than null or fail.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_CREATE_USER_REQ : Protocol 
    {
        public CGS_CREATE_USER_REQ()
        {
        }

        public static CGS_CREATE_USER_REQ CreateInstance()
        {
            // Fails with NullReferenceException unless Factory.Init has already assigned
            // selfInstance.
            return (CGS_CREATE_USER_REQ)CGS_CREATE_USER_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_CREATE_USER_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_CREATE_USER_REQ";
        }

        public override void Init()
        {
            CGS_CREATE_USER_REQ.Init(this);
        }

        public static void Init(CGS_CREATE_USER_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CREATE_USER_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CREATE_USER_REQ arg)
        {
        }

        public Boolean Compare(CGS_CREATE_USER_REQ arg)
        {
            // Always true, since there are no fields to compare.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // Only the base call writes bytes here, because the static Write has an empty body.
            CGS_CREATE_USER_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CREATE_USER_REQ obj = this;
            // Read has an empty body, so this call leaves the object unchanged.
            CGS_CREATE_USER_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CREATE_USER_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_CREATE_USER_REQ arg)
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
            /// Replaces selfInstance with the broker's return value for this id, cast to Factory.
            /// </summary>
            public static void Init()
            {
                // Id 12 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)12, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_CREATE_USER_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CREATE_USER_REQ();
            }
        }
    }
}
