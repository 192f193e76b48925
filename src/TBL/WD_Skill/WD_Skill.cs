/*
 * Holds three skill tables (range, damage and defence), each keyed by SkillIndex. ExcelLoad fills
 * a table from one spreadsheet sheet, and WriteFile writes it out as a sequence of packets. Each
 * table class keeps a static list in load order and a static map from SkillIndex to row, and both
 * are filled through Add. The nested Values type is a ReaL.Protocol record whose static Write and
 * Read move the fields in one fixed order. Its Factory must be registered through Init before
 * factoryObject returns anything but null.
 */
namespace TBL.WD_Skill {
	using System;
	using System.IO;
	using System.Collections.Generic;
	using UnityEngine;

	using ReaL;

	/// <summary>
	/// class SkillRange.
	/// </summary>
	public class SkillRange {

		/// <summary>
		/// Write and Read handle these fields by position, so a new field must go at the same spot
		/// in Init, CopyFrom, Compare, Write, Read and ExcelLoad.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol {
			
			/// <summary>
			/// SkillIndex is the key for map and for the duplicate check in ExcelLoad.
			/// </summary>
			public int SkillIndex; // 스킬 인덱스
			public String UsableType = string.Empty; // 스킬 발동 대상
			public String TargetType = string.Empty; // 스킬 영향 대상
			/// <summary>
			/// Byte fields such as IncludeSelf and UseStanding are parsed with Convert.ToByte, so a
			/// sheet cell outside 0 to 255 throws an OverflowException during load.
			/// </summary>
			public byte IncludeSelf; // 영향 대상에 자신 포함
			public String TargetEntityIndexes = string.Empty; // 영향 대상 레이스 제한
			public String SkillAreaType = string.Empty; // 스킬 범위
			public float Distance; // 스킬 사정거리
			public float HitArea; // 피격 범위(범위내의 모든 적에게 데미지)
			public short TargetCount; // 지속 스킬 타격 수
			public byte UseStanding; // 스킬 시전시 이동제한

			public Values() {
			}

			/// <summary>
			/// The new instance holds the field initialiser values, which are the same ones Init
			/// sets.
			/// </summary>
			public override Protocol Create() {
				return new Values();
			}

			/// <summary>
			/// The factory's repository_id returns the same string, which pairs the record with its
			/// factory.
			/// </summary>
			public override string repository_id() {
				return @"TBL.WD_Skill.SkillRange";
			}

			public override void Init() {
				Init( this );
			}

			/// <summary>
			/// Init restores exactly the field initialiser values, so a reused instance reads like
			/// a freshly constructed one.
			/// </summary>
			public static void Init( Values self ) {
				self.SkillIndex = 0;
				self.UsableType = string.Empty;
				self.TargetType = string.Empty;
				self.IncludeSelf = 0;
				self.TargetEntityIndexes = string.Empty;
				self.SkillAreaType = string.Empty;
				self.Distance = 0;
				self.HitArea = 0;
				self.TargetCount = 0;
				self.UseStanding = 0;
			}

			/// <summary>
			/// This returns null until Factory.Init has run.
			/// </summary>
			public override ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			/// <summary>
			/// Each field is assigned directly, and a null arg throws NullReferenceException.
			/// </summary>
			public void CopyFrom( Values arg ) {
				SkillIndex = arg.SkillIndex;
				UsableType = arg.UsableType;
				TargetType = arg.TargetType;
				IncludeSelf = arg.IncludeSelf;
				TargetEntityIndexes = arg.TargetEntityIndexes;
				SkillAreaType = arg.SkillAreaType;
				Distance = arg.Distance;
				HitArea = arg.HitArea;
				TargetCount = arg.TargetCount;
				UseStanding = arg.UseStanding;
			}

			/// <summary>
			/// Using &amp;= checks every field instead of stopping at the first mismatch, and the
			/// result is true only when all ten match. Floats compare with exact ==, so 0.1 and a
			/// computed 0.10000001 differ, while strings compare by content.
			/// </summary>
			public bool Compare( Values arg ) {
				bool valid = true;
				valid &= SkillIndex == arg.SkillIndex;
				valid &= UsableType == arg.UsableType;
				valid &= TargetType == arg.TargetType;
				valid &= IncludeSelf == arg.IncludeSelf;
				valid &= TargetEntityIndexes == arg.TargetEntityIndexes;
				valid &= SkillAreaType == arg.SkillAreaType;
				valid &= Distance == arg.Distance;
				valid &= HitArea == arg.HitArea;
				valid &= TargetCount == arg.TargetCount;
				valid &= UseStanding == arg.UseStanding;
				return valid;
			}

			/// <summary>
			/// The Protocol base part is written first, then the fields through the static Write.
			/// </summary>
			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}

			/// <summary>
			/// A class instance's this cannot be passed by ref, so a local copy of the reference is
			/// passed instead, and Read fills this same instance's fields.
			/// </summary>
			public override void ReadPacket( Packet packet ) {
				Values temp = this;
				Read( packet, ref temp );
			}

			/// <summary>
			/// This order is the packet order. Read must list the fields identically, or every
			/// value after the first difference lands in the wrong field.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Protocol.Write( packet, arg.SkillIndex );
				Protocol.Write( packet, arg.UsableType );
				Protocol.Write( packet, arg.TargetType );
				Protocol.Write( packet, arg.IncludeSelf );
				Protocol.Write( packet, arg.TargetEntityIndexes );
				Protocol.Write( packet, arg.SkillAreaType );
				Protocol.Write( packet, arg.Distance );
				Protocol.Write( packet, arg.HitArea );
				Protocol.Write( packet, arg.TargetCount );
				Protocol.Write( packet, arg.UseStanding );
			}

			public static void Read( Packet packet, ref Values arg ) {
				Protocol.Read( packet, ref arg.SkillIndex );
				Protocol.Read( packet, ref arg.UsableType );
				Protocol.Read( packet, ref arg.TargetType );
				Protocol.Read( packet, ref arg.IncludeSelf );
				Protocol.Read( packet, ref arg.TargetEntityIndexes );
				Protocol.Read( packet, ref arg.SkillAreaType );
				Protocol.Read( packet, ref arg.Distance );
				Protocol.Read( packet, ref arg.HitArea );
				Protocol.Read( packet, ref arg.TargetCount );
				Protocol.Read( packet, ref arg.UseStanding );
			}

			public class Factory : ProtocolFactory {
				public static Factory selfInstance = null;

				/// <summary>
				/// Registers under "WD_Skill" with id 2. Later calls return early, so the first
				/// registered factory stays.
				/// </summary>
				public static void Init() {
					if ( selfInstance != null ) return;
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Skill", 2, new Factory());
				}

				public static Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return @"TBL.WD_Skill.SkillRange";
				}

				public override Protocol Create() {
					return new Values();
				}
			}

		}
		// --

		public static List<Values> list = new List<Values>();
		/// <summary>
		/// This is a lookup from SkillIndex to row, filled only through Add.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// The map indexer overwrites instead of throwing. Two rows with the same key both stay in
		/// list, but map keeps only the later one.
		/// </summary>
		public static void Add( Values item ) {
			list.Add( item );
			map[item.SkillIndex] = item;
		}

		/// <summary>
		/// Opens the workbook, reads the SkillRange sheet for the given language, and adds one
		/// Values per data row after emptying list. Any exception inside, including the duplicate
		/// check, is rethrown as a new Exception that carries the sheet name, a row number and a
		/// column letter.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;

			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open( path );
				
				
				string[,] contents = importer.GetSheet("SkillRange", language);

				list.Clear();
				// Reading starts at index 4, so the first four sheet rows never become records.
				for(row = 4; row < contents.GetLength(0); ++row) {

					Values temp = new Values();
					// ToUpper makes the check case-insensitive, so "eof" also ends the loop, as
					// does an empty first cell. Rows after either one are not read.
					if(contents[row, 0].ToUpper() == "EOF" || contents[row, 0].Length == 0) break; // may be it is end of sheet.
					if(contents[row, 0][0] == '#') continue; // The row where the first cell starts with '#' is ignored.
					// Column 1 is never read. SkillIndex comes from column 0 and the other fields
					// from columns 2 to 10, and a non-numeric index raises FormatException, which
					// the catch below wraps.
					temp.SkillIndex = System.Convert.ToInt32(contents[row, 0]); ++col; // SkillIndex|스킬 인덱스
					
					temp.UsableType = System.Convert.ToString(contents[row, 2]); ++col; // UsableType|스킬 발동 대상
					
					temp.TargetType = System.Convert.ToString(contents[row, 3]); ++col; // TargetType|스킬 영향 대상
					
					temp.IncludeSelf = System.Convert.ToByte(contents[row, 4]); ++col; // IncludeSelf|영향 대상에 자신 포함
					
					temp.TargetEntityIndexes = System.Convert.ToString(contents[row, 5]); ++col; // TargetEntityIndexes|영향 대상 레이스 제한
					
					temp.SkillAreaType = System.Convert.ToString(contents[row, 6]); ++col; // SkillAreaType|스킬 범위
					
					// Convert.ToSingle parses with the current culture, so the decimal separator
					// in Distance and HitArea cells must match it.
					temp.Distance = System.Convert.ToSingle(contents[row, 7]); ++col; // Distance|스킬 사정거리
					
					temp.HitArea = System.Convert.ToSingle(contents[row, 8]); ++col; // HitArea|피격 범위(범위내의 모든 적에게 데미지)
					
					temp.TargetCount = System.Convert.ToInt16(contents[row, 9]); ++col; // TargetCount|지속 스킬 타격 수
					
					temp.UseStanding = System.Convert.ToByte(contents[row, 10]); ++col; // UseStanding|스킬 시전시 이동제한
					

					// Scans the rows loaded so far. A repeated SkillIndex aborts the whole load,
					// and the catch rewraps the error.
					foreach (Values item in list) {
						if (item.SkillIndex == temp.SkillIndex) {
							throw new System.Exception("SkillRange.SkillIndex:" + item.SkillIndex.ToString() + ") Duplicated!!");
						}
					}

					Add( temp );
				}
			}
			catch(System.Exception e) {
				// row + 1 turns the zero-based index into a one-based number, so index 4 prints as
				// row 5. col is added to 65, the character code of 'A', so a col of 2 prints as
				// 'C'.
				throw new System.Exception(" convert failure : excel(WD_Skill).sheet(SkillRange) row:" + (row + 1) + " col:" + System.Convert.ToChar(col + 65) + "\n" + e.ToString());
			}

			importer.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map) {

		}

		/// <summary>
		/// One Packet is reused for every row: it is cleared, filled by WritePacket, marked valid,
		/// and its first getPacketSize() bytes are written to stream. Rows go out in list order,
		/// and an empty list writes nothing.
		/// </summary>
		public static void WriteFile( Stream stream ) {
			Packet packet = new Packet();
			foreach(Values item in list ) {
				packet.clear();
				item.WritePacket( packet );
				packet.setValidPacket( true );

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

	/// <summary>
	/// class SkillDamage.
	/// </summary>
	public class SkillDamage {

		/// <summary>
		/// Holds one SkillDamage row. Its int fields reject fractional cells such as 1.5 at load
		/// time, while its float fields accept them.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol {
			
			public int SkillIndex; // 스킬 인덱스
			public int APAmount; // 공격력 가산
			public float APRate; // 공격력 배율
			public int FixedAPAmount; // 공격력 연동 고정 피해량
			public float CurHPRateAP; // 현재 HP 계수
			public float MaxHPRateAP; // 최대 HP 계수
			public int RageAmount; // 분노 가산
			public float RageRate; // 분노 배율
			public byte ClearDebuff; // 둔화 해제
			public byte NoneDamage; // 다단히트(Hit = HitCount+1, 특정 수치만 피격)
			public float MaximizeDmg; // HP MAX 고정데미지

			public Values() {
			}

			public override Protocol Create() {
				return new Values();
			}

			public override string repository_id() {
				return @"TBL.WD_Skill.SkillDamage";
			}

			public override void Init() {
				Init( this );
			}

			public static void Init( Values self ) {
				self.SkillIndex = 0;
				self.APAmount = 0;
				self.APRate = 0;
				self.FixedAPAmount = 0;
				self.CurHPRateAP = 0;
				self.MaxHPRateAP = 0;
				self.RageAmount = 0;
				self.RageRate = 0;
				self.ClearDebuff = 0;
				self.NoneDamage = 0;
				self.MaximizeDmg = 0;
			}

			public override ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			public void CopyFrom( Values arg ) {
				SkillIndex = arg.SkillIndex;
				APAmount = arg.APAmount;
				APRate = arg.APRate;
				FixedAPAmount = arg.FixedAPAmount;
				CurHPRateAP = arg.CurHPRateAP;
				MaxHPRateAP = arg.MaxHPRateAP;
				RageAmount = arg.RageAmount;
				RageRate = arg.RageRate;
				ClearDebuff = arg.ClearDebuff;
				NoneDamage = arg.NoneDamage;
				MaximizeDmg = arg.MaximizeDmg;
			}

			/// <summary>
			/// Compares all eleven fields without short-circuiting, and floats must match exactly
			/// for the result to be true.
			/// </summary>
			public bool Compare( Values arg ) {
				bool valid = true;
				valid &= SkillIndex == arg.SkillIndex;
				valid &= APAmount == arg.APAmount;
				valid &= APRate == arg.APRate;
				valid &= FixedAPAmount == arg.FixedAPAmount;
				valid &= CurHPRateAP == arg.CurHPRateAP;
				valid &= MaxHPRateAP == arg.MaxHPRateAP;
				valid &= RageAmount == arg.RageAmount;
				valid &= RageRate == arg.RageRate;
				valid &= ClearDebuff == arg.ClearDebuff;
				valid &= NoneDamage == arg.NoneDamage;
				valid &= MaximizeDmg == arg.MaximizeDmg;
				return valid;
			}

			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}

			/// <summary>
			/// Passes a copy of the this reference, since this cannot be passed by ref, and the
			/// fields are filled in place.
			/// </summary>
			public override void ReadPacket( Packet packet ) {
				Values temp = this;
				Read( packet, ref temp );
			}

			/// <summary>
			/// Read must mirror this order field for field, or the values after the first
			/// difference end up in the wrong fields.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Protocol.Write( packet, arg.SkillIndex );
				Protocol.Write( packet, arg.APAmount );
				Protocol.Write( packet, arg.APRate );
				Protocol.Write( packet, arg.FixedAPAmount );
				Protocol.Write( packet, arg.CurHPRateAP );
				Protocol.Write( packet, arg.MaxHPRateAP );
				Protocol.Write( packet, arg.RageAmount );
				Protocol.Write( packet, arg.RageRate );
				Protocol.Write( packet, arg.ClearDebuff );
				Protocol.Write( packet, arg.NoneDamage );
				Protocol.Write( packet, arg.MaximizeDmg );
			}

			public static void Read( Packet packet, ref Values arg ) {
				Protocol.Read( packet, ref arg.SkillIndex );
				Protocol.Read( packet, ref arg.APAmount );
				Protocol.Read( packet, ref arg.APRate );
				Protocol.Read( packet, ref arg.FixedAPAmount );
				Protocol.Read( packet, ref arg.CurHPRateAP );
				Protocol.Read( packet, ref arg.MaxHPRateAP );
				Protocol.Read( packet, ref arg.RageAmount );
				Protocol.Read( packet, ref arg.RageRate );
				Protocol.Read( packet, ref arg.ClearDebuff );
				Protocol.Read( packet, ref arg.NoneDamage );
				Protocol.Read( packet, ref arg.MaximizeDmg );
			}

			public class Factory : ProtocolFactory {
				public static Factory selfInstance = null;

				public static void Init() {
					if ( selfInstance != null ) return;
					// Registers under "WD_Skill" with id 3 the first time it is called, and later
					// calls leave that factory in place.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Skill", 3, new Factory());
				}

				public static Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return @"TBL.WD_Skill.SkillDamage";
				}

				public override Protocol Create() {
					return new Values();
				}
			}

		}
		// --

		public static List<Values> list = new List<Values>();
		/// <summary>
		/// This is filled only through Add, where a repeated key replaces the earlier entry.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		public static void Add( Values item ) {
			list.Add( item );
			map[item.SkillIndex] = item;
		}

		/// <summary>
		/// Same loading steps as SkillRange.ExcelLoad, but from the SkillDamage sheet, reading
		/// column 0 and columns 2 to 11.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;

			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open( path );
				
				
				string[,] contents = importer.GetSheet("SkillDamage", language);

				list.Clear();
				for(row = 4; row < contents.GetLength(0); ++row) {

					Values temp = new Values();
					if(contents[row, 0].ToUpper() == "EOF" || contents[row, 0].Length == 0) break; // may be it is end of sheet.
					if(contents[row, 0][0] == '#') continue; // The row where the first cell starts with '#' is ignored.
					// An empty cell in any numeric column makes Convert throw FormatException,
					// which stops the whole load with this row reported.
					temp.SkillIndex = System.Convert.ToInt32(contents[row, 0]); ++col; // SkillIndex|스킬 인덱스
					
					temp.APAmount = System.Convert.ToInt32(contents[row, 2]); ++col; // APAmount|공격력 가산
					
					temp.APRate = System.Convert.ToSingle(contents[row, 3]); ++col; // APRate|공격력 배율
					
					temp.FixedAPAmount = System.Convert.ToInt32(contents[row, 4]); ++col; // FixedAPAmount|공격력 연동 고정 피해량
					
					temp.CurHPRateAP = System.Convert.ToSingle(contents[row, 5]); ++col; // CurHPRateAP|현재 HP 계수
					
					temp.MaxHPRateAP = System.Convert.ToSingle(contents[row, 6]); ++col; // MaxHPRateAP|최대 HP 계수
					
					temp.RageAmount = System.Convert.ToInt32(contents[row, 7]); ++col; // RageAmount|분노 가산
					
					temp.RageRate = System.Convert.ToSingle(contents[row, 8]); ++col; // RageRate|분노 배율
					
					// ClearDebuff and NoneDamage go through Convert.ToByte, so their cells must
					// hold whole numbers from 0 to 255.
					temp.ClearDebuff = System.Convert.ToByte(contents[row, 9]); ++col; // ClearDebuff|둔화 해제
					
					temp.NoneDamage = System.Convert.ToByte(contents[row, 10]); ++col; // NoneDamage|다단히트(Hit = HitCount+1, 특정 수치만 피격)
					
					temp.MaximizeDmg = System.Convert.ToSingle(contents[row, 11]); ++col; // MaximizeDmg|HP MAX 고정데미지
					

					// A repeated SkillIndex throws here, and the catch below wraps that error
					// together with the current row.
					foreach (Values item in list) {
						if (item.SkillIndex == temp.SkillIndex) {
							throw new System.Exception("SkillDamage.SkillIndex:" + item.SkillIndex.ToString() + ") Duplicated!!");
						}
					}

					Add( temp );
				}
			}
			catch(System.Exception e) {
				// The row is printed one-based, and the letter is 65 ('A') plus col, so a col of 3
				// gives 'D'.
				throw new System.Exception(" convert failure : excel(WD_Skill).sheet(SkillDamage) row:" + (row + 1) + " col:" + System.Convert.ToChar(col + 65) + "\n" + e.ToString());
			}

			importer.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map) {

		}

		/// <summary>
		/// Writes each row as its own packet through one cleared and reused Packet, in list order.
		/// </summary>
		public static void WriteFile( Stream stream ) {
			Packet packet = new Packet();
			foreach(Values item in list ) {
				packet.clear();
				item.WritePacket( packet );
				packet.setValidPacket( true );

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

	/// <summary>
	/// class SkillDefence.
	/// </summary>
	public class SkillDefence {

		/// <summary>
		/// Apart from SkillIndex, this record holds only strings. Convert.ToString on a string
		/// returns it unchanged, so prefab cells are stored as typed.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol {
			
			public int SkillIndex; // 스킬 인덱스
			public String PrefabPath = string.Empty; // 생성 경로
			public String PrefabName = string.Empty; // 생성 이름

			public Values() {
			}

			public override Protocol Create() {
				return new Values();
			}

			public override string repository_id() {
				return @"TBL.WD_Skill.SkillDefence";
			}

			public override void Init() {
				Init( this );
			}

			public static void Init( Values self ) {
				self.SkillIndex = 0;
				self.PrefabPath = string.Empty;
				self.PrefabName = string.Empty;
			}

			public override ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			public void CopyFrom( Values arg ) {
				SkillIndex = arg.SkillIndex;
				PrefabPath = arg.PrefabPath;
				PrefabName = arg.PrefabName;
			}

			/// <summary>
			/// All three fields must be equal, with the strings compared by content.
			/// </summary>
			public bool Compare( Values arg ) {
				bool valid = true;
				valid &= SkillIndex == arg.SkillIndex;
				valid &= PrefabPath == arg.PrefabPath;
				valid &= PrefabName == arg.PrefabName;
				return valid;
			}

			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}

			/// <summary>
			/// Read fills this instance through a copied reference, since this cannot be passed by
			/// ref.
			/// </summary>
			public override void ReadPacket( Packet packet ) {
				Values temp = this;
				Read( packet, ref temp );
			}

			/// <summary>
			/// Read must use this same order of SkillIndex, PrefabPath, PrefabName to decode what
			/// this writes.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Protocol.Write( packet, arg.SkillIndex );
				Protocol.Write( packet, arg.PrefabPath );
				Protocol.Write( packet, arg.PrefabName );
			}

			public static void Read( Packet packet, ref Values arg ) {
				Protocol.Read( packet, ref arg.SkillIndex );
				Protocol.Read( packet, ref arg.PrefabPath );
				Protocol.Read( packet, ref arg.PrefabName );
			}

			public class Factory : ProtocolFactory {
				public static Factory selfInstance = null;

				public static void Init() {
					if ( selfInstance != null ) return;
					// Registers under "WD_Skill" with id 4 the first time it is called, and later
					// calls leave that factory in place.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Skill", 4, new Factory());
				}

				public static Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return @"TBL.WD_Skill.SkillDefence";
				}

				public override Protocol Create() {
					return new Values();
				}
			}

		}
		// --

		public static List<Values> list = new List<Values>();
		/// <summary>
		/// A repeated key added through Add replaces the earlier entry in this map.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		public static void Add( Values item ) {
			list.Add( item );
			map[item.SkillIndex] = item;
		}

		/// <summary>
		/// Loads the SkillDefence sheet with the same row rules as the other tables, taking
		/// SkillIndex from column 0 and the prefab strings from columns 2 and 3.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;

			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open( path );
				
				
				string[,] contents = importer.GetSheet("SkillDefence", language);

				list.Clear();
				for(row = 4; row < contents.GetLength(0); ++row) {

					Values temp = new Values();
					if(contents[row, 0].ToUpper() == "EOF" || contents[row, 0].Length == 0) break; // may be it is end of sheet.
					if(contents[row, 0][0] == '#') continue; // The row where the first cell starts with '#' is ignored.
					// Only SkillIndex can fail to convert here, since the string columns are
					// copied without parsing.
					temp.SkillIndex = System.Convert.ToInt32(contents[row, 0]); ++col; // SkillIndex|스킬 인덱스
					
					temp.PrefabPath = System.Convert.ToString(contents[row, 2]); ++col; // PrefabPath|생성 경로
					
					temp.PrefabName = System.Convert.ToString(contents[row, 3]); ++col; // PrefabName|생성 이름
					

					// Any SkillIndex already in list aborts the load, and the catch rewraps the
					// error with the row.
					foreach (Values item in list) {
						if (item.SkillIndex == temp.SkillIndex) {
							throw new System.Exception("SkillDefence.SkillIndex:" + item.SkillIndex.ToString() + ") Duplicated!!");
						}
					}

					Add( temp );
				}
			}
			catch(System.Exception e) {
				// The row number is one-based, and the column letter is 'A' advanced by col.
				throw new System.Exception(" convert failure : excel(WD_Skill).sheet(SkillDefence) row:" + (row + 1) + " col:" + System.Convert.ToChar(col + 65) + "\n" + e.ToString());
			}

			importer.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map) {

		}

		/// <summary>
		/// Emits one packet per row into stream, reusing and clearing a single Packet between rows.
		/// </summary>
		public static void WriteFile( Stream stream ) {
			Packet packet = new Packet();
			foreach(Values item in list ) {
				packet.clear();
				item.WritePacket( packet );
				packet.setValidPacket( true );

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

}
