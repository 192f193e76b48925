/*
 * Defines three balance tables, BattleResultCalc, DestroyCalc and CashValueCalc, on one shared
 * pattern. Each has a nested Values row class that is a Protocol, a nested Factory registered with
 * ProtocolBroker in the "WD_Balance" group under its own number, and static list and map
 * containers keyed by a short index. ExcelLoad fills the containers from the table's own sheet,
 * WriteFile streams each row as one packet, and the Loader's ReadStream restores rows through Add.
 * On each Values class, Write and Read define the record layout and must list the fields in the
 * same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_Balance
{
	public class BattleResultCalc
	{
		/// <summary>
		/// One BattleResultCalc row; AutoIndex is the key for map and for the duplicate check in
		/// ExcelLoad.
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public short AutoIndex;	// 인덱스
			public string Variable = string.Empty;	// 변수
			public float Value;	// 값

			public Values() {}
			public override Protocol Create()				{ return new Values(); }
			public override string repository_id()			{ return "TBL.WD_Balance.BattleResultCalc"; }
			public override void Init()						{ Init(this); }
			/// <summary>
			/// Resets fields to the same defaults the initializers give, with strings set to empty
			/// rather than null.
			/// </summary>
			public static void Init(Values self)
			{
				self.AutoIndex = 0;
				self.Variable = string.Empty;
				self.Value = 0.0f;
			}
			
			public override ProtocolFactory factoryObject() { return Values.Factory.Instance(); }
			public class Factory : ProtocolFactory
			{
				public static Values.Factory selfInstance = null;
				public static void Init()
				{
					// The guard makes registration happen once; this table takes number 0 in the
					// group, DestroyCalc 1 and CashValueCalc 2.
					if( selfInstance != null ) return;
					selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_Balance", 0, new Values.Factory() );
				}
				public static Values.Factory Instance() { return selfInstance; }
				public override string repository_id()			{ return "TBL.WD_Balance.BattleResultCalc"; }
				public override Protocol Create()				{ return new Values(); }
			}

			public void CopyFrom( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				Variable = arg.Variable;
				Value = arg.Value;
			}

			/// <summary>
			/// Every field is checked with &amp;= and no early exit; the float is compared exactly,
			/// so values that differ in the last bit count as different.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool res = true;
				res &= AutoIndex == arg.AutoIndex;
				res &= Variable == arg.Variable;
				res &= Value == arg.Value;
				return res;
			}

			public override void WritePacket(Packet packet)
			{
				// The cast selects the Protocol overload of Write, so that data precedes the
				// fields written by the static Values overload on the next line.
				Write( packet, (Protocol)this );
				Write( packet, this);
			}

			public override void ReadPacket(Packet packet)
			{
				// `this` cannot be passed by ref inside a class, so a local alias is used and Read
				// fills this same object.
				Values res = this;
				Read(packet, ref res);
			}

			/// <summary>
			/// Layout is short, string, float, and must stay in step with Read.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Write(packet, arg.AutoIndex);
				Write(packet, arg.Variable);
				Write(packet, arg.Value);
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Read(packet, ref arg.AutoIndex);
				Read(packet, ref arg.Variable);
				Read(packet, ref arg.Value);
			}
		}

		public BattleResultCalc() {}

		public static List<Values>			list	= new List<Values>();
		public static Dictionary<short, Values> map	= new Dictionary<short, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			// Add does no duplicate check; ExcelLoad checks before calling it, ReadStream does
			// not, and map then holds the last row with a key.
			map[item.AutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] sheetData	= importer.GetSheet("BattleResultCalc",language);
				
				list.Clear();

				// Rows 0 to 3 are never read; "EOF" in any case or an empty first cell ends the
				// table, and a leading '#' skips the row.
				for (row = 4; row < sheetData.GetLength(0); ++row)
				{
					Values item	= new Values();
					if (sheetData[row, 0].ToUpper() == "EOF" || sheetData[row, 0].Length == 0) break;
					if (sheetData[row, 0][0] == '#') continue;
					
// ToInt16 throws for non-numeric text or values outside -32768 to 32767, which the catch below
// turns into a convert failure; sheet columns 1 and 2 are not read.
item.AutoIndex = System.Convert.ToInt16(sheetData[row, 0]);
col++;
item.Variable = System.Convert.ToString(sheetData[row, 3]);
col++;
item.Value = System.Convert.ToSingle(sheetData[row, 4]);
col++;

					// Scans rows accepted so far, so a repeated AutoIndex aborts the whole load
					// through the catch below.
					foreach (Values colItem in list)
					{
						if (colItem.AutoIndex == item.AutoIndex)
							throw new System.Exception("BattleResultCalc.AutoIndex:"+colItem.AutoIndex+") Duplicated!!"); 
					}
					
					Add(item);
				}
			}
			catch (System.Exception e)
			{
				// row + 1 gives a 1-based row, so index 4 reports row 5; col+65 turns the count of
				// converted fields into a letter, 0 giving 'A'.
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(BattleResultCalc) row:" + (row + 1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}

			importer.Dispose();
			
		}
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		

		public static void WriteFile(Stream stream)
		{
			// One Packet is reused, cleared before each row so every write carries only that row.
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

	public class DestroyCalc
	{
		/// <summary>
		/// One DestroyCalc row with four fields, keyed by DestroyCalcAutoIndex.
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public short DestroyCalcAutoIndex;	// 인덱스
			public string DestroyCalcType = string.Empty;
			public string value_type = string.Empty;	// 값타입
			public float Value;

			public Values() {}
			public override Protocol Create()				{ return new Values(); }
			public override string repository_id()			{ return "TBL.WD_Balance.DestroyCalc"; }
			public override void Init()						{ Init(this); }
			public static void Init(Values self)
			{
				self.DestroyCalcAutoIndex = 0;
				self.DestroyCalcType = string.Empty;
				self.value_type = string.Empty;
				self.Value = 0.0f;
			}
			
			public override ProtocolFactory factoryObject() { return Values.Factory.Instance(); }
			public class Factory : ProtocolFactory
			{
				public static Values.Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null ) return;
					// Registered once as number 1 in the "WD_Balance" group.
					selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_Balance", 1, new Values.Factory() );
				}
				public static Values.Factory Instance() { return selfInstance; }
				public override string repository_id()			{ return "TBL.WD_Balance.DestroyCalc"; }
				public override Protocol Create()				{ return new Values(); }
			}

			public void CopyFrom( Values arg )
			{
				DestroyCalcAutoIndex = arg.DestroyCalcAutoIndex;
				DestroyCalcType = arg.DestroyCalcType;
				value_type = arg.value_type;
				Value = arg.Value;
			}

			public bool Compare( Values arg )
			{
				bool res = true;
				res &= DestroyCalcAutoIndex == arg.DestroyCalcAutoIndex;
				res &= DestroyCalcType == arg.DestroyCalcType;
				res &= value_type == arg.value_type;
				res &= Value == arg.Value;
				return res;
			}

			public override void WritePacket(Packet packet)
			{
				Write( packet, (Protocol)this );
				Write( packet, this);
			}

			public override void ReadPacket(Packet packet)
			{
				Values res = this;
				Read(packet, ref res);
			}

			/// <summary>
			/// Layout is short, string, string, float, and must stay in step with Read.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Write(packet, arg.DestroyCalcAutoIndex);
				Write(packet, arg.DestroyCalcType);
				Write(packet, arg.value_type);
				Write(packet, arg.Value);
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Read(packet, ref arg.DestroyCalcAutoIndex);
				Read(packet, ref arg.DestroyCalcType);
				Read(packet, ref arg.value_type);
				Read(packet, ref arg.Value);
			}
		}

		public DestroyCalc() {}

		public static List<Values>			list	= new List<Values>();
		public static Dictionary<short, Values> map	= new Dictionary<short, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			// list keeps every row; map keeps only the last row added for each
			// DestroyCalcAutoIndex.
			map[item.DestroyCalcAutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] sheetData	= importer.GetSheet("DestroyCalc",language);
				
				list.Clear();

				for (row = 4; row < sheetData.GetLength(0); ++row)
				{
					Values item	= new Values();
					if (sheetData[row, 0].ToUpper() == "EOF" || sheetData[row, 0].Length == 0) break;
					if (sheetData[row, 0][0] == '#') continue;
					
// Sheet column 1 is not read; col counts fields converted in this call, so when it is 3 the
// message shows 'D'.
item.DestroyCalcAutoIndex = System.Convert.ToInt16(sheetData[row, 0]);
col++;
item.DestroyCalcType = System.Convert.ToString(sheetData[row, 2]);
col++;
item.value_type = System.Convert.ToString(sheetData[row, 3]);
col++;
item.Value = System.Convert.ToSingle(sheetData[row, 4]);
col++;

					foreach (Values colItem in list)
					{
						// A repeated DestroyCalcAutoIndex throws here and is reported through the
						// catch below.
						if (colItem.DestroyCalcAutoIndex == item.DestroyCalcAutoIndex)
							throw new System.Exception("DestroyCalc.DestroyCalcAutoIndex:"+colItem.DestroyCalcAutoIndex+") Duplicated!!"); 
					}
					
					Add(item);
				}
			}
			catch (System.Exception e)
			{
				// The message names the workbook group, the sheet, a 1-based row and the letter
				// computed from col.
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(DestroyCalc) row:" + (row + 1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}

			importer.Dispose();
			
		}
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		

		public static void WriteFile(Stream stream)
		{
			// Rows go out in list order, one cleared and refilled packet each.
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

	public class CashValueCalc
	{
		/// <summary>
		/// One CashValueCalc row of three fields, keyed by ZenValueAutoIndex.
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public short ZenValueAutoIndex;	// 인덱스
			public string CashValueCalcType = string.Empty;
			public float Value;	// 값

			public Values() {}
			public override Protocol Create()				{ return new Values(); }
			public override string repository_id()			{ return "TBL.WD_Balance.CashValueCalc"; }
			public override void Init()						{ Init(this); }
			public static void Init(Values self)
			{
				self.ZenValueAutoIndex = 0;
				self.CashValueCalcType = string.Empty;
				self.Value = 0.0f;
			}
			
			public override ProtocolFactory factoryObject() { return Values.Factory.Instance(); }
			public class Factory : ProtocolFactory
			{
				public static Values.Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null ) return;
					// Registered once as number 2 in the "WD_Balance" group.
					selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_Balance", 2, new Values.Factory() );
				}
				public static Values.Factory Instance() { return selfInstance; }
				public override string repository_id()			{ return "TBL.WD_Balance.CashValueCalc"; }
				public override Protocol Create()				{ return new Values(); }
			}

			public void CopyFrom( Values arg )
			{
				ZenValueAutoIndex = arg.ZenValueAutoIndex;
				CashValueCalcType = arg.CashValueCalcType;
				Value = arg.Value;
			}

			public bool Compare( Values arg )
			{
				bool res = true;
				res &= ZenValueAutoIndex == arg.ZenValueAutoIndex;
				res &= CashValueCalcType == arg.CashValueCalcType;
				res &= Value == arg.Value;
				return res;
			}

			public override void WritePacket(Packet packet)
			{
				Write( packet, (Protocol)this );
				Write( packet, this);
			}

			public override void ReadPacket(Packet packet)
			{
				Values res = this;
				Read(packet, ref res);
			}

			public static void Write(Packet packet, Values arg)
			{
				// Layout is short, string, float, and must stay in step with Read.
				Write(packet, arg.ZenValueAutoIndex);
				Write(packet, arg.CashValueCalcType);
				Write(packet, arg.Value);
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Read(packet, ref arg.ZenValueAutoIndex);
				Read(packet, ref arg.CashValueCalcType);
				Read(packet, ref arg.Value);
			}
		}

		public CashValueCalc() {}

		public static List<Values>			list	= new List<Values>();
		public static Dictionary<short, Values> map	= new Dictionary<short, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			// list keeps every row; map keeps only the last row added for each ZenValueAutoIndex.
			map[item.ZenValueAutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] sheetData	= importer.GetSheet("CashValueCalc",language);
				
				list.Clear();

				for (row = 4; row < sheetData.GetLength(0); ++row)
				{
					Values item	= new Values();
					if (sheetData[row, 0].ToUpper() == "EOF" || sheetData[row, 0].Length == 0) break;
					if (sheetData[row, 0][0] == '#') continue;
					
// Only sheet columns 0, 3 and 4 are read; ToInt16 throws for text outside the short range, which
// ends the load with a convert failure.
item.ZenValueAutoIndex = System.Convert.ToInt16(sheetData[row, 0]);
col++;
item.CashValueCalcType = System.Convert.ToString(sheetData[row, 3]);
col++;
item.Value = System.Convert.ToSingle(sheetData[row, 4]);
col++;

					foreach (Values colItem in list)
					{
						// A repeated ZenValueAutoIndex throws here and is reported through the
						// catch below.
						if (colItem.ZenValueAutoIndex == item.ZenValueAutoIndex)
							throw new System.Exception("CashValueCalc.ZenValueAutoIndex:"+colItem.ZenValueAutoIndex+") Duplicated!!"); 
					}
					
					Add(item);
				}
			}
			catch (System.Exception e)
			{
				// row + 1 makes the row 1-based; col+65 maps the converted-field count to a
				// letter, 0 giving 'A'.
				throw new System.Exception(" convert failure : excel(WD_Balance).sheet(CashValueCalc) row:" + (row + 1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}

			importer.Dispose();
			
		}
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		

		public static void WriteFile(Stream stream)
		{
			// Rows go out in list order, one cleared and refilled packet each.
			Packet packet = new Packet();
			foreach(Values item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
