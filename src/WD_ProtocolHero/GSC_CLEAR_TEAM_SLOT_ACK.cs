/*
 * Defines a message with no fields of its own, so its packet holds only the base Protocol part
 * that WritePacket writes before calling the empty static Write. Factory.Init registers a Factory
 * with ProtocolBroker and keeps the returned object in selfInstance. CreateInstance and
 * factoryObject both go through that object, so registration must come first. Init, CopyFrom and
 * Compare have nothing to reset, copy or compare.
 */
using System;
using ReaL;

namespace WD_ProtocolHero
{
    [System.Serializable]
    public class GSC_CLEAR_TEAM_SLOT_ACK : Protocol 
    {
        public GSC_CLEAR_TEAM_SLOT_ACK()
        {
        }

        public static GSC_CLEAR_TEAM_SLOT_ACK CreateInstance()
        {
            // Gets the object from the registered Factory's getProtocol and casts it. Before
            // Factory.Init runs, Instance() is null and this throws NullReferenceException.
            return (GSC_CLEAR_TEAM_SLOT_ACK)GSC_CLEAR_TEAM_SLOT_ACK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_CLEAR_TEAM_SLOT_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK";
        }

        public override void Init()
        {
            GSC_CLEAR_TEAM_SLOT_ACK.Init(this);
        }

        public static void Init(GSC_CLEAR_TEAM_SLOT_ACK self)
        {
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CLEAR_TEAM_SLOT_ACK.Factory.Instance();
        }

        public void CopyFrom(GSC_CLEAR_TEAM_SLOT_ACK arg)
        {
        }

        public Boolean Compare(GSC_CLEAR_TEAM_SLOT_ACK arg)
        {
            // The result is true for any argument, even null, because no field is read.
            Boolean bResult = true;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_CLEAR_TEAM_SLOT_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CLEAR_TEAM_SLOT_ACK obj = this;
            // Read takes a ref parameter and this cannot be passed by ref, so a local holding the
            // same reference is used. Nothing is read, not even the base part.
            GSC_CLEAR_TEAM_SLOT_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CLEAR_TEAM_SLOT_ACK arg)
        {
        }

        public static void Read(Packet packet, ref GSC_CLEAR_TEAM_SLOT_ACK arg)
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
            /// Keeps the broker's return value rather than the new Factory itself. The cast throws
            /// InvalidCastException if that value is of another type.
            /// </summary>
            public static void Init()
            {
                // Id 19 in "ProtocolHero".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolHero", (int)19, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolHero.GSC_CLEAR_TEAM_SLOT_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CLEAR_TEAM_SLOT_ACK();
            }
        }
    }
}
