/*
 * Defines serializable records for friends, Facebook friends, user search results, blocked users
 * and visiting heroes, plus list wrappers for three of them. Each record can reset itself,
 * deep-copy from another instance, compare field by field, and encode or decode its fields on a
 * ReaL.Packet. Every record class derives from ReaL.Protocol and nests a Factory whose static Init
 * registers it with ReaL.ProtocolBroker under the "WD_Struct" group. CreateInstance and
 * factoryObject read that registered instance, so Factory.Init must run before them. The list
 * classes put an int count on the wire, then each element's fields, and Read mirrors Write step by
 * step, so the two must keep the same order.
 */
using System;
using System.Collections.Generic;

namespace WD_Struct
{
	/// <summary>
	/// 친구 정보
	/// </summary>
	[Serializable]
	public class FriendInfo:ReaL.Protocol
	{
		/// <summary>
		/// DB상의 로그인 계정(세션 인덱스)
		/// </summary>
		public int m_nIdentity;
		/// <summary>
		/// 생성한 DB의 인덱스
		/// </summary>
		public byte m_byDBIndex;
		/// <summary>
		/// 유저의 고유아이디
		/// </summary>
		public string m_UserPID = string.Empty;
		/// <summary>
		/// 유저의 닉네임
		/// </summary>
		public string m_UserNick = string.Empty;
		/// <summary>
		/// 리더영웅 기본 정보
		/// </summary>
		public LeaderHeroInfo kLeaderHeroInfo = new LeaderHeroInfo();
		/// <summary>
		/// 레벨
		/// </summary>
		public short m_nLevel;
		/// <summary>
		/// 전투력
		/// </summary>
		public int m_nBattlePoint;
		/// <summary>
		/// 용병 대여가능 여부
		/// </summary>
		public byte m_bHeroRent;
		/// <summary>
		/// 소울 잔여시간
		/// </summary>
		public int m_nSoulRemainSec;
		/// <summary>
		/// 최근 접속 경과 시간
		/// </summary>
		public int m_nLoginElapsedSec;
		/// <summary>
		/// Friendship state; it travels on the wire as a single char (see Write and Read). Init
		/// sets it to FRIEND_MADE, but a freshly constructed object holds the enum's zero value
		/// until Init is called.
		/// </summary>
		public WD_Define.FRIEND_STATE m_eState;
		
		/// <summary>
		/// Leaves fields at their initializers; kLeaderHeroInfo is already allocated by its field
		/// initializer, so Init and CopyFrom can work on it in place without a null check.
		/// </summary>
		public FriendInfo()
		{
		}
		
		/// <summary>
		/// Gets an object through the registered factory's getProtocol and casts it; if
		/// Factory.Init has not run, Instance() returns null and this call throws
		/// NullReferenceException.
		/// </summary>
		public static new FriendInfo CreateInstance()
		{
			return (FriendInfo)Factory.Instance().getProtocol();
		}
		
		/// <summary>
		/// Unlike Factory.Create, this override writes "ProtocolCreate" to the console on every
		/// call before returning a fresh object.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new FriendInfo();
		}
		/// <summary>
		/// Returns the same name string as Factory.repository_id below.
		/// </summary>
		public override string repository_id()
		{
			return "WD_Struct.FriendInfo";
		}
		
		public override void Init()
		{
			FriendInfo.Init(this);
		}
		
		/// <summary>
		/// Resets each scalar to zero and each string to empty, and resets the nested leader hero
		/// in place rather than replacing it, so references already held to kLeaderHeroInfo stay
		/// attached to this object.
		/// </summary>
		public static void Init(FriendInfo self)
		{
			self.m_nIdentity = 0;
			self.m_byDBIndex = 0;
			self.m_UserPID = string.Empty;
			self.m_UserNick = string.Empty;
			self.m_nLevel = 0;
			self.m_nBattlePoint = 0;
			self.m_bHeroRent = 0;
			self.m_nSoulRemainSec = 0;
			self.m_nLoginElapsedSec = 0;
			self.m_eState = WD_Define.FRIEND_STATE.FRIEND_MADE;
			self.kLeaderHeroInfo.Init();
		}
		
		/// <summary>
		/// Returns null until Factory.Init has stored the registered factory.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return FriendInfo.Factory.Instance();
		}
		
		/// <summary>
		/// Nested factory that hides the base Factory name; its static Init keeps the object
		/// returned by registration, cast back to this type, in selfInstance for Instance() to hand
		/// out.
		/// </summary>
		public new class Factory : ReaL.ProtocolFactory {

			
			public static FriendInfo.Factory selfInstance = null;

			public static void Init()
			{
				// Registers under group "WD_Struct" with id 49; each of the other record classes
				// in this namespace passes its own id, 50 through 54.
				selfInstance = (FriendInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 49, new Factory());
			}

			public static FriendInfo.Factory Instance()
			{
				return selfInstance;
			}

			
			public static long count = 0;
			public Factory() :base()
			{

			}
			public override string repository_id()
			{
				return "WD_Struct.FriendInfo";
			}
			
			
			/// <summary>
			/// Returns a plain new FriendInfo without the console write that FriendInfo.Create
			/// performs.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new FriendInfo();
			}
		}

		
		/// <summary>
		/// Copies each field from arg; the strings are shared by reference, while the leader hero
		/// is copied into this object's existing nested instance. A null arg throws
		/// NullReferenceException.
		/// </summary>
		public void CopyFrom(FriendInfo arg)
		{
			this.m_nIdentity = arg.m_nIdentity;
			this.m_byDBIndex = arg.m_byDBIndex;
			this.m_UserPID = arg.m_UserPID;
			this.m_UserNick = arg.m_UserNick;
			this.m_nLevel = arg.m_nLevel;
			this.m_nBattlePoint = arg.m_nBattlePoint;
			this.m_bHeroRent = arg.m_bHeroRent;
			this.m_nSoulRemainSec = arg.m_nSoulRemainSec;
			this.m_nLoginElapsedSec = arg.m_nLoginElapsedSec;
			this.m_eState = arg.m_eState;
			kLeaderHeroInfo.CopyFrom(arg.kLeaderHeroInfo);
		}

		/// <summary>
		/// The checks are chained with &amp;&amp;, so after the first differing field the rest,
		/// including the nested leader hero comparison, are skipped and false results. Strings
		/// compare by ordinal value, so nicknames differing only in case count as different.
		/// </summary>
		public bool Compare(FriendInfo arg)
		{
			bool result = true;
			result = result && m_nIdentity == arg.m_nIdentity;
			result = result && m_byDBIndex == arg.m_byDBIndex;
			result = result && m_UserPID == arg.m_UserPID;
			result = result && m_UserNick == arg.m_UserNick;
			result = result && m_nLevel == arg.m_nLevel;
			result = result && m_nBattlePoint == arg.m_nBattlePoint;
			result = result && m_bHeroRent == arg.m_bHeroRent;
			result = result && m_nSoulRemainSec == arg.m_nSoulRemainSec;
			result = result && m_nLoginElapsedSec == arg.m_nLoginElapsedSec;
			result = result && m_eState == arg.m_eState;
			result = result && kLeaderHeroInfo.Compare(arg.kLeaderHeroInfo);
			return result;
		}
		
		/// <summary>
		/// Writes the base ReaL.Protocol part first, then this type's fields through the static
		/// Write.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		/// <summary>
		/// A class cannot pass this by ref, so a local alias is passed; Read only assigns into
		/// fields of arg and never replaces it, so the values land in this object. Only the fields
		/// emitted by the static Write are decoded here.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			FriendInfo self = this;
			Read(packet, ref self);
		}

		
		/// <summary>
		/// The statement order here is the wire layout and must match Read exactly; inserting,
		/// removing or reordering a field shifts every value after it. Each field goes through the
		/// Write overload for its declared type, so changing a field's type also changes which
		/// overload encodes it.
		/// </summary>
		public static void Write(ReaL.Packet packet, FriendInfo arg)
		{
			Write(packet, arg.m_nIdentity);
			Write(packet, arg.m_byDBIndex);
			Write(packet, arg.m_UserPID);
			Write(packet, arg.m_UserNick);
			Write(packet, arg.m_nLevel);
			Write(packet, arg.m_nBattlePoint);
			Write(packet, arg.m_bHeroRent);
			Write(packet, arg.m_nSoulRemainSec);
			Write(packet, arg.m_nLoginElapsedSec);
			// The enum is narrowed to char: a state value of 3 goes out as char 3, and Read casts
			// it straight back, so values outside the char range would not survive the round trip.
			Write(packet, (char)arg.m_eState);
			LeaderHeroInfo.Write(packet, arg.kLeaderHeroInfo);
		}
		
		
		public static void Read(ReaL.Packet packet, ref FriendInfo arg)
		{
			Read(packet, ref arg.m_nIdentity);
			Read(packet, ref arg.m_byDBIndex);
			Read(packet, ref arg.m_UserPID);
			Read(packet, ref arg.m_UserNick);
			Read(packet, ref arg.m_nLevel);
			Read(packet, ref arg.m_nBattlePoint);
			Read(packet, ref arg.m_bHeroRent);
			Read(packet, ref arg.m_nSoulRemainSec);
			Read(packet, ref arg.m_nLoginElapsedSec);
			// A temporary char receives the state through the char overload, because the enum
			// field itself cannot be passed as ref char; it is then cast back to FRIEND_STATE.
			char _c = new char();
			Read(packet, ref _c);
			arg.m_eState = (WD_Define.FRIEND_STATE)_c;
			// The leader hero is decoded last, matching its position in Write.
			LeaderHeroInfo.Read(packet, ref arg.kLeaderHeroInfo);
		}
	
	}

	/// <summary>
	/// 페이스북 친구 정보
	/// </summary>
	[Serializable]
	public class FacebookFriendInfo:ReaL.Protocol
	{	
		/// <summary>
		/// 페이스북 고유번호
		/// </summary>
		public string m_szPID = string.Empty;
		
		public FacebookFriendInfo()
		{
		}
		
		/// <summary>
		/// Same factory lookup as the other records: throws NullReferenceException if this class's
		/// Factory.Init has not run.
		/// </summary>
		public static new FacebookFriendInfo CreateInstance()
		{
			return (FacebookFriendInfo)Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			// Writes "ProtocolCreate" to the console on each call; Factory.Create does not.
			Console.Write("ProtocolCreate");
			return new FacebookFriendInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.FacebookFriendInfo";
		}
		
		public override void Init()
		{
			FacebookFriendInfo.Init(this);
		}
		
		/// <summary>
		/// The PID string is the only state, so reset just empties it.
		/// </summary>
		public static void Init(FacebookFriendInfo self)
		{
			self.m_szPID = string.Empty;
		}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return FacebookFriendInfo.Factory.Instance();
		}
		
		public new class Factory : ReaL.ProtocolFactory {

			
			public static FacebookFriendInfo.Factory selfInstance = null;

			public static void Init()
			{
				// Registers under group "WD_Struct" with id 50.
				selfInstance = (FacebookFriendInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 50, new Factory());
			}

			public static FacebookFriendInfo.Factory Instance()
			{
				return selfInstance;
			}

			
			public static long count = 0;
			public Factory() :base()
			{

			}
			public override string repository_id()
			{
				return "WD_Struct.FacebookFriendInfo";
			}
			
			
			public override ReaL.Protocol Create()
			{
				return new FacebookFriendInfo();
			}
		}

		
		/// <summary>
		/// Shares the PID string reference with arg; a null arg throws.
		/// </summary>
		public void CopyFrom(FacebookFriendInfo arg)
		{
			this.m_szPID = arg.m_szPID;
		}

		/// <summary>
		/// Equal exactly when the PID strings match by ordinal value; two empty PIDs compare equal.
		/// </summary>
		public bool Compare(FacebookFriendInfo arg)
		{
			bool result = true;
			result = result && m_szPID == arg.m_szPID;
			return result;
		}
		
		/// <summary>
		/// Base ReaL.Protocol part first, then the PID through the static Write.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		/// <summary>
		/// Passes a local alias by ref because this cannot be; Read fills this object's field.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			FacebookFriendInfo self = this;
			Read(packet, ref self);
		}

		
		/// <summary>
		/// The wire layout is this single string; FacebookFriendList.Write calls this once per
		/// element.
		/// </summary>
		public static void Write(ReaL.Packet packet, FacebookFriendInfo arg)
		{
			Write(packet, arg.m_szPID);
		}
		
		
		public static void Read(ReaL.Packet packet, ref FacebookFriendInfo arg)
		{
			Read(packet, ref arg.m_szPID);
		}
	
	}

	/// <summary>
	/// 페이스북 친구 리스트
	/// </summary>
	[Serializable]
	public class FacebookFriendList
	{
		/// <summary>
		/// Entries in order; the order matters for Compare and for the wire layout.
		/// </summary>
		public List<FacebookFriendInfo> elementVector = new List<FacebookFriendInfo>();
		
		public FacebookFriendList()
		{
			// Init only clears the list the field initializer has already allocated.
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		/// <summary>
		/// Clears this list first, then appends a new FacebookFriendInfo copied from each source
		/// entry, so the two lists share no element objects. Passing the list itself leaves it
		/// empty, because the clear empties the source before the loop reads it.
		/// </summary>
		public void CopyFrom(FacebookFriendList arg)
		{
			this.Init();
			foreach (FacebookFriendInfo kvp in arg.elementVector)
			{
				FacebookFriendInfo element = new FacebookFriendInfo();
				element.CopyFrom(kvp);
				elementVector.Add(element);
			}
		}
		
		/// <summary>
		/// Different counts return false at once; otherwise elements are compared by position, so
		/// [A, B] against [B, A] gives false, and two empty lists give true. The loop runs to the
		/// end, but &amp;&amp; skips element comparisons after the first mismatch.
		/// </summary>
		public bool Compare(FacebookFriendList arg)
		{
			if(elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool result = true;
			FacebookFriendInfo targetElement = null;
			FacebookFriendInfo compareElement = null;
			int i = 0;
			for(i=0; i<elementVector.Count; ++i )
			{
				targetElement = elementVector[i];
				compareElement = arg.elementVector[i];
				result = result && targetElement.Compare(compareElement);
			}
			return result;
		}
		
		/// <summary>
		/// Writes the count as an int, then each element's fields with no base Protocol part per
		/// element; two entries become count 2, string, string.
		/// </summary>
		public static void Write(ReaL.Packet packet, FacebookFriendList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			FacebookFriendInfo element = null;
			int i = 0;
			for( i = 0; i< arg.elementVector.Count; ++i)
			{
				element = arg.elementVector[i];
				FacebookFriendInfo.Write(packet, element);
			}

		}
		
		/// <summary>
		/// Clears the target, reads the count and appends that many elements, each built with new
		/// rather than through the factory. A count of 0 or less leaves the list empty.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref FacebookFriendList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref count);

			for(i = 0; i< count; ++i)
			{
				FacebookFriendInfo element = new FacebookFriendInfo();
				FacebookFriendInfo.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
	
	/// <summary>
	/// 유저찾기
	/// </summary>
	[Serializable]
	public class FindUserInfo:ReaL.Protocol
	{	
		/// <summary>
		/// 유저의 고유 인덱스
		/// </summary>
		public int m_dwIdentity;
		/// <summary>
		/// 생성한 DB의 인덱스
		/// </summary>
		public byte m_byDBIndex;
		/// <summary>
		/// 닉네임
		/// </summary>
		public string m_UserNick = string.Empty;
		/// <summary>
		/// 리더영웅 모습 정보
		/// </summary>
		public LeaderHeroInfo kLeaderHeroInfo = new LeaderHeroInfo();
		/// <summary>
		/// 레벨
		/// </summary>
		public short m_wLevel;
		/// <summary>
		/// 전투력
		/// </summary>
		public int m_nBattlePoint;
		/// <summary>
		/// 최근 접속 경과 시간
		/// </summary>
		public int m_nLoginElapsedSec;
		
		public FindUserInfo()
		{
		}
		
		/// <summary>
		/// Throws NullReferenceException if this class's Factory.Init has not run, since Instance()
		/// is then null.
		/// </summary>
		public static new FindUserInfo CreateInstance()
		{
			return (FindUserInfo)Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			// Writes "ProtocolCreate" to the console on each call; Factory.Create does not.
			Console.Write("ProtocolCreate");
			return new FindUserInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.FindUserInfo";
		}
		
		public override void Init()
		{
			FindUserInfo.Init(this);
		}
		
		/// <summary>
		/// Resets scalars and the nickname, and resets the nested leader hero in place; unlike
		/// FriendInfo, this type has no PID or state field to reset.
		/// </summary>
		public static void Init(FindUserInfo self)
		{
			self.m_dwIdentity = 0;
			self.m_byDBIndex = 0;
			self.m_UserNick = string.Empty;
			self.m_wLevel = 0;
			self.m_nBattlePoint = 0;
			self.m_nLoginElapsedSec = 0;
			self.kLeaderHeroInfo.Init();
		}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return FindUserInfo.Factory.Instance();
		}
		
		public new class Factory : ReaL.ProtocolFactory {

			
			public static FindUserInfo.Factory selfInstance = null;

			public static void Init()
			{
				// Registers under group "WD_Struct" with id 51.
				selfInstance = (FindUserInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 51, new Factory());
			}

			public static FindUserInfo.Factory Instance()
			{
				return selfInstance;
			}

			
			public static long count = 0;
			public Factory() :base()
			{

			}
			public override string repository_id()
			{
				return "WD_Struct.FindUserInfo";
			}
			
			
			public override ReaL.Protocol Create()
			{
				return new FindUserInfo();
			}
		}

		
		/// <summary>
		/// Nickname is shared by reference; the leader hero is copied into this object's own nested
		/// instance.
		/// </summary>
		public void CopyFrom(FindUserInfo arg)
		{
			this.m_dwIdentity = arg.m_dwIdentity;
			this.m_byDBIndex = arg.m_byDBIndex;
			this.m_UserNick = arg.m_UserNick;
			this.m_wLevel = arg.m_wLevel;
			this.m_nBattlePoint = arg.m_nBattlePoint;
			this.m_nLoginElapsedSec = arg.m_nLoginElapsedSec;
			kLeaderHeroInfo.CopyFrom(arg.kLeaderHeroInfo);
		}

		/// <summary>
		/// Short-circuits at the first differing field, leaving the leader hero comparison for
		/// last.
		/// </summary>
		public bool Compare(FindUserInfo arg)
		{
			bool result = true;
			result = result && m_dwIdentity == arg.m_dwIdentity;
			result = result && m_byDBIndex == arg.m_byDBIndex;
			result = result && m_UserNick == arg.m_UserNick;
			result = result && m_wLevel == arg.m_wLevel;
			result = result && m_nBattlePoint == arg.m_nBattlePoint;
			result = result && m_nLoginElapsedSec == arg.m_nLoginElapsedSec;
			result = result && kLeaderHeroInfo.Compare(arg.kLeaderHeroInfo);
			return result;
		}
		
		/// <summary>
		/// Base ReaL.Protocol part first, then this type's fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		/// <summary>
		/// Local alias passed by ref; Read fills this object's fields in place.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			FindUserInfo self = this;
			Read(packet, ref self);
		}

		
		/// <summary>
		/// Layout: identity, DB index, nickname, level, battle point, elapsed seconds, then the
		/// leader hero. FriendInfo puts a PID between DB index and nickname, so the two types
		/// cannot decode each other's data.
		/// </summary>
		public static void Write(ReaL.Packet packet, FindUserInfo arg)
		{
			Write(packet, arg.m_dwIdentity);
			Write(packet, arg.m_byDBIndex);
			Write(packet, arg.m_UserNick);
			Write(packet, arg.m_wLevel);
			Write(packet, arg.m_nBattlePoint);
			Write(packet, arg.m_nLoginElapsedSec);
			LeaderHeroInfo.Write(packet, arg.kLeaderHeroInfo);
		}
		
		
		/// <summary>
		/// Must read in the same order as Write above.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref FindUserInfo arg)
		{
			Read(packet, ref arg.m_dwIdentity);
			Read(packet, ref arg.m_byDBIndex);
			Read(packet, ref arg.m_UserNick);
			Read(packet, ref arg.m_wLevel);
			Read(packet, ref arg.m_nBattlePoint);
			Read(packet, ref arg.m_nLoginElapsedSec);
			LeaderHeroInfo.Read(packet, ref arg.kLeaderHeroInfo);
		}
	
	}

	
	/// <summary>
	/// 차단된 유저 정보
	/// </summary>
	[Serializable]
	public class BanUserInfo:ReaL.Protocol
	{	
		/// <summary>
		/// 닉네임
		/// </summary>
		public string m_UserNick = string.Empty;
		/// <summary>
		/// 레벨
		/// </summary>
		public short m_wLevel;
		
		public BanUserInfo()
		{
		}
		
		/// <summary>
		/// Throws NullReferenceException if this class's Factory.Init has not run.
		/// </summary>
		public static new BanUserInfo CreateInstance()
		{
			return (BanUserInfo)Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new BanUserInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.BanUserInfo";
		}
		
		public override void Init()
		{
			BanUserInfo.Init(this);
		}
		
		/// <summary>
		/// Empties the nickname and zeroes the level.
		/// </summary>
		public static void Init(BanUserInfo self)
		{
			self.m_UserNick = string.Empty;
			self.m_wLevel = 0;
		}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return BanUserInfo.Factory.Instance();
		}
		
		public new class Factory : ReaL.ProtocolFactory {

			
			public static BanUserInfo.Factory selfInstance = null;

			public static void Init()
			{
				// Registers under group "WD_Struct" with id 52.
				selfInstance = (BanUserInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 52, new Factory());
			}

			public static BanUserInfo.Factory Instance()
			{
				return selfInstance;
			}

			
			public static long count = 0;
			public Factory() :base()
			{

			}
			public override string repository_id()
			{
				return "WD_Struct.BanUserInfo";
			}
			
			
			public override ReaL.Protocol Create()
			{
				return new BanUserInfo();
			}
		}

		
		/// <summary>
		/// Shares the nickname string reference with arg.
		/// </summary>
		public void CopyFrom(BanUserInfo arg)
		{
			this.m_UserNick = arg.m_UserNick;
			this.m_wLevel = arg.m_wLevel;
		}

		/// <summary>
		/// True only when both nickname and level match; the level is not checked once the
		/// nicknames differ.
		/// </summary>
		public bool Compare(BanUserInfo arg)
		{
			bool result = true;
			result = result && m_UserNick == arg.m_UserNick;
			result = result && m_wLevel == arg.m_wLevel;
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			BanUserInfo self = this;
			Read(packet, ref self);
		}

		
		/// <summary>
		/// Layout: nickname, then level as a short; Read must keep this order.
		/// </summary>
		public static void Write(ReaL.Packet packet, BanUserInfo arg)
		{
			Write(packet, arg.m_UserNick);
			Write(packet, arg.m_wLevel);
		}
		
		
		/// <summary>
		/// Mirrors Write: nickname first, then level.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BanUserInfo arg)
		{
			Read(packet, ref arg.m_UserNick);
			Read(packet, ref arg.m_wLevel);
		}
	
	}

	
	/// <summary>
	/// 방문한 유저 영웅 정보
	/// </summary>
	[Serializable]
	public class VisitHeroInfo:ReaL.Protocol
	{	
		/// <summary>
		/// 애니메이션 인덱스
		/// </summary>
		public int m_nHeroIndex;
		/// <summary>
		/// 영웅 레벨
		/// </summary>
		public byte m_nHeroLevel;
		/// <summary>
		/// 영웅 승급 레벨
		/// </summary>
		public byte m_nHeroGrade;
		/// <summary>
		/// 유저 영웅의 슬롯 번호
		/// </summary>
		public byte m_nHeroSlotIndex;
		/// <summary>
		/// 초월 레벨
		/// </summary>
		public byte m_byTranscendenceLevel;
		
		public VisitHeroInfo()
		{
		}
		
		/// <summary>
		/// Throws NullReferenceException if this class's Factory.Init has not run.
		/// </summary>
		public static new VisitHeroInfo CreateInstance()
		{
			return (VisitHeroInfo)Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new VisitHeroInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.VisitHeroInfo";
		}
		
		public override void Init()
		{
			VisitHeroInfo.Init(this);
		}
		
		/// <summary>
		/// Zeroes all five fields; there are no strings or nested objects to reset.
		/// </summary>
		public static void Init(VisitHeroInfo self)
		{
			self.m_nHeroIndex = 0;
			self.m_nHeroLevel = 0;
			self.m_nHeroGrade = 0;
			self.m_nHeroSlotIndex = 0;
			self.m_byTranscendenceLevel = 0;
		}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return VisitHeroInfo.Factory.Instance();
		}
		
		public new class Factory : ReaL.ProtocolFactory {

			
			public static VisitHeroInfo.Factory selfInstance = null;

			public static void Init()
			{
				// Registers under group "WD_Struct" with id 53.
				selfInstance = (VisitHeroInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 53, new Factory());
			}

			public static VisitHeroInfo.Factory Instance()
			{
				return selfInstance;
			}

			
			public static long count = 0;
			public Factory() :base()
			{

			}
			public override string repository_id()
			{
				return "WD_Struct.VisitHeroInfo";
			}
			
			
			public override ReaL.Protocol Create()
			{
				return new VisitHeroInfo();
			}
		}

		
		/// <summary>
		/// All fields are value types, so the copy is complete and shares nothing with arg.
		/// </summary>
		public void CopyFrom(VisitHeroInfo arg)
		{
			this.m_nHeroIndex = arg.m_nHeroIndex;
			this.m_nHeroLevel = arg.m_nHeroLevel;
			this.m_nHeroGrade = arg.m_nHeroGrade;
			this.m_nHeroSlotIndex = arg.m_nHeroSlotIndex;
			this.m_byTranscendenceLevel = arg.m_byTranscendenceLevel;
		}

		/// <summary>
		/// Short-circuits at the first differing field.
		/// </summary>
		public bool Compare(VisitHeroInfo arg)
		{
			bool result = true;
			result = result && m_nHeroIndex == arg.m_nHeroIndex;
			result = result && m_nHeroLevel == arg.m_nHeroLevel;
			result = result && m_nHeroGrade == arg.m_nHeroGrade;
			result = result && m_nHeroSlotIndex == arg.m_nHeroSlotIndex;
			result = result && m_byTranscendenceLevel == arg.m_byTranscendenceLevel;
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			VisitHeroInfo self = this;
			Read(packet, ref self);
		}

		
		/// <summary>
		/// Layout: the int hero index, then four single bytes for level, grade, slot index and
		/// transcendence level.
		/// </summary>
		public static void Write(ReaL.Packet packet, VisitHeroInfo arg)
		{
			Write(packet, arg.m_nHeroIndex);
			Write(packet, arg.m_nHeroLevel);
			Write(packet, arg.m_nHeroGrade);
			Write(packet, arg.m_nHeroSlotIndex);
			Write(packet, arg.m_byTranscendenceLevel);
		}
		
		
		/// <summary>
		/// Must consume the same five fields in the same order as Write.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref VisitHeroInfo arg)
		{
			Read(packet, ref arg.m_nHeroIndex);
			Read(packet, ref arg.m_nHeroLevel);
			Read(packet, ref arg.m_nHeroGrade);
			Read(packet, ref arg.m_nHeroSlotIndex);
			Read(packet, ref arg.m_byTranscendenceLevel);
		}
	
	}

	/// <summary>
	/// 방문한 유저 영웅 리스트
	/// </summary>
	[Serializable]
	public class VisitHeroList
	{
		/// <summary>
		/// Entries in order; order matters for Compare and for the wire layout.
		/// </summary>
		public List<VisitHeroInfo> elementVector = new List<VisitHeroInfo>();
		
		public VisitHeroList()
		{
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		/// <summary>
		/// Clears first, then appends a fresh copy of each source entry; passing the list itself
		/// leaves it empty.
		/// </summary>
		public void CopyFrom(VisitHeroList arg)
		{
			this.Init();
			foreach (VisitHeroInfo kvp in arg.elementVector)
			{
				VisitHeroInfo element = new VisitHeroInfo();
				element.CopyFrom(kvp);
				elementVector.Add(element);
			}
		}
		
		/// <summary>
		/// Mismatched counts return false immediately; otherwise elements are compared by position,
		/// so the same heroes in a different order give false.
		/// </summary>
		public bool Compare(VisitHeroList arg)
		{
			if(elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool result = true;
			VisitHeroInfo targetElement = null;
			VisitHeroInfo compareElement = null;
			int i = 0;
			for(i=0; i<elementVector.Count; ++i )
			{
				targetElement = elementVector[i];
				compareElement = arg.elementVector[i];
				result = result && targetElement.Compare(compareElement);
			}
			return result;
		}
		
		/// <summary>
		/// Int count first, then each hero's fields with no per-element base part; an empty list
		/// writes only count 0.
		/// </summary>
		public static void Write(ReaL.Packet packet, VisitHeroList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			VisitHeroInfo element = null;
			int i = 0;
			for( i = 0; i< arg.elementVector.Count; ++i)
			{
				element = arg.elementVector[i];
				VisitHeroInfo.Write(packet, element);
			}

		}
		
		/// <summary>
		/// Clears the target, reads the count and appends that many new heroes; a count of 0 or
		/// less yields an empty list.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref VisitHeroList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref count);

			for(i = 0; i< count; ++i)
			{
				VisitHeroInfo element = new VisitHeroInfo();
				VisitHeroInfo.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
	
	
	
	/// <summary>
	/// 서버 전용 영웅 정보
	/// </summary>
	[Serializable]
	public class ServerVisitHeroInfo:ReaL.Protocol
	{	
		/// <summary>
		/// 유저영웅 별 애니메이션 인덱스
		/// </summary>
		public long m_llHeroIdentity;
		/// <summary>
		/// 애니메이션 인덱스
		/// </summary>
		public int m_nHeroIndex;
		/// <summary>
		/// 영웅 레벨
		/// </summary>
		public byte m_nHeroLevel;
		/// <summary>
		/// 영웅 승급 레벨
		/// </summary>
		public byte m_nHeroGrade;
		/// <summary>
		/// 유저 영웅의 슬롯 번호
		/// </summary>
		public byte m_nHeroSlotIndex;
		/// <summary>
		/// 초월 레벨
		/// </summary>
		public byte m_byTranscendenceLevel;
		/// <summary>
		/// 장착된 보석 인덱스 리스트(서버에서 영웅 전투력 계산을 위해)
		/// </summary>
		public LongList m_GemList = new LongList();
		
		public ServerVisitHeroInfo()
		{
		}
		
		/// <summary>
		/// Throws NullReferenceException if this class's Factory.Init has not run.
		/// </summary>
		public static new ServerVisitHeroInfo CreateInstance()
		{
			return (ServerVisitHeroInfo)Factory.Instance().getProtocol();
		}
		
		public override ReaL.Protocol Create()
		{
			Console.Write("ProtocolCreate");
			return new ServerVisitHeroInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.ServerVisitHeroInfo";
		}
		
		public override void Init()
		{
			ServerVisitHeroInfo.Init(this);
		}
		
		/// <summary>
		/// Zeroes the scalars and resets the gem list through its own Init rather than replacing
		/// the LongList object.
		/// </summary>
		public static void Init(ServerVisitHeroInfo self)
		{
			self.m_llHeroIdentity = 0;
			self.m_nHeroIndex = 0;
			self.m_nHeroLevel = 0;
			self.m_nHeroGrade = 0;
			self.m_nHeroSlotIndex = 0;
			self.m_byTranscendenceLevel = 0;
			self.m_GemList.Init();
		}
		
		public override ReaL.ProtocolFactory factoryObject()
		{
			return ServerVisitHeroInfo.Factory.Instance();
		}
		
		public new class Factory : ReaL.ProtocolFactory {

			
			public static ServerVisitHeroInfo.Factory selfInstance = null;

			public static void Init()
			{
				// Registers under group "WD_Struct" with id 54.
				selfInstance = (ServerVisitHeroInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 54, new Factory());
			}

			public static ServerVisitHeroInfo.Factory Instance()
			{
				return selfInstance;
			}

			
			public static long count = 0;
			public Factory() :base()
			{

			}
			public override string repository_id()
			{
				return "WD_Struct.ServerVisitHeroInfo";
			}
			
			
			public override ReaL.Protocol Create()
			{
				return new ServerVisitHeroInfo();
			}
		}

		
		/// <summary>
		/// Scalars are copied directly; the gem list is copied through LongList.CopyFrom into this
		/// object's existing list.
		/// </summary>
		public void CopyFrom(ServerVisitHeroInfo arg)
		{
			this.m_llHeroIdentity = arg.m_llHeroIdentity;
			this.m_nHeroIndex = arg.m_nHeroIndex;
			this.m_nHeroLevel = arg.m_nHeroLevel;
			this.m_nHeroGrade = arg.m_nHeroGrade;
			this.m_nHeroSlotIndex = arg.m_nHeroSlotIndex;
			this.m_byTranscendenceLevel = arg.m_byTranscendenceLevel;
			m_GemList.CopyFrom(arg.m_GemList);
		}

		/// <summary>
		/// The gem list comparison runs only if every scalar before it matched.
		/// </summary>
		public bool Compare(ServerVisitHeroInfo arg)
		{
			bool result = true;
			result = result && m_llHeroIdentity == arg.m_llHeroIdentity;
			result = result && m_nHeroIndex == arg.m_nHeroIndex;
			result = result && m_nHeroLevel == arg.m_nHeroLevel;
			result = result && m_nHeroGrade == arg.m_nHeroGrade;
			result = result && m_nHeroSlotIndex == arg.m_nHeroSlotIndex;
			result = result && m_byTranscendenceLevel == arg.m_byTranscendenceLevel;
			result = result && m_GemList.Compare(arg.m_GemList);
			return result;
		}
		
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		
		public override void ReadPacket(ReaL.Packet packet)
		{
			ServerVisitHeroInfo self = this;
			Read(packet, ref self);
		}

		
		/// <summary>
		/// Same fields as VisitHeroInfo, but preceded by the 64-bit hero identity and followed by
		/// the gem list, so the two types are not interchangeable on the wire.
		/// </summary>
		public static void Write(ReaL.Packet packet, ServerVisitHeroInfo arg)
		{
			Write(packet, arg.m_llHeroIdentity);
			Write(packet, arg.m_nHeroIndex);
			Write(packet, arg.m_nHeroLevel);
			Write(packet, arg.m_nHeroGrade);
			Write(packet, arg.m_nHeroSlotIndex);
			Write(packet, arg.m_byTranscendenceLevel);
			LongList.Write(packet, arg.m_GemList);
		}
		
		
		/// <summary>
		/// Mirrors Write; the gem list is decoded last by LongList.Read.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref ServerVisitHeroInfo arg)
		{
			Read(packet, ref arg.m_llHeroIdentity);
			Read(packet, ref arg.m_nHeroIndex);
			Read(packet, ref arg.m_nHeroLevel);
			Read(packet, ref arg.m_nHeroGrade);
			Read(packet, ref arg.m_nHeroSlotIndex);
			Read(packet, ref arg.m_byTranscendenceLevel);
			LongList.Read(packet, ref arg.m_GemList);
		}
	
	}

	/// <summary>
	/// 서버 전용 영웅 리스트
	/// </summary>
	[Serializable]
	public class ServerVisitHeroList
	{
		/// <summary>
		/// Entries in order; order matters for Compare and for the wire layout.
		/// </summary>
		public List<ServerVisitHeroInfo> elementVector = new List<ServerVisitHeroInfo>();
		
		public ServerVisitHeroList()
		{
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		/// <summary>
		/// Clears first, then appends a fresh copy of each source entry, gem lists included;
		/// passing the list itself leaves it empty.
		/// </summary>
		public void CopyFrom(ServerVisitHeroList arg)
		{
			this.Init();
			foreach (ServerVisitHeroInfo kvp in arg.elementVector)
			{
				ServerVisitHeroInfo element = new ServerVisitHeroInfo();
				element.CopyFrom(kvp);
				elementVector.Add(element);
			}
		}
		
		/// <summary>
		/// Mismatched counts return false immediately; otherwise elements are compared by position,
		/// each comparison also covering its gem list.
		/// </summary>
		public bool Compare(ServerVisitHeroList arg)
		{
			if(elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool result = true;
			ServerVisitHeroInfo targetElement = null;
			ServerVisitHeroInfo compareElement = null;
			int i = 0;
			for(i=0; i<elementVector.Count; ++i )
			{
				targetElement = elementVector[i];
				compareElement = arg.elementVector[i];
				result = result && targetElement.Compare(compareElement);
			}
			return result;
		}
		
		/// <summary>
		/// Int count, then each hero's fields including its gem list.
		/// </summary>
		public static void Write(ReaL.Packet packet, ServerVisitHeroList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			ServerVisitHeroInfo element = null;
			int i = 0;
			for( i = 0; i< arg.elementVector.Count; ++i)
			{
				element = arg.elementVector[i];
				ServerVisitHeroInfo.Write(packet, element);
			}

		}
		
		/// <summary>
		/// Clears the target, reads the count and appends that many new heroes; a count of 0 or
		/// less yields an empty list.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref ServerVisitHeroList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref count);

			for(i = 0; i< count; ++i)
			{
				ServerVisitHeroInfo element = new ServerVisitHeroInfo();
				ServerVisitHeroInfo.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
	

	
}
