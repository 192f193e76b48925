/*
 * Holds four balance tables, each read from one sheet of a spreadsheet, kept in static memory and
 * written out as a packet stream. Every table class follows the same path: ExcelLoad parses rows
 * into Values records and hands each to Add, which appends it to the static list and indexes it by
 * AutoIndex in the static map. WriteFile then serializes that list in load order, one packet per
 * record. Values extends ReaL.Protocol, so its static Write and Read must keep the same field
 * order and widths. Its nested Factory registers it with ReaL.ProtocolBroker under the
 * "WD_Balance" group with a numeric id of its own.
 */
namespace TBL.WD_Balance
{
	/// <summary>
	/// Static table whose list and map are shared by every caller in the process; all seven columns
	/// of this table are Int16.
	/// </summary>
	public class PVPDefenseCalc
	{
		/// <summary>
		/// Records in the order they were loaded or added; WriteFile walks this list, so this order
		/// is the order written to the stream.
		/// </summary>
		public static System.Collections.Generic.List<TBL.WD_Balance.PVPDefenseCalc.Values> list = new System.Collections.Generic.List<TBL.WD_Balance.PVPDefenseCalc.Values>();
		/// <summary>
		/// Lookup by AutoIndex, keyed by Int16 to match that field's width in this table.
		/// </summary>
		public static System.Collections.Generic.Dictionary<System.Int16, TBL.WD_Balance.PVPDefenseCalc.Values> map = new System.Collections.Generic.Dictionary<System.Int16, TBL.WD_Balance.PVPDefenseCalc.Values>();
		/// <summary>
		/// Appends to list and indexes into map. The map indexer overwrites on a repeated key
		/// instead of throwing, so duplicates are rejected by ExcelLoad, not here.
		/// </summary>
		public static void Add(TBL.WD_Balance.PVPDefenseCalc.Values item) {
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		/// <summary>
		/// Reads the "PVPDefenseCalc" sheet for the given language into list. Data begins at row
		/// index 4, which error messages show as row 5 because of row+1. Column 0 holds AutoIndex
		/// and columns 2 to 7 hold the other fields; column 1 is not read. Any parse failure or
		/// duplicate is rethrown, wrapped with the sheet name and row.
		/// </summary>
		public static void ExcelLoad(string path,string language,string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try{
				importer.Open(path);
				string[,] content = importer.GetSheet("PVPDefenseCalc",language);
				// Only list is emptied before the rows are read, so the duplicate check below
				// compares against rows from this load alone.
				list.Clear();
				for(row=4;row<content.GetLength(0);++row){
					TBL.WD_Balance.PVPDefenseCalc.Values values = new TBL.WD_Balance.PVPDefenseCalc.Values();
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// table; rows after it are ignored.
					if(content[row,0].ToUpper() == "EOF" || content[row,0].Length == 0 )
						break;
					// A leading '#' marks a row to skip, so a first cell like "#12" is passed over
					// without being parsed.
					if(content[row,0][0]=='#') continue;
					// Convert.ToInt16 throws FormatException for non-numeric text and
					// OverflowException outside -32768..32767 (for example "40000"); both land in
					// the catch below.
					values.AutoIndex = System.Convert.ToInt16(content[row,0]);
					// col counts parsed fields and only feeds the column letter shown in the error
					// message.
					col++;
					values.Win_Min = System.Convert.ToInt16(content[row,2]);
					col++;
					values.Win_Max = System.Convert.ToInt16(content[row,3]);
					col++;
					values.Win_Reward = System.Convert.ToInt16(content[row,4]);
					col++;
					values.Lose_Min = System.Convert.ToInt16(content[row,5]);
					col++;
					values.Lose_Max = System.Convert.ToInt16(content[row,6]);
					col++;
					values.Lose_Reward = System.Convert.ToInt16(content[row,7]);
					col++;
					// Linear scan over the rows already added. A repeated AutoIndex throws, and
					// the catch wraps it, so the whole load fails instead of keeping either row
					// silently.
					foreach(TBL.WD_Balance.PVPDefenseCalc.Values val in list)
					{
						if(val.AutoIndex==values.AutoIndex){
							throw new System.Exception("PVPDefenseCalc.AutoIndex:" + val.AutoIndex.ToString() + ") Duplicated!!");
						}
					}
					Add(values);
				}
			}
			catch(System.Exception ex){
				// Wraps any failure with the sheet name, the 1-based row and a column letter
				// computed as col + 65 ('A' for 0), then appends the inner exception text.
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(PVPDefenseCalc) row:"+(row+1).ToString()+" col:"+System.Convert.ToChar(col+65) + "\n" + ex.ToString());
			}

			importer.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Writes each record of list as its own packet and reuses one Packet. The packet is
		/// cleared before each record, filled by WritePacket and marked valid, then getPacketSize
		/// bytes of its buffer go to the stream. An empty list writes nothing.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream){
				ReaL.Packet packet = new ReaL.Packet();
				foreach(TBL.WD_Balance.PVPDefenseCalc.Values active in list)
				{
					packet.clear();
					active.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(),0,packet.getPacketSize());
				}
		}
		/// <summary>
		/// One table row, carried as a ReaL.Protocol so the broker can rebuild it from a packet.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public System.Int16 AutoIndex;
			public System.Int16 Win_Min;
			public System.Int16 Win_Max;
			public System.Int16 Win_Reward;
			public System.Int16 Lose_Min;
			public System.Int16 Lose_Max;
			public System.Int16 Lose_Reward;
			public override ReaL.Protocol Create(){ return new Values();}
			/// <summary>
			/// This string is what a loader switches on to route a decoded record to its table, so
			/// it must stay identical to the one in Factory.
			/// </summary>
			public override string repository_id(){ return "TBL.WD_Balance.PVPDefenseCalc";}
			public override void Init(){ Init(this); }
			/// <summary>
			/// Resets every field to zero, the same state a new instance already has.
			/// </summary>
			public static void Init(Values self){
				self.AutoIndex = (System.Int16)0;
				self.Win_Min = (System.Int16)0;
				self.Win_Max = (System.Int16)0;
				self.Win_Reward = (System.Int16)0;
				self.Lose_Min = (System.Int16)0;
				self.Lose_Max = (System.Int16)0;
				self.Lose_Reward = (System.Int16)0;
			}
			/// <summary>
			/// Returns null until Factory.Init has run, because Instance only hands back
			/// selfInstance.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() { return TBL.WD_Balance.PVPDefenseCalc.Values.Factory.Instance();}
			/// <summary>
			/// All fields are Int16 value types, so this record ends up independent of arg after
			/// the copy.
			/// </summary>
			public void CopyFrom(TBL.WD_Balance.PVPDefenseCalc.Values arg)
			{
				AutoIndex = arg.AutoIndex;
				Win_Min = arg.Win_Min;
				Win_Max = arg.Win_Max;
				Win_Reward = arg.Win_Reward;
				Lose_Min = arg.Lose_Min;
				Lose_Max = arg.Lose_Max;
				Lose_Reward = arg.Lose_Reward;
			}
			public bool Compare(TBL.WD_Balance.PVPDefenseCalc.Values arg)
			{
				// Uses &= so every field is compared; the result is true only when all seven
				// match.
				bool compare = true;
				compare &= AutoIndex == arg.AutoIndex;
				compare &= Win_Min == arg.Win_Min;
				compare &= Win_Max == arg.Win_Max;
				compare &= Win_Reward == arg.Win_Reward;
				compare &= Lose_Min == arg.Lose_Min;
				compare &= Lose_Max == arg.Lose_Max;
				compare &= Lose_Reward == arg.Lose_Reward;
				return compare;
			}
			/// <summary>
			/// Writes the base protocol part first and then the fields through the static Write;
			/// ReadPacket reads only the fields.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				// Read takes the record by ref, so a local copy of the reference is passed; Read
				// only assigns fields, so this record itself is filled.
				TBL.WD_Balance.PVPDefenseCalc.Values self = this;
				Read(packet, ref self);
			}
			/// <summary>
			/// Field order and widths here define the payload layout and must match Read one for
			/// one; reordering either side misreads every later field.
			/// </summary>
			public static void Write( ReaL.Packet packet, TBL.WD_Balance.PVPDefenseCalc.Values arg){
					Write(packet, (System.Int16)arg.AutoIndex);
					Write(packet, (System.Int16)arg.Win_Min);
					Write(packet, (System.Int16)arg.Win_Max);
					Write(packet, (System.Int16)arg.Win_Reward);
					Write(packet, (System.Int16)arg.Lose_Min);
					Write(packet, (System.Int16)arg.Lose_Max);
					Write(packet, (System.Int16)arg.Lose_Reward);
			}
			public static void Read( ReaL.Packet packet, ref TBL.WD_Balance.PVPDefenseCalc.Values arg){
					Read(packet, ref arg.AutoIndex);
					Read(packet, ref arg.Win_Min);
					Read(packet, ref arg.Win_Max);
					Read(packet, ref arg.Win_Reward);
					Read(packet, ref arg.Lose_Min);
					Read(packet, ref arg.Lose_Max);
					Read(packet, ref arg.Lose_Reward);
			}
			/// <summary>
			/// Creates Values for the broker and is registered under group "WD_Balance" with id 8;
			/// the other tables in this namespace use ids 9, 10 and 11.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory{
				public static TBL.WD_Balance.PVPDefenseCalc.Values.Factory selfInstance = null;
				public static void Init(){
					// Repeat calls return early, so registration happens once; selfInstance then
					// holds whatever registProtocolFactory returns.
					if( selfInstance != null){
						return;
					}
					selfInstance = (TBL.WD_Balance.PVPDefenseCalc.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance",8,new TBL.WD_Balance.PVPDefenseCalc.Values.Factory());
				}
				public static TBL.WD_Balance.PVPDefenseCalc.Values.Factory Instance() { return selfInstance; }
				public override string repository_id(){ return "TBL.WD_Balance.PVPDefenseCalc";}
				public override ReaL.Protocol Create(){ return new TBL.WD_Balance.PVPDefenseCalc.Values();}
			}
		}
	}
	/// <summary>
	/// Same pattern as PVPDefenseCalc, but with mixed widths: AutoIndex and MinusShieldTime are
	/// Int32 and AttackCount is Int16.
	/// </summary>
	public class ShieldAttack
	{
		public static System.Collections.Generic.List<TBL.WD_Balance.ShieldAttack.Values> list = new System.Collections.Generic.List<TBL.WD_Balance.ShieldAttack.Values>();
		/// <summary>
		/// Keyed by Int32 because AutoIndex is Int32 in this table.
		/// </summary>
		public static System.Collections.Generic.Dictionary<System.Int32, TBL.WD_Balance.ShieldAttack.Values> map = new System.Collections.Generic.Dictionary<System.Int32, TBL.WD_Balance.ShieldAttack.Values>();
		public static void Add(TBL.WD_Balance.ShieldAttack.Values item) {
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		public static void ExcelLoad(string path,string language,string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try{
				importer.Open(path);
				string[,] content = importer.GetSheet("ShieldAttack",language);
				list.Clear();
				for(row=4;row<content.GetLength(0);++row){
					TBL.WD_Balance.ShieldAttack.Values values = new TBL.WD_Balance.ShieldAttack.Values();
					if(content[row,0].ToUpper() == "EOF" || content[row,0].Length == 0 )
						break;
					if(content[row,0][0]=='#') continue;
					// AutoIndex accepts the full Int32 range here, while AttackCount in column 2
					// still overflows past 32767; column 1 is skipped as in the other sheets.
					values.AutoIndex = System.Convert.ToInt32(content[row,0]);
					col++;
					values.AttackCount = System.Convert.ToInt16(content[row,2]);
					col++;
					values.MinusShieldTime = System.Convert.ToInt32(content[row,3]);
					col++;
					// A repeated AutoIndex aborts the load through the catch below, naming the
					// sheet "ShieldAttack".
					foreach(TBL.WD_Balance.ShieldAttack.Values val in list)
					{
						if(val.AutoIndex==values.AutoIndex){
							throw new System.Exception("ShieldAttack.AutoIndex:" + val.AutoIndex.ToString() + ") Duplicated!!");
						}
					}
					Add(values);
				}
			}
			catch(System.Exception ex){
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(ShieldAttack) row:"+(row+1).ToString()+" col:"+System.Convert.ToChar(col+65) + "\n" + ex.ToString());
			}

			importer.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// One packet per record, in list order, through the same cleared-and-reused Packet.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream){
				ReaL.Packet packet = new ReaL.Packet();
				foreach(TBL.WD_Balance.ShieldAttack.Values active in list)
				{
					packet.clear();
					active.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(),0,packet.getPacketSize());
				}
		}
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public System.Int32 AutoIndex;
			public System.Int16 AttackCount;
			public System.Int32 MinusShieldTime;
			public override ReaL.Protocol Create(){ return new Values();}
			public override string repository_id(){ return "TBL.WD_Balance.ShieldAttack";}
			public override void Init(){ Init(this); }
			public static void Init(Values self){
				self.AutoIndex = (System.Int32)0;
				self.AttackCount = (System.Int16)0;
				self.MinusShieldTime = (System.Int32)0;
			}
			public override ReaL.ProtocolFactory factoryObject() { return TBL.WD_Balance.ShieldAttack.Values.Factory.Instance();}
			public void CopyFrom(TBL.WD_Balance.ShieldAttack.Values arg)
			{
				AutoIndex = arg.AutoIndex;
				AttackCount = arg.AttackCount;
				MinusShieldTime = arg.MinusShieldTime;
			}
			public bool Compare(TBL.WD_Balance.ShieldAttack.Values arg)
			{
				bool compare = true;
				compare &= AutoIndex == arg.AutoIndex;
				compare &= AttackCount == arg.AttackCount;
				compare &= MinusShieldTime == arg.MinusShieldTime;
				return compare;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Balance.ShieldAttack.Values self = this;
				Read(packet, ref self);
			}
			/// <summary>
			/// Writes Int32, Int16, Int32 in that order; Read below must read the same types in the
			/// same order.
			/// </summary>
			public static void Write( ReaL.Packet packet, TBL.WD_Balance.ShieldAttack.Values arg){
					Write(packet, (System.Int32)arg.AutoIndex);
					Write(packet, (System.Int16)arg.AttackCount);
					Write(packet, (System.Int32)arg.MinusShieldTime);
			}
			public static void Read( ReaL.Packet packet, ref TBL.WD_Balance.ShieldAttack.Values arg){
					Read(packet, ref arg.AutoIndex);
					Read(packet, ref arg.AttackCount);
					Read(packet, ref arg.MinusShieldTime);
			}
			public class Factory : ReaL.ProtocolFactory{
				public static TBL.WD_Balance.ShieldAttack.Values.Factory selfInstance = null;
				public static void Init(){
					if( selfInstance != null){
						return;
					}
					// Registered under id 9 of the "WD_Balance" group.
					selfInstance = (TBL.WD_Balance.ShieldAttack.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance",9,new TBL.WD_Balance.ShieldAttack.Values.Factory());
				}
				public static TBL.WD_Balance.ShieldAttack.Values.Factory Instance() { return selfInstance; }
				public override string repository_id(){ return "TBL.WD_Balance.ShieldAttack";}
				public override ReaL.Protocol Create(){ return new TBL.WD_Balance.ShieldAttack.Values();}
			}
		}
	}
	/// <summary>
	/// Same pattern again, with Int32 AutoIndex and ShieldTime around two Int16 range bounds.
	/// </summary>
	public class Shield
	{
		public static System.Collections.Generic.List<TBL.WD_Balance.Shield.Values> list = new System.Collections.Generic.List<TBL.WD_Balance.Shield.Values>();
		public static System.Collections.Generic.Dictionary<System.Int32, TBL.WD_Balance.Shield.Values> map = new System.Collections.Generic.Dictionary<System.Int32, TBL.WD_Balance.Shield.Values>();
		public static void Add(TBL.WD_Balance.Shield.Values item) {
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		public static void ExcelLoad(string path,string language,string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try{
				importer.Open(path);
				string[,] content = importer.GetSheet("Shield",language);
				list.Clear();
				for(row=4;row<content.GetLength(0);++row){
					TBL.WD_Balance.Shield.Values values = new TBL.WD_Balance.Shield.Values();
					if(content[row,0].ToUpper() == "EOF" || content[row,0].Length == 0 )
						break;
					if(content[row,0][0]=='#') continue;
					// Columns 2 and 3 hold DestroyRangeMin and DestroyRangeMax as Int16 and column
					// 4 holds ShieldTime as Int32. Nothing here checks min against max, so a row
					// with min above max loads as written.
					values.AutoIndex = System.Convert.ToInt32(content[row,0]);
					col++;
					values.DestroyRangeMin = System.Convert.ToInt16(content[row,2]);
					col++;
					values.DestroyRangeMax = System.Convert.ToInt16(content[row,3]);
					col++;
					values.ShieldTime = System.Convert.ToInt32(content[row,4]);
					col++;
					foreach(TBL.WD_Balance.Shield.Values val in list)
					{
						if(val.AutoIndex==values.AutoIndex){
							throw new System.Exception("Shield.AutoIndex:" + val.AutoIndex.ToString() + ") Duplicated!!");
						}
					}
					Add(values);
				}
			}
			catch(System.Exception ex){
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(Shield) row:"+(row+1).ToString()+" col:"+System.Convert.ToChar(col+65) + "\n" + ex.ToString());
			}

			importer.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Records go out in list order, so a reader sees them in sheet order.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream){
				ReaL.Packet packet = new ReaL.Packet();
				foreach(TBL.WD_Balance.Shield.Values active in list)
				{
					packet.clear();
					active.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(),0,packet.getPacketSize());
				}
		}
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public System.Int32 AutoIndex;
			public System.Int16 DestroyRangeMin;
			public System.Int16 DestroyRangeMax;
			public System.Int32 ShieldTime;
			public override ReaL.Protocol Create(){ return new Values();}
			public override string repository_id(){ return "TBL.WD_Balance.Shield";}
			public override void Init(){ Init(this); }
			public static void Init(Values self){
				self.AutoIndex = (System.Int32)0;
				self.DestroyRangeMin = (System.Int16)0;
				self.DestroyRangeMax = (System.Int16)0;
				self.ShieldTime = (System.Int32)0;
			}
			public override ReaL.ProtocolFactory factoryObject() { return TBL.WD_Balance.Shield.Values.Factory.Instance();}
			public void CopyFrom(TBL.WD_Balance.Shield.Values arg)
			{
				AutoIndex = arg.AutoIndex;
				DestroyRangeMin = arg.DestroyRangeMin;
				DestroyRangeMax = arg.DestroyRangeMax;
				ShieldTime = arg.ShieldTime;
			}
			/// <summary>
			/// True only when all four fields match, since every comparison is ANDed into one flag.
			/// </summary>
			public bool Compare(TBL.WD_Balance.Shield.Values arg)
			{
				bool compare = true;
				compare &= AutoIndex == arg.AutoIndex;
				compare &= DestroyRangeMin == arg.DestroyRangeMin;
				compare &= DestroyRangeMax == arg.DestroyRangeMax;
				compare &= ShieldTime == arg.ShieldTime;
				return compare;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Balance.Shield.Values self = this;
				Read(packet, ref self);
			}
			/// <summary>
			/// Layout is Int32, Int16, Int16, Int32; Read below mirrors it field for field.
			/// </summary>
			public static void Write( ReaL.Packet packet, TBL.WD_Balance.Shield.Values arg){
					Write(packet, (System.Int32)arg.AutoIndex);
					Write(packet, (System.Int16)arg.DestroyRangeMin);
					Write(packet, (System.Int16)arg.DestroyRangeMax);
					Write(packet, (System.Int32)arg.ShieldTime);
			}
			public static void Read( ReaL.Packet packet, ref TBL.WD_Balance.Shield.Values arg){
					Read(packet, ref arg.AutoIndex);
					Read(packet, ref arg.DestroyRangeMin);
					Read(packet, ref arg.DestroyRangeMax);
					Read(packet, ref arg.ShieldTime);
			}
			public class Factory : ReaL.ProtocolFactory{
				public static TBL.WD_Balance.Shield.Values.Factory selfInstance = null;
				public static void Init(){
					if( selfInstance != null){
						return;
					}
					// Registered under id 10 of the "WD_Balance" group.
					selfInstance = (TBL.WD_Balance.Shield.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance",10,new TBL.WD_Balance.Shield.Values.Factory());
				}
				public static TBL.WD_Balance.Shield.Values.Factory Instance() { return selfInstance; }
				public override string repository_id(){ return "TBL.WD_Balance.Shield";}
				public override ReaL.Protocol Create(){ return new TBL.WD_Balance.Shield.Values();}
			}
		}
	}
	/// <summary>
	/// Same pattern, with an Int32 AutoIndex and three Int16 fields.
	/// </summary>
	public class Plunder
	{
		public static System.Collections.Generic.List<TBL.WD_Balance.Plunder.Values> list = new System.Collections.Generic.List<TBL.WD_Balance.Plunder.Values>();
		public static System.Collections.Generic.Dictionary<System.Int32, TBL.WD_Balance.Plunder.Values> map = new System.Collections.Generic.Dictionary<System.Int32, TBL.WD_Balance.Plunder.Values>();
		public static void Add(TBL.WD_Balance.Plunder.Values item) {
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		public static void ExcelLoad(string path,string language,string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try{
				importer.Open(path);
				string[,] content = importer.GetSheet("Plunder",language);
				list.Clear();
				for(row=4;row<content.GetLength(0);++row){
					TBL.WD_Balance.Plunder.Values values = new TBL.WD_Balance.Plunder.Values();
					if(content[row,0].ToUpper() == "EOF" || content[row,0].Length == 0 )
						break;
					if(content[row,0][0]=='#') continue;
					values.AutoIndex = System.Convert.ToInt32(content[row,0]);
					col++;
					// BPRangeMin and BPRangeMax come from columns 2 and 3 with no ordering check
					// between them; PlunderBouns comes from column 4. All three overflow past
					// 32767.
					values.BPRangeMin = System.Convert.ToInt16(content[row,2]);
					col++;
					values.BPRangeMax = System.Convert.ToInt16(content[row,3]);
					col++;
					values.PlunderBouns = System.Convert.ToInt16(content[row,4]);
					col++;
					foreach(TBL.WD_Balance.Plunder.Values val in list)
					{
						if(val.AutoIndex==values.AutoIndex){
							throw new System.Exception("Plunder.AutoIndex:" + val.AutoIndex.ToString() + ") Duplicated!!");
						}
					}
					Add(values);
				}
			}
			catch(System.Exception ex){
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(Plunder) row:"+(row+1).ToString()+" col:"+System.Convert.ToChar(col+65) + "\n" + ex.ToString());
			}

			importer.Dispose();
		}
		public static void ReadString(System.Collections.Generic.Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Each record becomes a separate packet, written back to back in list order.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream){
				ReaL.Packet packet = new ReaL.Packet();
				foreach(TBL.WD_Balance.Plunder.Values active in list)
				{
					packet.clear();
					active.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(),0,packet.getPacketSize());
				}
		}
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public System.Int32 AutoIndex;
			public System.Int16 BPRangeMin;
			public System.Int16 BPRangeMax;
			public System.Int16 PlunderBouns;
			public override ReaL.Protocol Create(){ return new Values();}
			public override string repository_id(){ return "TBL.WD_Balance.Plunder";}
			public override void Init(){ Init(this); }
			public static void Init(Values self){
				self.AutoIndex = (System.Int32)0;
				self.BPRangeMin = (System.Int16)0;
				self.BPRangeMax = (System.Int16)0;
				self.PlunderBouns = (System.Int16)0;
			}
			public override ReaL.ProtocolFactory factoryObject() { return TBL.WD_Balance.Plunder.Values.Factory.Instance();}
			public void CopyFrom(TBL.WD_Balance.Plunder.Values arg)
			{
				AutoIndex = arg.AutoIndex;
				BPRangeMin = arg.BPRangeMin;
				BPRangeMax = arg.BPRangeMax;
				PlunderBouns = arg.PlunderBouns;
			}
			public bool Compare(TBL.WD_Balance.Plunder.Values arg)
			{
				bool compare = true;
				compare &= AutoIndex == arg.AutoIndex;
				compare &= BPRangeMin == arg.BPRangeMin;
				compare &= BPRangeMax == arg.BPRangeMax;
				compare &= PlunderBouns == arg.PlunderBouns;
				return compare;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Balance.Plunder.Values self = this;
				Read(packet, ref self);
			}
			/// <summary>
			/// Layout is Int32 followed by three Int16 values; Read below must keep this order.
			/// </summary>
			public static void Write( ReaL.Packet packet, TBL.WD_Balance.Plunder.Values arg){
					Write(packet, (System.Int32)arg.AutoIndex);
					Write(packet, (System.Int16)arg.BPRangeMin);
					Write(packet, (System.Int16)arg.BPRangeMax);
					Write(packet, (System.Int16)arg.PlunderBouns);
			}
			public static void Read( ReaL.Packet packet, ref TBL.WD_Balance.Plunder.Values arg){
					Read(packet, ref arg.AutoIndex);
					Read(packet, ref arg.BPRangeMin);
					Read(packet, ref arg.BPRangeMax);
					Read(packet, ref arg.PlunderBouns);
			}
			public class Factory : ReaL.ProtocolFactory{
				public static TBL.WD_Balance.Plunder.Values.Factory selfInstance = null;
				public static void Init(){
					if( selfInstance != null){
						return;
					}
					// Registered under id 11 of the "WD_Balance" group.
					selfInstance = (TBL.WD_Balance.Plunder.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance",11,new TBL.WD_Balance.Plunder.Values.Factory());
				}
				public static TBL.WD_Balance.Plunder.Values.Factory Instance() { return selfInstance; }
				public override string repository_id(){ return "TBL.WD_Balance.Plunder";}
				public override ReaL.Protocol Create(){ return new TBL.WD_Balance.Plunder.Values();}
			}
		}
	}
}
