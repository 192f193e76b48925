/*
 * Loads the SoldierStat sheet into rows made of four integers and nine float stats. The rows are
 * kept in a static list in sheet order and in a static dictionary keyed by SoldierAutoIndex.
 * ExcelLoad clears the list, parses rows through Add, and must run before WriteFile, which streams
 * each row as one packet. Values defines the row and its packet encoding, in which Write and Read
 * share one field order. Its nested Factory registers the row type with the protocol broker under
 * the pair ("WD_Soldier", 3), so received packets can be rebuilt as Values.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Soldier
{
	/// <summary>
	/// Battle stats per soldier and level, keyed by SoldierAutoIndex; TableManager.GetSoldierStat
	/// finds a row by (SoldierIndex, Level).
	/// </summary>
	public class SoldierStat
	{
		/// <summary>
		/// Holds rows in sheet order, without skipped and commented rows; WriteFile sends them in
		/// this order.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The list grows on every call, while the map keeps the last row per key. They agree only
		/// because ExcelLoad throws on a repeated SoldierAutoIndex before it calls Add.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SoldierAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			// Declared outside the try so the catch can name the failing row. row is zero-based
			// and is printed as row+1, so index 4 appears as row 5.
			int row = 0;
			// Counts converted fields and is not reset between rows. The message prints it as the
			// character with code col+65, where 0 is A and 13 is N.
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SoldierStat", language);

				list.Clear();
				// Parsing begins at index 4, leaving the first four sheet rows out of the data.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// EOF matches in any letter case. Testing Length here also keeps the following
					// [0] index from running on an empty string.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// Rows whose key cell starts with '#' are skipped without reaching the list or
					// the duplicate check.
					if( sheet[row, 0][0] == '#' )
						continue;

					data.SoldierAutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.SoldierIndex = Convert.ToInt32(sheet[row, 1]);
					++col;
					// Column 2 is not read; Level comes from column 3.
					data.Level = Convert.ToInt32(sheet[row, 3]);
					++col;
					// Convert.ToInt32 throws on non-numeric text or on values outside Int32 range,
					// and the catch below wraps that exception.
					data.HitPoint = Convert.ToInt32(sheet[row, 4]);
					++col;
					// Convert.ToSingle parses with the current culture's number format, so the
					// decimal separator it accepts depends on the machine running the load.
					data.AtkPoint = Convert.ToSingle(sheet[row, 5]);
					++col;
					data.DefPoint = Convert.ToSingle(sheet[row, 6]);
					++col;
					data.AtkDelay = Convert.ToSingle(sheet[row, 7]);
					++col;
					data.MoveSpeed = Convert.ToSingle(sheet[row, 8]);
					++col;
					data.AIRange = Convert.ToSingle(sheet[row, 9]);
					++col;
					data.APRate_Building = Convert.ToSingle(sheet[row, 10]);
					++col;
					data.APRate_Soldier = Convert.ToSingle(sheet[row, 11]);
					++col;
					data.APRate_Hero = Convert.ToSingle(sheet[row, 12]);
					++col;
					data.RangeDmg_Reduce = Convert.ToSingle(sheet[row, 13]);
					++col;

					// Checks against every row already loaded. The thrown message ends up inside
					// the wrapping exception below.
					foreach (Values _data in list)
					{
						if( _data.SoldierAutoIndex == data.SoldierAutoIndex )
						{
							throw new Exception("SoldierStat.SoldierAutoIndex:" + _data.SoldierAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Any failure, including the duplicate check above, is rethrown as one exception.
				// It carries the workbook and sheet names, the position and the original exception
				// text.
				throw new Exception(" convert failure : excel(WD_Soldier).sheet(SoldierStat) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			// Runs only after the loop finishes without an exception.
			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				// The same packet is reused for every row, so it is cleared before each one.
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				// Only the first getPacketSize bytes of the buffer are written, giving one record
				// per row in list order.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// One sheet row with public, mutable fields. Init resets all of them to zero.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 SoldierAutoIndex;
			public Int32 SoldierIndex;
			public Int32 Level;
			public Int32 HitPoint;
			public float AtkPoint;
			public float DefPoint;
			public float AtkDelay;
			public float MoveSpeed;
			public float AIRange;
			public float APRate_Building;
			public float APRate_Soldier;
			public float APRate_Hero;
			public float RangeDmg_Reduce;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Soldier.SoldierStat"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SoldierAutoIndex = 0;
				self.SoldierIndex = 0;
				self.Level = 0;
				self.HitPoint = 0;
				self.AtkPoint = 0f;
				self.DefPoint = 0f;
				self.AtkDelay = 0f;
				self.MoveSpeed = 0f;
				self.AIRange = 0f;
				self.APRate_Building = 0f;
				self.APRate_Soldier = 0f;
				self.APRate_Hero = 0f;
				self.RangeDmg_Reduce = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SoldierAutoIndex = arg.SoldierAutoIndex;
				SoldierIndex = arg.SoldierIndex;
				Level = arg.Level;
				HitPoint = arg.HitPoint;
				AtkPoint = arg.AtkPoint;
				DefPoint = arg.DefPoint;
				AtkDelay = arg.AtkDelay;
				MoveSpeed = arg.MoveSpeed;
				AIRange = arg.AIRange;
				APRate_Building = arg.APRate_Building;
				APRate_Soldier = arg.APRate_Soldier;
				APRate_Hero = arg.APRate_Hero;
				RangeDmg_Reduce = arg.RangeDmg_Reduce;
			}

			/// <summary>
			/// &amp;= checks every field without stopping early. The floats compare with exact ==,
			/// so values that differ only by rounding count as different.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SoldierAutoIndex == arg.SoldierAutoIndex;
				bRet &= SoldierIndex == arg.SoldierIndex;
				bRet &= Level == arg.Level;
				bRet &= HitPoint == arg.HitPoint;
				bRet &= AtkPoint == arg.AtkPoint;
				bRet &= DefPoint == arg.DefPoint;
				bRet &= AtkDelay == arg.AtkDelay;
				bRet &= MoveSpeed == arg.MoveSpeed;
				bRet &= AIRange == arg.AIRange;
				bRet &= APRate_Building == arg.APRate_Building;
				bRet &= APRate_Soldier == arg.APRate_Soldier;
				bRet &= APRate_Hero == arg.APRate_Hero;
				bRet &= RangeDmg_Reduce == arg.RangeDmg_Reduce;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// Emits the base protocol part through ReaL.Protocol.Write, then the thirteen
					// fields through Write.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// A class cannot pass this by ref, so a local reference to the same object is
				// passed and Read fills this instance.
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// The order of these writes is the packet layout. Read must list the same fields with
			/// the same types in the same order, or every later field shifts.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SoldierAutoIndex);
				ReaL.Protocol.Write(packet, arg.SoldierIndex);
				ReaL.Protocol.Write(packet, arg.Level);
				ReaL.Protocol.Write(packet, arg.HitPoint);
				ReaL.Protocol.Write(packet, arg.AtkPoint);
				ReaL.Protocol.Write(packet, arg.DefPoint);
				ReaL.Protocol.Write(packet, arg.AtkDelay);
				ReaL.Protocol.Write(packet, arg.MoveSpeed);
				ReaL.Protocol.Write(packet, arg.AIRange);
				ReaL.Protocol.Write(packet, arg.APRate_Building);
				ReaL.Protocol.Write(packet, arg.APRate_Soldier);
				ReaL.Protocol.Write(packet, arg.APRate_Hero);
				ReaL.Protocol.Write(packet, arg.RangeDmg_Reduce);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				// Reads in exactly the order Write emits, straight into the fields of arg.
				ReaL.Protocol.Read(packet, ref arg.SoldierAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.SoldierIndex);
				ReaL.Protocol.Read(packet, ref arg.Level);
				ReaL.Protocol.Read(packet, ref arg.HitPoint);
				ReaL.Protocol.Read(packet, ref arg.AtkPoint);
				ReaL.Protocol.Read(packet, ref arg.DefPoint);
				ReaL.Protocol.Read(packet, ref arg.AtkDelay);
				ReaL.Protocol.Read(packet, ref arg.MoveSpeed);
				ReaL.Protocol.Read(packet, ref arg.AIRange);
				ReaL.Protocol.Read(packet, ref arg.APRate_Building);
				ReaL.Protocol.Read(packet, ref arg.APRate_Soldier);
				ReaL.Protocol.Read(packet, ref arg.APRate_Hero);
				ReaL.Protocol.Read(packet, ref arg.RangeDmg_Reduce);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers one Factory on the first call only. Until then, Instance, and
					// therefore factoryObject, return null.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Soldier", 3, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Soldier.SoldierStat"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
