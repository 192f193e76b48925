/*
 * Defines a message in the "ProtocolAuth" set that carries one string, m_szPID. To send it,
 * WritePacket has the base Protocol write its part and then the static Write appends m_szPID. To
 * receive it, ReadPacket fills m_szPID from the packet through the static Read. The nested Factory
 * must be registered through Factory.Init before CreateInstance or factoryObject is called,
 * because both read the static selfInstance and only Init assigns it.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CGS_CHANGE_ACCOUNT_REQ : Protocol 
    {
        public String	m_szPID = string.Empty;

        public CGS_CHANGE_ACCOUNT_REQ()
        {
        }

        public static CGS_CHANGE_ACCOUNT_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run yet, because Instance()
            // then returns null.
            return (CGS_CHANGE_ACCOUNT_REQ)CGS_CHANGE_ACCOUNT_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_CHANGE_ACCOUNT_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ";
        }

        public override void Init()
        {
            CGS_CHANGE_ACCOUNT_REQ.Init(this);
        }

        public static void Init(CGS_CHANGE_ACCOUNT_REQ self)
        {
            // Resets the field to the same empty value its initializer gives a new object.
            self.m_szPID = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CHANGE_ACCOUNT_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CHANGE_ACCOUNT_REQ arg)
        {
            this.m_szPID = arg.m_szPID;
        }

        public Boolean Compare(CGS_CHANGE_ACCOUNT_REQ arg)
        {
            Boolean bResult = true;
            // String == compares characters, not references, so two separate strings with equal
            // text count as equal; a null arg throws.
            bResult &= this.m_szPID == arg.m_szPID;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base part goes out before this type's field, so a reader has to consume them in
            // that order.
            CGS_CHANGE_ACCOUNT_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CHANGE_ACCOUNT_REQ obj = this;
            // The local copy exists because this cannot be passed by ref; Read only assigns
            // fields, so this instance is the one that gets filled.
            CGS_CHANGE_ACCOUNT_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CHANGE_ACCOUNT_REQ arg)
        {
            Protocol.Write(packet, arg.m_szPID);
        }

        public static void Read(Packet packet, ref CGS_CHANGE_ACCOUNT_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_szPID);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Keeps the object the broker returns, cast to Factory; the cast throws
            /// InvalidCastException if that object is some other type.
            /// </summary>
            public static void Init()
            {
                // Id 19 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)19, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CGS_CHANGE_ACCOUNT_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CHANGE_ACCOUNT_REQ();
            }
        }
    }
}
