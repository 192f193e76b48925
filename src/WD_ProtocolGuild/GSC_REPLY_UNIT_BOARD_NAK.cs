/*
 * Defines a guild-protocol message that holds one Int16 error code, with a nested factory that
 * registers it under "ProtocolGuild". The static Write and Read each move that one value, so the
 * packet body after the base part is just the code. A message is obtained with CreateInstance once
 * Factory.Init has run. WritePacket sends it, and ReadPacket fills an existing object from a
 * packet.
 */
using System;
using ReaL;

namespace WD_ProtocolGuild
{
    [System.Serializable]
    public class GSC_REPLY_UNIT_BOARD_NAK : Protocol 
    {
        /// <summary>
        /// Int16, -32768 to 32767. Init sets it to 0.
        /// </summary>
        public Int16	m_wErrorCode;

        public GSC_REPLY_UNIT_BOARD_NAK()
        {
        }

        public static GSC_REPLY_UNIT_BOARD_NAK CreateInstance()
        {
            // Fails with NullReferenceException until Factory.Init has stored selfInstance.
            return (GSC_REPLY_UNIT_BOARD_NAK)GSC_REPLY_UNIT_BOARD_NAK.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_REPLY_UNIT_BOARD_NAK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK";
        }

        public override void Init()
        {
            GSC_REPLY_UNIT_BOARD_NAK.Init(this);
        }

        public static void Init(GSC_REPLY_UNIT_BOARD_NAK self)
        {
            // Resets the code to 0, so an unset code is sent as 0.
            self.m_wErrorCode = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_REPLY_UNIT_BOARD_NAK.Factory.Instance();
        }

        public void CopyFrom(GSC_REPLY_UNIT_BOARD_NAK arg)
        {
            // Value copy. A null arg throws NullReferenceException.
            this.m_wErrorCode = arg.m_wErrorCode;
        }

        public Boolean Compare(GSC_REPLY_UNIT_BOARD_NAK arg)
        {
            Boolean bResult = true;
            // The result is just this one equality, because bResult starts as true.
            bResult &= this.m_wErrorCode == arg.m_wErrorCode;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            // The base part is written before the code, so the receiver has to read in that order.
            GSC_REPLY_UNIT_BOARD_NAK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_REPLY_UNIT_BOARD_NAK obj = this;
            // Read writes through obj, which is this object, so the code lands here.
            GSC_REPLY_UNIT_BOARD_NAK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_REPLY_UNIT_BOARD_NAK arg)
        {
            Protocol.Write(packet, arg.m_wErrorCode);
        }

        public static void Read(Packet packet, ref GSC_REPLY_UNIT_BOARD_NAK arg)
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
            /// Sets selfInstance so that Instance(), CreateInstance and factoryObject can find the
            /// factory.
            /// </summary>
            public static void Init()
            {
                // Id 57 in "ProtocolGuild".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolGuild", (int)57, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolGuild.GSC_REPLY_UNIT_BOARD_NAK";
            }

            public override Protocol Create()
            {
                return new GSC_REPLY_UNIT_BOARD_NAK();
            }
        }
    }
}
