/*
 * Defines the guild records that travel as packets: one member's record, a list of members, and a
 * guild's detailed record. Each record pairs a static Write with a static Read that emit and
 * consume its fields in one fixed order, so the two must change together or the reader drifts out
 * of step with the writer. A nested Factory per record registers with ProtocolBroker under the
 * group name and an index, and CreateInstance and factoryObject depend on that registration having
 * run. CopyFrom and Compare work field by field, and GuildUserList adds a count-prefixed encoding
 * for a list of members.
 */
using System.Collections.Generic;
using ReaL;

namespace WD_GuildStruct
{
	//#########################################################################
	//# 길드에 가입된 유저정보.
	//#########################################################################

	[System.Serializable]
	public class GuildUserInfo : Protocol {
		public GuildUserInfo() {}
		/// <summary>
		/// Takes the object from the registered factory's getProtocol, so Factory.Init must have
		/// run first; before that, Instance() returns null and this call throws a
		/// NullReferenceException.
		/// </summary>
		new public static GuildUserInfo CreateInstance() {
			return (GuildUserInfo)Factory.Instance().getProtocol();
		}
		/// <summary>
		/// Writes "ProtocolCreate" to the console, with no newline, on every call and returns a new
		/// blank record; the nested Factory.Create builds the same object without logging.
		/// </summary>
		public override Protocol Create() {System.Console.Write("ProtocolCreate"); return new GuildUserInfo();}
		/// <summary>
		/// This string must equal the Factory's repository_id and the case labels in
		/// WD_GuildStruct_Init and WD_GuildStruct_Parser, because both of them switch on it.
		/// </summary>
		public override string repository_id() {return "WD_GuildStruct.GuildUserInfo";}
		public override void Init() {Init(this);}

		public override ProtocolFactory factoryObject() 	{return Factory.Instance();}

		/// <summary>
		/// Resets every field to zero, an empty string or the NONE enum member, so an instance
		/// reset this way keeps nothing from an earlier read.
		/// </summary>
		public static void Init(GuildUserInfo self)
		{
		self.m_nIdentity = 0;//식별자
		self.m_byDBIndex = 0;
		self.m_szUserNick = string.Empty;//별명
		self.m_nLevel = 0;//레벨
		self.m_nBattlePoint = 0;//전투력
		self.m_eJoinState = WD_Define.GUILD_JOIN_STATE.GJS_NONE;
		self.m_eGuilderGrade = WD_Define.GUILDER_GRADE_TYPE.GGT_NONE;
		self.m_nLoginElapsedSec = 0;
		self.m_nLeaderHeroIndex = 0;
		self.m_nLeaderHeroLevel = 0;
		self.m_byTranscendenceLevel = 0;
		}

		//################# for tool ##################
		public void CopyFrom(GuildUserInfo arg) {
		m_nIdentity = arg.m_nIdentity;
		m_byDBIndex = arg.m_byDBIndex;
		m_szUserNick = arg.m_szUserNick;
		m_nLevel = arg.m_nLevel;
		m_nBattlePoint = arg.m_nBattlePoint;
		m_eJoinState = arg.m_eJoinState;
		m_eGuilderGrade = arg.m_eGuilderGrade;
		m_nLoginElapsedSec = arg.m_nLoginElapsedSec;
		m_nLeaderHeroIndex = arg.m_nLeaderHeroIndex;
		m_nLeaderHeroLevel = arg.m_nLeaderHeroLevel;
		m_byTranscendenceLevel = arg.m_byTranscendenceLevel;
		}

		/// <summary>
		/// Starts true and ANDs in the equality of each of the eleven fields, so it returns true
		/// only when all of them match. Strings compare by value through ==, and every comparison
		/// still runs after the first mismatch.
		/// </summary>
		public bool Compare(GuildUserInfo arg) {
			bool bterror = true;

		bterror &= (m_nIdentity == arg.m_nIdentity);

		bterror &= (m_byDBIndex == arg.m_byDBIndex);

		bterror &= (m_szUserNick == arg.m_szUserNick);

		bterror &= (m_nLevel == arg.m_nLevel);

		bterror &= (m_nBattlePoint == arg.m_nBattlePoint);

		bterror &= (m_eJoinState == arg.m_eJoinState);

		bterror &= (m_eGuilderGrade == arg.m_eGuilderGrade);

		bterror &= (m_nLoginElapsedSec == arg.m_nLoginElapsedSec);

		bterror &= (m_nLeaderHeroIndex == arg.m_nLeaderHeroIndex);

		bterror &= (m_nLeaderHeroLevel == arg.m_nLeaderHeroLevel);

		bterror &= (m_byTranscendenceLevel == arg.m_byTranscendenceLevel);
			return bterror;
		}
		//################# for tool ##################

		public override void WritePacket(Packet packet) {
			Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet) {
			// Read takes its argument by ref, so a local copy of this is passed. Read fills the
			// fields in place and never reassigns arg, so this object is the one that gets
			// updated.
			GuildUserInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// This order is the wire format, and Read must follow it exactly: identity (long), DB
		/// index (byte), nick, level (short), battle point (int), the two enums, login seconds,
		/// hero index (int), hero level and transcendence level (bytes).
		/// </summary>
		public static void Write(Packet packet, GuildUserInfo arg) {
		Protocol.Write(packet, arg.m_nIdentity);
		Protocol.Write(packet, arg.m_byDBIndex);
		Protocol.Write(packet, arg.m_szUserNick);
		Protocol.Write(packet, arg.m_nLevel);
		Protocol.Write(packet, arg.m_nBattlePoint);
		// Each enum is cast to char for the wire and cast back from char in Read, so both sides
		// use the same width.
		Protocol.Write(packet, (char)arg.m_eJoinState);
		Protocol.Write(packet, (char)arg.m_eGuilderGrade);
		Protocol.Write(packet, arg.m_nLoginElapsedSec);
		Protocol.Write(packet, arg.m_nLeaderHeroIndex);
		Protocol.Write(packet, arg.m_nLeaderHeroLevel);
		Protocol.Write(packet, arg.m_byTranscendenceLevel);
		}

		/// <summary>
		/// Fills arg's existing fields in the order Write emits them; reordering or adding a field
		/// on only one side shifts every field after it.
		/// </summary>
		public static void Read(Packet packet, ref GuildUserInfo arg) {
		Protocol.Read(packet, ref arg.m_nIdentity);
		Protocol.Read(packet, ref arg.m_byDBIndex);
		Protocol.Read(packet, ref arg.m_szUserNick);
		Protocol.Read(packet, ref arg.m_nLevel);
		Protocol.Read(packet, ref arg.m_nBattlePoint);

		// The enum arrives as a char, is read into a temporary and is then cast to
		// GUILD_JOIN_STATE with no range check, so a number outside the defined members is stored
		// unchanged.
		char Temp_eJoinState = '\0';
		Protocol.Read(packet, ref Temp_eJoinState);
		arg.m_eJoinState = (WD_Define.GUILD_JOIN_STATE)Temp_eJoinState;

		char Temp_eGuilderGrade = '\0';
		Protocol.Read(packet, ref Temp_eGuilderGrade);
		arg.m_eGuilderGrade = (WD_Define.GUILDER_GRADE_TYPE)Temp_eGuilderGrade;

		Protocol.Read(packet, ref arg.m_nLoginElapsedSec);
		Protocol.Read(packet, ref arg.m_nLeaderHeroIndex);
		Protocol.Read(packet, ref arg.m_nLeaderHeroLevel);
		Protocol.Read(packet, ref arg.m_byTranscendenceLevel);
		}


		//#########################################################################
		//# GuildUserInfo Factory.
		//#########################################################################
		public class Factory : ProtocolFactory {
			public static long count;
			public Factory() {}
			/// <summary>
			/// Stays null until Init runs. Init registers a new Factory under group
			/// "WD_GuildStruct" at index 0 and keeps whatever registProtocolFactory returns, cast
			/// to Factory.
			/// </summary>
			static public Factory selfInstance = null;
			public static void Init() {
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_GuildStruct", 0, new Factory());
			}
			public static Factory Instance() { return selfInstance; }

			public override string repository_id() {return "WD_GuildStruct.GuildUserInfo";}
			public override Protocol Create() {return new GuildUserInfo();}
		}


		public long m_nIdentity;//식별자
		public byte m_byDBIndex;
		/// <summary>
		/// Starts as an empty string, so a fresh instance never holds null here, even before Init
		/// runs.
		/// </summary>
		public string m_szUserNick = string.Empty;//별명
		public short m_nLevel;//레벨
		public int m_nBattlePoint;//전투력
		public WD_Define.GUILD_JOIN_STATE m_eJoinState;
		public WD_Define.GUILDER_GRADE_TYPE m_eGuilderGrade;
		public int m_nLoginElapsedSec;
		public int m_nLeaderHeroIndex;
		public byte m_nLeaderHeroLevel;
		public byte m_byTranscendenceLevel;
		
	}

	/// <summary>
	/// A plain list wrapper, not a Protocol: it has no factory or repository id and goes on the
	/// wire only through its static Write and Read, as a count followed by each member.
	/// </summary>
	[System.Serializable]
	public class GuildUserList {
		public GuildUserList() { Init(); }
		public List<GuildUserInfo> elementVector = new List<GuildUserInfo>();

		public void Init()
		{
			elementVector.Clear();
		}
		public void CopyFrom(GuildUserList arg) {
			// Clearing first makes the copy replace the list rather than add to it. Each member is
			// copied into a new GuildUserInfo, so later changes to arg's member objects do not
			// reach this list.
			Init();
			foreach(GuildUserInfo val in arg.elementVector) {
				GuildUserInfo item = new GuildUserInfo();
				item.CopyFrom(val);
				elementVector.Add(item);
			}
		}
		public bool Compare(GuildUserList arg) {
			// Lists of different lengths return false at once. Otherwise members are compared
			// pairwise by position, so the same members in a different order compare unequal.
			if (elementVector.Count != arg.elementVector.Count)
				return false;
			bool bterror = true;
			int i = 0;
			for(i=0; i<elementVector.Count; i++) {
				GuildUserInfo val1 = elementVector[i];
				GuildUserInfo val2 = arg.elementVector[i];
				bterror &= val1.Compare(val2);
			}
			return bterror;
		}

		public static void Write(Packet packet, GuildUserList arg) {
			int i = 0;
			// The int count comes first so that Read knows how many records follow; an empty list
			// writes only the count 0. Each member goes through GuildUserInfo.Write, so members
			// carry no base Protocol part.
			Protocol.Write(packet, arg.elementVector.Count);
			for(i=0; i<arg.elementVector.Count; i++) {
				GuildUserInfo val = arg.elementVector[i];
				GuildUserInfo.Write(packet, val);
			}
		}
		public static void Read(Packet packet,  ref GuildUserList arg) {
			int i;
			int vectorLength = 0;
			// Clears the existing entries so the read replaces the list. Example: a count of 3
			// reads three records in sequence into new objects; a count of 0 or a negative count
			// leaves the list empty because the loop never runs.
			arg.elementVector.Clear();
			Protocol.Read(packet, ref vectorLength);
			for(i=0; i<vectorLength; i++) {
				GuildUserInfo item = new GuildUserInfo();
				GuildUserInfo.Read(packet, ref item);
				arg.elementVector.Add(item);
			}
		}
	}

	//#########################################################################
	//# 길드의 상세 정보.
	//#########################################################################

	[System.Serializable]
	public class GuildDetailInfo : Protocol {
		public GuildDetailInfo() {}
		/// <summary>
		/// Factory-backed creation, as in GuildUserInfo; GuildDetailInfo.Factory.Init must run
		/// first or this call throws.
		/// </summary>
		new public static GuildDetailInfo CreateInstance() {
			return (GuildDetailInfo)Factory.Instance().getProtocol();
		}
		public override Protocol Create() {System.Console.Write("ProtocolCreate"); return new GuildDetailInfo();}
		public override string repository_id() {return "WD_GuildStruct.GuildDetailInfo";}
		public override void Init() {Init(this);}

		public override ProtocolFactory factoryObject() 	{return Factory.Instance();}

		/// <summary>
		/// Resets all sixteen fields, the strings to empty and the numbers to zero.
		/// </summary>
		public static void Init(GuildDetailInfo self)
		{
		self.m_nIdentity = 0;//식별자
		self.m_nRank = 0;
		self.m_nPreGrade = 0;
		self.m_nCurrentGrade = 0;
		self.m_szName = string.Empty;//길드명칭
		self.m_nGuildPoint = 0;//길드포인트
		self.m_nEmblem = 0;//길드문양
		self.m_szMasterNick = string.Empty;//길드대장별명
		self.m_szIntroduce = string.Empty;//길드소개글
		self.m_szNotice = string.Empty;//길드공지문
		self.m_nCreatedYear = 0;//길드생성년도
		self.m_nCreatedMonth = 0;//길드생성월
		self.m_nCreatedDate = 0;//길드생성일
		self.m_szEventServerIP = string.Empty;//길드이벤트 서버 IP
		self.m_nEventServerPort = 0;//길드이벤트 서버 Port, 기본값 0
		self.m_szKey = string.Empty;//길드이벤트 서버명
		}

		//################# for tool ##################
		public void CopyFrom(GuildDetailInfo arg) {
		m_nIdentity = arg.m_nIdentity;
		m_nRank = arg.m_nRank;
		m_nPreGrade = arg.m_nPreGrade;
		m_nCurrentGrade = arg.m_nCurrentGrade;
		m_szName = arg.m_szName;
		m_nGuildPoint = arg.m_nGuildPoint;
		m_nEmblem = arg.m_nEmblem;
		m_szMasterNick = arg.m_szMasterNick;
		m_szIntroduce = arg.m_szIntroduce;
		m_szNotice = arg.m_szNotice;
		m_nCreatedYear = arg.m_nCreatedYear;
		m_nCreatedMonth = arg.m_nCreatedMonth;
		m_nCreatedDate = arg.m_nCreatedDate;
		m_szEventServerIP = arg.m_szEventServerIP;
		m_nEventServerPort = arg.m_nEventServerPort;
		m_szKey = arg.m_szKey;
		}

		/// <summary>
		/// Returns true only when all sixteen fields are equal, with strings compared by value.
		/// </summary>
		public bool Compare(GuildDetailInfo arg) {
			bool bterror = true;

		bterror &= (m_nIdentity == arg.m_nIdentity);

		bterror &= (m_nRank == arg.m_nRank);

		bterror &= (m_nPreGrade == arg.m_nPreGrade);

		bterror &= (m_nCurrentGrade == arg.m_nCurrentGrade);

		bterror &= (m_szName == arg.m_szName);

		bterror &= (m_nGuildPoint == arg.m_nGuildPoint);

		bterror &= (m_nEmblem == arg.m_nEmblem);

		bterror &= (m_szMasterNick == arg.m_szMasterNick);

		bterror &= (m_szIntroduce == arg.m_szIntroduce);

		bterror &= (m_szNotice == arg.m_szNotice);

		bterror &= (m_nCreatedYear == arg.m_nCreatedYear);

		bterror &= (m_nCreatedMonth == arg.m_nCreatedMonth);

		bterror &= (m_nCreatedDate == arg.m_nCreatedDate);

		bterror &= (m_szEventServerIP == arg.m_szEventServerIP);

		bterror &= (m_nEventServerPort == arg.m_nEventServerPort);

		bterror &= (m_szKey == arg.m_szKey);
			return bterror;
		}
		//################# for tool ##################

		public override void WritePacket(Packet packet) {
			Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet) {
			GuildDetailInfo arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// The wire order is identity, rank, the two byte grades, name, guild point, emblem, master
		/// nick, introduction, notice, created year (short), month and day (bytes), event server
		/// IP, port (short), then key. Read mirrors it exactly.
		/// </summary>
		public static void Write(Packet packet, GuildDetailInfo arg) {
		Protocol.Write(packet, arg.m_nIdentity);
		Protocol.Write(packet, arg.m_nRank);
		Protocol.Write(packet, arg.m_nPreGrade);
		Protocol.Write(packet, arg.m_nCurrentGrade);
		Protocol.Write(packet, arg.m_szName);
		Protocol.Write(packet, arg.m_nGuildPoint);
		Protocol.Write(packet, arg.m_nEmblem);
		Protocol.Write(packet, arg.m_szMasterNick);
		Protocol.Write(packet, arg.m_szIntroduce);
		Protocol.Write(packet, arg.m_szNotice);
		Protocol.Write(packet, arg.m_nCreatedYear);
		Protocol.Write(packet, arg.m_nCreatedMonth);
		Protocol.Write(packet, arg.m_nCreatedDate);
		Protocol.Write(packet, arg.m_szEventServerIP);
		Protocol.Write(packet, arg.m_nEventServerPort);
		Protocol.Write(packet, arg.m_szKey);
		}

		/// <summary>
		/// Unlike GuildUserInfo this record has no enum fields, so every field is read straight
		/// into place.
		/// </summary>
		public static void Read(Packet packet, ref GuildDetailInfo arg) {
		Protocol.Read(packet, ref arg.m_nIdentity);
		Protocol.Read(packet, ref arg.m_nRank);
		Protocol.Read(packet, ref arg.m_nPreGrade);
		Protocol.Read(packet, ref arg.m_nCurrentGrade);
		Protocol.Read(packet, ref arg.m_szName);
		Protocol.Read(packet, ref arg.m_nGuildPoint);
		Protocol.Read(packet, ref arg.m_nEmblem);
		Protocol.Read(packet, ref arg.m_szMasterNick);
		Protocol.Read(packet, ref arg.m_szIntroduce);
		Protocol.Read(packet, ref arg.m_szNotice);
		Protocol.Read(packet, ref arg.m_nCreatedYear);
		Protocol.Read(packet, ref arg.m_nCreatedMonth);
		Protocol.Read(packet, ref arg.m_nCreatedDate);
		Protocol.Read(packet, ref arg.m_szEventServerIP);
		Protocol.Read(packet, ref arg.m_nEventServerPort);
		Protocol.Read(packet, ref arg.m_szKey);
		}


		//#########################################################################
		//# GuildDetailInfo Factory.
		//#########################################################################
		public class Factory : ProtocolFactory {
			public static long count;
			public Factory() {}
			static public Factory selfInstance = null;
			public static void Init() {
					// Same group as GuildUserInfo, but at index 1.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_GuildStruct", 1, new Factory());
			}
			public static Factory Instance() { return selfInstance; }

			public override string repository_id() {return "WD_GuildStruct.GuildDetailInfo";}
			public override Protocol Create() {return new GuildDetailInfo();}
		}


		public int m_nIdentity;//식별자
		public int m_nRank;
		public byte m_nPreGrade;
		public byte m_nCurrentGrade;
		public string m_szName = string.Empty;//길드명칭
		public int m_nGuildPoint;//길드포인트
		public int m_nEmblem;//길드문양
		public string m_szMasterNick = string.Empty;//길드대장별명
		public string m_szIntroduce = string.Empty;//길드소개글
		public string m_szNotice = string.Empty;//길드공지문
		/// <summary>
		/// The creation date is split into three fields: year as a short, and month and day as
		/// bytes.
		/// </summary>
		public short m_nCreatedYear;//길드생성년도
		public byte m_nCreatedMonth;//길드생성월
		public byte m_nCreatedDate;//길드생성일
		public string m_szEventServerIP = string.Empty;//길드이벤트 서버 IP
		/// <summary>
		/// Stored as a short, so its values run from -32768 to 32767.
		/// </summary>
		public short m_nEventServerPort;//길드이벤트 서버 Port, 기본값 0
		public string m_szKey = string.Empty;//길드이벤트 서버명
		
	}
}
