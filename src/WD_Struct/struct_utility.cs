/*
 * Defines the game records exchanged over the ReaL packet protocol: timed events, stage results,
 * NPC shop entries, gift entries, minigame rewards and chat server entries. Each record derives
 * from ReaL.Protocol and keeps its data in public fields; its static Write and Read emit and
 * consume those fields in one fixed order, and that order is the wire format. Each record has a
 * nested Factory that must be registered through Factory.Init before CreateInstance or
 * factoryObject can return anything but null. Each list wrapper writes an int count followed by
 * its elements, and reads by clearing its list and then reading that many elements. CopyFrom
 * copies field by field, and Compare ANDs every field check.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using ReaL;

using System.Xml.Serialization;

namespace WD_Struct
{
    #region TimeEventInfo
    /// <summary>
    /// Record for one timed event: a type, start and end dates, an hour window, an interval, a buff
    /// index, a magnification factor, an order number and a text. It travels as a ReaL.Protocol
    /// message, and its fields are read back in the same order they are written.
    /// </summary>
    [System.Serializable]
	public class TimeEventInfo : ReaL.Protocol
	{
		public WD_Define.TIME_EVENT_TYPE  eEventType;	//	이벤트 종류
		/// <summary>
		/// Both dates are created along with the object, so Init, CopyFrom and Read can work on
		/// existing TimeData instances instead of allocating them.
		/// </summary>
		public TimeData  m_kStartDate = new TimeData();	//	시간 이벤트 시작 날짜
		public TimeData  m_kEndDate = new TimeData();	//	시간 이벤트 끝나는 날짜
		public byte  m_byStartHour;	//	시간 이벤트 시작 시간(특정시간에만)
		public byte  m_byEndHour;	//	시간 이벤트 끝나는 시간(특정시간에만)
		public short  m_nInterval;	//	시간 이벤트 지속기간
		public int  m_nBuffIndex;	//	버프 인덱스
		public float  m_fEffectMagnification;	//	효과 증가률
		public short  m_nOrderNum;	//	순서
		public string  m_szEventString = string.Empty;	//	이벤트 관련 텍스트
		public TimeEventInfo() { }

		/// <summary>
		/// Gets an instance from the factory stored by Factory.Init through its getProtocol; until
		/// Init has run, Instance returns null and this line throws a NullReferenceException.
		/// </summary>
		public static TimeEventInfo CreateInstance() {
			return (TimeEventInfo)TimeEventInfo.Factory.Instance().getProtocol();
		}

		/// <summary>
		/// Instance-level creation reached through the ReaL.Protocol base. It prints a marker to
		/// the console each time before returning a new object, while Factory.Create below returns
		/// one without printing.
		/// </summary>
		public override ReaL.Protocol Create() { 
			System.Console.Write("ProtocolCreate");
			return new TimeEventInfo(); 
		}

		/// <summary>
		/// Returns the same string as the nested Factory's repository_id, so the record and its
		/// factory report one identifier.
		/// </summary>
		public override string repository_id() { 
			return "WD_Struct.TimeEventInfo";
		}

		public override void Init() {
			Init(this);
		}

		/// <summary>
		/// Resets every field to zero, TET_NONE or an empty string. The two dates are reset in
		/// place through TimeData.Init rather than replaced, so any reference held to them stays
		/// tied to this object.
		/// </summary>
		public static void Init(TimeEventInfo self) { 
			self.eEventType = WD_Define.TIME_EVENT_TYPE.TET_NONE;
			self.m_kStartDate.Init();
			self.m_kEndDate.Init();
			self.m_byStartHour = 0;
			self.m_byEndHour = 0;
			self.m_nInterval = 0;
			self.m_nBuffIndex = 0;
			self.m_fEffectMagnification = 0;
			self.m_nOrderNum = 0;
			self.m_szEventString = string.Empty;
		}

		/// <summary>
		/// Returns the static factory, which stays null until Factory.Init has run.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject() {
			return TimeEventInfo.Factory.Instance();
		}

		/// <summary>
		/// Field-by-field copy. The dates are copied into this object's own TimeData instances, so
		/// later changes to arg's dates do not show up here. The text is shared by reference, which
		/// has no effect because strings are immutable.
		/// </summary>
		public void CopyFrom(TimeEventInfo arg) {
			eEventType = arg.eEventType;
			m_kStartDate.CopyFrom(arg.m_kStartDate);
			m_kEndDate.CopyFrom(arg.m_kEndDate);
			m_byStartHour = arg.m_byStartHour;
			m_byEndHour = arg.m_byEndHour;
			m_nInterval = arg.m_nInterval;
			m_nBuffIndex = arg.m_nBuffIndex;
			m_fEffectMagnification = arg.m_fEffectMagnification;
			m_nOrderNum = arg.m_nOrderNum;
			m_szEventString = arg.m_szEventString;
		}

		/// <summary>
		/// Uses &amp;= instead of returning early, so every field is compared even after a
		/// mismatch. The float is compared exactly, so a NaN magnification makes the result false
		/// even when a record is compared with itself.
		/// </summary>
		public bool Compare(TimeEventInfo arg) {
			bool success = true;
			success &= (eEventType == arg.eEventType);
			success &= (m_kStartDate.Compare(arg.m_kStartDate));
			success &= (m_kEndDate.Compare(arg.m_kEndDate));
			success &= (m_byStartHour == arg.m_byStartHour);
			success &= (m_byEndHour == arg.m_byEndHour);
			success &= (m_nInterval == arg.m_nInterval);
			success &= (m_nBuffIndex == arg.m_nBuffIndex);
			success &= (m_fEffectMagnification == arg.m_fEffectMagnification);
			success &= (m_nOrderNum == arg.m_nOrderNum);
			success &= (m_szEventString == arg.m_szEventString);
			return success;
		}

		/// <summary>
		/// First passes the whole object to ReaL.Protocol.Write, then appends the field payload
		/// through the static Write below.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
            Write(packet, this);
		}

		/// <summary>
		/// Read only assigns fields of the object it receives and never assigns arg itself, so
		/// passing this through a local fills this instance in place.
		/// </summary>
		public override void  ReadPacket(ReaL.Packet packet) {
			TimeEventInfo value = this;
			Read(packet, ref value);
		}

        /// <summary>
        /// This order is the wire format: type, start date, end date, start hour, end hour,
        /// interval, buff index, magnification, order number, text. Read consumes the fields in the
        /// same sequence, so a reordered or added field has to be changed in both methods.
        /// </summary>
        public static void Write(ReaL.Packet packet, TimeEventInfo arg) {
            ReaL.Protocol.Write(packet, (Char)arg.eEventType);
            TimeData.Write(packet, arg.m_kStartDate);
            TimeData.Write(packet, arg.m_kEndDate);
            ReaL.Protocol.Write(packet, arg.m_byStartHour);
            ReaL.Protocol.Write(packet, arg.m_byEndHour);
            ReaL.Protocol.Write(packet, arg.m_nInterval);
            ReaL.Protocol.Write(packet, arg.m_nBuffIndex);
            ReaL.Protocol.Write(packet, arg.m_fEffectMagnification);
            ReaL.Protocol.Write(packet, arg.m_nOrderNum);
            ReaL.Protocol.Write(packet, arg.m_szEventString);
		}

		public static void Read(ReaL.Packet packet, ref TimeEventInfo arg) {
            // The type is read into a Char first because it was written as one, and is then cast
            // back to the enum.
            Char char_eEventType = '\0';
            ReaL.Protocol.Read(packet, ref char_eEventType); arg.eEventType = (WD_Define.TIME_EVENT_TYPE)char_eEventType;
            TimeData.Read(packet, ref arg.m_kStartDate);
            TimeData.Read(packet, ref arg.m_kEndDate);
            ReaL.Protocol.Read(packet, ref arg.m_byStartHour);
            ReaL.Protocol.Read(packet, ref arg.m_byEndHour);
            ReaL.Protocol.Read(packet, ref arg.m_nInterval);
            ReaL.Protocol.Read(packet, ref arg.m_nBuffIndex);
            ReaL.Protocol.Read(packet, ref arg.m_fEffectMagnification);
            ReaL.Protocol.Read(packet, ref arg.m_nOrderNum);
            ReaL.Protocol.Read(packet, ref arg.m_szEventString);
		}

		/// <summary>
		/// Factory that ReaL uses to build TimeEventInfo objects; the registered instance is kept
		/// in the static selfInstance.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;
			public Factory() { }

			public static Factory selfInstance = null;
			/// <summary>
			/// Registers a new factory with the broker under "WD_Struct" and number 80, then stores
			/// the returned factory cast back to this type. A second call replaces selfInstance
			/// with the result of the newer registration.
			/// </summary>
			public static void Init() {
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 80, new Factory());
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() { 
				return "WD_Struct.TimeEventInfo";
			}

			/// <summary>
			/// Plain construction, without the console output that the record's own Create prints.
			/// </summary>
			public override ReaL.Protocol Create() {
				return new TimeEventInfo();
			}
		}
	}

	/// <summary>
	/// List of TimeEventInfo that is not itself a ReaL.Protocol; it is written as an int count
	/// followed by each element in list order.
	/// </summary>
	[System.Serializable]
	public class TimeEventList
	{
		public List<TimeEventInfo>  elementVector = new List<TimeEventInfo>();

		public TimeEventList() { 
			Init();
		}

		public void Init() {
			this.elementVector.Clear();
		}

		/// <summary>
		/// Clears first, so the result replaces the old contents rather than merging with them.
		/// Each element is a new copy, so the two lists share no TimeEventInfo objects.
		/// </summary>
		public void CopyFrom(TimeEventList arg) {
			Init();
			foreach(var it in arg.elementVector) {
				TimeEventInfo element = new TimeEventInfo();
				element.CopyFrom(it);
				this.elementVector.Add(element);
			}
		}

		/// <summary>
		/// Lists of different lengths are unequal at once. Otherwise elements are compared by
		/// position, so [A, B] and [B, A] are unequal unless A and B themselves compare equal.
		/// </summary>
		public bool Compare(TimeEventList arg) {
			if(this.elementVector.Count != arg.elementVector.Count) return false;
			bool success = true;
			int i=0;
			for(i=0; i<this.elementVector.Count; i++) {
				TimeEventInfo lvalue = this.elementVector[i];
				TimeEventInfo rvalue = arg.elementVector[i];
				success &= lvalue.Compare(rvalue);
			}
			return success;
		}

		/// <summary>
		/// An empty list writes only the count 0. A list of three events writes 3 followed by three
		/// records back to back, with no separator or length between records.
		/// </summary>
		static public void Write(ReaL.Packet packet, TimeEventList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i=0;
			for(i=0; i<arg.elementVector.Count; i++) {
				TimeEventInfo str = arg.elementVector[i];
				TimeEventInfo.Write(packet, str);
			}
		}

		/// <summary>
		/// Any earlier contents are discarded before reading. A count of 0 or less leaves the list
		/// empty because the loop never runs. Elements are built with new instead of through the
		/// factory, so this path does not depend on Factory.Init.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref TimeEventList arg) {
			int i=0;
			int nCount=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount);
			for(i=0; i<nCount; i++) {
				TimeEventInfo element = new TimeEventInfo();
				TimeEventInfo.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
    #endregion

    #region StageInfo
    /// <summary>
    /// Record that pairs a stage index with a completion class enum; on the wire the index comes
    /// first and the enum follows as a Char.
    /// </summary>
    [System.Serializable]
	public class StageInfo : ReaL.Protocol
	{
		public int  m_nStageIndex;	//	스테이지 인덱스
		/// <summary>
		/// Like the event type above, this enum travels as a Char, so only values from 0 to 65535
		/// come back unchanged.
		/// </summary>
		public WD_Define.STAGE_COMPLETED_CLASS_TYPE  eType;
		public StageInfo() { }

		/// <summary>
		/// Throws a NullReferenceException unless Factory.Init has registered this type's factory,
		/// because Instance returns null until then.
		/// </summary>
		public static StageInfo CreateInstance() {
			return (StageInfo)StageInfo.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create() { 
			System.Console.Write("ProtocolCreate");
			return new StageInfo(); 
		}

		public override string repository_id() { 
			return "WD_Struct.StageInfo";
		}

		public override void Init() {
			Init(this);
		}

		/// <summary>
		/// Resets the record to index 0 and SCCT_NONE.
		/// </summary>
		public static void Init(StageInfo self) { 
			self.m_nStageIndex = 0;
			self.eType = WD_Define.STAGE_COMPLETED_CLASS_TYPE.SCCT_NONE;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return StageInfo.Factory.Instance();
		}

		public void CopyFrom(StageInfo arg) {
			m_nStageIndex = arg.m_nStageIndex;
			eType = arg.eType;
		}

		public bool Compare(StageInfo arg) {
			bool success = true;
			success &= (m_nStageIndex == arg.m_nStageIndex);
			success &= (eType == arg.eType);
			return success;
		}

		/// <summary>
		/// Same two-step write as every record in this file: the object through
		/// ReaL.Protocol.Write, then the field payload.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
            Write(packet, this);
		}

		public override void  ReadPacket(ReaL.Packet packet) {
			StageInfo value = this;
			Read(packet, ref value);
		}

        /// <summary>
        /// The wire order is index then type, and Read follows that order.
        /// </summary>
        public static void Write(ReaL.Packet packet, StageInfo arg) {
            ReaL.Protocol.Write(packet, arg.m_nStageIndex);
            ReaL.Protocol.Write(packet, (Char)arg.eType);
		}

		/// <summary>
		/// The index is read straight into its field. The type goes through a Char local because a
		/// ref argument must match the parameter type exactly, and the field is an enum.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref StageInfo arg) {
            ReaL.Protocol.Read(packet, ref arg.m_nStageIndex);
            Char char_eType = '\0';
            ReaL.Protocol.Read(packet, ref char_eType); arg.eType = (WD_Define.STAGE_COMPLETED_CLASS_TYPE)char_eType;
		}

		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;
			public Factory() { }

			public static Factory selfInstance = null;
			/// <summary>
			/// Registers under "WD_Struct" with number 81; each record type in this file passes its
			/// own number, from 80 to 85.
			/// </summary>
			public static void Init() {
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 81, new Factory());
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() { 
				return "WD_Struct.StageInfo";
			}

			public override ReaL.Protocol Create() {
				return new StageInfo();
			}
		}
	}

	/// <summary>
	/// List wrapper that uses the same count-then-elements format as TimeEventList.
	/// </summary>
	[System.Serializable]
	public class StageInfoList
	{
		public List<StageInfo>  elementVector = new List<StageInfo>();

		public StageInfoList() { 
			Init();
		}

		public void Init() {
			this.elementVector.Clear();
		}

		/// <summary>
		/// Replaces the contents with new copies of arg's elements, keeping their order.
		/// </summary>
		public void CopyFrom(StageInfoList arg) {
			Init();
			foreach(var it in arg.elementVector) {
				StageInfo element = new StageInfo();
				element.CopyFrom(it);
				this.elementVector.Add(element);
			}
		}

		/// <summary>
		/// A length mismatch returns false before any element is compared; equal-length lists are
		/// compared index by index.
		/// </summary>
		public bool Compare(StageInfoList arg) {
			if(this.elementVector.Count != arg.elementVector.Count) return false;
			bool success = true;
			int i=0;
			for(i=0; i<this.elementVector.Count; i++) {
				StageInfo lvalue = this.elementVector[i];
				StageInfo rvalue = arg.elementVector[i];
				success &= lvalue.Compare(rvalue);
			}
			return success;
		}

		static public void Write(ReaL.Packet packet, StageInfoList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i=0;
			for(i=0; i<arg.elementVector.Count; i++) {
				StageInfo str = arg.elementVector[i];
				StageInfo.Write(packet, str);
			}
		}

		/// <summary>
		/// Clears the list, reads the count, then reads that many StageInfo records, each created
		/// with new.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref StageInfoList arg) {
			int i=0;
			int nCount=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount);
			for(i=0; i<nCount; i++) {
				StageInfo element = new StageInfo();
				StageInfo.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
    #endregion

    #region NpcShop
    /// <summary>
    /// Record for one NPC shop entry: a class range, buy and exchange costs in three currencies,
    /// the item, item count or random box given, a buff index and a display order. Every field is
    /// int except OrderNum, which is a short.
    /// </summary>
    [System.Serializable]
	public class NpcShop : ReaL.Protocol
	{
		public int  ShopIndex;	//	인덱스
		public int  MinClass;	//	교환 가능한 X
		public int  MaxClass;	//	교환 가능한 X
		public int  BuyGold;	//	교환에 필요한 X
		public int  BuyManaStone;	//	교환에 필요한 X
		public int  BuySoul;	//	교환에 필요한 X
		public int  ExchangeGold;	//	교환에 필요한 X
		public int  ExchangeManaStone;	//	교환에 필요한 X
		public int  ExchangeSoul;	//	교환에 필요한 X
		public int  ItemIndex;	//	X 인덱스
		public int  ItemCount;	//	X 개수
		public int  RandomBox;	//	X 인덱스
		public int  BuffIndex;	// 상점에서 버프일때 버프 인덱스
		public short  OrderNum;	//	순서(노말상점 몇 번째 줄에 출력할 건지)
		public NpcShop() { }

		/// <summary>
		/// Needs Factory.Init, which registers number 82, to have run first; otherwise Instance
		/// returns null and this call throws.
		/// </summary>
		public static NpcShop CreateInstance() {
			return (NpcShop)NpcShop.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create() { 
			System.Console.Write("ProtocolCreate");
			return new NpcShop(); 
		}

		public override string repository_id() { 
			return "WD_Struct.NpcShop";
		}

		public override void Init() {
			Init(this);
		}

		/// <summary>
		/// Zeroes all fourteen fields, so an entry with nothing set reads as index 0 with no costs
		/// and no item.
		/// </summary>
		public static void Init(NpcShop self) { 
			self.ShopIndex = 0;
			self.MinClass = 0;
			self.MaxClass = 0;
			self.BuyGold = 0;
			self.BuyManaStone = 0;
			self.BuySoul = 0;
			self.ExchangeGold = 0;
			self.ExchangeManaStone = 0;
			self.ExchangeSoul = 0;
			self.ItemIndex = 0;
			self.ItemCount = 0;
			self.RandomBox = 0;
			self.BuffIndex = 0;
			self.OrderNum = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return NpcShop.Factory.Instance();
		}

		/// <summary>
		/// Plain value copy of the fourteen fields; the two objects share nothing afterwards.
		/// </summary>
		public void CopyFrom(NpcShop arg) {
			ShopIndex = arg.ShopIndex;
			MinClass = arg.MinClass;
			MaxClass = arg.MaxClass;
			BuyGold = arg.BuyGold;
			BuyManaStone = arg.BuyManaStone;
			BuySoul = arg.BuySoul;
			ExchangeGold = arg.ExchangeGold;
			ExchangeManaStone = arg.ExchangeManaStone;
			ExchangeSoul = arg.ExchangeSoul;
			ItemIndex = arg.ItemIndex;
			ItemCount = arg.ItemCount;
			RandomBox = arg.RandomBox;
			BuffIndex = arg.BuffIndex;
			OrderNum = arg.OrderNum;
		}

		/// <summary>
		/// Checks all fourteen fields with no early exit and returns true only if every one
		/// matches.
		/// </summary>
		public bool Compare(NpcShop arg) {
			bool success = true;
			success &= (ShopIndex == arg.ShopIndex);
			success &= (MinClass == arg.MinClass);
			success &= (MaxClass == arg.MaxClass);
			success &= (BuyGold == arg.BuyGold);
			success &= (BuyManaStone == arg.BuyManaStone);
			success &= (BuySoul == arg.BuySoul);
			success &= (ExchangeGold == arg.ExchangeGold);
			success &= (ExchangeManaStone == arg.ExchangeManaStone);
			success &= (ExchangeSoul == arg.ExchangeSoul);
			success &= (ItemIndex == arg.ItemIndex);
			success &= (ItemCount == arg.ItemCount);
			success &= (RandomBox == arg.RandomBox);
			success &= (BuffIndex == arg.BuffIndex);
			success &= (OrderNum == arg.OrderNum);
			return success;
		}

		/// <summary>
		/// Base protocol write of the object, followed by the fourteen fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
            Write(packet, this);
		}

		public override void  ReadPacket(ReaL.Packet packet) {
			NpcShop value = this;
			Read(packet, ref value);
		}

        /// <summary>
        /// Fields are written in declaration order, ShopIndex first and OrderNum last. Read has to
        /// use the same sequence, or every value after the first difference lands in the wrong
        /// field.
        /// </summary>
        public static void Write(ReaL.Packet packet, NpcShop arg) {
            ReaL.Protocol.Write(packet, arg.ShopIndex);
            ReaL.Protocol.Write(packet, arg.MinClass);
            ReaL.Protocol.Write(packet, arg.MaxClass);
            ReaL.Protocol.Write(packet, arg.BuyGold);
            ReaL.Protocol.Write(packet, arg.BuyManaStone);
            ReaL.Protocol.Write(packet, arg.BuySoul);
            ReaL.Protocol.Write(packet, arg.ExchangeGold);
            ReaL.Protocol.Write(packet, arg.ExchangeManaStone);
            ReaL.Protocol.Write(packet, arg.ExchangeSoul);
            ReaL.Protocol.Write(packet, arg.ItemIndex);
            ReaL.Protocol.Write(packet, arg.ItemCount);
            ReaL.Protocol.Write(packet, arg.RandomBox);
            ReaL.Protocol.Write(packet, arg.BuffIndex);
            ReaL.Protocol.Write(packet, arg.OrderNum);
		}

		/// <summary>
		/// Reads into the fields of the object it receives, so the caller's object is filled in
		/// place.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref NpcShop arg) {
            ReaL.Protocol.Read(packet, ref arg.ShopIndex);
            ReaL.Protocol.Read(packet, ref arg.MinClass);
            ReaL.Protocol.Read(packet, ref arg.MaxClass);
            ReaL.Protocol.Read(packet, ref arg.BuyGold);
            ReaL.Protocol.Read(packet, ref arg.BuyManaStone);
            ReaL.Protocol.Read(packet, ref arg.BuySoul);
            ReaL.Protocol.Read(packet, ref arg.ExchangeGold);
            ReaL.Protocol.Read(packet, ref arg.ExchangeManaStone);
            ReaL.Protocol.Read(packet, ref arg.ExchangeSoul);
            ReaL.Protocol.Read(packet, ref arg.ItemIndex);
            ReaL.Protocol.Read(packet, ref arg.ItemCount);
            ReaL.Protocol.Read(packet, ref arg.RandomBox);
            ReaL.Protocol.Read(packet, ref arg.BuffIndex);
            ReaL.Protocol.Read(packet, ref arg.OrderNum);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;
			public Factory() { }

			public static Factory selfInstance = null;
			public static void Init() {
				// Registers this type's factory under "WD_Struct" with number 82.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 82, new Factory());
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() { 
				return "WD_Struct.NpcShop";
			}

			public override ReaL.Protocol Create() {
				return new NpcShop();
			}
		}
	}

	/// <summary>
	/// List of NpcShop entries, written as an int count followed by each entry in order.
	/// </summary>
	[System.Serializable]
	public class NpcShopList
	{
		public List<NpcShop>  elementVector = new List<NpcShop>();

		public NpcShopList() { 
			Init();
		}

		public void Init() {
			this.elementVector.Clear();
		}

		/// <summary>
		/// Clears, then appends a new copy of each of arg's entries in order.
		/// </summary>
		public void CopyFrom(NpcShopList arg) {
			Init();
			foreach(var it in arg.elementVector) {
				NpcShop element = new NpcShop();
				element.CopyFrom(it);
				this.elementVector.Add(element);
			}
		}

		/// <summary>
		/// Entries are matched by position, so the same shop entries in a different order do not
		/// compare equal.
		/// </summary>
		public bool Compare(NpcShopList arg) {
			if(this.elementVector.Count != arg.elementVector.Count) return false;
			bool success = true;
			int i=0;
			for(i=0; i<this.elementVector.Count; i++) {
				NpcShop lvalue = this.elementVector[i];
				NpcShop rvalue = arg.elementVector[i];
				success &= lvalue.Compare(rvalue);
			}
			return success;
		}

		/// <summary>
		/// An empty list writes only the count 0.
		/// </summary>
		static public void Write(ReaL.Packet packet, NpcShopList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i=0;
			for(i=0; i<arg.elementVector.Count; i++) {
				NpcShop str = arg.elementVector[i];
				NpcShop.Write(packet, str);
			}
		}

		/// <summary>
		/// A count of 0 or less leaves the list empty; each entry is created with new and filled by
		/// NpcShop.Read.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref NpcShopList arg) {
			int i=0;
			int nCount=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount);
			for(i=0; i<nCount; i++) {
				NpcShop element = new NpcShop();
				NpcShop.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
    #endregion

    #region BooBooPresent
    /// <summary>
    /// Record with a receivable count, a gift category and a drop box index, all int.
    /// </summary>
    [System.Serializable]
	public class BooBooPresent : ReaL.Protocol
	{
		public int  RecvCount;	//	Number of items that can be received
		public int  GiftCategory;	//	0-normal(존재케이스제외), 1-Case1(존재케이스1), 2-Case2(존재케이스2)
		public int  DropBoxIndex;	//	Drop box index
		public BooBooPresent() { }

		/// <summary>
		/// Depends on Factory.Init having registered number 83; until then Instance returns null.
		/// </summary>
		public static BooBooPresent CreateInstance() {
			return (BooBooPresent)BooBooPresent.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create() { 
			System.Console.Write("ProtocolCreate");
			return new BooBooPresent(); 
		}

		public override string repository_id() { 
			return "WD_Struct.BooBooPresent";
		}

		public override void Init() {
			Init(this);
		}

		/// <summary>
		/// Resets all three fields to 0, which also sets GiftCategory to category 0.
		/// </summary>
		public static void Init(BooBooPresent self) { 
			self.RecvCount = 0;
			self.GiftCategory = 0;
			self.DropBoxIndex = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BooBooPresent.Factory.Instance();
		}

		public void CopyFrom(BooBooPresent arg) {
			RecvCount = arg.RecvCount;
			GiftCategory = arg.GiftCategory;
			DropBoxIndex = arg.DropBoxIndex;
		}

		/// <summary>
		/// True only when all three fields match.
		/// </summary>
		public bool Compare(BooBooPresent arg) {
			bool success = true;
			success &= (RecvCount == arg.RecvCount);
			success &= (GiftCategory == arg.GiftCategory);
			success &= (DropBoxIndex == arg.DropBoxIndex);
			return success;
		}

		/// <summary>
		/// Base protocol write of the object, then the three int fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
            Write(packet, this);
		}

		public override void  ReadPacket(ReaL.Packet packet) {
			BooBooPresent value = this;
			Read(packet, ref value);
		}

        /// <summary>
        /// The wire order is RecvCount, GiftCategory, DropBoxIndex, and Read mirrors it.
        /// </summary>
        public static void Write(ReaL.Packet packet, BooBooPresent arg) {
            ReaL.Protocol.Write(packet, arg.RecvCount);
            ReaL.Protocol.Write(packet, arg.GiftCategory);
            ReaL.Protocol.Write(packet, arg.DropBoxIndex);
		}

		public static void Read(ReaL.Packet packet, ref BooBooPresent arg) {
            ReaL.Protocol.Read(packet, ref arg.RecvCount);
            ReaL.Protocol.Read(packet, ref arg.GiftCategory);
            ReaL.Protocol.Read(packet, ref arg.DropBoxIndex);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;
			public Factory() { }

			public static Factory selfInstance = null;
			public static void Init() {
				// Registers this type's factory under "WD_Struct" with number 83.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 83, new Factory());
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() { 
				return "WD_Struct.BooBooPresent";
			}

			public override ReaL.Protocol Create() {
				return new BooBooPresent();
			}
		}
	}

	/// <summary>
	/// List of gift records in the shared count-then-elements format.
	/// </summary>
	[System.Serializable]
	public class BooBooPresentList
	{
		public List<BooBooPresent>  elementVector = new List<BooBooPresent>();

		public BooBooPresentList() { 
			Init();
		}

		public void Init() {
			this.elementVector.Clear();
		}

		/// <summary>
		/// Clears, then fills with new copies, so editing one list leaves the other untouched.
		/// </summary>
		public void CopyFrom(BooBooPresentList arg) {
			Init();
			foreach(var it in arg.elementVector) {
				BooBooPresent element = new BooBooPresent();
				element.CopyFrom(it);
				this.elementVector.Add(element);
			}
		}

		/// <summary>
		/// Returns false on a length mismatch; otherwise compares entries position by position.
		/// </summary>
		public bool Compare(BooBooPresentList arg) {
			if(this.elementVector.Count != arg.elementVector.Count) return false;
			bool success = true;
			int i=0;
			for(i=0; i<this.elementVector.Count; i++) {
				BooBooPresent lvalue = this.elementVector[i];
				BooBooPresent rvalue = arg.elementVector[i];
				success &= lvalue.Compare(rvalue);
			}
			return success;
		}

		/// <summary>
		/// For two gifts the packet holds 2 followed by six ints, three for each gift.
		/// </summary>
		static public void Write(ReaL.Packet packet, BooBooPresentList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i=0;
			for(i=0; i<arg.elementVector.Count; i++) {
				BooBooPresent str = arg.elementVector[i];
				BooBooPresent.Write(packet, str);
			}
		}

		/// <summary>
		/// Discards old entries, then reads the count and that many gift records.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref BooBooPresentList arg) {
			int i=0;
			int nCount=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount);
			for(i=0; i<nCount; i++) {
				BooBooPresent element = new BooBooPresent();
				BooBooPresent.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
    #endregion

    #region MiniGameRewardInfo
    /// <summary>
    /// Record holding three reward values as ints: a hero index, an item index and a random drop
    /// box number.
    /// </summary>
    [System.Serializable]
	public class MiniGameRewardInfo : ReaL.Protocol
	{
		public int  m_nHeroIndex;	//	DB에서 내려받은 보상 영웅 index
		public int  m_nItemIndex;	//	DB에서 내려받은 보상 item index
		public int  m_nDropValue;	//	DB에서 내려받은 보상 랜덤드랍박스 번호
		public MiniGameRewardInfo() { }

		/// <summary>
		/// Requires Factory.Init, with number 84, to have run; otherwise Instance returns null and
		/// the cast call throws.
		/// </summary>
		public static MiniGameRewardInfo CreateInstance() {
			return (MiniGameRewardInfo)MiniGameRewardInfo.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create() { 
			System.Console.Write("ProtocolCreate");
			return new MiniGameRewardInfo(); 
		}

		public override string repository_id() { 
			return "WD_Struct.MiniGameRewardInfo";
		}

		public override void Init() {
			Init(this);
		}

		/// <summary>
		/// Resets all three values to 0.
		/// </summary>
		public static void Init(MiniGameRewardInfo self) { 
			self.m_nHeroIndex = 0;
			self.m_nItemIndex = 0;
			self.m_nDropValue = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return MiniGameRewardInfo.Factory.Instance();
		}

		public void CopyFrom(MiniGameRewardInfo arg) {
			m_nHeroIndex = arg.m_nHeroIndex;
			m_nItemIndex = arg.m_nItemIndex;
			m_nDropValue = arg.m_nDropValue;
		}

		/// <summary>
		/// True only when hero, item and drop values all match.
		/// </summary>
		public bool Compare(MiniGameRewardInfo arg) {
			bool success = true;
			success &= (m_nHeroIndex == arg.m_nHeroIndex);
			success &= (m_nItemIndex == arg.m_nItemIndex);
			success &= (m_nDropValue == arg.m_nDropValue);
			return success;
		}

		/// <summary>
		/// Base protocol write of the object, then the three reward ints.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
            Write(packet, this);
		}

		public override void  ReadPacket(ReaL.Packet packet) {
			MiniGameRewardInfo value = this;
			Read(packet, ref value);
		}

        /// <summary>
        /// The wire order is hero index, item index, drop value, and Read follows it.
        /// </summary>
        public static void Write(ReaL.Packet packet, MiniGameRewardInfo arg) {
            ReaL.Protocol.Write(packet, arg.m_nHeroIndex);
            ReaL.Protocol.Write(packet, arg.m_nItemIndex);
            ReaL.Protocol.Write(packet, arg.m_nDropValue);
		}

		public static void Read(ReaL.Packet packet, ref MiniGameRewardInfo arg) {
            ReaL.Protocol.Read(packet, ref arg.m_nHeroIndex);
            ReaL.Protocol.Read(packet, ref arg.m_nItemIndex);
            ReaL.Protocol.Read(packet, ref arg.m_nDropValue);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;
			public Factory() { }

			public static Factory selfInstance = null;
			public static void Init() {
				// Registers this type's factory under "WD_Struct" with number 84.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 84, new Factory());
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() { 
				return "WD_Struct.MiniGameRewardInfo";
			}

			public override ReaL.Protocol Create() {
				return new MiniGameRewardInfo();
			}
		}
	}

	/// <summary>
	/// List of reward records in the same count-then-elements layout as the other lists.
	/// </summary>
	[System.Serializable]
	public class MiniGameRewardInfoList
	{
		public List<MiniGameRewardInfo>  elementVector = new List<MiniGameRewardInfo>();

		public MiniGameRewardInfoList() { 
			Init();
		}

		public void Init() {
			this.elementVector.Clear();
		}

		/// <summary>
		/// Replaces the contents with new copies of arg's rewards, in order.
		/// </summary>
		public void CopyFrom(MiniGameRewardInfoList arg) {
			Init();
			foreach(var it in arg.elementVector) {
				MiniGameRewardInfo element = new MiniGameRewardInfo();
				element.CopyFrom(it);
				this.elementVector.Add(element);
			}
		}

		/// <summary>
		/// Lengths must match, and rewards are then compared by index.
		/// </summary>
		public bool Compare(MiniGameRewardInfoList arg) {
			if(this.elementVector.Count != arg.elementVector.Count) return false;
			bool success = true;
			int i=0;
			for(i=0; i<this.elementVector.Count; i++) {
				MiniGameRewardInfo lvalue = this.elementVector[i];
				MiniGameRewardInfo rvalue = arg.elementVector[i];
				success &= lvalue.Compare(rvalue);
			}
			return success;
		}

		/// <summary>
		/// Writes the count, then each reward's three ints in turn.
		/// </summary>
		static public void Write(ReaL.Packet packet, MiniGameRewardInfoList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			int i=0;
			for(i=0; i<arg.elementVector.Count; i++) {
				MiniGameRewardInfo str = arg.elementVector[i];
				MiniGameRewardInfo.Write(packet, str);
			}
		}

		/// <summary>
		/// Clears, reads the count and appends that many new rewards; a non-positive count gives an
		/// empty list.
		/// </summary>
		static public void Read(ReaL.Packet packet, ref MiniGameRewardInfoList arg) {
			int i=0;
			int nCount=0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref nCount);
			for(i=0; i<nCount; i++) {
				MiniGameRewardInfo element = new MiniGameRewardInfo();
				MiniGameRewardInfo.Read(packet, ref element);
				arg.elementVector.Add(element);
			}
		}
	}
    #endregion

    #region ChatServerInfo
    /// <summary>
    /// Record for one chat server entry: a short index, a name, an address string and a short port.
    /// </summary>
    [System.Serializable]
	public class ChatServerInfo : ReaL.Protocol
	{
		public short  m_nServerIndex;
		public string  m_szServerName = string.Empty;
		/// <summary>
		/// The address is held and sent as text; nothing here parses or checks it.
		/// </summary>
		public string  m_szServerIP = string.Empty;
		/// <summary>
		/// A short holds -32768 to 32767, so port numbers above 32767 cannot be stored in this
		/// field as positive values.
		/// </summary>
		public short  m_nServerPort;
		public ChatServerInfo() { }

		/// <summary>
		/// Needs Factory.Init, with number 85, to have run; until then Instance returns null.
		/// </summary>
		public static ChatServerInfo CreateInstance() {
			return (ChatServerInfo)ChatServerInfo.Factory.Instance().getProtocol();
		}

		public override ReaL.Protocol Create() { 
			System.Console.Write("ProtocolCreate");
			return new ChatServerInfo(); 
		}

		public override string repository_id() { 
			return "WD_Struct.ChatServerInfo";
		}

		public override void Init() {
			Init(this);
		}

		/// <summary>
		/// Resets the numbers to 0 and the strings to empty rather than null.
		/// </summary>
		public static void Init(ChatServerInfo self) { 
			self.m_nServerIndex = 0;
			self.m_szServerName = string.Empty;
			self.m_szServerIP = string.Empty;
			self.m_nServerPort = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return ChatServerInfo.Factory.Instance();
		}

		/// <summary>
		/// Copies all four fields; the strings are shared, which has no effect because strings are
		/// immutable.
		/// </summary>
		public void CopyFrom(ChatServerInfo arg) {
			m_nServerIndex = arg.m_nServerIndex;
			m_szServerName = arg.m_szServerName;
			m_szServerIP = arg.m_szServerIP;
			m_nServerPort = arg.m_nServerPort;
		}

		/// <summary>
		/// String fields use ==, which compares content character by character with case counting,
		/// so "Chat" and "chat" differ.
		/// </summary>
		public bool Compare(ChatServerInfo arg) {
			bool success = true;
			success &= (m_nServerIndex == arg.m_nServerIndex);
			success &= (m_szServerName == arg.m_szServerName);
			success &= (m_szServerIP == arg.m_szServerIP);
			success &= (m_nServerPort == arg.m_nServerPort);
			return success;
		}

		/// <summary>
		/// Base protocol write of the object, then the four fields.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
            Write(packet, this);
		}

		public override void  ReadPacket(ReaL.Packet packet) {
			ChatServerInfo value = this;
			Read(packet, ref value);
		}

        /// <summary>
        /// The wire order is index, name, address, port; Read must consume the two strings in that
        /// same order, or the name and address trade places.
        /// </summary>
        public static void Write(ReaL.Packet packet, ChatServerInfo arg) {
            ReaL.Protocol.Write(packet, arg.m_nServerIndex);
            ReaL.Protocol.Write(packet, arg.m_szServerName);
            ReaL.Protocol.Write(packet, arg.m_szServerIP);
            ReaL.Protocol.Write(packet, arg.m_nServerPort);
		}

		public static void Read(ReaL.Packet packet, ref ChatServerInfo arg) {
            ReaL.Protocol.Read(packet, ref arg.m_nServerIndex);
            ReaL.Protocol.Read(packet, ref arg.m_szServerName);
            ReaL.Protocol.Read(packet, ref arg.m_szServerIP);
            ReaL.Protocol.Read(packet, ref arg.m_nServerPort);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static long count = 0;
			public Factory() { }

			public static Factory selfInstance = null;
			public static void Init() {
				// Registers this type's factory under "WD_Struct" with number 85, the last of the
				// numbers used in this file.
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 85, new Factory());
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() { 
				return "WD_Struct.ChatServerInfo";
			}

			public override ReaL.Protocol Create() {
				return new ChatServerInfo();
			}
		}
	}
    #endregion
}
