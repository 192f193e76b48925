/*
 * Defines a network message whose only content is an Int16 error code, with the nested factory the
 * broker uses to build it. Factory.Init must run before CreateInstance or factoryObject, because
 * both return the selfInstance that Init stores. For sending, WritePacket puts the base Protocol
 * data and then the code into the packet. For receiving, ReadPacket reads the code into this same
 * object. Init sets the code back to 0.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_GUILD_RANK_NAK : Protocol 
    {
        /// <summary>
        /// The code travels as a signed 16-bit value, so only -32768 to 32767 can be carried.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_GUILD_RANK_NAK()
        {
        }

        public static GSC_GUILD_RANK_NAK CreateInstance()
        {
            // This throws NullReferenceException if Factory.Init has not yet stored selfInstance.
            return (GSC_GUILD_RANK_NAK)GSC_GUILD_RANK_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            // This prints "ProtocolCreate" to the console, which the factory's own Create does
            // not.
            Console.Write("ProtocolCreate");
            return new GSC_GUILD_RANK_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_GUILD_RANK_NAK";
        }

        public override void Init()
        {
            GSC_GUILD_RANK_NAK.Init(this);
        }

        public static void Init(GSC_GUILD_RANK_NAK self)
        {
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_GUILD_RANK_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_GUILD_RANK_NAK arg)
        {
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_GUILD_RANK_NAK arg)
        {
            Boolean bResult = true;
            // Because of &=, the result is true only if the codes match.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            // The base part comes before the code; swapping these calls would change the byte
            // layout a reader expects.
            Protocol.Write(packet, this);
            GSC_GUILD_RANK_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // The local obj refers to this, so Read writes the code straight into this instance's
            // field.
            GSC_GUILD_RANK_NAK obj = this;
            GSC_GUILD_RANK_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_GUILD_RANK_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_GUILD_RANK_NAK arg)
        {
            Protocol.Read(packet, ref arg.m_wErrorCode);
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
                // Id 21 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)21, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_GUILD_RANK_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_GUILD_RANK_NAK();
            }
        }
    }
}
