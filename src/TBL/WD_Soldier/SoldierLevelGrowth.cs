/*
 * Loads soldier level-up cost and time rows from the "SoldierLevelGrowth" sheet into shared static
 * storage and writes them out as binary packets. ExcelLoad turns each data row into a Values
 * record, rejects a repeated SoldierAutoIndex and stores the record through Add, which updates
 * both the ordered list and the lookup map. WriteFile serializes the list in the order rows were
 * loaded. Values supplies the packet layout, and Factory.Init must run before factoryObject
 * returns a factory.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Soldier
{
	/// <summary>
	/// Cost and time to raise a soldier to Level, keyed by SoldierAutoIndex.
	/// </summary>
	public class SoldierLevelGrowth
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The map indexer overwrites an existing entry for the same SoldierAutoIndex, while the
		/// list keeps both records.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SoldierAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			// Kept outside the try so the error message can name the failing spot: row 4 is
			// reported as row 5, and col 2 as letter 'C'.
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SoldierLevelGrowth", language);

				list.Clear();
				// Row indexes 0 to 3 are skipped; data begins at index 4.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// An empty first cell or "EOF" in any case stops reading; '#' at the start of
					// the first cell skips just that row.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Reads columns 0, 1 and 3 to 6; column 2 is not read.
					data.SoldierAutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.SoldierIndex = Convert.ToInt32(sheet[row, 1]);
					++col;
					data.Level = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.LevelUp_Gold = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.LevelUp_ManaStone = Convert.ToInt32(sheet[row, 5]);
					++col;
					// Convert.ToSingle parses with the current culture's number format, so the
					// decimal separator in the cell must match that culture or parsing fails or
					// misreads.
					data.LevelUp_Time = Convert.ToSingle(sheet[row, 6]);
					++col;

					// The new key is checked against all rows loaded so far; the duplicate
					// exception is caught below and rewrapped with the row position.
					foreach (Values _data in list)
					{
						if( _data.SoldierAutoIndex == data.SoldierAutoIndex )
						{
							throw new Exception("SoldierLevelGrowth.SoldierAutoIndex:" + _data.SoldierAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				throw new Exception(" convert failure : excel(WD_Soldier).sheet(SoldierLevelGrowth) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// The same packet is cleared for each record, and only getPacketSize bytes of its
			// buffer are sent to the stream.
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
			public Int32 LevelUp_Gold;
			public Int32 LevelUp_ManaStone;
			public float LevelUp_Time;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Soldier.SoldierLevelGrowth"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SoldierAutoIndex = 0;
				self.SoldierIndex = 0;
				self.Level = 0;
				self.LevelUp_Gold = 0;
				self.LevelUp_ManaStone = 0;
				self.LevelUp_Time = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SoldierAutoIndex = arg.SoldierAutoIndex;
				SoldierIndex = arg.SoldierIndex;
				Level = arg.Level;
				LevelUp_Gold = arg.LevelUp_Gold;
				LevelUp_ManaStone = arg.LevelUp_ManaStone;
				LevelUp_Time = arg.LevelUp_Time;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SoldierAutoIndex == arg.SoldierAutoIndex;
				bRet &= SoldierIndex == arg.SoldierIndex;
				bRet &= Level == arg.Level;
				bRet &= LevelUp_Gold == arg.LevelUp_Gold;
				bRet &= LevelUp_ManaStone == arg.LevelUp_ManaStone;
				// LevelUp_Time is compared with exact float equality, so two values that differ
				// only by rounding make Compare return false.
				bRet &= LevelUp_Time == arg.LevelUp_Time;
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
			/// The field order must match Read exactly, since each value is read back in sequence.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SoldierAutoIndex);
				ReaL.Protocol.Write(packet, arg.SoldierIndex);
				ReaL.Protocol.Write(packet, arg.Level);
				ReaL.Protocol.Write(packet, arg.LevelUp_Gold);
				ReaL.Protocol.Write(packet, arg.LevelUp_ManaStone);
				ReaL.Protocol.Write(packet, arg.LevelUp_Time);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SoldierAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.SoldierIndex);
				ReaL.Protocol.Read(packet, ref arg.Level);
				ReaL.Protocol.Read(packet, ref arg.LevelUp_Gold);
				ReaL.Protocol.Read(packet, ref arg.LevelUp_ManaStone);
				ReaL.Protocol.Read(packet, ref arg.LevelUp_Time);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers under group "WD_Soldier" with id 5, which differs from
					// SoldierProduction's id 2 in the same group; repeated calls return early.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Soldier", 5, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Soldier.SoldierLevelGrowth"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
