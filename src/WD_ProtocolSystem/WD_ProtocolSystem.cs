using System;

namespace WD_ProtocolSystem
{
    #region 클라이언트 프로토콜

    /// <summary>
    /// 채팅메시지 NTF
    /// </summary>
    [System.Serializable]
    public class STS_GET_CHAT_MSG_NTF : ReaL.Protocol
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public STS_GET_CHAT_MSG_NTF()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static STS_GET_CHAT_MSG_NTF CreateInstance()
        {
            // Throws NullReferenceException if Factory.Init has not run, because Instance() is
            // still null.
            return (STS_GET_CHAT_MSG_NTF)STS_GET_CHAT_MSG_NTF.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new STS_GET_CHAT_MSG_NTF();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".STS_GET_CHAT_MSG_NTF";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(STS_GET_CHAT_MSG_NTF self)
        {
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return STS_GET_CHAT_MSG_NTF.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(STS_GET_CHAT_MSG_NTF arg)
        {
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(STS_GET_CHAT_MSG_NTF arg)
        {
            bool retVal = true;
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            // Base protocol fields are written before this message's own fields; ReadPacket reads
            // only the own fields, so the base part must already be consumed by whoever reads it.
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            STS_GET_CHAT_MSG_NTF arg = this;
            // The local copy exists only to satisfy the ref parameter; it points at this same
            // object, so Read fills this instance.
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, STS_GET_CHAT_MSG_NTF arg)
        {
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref STS_GET_CHAT_MSG_NTF arg)
        {
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static STS_GET_CHAT_MSG_NTF.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // The slot number 0 and the group name identify this message to the broker; both
                // ends must use the same pair.
                selfInstance = (STS_GET_CHAT_MSG_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 0, new STS_GET_CHAT_MSG_NTF.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".STS_GET_CHAT_MSG_NTF";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new STS_GET_CHAT_MSG_NTF();
            }
        }
    }

    /// <summary>
    /// 인게임 프롬포트 REQ
    /// </summary>
    [System.Serializable]
    public class CTS_PROMPT_MSG_REQ : ReaL.Protocol
    {
        /// <summary>
        /// Holds the command text; Init resets it to empty so a reused instance does not carry over
        /// the last command.
        /// </summary>
        public string m_szCommad = string.Empty;

        /// <summary>
        /// 생성자
        /// </summary>
        public CTS_PROMPT_MSG_REQ()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static CTS_PROMPT_MSG_REQ CreateInstance()
        {
            return (CTS_PROMPT_MSG_REQ)CTS_PROMPT_MSG_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new CTS_PROMPT_MSG_REQ();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".CTS_PROMPT_MSG_REQ";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(CTS_PROMPT_MSG_REQ self)
        {
            // Resetting here matters when the broker hands back a previously used instance from
            // getProtocol.
            self.m_szCommad = string.Empty;
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return CTS_PROMPT_MSG_REQ.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(CTS_PROMPT_MSG_REQ arg)
        {
            m_szCommad = arg.m_szCommad;
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(CTS_PROMPT_MSG_REQ arg)
        {
            bool retVal = true;
            // Ordinal string equality, so commands differing only in case compare unequal.
            retVal &= (m_szCommad == arg.m_szCommad);
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            CTS_PROMPT_MSG_REQ arg = this;
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, CTS_PROMPT_MSG_REQ arg)
        {
            // The field order here must mirror Read exactly, since the packet carries no field
            // names.
            ReaL.Protocol.Write(packet, arg.m_szCommad);
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref CTS_PROMPT_MSG_REQ arg)
        {
            ReaL.Protocol.Read(packet, ref arg.m_szCommad);
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static CTS_PROMPT_MSG_REQ.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // Slot 1 in the "ProtocolSystem" group.
                selfInstance = (CTS_PROMPT_MSG_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 1, new CTS_PROMPT_MSG_REQ.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".CTS_PROMPT_MSG_REQ";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new CTS_PROMPT_MSG_REQ();
            }
        }
    }

    /// <summary>
    /// StringList
    /// </summary>
    [System.Serializable]
    public class StringList
    {
        /// <summary>
        /// Order is significant: Compare and the wire format both treat elements by position.
        /// </summary>
        public System.Collections.Generic.List<string> elementVector = new System.Collections.Generic.List<string>();

        /// <summary>
        /// 생성자
        /// </summary>
        public StringList()
        {
            Init();
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public void Init()
        {
            elementVector.Clear();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(StringList arg)
        {
            // Clears first so the result is an exact copy, not an append; strings are immutable,
            // so sharing the references is enough.
            Init();

            foreach (string value in arg.elementVector)
            {
                string v = string.Empty;
                v = value;
                elementVector.Add(v);
            }
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(StringList arg)
        {
            // Differing lengths are unequal without walking the elements; two empty lists compare
            // equal.
            if (elementVector.Count != arg.elementVector.Count) return false;
            bool retVal = true;
            for (int index = 0; index < elementVector.Count; ++index)
            {
                string v1 = elementVector[index];
                string v2 = arg.elementVector[index];
                retVal &= (v1 == v2);
            }
            return retVal;
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, StringList arg)
        {
            // Written as a 32-bit count followed by each string, e.g. ["a","b"] becomes 2, "a",
            // "b".
            ReaL.Protocol.Write(packet, (Int32)arg.elementVector.Count);
            for (int index = 0; index < arg.elementVector.Count; ++index)
            {
                string v = arg.elementVector[index];
                ReaL.Protocol.Write(packet, v);
            }
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref StringList arg)
        {
            int i;
            Int32 count = 0;
            // Cleared before reading so a reused instance holds only the incoming elements.
            arg.elementVector.Clear();
            ReaL.Protocol.Read(packet, ref count);
            // A count of zero or less reads no strings and leaves the list empty.
            for (i = 0; i < count; ++i)
            {
                string value = string.Empty;
                ReaL.Protocol.Read(packet, ref value);
                arg.elementVector.Add(value);
            }
        }
    }

    /// <summary>
    /// 인게임 프롬포트 ACK
    /// </summary>
    [System.Serializable]
    public class STC_PROMPT_MSG_ACK : ReaL.Protocol
    {
        /// <summary>
        /// Replies as an ordered list of lines; Init clears it rather than replacing the object.
        /// </summary>
        public StringList m_StringList = new StringList();

        /// <summary>
        /// 생성자
        /// </summary>
        public STC_PROMPT_MSG_ACK()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static STC_PROMPT_MSG_ACK CreateInstance()
        {
            return (STC_PROMPT_MSG_ACK)STC_PROMPT_MSG_ACK.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new STC_PROMPT_MSG_ACK();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".STC_PROMPT_MSG_ACK";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(STC_PROMPT_MSG_ACK self)
        {
            self.m_StringList.Init();
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return STC_PROMPT_MSG_ACK.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(STC_PROMPT_MSG_ACK arg)
        {
            m_StringList.CopyFrom(arg.m_StringList);
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(STC_PROMPT_MSG_ACK arg)
        {
            bool retVal = true;
            retVal &= m_StringList.Compare(arg.m_StringList);
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            STC_PROMPT_MSG_ACK arg = this;
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, STC_PROMPT_MSG_ACK arg)
        {
            // The whole payload is the string list in its count-then-items form.
            StringList.Write(packet, arg.m_StringList);
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref STC_PROMPT_MSG_ACK arg)
        {
            StringList.Read(packet, ref arg.m_StringList);
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static STC_PROMPT_MSG_ACK.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // Slot 2 in the "ProtocolSystem" group.
                selfInstance = (STC_PROMPT_MSG_ACK.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 2, new STC_PROMPT_MSG_ACK.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".STC_PROMPT_MSG_ACK";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new STC_PROMPT_MSG_ACK();
            }
        }
    }

    /// <summary>
    /// 게임 서버 종료 NTF
    /// </summary>
    [System.Serializable]
    public class GSC_DISCONNECT_NTF : ReaL.Protocol
    {
        /// <summary>
        /// Sent on the wire as a single System.Char, so only enum values that fit in a char
        /// round-trip unchanged.
        /// </summary>
        public WD_Define.DISCONNECT_TYPE m_eDisconnectType;

        /// <summary>
        /// 생성자
        /// </summary>
        public GSC_DISCONNECT_NTF()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static GSC_DISCONNECT_NTF CreateInstance()
        {
            return (GSC_DISCONNECT_NTF)GSC_DISCONNECT_NTF.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new GSC_DISCONNECT_NTF();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".GSC_DISCONNECT_NTF";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(GSC_DISCONNECT_NTF self)
        {
            // Init sets DCT_OVERLAPID as the default, so an instance that was never read still
            // carries that value.
            self.m_eDisconnectType = WD_Define.DISCONNECT_TYPE.DCT_OVERLAPID;
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_DISCONNECT_NTF.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(GSC_DISCONNECT_NTF arg)
        {
            m_eDisconnectType = arg.m_eDisconnectType;
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(GSC_DISCONNECT_NTF arg)
        {
            bool retVal = true;
            retVal &= (m_eDisconnectType == arg.m_eDisconnectType);
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            GSC_DISCONNECT_NTF arg = this;
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, GSC_DISCONNECT_NTF arg)
        {
            // Narrowed to System.Char before writing; Read widens it back with a cast to the enum.
            ReaL.Protocol.Write(packet, (System.Char)arg.m_eDisconnectType);
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref GSC_DISCONNECT_NTF arg)
        {
            System.Char m_eDisconnectType_t = (System.Char)0;
            ReaL.Protocol.Read(packet, ref m_eDisconnectType_t);
            // Any char value is cast without a range check, so an undefined enum value can arrive
            // here.
            arg.m_eDisconnectType = (WD_Define.DISCONNECT_TYPE)m_eDisconnectType_t;
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static GSC_DISCONNECT_NTF.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // Slot 3 in the "ProtocolSystem" group.
                selfInstance = (GSC_DISCONNECT_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 3, new GSC_DISCONNECT_NTF.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".GSC_DISCONNECT_NTF";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new GSC_DISCONNECT_NTF();
            }
        }
    }

    /// <summary>
    /// 월드랭킹 정보 NTF
    /// </summary>
    [System.Serializable]
    public class GSC_RANKING_INFO_NTF : ReaL.Protocol
    {
        /// <summary>
        /// Created once per message and reset in place by Init; CopyFrom copies into it rather than
        /// sharing the other message's instance.
        /// </summary>
        public WD_Struct.RankingInfo m_kRankingInfo = new WD_Struct.RankingInfo();

        /// <summary>
        /// 생성자
        /// </summary>
        public GSC_RANKING_INFO_NTF()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static GSC_RANKING_INFO_NTF CreateInstance()
        {
            return (GSC_RANKING_INFO_NTF)GSC_RANKING_INFO_NTF.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new GSC_RANKING_INFO_NTF();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".GSC_RANKING_INFO_NTF";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(GSC_RANKING_INFO_NTF self)
        {
            self.m_kRankingInfo.Init();
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return GSC_RANKING_INFO_NTF.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(GSC_RANKING_INFO_NTF arg)
        {
            m_kRankingInfo.CopyFrom(arg.m_kRankingInfo);
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(GSC_RANKING_INFO_NTF arg)
        {
            bool retVal = true;
            retVal &= m_kRankingInfo.Compare(arg.m_kRankingInfo);
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            GSC_RANKING_INFO_NTF arg = this;
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, GSC_RANKING_INFO_NTF arg)
        {
            // Serialization of the ranking data is left entirely to RankingInfo.Write and Read,
            // which must stay mirror images.
            WD_Struct.RankingInfo.Write(packet, arg.m_kRankingInfo);
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref GSC_RANKING_INFO_NTF arg)
        {
            WD_Struct.RankingInfo.Read(packet, ref arg.m_kRankingInfo);
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static GSC_RANKING_INFO_NTF.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // Slot 4 in the "ProtocolSystem" group.
                selfInstance = (GSC_RANKING_INFO_NTF.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 4, new GSC_RANKING_INFO_NTF.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".GSC_RANKING_INFO_NTF";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new GSC_RANKING_INFO_NTF();
            }
        }
    }

    /// <summary>
    /// 핑체크 REQ
    /// </summary>
    [System.Serializable]
    public class CGS_PING_REQ : ReaL.Protocol
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public CGS_PING_REQ()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static CGS_PING_REQ CreateInstance()
        {
            // Carries no fields; only the base protocol part goes on the wire.
            return (CGS_PING_REQ)CGS_PING_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new CGS_PING_REQ();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".CGS_PING_REQ";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(CGS_PING_REQ self)
        {
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_PING_REQ.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(CGS_PING_REQ arg)
        {
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(CGS_PING_REQ arg)
        {
            // With no fields, any two instances compare equal.
            bool retVal = true;
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            CGS_PING_REQ arg = this;
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, CGS_PING_REQ arg)
        {
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref CGS_PING_REQ arg)
        {
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static CGS_PING_REQ.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // Slot 5 in the "ProtocolSystem" group.
                selfInstance = (CGS_PING_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 5, new CGS_PING_REQ.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".CGS_PING_REQ";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new CGS_PING_REQ();
            }
        }
    }

    /// <summary>
    /// 유저 공지 설정 REQ
    /// </summary>
    [System.Serializable]
    public class CGS_IMMEDIATE_NOTICE_REQ : ReaL.Protocol
    {
        /// <summary>
        /// Notice text; Init resets it to empty for reuse.
        /// </summary>
        public string m_szNotice = string.Empty;

        /// <summary>
        /// 생성자
        /// </summary>
        public CGS_IMMEDIATE_NOTICE_REQ()
        {
        }

        /// <summary>
        /// 인스턴스 생성
        /// </summary>
        /// <returns></returns>
        public static CGS_IMMEDIATE_NOTICE_REQ CreateInstance()
        {
            return (CGS_IMMEDIATE_NOTICE_REQ)CGS_IMMEDIATE_NOTICE_REQ.Factory.Instance().getProtocol();
        }

        /// <summary>
        /// Create
        /// </summary>
        /// <returns></returns>
        public override ReaL.Protocol Create()
        {
            Console.Write("ProtocolCreate");

            return new CGS_IMMEDIATE_NOTICE_REQ();
        }

        /// <summary>
        /// ProtocolRepositoryID
        /// </summary>
        /// <returns></returns>
        public override string repository_id()
        {
            return "WD_ProtocolSystem" + ".CGS_IMMEDIATE_NOTICE_REQ";
        }

        /// <summary>
        /// 초기화
        /// </summary>
        public override void Init()
        {
            Init(this);
        }

        /// <summary>
        /// 초기화
        /// </summary>
        /// <param name="self"></param>
        public static void Init(CGS_IMMEDIATE_NOTICE_REQ self)
        {
            self.m_szNotice = string.Empty;
        }

        /// <summary>
        /// factoryObject
        /// </summary>
        /// <returns></returns>
        public override ReaL.ProtocolFactory factoryObject()
        {
            return CGS_IMMEDIATE_NOTICE_REQ.Factory.Instance();
        }

        /// <summary>
        /// CopyFrom
        /// </summary>
        /// <param name="arg"></param>
        public void CopyFrom(CGS_IMMEDIATE_NOTICE_REQ arg)
        {
            m_szNotice = arg.m_szNotice;
        }

        /// <summary>
        /// Compare
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public bool Compare(CGS_IMMEDIATE_NOTICE_REQ arg)
        {
            bool retVal = true;
            // Ordinal comparison, same as the prompt command.
            retVal &= (m_szNotice == arg.m_szNotice);
            return retVal;
        }

        /// <summary>
        /// WritePacket
        /// </summary>
        /// <param name="packet"></param>
        public override void WritePacket(ReaL.Packet packet)
        {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
            Write(packet, this);
        }

        /// <summary>
        /// ReadPacket
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet)
        {
            CGS_IMMEDIATE_NOTICE_REQ arg = this;
            Read(packet, ref arg);
        }

        /// <summary>
        /// Write
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Write(ReaL.Packet packet, CGS_IMMEDIATE_NOTICE_REQ arg)
        {
            ReaL.Protocol.Write(packet, arg.m_szNotice);
        }

        /// <summary>
        /// Read
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="arg"></param>
        public static void Read(ReaL.Packet packet, ref CGS_IMMEDIATE_NOTICE_REQ arg)
        {
            ReaL.Protocol.Read(packet, ref arg.m_szNotice);
        }

        /// <summary>
        /// Factory
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public static long count = 0;

            public Factory()
            {
            }

            public static CGS_IMMEDIATE_NOTICE_REQ.Factory selfInstance = null;

            /// <summary>
            /// Factory 초기화
            /// </summary>
            public static void Init()
            {
                // Slot 6 in the "ProtocolSystem" group.
                selfInstance = (CGS_IMMEDIATE_NOTICE_REQ.Factory)ReaL.ProtocolBroker.registProtocolFactory("ProtocolSystem", 6, new CGS_IMMEDIATE_NOTICE_REQ.Factory());
            }

            /// <summary>
            /// Factory 인스턴스 반환
            /// </summary>
            /// <returns></returns>
            public static Factory Instance()
            {
                return selfInstance;
            }

            /// <summary>
            /// 프로토콜 ID 반환
            /// </summary>
            /// <returns></returns>
            public override string repository_id()
            {
                return "WD_ProtocolSystem" + ".CGS_IMMEDIATE_NOTICE_REQ";
            }

            /// <summary>
            /// Create
            /// </summary>
            /// <returns></returns>
            public override ReaL.Protocol Create()
            {
                return new CGS_IMMEDIATE_NOTICE_REQ();
            }
        }
    }

    #endregion
}
