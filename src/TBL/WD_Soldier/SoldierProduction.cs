/*
 * Loads soldier recruiting rows from the "SoldierProduction" sheet into shared static storage and
 * writes them out as binary packets. ExcelLoad parses each data row into a Values record,
 * including two 16-bit fields and a float time, checks the SoldierAutoIndex key for repeats and
 * stores the record through Add. Add keeps load order in the list and key lookup in the map, and
 * WriteFile walks the list in that order. Factory.Init must run before factoryObject returns a
 * factory.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Soldier
{
	/// <summary>
	/// Recruiting cost and time per soldier and level, keyed by SoldierAutoIndex like SoldierBase;
	/// TableManager.GetSoldierProduction finds a row by (SoldierIndex, Level).
	/// </summary>
	public class SoldierProduction
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Setting the map by indexer replaces an earlier entry with the same SoldierAutoIndex,
		/// while the list holds every record added.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SoldierAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			// Declared before the try so the catch can report the position: row+1 is one-based,
			// and col+65 maps 0 to 'A' and 5 to 'F'.
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SoldierProduction", language);

				list.Clear();
				// Index 4 is the first data row; rows 0 to 3 are never parsed.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// "EOF" in any case or an empty first cell ends the load; a leading '#' skips
					// only that row.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Columns 0, 1 and 3 to 8 are read; column 2 is not.
					data.SoldierAutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.SoldierIndex = Convert.ToInt32(sheet[row, 1]);
					++col;
					data.Level = Convert.ToInt32(sheet[row, 3]);
					++col;
					// BuildingLevel and OrderNum use Convert.ToInt16, so a cell outside -32768 to
					// 32767, such as "40000", throws OverflowException, and the load stops with
					// this row in the message.
					data.BuildingLevel = Convert.ToInt16(sheet[row, 4]);
					++col;
					data.OrderNum = Convert.ToInt16(sheet[row, 5]);
					++col;
					// Parsed with the current culture, so the cell's decimal separator must match
					// it.
					data.CompleteSec = Convert.ToSingle(sheet[row, 6]);
					++col;
					data.ProduceGold = Convert.ToInt32(sheet[row, 7]);
					++col;
					data.ProduceManaStone = Convert.ToInt32(sheet[row, 8]);
					++col;

					// Only SoldierAutoIndex is checked; two rows that share SoldierIndex and Level
					// but have different SoldierAutoIndex values both load.
					foreach (Values _data in list)
					{
						if( _data.SoldierAutoIndex == data.SoldierAutoIndex )
						{
							throw new Exception("SoldierProduction.SoldierAutoIndex:" + _data.SoldierAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				throw new Exception(" convert failure : excel(WD_Soldier).sheet(SoldierProduction) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet serves every record; clearing it each time keeps earlier bytes out, and
			// only getPacketSize bytes are written.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 SoldierAutoIndex;
			public Int32 SoldierIndex;
			public Int32 Level;
			public Int16 BuildingLevel;
			public Int16 OrderNum;
			public float CompleteSec;
			public Int32 ProduceGold;
			public Int32 ProduceManaStone;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Soldier.SoldierProduction"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SoldierAutoIndex = 0;
				self.SoldierIndex = 0;
				self.Level = 0;
				self.BuildingLevel = 0;
				self.OrderNum = 0;
				self.CompleteSec = 0f;
				self.ProduceGold = 0;
				self.ProduceManaStone = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SoldierAutoIndex = arg.SoldierAutoIndex;
				SoldierIndex = arg.SoldierIndex;
				Level = arg.Level;
				BuildingLevel = arg.BuildingLevel;
				OrderNum = arg.OrderNum;
				CompleteSec = arg.CompleteSec;
				ProduceGold = arg.ProduceGold;
				ProduceManaStone = arg.ProduceManaStone;
			}

			/// <summary>
			/// Every field is compared because &amp;= does not short-circuit; CompleteSec uses
			/// exact float equality.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SoldierAutoIndex == arg.SoldierAutoIndex;
				bRet &= SoldierIndex == arg.SoldierIndex;
				bRet &= Level == arg.Level;
				bRet &= BuildingLevel == arg.BuildingLevel;
				bRet &= OrderNum == arg.OrderNum;
				bRet &= CompleteSec == arg.CompleteSec;
				bRet &= ProduceGold == arg.ProduceGold;
				bRet &= ProduceManaStone == arg.ProduceManaStone;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// Read consumes these eight fields in this same order and with the same types, so the
			/// two methods must change together.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SoldierAutoIndex);
				ReaL.Protocol.Write(packet, arg.SoldierIndex);
				ReaL.Protocol.Write(packet, arg.Level);
				ReaL.Protocol.Write(packet, arg.BuildingLevel);
				ReaL.Protocol.Write(packet, arg.OrderNum);
				ReaL.Protocol.Write(packet, arg.CompleteSec);
				ReaL.Protocol.Write(packet, arg.ProduceGold);
				ReaL.Protocol.Write(packet, arg.ProduceManaStone);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SoldierAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.SoldierIndex);
				ReaL.Protocol.Read(packet, ref arg.Level);
				ReaL.Protocol.Read(packet, ref arg.BuildingLevel);
				ReaL.Protocol.Read(packet, ref arg.OrderNum);
				ReaL.Protocol.Read(packet, ref arg.CompleteSec);
				ReaL.Protocol.Read(packet, ref arg.ProduceGold);
				ReaL.Protocol.Read(packet, ref arg.ProduceManaStone);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers once under group "WD_Soldier" with id 2; SoldierLevelGrowth uses
					// id 5 in the same group, and Instance returns null before this runs.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Soldier", 2, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Soldier.SoldierProduction"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
