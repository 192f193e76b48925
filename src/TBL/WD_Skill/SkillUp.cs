/*
 * Loads skill upgrade cost rows from the "SkillUp" sheet into shared static storage and writes
 * them out as binary packets. ExcelLoad parses each data row into a Values record, rejects a
 * repeated SkillIndex and stores the record through Add, which fills both the ordered list and the
 * SkillIndex lookup map. WriteFile serializes the list in load order, so it writes nothing until
 * ExcelLoad or Add has filled the list. Factory.Init must run before factoryObject returns
 * anything but null.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Skill
{
	/// <summary>
	/// What raising a skill costs, keyed by SkillIndex; NeedItem 0 or -1 means no item.
	/// </summary>
	public class SkillUp
	{
		/// <summary>
		/// Rows in load order; WriteFile emits records in this same order.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// A repeated key replaces the map entry, while both records stay in the list; ExcelLoad
		/// rejects repeats before it calls this.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SkillIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			// row and col are declared outside the try so the catch can report where parsing
			// stopped: row+1 gives a one-based row, and Convert.ToChar(col+65) turns 0 into 'A'
			// and 3 into 'D'.
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SkillUp", language);

				list.Clear();
				// Row indexes 0 to 3 are never read; data starts at index 4.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// load; a first cell starting with '#' skips only that row.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Columns 0 and 2 to 7 are read, and column 1 is not; Convert.ToInt32 throws
					// on text or on values outside Int32, and the catch below rewraps that.
					data.SkillIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.NeedSoldierLevel = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.NeedBlackSmithLevel = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.NeedGold = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.NeedMana = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.NeedItem = Convert.ToInt32(sheet[row, 6]);
					++col;
					data.NeedItemAmount = Convert.ToInt32(sheet[row, 7]);
					++col;

					// Each new SkillIndex is checked against every row loaded so far; the
					// exception thrown here is also caught below and rewrapped with the row.
					foreach (Values _data in list)
					{
						if( _data.SkillIndex == data.SkillIndex )
						{
							throw new Exception("SkillUp.SkillIndex:" + _data.SkillIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				throw new Exception(" convert failure : excel(WD_Skill).sheet(SkillUp) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet is reused: it is cleared before each record so no bytes carry over, and
			// only getPacketSize bytes of its buffer are written.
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
			public Int32 SkillIndex;
			public Int32 NeedSoldierLevel;
			public Int32 NeedBlackSmithLevel;
			public Int32 NeedGold;
			public Int32 NeedMana;
			public Int32 NeedItem;
			public Int32 NeedItemAmount;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Skill.SkillUp"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SkillIndex = 0;
				self.NeedSoldierLevel = 0;
				self.NeedBlackSmithLevel = 0;
				self.NeedGold = 0;
				self.NeedMana = 0;
				self.NeedItem = 0;
				self.NeedItemAmount = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SkillIndex = arg.SkillIndex;
				NeedSoldierLevel = arg.NeedSoldierLevel;
				NeedBlackSmithLevel = arg.NeedBlackSmithLevel;
				NeedGold = arg.NeedGold;
				NeedMana = arg.NeedMana;
				NeedItem = arg.NeedItem;
				NeedItemAmount = arg.NeedItemAmount;
			}

			/// <summary>
			/// &amp;= does not short-circuit, so every field is compared; the result is true only
			/// when all seven match.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SkillIndex == arg.SkillIndex;
				bRet &= NeedSoldierLevel == arg.NeedSoldierLevel;
				bRet &= NeedBlackSmithLevel == arg.NeedBlackSmithLevel;
				bRet &= NeedGold == arg.NeedGold;
				bRet &= NeedMana == arg.NeedMana;
				bRet &= NeedItem == arg.NeedItem;
				bRet &= NeedItemAmount == arg.NeedItemAmount;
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
			/// Read takes the fields back in the same order and types, so a field added here must
			/// be added there at the same position.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SkillIndex);
				ReaL.Protocol.Write(packet, arg.NeedSoldierLevel);
				ReaL.Protocol.Write(packet, arg.NeedBlackSmithLevel);
				ReaL.Protocol.Write(packet, arg.NeedGold);
				ReaL.Protocol.Write(packet, arg.NeedMana);
				ReaL.Protocol.Write(packet, arg.NeedItem);
				ReaL.Protocol.Write(packet, arg.NeedItemAmount);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SkillIndex);
				ReaL.Protocol.Read(packet, ref arg.NeedSoldierLevel);
				ReaL.Protocol.Read(packet, ref arg.NeedBlackSmithLevel);
				ReaL.Protocol.Read(packet, ref arg.NeedGold);
				ReaL.Protocol.Read(packet, ref arg.NeedMana);
				ReaL.Protocol.Read(packet, ref arg.NeedItem);
				ReaL.Protocol.Read(packet, ref arg.NeedItemAmount);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers once with the broker under group "WD_Skill" and id 7; later calls
					// return early, and Instance returns null until this has run.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Skill", 7, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Skill.SkillUp"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
