/*
 * Defines a request message carrying one text field, m_szMessage, with a nested factory registered
 * with ProtocolBroker in the "ProtocolGuild" group. To send, WritePacket puts the base Protocol
 * part first and then the message text. To receive, ReadPacket fills m_szMessage on this instance
 * from the packet. Init, CopyFrom and Compare each work on that one field. Factory.Init must
 * register the factory before CreateInstance or factoryObject is used, as both read selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_WRITE_NOTICE_REQ : Protocol 
    {
        /// <summary>
        /// Starts as an empty string rather than null, and Init sets it back to empty.
        /// </summary>
        public String	m_szMessage = string.Empty;

        public CGS_WRITE_NOTICE_REQ()
        {
        }

        public static CGS_WRITE_NOTICE_REQ CreateInstance()
        {
            return (CGS_WRITE_NOTICE_REQ)CGS_WRITE_NOTICE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_WRITE_NOTICE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ";
        }

        public override void Init()
        {
            CGS_WRITE_NOTICE_REQ.Init(this);
        }

        public static void Init(CGS_WRITE_NOTICE_REQ self)
        {
            self.m_szMessage = string.Empty;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_WRITE_NOTICE_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_WRITE_NOTICE_REQ arg)
        {
            // Strings cannot be changed in place, so sharing the reference with arg is enough for
            // a copy.
            this.m_szMessage = arg.m_szMessage;
        }

        public Boolean Compare(CGS_WRITE_NOTICE_REQ arg)
        {
            Boolean bResult = true;
            // Compares the text by value, so two separate strings holding the same characters
            // count as equal.
            bResult &= this.m_szMessage == arg.m_szMessage;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_WRITE_NOTICE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_WRITE_NOTICE_REQ obj = this;
            CGS_WRITE_NOTICE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_WRITE_NOTICE_REQ arg)
        {
            // The message is the only field, so it follows the base part directly in the packet.
            Protocol.Write(packet, arg.m_szMessage);
        }

        public static void Read(Packet packet, ref CGS_WRITE_NOTICE_REQ arg)
        {
            // The field is passed by ref so Protocol.Read can assign the read string straight into
            // it.
            Protocol.Read(packet, ref arg.m_szMessage);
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
                // Id 46 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)46, new Factory());
            }

            public static Factory Instance()
            {
                // Returns null until Factory.Init has run.
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_WRITE_NOTICE_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_WRITE_NOTICE_REQ();
            }
        }
    }
}
