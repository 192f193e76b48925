/*
 * Defines the network records of the WD_Struct protocol. Each class holds plain public fields,
 * resets them in Init, copies and compares them field by field, and moves them to and from a
 * ReaL.Packet through a pair of static Write and Read methods that must visit the fields in the
 * same order. Each class derived from ReaL.Protocol has a nested Factory whose static Init
 * registers it with ReaL.ProtocolBroker under "WD_Struct", and CreateInstance and factoryObject
 * depend on that registration having run. The List classes wrap a generic List and send it as an
 * int count followed by each element through the element type's static Write and Read. Composite
 * records such as BattleBunkerBuildingData nest a list or another struct and delegate to its
 * methods.
 */
using System;

namespace WD_Struct {
	[Serializable]
	public class PvPRankerUserInfo : ReaL.Protocol {
		/// <summary>
		/// Declaration order differs from wire order: Write and Read put m_szUserNick second, right
		/// after m_nRanking.
		/// </summary>
		public int m_nRanking;
		public short m_wLevel;
		public int m_nBattlePoint;
		/// <summary>
		/// Starts as String.Empty rather than null, and Init restores that value, so Write gets a
		/// non-null nickname unless a null is assigned or copied in.
		/// </summary>
		public System.String m_szUserNick = System.String.Empty;

		/// <summary>
		/// The constructor leaves fields at their declared defaults and does not call Init,
		/// although for this class both give the same values.
		/// </summary>
		public PvPRankerUserInfo() : base() {
		}

		/// <summary>
		/// Obtains the object through the registered factory's getProtocol instead of new.
		/// Factory.Init must have run first, because Instance returns null until then. The as cast
		/// yields null if getProtocol hands back some other type.
		/// </summary>
		public static PvPRankerUserInfo CreateInstance() {
			var obj = PvPRankerUserInfo.Factory.Instance().getProtocol() as PvPRankerUserInfo;
			return obj;
		}

		/// <summary>
		/// Unlike Factory.Create, this override writes "ProtocolCreate" to the console before
		/// returning a new instance.
		/// </summary>
		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new PvPRankerUserInfo();
		}

		/// <summary>
		/// Returns the same string as Factory.repository_id, so the record and its factory report
		/// one identity.
		/// </summary>
		public override string repository_id() {
			return "WD_Struct.PvPRankerUserInfo";
		}

		public override void Init() {
			PvPRankerUserInfo.Init(this);
		}

		/// <summary>
		/// Resets every field in place, and the static form allows a reset without the virtual
		/// call. The nickname goes back to String.Empty, not null.
		/// </summary>
		public static void Init(PvPRankerUserInfo self) {
			self.m_nRanking = 0;
			self.m_szUserNick = System.String.Empty;
			self.m_wLevel = 0;
			self.m_nBattlePoint = 0;
		}

		/// <summary>
		/// Returns the factory that Factory.Init stored, or null if Init has not been called.
		/// </summary>
		public override ReaL.ProtocolFactory factoryObject() {
			return PvPRankerUserInfo.Factory.Instance();
		}

		/// <summary>
		/// Copies each field. The nickname string reference is shared, which has no effect on the
		/// copy because strings are immutable. A null arg throws NullReferenceException.
		/// </summary>
		public void CopyFrom(PvPRankerUserInfo arg) {
			m_nRanking = arg.m_nRanking;
			m_szUserNick = arg.m_szUserNick;
			m_wLevel = arg.m_wLevel;
			m_nBattlePoint = arg.m_nBattlePoint;
		}

		/// <summary>
		/// Returns true only when all four fields are equal. The &amp;&amp; chain stops evaluating
		/// once a field differs. The nickname uses ordinal string equality through ==.
		/// </summary>
		public bool Compare(PvPRankerUserInfo arg) {
			var tf = true;
			tf = tf && m_nRanking == arg.m_nRanking;
			tf = tf && m_szUserNick == arg.m_szUserNick;
			tf = tf && m_wLevel == arg.m_wLevel;
			tf = tf && m_nBattlePoint == arg.m_nBattlePoint;
			return tf;
		}

		/// <summary>
		/// Writes the base Protocol part first through the ReaL.Protocol overload, then this type's
		/// fields through the static Write.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		/// <summary>
		/// Reads only the fields laid out by the static Write and fills this object in place. It
		/// does not read the base Protocol part that WritePacket writes first.
		/// </summary>
		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Each call picks the ReaL.Protocol.Write overload from the field's static type (int,
		/// string, short, int). Changing a field's type therefore changes what is put in the
		/// packet.
		/// </summary>
		public static void Write(ReaL.Packet packet, PvPRankerUserInfo arg) {
			ReaL.Protocol.Write(packet, arg.m_nRanking);
			ReaL.Protocol.Write(packet, arg.m_szUserNick);
			ReaL.Protocol.Write(packet, arg.m_wLevel);
			ReaL.Protocol.Write(packet, arg.m_nBattlePoint);
		}

		/// <summary>
		/// Must mirror Write field for field and type for type, because a reordering on one side
		/// only shifts every later value. arg is never reassigned, so the caller's object is filled
		/// in place.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref PvPRankerUserInfo arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nRanking);
			ReaL.Protocol.Read(packet, ref arg.m_szUserNick);
			ReaL.Protocol.Read(packet, ref arg.m_wLevel);
			ReaL.Protocol.Read(packet, ref arg.m_nBattlePoint);
		}

		/// <summary>
		/// Factory that ReaL.ProtocolBroker holds. Its Create returns a new PvPRankerUserInfo
		/// without any console output.
		/// </summary>
		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			/// <summary>
			/// Holds what registProtocolFactory returned, cast to Factory. It is null before Init
			/// runs, and also null if the broker returns some other type.
			/// </summary>
			public static Factory selfInstance = null;
			/// <summary>
			/// The new modifier hides the inherited Init, so this runs only when called as
			/// PvPRankerUserInfo.Factory.Init(), not through a ProtocolFactory reference. It
			/// registers under "WD_Struct" with 26, a value no other factory in this file passes.
			/// Calling it again hands the broker another Factory and overwrites selfInstance with
			/// the result.
			/// </summary>
			public static new void Init() {
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 26, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.PvPRankerUserInfo";
			}

			public override ReaL.Protocol Create() {
				return new PvPRankerUserInfo();
			}

		}
	}

	[Serializable]
	public class PvPRankerUserList {
		/// <summary>
		/// Public and directly mutable. Write sends entries in list order and Read appends them in
		/// packet order, so the order survives a round trip.
		/// </summary>
		public System.Collections.Generic.List<PvPRankerUserInfo> elementVector = new System.Collections.Generic.List<PvPRankerUserInfo>();

		/// <summary>
		/// Init clears a list that is already empty here, so the call has no effect at
		/// construction.
		/// </summary>
		public PvPRankerUserList() {
			Init();
		}

		public void Init() {
			elementVector.Clear();
		}

		/// <summary>
		/// Copies element by element: each source entry goes into a new PvPRankerUserInfo made with
		/// new, not through the factory. Init clears this list first, so calling a.CopyFrom(a)
		/// leaves a empty, because the loop then walks the cleared list.
		/// </summary>
		public void CopyFrom(PvPRankerUserList arg) {
			Init();
			foreach (var subArg in arg.elementVector)
			{
				var tmp = new PvPRankerUserInfo();
				tmp.CopyFrom(subArg);
				elementVector.Add(tmp);
			}
		}

		/// <summary>
		/// Order matters: [A, B] and [B, A] compare unequal unless A equals B. Lists of different
		/// counts return false before any element is examined, and two empty lists compare true.
		/// </summary>
		public bool Compare(PvPRankerUserList arg) {
			if (elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			var tf = true;
			for (var i = 0; i < elementVector.Count; ++i)
			{
				var src = elementVector[i];
				var dst = arg.elementVector[i];
				tf = tf && src.Compare(dst);
			}
			return tf;
		}

		/// <summary>
		/// Layout is an int count followed by each element's fields, with no per-element base part,
		/// because it calls the static Write rather than WritePacket. For example, two rankers give
		/// the count 2 followed by two four-field records.
		/// </summary>
		public static void Write(ReaL.Packet packet, PvPRankerUserList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for (var i = 0; i < arg.elementVector.Count; ++i)
			{
				var sarg = arg.elementVector[i];
				PvPRankerUserInfo.Write(packet, sarg);
			}
		}

		/// <summary>
		/// Replaces the contents: clears the list, reads an int count into sn, then appends that
		/// many new elements. A zero or negative count leaves the list empty because the loop never
		/// runs.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref PvPRankerUserList arg) {
			var i = 0;
			var sn = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref sn);
			for (i = 0; i < sn; ++i)
			{
				var sarg = new PvPRankerUserInfo();
				PvPRankerUserInfo.Read(packet, ref sarg);
				arg.elementVector.Add(sarg);
			}
		}
	}

}


namespace WD_Struct {
	[Serializable]
	public class BuffInfo : ReaL.Protocol {
		public int m_nBuffIndex;
		public float m_fRemainSec;

		public BuffInfo() : base() {
		}

		/// <summary>
		/// Takes the same factory path as PvPRankerUserInfo.CreateInstance and returns nothing
		/// usable until BuffInfo.Factory.Init has run.
		/// </summary>
		public static BuffInfo CreateInstance() {
			var obj = BuffInfo.Factory.Instance().getProtocol() as BuffInfo;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new BuffInfo();
		}

		public override string repository_id() {
			return "WD_Struct.BuffInfo";
		}

		public override void Init() {
			BuffInfo.Init(this);
		}

		/// <summary>
		/// Resets both fields. The literal 0 is converted to 0f for the float.
		/// </summary>
		public static void Init(BuffInfo self) {
			self.m_nBuffIndex = 0;
			self.m_fRemainSec = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BuffInfo.Factory.Instance();
		}

		public void CopyFrom(BuffInfo arg) {
			m_nBuffIndex = arg.m_nBuffIndex;
			m_fRemainSec = arg.m_fRemainSec;
		}

		/// <summary>
		/// Compares the float with ==, so the values must match exactly. A NaN in m_fRemainSec
		/// makes Compare return false even against its own copy.
		/// </summary>
		public bool Compare(BuffInfo arg) {
			var tf = true;
			tf = tf && m_nBuffIndex == arg.m_nBuffIndex;
			tf = tf && m_fRemainSec == arg.m_fRemainSec;
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes two values, the int index and then the float seconds. Read below takes them back
		/// in that order.
		/// </summary>
		public static void Write(ReaL.Packet packet, BuffInfo arg) {
			ReaL.Protocol.Write(packet, arg.m_nBuffIndex);
			ReaL.Protocol.Write(packet, arg.m_fRemainSec);
		}

		public static void Read(ReaL.Packet packet, ref BuffInfo arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nBuffIndex);
			ReaL.Protocol.Read(packet, ref arg.m_fRemainSec);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 27. Until this runs, factoryObject returns null
				// and CreateInstance throws.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 27, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.BuffInfo";
			}

			public override ReaL.Protocol Create() {
				return new BuffInfo();
			}

		}
	}

	[Serializable]
	public class ServerBuffInfo : ReaL.Protocol {
		public int m_nBuffIndex;
		public int m_nCompleteSec;
		/// <summary>
		/// Created together with the object. Init and CopyFrom work on this same TimeData through
		/// its methods rather than replacing it. Read passes it to TimeData.Read by ref.
		/// </summary>
		public TimeData m_kStartTime = new TimeData();

		public ServerBuffInfo() : base() {
		}

		public static ServerBuffInfo CreateInstance() {
			var obj = ServerBuffInfo.Factory.Instance().getProtocol() as ServerBuffInfo;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new ServerBuffInfo();
		}

		public override string repository_id() {
			return "WD_Struct.ServerBuffInfo";
		}

		public override void Init() {
			ServerBuffInfo.Init(this);
		}

		/// <summary>
		/// Resets the nested start time through TimeData.Init instead of allocating a new one, so
		/// references already held to m_kStartTime still point at this record's time.
		/// </summary>
		public static void Init(ServerBuffInfo self) {
			self.m_nBuffIndex = 0;
			self.m_nCompleteSec = 0;
			self.m_kStartTime.Init();
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return ServerBuffInfo.Factory.Instance();
		}

		/// <summary>
		/// The start time is copied through TimeData.CopyFrom into the existing object, not by
		/// assigning the reference.
		/// </summary>
		public void CopyFrom(ServerBuffInfo arg) {
			m_nBuffIndex = arg.m_nBuffIndex;
			m_nCompleteSec = arg.m_nCompleteSec;
			m_kStartTime.CopyFrom(arg.m_kStartTime);
		}

		/// <summary>
		/// The start time is checked last, and only when both ints already match, because of the
		/// &amp;&amp; chain.
		/// </summary>
		public bool Compare(ServerBuffInfo arg) {
			var tf = true;
			tf = tf && m_nBuffIndex == arg.m_nBuffIndex;
			tf = tf && m_nCompleteSec == arg.m_nCompleteSec;
			tf = tf && m_kStartTime.Compare(arg.m_kStartTime);
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes the nested time inline after the two ints through TimeData.Write, with no count
		/// or base part of its own.
		/// </summary>
		public static void Write(ReaL.Packet packet, ServerBuffInfo arg) {
			ReaL.Protocol.Write(packet, arg.m_nBuffIndex);
			ReaL.Protocol.Write(packet, arg.m_nCompleteSec);
			TimeData.Write(packet, arg.m_kStartTime);
		}

		/// <summary>
		/// TimeData.Read receives the field by ref. The two ints must be read first to stay aligned
		/// with Write.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref ServerBuffInfo arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nBuffIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nCompleteSec);
			TimeData.Read(packet, ref arg.m_kStartTime);
		}


		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 28.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 28, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.ServerBuffInfo";
			}

			public override ReaL.Protocol Create() {
				return new ServerBuffInfo();
			}
		}
	}
}


namespace WD_Struct {
	[Serializable]
	public class BunkerUnitInfo : ReaL.Protocol {
		public int m_nUnitIndex;
		/// <summary>
		/// A short, so it holds at most 32767 and goes through the short overload on the wire.
		/// </summary>
		public short m_nUnitCount;
		/// <summary>
		/// m_byLevel and m_byGrade are single bytes, each in the range 0 to 255.
		/// </summary>
		public byte m_byLevel;
		public byte m_byGrade;

		public BunkerUnitInfo() : base() {
		}

		public static BunkerUnitInfo CreateInstance() {
			var obj = BunkerUnitInfo.Factory.Instance().getProtocol() as BunkerUnitInfo;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new BunkerUnitInfo();
		}

		public override string repository_id() {
			return "WD_Struct.BunkerUnitInfo";
		}

		public override void Init() {
			BunkerUnitInfo.Init(this);
		}

		public static void Init(BunkerUnitInfo self) {
			self.m_nUnitIndex = 0;
			self.m_nUnitCount = 0;
			self.m_byLevel = 0;
			self.m_byGrade = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BunkerUnitInfo.Factory.Instance();
		}

		public void CopyFrom(BunkerUnitInfo arg) {
			m_nUnitIndex = arg.m_nUnitIndex;
			m_nUnitCount = arg.m_nUnitCount;
			m_byLevel = arg.m_byLevel;
			m_byGrade = arg.m_byGrade;
		}

		/// <summary>
		/// Returns true only when all four fields match. The check stops at the first field that
		/// differs.
		/// </summary>
		public bool Compare(BunkerUnitInfo arg) {
			var tf = true;
			tf = tf && m_nUnitIndex == arg.m_nUnitIndex;
			tf = tf && m_nUnitCount == arg.m_nUnitCount;
			tf = tf && m_byLevel == arg.m_byLevel;
			tf = tf && m_byGrade == arg.m_byGrade;
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes mixed widths in the order int, short, byte, byte. Read must use the same field
		/// types in the same order or every later value is misread.
		/// </summary>
		public static void Write(ReaL.Packet packet, BunkerUnitInfo arg) {
			ReaL.Protocol.Write(packet, arg.m_nUnitIndex);
			ReaL.Protocol.Write(packet, arg.m_nUnitCount);
			ReaL.Protocol.Write(packet, arg.m_byLevel);
			ReaL.Protocol.Write(packet, arg.m_byGrade);
		}

		public static void Read(ReaL.Packet packet, ref BunkerUnitInfo arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nUnitIndex);
			ReaL.Protocol.Read(packet, ref arg.m_nUnitCount);
			ReaL.Protocol.Read(packet, ref arg.m_byLevel);
			ReaL.Protocol.Read(packet, ref arg.m_byGrade);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 29.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 29, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.BunkerUnitInfo";
			}

			public override ReaL.Protocol Create() {
				return new BunkerUnitInfo();
			}

		}
	}

	[Serializable]
	public class BunkerUnitInfoList {
		public System.Collections.Generic.List<BunkerUnitInfo> elementVector = new System.Collections.Generic.List<BunkerUnitInfo>();

		public BunkerUnitInfoList() {
			Init();
		}

		public void Init() {
			elementVector.Clear();
		}

		/// <summary>
		/// Clears and appends in the same way as PvPRankerUserList.CopyFrom. The result owns new
		/// BunkerUnitInfo objects, so later edits to the source entries do not show here.
		/// </summary>
		public void CopyFrom(BunkerUnitInfoList arg) {
			Init();
			foreach (var subArg in arg.elementVector)
			{
				var tmp = new BunkerUnitInfo();
				tmp.CopyFrom(subArg);
				elementVector.Add(tmp);
			}
		}

		public bool Compare(BunkerUnitInfoList arg) {
			if (elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			var tf = true;
			for (var i = 0; i < elementVector.Count; ++i)
			{
				var src = elementVector[i];
				var dst = arg.elementVector[i];
				tf = tf && src.Compare(dst);
			}
			return tf;
		}

		/// <summary>
		/// Writes the count from List.Count as an int, then each unit. BattleBunkerBuildingData
		/// nests this list, so the count appears inline inside that record.
		/// </summary>
		public static void Write(ReaL.Packet packet, BunkerUnitInfoList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for (var i = 0; i < arg.elementVector.Count; ++i)
			{
				var sarg = arg.elementVector[i];
				BunkerUnitInfo.Write(packet, sarg);
			}
		}

		/// <summary>
		/// Clears first, so a count of 0 in the packet still discards any existing entries.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BunkerUnitInfoList arg) {
			var i = 0;
			var sn = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref sn);
			for (i = 0; i < sn; ++i)
			{
				var sarg = new BunkerUnitInfo();
				BunkerUnitInfo.Read(packet, ref sarg);
				arg.elementVector.Add(sarg);
			}
		}
	}

}


namespace WD_Struct {
	[Serializable]
	public class BattleBuildingData : ReaL.Protocol {
		public int m_nUniqueKey;
		public int m_nBuildingIdx;
		public byte m_byState;
		/// <summary>
		/// Created together with the object. Init and CopyFrom reuse it through NetFloatPos methods
		/// instead of replacing it.
		/// </summary>
		public NetFloatPos m_Pos = new NetFloatPos();

		public BattleBuildingData() : base() {
		}

		public static BattleBuildingData CreateInstance() {
			var obj = BattleBuildingData.Factory.Instance().getProtocol() as BattleBuildingData;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new BattleBuildingData();
		}

		public override string repository_id() {
			return "WD_Struct.BattleBuildingData";
		}

		public override void Init() {
			BattleBuildingData.Init(this);
		}

		public static void Init(BattleBuildingData self) {
			self.m_nUniqueKey = 0;
			self.m_nBuildingIdx = 0;
			self.m_byState = 0;
			// Resets the position in place through NetFloatPos.Init after the three scalars.
			self.m_Pos.Init();
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BattleBuildingData.Factory.Instance();
		}

		public void CopyFrom(BattleBuildingData arg) {
			m_nUniqueKey = arg.m_nUniqueKey;
			m_nBuildingIdx = arg.m_nBuildingIdx;
			m_byState = arg.m_byState;
			m_Pos.CopyFrom(arg.m_Pos);
		}

		/// <summary>
		/// The position is compared last, and only after the three scalar fields match.
		/// </summary>
		public bool Compare(BattleBuildingData arg) {
			var tf = true;
			tf = tf && m_nUniqueKey == arg.m_nUniqueKey;
			tf = tf && m_nBuildingIdx == arg.m_nBuildingIdx;
			tf = tf && m_byState == arg.m_byState;
			tf = tf && m_Pos.Compare(arg.m_Pos);
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes the unique key, the building index and the state byte, then the position through
		/// NetFloatPos.Write.
		/// </summary>
		public static void Write(ReaL.Packet packet, BattleBuildingData arg) {
			ReaL.Protocol.Write(packet, arg.m_nUniqueKey);
			ReaL.Protocol.Write(packet, arg.m_nBuildingIdx);
			ReaL.Protocol.Write(packet, arg.m_byState);
			NetFloatPos.Write(packet, arg.m_Pos);
		}

		/// <summary>
		/// NetFloatPos.Read gets the field by ref. The three scalars must be read first to match
		/// Write.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BattleBuildingData arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nUniqueKey);
			ReaL.Protocol.Read(packet, ref arg.m_nBuildingIdx);
			ReaL.Protocol.Read(packet, ref arg.m_byState);
			NetFloatPos.Read(packet, ref arg.m_Pos);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 30.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 30, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.BattleBuildingData";
			}

			public override ReaL.Protocol Create() {
				return new BattleBuildingData();
			}

		}
	}

}


namespace WD_Struct {
	[Serializable]
	public class BattleBunkerBuildingData : ReaL.Protocol {
		public int m_nUniqueKey;
		/// <summary>
		/// Nested list owned by this record. Init clears it in place, and CopyFrom refills it with
		/// new element objects.
		/// </summary>
		public BunkerUnitInfoList m_BunkerUnits = new BunkerUnitInfoList();

		public BattleBunkerBuildingData() : base() {
		}

		public static BattleBunkerBuildingData CreateInstance() {
			var obj = BattleBunkerBuildingData.Factory.Instance().getProtocol() as BattleBunkerBuildingData;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new BattleBunkerBuildingData();
		}

		public override string repository_id() {
			return "WD_Struct.BattleBunkerBuildingData";
		}

		public override void Init() {
			BattleBunkerBuildingData.Init(this);
		}

		public static void Init(BattleBunkerBuildingData self) {
			self.m_nUniqueKey = 0;
			self.m_BunkerUnits.Init();
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BattleBunkerBuildingData.Factory.Instance();
		}

		/// <summary>
		/// Copies the key, then copies the unit list through BunkerUnitInfoList.CopyFrom, which
		/// clears before appending.
		/// </summary>
		public void CopyFrom(BattleBunkerBuildingData arg) {
			m_nUniqueKey = arg.m_nUniqueKey;
			m_BunkerUnits.CopyFrom(arg.m_BunkerUnits);
		}

		/// <summary>
		/// Returns false when the keys differ, without comparing units. Otherwise the result is the
		/// list comparison, which depends on both count and order.
		/// </summary>
		public bool Compare(BattleBunkerBuildingData arg) {
			var tf = true;
			tf = tf && m_nUniqueKey == arg.m_nUniqueKey;
			tf = tf && m_BunkerUnits.Compare(arg.m_BunkerUnits);
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// For example, key 7 with three units writes 7, then the count 3, then three
		/// int-short-byte-byte records.
		/// </summary>
		public static void Write(ReaL.Packet packet, BattleBunkerBuildingData arg) {
			ReaL.Protocol.Write(packet, arg.m_nUniqueKey);
			BunkerUnitInfoList.Write(packet, arg.m_BunkerUnits);
		}

		/// <summary>
		/// BunkerUnitInfoList.Read clears m_BunkerUnits before filling it, so reading into a reused
		/// object does not mix in old units.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BattleBunkerBuildingData arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nUniqueKey);
			BunkerUnitInfoList.Read(packet, ref arg.m_BunkerUnits);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 31.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 31, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.BattleBunkerBuildingData";
			}

			public override ReaL.Protocol Create() {
				return new BattleBunkerBuildingData();
			}

		}
	}

	[Serializable]
	public class BattleBunkerBuildingList {
		public System.Collections.Generic.List<BattleBunkerBuildingData> elementVector = new System.Collections.Generic.List<BattleBunkerBuildingData>();

		public BattleBunkerBuildingList() {
			Init();
		}

		public void Init() {
			elementVector.Clear();
		}

		/// <summary>
		/// Copies each bunker building into a new BattleBunkerBuildingData, whose CopyFrom in turn
		/// copies its unit list into new objects. The copy therefore shares no element objects at
		/// either level.
		/// </summary>
		public void CopyFrom(BattleBunkerBuildingList arg) {
			Init();
			foreach (var subArg in arg.elementVector)
			{
				var tmp = new BattleBunkerBuildingData();
				tmp.CopyFrom(subArg);
				elementVector.Add(tmp);
			}
		}

		/// <summary>
		/// Compares the counts, then each building by position. Each building comparison also
		/// compares its unit list.
		/// </summary>
		public bool Compare(BattleBunkerBuildingList arg) {
			if (elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			var tf = true;
			for (var i = 0; i < elementVector.Count; ++i)
			{
				var src = elementVector[i];
				var dst = arg.elementVector[i];
				tf = tf && src.Compare(dst);
			}
			return tf;
		}

		/// <summary>
		/// The layout has two levels: the building count, then for each building its key, its own
		/// unit count and its units.
		/// </summary>
		public static void Write(ReaL.Packet packet, BattleBunkerBuildingList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for (var i = 0; i < arg.elementVector.Count; ++i)
			{
				var sarg = arg.elementVector[i];
				BattleBunkerBuildingData.Write(packet, sarg);
			}
		}

		/// <summary>
		/// Each element's Read calls BunkerUnitInfoList.Read, which reads its own count. An inner
		/// count of 0 gives a building with no units.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BattleBunkerBuildingList arg) {
			var i = 0;
			var sn = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref sn);
			for (i = 0; i < sn; ++i)
			{
				var sarg = new BattleBunkerBuildingData();
				BattleBunkerBuildingData.Read(packet, ref sarg);
				arg.elementVector.Add(sarg);
			}
		}
	}

}


namespace WD_Struct {
	[Serializable]
	public class BattleResourceBuildingData : ReaL.Protocol {
		public int m_nUniqueKey;
		/// <summary>
		/// A single byte, so its values range from 0 to 255. It is sent between the key and the two
		/// amounts.
		/// </summary>
		public byte m_byBDType;
		public int m_nResourceAmount;
		public int m_nMaxResourceAmount;

		public BattleResourceBuildingData() : base() {
		}

		public static BattleResourceBuildingData CreateInstance() {
			var obj = BattleResourceBuildingData.Factory.Instance().getProtocol() as BattleResourceBuildingData;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new BattleResourceBuildingData();
		}

		public override string repository_id() {
			return "WD_Struct.BattleResourceBuildingData";
		}

		public override void Init() {
			BattleResourceBuildingData.Init(this);
		}

		/// <summary>
		/// Resets all four fields to 0.
		/// </summary>
		public static void Init(BattleResourceBuildingData self) {
			self.m_nUniqueKey = 0;
			self.m_byBDType = 0;
			self.m_nResourceAmount = 0;
			self.m_nMaxResourceAmount = 0;
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BattleResourceBuildingData.Factory.Instance();
		}

		public void CopyFrom(BattleResourceBuildingData arg) {
			m_nUniqueKey = arg.m_nUniqueKey;
			m_byBDType = arg.m_byBDType;
			m_nResourceAmount = arg.m_nResourceAmount;
			m_nMaxResourceAmount = arg.m_nMaxResourceAmount;
		}

		/// <summary>
		/// Returns true only when key, type byte and both amounts all match.
		/// </summary>
		public bool Compare(BattleResourceBuildingData arg) {
			var tf = true;
			tf = tf && m_nUniqueKey == arg.m_nUniqueKey;
			tf = tf && m_byBDType == arg.m_byBDType;
			tf = tf && m_nResourceAmount == arg.m_nResourceAmount;
			tf = tf && m_nMaxResourceAmount == arg.m_nMaxResourceAmount;
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes the key, the type byte, the amount and the max amount, in that order. Nothing
		/// here checks that the amount stays at or below the max.
		/// </summary>
		public static void Write(ReaL.Packet packet, BattleResourceBuildingData arg) {
			ReaL.Protocol.Write(packet, arg.m_nUniqueKey);
			ReaL.Protocol.Write(packet, arg.m_byBDType);
			ReaL.Protocol.Write(packet, arg.m_nResourceAmount);
			ReaL.Protocol.Write(packet, arg.m_nMaxResourceAmount);
		}

		/// <summary>
		/// Reads the fields back in the order Write used. The byte must be read with the byte
		/// overload to keep the ints after it aligned.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BattleResourceBuildingData arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nUniqueKey);
			ReaL.Protocol.Read(packet, ref arg.m_byBDType);
			ReaL.Protocol.Read(packet, ref arg.m_nResourceAmount);
			ReaL.Protocol.Read(packet, ref arg.m_nMaxResourceAmount);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 32.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 32, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.BattleResourceBuildingData";
			}

			public override ReaL.Protocol Create() {
				return new BattleResourceBuildingData();
			}

		}
	}

	[Serializable]
	public class BattleResouceBuildingList {
		/// <summary>
		/// Holds BattleResourceBuildingData records in the same count-prefixed layout as the other
		/// list classes.
		/// </summary>
		public System.Collections.Generic.List<BattleResourceBuildingData> elementVector = new System.Collections.Generic.List<BattleResourceBuildingData>();

		public BattleResouceBuildingList() {
			Init();
		}

		public void Init() {
			elementVector.Clear();
		}

		/// <summary>
		/// Clears this list, then appends a new copy of each source record. Passing the same list
		/// as arg leaves it empty.
		/// </summary>
		public void CopyFrom(BattleResouceBuildingList arg) {
			Init();
			foreach (var subArg in arg.elementVector)
			{
				var tmp = new BattleResourceBuildingData();
				tmp.CopyFrom(subArg);
				elementVector.Add(tmp);
			}
		}

		/// <summary>
		/// Returns false on a count mismatch. Otherwise it compares each record with the one at the
		/// same index.
		/// </summary>
		public bool Compare(BattleResouceBuildingList arg) {
			if (elementVector.Count != arg.elementVector.Count)
			{
				return false;
			}
			var tf = true;
			for (var i = 0; i < elementVector.Count; ++i)
			{
				var src = elementVector[i];
				var dst = arg.elementVector[i];
				tf = tf && src.Compare(dst);
			}
			return tf;
		}

		/// <summary>
		/// Writes an int count followed by each record's four fields. For example, an empty list
		/// writes only the count 0.
		/// </summary>
		public static void Write(ReaL.Packet packet, BattleResouceBuildingList arg) {
			ReaL.Protocol.Write(packet, arg.elementVector.Count);
			for (var i = 0; i < arg.elementVector.Count; ++i)
			{
				var sarg = arg.elementVector[i];
				BattleResourceBuildingData.Write(packet, sarg);
			}
		}

		/// <summary>
		/// Clears, reads the count, then appends that many new records. A count of 0 or less leaves
		/// the list empty.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BattleResouceBuildingList arg) {
			var i = 0;
			var sn = 0;
			arg.elementVector.Clear();
			ReaL.Protocol.Read(packet, ref sn);
			for (i = 0; i < sn; ++i)
			{
				var sarg = new BattleResourceBuildingData();
				BattleResourceBuildingData.Read(packet, ref sarg);
				arg.elementVector.Add(sarg);
			}
		}
	}

}


namespace WD_Struct {
	[Serializable]
	public class BuildingMoveData : ReaL.Protocol {
		/// <summary>
		/// A long rather than the int keys used by the battle records, so Write and Read use the
		/// long overloads of ReaL.Protocol.
		/// </summary>
		public long m_nBDIdentity;
		public NetFloatPos m_kPos = new NetFloatPos();

		public BuildingMoveData() : base() {
		}

		public static BuildingMoveData CreateInstance() {
			var obj = BuildingMoveData.Factory.Instance().getProtocol() as BuildingMoveData;
			return obj;
		}

		public override ReaL.Protocol Create() {
			Console.Write("ProtocolCreate");
			return new BuildingMoveData();
		}

		public override string repository_id() {
			return "WD_Struct.BuildingMoveData";
		}

		public override void Init() {
			BuildingMoveData.Init(this);
		}

		/// <summary>
		/// Resets the identity to 0 and the position in place through NetFloatPos.Init.
		/// </summary>
		public static void Init(BuildingMoveData self) {
			self.m_nBDIdentity = 0;
			self.m_kPos.Init();
		}

		public override ReaL.ProtocolFactory factoryObject() {
			return BuildingMoveData.Factory.Instance();
		}

		/// <summary>
		/// Copies the identity, then the position through NetFloatPos.CopyFrom into the existing
		/// object.
		/// </summary>
		public void CopyFrom(BuildingMoveData arg) {
			m_nBDIdentity = arg.m_nBDIdentity;
			m_kPos.CopyFrom(arg.m_kPos);
		}

		/// <summary>
		/// The position is compared only when the identities already match.
		/// </summary>
		public bool Compare(BuildingMoveData arg) {
			var tf = true;
			tf = tf && m_nBDIdentity == arg.m_nBDIdentity;
			tf = tf && m_kPos.Compare(arg.m_kPos);
			return tf;
		}

		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
			Write(packet, this);
		}

		public override void ReadPacket(ReaL.Packet packet) {
			var arg = this;
			Read(packet, ref arg);
		}

		/// <summary>
		/// Writes the long identity first, then the position through NetFloatPos.Write.
		/// </summary>
		public static void Write(ReaL.Packet packet, BuildingMoveData arg) {
			ReaL.Protocol.Write(packet, arg.m_nBDIdentity);
			NetFloatPos.Write(packet, arg.m_kPos);
		}

		/// <summary>
		/// Reads the identity with the long overload before the position. Reading it as an int
		/// would misalign the position values that follow.
		/// </summary>
		public static void Read(ReaL.Packet packet, ref BuildingMoveData arg) {
			ReaL.Protocol.Read(packet, ref arg.m_nBDIdentity);
			NetFloatPos.Read(packet, ref arg.m_kPos);
		}

		public class Factory : ReaL.ProtocolFactory {
			public static System.Int64 count = 0;
			public Factory() : base() {
			}

			public static Factory selfInstance = null;
			public static new void Init() {
				// Registers under "WD_Struct" with 33. Like the other factories, it must run
				// before BuildingMoveData.CreateInstance is called.
				selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Struct", 33, new Factory()) as Factory;
			}

			public static Factory Instance() {
				return selfInstance;
			}

			public override string repository_id() {
				return "WD_Struct.BuildingMoveData";
			}

			public override ReaL.Protocol Create() {
				return new BuildingMoveData();
			}

		}
	}

}
