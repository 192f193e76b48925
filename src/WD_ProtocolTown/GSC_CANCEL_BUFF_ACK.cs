/*
 * Carries one UserPointInfo structure as a message in the "ProtocolTown" group. The structure is
 * allocated with the message, and every operation, from Init to Write and Read, passes straight to
 * the matching UserPointInfo member. WritePacket precedes the structure with the base Protocol
 * data. The nested Factory registers the type with ProtocolBroker, and its Init must come before
 * any use of CreateInstance or factoryObject.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class GSC_CANCEL_BUFF_ACK : Protocol 
    {
        /// <summary>
        /// Allocated by the initializer, so Init, CopyFrom and Read can call into it without a null
        /// check.
        /// </summary>
        public UserPointInfo	m_kUserPoint = new UserPointInfo();

        public GSC_CANCEL_BUFF_ACK()
        {
        }

        /// <summary>
        /// Downcasts the object returned by the registered factory's getProtocol. If Factory.Init
        /// has not run, this throws NullReferenceException.
        /// </summary>
        public static GSC_CANCEL_BUFF_ACK CreateInstance()
        {
            return (GSC_CANCEL_BUFF_ACK)GSC_CANCEL_BUFF_ACK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// This override writes "ProtocolCreate" to the console. Factory.Create does not.
        /// </summary>
        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new GSC_CANCEL_BUFF_ACK();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_CANCEL_BUFF_ACK";
        }

        public override void Init()
        {
            GSC_CANCEL_BUFF_ACK.Init(this);
        }

        public static void Init(GSC_CANCEL_BUFF_ACK self)
        {
            self.m_kUserPoint.Init();
        }

        public override ProtocolFactory factoryObject()
        {
            return GSC_CANCEL_BUFF_ACK.Factory.Instance();
        }

        /// <summary>
        /// Fills this message's own UserPointInfo from arg's rather than taking arg's reference.
        /// How deep the copy goes depends on UserPointInfo.CopyFrom.
        /// </summary>
        public void CopyFrom(GSC_CANCEL_BUFF_ACK arg)
        {
            this.m_kUserPoint.CopyFrom((UserPointInfo)arg.m_kUserPoint);
        }

        public Boolean Compare(GSC_CANCEL_BUFF_ACK arg)
        {
            Boolean bResult = true;
            bResult &= this.m_kUserPoint.Compare((UserPointInfo)arg.m_kUserPoint);
            return bResult;
        }

        /// <summary>
        /// The packet holds the base Protocol data followed by the UserPointInfo bytes, and Read
        /// has to follow the same sequence.
        /// </summary>
        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            GSC_CANCEL_BUFF_ACK.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            GSC_CANCEL_BUFF_ACK obj = this;
            GSC_CANCEL_BUFF_ACK.Read(packet, ref obj);
        }

        public static void Write(Packet packet, GSC_CANCEL_BUFF_ACK arg)
        {
            UserPointInfo.Write(packet, (UserPointInfo)arg.m_kUserPoint);
        }

        /// <summary>
        /// The field is passed by ref, so UserPointInfo.Read may fill the existing object or
        /// replace it.
        /// </summary>
        public static void Read(Packet packet, ref GSC_CANCEL_BUFF_ACK arg)
        {
            UserPointInfo.Read(packet, ref arg.m_kUserPoint);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static Factory selfInstance = null;

            /// <summary>
            /// selfInstance stays null until this registration runs.
            /// </summary>
            public static void Init()
            {
                // Id 93 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)93, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.GSC_CANCEL_BUFF_ACK";
            }

            public override Protocol Create()
            {
                return new GSC_CANCEL_BUFF_ACK();
            }
        }
    }
}
