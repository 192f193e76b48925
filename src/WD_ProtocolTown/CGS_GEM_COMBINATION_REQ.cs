/*
 * Wraps a gem-combination request carrying a single Int32 item index. Init clears the index, and
 * CopyFrom and Compare read it from another instance. Write appends it after the common Protocol
 * part written by WritePacket, and Read restores it. Factory.Init binds the nested Factory to id
 * 126 in ProtocolTown, and CreateInstance relies on that binding having happened.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_GEM_COMBINATION_REQ : Protocol 
    {
        public Int32	m_nItemIndex;

        public CGS_GEM_COMBINATION_REQ()
        {
        }

        public static CGS_GEM_COMBINATION_REQ CreateInstance()
        {
            // getProtocol is called on the cached factory, and the cast to CGS_GEM_COMBINATION_REQ
            // throws InvalidCastException if the factory yields another type.
            return (CGS_GEM_COMBINATION_REQ)CGS_GEM_COMBINATION_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_GEM_COMBINATION_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_GEM_COMBINATION_REQ";
        }

        public override void Init()
        {
            CGS_GEM_COMBINATION_REQ.Init(this);
        }

        public static void Init(CGS_GEM_COMBINATION_REQ self)
        {
            self.m_nItemIndex = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_GEM_COMBINATION_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_GEM_COMBINATION_REQ arg)
        {
            this.m_nItemIndex = arg.m_nItemIndex;
        }

        public Boolean Compare(CGS_GEM_COMBINATION_REQ arg)
        {
            Boolean bResult = true;
            // With one field, the result is simply whether both item indexes are equal; for
            // example 7 and 7 gives true, 7 and 8 false.
            bResult &= this.m_nItemIndex == arg.m_nItemIndex;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_GEM_COMBINATION_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_GEM_COMBINATION_REQ obj = this;
            CGS_GEM_COMBINATION_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_GEM_COMBINATION_REQ arg)
        {
            // Must stay paired with the single Read in the method below; there are no other fields
            // in the payload.
            Protocol.Write(packet, arg.m_nItemIndex);
        }

        public static void Read(Packet packet, ref CGS_GEM_COMBINATION_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_nItemIndex);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// Running Init again re-registers and replaces selfInstance with the new cast result.
            /// </summary>
            public static void Init()
            {
                // Id 126 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)126, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_GEM_COMBINATION_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_GEM_COMBINATION_REQ();
            }
        }
    }
}
