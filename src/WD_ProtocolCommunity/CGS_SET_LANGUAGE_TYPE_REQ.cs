/*
 * Wraps one language-type byte as a ProtocolCommunity message. Factory.Init registers a Factory
 * under id 36 and keeps it in selfInstance, and both CreateInstance and factoryObject go through
 * that field, so Factory.Init must run before either is used. WritePacket writes the base Protocol
 * part first and then the byte; ReadPacket reads the byte back through the static Read.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_SET_LANGUAGE_TYPE_REQ : Protocol 
    {
        public byte	m_byLangType;

        public CGS_SET_LANGUAGE_TYPE_REQ()
        {
        }

        public static CGS_SET_LANGUAGE_TYPE_REQ CreateInstance()
        {
            // Gets an object from the registered factory's getProtocol and casts it; selfInstance
            // is null until Factory.Init has run, so calling this earlier throws
            // NullReferenceException.
            return (CGS_SET_LANGUAGE_TYPE_REQ)CGS_SET_LANGUAGE_TYPE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Prints to the console, with no newline, on every call; the nested Factory.Create
            // builds the same object without any output.
            Console.Write("ProtocolCreate");
            return new CGS_SET_LANGUAGE_TYPE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ";
        }

        public override void Init()
        {
            CGS_SET_LANGUAGE_TYPE_REQ.Init(this);
        }

        public static void Init(CGS_SET_LANGUAGE_TYPE_REQ self)
        {
            // Zero is the same value a newly constructed object already holds, so Init matters
            // most when an object is reused.
            self.m_byLangType = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_SET_LANGUAGE_TYPE_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_SET_LANGUAGE_TYPE_REQ arg)
        {
            this.m_byLangType = arg.m_byLangType;
        }

        public Boolean Compare(CGS_SET_LANGUAGE_TYPE_REQ arg)
        {
            Boolean bResult = true;
            bResult &= this.m_byLangType == arg.m_byLangType;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_SET_LANGUAGE_TYPE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_SET_LANGUAGE_TYPE_REQ obj = this;
            // A class's this cannot be passed by ref, so it is copied into a local first; Read
            // then fills the same object through that local.
            CGS_SET_LANGUAGE_TYPE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_SET_LANGUAGE_TYPE_REQ arg)
        {
            // The byte is the only payload, and its single-byte width must match what the reading
            // side expects.
            Protocol.Write(packet, arg.m_byLangType);
        }

        public static void Read(Packet packet, ref CGS_SET_LANGUAGE_TYPE_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_byLangType);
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
                // Id 36 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)36, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_SET_LANGUAGE_TYPE_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_SET_LANGUAGE_TYPE_REQ();
            }
        }
    }
}
