/*
 * Carries a building-placement request: a building index, a cash amount, a float position, a
 * mirror setting and a tutorial flag. Init resets every field to its default, and CopyFrom and
 * Compare walk the same five fields. The static Write and Read encode them in one fixed order that
 * both sides must keep identical. The nested Factory registers under id 8 in ProtocolTown and must
 * be initialised before CreateInstance or factoryObject is used, because both read its cached
 * selfInstance.
 */
using System;
using ReaL;
using WD_Struct;

namespace WD_ProtocolTown
{
    [System.Serializable]
    public class CGS_CREATE_BUILDING_REQ : Protocol 
    {
        public Int32	m_nBuildingIndex;
        public Int32	m_nNeedCashPoint;
        /// <summary>
        /// Allocated up front so Init, CopyFrom, Compare and Write can call into it without a null
        /// check.
        /// </summary>
        public NetFloatPos	m_kPos = new NetFloatPos();
        public WD_Define.MIRROR_TYPE	m_eMirror;
        public byte	m_bIsTutorial;

        public CGS_CREATE_BUILDING_REQ()
        {
        }

        public static CGS_CREATE_BUILDING_REQ CreateInstance()
        {
            return (CGS_CREATE_BUILDING_REQ)CGS_CREATE_BUILDING_REQ.Factory.Instance().getProtocol();
        }

        public override Protocol Create()
        {
            Console.Write("ProtocolCreate");
            return new CGS_CREATE_BUILDING_REQ();
        }

        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_CREATE_BUILDING_REQ";
        }

        public override void Init()
        {
            CGS_CREATE_BUILDING_REQ.Init(this);
        }

        public static void Init(CGS_CREATE_BUILDING_REQ self)
        {
            self.m_nBuildingIndex = 0;
            self.m_nNeedCashPoint = 0;
            self.m_kPos.Init();
            self.m_eMirror = WD_Define.MIRROR_TYPE.M_180;
            self.m_bIsTutorial = 0;
        }

        public override ProtocolFactory factoryObject()
        {
            return CGS_CREATE_BUILDING_REQ.Factory.Instance();
        }

        public void CopyFrom(CGS_CREATE_BUILDING_REQ arg)
        {
            this.m_nBuildingIndex = arg.m_nBuildingIndex;
            this.m_nNeedCashPoint = arg.m_nNeedCashPoint;
            // Copies into this message's own position object rather than sharing arg's reference,
            // so the two requests never hold the same NetFloatPos instance.
            this.m_kPos.CopyFrom((NetFloatPos)arg.m_kPos);
            this.m_eMirror = arg.m_eMirror;
            this.m_bIsTutorial = arg.m_bIsTutorial;
        }

        public Boolean Compare(CGS_CREATE_BUILDING_REQ arg)
        {
            Boolean bResult = true;
            // Each check is combined with &=, so every field is compared even after a mismatch,
            // and the result is true only when all five agree.
            bResult &= this.m_nBuildingIndex == arg.m_nBuildingIndex;
            bResult &= this.m_nNeedCashPoint == arg.m_nNeedCashPoint;
            bResult &= this.m_kPos.Compare((NetFloatPos)arg.m_kPos);
            bResult &= this.m_eMirror == arg.m_eMirror;
            bResult &= this.m_bIsTutorial == arg.m_bIsTutorial;
            return bResult;
        }

        public override void WritePacket(Packet packet)
        {
            Protocol.Write(packet, this);
            CGS_CREATE_BUILDING_REQ.Write(packet, this);
        }

        public override void ReadPacket(Packet packet)
        {
            CGS_CREATE_BUILDING_REQ obj = this;
            CGS_CREATE_BUILDING_REQ.Read(packet, ref obj);
        }

        public static void Write(Packet packet, CGS_CREATE_BUILDING_REQ arg)
        {
            Protocol.Write(packet, arg.m_nBuildingIndex);
            Protocol.Write(packet, arg.m_nNeedCashPoint);
            NetFloatPos.Write(packet, (NetFloatPos)arg.m_kPos);
            // The enum is narrowed to a char for the wire, so its values must fit 0..65535; Read
            // reverses this through a temporary char.
            Protocol.Write(packet, (char)arg.m_eMirror);
            Protocol.Write(packet, arg.m_bIsTutorial);
        }

        public static void Read(Packet packet, ref CGS_CREATE_BUILDING_REQ arg)
        {
            // Fields are read in exactly the order Write emits them; moving one line without the
            // other shifts every later field.
            Protocol.Read(packet, ref arg.m_nBuildingIndex);
            Protocol.Read(packet, ref arg.m_nNeedCashPoint);
            NetFloatPos.Read(packet, ref arg.m_kPos);
            // The enum field cannot be passed by ref as a char, so the value lands in tempValue1
            // first and is then cast back to MIRROR_TYPE.
            char tempValue1 = '\0';
            Protocol.Read(packet, ref tempValue1); arg.m_eMirror = (WD_Define.MIRROR_TYPE)tempValue1;
            Protocol.Read(packet, ref arg.m_bIsTutorial);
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
                // Id 8 in "ProtocolTown".
                selfInstance = (Factory)ProtocolBroker.registProtocolFactory("ProtocolTown", (int)8, new Factory());
            }

            public static Factory Instance()
            {
                return Factory.selfInstance;
            }

            public override string repository_id()
            {
                return "WD_ProtocolTown.CGS_CREATE_BUILDING_REQ";
            }

            public override Protocol Create()
            {
                return new CGS_CREATE_BUILDING_REQ();
            }
        }
    }
}
