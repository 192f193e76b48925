/*
 * Serializable request with no payload, so only its type and the base Protocol part identify it on
 * the wire. Write and Read are empty, which makes WritePacket emit the base part alone and
 * ReadPacket read nothing. CopyFrom and Compare have nothing to handle. CreateInstance returns an
 * instance only after Factory.Init has put the registered factory in selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_GUILDBATTLE_DEFAULT_WIN_REQ : Protocol 
    {
        public CGS_GUILDBATTLE_DEFAULT_WIN_REQ()
        {
        }

        public static CGS_GUILDBATTLE_DEFAULT_WIN_REQ CreateInstance()
        {
            return (CGS_GUILDBATTLE_DEFAULT_WIN_REQ)CGS_GUILDBATTLE_DEFAULT_WIN_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_GUILDBATTLE_DEFAULT_WIN_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ";
        }

        public override void Init()
        {
            CGS_GUILDBATTLE_DEFAULT_WIN_REQ.Init(this);
        }

        public static void Init(CGS_GUILDBATTLE_DEFAULT_WIN_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GUILDBATTLE_DEFAULT_WIN_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GUILDBATTLE_DEFAULT_WIN_REQ arg)
        {
        }

        /// <summary>
        /// Returns true for any argument, null included, since no field of arg is read.
        /// </summary>
        public Boolean Compare(CGS_GUILDBATTLE_DEFAULT_WIN_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_GUILDBATTLE_DEFAULT_WIN_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read ignores its packet, so this call leaves both the packet and the object
            // untouched.
            CGS_GUILDBATTLE_DEFAULT_WIN_REQ obj = this;
            CGS_GUILDBATTLE_DEFAULT_WIN_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_GUILDBATTLE_DEFAULT_WIN_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_GUILDBATTLE_DEFAULT_WIN_REQ arg)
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
            /// Must run before CreateInstance; otherwise Instance returns null and the getProtocol
            /// call there throws NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 85 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)85, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_GUILDBATTLE_DEFAULT_WIN_REQ";
            }

            /// <summary>
            /// Returns a new instance without console output, unlike the Create on the message
            /// class.
            /// </summary>
            public override Protocol Create()
            {
                return new CGS_GUILDBATTLE_DEFAULT_WIN_REQ();
            }
        }
    }
}
