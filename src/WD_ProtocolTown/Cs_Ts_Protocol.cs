/*
 * Defines network messages as ReaL.Protocol subclasses, each pairing its data fields with the code
 * that puts them into and takes them out of a ReaL.Packet. Sending goes through WritePacket, which
 * runs a base-level ReaL.Protocol.Write and then the class's static Write, emitting fields in
 * declaration order. Receiving goes through ReadPacket and the static Read, which consume the same
 * fields in the same order. Each class owns a nested Factory whose static Init registers one
 * factory with ReaL.ProtocolBroker under "ProtocolTown" and a per-class number, caching the
 * returned object in selfInstance. CreateInstance and factoryObject read that cache, so
 * Factory.Init has to run before either is used; Init, CopyFrom and Compare reset, copy and
 * compare the fields in place.
 */
using System;
using UnityEngine;

namespace WD_ProtocolTown
{
    /// 완료 스테이지 목록 응답
    [Serializable]
    public class GSC_COMPLETED_STAGE_LIST_ACK : ReaL.Protocol {
        ///< 스테이지 정보 리스트
        public WD_Struct.StageInfoList kStageList = new WD_Struct.StageInfoList();
        ///< 클리어 보상 상자 리스트
        public WD_Struct.LongList kClearRewardList = new WD_Struct.LongList();

        // 기본값 생성자
        public GSC_COMPLETED_STAGE_LIST_ACK() {}

        // static 인스턴스 반환
        public static GSC_COMPLETED_STAGE_LIST_ACK CreateInstance() { return ( GSC_COMPLETED_STAGE_LIST_ACK )GSC_COMPLETED_STAGE_LIST_ACK.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            // Writes the text "ProtocolCreate" to standard output on every call before building
            // the instance; the nested Factory's Create builds the same type without that output.
            System.Console.Write("ProtocolCreate");
            return new GSC_COMPLETED_STAGE_LIST_ACK();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            // Must stay identical to the string returned by Factory.repository_id below; the
            // message and its factory both report this id, so renaming one alone makes them
            // disagree.
            return "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            // Delegates to the static overload so the same reset logic can be run on any instance,
            // not only this one.
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_COMPLETED_STAGE_LIST_ACK self)
        {
            // Calls Init on the existing list objects instead of assigning new ones, so any
            // reference to kStageList or kClearRewardList held elsewhere stays attached to this
            // message.
            self.kStageList.Init();
            self.kClearRewardList.Init();
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            // Returns the cached selfInstance, which is null until Factory.Init has run.
            return GSC_COMPLETED_STAGE_LIST_ACK.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_COMPLETED_STAGE_LIST_ACK arg) {
            // Calls CopyFrom on this message's own list objects instead of taking arg's list
            // references, so the two messages keep separate list objects; a null arg throws
            // NullReferenceException here.
            kStageList.CopyFrom(arg.kStageList);
            kClearRewardList.CopyFrom(arg.kClearRewardList);
        }

        // 비교
        public bool Compare(GSC_COMPLETED_STAGE_LIST_ACK arg) {
            // Starts at true and ANDs in each field's result; the & operator on bool does not
            // short-circuit, so every Compare runs even after a mismatch. Example: stage lists
            // differ, reward lists match, giving true & false & true = false.
            bool _equal = true;
            _equal &= kStageList.Compare(arg.kStageList);
            _equal &= kClearRewardList.Compare(arg.kClearRewardList);
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            // The base-level write goes into the packet before this type's own fields, so those
            // fields always follow whatever ReaL.Protocol.Write emits for the message.
            ReaL.Protocol.Write(packet, this);
            // The static Write emits kStageList and then kClearRewardList; the static Read takes
            // them in that same order, and swapping either pair would decode one list from the
            // other's bytes.
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            // `this` cannot be passed by ref inside a class, so a local copy of the reference is
            // passed; the nested Read calls take arg's fields by ref, so a list object they store
            // lands on this instance.
            GSC_COMPLETED_STAGE_LIST_ACK data = this;
            // If Read assigned a whole new object to arg, only the local would change and this
            // instance would keep its old field values.
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_COMPLETED_STAGE_LIST_ACK arg) {
            { WD_Struct.StageInfoList.Write(packet, arg.kStageList); }
            { WD_Struct.LongList.Write(packet, arg.kClearRewardList); }
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_COMPLETED_STAGE_LIST_ACK arg) {
            { WD_Struct.StageInfoList.Read(packet, ref arg.kStageList); }
            { WD_Struct.LongList.Read(packet, ref arg.kClearRewardList); }
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            /// <summary>
            /// Parameterless so that Init can build the factory handed to the broker.
            /// </summary>
            public Factory() {}

            /// <summary>
            /// Holds the factory returned by the broker at registration; until Init runs it is
            /// null, and CreateInstance then throws NullReferenceException when it calls
            /// getProtocol on it.
            /// </summary>
            public static GSC_COMPLETED_STAGE_LIST_ACK.Factory selfInstance = null;

            public static void Init()
            {
                // Registers a new factory with the string "ProtocolTown" and the number 159, then
                // keeps what the broker returns cast back to this Factory type; the explicit cast
                // throws InvalidCastException if a different factory type comes back, and a null
                // return leaves selfInstance null. Each class here passes its own number, 159
                // through 168 in declaration order.
                selfInstance = ( GSC_COMPLETED_STAGE_LIST_ACK.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 159, new GSC_COMPLETED_STAGE_LIST_ACK.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_COMPLETED_STAGE_LIST_ACK.Factory Instance()
            {
                // Only reads the cache and never registers, so it yields null if called before
                // Init.
                return GSC_COMPLETED_STAGE_LIST_ACK.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                // Same id string as the message's own repository_id.
                return "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_ACK";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                // Builds a fresh message without the console output written by the message's own
                // Create.
                return new GSC_COMPLETED_STAGE_LIST_ACK ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// 완료 스테이지 목록 응답(오류)
    [Serializable]
    public class GSC_COMPLETED_STAGE_LIST_NAK : ReaL.Protocol {
        ///< 에러 코드
        public short m_wErrorCode;

        // 기본값 생성자
        public GSC_COMPLETED_STAGE_LIST_NAK() {}

        // static 인스턴스 반환
        public static GSC_COMPLETED_STAGE_LIST_NAK CreateInstance() { return ( GSC_COMPLETED_STAGE_LIST_NAK )GSC_COMPLETED_STAGE_LIST_NAK.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new GSC_COMPLETED_STAGE_LIST_NAK();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_COMPLETED_STAGE_LIST_NAK self)
        {
            // Zero is the reset value; the error code is this message's only field, so nothing
            // else needs clearing.
            self.m_wErrorCode = 0;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return GSC_COMPLETED_STAGE_LIST_NAK.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_COMPLETED_STAGE_LIST_NAK arg) {
            // A plain value copy of the 16-bit code; a null arg throws NullReferenceException.
            m_wErrorCode = arg.m_wErrorCode;
        }

        // 비교
        public bool Compare(GSC_COMPLETED_STAGE_LIST_NAK arg) {
            bool _equal = true;
            // Equality rests on the error code alone, so two of these messages with the same code,
            // say 5 and 5, compare equal.
            _equal &= m_wErrorCode == arg.m_wErrorCode;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            // After the base-level write the body is a single short, the error code.
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            GSC_COMPLETED_STAGE_LIST_NAK data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_COMPLETED_STAGE_LIST_NAK arg) {
            // The field is a short, so the short overload of ReaL.Protocol.Write is chosen;
            // changing the field's type changes the overload and the packet layout.
            ReaL.Protocol.Write(packet, arg.m_wErrorCode);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_COMPLETED_STAGE_LIST_NAK arg) {
            // Reads straight into the field by ref, so the decoded code lands on the instance
            // passed in.
            ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static GSC_COMPLETED_STAGE_LIST_NAK.Factory selfInstance = null;

            public static void Init()
            {
                // Same registration pattern as the ACK above, with the number 160.
                selfInstance = ( GSC_COMPLETED_STAGE_LIST_NAK.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 160, new GSC_COMPLETED_STAGE_LIST_NAK.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_COMPLETED_STAGE_LIST_NAK.Factory Instance()
            {
                return GSC_COMPLETED_STAGE_LIST_NAK.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.GSC_COMPLETED_STAGE_LIST_NAK";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new GSC_COMPLETED_STAGE_LIST_NAK ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// 임시키 발급 요청
    [Serializable]
    public class CGS_CREATE_KEY_REQ : ReaL.Protocol {

        // 기본값 생성자
        public CGS_CREATE_KEY_REQ() {}

        // static 인스턴스 반환
        public static CGS_CREATE_KEY_REQ CreateInstance() { return ( CGS_CREATE_KEY_REQ )CGS_CREATE_KEY_REQ.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new CGS_CREATE_KEY_REQ();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_CREATE_KEY_REQ";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            // The static Init has an empty body because this request carries no fields.
            Init(this);
        }

        // 초기화, static
        public static void Init(CGS_CREATE_KEY_REQ self)
        {
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return CGS_CREATE_KEY_REQ.Factory.Instance();
        }

        // 카피
        public void CopyFrom(CGS_CREATE_KEY_REQ arg) {
        }

        // 비교
        public bool Compare(CGS_CREATE_KEY_REQ arg) {
            // With no fields to compare, the result is always true for any non-null or null arg,
            // since arg is never touched.
            bool _equal = true;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            // The static Write is empty, so only the base-level write puts anything into the
            // packet for this request.
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            // The static Read is empty, so ReadPacket leaves the instance as it was.
            CGS_CREATE_KEY_REQ data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, CGS_CREATE_KEY_REQ arg) {
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref CGS_CREATE_KEY_REQ arg) {
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static CGS_CREATE_KEY_REQ.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 161.
                selfInstance = ( CGS_CREATE_KEY_REQ.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 161, new CGS_CREATE_KEY_REQ.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static CGS_CREATE_KEY_REQ.Factory Instance()
            {
                return CGS_CREATE_KEY_REQ.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.CGS_CREATE_KEY_REQ";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new CGS_CREATE_KEY_REQ ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// 임시키 발급 응답(성공)
    [Serializable]
    public class GSC_CREATE_KEY_ACK : ReaL.Protocol {
        ///< 발급 임시키 개수
        public short m_nKeyCount;
        ///< 남은 발급시간 (초)
        public int m_nRemainSec;

        // 기본값 생성자
        public GSC_CREATE_KEY_ACK() {}

        // static 인스턴스 반환
        public static GSC_CREATE_KEY_ACK CreateInstance() { return ( GSC_CREATE_KEY_ACK )GSC_CREATE_KEY_ACK.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new GSC_CREATE_KEY_ACK();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_CREATE_KEY_ACK";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_CREATE_KEY_ACK self)
        {
            // Both counters start at 0 after a reset.
            self.m_nKeyCount = 0;
            self.m_nRemainSec = 0;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return GSC_CREATE_KEY_ACK.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_CREATE_KEY_ACK arg) {
            m_nKeyCount = arg.m_nKeyCount;
            // Both fields are value types, so assignment leaves the two messages fully
            // independent.
            m_nRemainSec = arg.m_nRemainSec;
        }

        // 비교
        public bool Compare(GSC_CREATE_KEY_ACK arg) {
            // Each field is compared in turn; example: key counts 3 and 3 but remaining seconds 60
            // and 59 give true & true & false = false.
            bool _equal = true;
            _equal &= m_nKeyCount == arg.m_nKeyCount;
            _equal &= m_nRemainSec == arg.m_nRemainSec;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            GSC_CREATE_KEY_ACK data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_CREATE_KEY_ACK arg) {
            // Writes the short key count first, then the int remaining seconds; the overloads
            // follow the field types, so retyping either field changes the packet layout on both
            // sides.
            ReaL.Protocol.Write(packet, arg.m_nKeyCount);
            ReaL.Protocol.Write(packet, arg.m_nRemainSec);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_CREATE_KEY_ACK arg) {
            // Reads in the same order as Write, short then int; swapping these two lines would
            // fill each field from the other's bytes.
            ReaL.Protocol.Read(packet, ref arg.m_nKeyCount);
            ReaL.Protocol.Read(packet, ref arg.m_nRemainSec);
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static GSC_CREATE_KEY_ACK.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 162.
                selfInstance = ( GSC_CREATE_KEY_ACK.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 162, new GSC_CREATE_KEY_ACK.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_CREATE_KEY_ACK.Factory Instance()
            {
                return GSC_CREATE_KEY_ACK.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.GSC_CREATE_KEY_ACK";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new GSC_CREATE_KEY_ACK ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// 임시키 발급 응답(오류)
    [Serializable]
    public class GSC_CREATE_KEY_NAK : ReaL.Protocol {
        ///< 에러 코드
        public short m_wErrorCode;

        // 기본값 생성자
        public GSC_CREATE_KEY_NAK() {}

        // static 인스턴스 반환
        public static GSC_CREATE_KEY_NAK CreateInstance() { return ( GSC_CREATE_KEY_NAK )GSC_CREATE_KEY_NAK.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new GSC_CREATE_KEY_NAK();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_CREATE_KEY_NAK";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_CREATE_KEY_NAK self)
        {
            // Resets the only field, the error code, to 0.
            self.m_wErrorCode = 0;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return GSC_CREATE_KEY_NAK.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_CREATE_KEY_NAK arg) {
            m_wErrorCode = arg.m_wErrorCode;
        }

        // 비교
        public bool Compare(GSC_CREATE_KEY_NAK arg) {
            bool _equal = true;
            _equal &= m_wErrorCode == arg.m_wErrorCode;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            GSC_CREATE_KEY_NAK data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_CREATE_KEY_NAK arg) {
            // Same single-short body as the other error replies in this group.
            ReaL.Protocol.Write(packet, arg.m_wErrorCode);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_CREATE_KEY_NAK arg) {
            ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static GSC_CREATE_KEY_NAK.Factory selfInstance = null;

            public static void Init()
            {
                // Same registration pattern with the number 163; the id strings are what tell
                // these error replies apart.
                selfInstance = ( GSC_CREATE_KEY_NAK.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 163, new GSC_CREATE_KEY_NAK.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_CREATE_KEY_NAK.Factory Instance()
            {
                return GSC_CREATE_KEY_NAK.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.GSC_CREATE_KEY_NAK";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new GSC_CREATE_KEY_NAK ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// (서버->클라) 기믹 파괴 알림
    [Serializable]
    public class GSC_DESTROY_GIMMICK_NTF : ReaL.Protocol {
        ///< 기믹 건물 서버키
        public int m_nBuildingKey;

        // 기본값 생성자
        public GSC_DESTROY_GIMMICK_NTF() {}

        // static 인스턴스 반환
        public static GSC_DESTROY_GIMMICK_NTF CreateInstance() { return ( GSC_DESTROY_GIMMICK_NTF )GSC_DESTROY_GIMMICK_NTF.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new GSC_DESTROY_GIMMICK_NTF();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_DESTROY_GIMMICK_NTF self)
        {
            // The building key resets to 0.
            self.m_nBuildingKey = 0;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return GSC_DESTROY_GIMMICK_NTF.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_DESTROY_GIMMICK_NTF arg) {
            // Copies the int key by value.
            m_nBuildingKey = arg.m_nBuildingKey;
        }

        // 비교
        public bool Compare(GSC_DESTROY_GIMMICK_NTF arg) {
            bool _equal = true;
            // Two notices are equal when their building keys match.
            _equal &= m_nBuildingKey == arg.m_nBuildingKey;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            GSC_DESTROY_GIMMICK_NTF data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_DESTROY_GIMMICK_NTF arg) {
            // The int building key is the whole body after the base-level write.
            ReaL.Protocol.Write(packet, arg.m_nBuildingKey);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_DESTROY_GIMMICK_NTF arg) {
            // Reads the key by ref straight into the field of the instance passed in.
            ReaL.Protocol.Read(packet, ref arg.m_nBuildingKey);
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static GSC_DESTROY_GIMMICK_NTF.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 164.
                selfInstance = ( GSC_DESTROY_GIMMICK_NTF.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 164, new GSC_DESTROY_GIMMICK_NTF.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_DESTROY_GIMMICK_NTF.Factory Instance()
            {
                return GSC_DESTROY_GIMMICK_NTF.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.GSC_DESTROY_GIMMICK_NTF";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new GSC_DESTROY_GIMMICK_NTF ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// (클라->서버) 낚시 게임 시작 요청
    [Serializable]
    public class CGS_MINIGAME_FISHING_REQ : ReaL.Protocol {
        /// <summary>
        /// Travels on the wire as a char rather than as the enum, see the static Write and Read.
        /// </summary>
        public WD_Define.MINIGAME_TYPE eType;

        // 기본값 생성자
        public CGS_MINIGAME_FISHING_REQ() {}

        // static 인스턴스 반환
        public static CGS_MINIGAME_FISHING_REQ CreateInstance() { return ( CGS_MINIGAME_FISHING_REQ )CGS_MINIGAME_FISHING_REQ.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new CGS_MINIGAME_FISHING_REQ();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(CGS_MINIGAME_FISHING_REQ self)
        {
            // The reset value is MINIGAME_TYPE.MT_MINE, so a request sent without setting eType
            // carries that value.
            self.eType = WD_Define.MINIGAME_TYPE.MT_MINE;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return CGS_MINIGAME_FISHING_REQ.Factory.Instance();
        }

        // 카피
        public void CopyFrom(CGS_MINIGAME_FISHING_REQ arg) {
            eType = arg.eType;
        }

        // 비교
        public bool Compare(CGS_MINIGAME_FISHING_REQ arg) {
            bool _equal = true;
            // Compares the enum values directly; no char conversion takes part here.
            _equal &= eType == arg.eType;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            CGS_MINIGAME_FISHING_REQ data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, CGS_MINIGAME_FISHING_REQ arg) {
            // Casts the enum to char so the char overload of ReaL.Protocol.Write decides its width
            // on the wire; only values within char's 0 to 65535 range come back unchanged after
            // the round trip.
            ReaL.Protocol.Write(packet, (char)arg.eType);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref CGS_MINIGAME_FISHING_REQ arg) {
            // Reads into a char local because the packet holds a char, and the enum field cannot
            // be passed by ref where a char is expected.
            char _enum_to_byte = (char)0;
            ReaL.Protocol.Read(packet, ref _enum_to_byte);
            // Casts the decoded number back to the enum; example: a value written as (char)2 reads
            // back as 2 and becomes (MINIGAME_TYPE)2, and a number with no named member is stored
            // as it is.
            arg.eType = (WD_Define.MINIGAME_TYPE)_enum_to_byte;
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static CGS_MINIGAME_FISHING_REQ.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 165.
                selfInstance = ( CGS_MINIGAME_FISHING_REQ.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 165, new CGS_MINIGAME_FISHING_REQ.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static CGS_MINIGAME_FISHING_REQ.Factory Instance()
            {
                return CGS_MINIGAME_FISHING_REQ.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.CGS_MINIGAME_FISHING_REQ";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new CGS_MINIGAME_FISHING_REQ ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// 낚시 게임(공용) 시작 응답
    [Serializable]
    public class GSC_MINIGAME_FISHING_ACK : ReaL.Protocol {
        ///< 생성 결과
        public byte bResult;
        ///< 재화 정보
        public WD_Struct.UserPointInfo kTotalPoint = new WD_Struct.UserPointInfo();
        ///< 보상 결과 정보
        public WD_Struct.MiniGameRewardInfo kRewardInfo = new WD_Struct.MiniGameRewardInfo();

        // 기본값 생성자
        public GSC_MINIGAME_FISHING_ACK() {}

        // static 인스턴스 반환
        public static GSC_MINIGAME_FISHING_ACK CreateInstance() { return ( GSC_MINIGAME_FISHING_ACK )GSC_MINIGAME_FISHING_ACK.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new GSC_MINIGAME_FISHING_ACK();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_MINIGAME_FISHING_ACK self)
        {
            // Clears the byte result to 0 and resets both nested objects through their own Init,
            // keeping the same object references.
            self.bResult = 0;
            self.kTotalPoint.Init();
            self.kRewardInfo.Init();
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return GSC_MINIGAME_FISHING_ACK.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_MINIGAME_FISHING_ACK arg) {
            // The byte is assigned by value while the two nested objects are filled through their
            // own CopyFrom, so this message keeps its own nested objects.
            bResult = arg.bResult;
            kTotalPoint.CopyFrom(arg.kTotalPoint);
            kRewardInfo.CopyFrom(arg.kRewardInfo);
        }

        // 비교
        public bool Compare(GSC_MINIGAME_FISHING_ACK arg) {
            // Example: equal results but different point info give true & true & false & the
            // reward comparison, which still runs, for a final false.
            bool _equal = true;
            _equal &= bResult == arg.bResult;
            _equal &= kTotalPoint.Compare(arg.kTotalPoint);
            _equal &= kRewardInfo.Compare(arg.kRewardInfo);
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            GSC_MINIGAME_FISHING_ACK data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_MINIGAME_FISHING_ACK arg) {
            // Writes the one-byte result first, then point info, then reward info; the static Read
            // takes them in that order.
            ReaL.Protocol.Write(packet, arg.bResult);
            { WD_Struct.UserPointInfo.Write(packet, arg.kTotalPoint); }
            { WD_Struct.MiniGameRewardInfo.Write(packet, arg.kRewardInfo); }
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_FISHING_ACK arg) {
            // The nested reads take arg's fields by ref, so objects they store end up on the
            // instance passed in.
            ReaL.Protocol.Read(packet, ref arg.bResult);
            { WD_Struct.UserPointInfo.Read(packet, ref arg.kTotalPoint); }
            { WD_Struct.MiniGameRewardInfo.Read(packet, ref arg.kRewardInfo); }
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static GSC_MINIGAME_FISHING_ACK.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 166.
                selfInstance = ( GSC_MINIGAME_FISHING_ACK.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 166, new GSC_MINIGAME_FISHING_ACK.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_MINIGAME_FISHING_ACK.Factory Instance()
            {
                return GSC_MINIGAME_FISHING_ACK.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.GSC_MINIGAME_FISHING_ACK";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new GSC_MINIGAME_FISHING_ACK ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// 낚시 게임(공용) 시작 응답(오류)
    [Serializable]
    public class GSC_MINIGAME_FISHING_NAK : ReaL.Protocol {
        ///< 에러 코드
        public short m_wErrorCode;

        // 기본값 생성자
        public GSC_MINIGAME_FISHING_NAK() {}

        // static 인스턴스 반환
        public static GSC_MINIGAME_FISHING_NAK CreateInstance() { return ( GSC_MINIGAME_FISHING_NAK )GSC_MINIGAME_FISHING_NAK.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new GSC_MINIGAME_FISHING_NAK();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(GSC_MINIGAME_FISHING_NAK self)
        {
            // The error code resets to 0.
            self.m_wErrorCode = 0;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return GSC_MINIGAME_FISHING_NAK.Factory.Instance();
        }

        // 카피
        public void CopyFrom(GSC_MINIGAME_FISHING_NAK arg) {
            m_wErrorCode = arg.m_wErrorCode;
        }

        // 비교
        public bool Compare(GSC_MINIGAME_FISHING_NAK arg) {
            bool _equal = true;
            _equal &= m_wErrorCode == arg.m_wErrorCode;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            GSC_MINIGAME_FISHING_NAK data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, GSC_MINIGAME_FISHING_NAK arg) {
            // A single short after the base-level write, matching the other error replies.
            ReaL.Protocol.Write(packet, arg.m_wErrorCode);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref GSC_MINIGAME_FISHING_NAK arg) {
            ReaL.Protocol.Read(packet, ref arg.m_wErrorCode);
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static GSC_MINIGAME_FISHING_NAK.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 167.
                selfInstance = ( GSC_MINIGAME_FISHING_NAK.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 167, new GSC_MINIGAME_FISHING_NAK.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static GSC_MINIGAME_FISHING_NAK.Factory Instance()
            {
                return GSC_MINIGAME_FISHING_NAK.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.GSC_MINIGAME_FISHING_NAK";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                return new GSC_MINIGAME_FISHING_NAK ( );
            }

            public static long count = 0;
        }

        
    }
    
    /// (클라->서버) 채굴 게임 시작 요청
    [Serializable]
    public class CGS_MINIGAME_MINE_REQ : ReaL.Protocol {
        ///< 보상 사용 타입
        public byte m_byUseType;

        // 기본값 생성자
        public CGS_MINIGAME_MINE_REQ() {}

        // static 인스턴스 반환
        public static CGS_MINIGAME_MINE_REQ CreateInstance() { return ( CGS_MINIGAME_MINE_REQ )CGS_MINIGAME_MINE_REQ.Factory.Instance().getProtocol(); }

        // 팩토리 static 인스턴스 생성
        public override ReaL.Protocol Create() {
            System.Console.Write("ProtocolCreate");
            return new CGS_MINIGAME_MINE_REQ();
        }

        // 프로토콜 ID 반환
        public override string repository_id()
        {
            return "WD_ProtocolTown.CGS_MINIGAME_MINE_REQ";
        }

        // 인스턴스 초기화
        public override void Init()
        {
            Init(this);
        }

        // 초기화, static
        public static void Init(CGS_MINIGAME_MINE_REQ self)
        {
            // The use type resets to 0.
            self.m_byUseType = 0;
        }

        // ProtocolFactory 반환
        public override ReaL.ProtocolFactory factoryObject() {
            return CGS_MINIGAME_MINE_REQ.Factory.Instance();
        }

        // 카피
        public void CopyFrom(CGS_MINIGAME_MINE_REQ arg) {
            // A plain byte copy; a null arg throws NullReferenceException.
            m_byUseType = arg.m_byUseType;
        }

        // 비교
        public bool Compare(CGS_MINIGAME_MINE_REQ arg) {
            bool _equal = true;
            // Equality rests on the single use-type byte.
            _equal &= m_byUseType == arg.m_byUseType;
            return _equal;
        }

        // Write
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, this);
            Write(packet, this);
        }

        // Read
        public override void ReadPacket(ReaL.Packet packet) {
            CGS_MINIGAME_MINE_REQ data = this;
            Read(packet, ref data);
        }

        // static Write
        public static void Write(ReaL.Packet packet, CGS_MINIGAME_MINE_REQ arg) {
            // Goes out through the byte overload as one field, unlike eType in the fishing
            // request, which is cast to char first.
            ReaL.Protocol.Write(packet, arg.m_byUseType);
        }

        // static Read
        public static void Read(ReaL.Packet packet, ref CGS_MINIGAME_MINE_REQ arg) {
            // Reads the byte by ref straight into the field.
            ReaL.Protocol.Read(packet, ref arg.m_byUseType);
        }

        // 팩토리 클래스
        public class Factory : ReaL.ProtocolFactory {

            public Factory() {}

            public static CGS_MINIGAME_MINE_REQ.Factory selfInstance = null;

            public static void Init()
            {
                // Registered with the number 168, the last one in this group.
                selfInstance = ( CGS_MINIGAME_MINE_REQ.Factory )ReaL.ProtocolBroker.registProtocolFactory ( "ProtocolTown", 168, new CGS_MINIGAME_MINE_REQ.Factory ( ) );
            }
            
            // static 인스턴스 반환
            public static CGS_MINIGAME_MINE_REQ.Factory Instance()
            {
                // Yields null if called before Init, as with every factory here.
                return CGS_MINIGAME_MINE_REQ.Factory.selfInstance;
            }

            // 프로토콜 ID 반환
            public override string repository_id() {
                return "WD_ProtocolTown.CGS_MINIGAME_MINE_REQ";
            }
            
            // static 인스턴스 생성
            public override ReaL.Protocol Create() {
                // Builds a fresh request without the console output written by the message's own
                // Create.
                return new CGS_MINIGAME_MINE_REQ ( );
            }

            public static long count = 0;
        }

        
    }
    
}
/// 프로토콜 정의 자동 생성 파일
