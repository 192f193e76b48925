/*
 * Defines a request message with no payload fields, so what WritePacket puts on the wire is only
 * the base Protocol part. Instances come from the factory registered under group "ProtocolAuth"
 * with id 0. Factory.Init must run before CreateInstance or factoryObject can return anything but
 * null, because selfInstance starts as null. Read, Write and CopyFrom are empty and Compare is
 * always true, since there is no field to move or compare.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class CLS_CURRENT_VERSION_REQ : Protocol 
    {
        public CLS_CURRENT_VERSION_REQ()
        {
        }

        public static CLS_CURRENT_VERSION_REQ CreateInstance()
        {
            // Casts whatever getProtocol returns from the registered factory. If Factory.Init has
            // not run, Instance returns null and this line throws NullReferenceException.
            return (CLS_CURRENT_VERSION_REQ)CLS_CURRENT_VERSION_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Writes to the console before constructing. Factory.Create builds the same type
            // without any output.
            Console.Write("ProtocolCreate");
            return new CLS_CURRENT_VERSION_REQ();
        }

        public override string repository_id()
        {
            // This string is identical to Factory.repository_id below, so keep the two in step.
            return "WD_ProtocolAuth.CLS_CURRENT_VERSION_REQ";
        }

        public override void Init()
        {
            CLS_CURRENT_VERSION_REQ.Init(this);
        }

        public static void Init(CLS_CURRENT_VERSION_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CLS_CURRENT_VERSION_REQ.Factory.Instance();
        }

        public void CopyFrom(CLS_CURRENT_VERSION_REQ arg)
        {
        }

        public Boolean Compare(CLS_CURRENT_VERSION_REQ arg)
        {
            Boolean bResult = true;
            // With no fields to check, any two instances compare equal.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The static Write adds nothing, so the packet holds only what Protocol.Write emits
            // for the base part.
            CLS_CURRENT_VERSION_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CLS_CURRENT_VERSION_REQ obj = this;
            CLS_CURRENT_VERSION_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CLS_CURRENT_VERSION_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CLS_CURRENT_VERSION_REQ arg)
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
            /// Registers a new Factory with ProtocolBroker under "ProtocolAuth" and id 0. The
            /// broker's return value, cast to Factory, becomes the singleton that Instance hands
            /// out.
            /// </summary>
            public static void Init()
            {
                // Id 0 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)0, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.CLS_CURRENT_VERSION_REQ";
            }

            public override Protocol Create()
            {
                return new CLS_CURRENT_VERSION_REQ();
            }
        }
    }
}
