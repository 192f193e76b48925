/*
 * Defines a reply message with no payload, registered under "ProtocolAuth" with id 17. WritePacket
 * sends only the base Protocol part, and ReadPacket reads nothing, because the static Write and
 * Read are empty. Init, CopyFrom and Compare have no fields to handle. CreateInstance relies on
 * Factory.Init having stored the singleton first, since Instance otherwise returns null.
 */
using System;
using ReaL;

namespace WD_ProtocolAuth
{
    [System.Serializable]
    public class GSC_CREATE_USERNICK_ACK : Protocol 
    {
        public GSC_CREATE_USERNICK_ACK()
        {
        }

        public static GSC_CREATE_USERNICK_ACK CreateInstance()
        {
            // Throws NullReferenceException when no factory has been registered yet.
            return (GSC_CREATE_USERNICK_ACK)GSC_CREATE_USERNICK_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // Logs to the console. The factory's own Create does not.
            Console.Write("ProtocolCreate");
            return new GSC_CREATE_USERNICK_ACK();
        }

        public override string repository_id()
        {
            // Keep this identical to Factory.repository_id.
            return "WD_ProtocolAuth.GSC_CREATE_USERNICK_ACK";
        }

        public override void Init()
        {
            GSC_CREATE_USERNICK_ACK.Init(this);
        }

        public static void Init(GSC_CREATE_USERNICK_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CREATE_USERNICK_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CREATE_USERNICK_ACK arg)
        {
        }

        public Boolean Compare(GSC_CREATE_USERNICK_ACK arg)
        {
            Boolean bResult = true;
            // Always true, because no field exists to differ.
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The packet holds only the base part, because the static Write below adds nothing.
            GSC_CREATE_USERNICK_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CREATE_USERNICK_ACK obj = this;
            GSC_CREATE_USERNICK_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CREATE_USERNICK_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_CREATE_USERNICK_ACK arg)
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
            /// Registers under "ProtocolAuth" with id 17 and stores the result as the singleton.
            /// </summary>
            public static void Init()
            {
                // Id 17 in "ProtocolAuth".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolAuth", (int)17, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolAuth.GSC_CREATE_USERNICK_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CREATE_USERNICK_ACK();
            }
        }
    }
}
