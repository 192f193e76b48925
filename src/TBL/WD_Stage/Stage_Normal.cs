/*
 * Loads the Stage_Normal sheet into rows of 29 fields: an integer key, five Int16 values, five
 * name strings and eighteen more integers. The rows are kept in a static list in sheet order and
 * in a static dictionary keyed by StageIndex. ExcelLoad clears the list, parses each data row and
 * adds it through Add; WriteFile then streams the list as one packet per row. Values defines the
 * row, its reset, copy and comparison, and its packet layout, in which Write and Read must keep
 * one field order. The nested Factory registers the row type once with the protocol broker under
 * ("WD_Stage", 1).
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Stage
{
	/// <summary>
	/// Normal-difficulty stages keyed by StageIndex, in the same columns as Stage_Easy and Stage_Hard.
	/// </summary>
	public class Stage_Normal
	{
		/// <summary>
		/// Holds rows in sheet order, without skipped and commented rows; WriteFile emits them in
		/// this order.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Keyed by StageIndex. A later Add with the same key replaces the entry here, while the
		/// list keeps both rows.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Every row goes through here, so the list and the map are filled together.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.StageIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			// Kept outside the try so the catch can name the failing row. row is zero-based, so
			// the message's row+1 shows index 4 as row 5.
			int row = 0;
			// Increases after each converted field and is not reset per row. The message prints it
			// as the character with code col+65, so 0 shows A and 25 shows Z.
			int col = 0;
			// The importer is opened before GetSheet and is disposed at the end of a load that
			// succeeds.
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("Stage_Normal", language);

				// Clearing the list first means the duplicate check below sees only rows from this
				// load.
				list.Clear();
				// Data begins at index 4; the four rows above it are not parsed.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// EOF ends the load in any letter case, as does an empty key cell. The Length
					// test must stay before the [0] index below, which would throw on an empty
					// string.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// A '#' as the first character skips the row, so it is neither added nor
					// checked for duplicates.
					if( sheet[row, 0][0] == '#' )
						continue;

					// Column 1 is never read; the remaining fields come from columns 2 to 29 in
					// order.
					data.StageIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Convert.ToInt16 throws OverflowException for values outside -32768 to 32767
					// and FormatException for non-numeric text. Both reach the catch below.
					data.IsCurUse = Convert.ToInt16(sheet[row, 2]);
					++col;
					data.StageThema = Convert.ToInt16(sheet[row, 3]);
					++col;
					data.StageNumber = Convert.ToInt16(sheet[row, 4]);
					++col;
					data.StageLevel = Convert.ToInt16(sheet[row, 5]);
					++col;
					data.IsLastStageNumOfThema = Convert.ToInt16(sheet[row, 6]);
					++col;
					// Convert.ToString returns the cell text unchanged. Unlike the numeric
					// columns, a string column cannot fail conversion.
					data.Prefab_Name = Convert.ToString(sheet[row, 7]);
					++col;
					data.Xml_Name = Convert.ToString(sheet[row, 8]);
					++col;
					data.TriggerXml_Name = Convert.ToString(sheet[row, 9]);
					++col;
					data.Loading_AtlasName = Convert.ToString(sheet[row, 10]);
					++col;
					data.Loading_SpriteName = Convert.ToString(sheet[row, 11]);
					++col;
					// From here on, every column is parsed with Convert.ToInt32, so each cell must
					// hold an integer within Int32 range.
					data.ThemeSkillNameIndex = Convert.ToInt32(sheet[row, 12]);
					++col;
					data.ThemeSkillIndex = Convert.ToInt32(sheet[row, 13]);
					++col;
					data.FIRSTREWARD = Convert.ToInt32(sheet[row, 14]);
					++col;
					data.Drop_Gold = Convert.ToInt32(sheet[row, 15]);
					++col;
					data.Drop_Manastone = Convert.ToInt32(sheet[row, 16]);
					++col;
					data.Drop_Soul = Convert.ToInt32(sheet[row, 17]);
					++col;
					data.RandomBoxIndex = Convert.ToInt32(sheet[row, 18]);
					++col;
					data.BounsGold_ItemIndex = Convert.ToInt32(sheet[row, 19]);
					++col;
					data.Bouns_Gold = Convert.ToInt32(sheet[row, 20]);
					++col;
					data.BounsMana_ItemIndex = Convert.ToInt32(sheet[row, 21]);
					++col;
					data.Bouns_Manastone = Convert.ToInt32(sheet[row, 22]);
					++col;
					data.BounsHero_ItemIndex = Convert.ToInt32(sheet[row, 23]);
					++col;
					data.BounsStone_ItemIndex = Convert.ToInt32(sheet[row, 24]);
					++col;
					data.Need_Key = Convert.ToInt32(sheet[row, 25]);
					++col;
					data.WIN_Coin1 = Convert.ToInt32(sheet[row, 26]);
					++col;
					data.WIN_Coin2 = Convert.ToInt32(sheet[row, 27]);
					++col;
					data.WIN_Coin3 = Convert.ToInt32(sheet[row, 28]);
					++col;
					data.Lose_Coin = Convert.ToInt32(sheet[row, 29]);
					++col;

					// Compares against all rows loaded so far, so the first repeated StageIndex
					// stops the whole load.
					foreach (Values _data in list)
					{
						if( _data.StageIndex == data.StageIndex )
						{
							throw new Exception("Stage_Normal.StageIndex:" + _data.StageIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Wraps any failure, including the duplicate exception, with the workbook and
				// sheet names, the row, the column letter and the original exception text.
				throw new Exception(" convert failure : excel(WD_Stage).sheet(Stage_Normal) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			// Reached only when the loop ends without an exception.
			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet object is reused for every row.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				// Clearing first keeps each record from carrying the previous row's data.
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				// Writes getPacketSize bytes from the start of the buffer, so the stream receives
				// one record per row in list order.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// One sheet row with public, mutable fields. Its strings start as string.Empty rather than
		/// null.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 StageIndex;
			public Int16 IsCurUse;
			public Int16 StageThema;
			public Int16 StageNumber;
			public Int16 StageLevel;
			public Int16 IsLastStageNumOfThema;
			/// <summary>
			/// Initialised to string.Empty so a new Values has no null strings before ExcelLoad or
			/// Read fills it.
			/// </summary>
			public string Prefab_Name = string.Empty;
			public string Xml_Name = string.Empty;
			public string TriggerXml_Name = string.Empty;
			public string Loading_AtlasName = string.Empty;
			public string Loading_SpriteName = string.Empty;
			public Int32 ThemeSkillNameIndex;
			public Int32 ThemeSkillIndex;
			public Int32 FIRSTREWARD;
			public Int32 Drop_Gold;
			public Int32 Drop_Manastone;
			public Int32 Drop_Soul;
			public Int32 RandomBoxIndex;
			public Int32 BounsGold_ItemIndex;
			public Int32 Bouns_Gold;
			public Int32 BounsMana_ItemIndex;
			public Int32 Bouns_Manastone;
			public Int32 BounsHero_ItemIndex;
			public Int32 BounsStone_ItemIndex;
			public Int32 Need_Key;
			public Int32 WIN_Coin1;
			public Int32 WIN_Coin2;
			public Int32 WIN_Coin3;
			public Int32 Lose_Coin;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Stage.Stage_Normal"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Resets every field to zero or string.Empty, the same state a new Values starts in.
			/// </summary>
			public static void Init(Values self)
			{
				self.StageIndex = 0;
				self.IsCurUse = 0;
				self.StageThema = 0;
				self.StageNumber = 0;
				self.StageLevel = 0;
				self.IsLastStageNumOfThema = 0;
				self.Prefab_Name = string.Empty;
				self.Xml_Name = string.Empty;
				self.TriggerXml_Name = string.Empty;
				self.Loading_AtlasName = string.Empty;
				self.Loading_SpriteName = string.Empty;
				self.ThemeSkillNameIndex = 0;
				self.ThemeSkillIndex = 0;
				self.FIRSTREWARD = 0;
				self.Drop_Gold = 0;
				self.Drop_Manastone = 0;
				self.Drop_Soul = 0;
				self.RandomBoxIndex = 0;
				self.BounsGold_ItemIndex = 0;
				self.Bouns_Gold = 0;
				self.BounsMana_ItemIndex = 0;
				self.Bouns_Manastone = 0;
				self.BounsHero_ItemIndex = 0;
				self.BounsStone_ItemIndex = 0;
				self.Need_Key = 0;
				self.WIN_Coin1 = 0;
				self.WIN_Coin2 = 0;
				self.WIN_Coin3 = 0;
				self.Lose_Coin = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			/// <summary>
			/// Strings are copied as references, which is enough because .NET strings are
			/// immutable.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				StageIndex = arg.StageIndex;
				IsCurUse = arg.IsCurUse;
				StageThema = arg.StageThema;
				StageNumber = arg.StageNumber;
				StageLevel = arg.StageLevel;
				IsLastStageNumOfThema = arg.IsLastStageNumOfThema;
				Prefab_Name = arg.Prefab_Name;
				Xml_Name = arg.Xml_Name;
				TriggerXml_Name = arg.TriggerXml_Name;
				Loading_AtlasName = arg.Loading_AtlasName;
				Loading_SpriteName = arg.Loading_SpriteName;
				ThemeSkillNameIndex = arg.ThemeSkillNameIndex;
				ThemeSkillIndex = arg.ThemeSkillIndex;
				FIRSTREWARD = arg.FIRSTREWARD;
				Drop_Gold = arg.Drop_Gold;
				Drop_Manastone = arg.Drop_Manastone;
				Drop_Soul = arg.Drop_Soul;
				RandomBoxIndex = arg.RandomBoxIndex;
				BounsGold_ItemIndex = arg.BounsGold_ItemIndex;
				Bouns_Gold = arg.Bouns_Gold;
				BounsMana_ItemIndex = arg.BounsMana_ItemIndex;
				Bouns_Manastone = arg.Bouns_Manastone;
				BounsHero_ItemIndex = arg.BounsHero_ItemIndex;
				BounsStone_ItemIndex = arg.BounsStone_ItemIndex;
				Need_Key = arg.Need_Key;
				WIN_Coin1 = arg.WIN_Coin1;
				WIN_Coin2 = arg.WIN_Coin2;
				WIN_Coin3 = arg.WIN_Coin3;
				Lose_Coin = arg.Lose_Coin;
			}

			/// <summary>
			/// &amp;= evaluates all 29 comparisons without stopping early. Strings compare by value
			/// with ==.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= StageIndex == arg.StageIndex;
				bRet &= IsCurUse == arg.IsCurUse;
				bRet &= StageThema == arg.StageThema;
				bRet &= StageNumber == arg.StageNumber;
				bRet &= StageLevel == arg.StageLevel;
				bRet &= IsLastStageNumOfThema == arg.IsLastStageNumOfThema;
				bRet &= Prefab_Name == arg.Prefab_Name;
				bRet &= Xml_Name == arg.Xml_Name;
				bRet &= TriggerXml_Name == arg.TriggerXml_Name;
				bRet &= Loading_AtlasName == arg.Loading_AtlasName;
				bRet &= Loading_SpriteName == arg.Loading_SpriteName;
				bRet &= ThemeSkillNameIndex == arg.ThemeSkillNameIndex;
				bRet &= ThemeSkillIndex == arg.ThemeSkillIndex;
				bRet &= FIRSTREWARD == arg.FIRSTREWARD;
				bRet &= Drop_Gold == arg.Drop_Gold;
				bRet &= Drop_Manastone == arg.Drop_Manastone;
				bRet &= Drop_Soul == arg.Drop_Soul;
				bRet &= RandomBoxIndex == arg.RandomBoxIndex;
				bRet &= BounsGold_ItemIndex == arg.BounsGold_ItemIndex;
				bRet &= Bouns_Gold == arg.Bouns_Gold;
				bRet &= BounsMana_ItemIndex == arg.BounsMana_ItemIndex;
				bRet &= Bouns_Manastone == arg.Bouns_Manastone;
				bRet &= BounsHero_ItemIndex == arg.BounsHero_ItemIndex;
				bRet &= BounsStone_ItemIndex == arg.BounsStone_ItemIndex;
				bRet &= Need_Key == arg.Need_Key;
				bRet &= WIN_Coin1 == arg.WIN_Coin1;
				bRet &= WIN_Coin2 == arg.WIN_Coin2;
				bRet &= WIN_Coin3 == arg.WIN_Coin3;
				bRet &= Lose_Coin == arg.Lose_Coin;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// Emits the base protocol part through ReaL.Protocol.Write, then the row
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
			/// This sequence is the packet layout: StageIndex, then five Int16 values, then five
			/// strings, then eighteen integers. Read must match it field for field, or every later
			/// field is misread.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.StageIndex);
				ReaL.Protocol.Write(packet, arg.IsCurUse);
				ReaL.Protocol.Write(packet, arg.StageThema);
				ReaL.Protocol.Write(packet, arg.StageNumber);
				ReaL.Protocol.Write(packet, arg.StageLevel);
				ReaL.Protocol.Write(packet, arg.IsLastStageNumOfThema);
				ReaL.Protocol.Write(packet, arg.Prefab_Name);
				ReaL.Protocol.Write(packet, arg.Xml_Name);
				ReaL.Protocol.Write(packet, arg.TriggerXml_Name);
				ReaL.Protocol.Write(packet, arg.Loading_AtlasName);
				ReaL.Protocol.Write(packet, arg.Loading_SpriteName);
				ReaL.Protocol.Write(packet, arg.ThemeSkillNameIndex);
				ReaL.Protocol.Write(packet, arg.ThemeSkillIndex);
				ReaL.Protocol.Write(packet, arg.FIRSTREWARD);
				ReaL.Protocol.Write(packet, arg.Drop_Gold);
				ReaL.Protocol.Write(packet, arg.Drop_Manastone);
				ReaL.Protocol.Write(packet, arg.Drop_Soul);
				ReaL.Protocol.Write(packet, arg.RandomBoxIndex);
				ReaL.Protocol.Write(packet, arg.BounsGold_ItemIndex);
				ReaL.Protocol.Write(packet, arg.Bouns_Gold);
				ReaL.Protocol.Write(packet, arg.BounsMana_ItemIndex);
				ReaL.Protocol.Write(packet, arg.Bouns_Manastone);
				ReaL.Protocol.Write(packet, arg.BounsHero_ItemIndex);
				ReaL.Protocol.Write(packet, arg.BounsStone_ItemIndex);
				ReaL.Protocol.Write(packet, arg.Need_Key);
				ReaL.Protocol.Write(packet, arg.WIN_Coin1);
				ReaL.Protocol.Write(packet, arg.WIN_Coin2);
				ReaL.Protocol.Write(packet, arg.WIN_Coin3);
				ReaL.Protocol.Write(packet, arg.Lose_Coin);
			}

			/// <summary>
			/// Reads in exactly the order Write emits, writing straight into the fields of arg.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.StageIndex);
				ReaL.Protocol.Read(packet, ref arg.IsCurUse);
				ReaL.Protocol.Read(packet, ref arg.StageThema);
				ReaL.Protocol.Read(packet, ref arg.StageNumber);
				ReaL.Protocol.Read(packet, ref arg.StageLevel);
				ReaL.Protocol.Read(packet, ref arg.IsLastStageNumOfThema);
				ReaL.Protocol.Read(packet, ref arg.Prefab_Name);
				ReaL.Protocol.Read(packet, ref arg.Xml_Name);
				ReaL.Protocol.Read(packet, ref arg.TriggerXml_Name);
				ReaL.Protocol.Read(packet, ref arg.Loading_AtlasName);
				ReaL.Protocol.Read(packet, ref arg.Loading_SpriteName);
				ReaL.Protocol.Read(packet, ref arg.ThemeSkillNameIndex);
				ReaL.Protocol.Read(packet, ref arg.ThemeSkillIndex);
				ReaL.Protocol.Read(packet, ref arg.FIRSTREWARD);
				ReaL.Protocol.Read(packet, ref arg.Drop_Gold);
				ReaL.Protocol.Read(packet, ref arg.Drop_Manastone);
				ReaL.Protocol.Read(packet, ref arg.Drop_Soul);
				ReaL.Protocol.Read(packet, ref arg.RandomBoxIndex);
				ReaL.Protocol.Read(packet, ref arg.BounsGold_ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.Bouns_Gold);
				ReaL.Protocol.Read(packet, ref arg.BounsMana_ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.Bouns_Manastone);
				ReaL.Protocol.Read(packet, ref arg.BounsHero_ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.BounsStone_ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.Need_Key);
				ReaL.Protocol.Read(packet, ref arg.WIN_Coin1);
				ReaL.Protocol.Read(packet, ref arg.WIN_Coin2);
				ReaL.Protocol.Read(packet, ref arg.WIN_Coin3);
				ReaL.Protocol.Read(packet, ref arg.Lose_Coin);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registration happens on the first call only. Until then, Instance, and
					// therefore factoryObject, return null.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Stage", 1, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				/// <summary>
				/// Returns the same id as Values.repository_id, since both describe the same row
				/// type.
				/// </summary>
				public override string repository_id() { return "TBL.WD_Stage.Stage_Normal"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
