/*
 * Defines the table rows for the WD_Hero sheets HeroStat, HeroSkill and HeroMaterialGuide. Each
 * row type reads from an Excel sheet, sits in static containers, and converts to and from Packet
 * bytes in a fixed field order. Each table class has a nested Values protocol, a Factory
 * registered with ProtocolBroker, a static list and map filled through Add, and ExcelLoad and
 * WriteFile methods that move rows between a sheet and a stream. The WD_HeroClass Loader
 * coordinates the HeroDismantle and HeroRecovery tables in the same way. It writes them to a
 * temporary file and replaces WD_HeroClass.bytes only when the bytes differ, and ReadStream
 * decodes packets back into the containers by matching repository_id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL { namespace WD_Hero {
	/// <summary>
	/// Static holder for hero stat rows: list keeps rows in load order and map looks them up by
	/// HeroIndex, and both are shared by every caller.
	/// </summary>
	public class HeroStat {
		/// <summary>
		/// One HeroStat row, carried as a Protocol so it can be written to and rebuilt from a
		/// Packet.
		/// </summary>
		[System.SerializableAttribute()]
		public class Values : Protocol {
			public int HeroIndex;
			public float APRate_Hero;
			public float APRate_Soldier;
			public float APRate_Building;
			public float RangeDmg_Reduce;
			public int HitPoint;
			public float AtkPoint;
			public float DefPoint;
			public float MoveSpeed;
			public float AtkDelay;
			public float RageFillSpeed;
			public short UIAtkSpeed;
			public short UIMoveSpeed;
			public float Lv_HitPoint;
			public float Lv_AtkPoint;
			public float Lv_DefPoint;
			public Values() {}
			public override Protocol Create() {
				return new Values();
			}
			/// <summary>
			/// Matches the Factory's repository_id below, and this string is what a reader switches
			/// on to decide which container a decoded row joins.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_Hero.HeroStat";
			}
			public override void Init() {
				Init(this);
			}
			/// <summary>
			/// Resets all sixteen fields to zero; the constructor does not call it, though C#
			/// already zeroes new fields.
			/// </summary>
			public static void Init(Values self) {
				self.HeroIndex = (Int32)0;
				self.APRate_Hero = (float)0;
				self.APRate_Soldier = (float)0;
				self.APRate_Building = (float)0;
				self.RangeDmg_Reduce = (float)0;
				self.HitPoint = (Int32)0;
				self.AtkPoint = (float)0;
				self.DefPoint = (float)0;
				self.MoveSpeed = (float)0;
				self.AtkDelay = (float)0;
				self.RageFillSpeed = (float)0;
				self.UIAtkSpeed = (Int16)0;
				self.UIMoveSpeed = (Int16)0;
				self.Lv_HitPoint = (float)0;
				self.Lv_AtkPoint = (float)0;
				self.Lv_DefPoint = (float)0;
			}
			public override ProtocolFactory factoryObject() {
				return Values.Factory.Instance();
			}
			/// <summary>
			/// All fields are value types, so after the copy the two rows share nothing.
			/// </summary>
			public void CopyFrom(Values arg) {
				this.HeroIndex = arg.HeroIndex;
				this.APRate_Hero = arg.APRate_Hero;
				this.APRate_Soldier = arg.APRate_Soldier;
				this.APRate_Building = arg.APRate_Building;
				this.RangeDmg_Reduce = arg.RangeDmg_Reduce;
				this.HitPoint = arg.HitPoint;
				this.AtkPoint = arg.AtkPoint;
				this.DefPoint = arg.DefPoint;
				this.MoveSpeed = arg.MoveSpeed;
				this.AtkDelay = arg.AtkDelay;
				this.RageFillSpeed = arg.RageFillSpeed;
				this.UIAtkSpeed = arg.UIAtkSpeed;
				this.UIMoveSpeed = arg.UIMoveSpeed;
				this.Lv_HitPoint = arg.Lv_HitPoint;
				this.Lv_AtkPoint = arg.Lv_AtkPoint;
				this.Lv_DefPoint = arg.Lv_DefPoint;
			}
			/// <summary>
			/// Float fields use exact ==, so 0.1f and a value that differs only by rounding compare
			/// unequal, and a NaN field makes the result false even against itself.
			/// </summary>
			public bool Compare(Values arg) {
				bool r = true;
				r = r && ( this.HeroIndex == arg.HeroIndex );
				r = r && ( this.APRate_Hero == arg.APRate_Hero );
				r = r && ( this.APRate_Soldier == arg.APRate_Soldier );
				r = r && ( this.APRate_Building == arg.APRate_Building );
				r = r && ( this.RangeDmg_Reduce == arg.RangeDmg_Reduce );
				r = r && ( this.HitPoint == arg.HitPoint );
				r = r && ( this.AtkPoint == arg.AtkPoint );
				r = r && ( this.DefPoint == arg.DefPoint );
				r = r && ( this.MoveSpeed == arg.MoveSpeed );
				r = r && ( this.AtkDelay == arg.AtkDelay );
				r = r && ( this.RageFillSpeed == arg.RageFillSpeed );
				r = r && ( this.UIAtkSpeed == arg.UIAtkSpeed );
				r = r && ( this.UIMoveSpeed == arg.UIMoveSpeed );
				r = r && ( this.Lv_HitPoint == arg.Lv_HitPoint );
				r = r && ( this.Lv_AtkPoint == arg.Lv_AtkPoint );
				r = r && ( this.Lv_DefPoint == arg.Lv_DefPoint );
				return r;
			}
			/// <summary>
			/// The cast picks the overload that takes a Protocol, which writes its part first; the
			/// Values overload then appends the fields.
			/// </summary>
			public override void WritePacket(Packet packet) {
				Write(packet, (Protocol)this);
				Write(packet, this);
			}
			/// <summary>
			/// A class's this cannot be passed by ref in C#, so it is copied into a local that
			/// refers to the same object.
			/// </summary>
			public override void ReadPacket(Packet packet) {
				Values self = this;
				Read(packet, ref self);
			}
			/// <summary>
			/// The write order must stay identical to Read; moving or inserting a field changes the
			/// byte layout, and rows written in the old order would no longer decode correctly.
			/// </summary>
			public static void Write(Packet packet, Values arg) {
				Write(packet, arg.HeroIndex);
				Write(packet, arg.APRate_Hero);
				Write(packet, arg.APRate_Soldier);
				Write(packet, arg.APRate_Building);
				Write(packet, arg.RangeDmg_Reduce);
				Write(packet, arg.HitPoint);
				Write(packet, arg.AtkPoint);
				Write(packet, arg.DefPoint);
				Write(packet, arg.MoveSpeed);
				Write(packet, arg.AtkDelay);
				Write(packet, arg.RageFillSpeed);
				Write(packet, arg.UIAtkSpeed);
				Write(packet, arg.UIMoveSpeed);
				Write(packet, arg.Lv_HitPoint);
				Write(packet, arg.Lv_AtkPoint);
				Write(packet, arg.Lv_DefPoint);
			}
			/// <summary>
			/// Reads back in the same order as Write; UIAtkSpeed and UIMoveSpeed go through the
			/// short overloads, so their byte width differs from the int and float fields.
			/// </summary>
			public static void Read(Packet packet, ref Values arg) {
				Read(packet, ref arg.HeroIndex);
				Read(packet, ref arg.APRate_Hero);
				Read(packet, ref arg.APRate_Soldier);
				Read(packet, ref arg.APRate_Building);
				Read(packet, ref arg.RangeDmg_Reduce);
				Read(packet, ref arg.HitPoint);
				Read(packet, ref arg.AtkPoint);
				Read(packet, ref arg.DefPoint);
				Read(packet, ref arg.MoveSpeed);
				Read(packet, ref arg.AtkDelay);
				Read(packet, ref arg.RageFillSpeed);
				Read(packet, ref arg.UIAtkSpeed);
				Read(packet, ref arg.UIMoveSpeed);
				Read(packet, ref arg.Lv_HitPoint);
				Read(packet, ref arg.Lv_AtkPoint);
				Read(packet, ref arg.Lv_DefPoint);
			}
		/// <summary>
		/// Registers under group "WD_Hero" with number 2, while HeroSkill uses 3 and
		/// HeroMaterialGuide 4, so each table in the group has its own number.
		/// </summary>
		public class Factory : ProtocolFactory {
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init() {
				// Calling Init again does nothing once the factory is registered.
				if( selfInstance != null ) return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Hero", 2, new Factory());
			}
			/// <summary>
			/// Returns null until Init has run, so factoryObject on any Values also yields null
			/// before then.
			/// </summary>
			public static Factory Instance() { return selfInstance; }
			public override string repository_id() {
				return "TBL.WD_Hero.HeroStat";
			}
			public override Protocol Create() {
				return new Values();
			}
		}
		}//class Values {
		/// <summary>
		/// Add puts each row in both containers; a repeated HeroIndex appends to list but
		/// overwrites the map entry.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item) {
			list.Add(item);
			map[item.HeroIndex] = item;
		}
		/// <summary>
		/// Fills list from the HeroStat sheet; any conversion or duplicate error is rethrown with
		/// the sheet row and a column letter attached.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				string[,] data = importer.GetSheet(@"HeroStat", language);
				list.Clear();
				// Row indexes 0 to 3 are skipped, so the first data row is index 4, reported as
				// row 5 in errors.
				row=4;
				for( ; row < data.GetLength(0); ++row) {
					col = 0;
					Values temp = new Values();
					// Reading stops at the first row whose first cell is empty or reads EOF in any
					// letter case; later rows are ignored.
					if( data[row,0].ToUpper() == @"EOF" || data[row,0].Length == 0)break;
					// A first cell starting with '#' marks a commented-out row that is skipped
					// without stopping the loop.
					if( data[row,0][0] == '#' )continue;
					// Column index 1 (B) is never read; the stat fields start at index 2 (C).
					temp.HeroIndex=Convert.ToInt32(data[row,0]);
					// col counts how many fields have been converted so far, starting at 0 for
					// HeroIndex; it is not the sheet column index.
					++col;
					temp.APRate_Hero=Convert.ToSingle(data[row,2]);
					++col;
					temp.APRate_Soldier=Convert.ToSingle(data[row,3]);
					++col;
					temp.APRate_Building=Convert.ToSingle(data[row,4]);
					++col;
					temp.RangeDmg_Reduce=Convert.ToSingle(data[row,5]);
					++col;
					temp.HitPoint=Convert.ToInt32(data[row,6]);
					++col;
					temp.AtkPoint=Convert.ToSingle(data[row,7]);
					++col;
					temp.DefPoint=Convert.ToSingle(data[row,8]);
					++col;
					temp.MoveSpeed=Convert.ToSingle(data[row,9]);
					++col;
					temp.AtkDelay=Convert.ToSingle(data[row,10]);
					++col;
					temp.RageFillSpeed=Convert.ToSingle(data[row,11]);
					++col;
					temp.UIAtkSpeed=Convert.ToInt16(data[row,12]);
					++col;
					temp.UIMoveSpeed=Convert.ToInt16(data[row,13]);
					++col;
					temp.Lv_HitPoint=Convert.ToSingle(data[row,14]);
					++col;
					temp.Lv_AtkPoint=Convert.ToSingle(data[row,15]);
					++col;
					temp.Lv_DefPoint=Convert.ToSingle(data[row,16]);
					++col;
					// Linear scan of the rows loaded so far, so a HeroIndex already present in
					// list throws, and the catch below turns that into the row-tagged error.
					foreach( Values item in list ) {
						if( item.HeroIndex == temp.HeroIndex )
							throw new Exception("HeroStat.HeroIndex:" + item.HeroIndex + ") Duplicated!!");
					}
					Add(temp);
				}
			}
			catch( Exception e ) {
				// Row is shown one-based, and col+65 turns the count into a letter, e.g. col 0
				// gives 'A' and col 3 gives 'D'.
				throw new Exception(" convert failure : excel(WD_Hero).sheet(HeroStat) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}
			importer.Dispose();
		}
		public static void ReadString(Dictionary<string, string> map) {
		}
		/// <summary>
		/// Writes one packet per row in list order, so the stream is a plain sequence of packets
		/// with no count in front.
		/// </summary>
		public static void WriteFile(Stream stream) {
			Packet buffer = new Packet();
			foreach(Values arg in list) {
				// The shared buffer is cleared for each row so one row's bytes never carry into
				// the next packet.
				buffer.clear();
				arg.WritePacket(buffer);
				buffer.setValidPacket(true);
				// Only getPacketSize bytes are written, starting at offset 0 of the packet buffer.
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}
		}
	}//public class HeroStat {
	/// <summary>
	/// Static holder for each hero's skill slots, keyed by HeroIndex in map and kept in load order
	/// in list.
	/// </summary>
	public class HeroSkill {
		[System.SerializableAttribute()]
		public class Values : Protocol {
			public int HeroIndex;
			public int BaseSkill;
			public int ActiveSkill_1;
			public int ActiveSkill_2;
			public int PassiveSkill_1;
			public int PassiveSkill_2;
			public int DefenceSkill_1;
			public int DefenceSkill_2;
			public int KeeperBuff;
			public Values() {}
			public override Protocol Create() {
				return new Values();
			}
			public override string repository_id() {
				return "TBL.WD_Hero.HeroSkill";
			}
			public override void Init() {
				Init(this);
			}
			public static void Init(Values self) {
				self.HeroIndex = (Int32)0;
				self.BaseSkill = (Int32)0;
				self.ActiveSkill_1 = (Int32)0;
				self.ActiveSkill_2 = (Int32)0;
				self.PassiveSkill_1 = (Int32)0;
				self.PassiveSkill_2 = (Int32)0;
				self.DefenceSkill_1 = (Int32)0;
				self.DefenceSkill_2 = (Int32)0;
				self.KeeperBuff = (Int32)0;
			}
			public override ProtocolFactory factoryObject() {
				return Values.Factory.Instance();
			}
			public void CopyFrom(Values arg) {
				this.HeroIndex = arg.HeroIndex;
				this.BaseSkill = arg.BaseSkill;
				this.ActiveSkill_1 = arg.ActiveSkill_1;
				this.ActiveSkill_2 = arg.ActiveSkill_2;
				this.PassiveSkill_1 = arg.PassiveSkill_1;
				this.PassiveSkill_2 = arg.PassiveSkill_2;
				this.DefenceSkill_1 = arg.DefenceSkill_1;
				this.DefenceSkill_2 = arg.DefenceSkill_2;
				this.KeeperBuff = arg.KeeperBuff;
			}
			/// <summary>
			/// Plain int comparisons across all nine fields; true only if every slot matches.
			/// </summary>
			public bool Compare(Values arg) {
				bool r = true;
				r = r && ( this.HeroIndex == arg.HeroIndex );
				r = r && ( this.BaseSkill == arg.BaseSkill );
				r = r && ( this.ActiveSkill_1 == arg.ActiveSkill_1 );
				r = r && ( this.ActiveSkill_2 == arg.ActiveSkill_2 );
				r = r && ( this.PassiveSkill_1 == arg.PassiveSkill_1 );
				r = r && ( this.PassiveSkill_2 == arg.PassiveSkill_2 );
				r = r && ( this.DefenceSkill_1 == arg.DefenceSkill_1 );
				r = r && ( this.DefenceSkill_2 == arg.DefenceSkill_2 );
				r = r && ( this.KeeperBuff == arg.KeeperBuff );
				return r;
			}
			public override void WritePacket(Packet packet) {
				Write(packet, (Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet) {
				Values self = this;
				Read(packet, ref self);
			}
			/// <summary>
			/// Field order must match Read below, since the bytes carry no field names.
			/// </summary>
			public static void Write(Packet packet, Values arg) {
				Write(packet, arg.HeroIndex);
				Write(packet, arg.BaseSkill);
				Write(packet, arg.ActiveSkill_1);
				Write(packet, arg.ActiveSkill_2);
				Write(packet, arg.PassiveSkill_1);
				Write(packet, arg.PassiveSkill_2);
				Write(packet, arg.DefenceSkill_1);
				Write(packet, arg.DefenceSkill_2);
				Write(packet, arg.KeeperBuff);
			}
			public static void Read(Packet packet, ref Values arg) {
				Read(packet, ref arg.HeroIndex);
				Read(packet, ref arg.BaseSkill);
				Read(packet, ref arg.ActiveSkill_1);
				Read(packet, ref arg.ActiveSkill_2);
				Read(packet, ref arg.PassiveSkill_1);
				Read(packet, ref arg.PassiveSkill_2);
				Read(packet, ref arg.DefenceSkill_1);
				Read(packet, ref arg.DefenceSkill_2);
				Read(packet, ref arg.KeeperBuff);
			}
		/// <summary>
		/// Registered as number 3 in the "WD_Hero" group, next to HeroStat's 2.
		/// </summary>
		public class Factory : ProtocolFactory {
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init() {
				if( selfInstance != null ) return;
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Hero", 3, new Factory());
			}
			public static Factory Instance() { return selfInstance; }
			public override string repository_id() {
				return "TBL.WD_Hero.HeroSkill";
			}
			public override Protocol Create() {
				return new Values();
			}
		}
		}//class Values {
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item) {
			list.Add(item);
			map[item.HeroIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				string[,] data = importer.GetSheet(@"HeroSkill", language);
				list.Clear();
				row=4;
				for( ; row < data.GetLength(0); ++row) {
					col = 0;
					Values temp = new Values();
					if( data[row,0].ToUpper() == @"EOF" || data[row,0].Length == 0)break;
					if( data[row,0][0] == '#' )continue;
					temp.HeroIndex=Convert.ToInt32(data[row,0]);
					++col;
					// As in HeroStat, column index 1 is skipped and the skill fields start at
					// index 2 (C).
					temp.BaseSkill=Convert.ToInt32(data[row,2]);
					++col;
					temp.ActiveSkill_1=Convert.ToInt32(data[row,3]);
					++col;
					temp.ActiveSkill_2=Convert.ToInt32(data[row,4]);
					++col;
					temp.PassiveSkill_1=Convert.ToInt32(data[row,5]);
					++col;
					temp.PassiveSkill_2=Convert.ToInt32(data[row,6]);
					++col;
					temp.DefenceSkill_1=Convert.ToInt32(data[row,7]);
					++col;
					temp.DefenceSkill_2=Convert.ToInt32(data[row,8]);
					++col;
					temp.KeeperBuff=Convert.ToInt32(data[row,9]);
					++col;
					// A HeroIndex repeated anywhere below the header rows fails the whole load,
					// not just that row.
					foreach( Values item in list ) {
						if( item.HeroIndex == temp.HeroIndex )
							throw new Exception("HeroSkill.HeroIndex:" + item.HeroIndex + ") Duplicated!!");
					}
					Add(temp);
				}
			}
			catch( Exception e ) {
				throw new Exception(" convert failure : excel(WD_Hero).sheet(HeroSkill) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}
			importer.Dispose();
		}
		public static void ReadString(Dictionary<string, string> map) {
		}
		public static void WriteFile(Stream stream) {
			Packet buffer = new Packet();
			foreach(Values arg in list) {
				buffer.clear();
				arg.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}
		}
	}//public class HeroSkill {
	/// <summary>
	/// Static holder pairing each HeroIndex with two material guide indexes.
	/// </summary>
	public class HeroMaterialGuide {
		[System.SerializableAttribute()]
		public class Values : Protocol {
			public int HeroIndex;
			/// <summary>
			/// Always two elements; ExcelLoad, CopyFrom and Compare address index 0 and 1 directly.
			/// </summary>
			public int[] MaterialGuideIndexs = new int[(Int32)2];
			public Values() {}
			public override Protocol Create() {
				return new Values();
			}
			public override string repository_id() {
				return "TBL.WD_Hero.HeroMaterialGuide";
			}
			public override void Init() {
				Init(this);
			}
			public static void Init(Values self) {
				self.HeroIndex = (Int32)0;
				// Allocates a fresh two-element array instead of zeroing the old one, so any other
				// holder of the old array keeps its values.
				self.MaterialGuideIndexs = new int[(Int32)2];
			}
			public override ProtocolFactory factoryObject() {
				return Values.Factory.Instance();
			}
			/// <summary>
			/// Copies the elements into this row's own array, so the two rows never share an array
			/// afterwards.
			/// </summary>
			public void CopyFrom(Values arg) {
				this.HeroIndex = arg.HeroIndex;
				this.MaterialGuideIndexs[(Int32)0] = arg.MaterialGuideIndexs[(Int32)0];
				this.MaterialGuideIndexs[(Int32)1] = arg.MaterialGuideIndexs[(Int32)1];
			}
			public bool Compare(Values arg) {
				bool r = true;
				r = r && ( this.HeroIndex == arg.HeroIndex );
				r = r && ( this.MaterialGuideIndexs[(Int32)0] == arg.MaterialGuideIndexs[(Int32)0] );
				r = r && ( this.MaterialGuideIndexs[(Int32)1] == arg.MaterialGuideIndexs[(Int32)1] );
				return r;
			}
			public override void WritePacket(Packet packet) {
				Write(packet, (Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet) {
				Values self = this;
				Read(packet, ref self);
			}
			public static void Write(Packet packet, Values arg) {
				Write(packet, arg.HeroIndex);
				// Prefixes the elements with the array length, so this row's bytes are
				// self-describing for the array part.
				Write(packet, arg.MaterialGuideIndexs.Length);
				foreach( int v in arg.MaterialGuideIndexs ) {
					Write(packet, v);
				}
			}
			/// <summary>
			/// Reads into the existing array: a stored size above 2 throws
			/// IndexOutOfRangeException, and a size below 2 leaves the remaining elements at their
			/// earlier values.
			/// </summary>
			public static void Read(Packet packet, ref Values arg) {
				Read(packet, ref arg.HeroIndex);
				int MaterialGuideIndexs_size = 0;
				Read(packet, ref MaterialGuideIndexs_size);
				for( int i = 0; i < MaterialGuideIndexs_size; ++i ) {
					Read(packet, ref arg.MaterialGuideIndexs[i]);
				}
			}
		public class Factory : ProtocolFactory {
			public Factory() { }
			public static Factory selfInstance = null;
			public static void Init() {
				if( selfInstance != null ) return;
				// Registered as number 4 in the "WD_Hero" group.
				selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Hero", 4, new Factory());
			}
			public static Factory Instance() { return selfInstance; }
			public override string repository_id() {
				return "TBL.WD_Hero.HeroMaterialGuide";
			}
			public override Protocol Create() {
				return new Values();
			}
		}
		}//class Values {
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item) {
			list.Add(item);
			map[item.HeroIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				string[,] data = importer.GetSheet(@"HeroMaterialGuide", language);
				list.Clear();
				row=4;
				for( ; row < data.GetLength(0); ++row) {
					col = 0;
					Values temp = new Values();
					if( data[row,0].ToUpper() == @"EOF" || data[row,0].Length == 0)break;
					if( data[row,0][0] == '#' )continue;
					temp.HeroIndex=Convert.ToInt32(data[row,0]);
					++col;
					// The two guide indexes come from sheet columns C and D (indexes 2 and 3).
					temp.MaterialGuideIndexs[(Int32)0]=Convert.ToInt32(data[row,2]);
					++col;
					temp.MaterialGuideIndexs[(Int32)1]=Convert.ToInt32(data[row,3]);
					++col;
					foreach( Values item in list ) {
						if( item.HeroIndex == temp.HeroIndex )
							throw new Exception("HeroMaterialGuide.HeroIndex:" + item.HeroIndex + ") Duplicated!!");
					}
					Add(temp);
				}
			}
			catch( Exception e ) {
				throw new Exception(" convert failure : excel(WD_Hero).sheet(HeroMaterialGuide) row:" + (row+1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}
			importer.Dispose();
		}
		public static void ReadString(Dictionary<string, string> map) {
		}
		public static void WriteFile(Stream stream) {
			Packet buffer = new Packet();
			foreach(Values arg in list) {
				buffer.clear();
				arg.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}
		}
	}//public class HeroMaterialGuide {
}; };//namespace WD_Hero {

namespace TBL { namespace WD_HeroClass {
/// <summary>
/// Drives the WD_HeroClass tables: sets up their factories and containers, loads from Excel, writes
/// one .bytes file and reads it back.
/// </summary>
public class Loader : ILoader {
	public Loader() {}
	/// <summary>
	/// Containers are emptied before the factories are registered; ReadStream calls this first, so
	/// reading a stream replaces what was loaded before.
	/// </summary>
	public void Init() {
		InitContainers();
		HeroDismantle.Values.Factory.Init();
		HeroRecovery.Values.Factory.Init();
	}
	public void InitContainers() {
		HeroDismantle.list.Clear();
		HeroDismantle.map.Clear();
		HeroRecovery.list.Clear();
		HeroRecovery.map.Clear();
	}
	/// <summary>
	/// HeroDismantle loads before HeroRecovery; each opens the workbook itself.
	/// </summary>
	public void ExcelLoad(string path, string language) {
		HeroDismantle.ExcelLoad(path, language);
		HeroRecovery.ExcelLoad(path, language);
	}
	/// <summary>
	/// Parses key=value lines and passes the map to each table.
	/// </summary>
	public void ReadString(System.IO.Stream stream) {
		StreamReader reader = new StreamReader(stream);
		Dictionary<string, string> map = new Dictionary<string, string>();
		string line = string.Empty;
		while((line = reader.ReadLine()) != null) {
			// Split is only used to check that a line has an '=' at all.
			string[] splitLine = line.Split(new char[] {'='});
			if(splitLine.Length >= 2 && !map.ContainsKey(splitLine[0])) {
				// The key is lowercased and the value is everything after the first '=', with a
				// literal backslash-n turned into a newline; e.g. "Title=A=B\n" stores key "title"
				// with value "A=B" plus a newline.
				map[splitLine[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace("\\n", "\n");
			}
		}
		HeroDismantle.ReadString(map);
		HeroRecovery.ReadString(map);
	}
	/// <summary>
	/// Copies the temporary file over fileName only when fileName is missing or differs, so an
	/// unchanged output leaves the existing file untouched.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName) {
		if(File.Exists(fileName)) {
			bool replace = true;
			BinaryReader beforeData = new BinaryReader(File.OpenRead(fileName));
			BinaryReader curData = new BinaryReader(File.OpenRead(tempFileName));
			// Files of different length are never byte-compared; otherwise the loop stops at the
			// first differing byte.
			if(beforeData.BaseStream.Length != curData.BaseStream.Length) replace = false;
			while(replace && (beforeData.BaseStream.Length > beforeData.BaseStream.Position)) {
				if(beforeData.ReadByte() != curData.ReadByte()){
					replace = false;
					break;
				}
			}
			// Both readers are closed before any copy, so fileName is no longer held open when
			// File.Copy overwrites it.
			beforeData.BaseStream.Close();
			curData.BaseStream.Close();
			if(!replace) {
				File.Copy(tempFileName, fileName, true);
			}
		}else {
			File.Copy(tempFileName, fileName, true);
		}
	}
	/// <summary>
	/// Tables are written in the same order ReadStream expects them, HeroDismantle then
	/// HeroRecovery, into one temporary file.
	/// </summary>
	public void WriteFile(string path) {
		string fileTempName = Path.GetTempFileName();
		FileStream output = new FileStream(fileTempName, FileMode.Create);
		HeroDismantle.WriteFile(output);
		HeroRecovery.WriteFile(output);
		output.Close();
		// Appending "/" makes GetDirectoryName return path itself, e.g. "out/tables" becomes
		// "out/tables/WD_HeroClass.bytes".
		CheckReplaceFile(fileTempName, Path.GetDirectoryName(path + "/") + "/WD_HeroClass.bytes");
	}
	public string GetFileName() {
		return "WD_HeroClass";
	}
	/// <summary>
	/// Reads the stream in 1024-byte chunks; packetBuffer collects bytes across chunks and hands
	/// out complete packets while readPacket returns true.
	/// </summary>
	public void ReadStream(System.IO.Stream stream) {
		Init();
		byte[] buffer = new byte[1024];
		Packet packet = new Packet();
		PacketBuffer packetBuffer = new PacketBuffer();
		packetBuffer.Init();
		int readCount = 1;
		// The loop ends after a Read returns 0, and that last pass adds no bytes but still drains
		// any whole packets left in packetBuffer.
		while (readCount > 0) {
			try {
				readCount = stream.Read(buffer, 0, buffer.GetLength(0));
				packetBuffer.addBuffer(buffer, readCount);
				while(packetBuffer.readPacket(ref packet)) {
					Protocol protocol = ProtocolBroker.createProtocol(packet);
					// A packet the broker cannot turn into a protocol ends the inner loop, and
					// reading continues with the next chunk.
					if( protocol == null ) {
						break;
					}
					// Rows are routed by repository_id; a protocol with any other id is dropped
					// without error.
					switch(protocol.repository_id()) {
						case @"TBL.WD_HeroClass.HeroDismantle":
							HeroDismantle.Add((HeroDismantle.Values)protocol);
							break;
						case @"TBL.WD_HeroClass.HeroRecovery":
							HeroRecovery.Add((HeroRecovery.Values)protocol);
							break;
					}
				}
			}
			catch(Exception e) {
				// The exception is printed to the console and then rethrown, so the caller still
				// sees the failure.
				System.Console.WriteLine(e.ToString());
				throw e;
			}
		}
		// The stream is closed here after the whole stream has been read.
		stream.Close();
	}
}};};
