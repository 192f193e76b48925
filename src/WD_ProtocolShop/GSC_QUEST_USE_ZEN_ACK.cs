/*
 * A message with no fields, registered as id 28 of "ProtocolShop". Its packet holds only what
 * Protocol.Write(packet, this) writes. Init, CopyFrom, Write and Read do nothing, and Compare
 * always returns true. Factory.Init has to run before CreateInstance or factoryObject, which read
 * selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolShop
{
    [System.Serializable]
    public class GSC_QUEST_USE_ZEN_ACK : Protocol 
    {
        public GSC_QUEST_USE_ZEN_ACK()
        {
        }

        public static GSC_QUEST_USE_ZEN_ACK CreateInstance()
        {
            // Throws NullReferenceException until Factory.Init has stored selfInstance.
            return (GSC_QUEST_USE_ZEN_ACK)GSC_QUEST_USE_ZEN_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Each call prints "ProtocolCreate". The nested Factory.Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_QUEST_USE_ZEN_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK";
        }

        public override void Init()
        {
            GSC_QUEST_USE_ZEN_ACK.Init(this);
        }

        /// <summary>
        /// There are no fields, so this reset does nothing.
        /// </summary>
        public static void Init(GSC_QUEST_USE_ZEN_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_QUEST_USE_ZEN_ACK.Factory.Instance();
        }

        /// <summary>
        /// A no-op that accepts null without throwing, since arg is never read.
        /// </summary>
        public void CopyFrom(GSC_QUEST_USE_ZEN_ACK arg)
        {
        }

        /// <summary>
        /// True for every argument, null included.
        /// </summary>
        public Boolean Compare(GSC_QUEST_USE_ZEN_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // Only the base part is written, because the static Write is empty.
            Protocol.Write(packet, this);
            GSC_QUEST_USE_ZEN_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The static Read reads nothing, so the packet is left where it was.
            GSC_QUEST_USE_ZEN_ACK obj = this;
            GSC_QUEST_USE_ZEN_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_QUEST_USE_ZEN_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_QUEST_USE_ZEN_ACK arg)
        {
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
                // Id 28 in "ProtocolShop".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolShop", (int)28, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolShop.GSC_QUEST_USE_ZEN_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_QUEST_USE_ZEN_ACK();
            }
        }
    }
}
