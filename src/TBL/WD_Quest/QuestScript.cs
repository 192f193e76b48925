/*
 * Loads quest text and NPC records from the QuestScript sheet into a shared list and a
 * QuestIndex-keyed map, then serializes the list as packets. ExcelLoad fills both collections
 * through Add. WriteFile later streams them in sheet order. Values is the record: it carries its
 * own field-by-field init, copy, compare and packet read/write, and each of those must list the
 * fields in the same order. The nested Factory registers the record type with ReaL.ProtocolBroker,
 * and factoryObject returns null until Factory.Init has run.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Quest
{
	/// <summary>
	/// Texts and NPC of a quest keyed by QuestIndex; UesTutorial is "TRUE" for quests that start a
	/// tutorial.
	/// </summary>
	public class QuestScript
	{
		/// <summary>
		/// Holds records in sheet order; WriteFile walks this list, so it decides the order of
		/// records in the output stream.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Gives direct lookup by QuestIndex; it is filled only through Add.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The map indexer overwrites an existing key instead of throwing, so a repeated QuestIndex
		/// would pass silently here; ExcelLoad's list scan is what rejects duplicates before this
		/// call.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.QuestIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("QuestScript", language);

				// Emptying list makes a reload start from no records, and the duplicate scan below
				// only looks at list.
				list.Clear();
				// Indices 0 to 3 are header rows, so data starts at index 4, which the error
				// message reports as row 5.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// This test runs before the '#' test, so the [0] lookup below never reaches an
					// empty string; "eof" in any case ends the sheet too.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Column 0 (A) is the key, column 1 (B) is never read, and the fields run from
					// column 2 (C) to 12 (M).
					data.QuestIndex = Convert.ToInt32(sheet[row, 0]);
					// col counts converted fields and is turned into the letter shown in the error
					// message.
					++col;
					// Convert.ToInt16 takes -32768 to 32767; a cell such as "40000" throws
					// OverflowException, which the catch reports with this row.
					data.OrderNum = Convert.ToInt16(sheet[row, 2]);
					++col;
					data.QuestName_Index = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.QuestDescription_Index = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.QuestConditionDescription_Index = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.QuestStartTalkSting_Index = Convert.ToInt32(sheet[row, 6]);
					++col;
					data.QuestCompliteTalkSting_Index = Convert.ToInt32(sheet[row, 7]);
					++col;
					data.NPCIndex = Convert.ToInt32(sheet[row, 8]);
					++col;
					// Byte range is 0 to 255, so "256" throws OverflowException and a non-number
					// such as "A" throws FormatException.
					data.NPCLookIndex = Convert.ToByte(sheet[row, 9]);
					++col;
					data.Ment = Convert.ToInt32(sheet[row, 10]);
					++col;
					data.MaterialGuideIndexs = Convert.ToInt32(sheet[row, 11]);
					++col;
					// Kept as the raw cell text; Convert.ToString on a string returns the same
					// text, so no value is rejected here.
					data.UesTutorial = Convert.ToString(sheet[row, 12]);
					++col;

					// A linear scan over everything loaded so far, which makes the load quadratic
					// in row count but catches a repeated key that the map alone would hide.
					foreach (Values _data in list)
					{
						if( _data.QuestIndex == data.QuestIndex )
						{
							throw new Exception("QuestScript.QuestIndex:" + _data.QuestIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Every failure, the duplicate one included, is wrapped with the position: row
				// index 9 prints "row:10", and col+65 maps 0 to 'A' and 2 to 'C'. The inner
				// exception text, stack trace included, follows after a newline.
				throw new Exception(" convert failure : excel(WD_Quest).sheet(QuestScript) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet is reused for all records, so it must be cleared before each record is
			// written.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				// Records are written back to back with no separator or count, each taking
				// getPacketSize bytes of the buffer.
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 QuestIndex;
			public Int16 OrderNum;
			public Int32 QuestName_Index;
			public Int32 QuestDescription_Index;
			public Int32 QuestConditionDescription_Index;
			public Int32 QuestStartTalkSting_Index;
			public Int32 QuestCompliteTalkSting_Index;
			public Int32 NPCIndex;
			public byte NPCLookIndex;
			public Int32 Ment;
			public Int32 MaterialGuideIndexs;
			public string UesTutorial = string.Empty;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Quest.QuestScript"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.QuestIndex = 0;
				self.OrderNum = 0;
				self.QuestName_Index = 0;
				self.QuestDescription_Index = 0;
				self.QuestConditionDescription_Index = 0;
				self.QuestStartTalkSting_Index = 0;
				self.QuestCompliteTalkSting_Index = 0;
				self.NPCIndex = 0;
				self.NPCLookIndex = 0;
				self.Ment = 0;
				self.MaterialGuideIndexs = 0;
				self.UesTutorial = string.Empty;
			}

			/// <summary>
			/// Returns null until Factory.Init has registered the factory.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				QuestIndex = arg.QuestIndex;
				OrderNum = arg.OrderNum;
				QuestName_Index = arg.QuestName_Index;
				QuestDescription_Index = arg.QuestDescription_Index;
				QuestConditionDescription_Index = arg.QuestConditionDescription_Index;
				QuestStartTalkSting_Index = arg.QuestStartTalkSting_Index;
				QuestCompliteTalkSting_Index = arg.QuestCompliteTalkSting_Index;
				NPCIndex = arg.NPCIndex;
				NPCLookIndex = arg.NPCLookIndex;
				Ment = arg.Ment;
				MaterialGuideIndexs = arg.MaterialGuideIndexs;
				UesTutorial = arg.UesTutorial;
			}

			/// <summary>
			/// &amp;= evaluates every field with no short-circuit; strings compare by value, so two
			/// equal UesTutorial texts match even as separate objects.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= QuestIndex == arg.QuestIndex;
				bRet &= OrderNum == arg.OrderNum;
				bRet &= QuestName_Index == arg.QuestName_Index;
				bRet &= QuestDescription_Index == arg.QuestDescription_Index;
				bRet &= QuestConditionDescription_Index == arg.QuestConditionDescription_Index;
				bRet &= QuestStartTalkSting_Index == arg.QuestStartTalkSting_Index;
				bRet &= QuestCompliteTalkSting_Index == arg.QuestCompliteTalkSting_Index;
				bRet &= NPCIndex == arg.NPCIndex;
				bRet &= NPCLookIndex == arg.NPCLookIndex;
				bRet &= Ment == arg.Ment;
				bRet &= MaterialGuideIndexs == arg.MaterialGuideIndexs;
				bRet &= UesTutorial == arg.UesTutorial;
				return bRet;
			}

			/// <summary>
			/// The base Protocol part goes out first and then the fields, in the order Write lists
			/// them.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// Values is a class, so the ref only hands the local over; Read fills this same
				// object.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.QuestIndex);
				ReaL.Protocol.Write(packet, arg.OrderNum);
				ReaL.Protocol.Write(packet, arg.QuestName_Index);
				ReaL.Protocol.Write(packet, arg.QuestDescription_Index);
				ReaL.Protocol.Write(packet, arg.QuestConditionDescription_Index);
				ReaL.Protocol.Write(packet, arg.QuestStartTalkSting_Index);
				ReaL.Protocol.Write(packet, arg.QuestCompliteTalkSting_Index);
				ReaL.Protocol.Write(packet, arg.NPCIndex);
				ReaL.Protocol.Write(packet, arg.NPCLookIndex);
				ReaL.Protocol.Write(packet, arg.Ment);
				ReaL.Protocol.Write(packet, arg.MaterialGuideIndexs);
				ReaL.Protocol.Write(packet, arg.UesTutorial);
			}

			/// <summary>
			/// Must read the same fields in the same order and with the same types as Write, or
			/// every later field is read from the wrong bytes.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.QuestIndex);
				ReaL.Protocol.Read(packet, ref arg.OrderNum);
				ReaL.Protocol.Read(packet, ref arg.QuestName_Index);
				ReaL.Protocol.Read(packet, ref arg.QuestDescription_Index);
				ReaL.Protocol.Read(packet, ref arg.QuestConditionDescription_Index);
				ReaL.Protocol.Read(packet, ref arg.QuestStartTalkSting_Index);
				ReaL.Protocol.Read(packet, ref arg.QuestCompliteTalkSting_Index);
				ReaL.Protocol.Read(packet, ref arg.NPCIndex);
				ReaL.Protocol.Read(packet, ref arg.NPCLookIndex);
				ReaL.Protocol.Read(packet, ref arg.Ment);
				ReaL.Protocol.Read(packet, ref arg.MaterialGuideIndexs);
				ReaL.Protocol.Read(packet, ref arg.UesTutorial);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers under "WD_Quest" with number 2. The guard above makes repeated
					// Init calls do nothing, and the broker's return value is cast back to
					// Factory.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Quest", 2, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Quest.QuestScript"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
