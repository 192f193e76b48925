/*
 * A request carrying a single byte, m_byStep, which is reset by Init, copied by CopyFrom, checked
 * by Compare and placed on the wire after the common Protocol part by WritePacket. ReadPacket
 * reads that byte into this object through the static Read, and Factory.Init registers the type as
 * id 148, which CreateInstance requires first.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_TUTORIAL_COMPLETE_REQ : Protocol 
    {
        /// <summary>
        /// A byte, so only 0 to 255 fit; Init and a fresh instance both hold 0.
        /// </summary>
        public byte	m_byStep;

        public CGS_TUTORIAL_COMPLETE_REQ()
        {
        }

        public static CGS_TUTORIAL_COMPLETE_REQ CreateInstance()
        {
            return (CGS_TUTORIAL_COMPLETE_REQ)CGS_TUTORIAL_COMPLETE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_TUTORIAL_COMPLETE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ";
        }

        public override void Init()
        {
            CGS_TUTORIAL_COMPLETE_REQ.Init(this);
        }

        public static void Init(CGS_TUTORIAL_COMPLETE_REQ self)
        {
            self.m_byStep = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_TUTORIAL_COMPLETE_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_TUTORIAL_COMPLETE_REQ arg)
        {
            this.m_byStep = arg.m_byStep;
        }

        public Boolean Compare(CGS_TUTORIAL_COMPLETE_REQ arg)
        {
            Boolean bResult = true;
            // True only when both bytes match: 3 against 3 gives true, 3 against 4 gives false.
            bResult &= this.m_byStep == arg.m_byStep;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_TUTORIAL_COMPLETE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_TUTORIAL_COMPLETE_REQ obj = this;
            // Passing the local obj by ref lets Read write arg.m_byStep, and because obj still
            // refers to this, the byte lands on this object.
            CGS_TUTORIAL_COMPLETE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_TUTORIAL_COMPLETE_REQ arg)
        {
            // Write and Read must handle m_byStep at the same position, or the reader would take a
            // different value from the stream.
            Protocol.Write(packet, arg.m_byStep);
        }

        public static void Read(Packet packet, ref CGS_TUTORIAL_COMPLETE_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_byStep);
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
                // Id 148 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)148, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_TUTORIAL_COMPLETE_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_TUTORIAL_COMPLETE_REQ();
            }
        }
    }
}
