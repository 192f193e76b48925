/*
 * Wraps three notification setting bytes (notice, town, battle) as a ProtocolCommunity message
 * registered under id 33. The static Write and Read carry the bytes untagged, in the fixed order
 * m_byNoticsFlag, m_byTownFlag, m_byBattleFlag, so both sides must keep that order. WritePacket
 * puts the base Protocol part ahead of them, while ReadPacket reads only the three bytes.
 * CreateInstance and factoryObject both depend on Factory.Init having set selfInstance.
 */
using System;
using ReaL;

namespace WD_ProtocolCommunity
{
    [System.Serializable]
    public class CGS_SET_NOTICE_NOTIFICATIONS_REQ : Protocol 
    {
        public byte	m_byNoticsFlag;
        public byte	m_byTownFlag;
        public byte	m_byBattleFlag;

        public CGS_SET_NOTICE_NOTIFICATIONS_REQ()
        {
        }

        public static CGS_SET_NOTICE_NOTIFICATIONS_REQ CreateInstance()
        {
            // selfInstance stays null until Factory.Init runs, and calling getProtocol on it
            // before then throws NullReferenceException.
            return (CGS_SET_NOTICE_NOTIFICATIONS_REQ)CGS_SET_NOTICE_NOTIFICATIONS_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_SET_NOTICE_NOTIFICATIONS_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ";
        }

        public override void Init()
        {
            CGS_SET_NOTICE_NOTIFICATIONS_REQ.Init(this);
        }

        /// <summary>
        /// Clears all three flags to 0, which is also the state of a freshly constructed object.
        /// </summary>
        public static void Init(CGS_SET_NOTICE_NOTIFICATIONS_REQ self)
        {
            self.m_byNoticsFlag = 0;
            self.m_byTownFlag = 0;
            self.m_byBattleFlag = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_SET_NOTICE_NOTIFICATIONS_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_SET_NOTICE_NOTIFICATIONS_REQ arg)
        {
            this.m_byNoticsFlag = arg.m_byNoticsFlag;
            this.m_byTownFlag = arg.m_byTownFlag;
            this.m_byBattleFlag = arg.m_byBattleFlag;
        }

        public Boolean Compare(CGS_SET_NOTICE_NOTIFICATIONS_REQ arg)
        {
            Boolean bResult = true;
            // &= does not short-circuit, so every flag is checked. For example, flags 1,1,0
            // against 1,0,0 give false because of the town flag alone.
            bResult &= this.m_byNoticsFlag == arg.m_byNoticsFlag;
            bResult &= this.m_byTownFlag == arg.m_byTownFlag;
            bResult &= this.m_byBattleFlag == arg.m_byBattleFlag;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_SET_NOTICE_NOTIFICATIONS_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            // this cannot be passed by ref inside a class, so a local copy of the reference is
            // passed and Read fills this same object.
            CGS_SET_NOTICE_NOTIFICATIONS_REQ obj = this;
            CGS_SET_NOTICE_NOTIFICATIONS_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_SET_NOTICE_NOTIFICATIONS_REQ arg)
        {
            // This order must match Read exactly. Swapping two writes would place the town value
            // into the notice field on the receiving side, with no error raised.
            Protocol.Write(packet, arg.m_byNoticsFlag);
            Protocol.Write(packet, arg.m_byTownFlag);
            Protocol.Write(packet, arg.m_byBattleFlag);
        }

        public static void Read(Packet packet, ref CGS_SET_NOTICE_NOTIFICATIONS_REQ arg)
        {
            Protocol.Read(packet, ref arg.m_byNoticsFlag);
            Protocol.Read(packet, ref arg.m_byTownFlag);
            Protocol.Read(packet, ref arg.m_byBattleFlag);
        }

        public class Factory : ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            /// <summary>
            /// Stays null until Init registers the factory; Instance returns whatever is stored
            /// here.
            /// </summary>
            public static Factory selfInstance = null;

            public static void Init()
            {
                // Id 33 in "ProtocolCommunity".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolCommunity", (int)33, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolCommunity.CGS_SET_NOTICE_NOTIFICATIONS_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_SET_NOTICE_NOTIFICATIONS_REQ();
            }
        }
    }
}
