/*
 * Defines a request message with no fields and its nested factory, which registers with
 * ProtocolBroker in the "ProtocolGuild" group and keeps the result in selfInstance. Messages are
 * made either by CreateInstance, which goes through the registered factory's getProtocol, or by
 * the factory's Create, which builds a fresh object. With nothing to store, Init, CopyFrom, Write
 * and Read are empty, and Compare returns true for any pair. Factory.Init must come first, because
 * Instance() returns null until it has run.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class CGS_WRITE_BOARD_REQ : Protocol 
    {
        public CGS_WRITE_BOARD_REQ()
        {
        }

        public static CGS_WRITE_BOARD_REQ CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not set selfInstance yet.
            return (CGS_WRITE_BOARD_REQ)CGS_WRITE_BOARD_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_WRITE_BOARD_REQ();
        }

        public override string repository_id()
        {
            // Returns the same string as Factory.repository_id, character for character.
            return "WD_ProtocolGuild.CGS_WRITE_BOARD_REQ";
        }

        public override void Init()
        {
            CGS_WRITE_BOARD_REQ.Init(this);
        }

        public static void Init(CGS_WRITE_BOARD_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_WRITE_BOARD_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_WRITE_BOARD_REQ arg)
        {
        }

        public Boolean Compare(CGS_WRITE_BOARD_REQ arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The static Write adds no bytes, so the base part is the whole content written here.
            CGS_WRITE_BOARD_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // Read ignores the packet, so this instance is left unchanged.
            CGS_WRITE_BOARD_REQ obj = this;
            CGS_WRITE_BOARD_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_WRITE_BOARD_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_WRITE_BOARD_REQ arg)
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
            /// The cast throws InvalidCastException if the broker returns a factory of another
            /// type.
            /// </summary>
            public static void Init()
            {
                // Id 49 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)49, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.CGS_WRITE_BOARD_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_WRITE_BOARD_REQ();
            }
        }
    }
}
