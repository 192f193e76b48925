/*
 * Defines a "ProtocolAuth" message that carries one string, m_szUserID. WritePacket sends the base
 * Protocol part and then the user id; ReadPacket fills the id back in through the static Read.
 * Init, CopyFrom and Compare all work on that one field, so a new field has to be added to each of
 * them and to Write and Read, in the same order in both. CreateInstance and factoryObject rely on
 * Factory.Init having stored the registered factory.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_USER_CANCEL_UNREGISTER_REQ : Protocol 
    {
        public String	m_szUserID = string.Empty;

        public CGS_USER_CANCEL_UNREGISTER_REQ()
        {
        }

        public static CGS_USER_CANCEL_UNREGISTER_REQ CreateInstance()
        {
            // Goes through the registered factory; if Factory.Init has not run, Instance() returns
            // null and this throws.
            return (CGS_USER_CANCEL_UNREGISTER_REQ)CGS_USER_CANCEL_UNREGISTER_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_USER_CANCEL_UNREGISTER_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ";
        }

        public override void Init()
        {
            CGS_USER_CANCEL_UNREGISTER_REQ.Init(this);
        }

        public static void Init(CGS_USER_CANCEL_UNREGISTER_REQ self)
        {
            // Clears the id to the empty string that the field initializer also gives.
            self.m_szUserID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_USER_CANCEL_UNREGISTER_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_USER_CANCEL_UNREGISTER_REQ arg)
        {
            // Copies the string reference, which is enough because strings cannot be changed in
            // place.
            this.m_szUserID = arg.m_szUserID;
        }

        public Boolean Compare(CGS_USER_CANCEL_UNREGISTER_REQ arg)
        {
            Boolean bResult = true;
            // Compares string contents; a null arg throws NullReferenceException.
            bResult &= this.m_szUserID == arg.m_szUserID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base part is written before the id, and a reader must consume them in that
            // order.
            CGS_USER_CANCEL_UNREGISTER_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_USER_CANCEL_UNREGISTER_REQ obj = this;
            // this cannot be passed by ref, so a local alias is used; Read assigns m_szUserID on
            // this same object.
            CGS_USER_CANCEL_UNREGISTER_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_USER_CANCEL_UNREGISTER_REQ arg)
        {
            // The only field written after the base part.
            Protocol.Write(packet, arg.m_szUserID);
        }

        public static void Read(Packet packet, ref CGS_USER_CANCEL_UNREGISTER_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szUserID);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Overwrites selfInstance with the broker's return value for this id.
            /// </summary>
            public static void Init()
            {
                // Id 25 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)25, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_USER_CANCEL_UNREGISTER_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_USER_CANCEL_UNREGISTER_REQ();
            }
        }
    }
}
