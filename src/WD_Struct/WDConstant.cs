/*
 * Serializable packet data types: list wrappers around element types, and Protocol subclasses for
 * battle turns, battle events and ranking entries, each with deep copy, field-by-field comparison
 * and static Write/Read over a Packet. Every list is written as an int count followed by each
 * element in order, and read back by clearing the target and appending that many newly constructed
 * elements. Battle data nests: BattleTurnInfoList holds BattleTurnData, each holding a turn
 * sequence number and a BattleTurnUserDataList whose entries wrap a byte list. Each Protocol
 * subclass has a nested Factory that must be registered through Factory.Init before CreateInstance
 * is used. Each Read must consume fields in exactly the order its Write emits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReaL;
using IDL;

namespace WD_Struct
{
	/// <summary>
	/// Ordered list of GiftInfo entries. Element order matters both on the wire and in Compare.
	/// </summary>
	[Serializable]
	public class GiftInfoList
	{

		/// <summary>
		/// Public and directly mutable; Write sends whatever the list holds when it is called.
		/// </summary>
		public List<GiftInfo> elementVector = new List<GiftInfo>();

		public GiftInfoList()
		{
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		/// <summary>
		/// Deep copy: existing entries are discarded, then each source entry is cloned into a new
		/// GiftInfo through its own CopyFrom, so the two lists share no element objects. Passing
		/// this same instance as arg leaves it empty, because Init clears the shared list before
		/// the loop reads it.
		/// </summary>
		public void CopyFrom(GiftInfoList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {

				var tempGiftInfo = new GiftInfo();
				tempGiftInfo.CopyFrom(it);
				elementVector.Add(tempGiftInfo);
			}
		}

		/// <summary>
		/// Equal only when both lists have the same length and each pair at the same index compares
		/// equal. The same entries in another order compare unequal, and two empty lists compare
		/// equal.
		/// </summary>
		public bool Compare(GiftInfoList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}

			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				GiftInfo val1 = elementVector[i];
				GiftInfo val2 = arg.elementVector[i];

				// The &= operator does not short-circuit, so Compare still runs on every remaining
				// pair after a mismatch.
				bValue &= val1.Compare(val2);
			}
			return bValue;
		}

		/// <summary>
		/// Wire layout is an int count followed by each entry's own encoding. For example, two
		/// gifts produce count 2, then gift 0, then gift 1. Read depends on this exact layout.
		/// </summary>
		static public void Write(Packet packet, GiftInfoList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				GiftInfo val = arg.elementVector[i];
				GiftInfo.Write(packet, val);
			}
		}

		/// <summary>
		/// Replaces the contents of arg rather than appending to them: the list is cleared, then
		/// count entries are decoded in order. A count of zero or below leaves the list empty
		/// because the loop never runs. arg must be non-null; it is filled in place, not
		/// reassigned.
		/// </summary>
		static public void Read(Packet packet, ref GiftInfoList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				// Each entry is built with new rather than through a factory, so reading a list
				// needs no factory registration for its element type.
				var tempVal = new GiftInfo();
				GiftInfo.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// Same count-prefixed layout, deep-copy and order-sensitive comparison rules as GiftInfoList,
	/// applied to GemEquipInfo entries.
	/// </summary>
	[Serializable]
	public class UserEquipGemList
	{

		public List<GemEquipInfo> elementVector = new List<GemEquipInfo>();

		public UserEquipGemList()
		{
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		/// <summary>
		/// Clears this list before cloning, so earlier gems are dropped rather than merged with the
		/// copied ones.
		/// </summary>
		public void CopyFrom(UserEquipGemList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {

				var tempGemEquipInfo = new GemEquipInfo();
				tempGemEquipInfo.CopyFrom(it);
				elementVector.Add(tempGemEquipInfo);
			}
		}

		public bool Compare(UserEquipGemList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}

			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				GemEquipInfo val1 = elementVector[i];
				GemEquipInfo val2 = arg.elementVector[i];

				bValue &= val1.Compare(val2);
			}
			return bValue;
		}

		static public void Write(Packet packet, UserEquipGemList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				GemEquipInfo val = arg.elementVector[i];
				GemEquipInfo.Write(packet, val);
			}
		}

		static public void Read(Packet packet, ref UserEquipGemList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			// The count comes before any element, so the loop knows how many GemEquipInfo
			// encodings follow.
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new GemEquipInfo();
				GemEquipInfo.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// Ordered list of HeroPlacementInfo entries with the same count-then-elements wire form as the
	/// other list wrappers here.
	/// </summary>
	[Serializable]
	public class HeroPlacementList
	{
		
		public List<HeroPlacementInfo> elementVector = new List<HeroPlacementInfo>();
		
		public HeroPlacementList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(HeroPlacementList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {

				var tempHeroPlacementInfo = new HeroPlacementInfo();
				tempHeroPlacementInfo.CopyFrom(it);
				elementVector.Add(tempHeroPlacementInfo);
			}
		}
		
		/// <summary>
		/// Returns false at once on a length mismatch; otherwise every pair is compared by index.
		/// </summary>
		public bool Compare(HeroPlacementList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}
			
			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				HeroPlacementInfo val1 = elementVector[i];
				HeroPlacementInfo val2 = arg.elementVector[i];
				
				bValue &= val1.Compare(val2);
			}
			return bValue;
		}
		
		static public void Write(Packet packet, HeroPlacementList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				HeroPlacementInfo val = arg.elementVector[i];
				HeroPlacementInfo.Write(packet, val);
			}
		}
		
		/// <summary>
		/// Placements come back in the order they were written. Nothing is sorted or de-duplicated,
		/// so duplicate entries survive a round trip.
		/// </summary>
		static public void Read(Packet packet, ref HeroPlacementList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new HeroPlacementInfo();
				HeroPlacementInfo.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// Ordered list of SoldierPlacementInfo entries; copy, comparison and wire layout follow the
	/// same rules as HeroPlacementList.
	/// </summary>
	[Serializable]
	public class SoldierPlacementList
	{
		
		public List<SoldierPlacementInfo> elementVector = new List<SoldierPlacementInfo>();
		
		public SoldierPlacementList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		/// <summary>
		/// Each copied soldier is a new object, so later changes to the source list's entries do
		/// not reach this list.
		/// </summary>
		public void CopyFrom(SoldierPlacementList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {

				var tempSoldierPlacementInfo = new SoldierPlacementInfo();
				tempSoldierPlacementInfo.CopyFrom(it);
				elementVector.Add(tempSoldierPlacementInfo);
			}
		}
		
		public bool Compare(SoldierPlacementList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}
			
			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				SoldierPlacementInfo val1 = elementVector[i];
				SoldierPlacementInfo val2 = arg.elementVector[i];
				
				bValue &= val1.Compare(val2);
			}
			return bValue;
		}
		
		static public void Write(Packet packet, SoldierPlacementList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				SoldierPlacementInfo val = arg.elementVector[i];
				SoldierPlacementInfo.Write(packet, val);
			}
		}
		
		/// <summary>
		/// Clearing first means a reused list never keeps stale entries from an earlier read.
		/// </summary>
		static public void Read(Packet packet, ref SoldierPlacementList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new SoldierPlacementInfo();
				SoldierPlacementInfo.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// Ordered list of AltarHeroInfo entries using the shared count-prefixed layout.
	/// </summary>
	[Serializable]
	public class AltarHeroInfoList
	{
		
		public List<AltarHeroInfo> elementVector = new List<AltarHeroInfo>();
		
		public AltarHeroInfoList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(AltarHeroInfoList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {
				
				var tempAltarHeroInfo = new AltarHeroInfo();
				tempAltarHeroInfo.CopyFrom(it);
				elementVector.Add(tempAltarHeroInfo);
			}
		}
		
		/// <summary>
		/// A length check comes first, so the indexed loop never reads past the end of arg's list.
		/// </summary>
		public bool Compare(AltarHeroInfoList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}
			
			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				AltarHeroInfo val1 = elementVector[i];
				AltarHeroInfo val2 = arg.elementVector[i];
				
				bValue &= val1.Compare(val2);
			}
			return bValue;
		}
		
		static public void Write(Packet packet, AltarHeroInfoList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				AltarHeroInfo val = arg.elementVector[i];
				AltarHeroInfo.Write(packet, val);
			}
		}
		
		static public void Read(Packet packet, ref AltarHeroInfoList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new AltarHeroInfo();
				AltarHeroInfo.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// Ordered list of BuildingMoveData entries; the order entries are written is the order they
	/// are read back.
	/// </summary>
	[Serializable]
	public class BuildingMoveList
	{
		
		public List<BuildingMoveData> elementVector = new List<BuildingMoveData>();
		
		public BuildingMoveList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(BuildingMoveList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {
				
				var tempBuildingMoveData = new BuildingMoveData();
				tempBuildingMoveData.CopyFrom(it);
				elementVector.Add(tempBuildingMoveData);
			}
		}
		
		public bool Compare(BuildingMoveList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}
			
			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				BuildingMoveData val1 = elementVector[i];
				BuildingMoveData val2 = arg.elementVector[i];
				
				bValue &= val1.Compare(val2);
			}
			return bValue;
		}
		
		/// <summary>
		/// The count is taken from the list at call time, so entries added during writing would not
		/// match the count already sent.
		/// </summary>
		static public void Write(Packet packet, BuildingMoveList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				BuildingMoveData val = arg.elementVector[i];
				BuildingMoveData.Write(packet, val);
			}
		}
		
		static public void Read(Packet packet, ref BuildingMoveList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new BuildingMoveData();
				BuildingMoveData.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}


	#region Battle Event System

	/// <summary>
	/// One user's payload within a battle turn, held as an opaque byte list. As a Protocol it can
	/// be sent on its own with a repository id; as a list element it is sent through the field-only
	/// static Write.
	/// </summary>
	[Serializable]
	public class BattleTurnUserData : Protocol
	{
		/// <summary>
		/// The only field. Init, CopyFrom, Compare, Write and Read all delegate to the ByteList's
		/// own methods.
		/// </summary>
		public IDL.ByteList m_kTurnInfo = new IDL.ByteList();

		/// <summary>
		/// Takes an instance from the registered factory. Factory.Init must have run first;
		/// otherwise Instance() returns null and this call throws NullReferenceException. The cast
		/// throws if getProtocol returns another type.
		/// </summary>
		static public new BattleTurnUserData CreateInstance()
		{
			return (BattleTurnUserData)BattleTurnUserData.Factory.Instance().getProtocol();
		}

		override public Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new BattleTurnUserData();
		}

		/// <summary>
		/// Returns the same string as Factory.repository_id; the two must stay identical.
		/// </summary>
		override public string repository_id()
		{
			return "WD_Struct.BattleTurnUserData";
		}

		override public void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Resets m_kTurnInfo in place through its own Init rather than replacing the ByteList
		/// object.
		/// </summary>
		static public void Init(BattleTurnUserData self)
		{
			self.m_kTurnInfo.Init();
		}

		override public ProtocolFactory factoryObject()
		{
			return BattleTurnUserData.Factory.Instance();
		}

		/// <summary>
		/// Copies through ByteList.CopyFrom, so this object keeps its own ByteList instance and
		/// shares no storage reference with arg's field.
		/// </summary>
		public void CopyFrom(BattleTurnUserData arg)
		{
			m_kTurnInfo.CopyFrom(arg.m_kTurnInfo);
		}

		public bool Compare(BattleTurnUserData arg)
		{
			bool bValue = true;
			bValue &= m_kTurnInfo.Compare(arg.m_kTurnInfo);
			return bValue;
		}

		/// <summary>
		/// Standalone form: the repository-id entry is written before the fields. The static Write,
		/// used by BattleTurnUserDataList, emits only the fields, so list elements carry no
		/// per-element id.
		/// </summary>
		override public void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);// repository id
			Write(packet, this);
		}

		/// <summary>
		/// Reads only the fields, so the packet must already be positioned at the first field, past
		/// any repository-id entry. The ref points to a local alias of this, so the decoded values
		/// land in this object.
		/// </summary>
		override public void ReadPacket(Packet packet)
		{
			var val = this as BattleTurnUserData;
			Read(packet, ref val);
		}

		static public void Write(Packet packet, BattleTurnUserData arg)
		{
			IDL.ByteList.Write(packet, arg.m_kTurnInfo); 
		}

		/// <summary>
		/// Passing the field by ref lets ByteList.Read fill or replace m_kTurnInfo directly.
		/// </summary>
		static public void Read(Packet packet, ref BattleTurnUserData arg)
		{
			IDL.ByteList.Read(packet, ref arg.m_kTurnInfo); 
		}
		
		/// <summary>
		/// Registers this type with ProtocolBroker and hands the registered factory out.
		/// selfInstance stays null until Init has been called.
		/// </summary>
		public class Factory : ProtocolFactory
		{
			static public Factory selfInstance = null;

			public Factory()
			{
			}

			static public long count = 0;

			static public void Init()
			{
				// The registration result is cast with as, so selfInstance becomes null if
				// anything other than a Factory comes back. Each Protocol type in this file passes
				// its own number here, from 76 to 79.
				selfInstance = ProtocolBroker.registProtocolFactory("WD_Struct", 76, new Factory()) as Factory;
			}
			static public Factory Instance()
			{
				return selfInstance;
			}

			override public string repository_id()
			{
				return "WD_Struct.BattleTurnUserData";
			}

			/// <summary>
			/// Builds with new, so the field initializers supply the same defaults that Init
			/// restores.
			/// </summary>
			override public Protocol Create()
			{
				return new BattleTurnUserData();
			}
		}
	}

	/// <summary>
	/// The per-user payloads for one turn. Elements are written with the field-only
	/// BattleTurnUserData.Write, so no repository id appears before each element.
	/// </summary>
	[Serializable]
	public class BattleTurnUserDataList
	{

		public List<BattleTurnUserData> elementVector = new List<BattleTurnUserData>();

		public BattleTurnUserDataList()
		{
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		public void CopyFrom(BattleTurnUserDataList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {

				// New elements come from new rather than CreateInstance, so copying works even
				// before the factory is registered.
				var tempBattleTurnUserData = new BattleTurnUserData();
				tempBattleTurnUserData.CopyFrom(it);
				elementVector.Add(tempBattleTurnUserData);
			}
		}

		public bool Compare(BattleTurnUserDataList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}

			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				BattleTurnUserData val1 = elementVector[i];
				BattleTurnUserData val2 = arg.elementVector[i];

				bValue &= val1.Compare(val2);
			}
			return bValue;
		}

		static public void Write(Packet packet, BattleTurnUserDataList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				BattleTurnUserData val = arg.elementVector[i];
				BattleTurnUserData.Write(packet, val);
			}
		}

		static public void Read(Packet packet, ref BattleTurnUserDataList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new BattleTurnUserData();
				BattleTurnUserData.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// One battle turn: a sequence number plus every user's payload for that turn. Wire form is the
	/// int m_nTurnSeq followed by the nested count-prefixed user list.
	/// </summary>
	[Serializable]
	public class BattleTurnData : Protocol
	{
		public int m_nTurnSeq = 0;
		/// <summary>
		/// Holds BattleTurnUserData entries, the per-user payloads, not BattleTurnData objects.
		/// </summary>
		public BattleTurnUserDataList BattleTurnDataList = new BattleTurnUserDataList();

		static public new BattleTurnData CreateInstance()
		{
			return (BattleTurnData)BattleTurnData.Factory.Instance().getProtocol();
		}

		override public Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new BattleTurnData();
		}

		override public string repository_id()
		{
			return "WD_Struct.BattleTurnData";
		}

		override public void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Sets the sequence to 0 and empties the user list in place, keeping the same list object.
		/// </summary>
		static public void Init(BattleTurnData self)
		{
			self.m_nTurnSeq = 0;
			self.BattleTurnDataList.Init();
		}

		override public ProtocolFactory factoryObject()
		{
			return BattleTurnData.Factory.Instance();
		}

		/// <summary>
		/// Deep copy: the nested list clones each user entry, so the two turns share no element
		/// objects.
		/// </summary>
		public void CopyFrom(BattleTurnData arg)
		{
			m_nTurnSeq = arg.m_nTurnSeq;
			BattleTurnDataList.CopyFrom(arg.BattleTurnDataList);
		}

		/// <summary>
		/// Both the sequence number and the user list must match; the list comparison is
		/// order-sensitive.
		/// </summary>
		public bool Compare(BattleTurnData arg)
		{
			bool bValue = true;
			bValue &= m_nTurnSeq == arg.m_nTurnSeq;
			bValue &= BattleTurnDataList.Compare(arg.BattleTurnDataList);
			return bValue;
		}

		override public void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);// repository id
			Write(packet, this);
		}

		override public void ReadPacket(Packet packet)
		{
			var val = this as BattleTurnData;
			Read(packet, ref val);
		}

		/// <summary>
		/// Example: turn 3 with two users is written as 3, then count 2, then each user's byte list
		/// in order.
		/// </summary>
		static public void Write(Packet packet, BattleTurnData arg)
		{
			Protocol.Write(packet, arg.m_nTurnSeq); 
			BattleTurnUserDataList.Write(packet, arg.BattleTurnDataList);
		}

		/// <summary>
		/// Must read in Write's order: sequence first, then the user list, which is cleared before
		/// it is refilled.
		/// </summary>
		static public void Read(Packet packet, ref BattleTurnData arg)
		{
			Protocol.Read(packet, ref arg.m_nTurnSeq); 
			BattleTurnUserDataList.Read(packet, ref arg.BattleTurnDataList);
		}
		
		public class Factory : ProtocolFactory
		{
			static public Factory selfInstance = null;

			public Factory()
			{
			}

			static public long count = 0;

			/// <summary>
			/// Registers number 77. CreateInstance for this type depends on this call having run.
			/// </summary>
			static public void Init()
			{
				selfInstance = ProtocolBroker.registProtocolFactory("WD_Struct", 77, new Factory()) as Factory;
			}
			static public Factory Instance()
			{
				return selfInstance;
			}

			override public string repository_id()
			{
				return "WD_Struct.BattleTurnData";
			}

			override public Protocol Create()
			{
				return new BattleTurnData();
			}
		}
	}

	/// <summary>
	/// All turns of a battle, in order. The full nested layout is the turn count, then for each
	/// turn its sequence, its user count and each user's byte list.
	/// </summary>
	[Serializable]
	public class BattleTurnInfoList
	{

		public List<BattleTurnData> elementVector = new List<BattleTurnData>();

		public BattleTurnInfoList()
		{
			Init();
		}

		public void Init()
		{
			elementVector.Clear();
		}

		/// <summary>
		/// Each turn is cloned through BattleTurnData.CopyFrom, which in turn clones its user list,
		/// so the copy is deep at every level.
		/// </summary>
		public void CopyFrom(BattleTurnInfoList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {

				var tempBattleTurnData = new BattleTurnData();
				tempBattleTurnData.CopyFrom(it);
				elementVector.Add(tempBattleTurnData);
			}
		}

		public bool Compare(BattleTurnInfoList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}

			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				BattleTurnData val1 = elementVector[i];
				BattleTurnData val2 = arg.elementVector[i];

				bValue &= val1.Compare(val2);
			}
			return bValue;
		}

		/// <summary>
		/// Uses BattleTurnData.Write, the field-only form, so turns inside the list carry no
		/// repository id.
		/// </summary>
		static public void Write(Packet packet, BattleTurnInfoList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				BattleTurnData val = arg.elementVector[i];
				BattleTurnData.Write(packet, val);
			}
		}

		/// <summary>
		/// Decoding is recursive: each turn's Read consumes its own nested user count and entries
		/// before the next turn begins.
		/// </summary>
		static public void Read(Packet packet, ref BattleTurnInfoList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new BattleTurnData();
				BattleTurnData.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}


	/// <summary>
	/// A single timed battle event made of an event type, an event tick and one int of data.
	/// </summary>
	[Serializable]
	public class BattleEventData : Protocol
	{
		/// <summary>
		/// Not given a field initializer; only Init assigns BST_CHANGE_STATE.
		/// </summary>
		public WD_Define.BATTLE_EVENT_TYPE	m_eType;
		public int m_nEventTick = 0;
		public int m_nData = 0;

		static public new BattleEventData CreateInstance()
		{
			return (BattleEventData)BattleEventData.Factory.Instance().getProtocol();
		}

		override public Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new BattleEventData();
		}

		override public string repository_id()
		{
			return "WD_Struct.BattleEventData";
		}

		override public void Init()
		{
			Init(this);
		}

		/// <summary>
		/// Restores every field: the type to BST_CHANGE_STATE and both ints to 0.
		/// </summary>
		static public void Init(BattleEventData self)
		{
			self.m_eType = WD_Define.BATTLE_EVENT_TYPE.BST_CHANGE_STATE;
			self.m_nEventTick = 0;
			self.m_nData = 0;
		}

		override public ProtocolFactory factoryObject()
		{
			return BattleEventData.Factory.Instance();
		}

		public void CopyFrom(BattleEventData arg)
		{
			m_eType = arg.m_eType;
			m_nEventTick = arg.m_nEventTick;
			m_nData = arg.m_nData;
		}

		/// <summary>
		/// All three fields must match for the events to compare equal.
		/// </summary>
		public bool Compare(BattleEventData arg)
		{
			bool bValue = true;
			bValue &= m_eType == arg.m_eType;
			bValue &= m_nEventTick == arg.m_nEventTick;
			bValue &= m_nData == arg.m_nData;
			return bValue;
		}

		override public void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);// repository id
			Write(packet, this);
		}

		override public void ReadPacket(Packet packet)
		{
			var val = this as BattleEventData;
			Read(packet, ref val);
		}

		/// <summary>
		/// The event type is narrowed to System.Char on the wire rather than written at the enum's
		/// own width. Read casts the char back to the enum, so both sides must keep this char form.
		/// </summary>
		static public void Write(Packet packet, BattleEventData arg)
		{
			Protocol.Write(packet, (System.Char)arg.m_eType); 
			Protocol.Write(packet, arg.m_nEventTick); 
			Protocol.Write(packet, arg.m_nData); 
		}

		/// <summary>
		/// Field order is type, tick, then data, mirroring Write. The type is read into a temporary
		/// char and then cast to the enum.
		/// </summary>
		static public void Read(Packet packet, ref BattleEventData arg)
		{
			{ System.Char tempVal = '\0'; Protocol.Read(packet, ref  tempVal); arg.m_eType = (WD_Define.BATTLE_EVENT_TYPE)tempVal; } 
			Protocol.Read(packet, ref arg.m_nEventTick); 
			Protocol.Read(packet, ref arg.m_nData); 
		}
		
		public class Factory : ProtocolFactory
		{
			static public Factory selfInstance = null;

			public Factory()
			{
			}

			static public long count = 0;

			/// <summary>
			/// Registers number 78 for this event type.
			/// </summary>
			static public void Init()
			{
				selfInstance = ProtocolBroker.registProtocolFactory("WD_Struct", 78, new Factory()) as Factory;
			}
			static public Factory Instance()
			{
				return selfInstance;
			}

			override public string repository_id()
			{
				return "WD_Struct.BattleEventData";
			}

			override public Protocol Create()
			{
				return new BattleEventData();
			}
		}
	}

	#endregion
	#region DropBox
	/// <summary>
	/// One entry of a total ranking with twelve fields, all written and read in declaration order.
	/// </summary>
	[Serializable]
	public class TotalRankingUserInfo : Protocol
	{
		public long m_nIdentity = 0;
		public byte m_byDBIndex = 0;
		public int m_nLeagueGrade = 0;
		public int m_nRanking = 0;
		/// <summary>
		/// Both strings start empty rather than null, and Init restores that state.
		/// </summary>
		public string m_szUserNick = string.Empty;
		public string m_szGuildName = string.Empty;
		public int m_nBattlePoint = 0;
		public int m_nWinCount = 0;
		public int m_nDefenceCount = 0;
		public int m_nLevel = 0;
		public int m_nGuildEmblem = 0;
		public float m_fPersentage = 0;

		static public new TotalRankingUserInfo CreateInstance()
		{
			return (TotalRankingUserInfo)TotalRankingUserInfo.Factory.Instance().getProtocol();
		}

		override public Protocol Create()
		{
			System.Console.Write("ProtocolCreate");
			return new TotalRankingUserInfo();
		}

		override public string repository_id()
		{
			return "WD_Struct.TotalRankingUserInfo";
		}

		override public void Init()
		{
			Init(this);
		}

		static public void Init(TotalRankingUserInfo self)
		{
			self.m_nIdentity = 0;
			self.m_byDBIndex = 0;
			self.m_nLeagueGrade = 0;
			self.m_nRanking = 0;
			self.m_szUserNick = string.Empty;
			self.m_szGuildName = string.Empty;
			self.m_nBattlePoint = 0;
			self.m_nWinCount = 0;
			self.m_nDefenceCount = 0;
			self.m_nLevel = 0;
			self.m_nGuildEmblem = 0;
			self.m_fPersentage = 0;
		}

		override public ProtocolFactory factoryObject()
		{
			return TotalRankingUserInfo.Factory.Instance();
		}

		/// <summary>
		/// Strings are copied by reference, which is enough because .NET strings are immutable;
		/// every other field is a value type.
		/// </summary>
		public void CopyFrom(TotalRankingUserInfo arg)
		{
			m_nIdentity = arg.m_nIdentity;
			m_byDBIndex = arg.m_byDBIndex;
			m_nLeagueGrade = arg.m_nLeagueGrade;
			m_nRanking = arg.m_nRanking;
			m_szUserNick = arg.m_szUserNick;
			m_szGuildName = arg.m_szGuildName;
			m_nBattlePoint = arg.m_nBattlePoint;
			m_nWinCount = arg.m_nWinCount;
			m_nDefenceCount = arg.m_nDefenceCount;
			m_nLevel = arg.m_nLevel;
			m_nGuildEmblem = arg.m_nGuildEmblem;
			m_fPersentage = arg.m_fPersentage;
		}

		/// <summary>
		/// String fields use value equality. The float uses exact ==, so values that differ only by
		/// rounding compare unequal, and NaN never equals itself.
		/// </summary>
		public bool Compare(TotalRankingUserInfo arg)
		{
			bool bValue = true;
			bValue &= m_nIdentity == arg.m_nIdentity;
			bValue &= m_byDBIndex == arg.m_byDBIndex;
			bValue &= m_nLeagueGrade == arg.m_nLeagueGrade;
			bValue &= m_nRanking == arg.m_nRanking;
			bValue &= m_szUserNick == arg.m_szUserNick;
			bValue &= m_szGuildName == arg.m_szGuildName;
			bValue &= m_nBattlePoint == arg.m_nBattlePoint;
			bValue &= m_nWinCount == arg.m_nWinCount;
			bValue &= m_nDefenceCount == arg.m_nDefenceCount;
			bValue &= m_nLevel == arg.m_nLevel;
			bValue &= m_nGuildEmblem == arg.m_nGuildEmblem;
			bValue &= m_fPersentage == arg.m_fPersentage;
			return bValue;
		}

		override public void WritePacket(Packet packet)
		{
			Protocol.Write(packet, this);// repository id
			Write(packet, this);
		}

		override public void ReadPacket(Packet packet)
		{
			var val = this as TotalRankingUserInfo;
			Read(packet, ref val);
		}

		/// <summary>
		/// Mixed widths: a long, a byte, several ints, two strings and a float. Read must consume
		/// them in this same order, since a single shifted field misreads every field after it.
		/// </summary>
		static public void Write(Packet packet, TotalRankingUserInfo arg)
		{
			Protocol.Write(packet, arg.m_nIdentity); 
			Protocol.Write(packet, arg.m_byDBIndex); 
			Protocol.Write(packet, arg.m_nLeagueGrade); 
			Protocol.Write(packet, arg.m_nRanking); 
			Protocol.Write(packet, arg.m_szUserNick); 
			Protocol.Write(packet, arg.m_szGuildName); 
			Protocol.Write(packet, arg.m_nBattlePoint); 
			Protocol.Write(packet, arg.m_nWinCount); 
			Protocol.Write(packet, arg.m_nDefenceCount); 
			Protocol.Write(packet, arg.m_nLevel); 
			Protocol.Write(packet, arg.m_nGuildEmblem); 
			Protocol.Write(packet, arg.m_fPersentage); 
		}

		/// <summary>
		/// Mirrors Write field for field and overwrites every field of arg, so no earlier values
		/// survive.
		/// </summary>
		static public void Read(Packet packet, ref TotalRankingUserInfo arg)
		{
			Protocol.Read(packet, ref arg.m_nIdentity); 
			Protocol.Read(packet, ref arg.m_byDBIndex); 
			Protocol.Read(packet, ref arg.m_nLeagueGrade); 
			Protocol.Read(packet, ref arg.m_nRanking); 
			Protocol.Read(packet, ref arg.m_szUserNick); 
			Protocol.Read(packet, ref arg.m_szGuildName); 
			Protocol.Read(packet, ref arg.m_nBattlePoint); 
			Protocol.Read(packet, ref arg.m_nWinCount); 
			Protocol.Read(packet, ref arg.m_nDefenceCount); 
			Protocol.Read(packet, ref arg.m_nLevel); 
			Protocol.Read(packet, ref arg.m_nGuildEmblem); 
			Protocol.Read(packet, ref arg.m_fPersentage); 
		}
		
		public class Factory : ProtocolFactory
		{
			static public Factory selfInstance = null;

			public Factory()
			{
			}

			static public long count = 0;

			/// <summary>
			/// Registers number 79 for ranking entries.
			/// </summary>
			static public void Init()
			{
				selfInstance = ProtocolBroker.registProtocolFactory("WD_Struct", 79, new Factory()) as Factory;
			}
			static public Factory Instance()
			{
				return selfInstance;
			}

			override public string repository_id()
			{
				return "WD_Struct.TotalRankingUserInfo";
			}

			override public Protocol Create()
			{
				return new TotalRankingUserInfo();
			}
		}
	}


	/// <summary>
	/// Ordered ranking rows. The order is kept exactly as written, so any rank ordering must be
	/// established before Write.
	/// </summary>
	[Serializable]
	public class TotalRankingUserInfoList
	{
		
		public List<TotalRankingUserInfo> elementVector = new List<TotalRankingUserInfo>();
		
		public TotalRankingUserInfoList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		/// <summary>
		/// Each row is cloned with TotalRankingUserInfo.CopyFrom; the cloned rows share only
		/// immutable string references with the source.
		/// </summary>
		public void CopyFrom(TotalRankingUserInfoList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {
				
				var tempTotalRankingUserInfo = new TotalRankingUserInfo();
				tempTotalRankingUserInfo.CopyFrom(it);
				elementVector.Add(tempTotalRankingUserInfo);
			}
		}
		
		public bool Compare(TotalRankingUserInfoList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}
			
			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				TotalRankingUserInfo val1 = elementVector[i];
				TotalRankingUserInfo val2 = arg.elementVector[i];
				
				bValue &= val1.Compare(val2);
			}
			return bValue;
		}
		
		static public void Write(Packet packet, TotalRankingUserInfoList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				TotalRankingUserInfo val = arg.elementVector[i];
				TotalRankingUserInfo.Write(packet, val);
			}
		}
		
		/// <summary>
		/// Rows are decoded with the field-only Read, so the stream holds no repository id before
		/// each row.
		/// </summary>
		static public void Read(Packet packet, ref TotalRankingUserInfoList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempVal = new TotalRankingUserInfo();
				TotalRankingUserInfo.Read(packet, ref tempVal);
				arg.elementVector.Add(tempVal);
			}
		}
	}

	/// <summary>
	/// List of plain int indices. Its elements are values, so copying and comparing need no
	/// per-element CopyFrom or Compare.
	/// </summary>
	[Serializable]
	public class DropboxIndexList
	{
		
		public List<int> elementVector = new List<int>();
		
		public DropboxIndexList()
		{
			Init();
		}
		
		public void Init()
		{
			elementVector.Clear();
		}
		
		public void CopyFrom(DropboxIndexList arg)
		{
			Init();
			foreach (var it in arg.elementVector) {
				
				// The temporary only carries the value across; ints are copied by assignment.
				var tempA = 0;
				tempA = it;
				elementVector.Add(tempA);
			}
		}
		
		/// <summary>
		/// Compares by index with ==, so [1, 2] and [2, 1] are unequal even though they hold the
		/// same indices.
		/// </summary>
		public bool Compare(DropboxIndexList arg)
		{
			if (elementVector.Count != arg.elementVector.Count) {
				return false;
			}
			
			bool bValue = true;
			int i = 0;
			for (i = 0; i < elementVector.Count; ++i) {
				int val1 = elementVector[i];
				int val2 = arg.elementVector[i];
				
				bValue &= val1 == val2;
			}
			return bValue;
		}
		
		/// <summary>
		/// Example: [4, 9] is written as 2, then 4, then 9.
		/// </summary>
		static public void Write(Packet packet, DropboxIndexList arg)
		{
			Protocol.Write(packet, arg.elementVector.Count);
			int i = 0;
			for (i = 0; i < arg.elementVector.Count; ++i) {
				int val = arg.elementVector[i];
				Protocol.Write(packet, val);
			}
		}
		
		/// <summary>
		/// Reads the count, then exactly that many ints. A count of zero leaves the list empty.
		/// </summary>
		static public void Read(Packet packet, ref DropboxIndexList arg)
		{
			int i = 0;
			int count = 0;
			arg.elementVector.Clear();
			Protocol.Read(packet, ref count);
			for (i = 0; i < count; ++i) {
				var tempA = 0;
				Protocol.Read(packet, ref tempA);
				arg.elementVector.Add(tempA);
			}
		}
	}

	#endregion
}
