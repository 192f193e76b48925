/*
 * Defines a guild-protocol message that carries a single Int16 error code, with a nested factory
 * that registers it under "ProtocolGuild". A message is obtained through CreateInstance, which
 * needs Factory.Init to have run. Its code is filled in and then sent with WritePacket: the base
 * Protocol part goes first, then the code. On receipt, ReadPacket restores only the code into the
 * same object.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_MY_GUILD_DETAIL_INFO_NAK : Protocol 
    {
        /// <summary>
        /// Holds any Int16 value, -32768 to 32767. Init resets it to 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_MY_GUILD_DETAIL_INFO_NAK()
        {
        }

        public static GSC_MY_GUILD_DETAIL_INFO_NAK CreateInstance()
        {
            // Depends on selfInstance, which is null until Factory.Init is called. Before that,
            // this line throws NullReferenceException.
            return (GSC_MY_GUILD_DETAIL_INFO_NAK)GSC_MY_GUILD_DETAIL_INFO_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_MY_GUILD_DETAIL_INFO_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NAK";
        }

        public override void Init()
        {
            GSC_MY_GUILD_DETAIL_INFO_NAK.Init(this);
        }

        public static void Init(GSC_MY_GUILD_DETAIL_INFO_NAK self)
        {
            // Because Init resets the code to 0, an object reused after Init sends 0 unless the
            // code is set again.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_MY_GUILD_DETAIL_INFO_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_MY_GUILD_DETAIL_INFO_NAK arg)
        {
            // Plain value copy. A null arg throws NullReferenceException.
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_MY_GUILD_DETAIL_INFO_NAK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base part is written before the body. The receiver's field order must match.
            GSC_MY_GUILD_DETAIL_INFO_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_MY_GUILD_DETAIL_INFO_NAK obj = this;
            // Read assigns fields through obj, which refers to this, so the decoded code ends up
            // on this object.
            GSC_MY_GUILD_DETAIL_INFO_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_MY_GUILD_DETAIL_INFO_NAK arg)
        {
            // Exactly one Int16 goes out, mirroring the single read below.
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_MY_GUILD_DETAIL_INFO_NAK arg)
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

            /// <summary>
            /// Stores the registered factory in selfInstance. CreateInstance and factoryObject work
            /// only after this.
            /// </summary>
            public static void Init()
            {
                // Id 2 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)2, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_MY_GUILD_DETAIL_INFO_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_MY_GUILD_DETAIL_INFO_NAK();
            }
        }
    }
}
