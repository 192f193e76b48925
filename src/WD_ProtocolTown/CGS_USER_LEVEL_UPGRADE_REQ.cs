/*
 * Models a request that has no payload fields, so its packet consists of the common Protocol part
 * alone; a nested Factory is entered into ProtocolBroker as id 108 of "ProtocolTown".
 * CreateInstance, factoryObject and Factory.Instance all hand back state set by Factory.Init, so
 * registration must happen before any of them is used.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_USER_LEVEL_UPGRADE_REQ : Protocol 
    {
        public CGS_USER_LEVEL_UPGRADE_REQ()
        {
        }

        public static CGS_USER_LEVEL_UPGRADE_REQ CreateInstance()
        {
            // Throws NullReferenceException if called before Factory.Init, because Instance()
            // still returns null.
            return (CGS_USER_LEVEL_UPGRADE_REQ)CGS_USER_LEVEL_UPGRADE_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this override also prints "ProtocolCreate" to standard
            // output.
            Console.Write("ProtocolCreate");
            return new CGS_USER_LEVEL_UPGRADE_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ";
        }

        public override void Init()
        {
            CGS_USER_LEVEL_UPGRADE_REQ.Init(this);
        }

        public static void Init(CGS_USER_LEVEL_UPGRADE_REQ self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_USER_LEVEL_UPGRADE_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_USER_LEVEL_UPGRADE_REQ arg)
        {
        }

        public Boolean Compare(CGS_USER_LEVEL_UPGRADE_REQ arg)
        {
            // No fields, so the result is always true.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The common part goes through Protocol.Write; this type's own Write is empty.
            Protocol.Write(packet, this);
            CGS_USER_LEVEL_UPGRADE_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_USER_LEVEL_UPGRADE_REQ obj = this;
            CGS_USER_LEVEL_UPGRADE_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_USER_LEVEL_UPGRADE_REQ arg)
        {
        }

        public static void Read(Packet packet, ref CGS_USER_LEVEL_UPGRADE_REQ arg)
        {
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Holds the object returned by registration; stays null if Init never runs.
            /// </summary>
            public static Factory selfInstance = null;

            /// <summary>
            /// Casts whatever registProtocolFactory returns to Factory; any non-null object of a
            /// different type would throw InvalidCastException.
            /// </summary>
            public static void Init()
            {
                // Id 108 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)108, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_USER_LEVEL_UPGRADE_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_USER_LEVEL_UPGRADE_REQ();
            }
        }
    }
}
