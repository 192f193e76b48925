/*
 * An empty server-to-client message of the "ProtocolTown" group: it has no fields of its own, so
 * writing it puts only the base Protocol part on the packet, and reading it takes nothing. Its
 * nested Factory registers with ProtocolBroker under id 103 and then hands out instances.
 * Factory.Init must run before CreateInstance or factoryObject, because Instance returns the
 * stored selfInstance, which is null until Init sets it.
 */
using System;
using ReaL;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class SCA_BATTLE_REVENGE_ACK : Protocol 
    {
        public SCA_BATTLE_REVENGE_ACK()
        {
        }

        public static SCA_BATTLE_REVENGE_ACK CreateInstance()
        {
            // Goes through the registered factory, so before Factory.Init this dereferences null
            // and throws.
            return (SCA_BATTLE_REVENGE_ACK)SCA_BATTLE_REVENGE_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Unlike Factory.Create, this path writes a marker to the console before it builds the
            // instance.
            Console.Write("ProtocolCreate");
            return new SCA_BATTLE_REVENGE_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK";
        }

        public override void Init()
        {
            SCA_BATTLE_REVENGE_ACK.Init(this);
        }

        public static void Init(SCA_BATTLE_REVENGE_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return SCA_BATTLE_REVENGE_ACK.Factory.Instance();
        }

        public void CopyFrom(SCA_BATTLE_REVENGE_ACK arg)
        {
        }

        public Boolean Compare(SCA_BATTLE_REVENGE_ACK arg)
        {
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base Protocol part is written first, and this type adds nothing after it.
            Protocol.Write(packet, this);
            SCA_BATTLE_REVENGE_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            SCA_BATTLE_REVENGE_ACK obj = this;
            SCA_BATTLE_REVENGE_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, SCA_BATTLE_REVENGE_ACK arg)
        {
        }

        public static void Read(Packet packet, ref SCA_BATTLE_REVENGE_ACK arg)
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
            /// The cast keeps what registProtocolFactory returns as this type's single shared
            /// factory, which Instance then gives out.
            /// </summary>
            public static void Init()
            {
                // Id 103 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)103, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.SCA_BATTLE_REVENGE_ACK";
            }

            public override Protocol Create()
            {
                return new SCA_BATTLE_REVENGE_ACK();
            }
        }
    }
}
