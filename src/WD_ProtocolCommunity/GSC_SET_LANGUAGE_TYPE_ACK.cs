/*
 * Represents an empty success reply to setting the language type. Only the base Protocol part
 * travels, because Write and Read process no fields of their own. Factory.Init must register with
 * ProtocolBroker before CreateInstance or factoryObject, since both read selfInstance. Init,
 * CopyFrom and Compare do nothing field-related, and Compare therefore always reports equality.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class GSC_SET_LANGUAGE_TYPE_ACK : Protocol 
    {
        public GSC_SET_LANGUAGE_TYPE_ACK()
        {
        }

        public static GSC_SET_LANGUAGE_TYPE_ACK CreateInstance()
        {
            return (GSC_SET_LANGUAGE_TYPE_ACK)GSC_SET_LANGUAGE_TYPE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_SET_LANGUAGE_TYPE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK";
        }

        public override void Init()
        {
            GSC_SET_LANGUAGE_TYPE_ACK.Init(this);
        }

        /// <summary>
        /// Empty because the type holds no fields. The override Init still calls it.
        /// </summary>
        public static void Init(GSC_SET_LANGUAGE_TYPE_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_SET_LANGUAGE_TYPE_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_SET_LANGUAGE_TYPE_ACK arg)
        {
        }

        public Boolean Compare(GSC_SET_LANGUAGE_TYPE_ACK arg)
        {
            Boolean bResult = true;
            // Returns true for any argument, since there is no field to compare.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base Protocol part is all this message puts on the wire.
            GSC_SET_LANGUAGE_TYPE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_SET_LANGUAGE_TYPE_ACK obj = this;
            // The local reference satisfies the ref parameter, although the empty Read never uses
            // it.
            GSC_SET_LANGUAGE_TYPE_ACK.Read(packet, ref obj);
        }

        /// <summary>
        /// Any field added to this message must be written here and read in Read in the same order.
        /// </summary>
        public static void Write(Packet packet, GSC_SET_LANGUAGE_TYPE_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_SET_LANGUAGE_TYPE_ACK arg)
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
            /// Sets selfInstance. Until then, CreateInstance throws a NullReferenceException.
            /// </summary>
            public static void Init()
            {
                // Id 37 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)37, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.GSC_SET_LANGUAGE_TYPE_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_SET_LANGUAGE_TYPE_ACK();
            }
        }
    }
}
