/*
 * Defines game data records that can be written to and read from a ReaL.Packet, plus the list
 * containers that carry them. Each record derives from ReaL.Protocol and pairs a nested Factory,
 * registered with ReaL.ProtocolBroker under "WD_Struct" and its own number, with Init, CopyFrom,
 * Compare and a static Write/Read pair that handle its fields in declaration order. The list
 * classes are not protocols: they write an int count and then hand each element to that element's
 * static Write or Read. This lets records nest, as when UserHeroTeamInfo holds teams that each
 * hold a hero list. A Factory's static Init must run before CreateInstance or factoryObject,
 * because both read the static selfInstance, which starts as null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WD_Struct
{
	/// <summary>
	/// Record of one builder, holding m_eBuilderType and the int m_nRemainSec, sent on the wire as
	/// a char followed by an int.
	/// </summary>
	[System.Serializable]
	public class UserBuilderInfo : ReaL.Protocol
	{
		/// <summary>
		/// Keeps one shared factory for this record and hands it out through Instance. Its Create
		/// builds a fresh record without the console output that the record's own Create override
		/// produces.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			/// <summary>
			/// Holds whatever registProtocolFactory returns, cast to this Factory type. It stays
			/// null until Init runs, and Instance, CreateInstance and factoryObject all read it.
			/// </summary>
			public static WD_Struct.UserBuilderInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 5. Calling Init again builds another
				// Factory, passes it to the broker and stores the new result.
				selfInstance = (WD_Struct.UserBuilderInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 5, new WD_Struct.UserBuilderInfo.Factory());
			}
			public static WD_Struct.UserBuilderInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.UserBuilderInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new UserBuilderInfo();
			}
		}
		/// <summary>
		/// Sent as a char cast, so only values within char's 0 to 65535 range read back unchanged.
		/// </summary>
		public WD_Define.BUILDER_TYPE m_eBuilderType;
		public int m_nRemainSec;
		public UserBuilderInfo()
		{
			
		}
		/// <summary>
		/// Obtains the object from the registered factory's getProtocol and casts it. If
		/// Factory.Init has not run, Instance() returns null and this call throws
		/// NullReferenceException.
		/// </summary>
		public static WD_Struct.UserBuilderInfo CreateInstance()
		{
			return (WD_Struct.UserBuilderInfo)WD_Struct.UserBuilderInfo.Factory.Instance().getProtocol();
		}
		/// <summary>
		/// Writes "ProtocolCreate" to the console and returns a new record. Init is not called
		/// here.
		/// </summary>
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new UserBuilderInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.UserBuilderInfo";
		}
		public override void Init()
		{
			WD_Struct.UserBuilderInfo.Init(this);
		}
		/// <summary>
		/// Resets the type to BUILDER_NONE and the count to zero. The instance override forwards
		/// here, so a caller holding only the base type gets the same reset.
		/// </summary>
		public static void Init(WD_Struct.UserBuilderInfo self)
		{
			self.m_eBuilderType = WD_Define.BUILDER_TYPE.BUILDER_NONE;
			self.m_nRemainSec = 0;
		}
		/// <summary>
		/// Returns the shared factory, which is null until Factory.Init runs.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.UserBuilderInfo.Factory.Instance();
		}
		/// <summary>
		/// Copies both value fields. A null arg throws NullReferenceException on the first read.
		/// </summary>
		public void CopyFrom(WD_Struct.UserBuilderInfo arg)
		{
			m_eBuilderType = arg.m_eBuilderType;
			m_nRemainSec = arg.m_nRemainSec;
		}
		/// <summary>
		/// Uses &amp;= rather than &amp;&amp;, so every field is compared even after a mismatch.
		/// The result is true only when both fields match.
		/// </summary>
		public bool Compare(WD_Struct.UserBuilderInfo arg)
		{
			bool comp = true;
			comp &= (m_eBuilderType == arg.m_eBuilderType);
			comp &= (m_nRemainSec == arg.m_nRemainSec);
			return comp;
		}
		/// <summary>
		/// Writes the base Protocol part through the Protocol overload first, then the fields, so
		/// the field bytes follow whatever that overload emits.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.UserBuilderInfo.Write(packet, this);
		}
		/// <summary>
		/// Copies this into a local because a class's this cannot be passed by ref. Read fills the
		/// same object and starts at the first field, not at the part WritePacket wrote through the
		/// Protocol overload.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet)
		{
			UserBuilderInfo protocol = this;
			WD_Struct.UserBuilderInfo.Read(packet, ref protocol);
		}
		/// <summary>
		/// Field order here is the wire order and must match Read exactly. For example, a type
		/// value of 3 with m_nRemainSec 120 goes out as char 3, then int 120.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserBuilderInfo arg)
		{
			ReaL.Protocol.Write(packet, (char)arg.m_eBuilderType);
			ReaL.Protocol.Write(packet, arg.m_nRemainSec);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserBuilderInfo arg)
		{
			// Reads into a char temporary because a ref argument must have the exact char type,
			// then casts the result back to the enum.
			char tempo_m_eBuilderType = '\0';
			ReaL.Protocol.Read(packet, ref tempo_m_eBuilderType);
			arg.m_eBuilderType = (WD_Define.BUILDER_TYPE)tempo_m_eBuilderType;
			ReaL.Protocol.Read(packet, ref arg.m_nRemainSec);
		}
	}
	/// <summary>
	/// Plain container with no Factory and no WritePacket. UserEventInfo calls its static Write and
	/// Read to put its builders on the wire.
	/// </summary>
	[System.Serializable]
	public class UserBuilderInfoList
	{
		public List<WD_Struct.UserBuilderInfo> elementVector = new List<WD_Struct.UserBuilderInfo>();
		public UserBuilderInfoList()
		{
			Init();
		}
		public void Init()
		{
			elementVector.Clear();
		}
		/// <summary>
		/// Clears first, then adds a new UserBuilderInfo for each source element. The copy
		/// therefore shares no element objects with arg, and old contents never mix in.
		/// </summary>
		public void CopyFrom(WD_Struct.UserBuilderInfoList arg)
		{
			Init();
			foreach (WD_Struct.UserBuilderInfo val in arg.elementVector)
			{
				WD_Struct.UserBuilderInfo elementObj = new UserBuilderInfo();
				elementObj.CopyFrom(val);
				elementVector.Add(elementObj);
			}
		}
		/// <summary>
		/// Unequal counts return false at once; otherwise elements are compared pairwise by
		/// position. The same records in a different order compare unequal, and two empty lists
		/// compare equal.
		/// </summary>
		public bool Compare(WD_Struct.UserBuilderInfoList arg)
		{
			if (this.elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool comp = true;
			int i = 0;
			for (i = 0; i < this.elementVector.Count; i++)
			{
				WD_Struct.UserBuilderInfo self_e = this.elementVector[i];
				WD_Struct.UserBuilderInfo arg_e = arg.elementVector[i];
				comp &= self_e.Compare(arg_e);
			}
			return comp;
		}
		/// <summary>
		/// Wire form is an int count followed by each element's fields. A list of two builders
		/// writes 2, then two char-int pairs.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserBuilderInfoList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; i++)
			{
				WD_Struct.UserBuilderInfo elementObj = (WD_Struct.UserBuilderInfo)arg.elementVector[i];
				WD_Struct.UserBuilderInfo.Write(packet, elementObj);
			}
		}
		/// <summary>
		/// Clears the target before reading. A size of zero or below leaves it empty, since the
		/// loop never runs. arg itself is never replaced; only its list is refilled.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserBuilderInfoList arg)
		{
			int i = 0;
			int size = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref size);
			for (i = 0; i < size; i++)
			{
				WD_Struct.UserBuilderInfo elementObj = new UserBuilderInfo();
				UserBuilderInfo.Read(packet, ref elementObj);
				arg.elementVector.Add(elementObj);
			}
		}
	}
	/// <summary>
	/// Event record with five byte fields, one int and a nested builder list. On the wire it is
	/// three bytes, the int, two bytes, then the list.
	/// </summary>
	[System.Serializable]
	public class UserEventInfo : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.UserEventInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 6.
				selfInstance = (WD_Struct.UserEventInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 6, new WD_Struct.UserEventInfo.Factory());
			}
			public static WD_Struct.UserEventInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.UserEventInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new UserEventInfo();
			}
		}
		public byte m_byMonthlyCount;
		public byte m_byUseBeginnerPackage;
		public byte m_nSurpriseGroupIndex;
		public int m_nRemainSurpriseTime;
		public byte m_bBuySurpriseBasic;
		public byte m_bBuySurprisePremium;
		/// <summary>
		/// Created by the field initialiser. Init, CopyFrom and Read refill it in place and never
		/// assign a new list to it.
		/// </summary>
		public WD_Struct.UserBuilderInfoList kList = new UserBuilderInfoList();
		public UserEventInfo()
		{
			
		}
		public static WD_Struct.UserEventInfo CreateInstance()
		{
			return (WD_Struct.UserEventInfo)WD_Struct.UserEventInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new UserEventInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.UserEventInfo";
		}
		public override void Init()
		{
			WD_Struct.UserEventInfo.Init(this);
		}
		/// <summary>
		/// Zeros every scalar and clears kList without replacing it.
		/// </summary>
		public static void Init(WD_Struct.UserEventInfo self)
		{
			self.m_byMonthlyCount = 0;
			self.m_byUseBeginnerPackage = 0;
			self.m_nSurpriseGroupIndex = 0;
			self.m_nRemainSurpriseTime = 0;
			self.m_bBuySurpriseBasic = 0;
			self.m_bBuySurprisePremium = 0;
			self.kList.Init();
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.UserEventInfo.Factory.Instance();
		}
		/// <summary>
		/// Scalars copy by value, and kList copies through its own CopyFrom, which gives a deep
		/// copy of the builder entries.
		/// </summary>
		public void CopyFrom(WD_Struct.UserEventInfo arg)
		{
			m_byMonthlyCount = arg.m_byMonthlyCount;
			m_byUseBeginnerPackage = arg.m_byUseBeginnerPackage;
			m_nSurpriseGroupIndex = arg.m_nSurpriseGroupIndex;
			m_nRemainSurpriseTime = arg.m_nRemainSurpriseTime;
			m_bBuySurpriseBasic = arg.m_bBuySurpriseBasic;
			m_bBuySurprisePremium = arg.m_bBuySurprisePremium;
			kList.CopyFrom(arg.kList);
		}
		/// <summary>
		/// Includes the nested list comparison, so two records that differ only in builder order
		/// compare unequal.
		/// </summary>
		public bool Compare(WD_Struct.UserEventInfo arg)
		{
			bool comp = true;
			comp &= (m_byMonthlyCount == arg.m_byMonthlyCount);
			comp &= (m_byUseBeginnerPackage == arg.m_byUseBeginnerPackage);
			comp &= (m_nSurpriseGroupIndex == arg.m_nSurpriseGroupIndex);
			comp &= (m_nRemainSurpriseTime == arg.m_nRemainSurpriseTime);
			comp &= (m_bBuySurpriseBasic == arg.m_bBuySurpriseBasic);
			comp &= (m_bBuySurprisePremium == arg.m_bBuySurprisePremium);
			comp &= (kList.Compare(arg.kList));
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.UserEventInfo.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			UserEventInfo protocol = this;
			WD_Struct.UserEventInfo.Read(packet, ref protocol);
		}
		/// <summary>
		/// m_nSurpriseGroupIndex is a byte and goes out with the byte overload, so it holds 0 to
		/// 255. The list comes last here and must stay last to match Read.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserEventInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_byMonthlyCount);
			ReaL.Protocol.Write(packet, arg.m_byUseBeginnerPackage);
			ReaL.Protocol.Write(packet, arg.m_nSurpriseGroupIndex);
			ReaL.Protocol.Write(packet, arg.m_nRemainSurpriseTime);
			ReaL.Protocol.Write(packet, arg.m_bBuySurpriseBasic);
			ReaL.Protocol.Write(packet, arg.m_bBuySurprisePremium);
			WD_Struct.UserBuilderInfoList.Write(packet, arg.kList);
		}
		/// <summary>
		/// Passes kList by ref, so the list Read clears and refills the existing object.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserEventInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_byMonthlyCount);
			ReaL.Protocol.Read(packet, ref arg.m_byUseBeginnerPackage);
			ReaL.Protocol.Read(packet, ref arg.m_nSurpriseGroupIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nRemainSurpriseTime);
			ReaL.Protocol.Read(packet, ref arg.m_bBuySurpriseBasic);
			ReaL.Protocol.Read(packet, ref arg.m_bBuySurprisePremium);
			WD_Struct.UserBuilderInfoList.Read(packet, ref arg.kList);
		}
	}
	/// <summary>
	/// Container of int values, each written with the int overload after an int count. For example,
	/// [7, 9] goes out as 2, 7, 9.
	/// </summary>
	[System.Serializable]
	public class LongList
	{
		public List<int> elementVector = new List<int>();
		public LongList()
		{
			Init();
		}
		public void Init()
		{
			elementVector.Clear();
		}
		/// <summary>
		/// Clears, then appends each value, so the result equals arg in both content and order.
		/// </summary>
		public void CopyFrom(WD_Struct.LongList arg)
		{
			Init();
			foreach (int value0 in arg.elementVector)
			{
				int elementObj = 0;
				elementObj = value0;
				elementVector.Add(elementObj);
			}
		}
		public bool Compare(WD_Struct.LongList arg)
		{
			if (this.elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool comp = true;
			int i = 0;
			for (i = 0; i < this.elementVector.Count; i++)
			{
				int self_e = this.elementVector[i];
				int arg_e = arg.elementVector[i];
				comp &= self_e == arg_e;
			}
			return comp;
		}
		public static void Write(ReaL.Packet packet, WD_Struct.LongList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; i++)
			{
				int elementObj = (int)arg.elementVector[i];
				ReaL.Protocol.Write(packet, elementObj);
			}
		}
		/// <summary>
		/// A count of zero or below yields an empty list; otherwise exactly that many ints are
		/// read, in order.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.LongList arg)
		{
			int i = 0;
			int size = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref size);
			for (i = 0; i < size; i++)
			{
				int elementObj = 0;
				ReaL.Protocol.Read(packet, ref elementObj);
				arg.elementVector.Add(elementObj);
			}
		}
	}
	/// <summary>
	/// Same layout as LongList but with long elements: an int count, then one long per element. For
	/// example, [10, 20] becomes int 2, long 10, long 20.
	/// </summary>
	[System.Serializable]
	public class LongLongList
	{
		public List<long> elementVector = new List<long>();
		public LongLongList()
		{
			Init();
		}
		public void Init()
		{
			elementVector.Clear();
		}
		public void CopyFrom(WD_Struct.LongLongList arg)
		{
			Init();
			foreach (long value0 in arg.elementVector)
			{
				long elementObj = (long)0;
				elementObj = value0;
				elementVector.Add(elementObj);
			}
		}
		/// <summary>
		/// Compares by position: [1, 2] and [2, 1] have equal counts but compare unequal.
		/// </summary>
		public bool Compare(WD_Struct.LongLongList arg)
		{
			if (this.elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool comp = true;
			int i = 0;
			for (i = 0; i < this.elementVector.Count; i++)
			{
				long self_e = this.elementVector[i];
				long arg_e = arg.elementVector[i];
				comp &= self_e == arg_e;
			}
			return comp;
		}
		public static void Write(ReaL.Packet packet, WD_Struct.LongLongList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; i++)
			{
				long elementObj = (long)arg.elementVector[i];
				ReaL.Protocol.Write(packet, elementObj);
			}
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.LongLongList arg)
		{
			int i = 0;
			int size = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref size);
			for (i = 0; i < size; i++)
			{
				long elementObj = (long)0;
				ReaL.Protocol.Read(packet, ref elementObj);
				arg.elementVector.Add(elementObj);
			}
		}
	}
	/// <summary>
	/// Team record: the byte m_byTeamIndex followed by a LongLongList of hero values.
	/// </summary>
	[System.Serializable]
	public class HeroTeamInfo : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.HeroTeamInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 7.
				selfInstance = (WD_Struct.HeroTeamInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 7, new WD_Struct.HeroTeamInfo.Factory());
			}
			public static WD_Struct.HeroTeamInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.HeroTeamInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new HeroTeamInfo();
			}
		}
		public byte m_byTeamIndex;
		/// <summary>
		/// Filled in place by Init, CopyFrom and Read through LongLongList's own methods; none of
		/// them assigns a new list.
		/// </summary>
		public WD_Struct.LongLongList m_kHeroList = new LongLongList();
		public HeroTeamInfo()
		{
			
		}
		public static WD_Struct.HeroTeamInfo CreateInstance()
		{
			return (WD_Struct.HeroTeamInfo)WD_Struct.HeroTeamInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new HeroTeamInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.HeroTeamInfo";
		}
		public override void Init()
		{
			WD_Struct.HeroTeamInfo.Init(this);
		}
		/// <summary>
		/// Zeros the byte and clears the hero list in place.
		/// </summary>
		public static void Init(WD_Struct.HeroTeamInfo self)
		{
			self.m_byTeamIndex = 0;
			self.m_kHeroList.Init();
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.HeroTeamInfo.Factory.Instance();
		}
		public void CopyFrom(WD_Struct.HeroTeamInfo arg)
		{
			m_byTeamIndex = arg.m_byTeamIndex;
			m_kHeroList.CopyFrom(arg.m_kHeroList);
		}
		public bool Compare(WD_Struct.HeroTeamInfo arg)
		{
			bool comp = true;
			comp &= (m_byTeamIndex == arg.m_byTeamIndex);
			comp &= (m_kHeroList.Compare(arg.m_kHeroList));
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.HeroTeamInfo.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			HeroTeamInfo protocol = this;
			WD_Struct.HeroTeamInfo.Read(packet, ref protocol);
		}
		/// <summary>
		/// Team 2 with heroes [10, 20] writes byte 2, int 2, long 10, long 20. Read consumes
		/// exactly the same sequence.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.HeroTeamInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_byTeamIndex);
			WD_Struct.LongLongList.Write(packet, arg.m_kHeroList);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.HeroTeamInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_byTeamIndex);
			WD_Struct.LongLongList.Read(packet, ref arg.m_kHeroList);
		}
	}
	/// <summary>
	/// Container of teams in which each element carries its own nested count. The wire form is the
	/// team count, then for each team a byte, a count and that many longs.
	/// </summary>
	[System.Serializable]
	public class HeroTeamInfoList
	{
		public List<WD_Struct.HeroTeamInfo> elementVector = new List<WD_Struct.HeroTeamInfo>();
		public HeroTeamInfoList()
		{
			Init();
		}
		public void Init()
		{
			elementVector.Clear();
		}
		/// <summary>
		/// Builds fresh HeroTeamInfo objects whose CopyFrom in turn copies the hero lists, so
		/// nothing is shared with arg at any depth.
		/// </summary>
		public void CopyFrom(WD_Struct.HeroTeamInfoList arg)
		{
			Init();
			foreach (WD_Struct.HeroTeamInfo val in arg.elementVector)
			{
				WD_Struct.HeroTeamInfo elementObj = new HeroTeamInfo();
				elementObj.CopyFrom(val);
				elementVector.Add(elementObj);
			}
		}
		public bool Compare(WD_Struct.HeroTeamInfoList arg)
		{
			if (this.elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			bool comp = true;
			int i = 0;
			for (i = 0; i < this.elementVector.Count; i++)
			{
				WD_Struct.HeroTeamInfo self_e = this.elementVector[i];
				WD_Struct.HeroTeamInfo arg_e = arg.elementVector[i];
				comp &= self_e.Compare(arg_e);
			}
			return comp;
		}
		public static void Write(ReaL.Packet packet, WD_Struct.HeroTeamInfoList arg)
		{
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; i++)
			{
				WD_Struct.HeroTeamInfo elementObj = (WD_Struct.HeroTeamInfo)arg.elementVector[i];
				WD_Struct.HeroTeamInfo.Write(packet, elementObj);
			}
		}
		/// <summary>
		/// Each element is a new HeroTeamInfo whose field-initialised hero list is then filled by
		/// HeroTeamInfo.Read.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref WD_Struct.HeroTeamInfoList arg)
		{
			int i = 0;
			int size = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref size);
			for (i = 0; i < size; i++)
			{
				WD_Struct.HeroTeamInfo elementObj = new HeroTeamInfo();
				HeroTeamInfo.Read(packet, ref elementObj);
				arg.elementVector.Add(elementObj);
			}
		}
	}
	/// <summary>
	/// Holds m_byAltarTeamIndex and the full team list.
	/// </summary>
	[System.Serializable]
	public class UserHeroTeamInfo : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.UserHeroTeamInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 8.
				selfInstance = (WD_Struct.UserHeroTeamInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 8, new WD_Struct.UserHeroTeamInfo.Factory());
			}
			public static WD_Struct.UserHeroTeamInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.UserHeroTeamInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new UserHeroTeamInfo();
			}
		}
		public byte m_byAltarTeamIndex;
		public WD_Struct.HeroTeamInfoList m_kHeroTeamInfoList = new HeroTeamInfoList();
		public UserHeroTeamInfo()
		{
			
		}
		public static WD_Struct.UserHeroTeamInfo CreateInstance()
		{
			return (WD_Struct.UserHeroTeamInfo)WD_Struct.UserHeroTeamInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new UserHeroTeamInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.UserHeroTeamInfo";
		}
		public override void Init()
		{
			WD_Struct.UserHeroTeamInfo.Init(this);
		}
		public static void Init(WD_Struct.UserHeroTeamInfo self)
		{
			self.m_byAltarTeamIndex = 0;
			self.m_kHeroTeamInfoList.Init();
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.UserHeroTeamInfo.Factory.Instance();
		}
		public void CopyFrom(WD_Struct.UserHeroTeamInfo arg)
		{
			m_byAltarTeamIndex = arg.m_byAltarTeamIndex;
			m_kHeroTeamInfoList.CopyFrom(arg.m_kHeroTeamInfoList);
		}
		public bool Compare(WD_Struct.UserHeroTeamInfo arg)
		{
			bool comp = true;
			comp &= (m_byAltarTeamIndex == arg.m_byAltarTeamIndex);
			comp &= (m_kHeroTeamInfoList.Compare(arg.m_kHeroTeamInfoList));
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.UserHeroTeamInfo.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			UserHeroTeamInfo protocol = this;
			WD_Struct.UserHeroTeamInfo.Read(packet, ref protocol);
		}
		/// <summary>
		/// Altar index 1 with one team (2, [10, 20]) gives byte 1, int 1, byte 2, int 2, long 10,
		/// long 20.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UserHeroTeamInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_byAltarTeamIndex);
			WD_Struct.HeroTeamInfoList.Write(packet, arg.m_kHeroTeamInfoList);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserHeroTeamInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_byAltarTeamIndex);
			WD_Struct.HeroTeamInfoList.Read(packet, ref arg.m_kHeroTeamInfoList);
		}
	}
	/// <summary>
	/// Record with a single int list. Its Write emits nothing beyond that list, so an empty record
	/// is written as a zero count.
	/// </summary>
	[System.Serializable]
	public class UserEventTutorialInfo : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.UserEventTutorialInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 9.
				selfInstance = (WD_Struct.UserEventTutorialInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 9, new WD_Struct.UserEventTutorialInfo.Factory());
			}
			public static WD_Struct.UserEventTutorialInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.UserEventTutorialInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new UserEventTutorialInfo();
			}
		}
		public WD_Struct.LongList m_kEventTutorialList = new LongList();
		public UserEventTutorialInfo()
		{
			
		}
		public static WD_Struct.UserEventTutorialInfo CreateInstance()
		{
			return (WD_Struct.UserEventTutorialInfo)WD_Struct.UserEventTutorialInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new UserEventTutorialInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.UserEventTutorialInfo";
		}
		public override void Init()
		{
			WD_Struct.UserEventTutorialInfo.Init(this);
		}
		public static void Init(WD_Struct.UserEventTutorialInfo self)
		{
			self.m_kEventTutorialList.Init();
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.UserEventTutorialInfo.Factory.Instance();
		}
		public void CopyFrom(WD_Struct.UserEventTutorialInfo arg)
		{
			m_kEventTutorialList.CopyFrom(arg.m_kEventTutorialList);
		}
		public bool Compare(WD_Struct.UserEventTutorialInfo arg)
		{
			bool comp = true;
			comp &= (m_kEventTutorialList.Compare(arg.m_kEventTutorialList));
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.UserEventTutorialInfo.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			UserEventTutorialInfo protocol = this;
			WD_Struct.UserEventTutorialInfo.Read(packet, ref protocol);
		}
		public static void Write(ReaL.Packet packet, WD_Struct.UserEventTutorialInfo arg)
		{
			WD_Struct.LongList.Write(packet, arg.m_kEventTutorialList);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.UserEventTutorialInfo arg)
		{
			WD_Struct.LongList.Read(packet, ref arg.m_kEventTutorialList);
		}
	}
	/// <summary>
	/// Position of two floats, written X then Y.
	/// </summary>
	[System.Serializable]
	public class NetFloatPos : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.NetFloatPos.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 10.
				selfInstance = (WD_Struct.NetFloatPos.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 10, new WD_Struct.NetFloatPos.Factory());
			}
			public static WD_Struct.NetFloatPos.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.NetFloatPos";
			}
			public override ReaL.Protocol Create()
			{
				return new NetFloatPos();
			}
		}
		public float m_fPosX;
		public float m_fPosY;
		public NetFloatPos()
		{
			
		}
		public static WD_Struct.NetFloatPos CreateInstance()
		{
			return (WD_Struct.NetFloatPos)WD_Struct.NetFloatPos.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new NetFloatPos();
		}
		public override string repository_id()
		{
			return "WD_Struct.NetFloatPos";
		}
		public override void Init()
		{
			WD_Struct.NetFloatPos.Init(this);
		}
		public static void Init(WD_Struct.NetFloatPos self)
		{
			self.m_fPosX = 0.0f;
			self.m_fPosY = 0.0f;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.NetFloatPos.Factory.Instance();
		}
		public void CopyFrom(WD_Struct.NetFloatPos arg)
		{
			m_fPosX = arg.m_fPosX;
			m_fPosY = arg.m_fPosY;
		}
		/// <summary>
		/// Uses float ==, so positions match only when both coordinates are exactly equal. A NaN
		/// coordinate never equals itself, so such a position never compares equal.
		/// </summary>
		public bool Compare(WD_Struct.NetFloatPos arg)
		{
			bool comp = true;
			comp &= (m_fPosX == arg.m_fPosX);
			comp &= (m_fPosY == arg.m_fPosY);
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.NetFloatPos.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			NetFloatPos protocol = this;
			WD_Struct.NetFloatPos.Read(packet, ref protocol);
		}
		public static void Write(ReaL.Packet packet, WD_Struct.NetFloatPos arg)
		{
			ReaL.Protocol.Write(packet, arg.m_fPosX);
			ReaL.Protocol.Write(packet, arg.m_fPosY);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.NetFloatPos arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_fPosX);
			ReaL.Protocol.Read(packet, ref arg.m_fPosY);
		}
	}
	/// <summary>
	/// Item record of an int m_nIndex, a short m_nCount and a byte m_bIsNew, written in that order.
	/// </summary>
	[System.Serializable]
	public class ItemInfo : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.ItemInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 11.
				selfInstance = (WD_Struct.ItemInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 11, new WD_Struct.ItemInfo.Factory());
			}
			public static WD_Struct.ItemInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.ItemInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new ItemInfo();
			}
		}
		public int m_nIndex;
		/// <summary>
		/// Stored and sent as a short, so its range is -32768 to 32767.
		/// </summary>
		public short m_nCount;
		public byte m_bIsNew;
		public ItemInfo()
		{
			
		}
		public static WD_Struct.ItemInfo CreateInstance()
		{
			return (WD_Struct.ItemInfo)WD_Struct.ItemInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new ItemInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.ItemInfo";
		}
		public override void Init()
		{
			WD_Struct.ItemInfo.Init(this);
		}
		public static void Init(WD_Struct.ItemInfo self)
		{
			self.m_nIndex = 0;
			self.m_nCount = 0;
			self.m_bIsNew = 0;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.ItemInfo.Factory.Instance();
		}
		public void CopyFrom(WD_Struct.ItemInfo arg)
		{
			m_nIndex = arg.m_nIndex;
			m_nCount = arg.m_nCount;
			m_bIsNew = arg.m_bIsNew;
		}
		public bool Compare(WD_Struct.ItemInfo arg)
		{
			bool comp = true;
			comp &= (m_nIndex == arg.m_nIndex);
			comp &= (m_nCount == arg.m_nCount);
			comp &= (m_bIsNew == arg.m_bIsNew);
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.ItemInfo.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			ItemInfo protocol = this;
			WD_Struct.ItemInfo.Read(packet, ref protocol);
		}
		/// <summary>
		/// Index 500, count 3 and m_bIsNew 1 write int 500, short 3, byte 1.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.ItemInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nIndex);
			ReaL.Protocol.Write(packet, arg.m_nCount);
			ReaL.Protocol.Write(packet, arg.m_bIsNew);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.ItemInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nCount);
			ReaL.Protocol.Read(packet, ref arg.m_bIsNew);
		}
	}
	/// <summary>
	/// Unit record of an int m_nIndex followed by three shorts: m_nLevel, m_nGrade and m_nCount.
	/// </summary>
	[System.Serializable]
	public class UnitInfo : ReaL.Protocol
	{
		public class Factory : ReaL.ProtocolFactory
		{
			public static long count = 0;
			public Factory()
			{
			}
			public static WD_Struct.UnitInfo.Factory selfInstance = null;
			public static void Init()
			{
				// Registers under "WD_Struct" with number 12.
				selfInstance = (WD_Struct.UnitInfo.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 12, new WD_Struct.UnitInfo.Factory());
			}
			public static WD_Struct.UnitInfo.Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "WD_Struct.UnitInfo";
			}
			public override ReaL.Protocol Create()
			{
				return new UnitInfo();
			}
		}
		public int m_nIndex;
		public short m_nLevel;
		public short m_nGrade;
		public short m_nCount;
		public UnitInfo()
		{
			
		}
		public static WD_Struct.UnitInfo CreateInstance()
		{
			return (WD_Struct.UnitInfo)WD_Struct.UnitInfo.Factory.Instance().getProtocol();
		}
		public override ReaL.Protocol Create()
		{
			System.Console.Write(((string)"ProtocolCreate"));
			return new UnitInfo();
		}
		public override string repository_id()
		{
			return "WD_Struct.UnitInfo";
		}
		public override void Init()
		{
			WD_Struct.UnitInfo.Init(this);
		}
		public static void Init(WD_Struct.UnitInfo self)
		{
			self.m_nIndex = 0;
			self.m_nLevel = 0;
			self.m_nGrade = 0;
			self.m_nCount = 0;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return WD_Struct.UnitInfo.Factory.Instance();
		}
		public void CopyFrom(WD_Struct.UnitInfo arg)
		{
			m_nIndex = arg.m_nIndex;
			m_nLevel = arg.m_nLevel;
			m_nGrade = arg.m_nGrade;
			m_nCount = arg.m_nCount;
		}
		public bool Compare(WD_Struct.UnitInfo arg)
		{
			bool comp = true;
			comp &= (m_nIndex == arg.m_nIndex);
			comp &= (m_nLevel == arg.m_nLevel);
			comp &= (m_nGrade == arg.m_nGrade);
			comp &= (m_nCount == arg.m_nCount);
			return comp;
		}
		public override void WritePacket(ReaL.Packet packet)
		{
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			WD_Struct.UnitInfo.Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet)
		{
			UnitInfo protocol = this;
			WD_Struct.UnitInfo.Read(packet, ref protocol);
		}
		/// <summary>
		/// The three shorts follow the int in this exact order. Swapping two lines here without the
		/// same change in Read would put one short's value into another field, such as level into
		/// grade.
		/// </summary>
		public static void Write(ReaL.Packet packet, WD_Struct.UnitInfo arg)
		{
			ReaL.Protocol.Write(packet, arg.m_nIndex);
			ReaL.Protocol.Write(packet, arg.m_nLevel);
			ReaL.Protocol.Write(packet, arg.m_nGrade);
			ReaL.Protocol.Write(packet, arg.m_nCount);
		}
		public static void Read(ReaL.Packet packet, ref WD_Struct.UnitInfo arg)
		{
			ReaL.Protocol.Read(packet, ref arg.m_nIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nGrade);
			ReaL.Protocol.Read(packet, ref arg.m_nCount);
		}
	}
}
