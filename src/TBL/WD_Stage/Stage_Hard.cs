/*
 * Reads the Stage_Hard sheet of a spreadsheet into Values rows keyed by StageIndex, keeps them in
 * shared static containers, and serialises them as consecutive packets. ExcelLoad walks the data
 * rows, converts 29 cells per row into typed fields, refuses a repeated StageIndex, and passes
 * each row to Add, which fills both list and map. WriteFile then writes list in load order, one
 * packet per row, through each row's WritePacket. Values carries the fields and the protocol
 * methods (creation through its Factory, reset, copy, compare, and packet write and read in one
 * fixed field order), so the packet layout is defined entirely by Write and Read.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Stage
{
	public class Stage_Hard
	{
		/// <summary>
		/// Ordered rows; WriteFile relies on this order, so rows come out as they appeared in the
		/// sheet.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Lookup by StageIndex, filled only through Add.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// Appends to list and assigns map by indexer; with a repeated StageIndex both rows would
		/// sit in list but map would keep only the later one, which is why ExcelLoad checks for
		/// duplicates first.
		/// </summary>
		public static void Add( Values item )
		{
			list.Add( item );
			map[item.StageIndex] = item;
		}

		/// <summary>
		/// The language argument picks the sheet variant passed to GetSheet; the parsed rows
		/// replace whatever list held before.
		/// </summary>
		public static void ExcelLoad( string path,string language, string languageType)
		{
			// row and col live outside the try so the catch can include the failing position in
			// its message.
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open( path );
				string[ , ] table = excel.GetSheet("Stage_Hard",language);
				// Cleared after the sheet is opened and fetched, so a failure in Open or GetSheet
				// leaves the earlier rows in list.
				list.Clear();
				// The first four rows (indexes 0 to 3) are not parsed; index 4 is reported as row
				// 5 on failure because the message prints row+1.
				row = 4;
				for ( ; row < table.GetLength(0) ; ++row )
				{
					Values instance = new Values();
					// ToUpper makes "eof", "Eof" and "EOF" all end the table; an empty first cell
					// ends it as well, which also keeps the [0] access below in range.
					if(table[row,0].ToUpper() == "EOF" || table[row, 0].Length == 0)
						break;
					// A leading '#' marks a row to skip, and that row is not stored.
					if(table[row,0][0] == '#')
						continue;
					// Column 0 is the key; column 1 is not read, and the remaining fields map
					// one-to-one onto columns 2 through 29.
					instance.StageIndex = System.Convert.ToInt32(table[row,0]);
					col++;
					// Columns 2 to 6 go into short fields; text outside -32768..32767, for example
					// "40000", throws an OverflowException and aborts the whole load.
					instance.IsCurUse = System.Convert.ToInt16(table[row,2]);
					col++;
					instance.StageThema = System.Convert.ToInt16(table[row,3]);
					col++;
					instance.StageNumber = System.Convert.ToInt16(table[row,4]);
					col++;
					instance.StageLevel = System.Convert.ToInt16(table[row,5]);
					col++;
					instance.IsLastStageNumOfThema = System.Convert.ToInt16(table[row,6]);
					col++;
					// Columns 7 to 11 are kept as text unchanged; Convert.ToString on a string
					// returns that same string.
					instance.Prefab_Name = System.Convert.ToString(table[row,7]);
					col++;
					instance.Xml_Name = System.Convert.ToString(table[row,8]);
					col++;
					instance.TriggerXml_Name = System.Convert.ToString(table[row,9]);
					col++;
					instance.Loading_AtlasName = System.Convert.ToString(table[row,10]);
					col++;
					instance.Loading_SpriteName = System.Convert.ToString(table[row,11]);
					col++;
					// Columns 12 to 29 are parsed as 32-bit integers; a blank or non-numeric cell
					// such as "abc" raises a FormatException, reported through the catch below.
					instance.ThemeSkillNameIndex = System.Convert.ToInt32(table[row,12]);
					col++;
					instance.ThemeSkillIndex = System.Convert.ToInt32(table[row,13]);
					col++;
					instance.FIRSTREWARD = System.Convert.ToInt32(table[row,14]);
					col++;
					instance.Drop_Gold = System.Convert.ToInt32(table[row,15]);
					col++;
					instance.Drop_Manastone = System.Convert.ToInt32(table[row,16]);
					col++;
					instance.Drop_Soul = System.Convert.ToInt32(table[row,17]);
					col++;
					instance.RandomBoxIndex = System.Convert.ToInt32(table[row,18]);
					col++;
					instance.BounsGold_ItemIndex = System.Convert.ToInt32(table[row,19]);
					col++;
					instance.Bouns_Gold = System.Convert.ToInt32(table[row,20]);
					col++;
					instance.BounsMana_ItemIndex = System.Convert.ToInt32(table[row,21]);
					col++;
					instance.Bouns_Manastone = System.Convert.ToInt32(table[row,22]);
					col++;
					instance.BounsHero_ItemIndex = System.Convert.ToInt32(table[row,23]);
					col++;
					instance.BounsStone_ItemIndex = System.Convert.ToInt32(table[row,24]);
					col++;
					instance.Need_Key = System.Convert.ToInt32(table[row,25]);
					col++;
					instance.WIN_Coin1 = System.Convert.ToInt32(table[row,26]);
					col++;
					instance.WIN_Coin2 = System.Convert.ToInt32(table[row,27]);
					col++;
					instance.WIN_Coin3 = System.Convert.ToInt32(table[row,28]);
					col++;
					instance.Lose_Coin = System.Convert.ToInt32(table[row,29]);
					col++;
					// Each new row is checked against every row already accepted, before Add, so a
					// repeated StageIndex stops the load instead of silently replacing the map
					// entry.
					foreach( Values target in list )
					{
						if( target.StageIndex == instance.StageIndex )
							throw new Exception( "Stage_Hard.StageIndex:" + target.StageIndex.ToString() + ") Duplicated!!" );
					}
					Add( instance );
				}
			}
			catch( Exception e )
			{
				// Wraps any failure, duplicates included, with the sheet name, the 1-based row and
				// the inner exception text, so the caller sees one exception type for every load
				// error.
				throw new Exception( " convert failure : excel(WD_Stage).sheet(Stage_Hard) row:" + (row+1) + " col:" + System.Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			excel.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			// A single Packet is cleared and refilled for each row; only getPacketSize bytes of
			// its buffer are written, and nothing separates one row's bytes from the next.
			ReaL.Packet target = new ReaL.Packet();
			foreach( Values value in list )
			{
				target.clear();
				value.WritePacket( target );
				target.setValidPacket( true );
				stream.Write(target.getPacketBuffer(), 0, target.getPacketSize());
			}
		}

		/// <summary>
		/// Fields are declared in the same order as the sheet columns they come from, and Write and
		/// Read follow that order as well.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Values()
			{
			}
			public int StageIndex;
			public short IsCurUse;
			public short StageThema;
			public short StageNumber;
			public short StageLevel;
			public short IsLastStageNumOfThema;
			public string Prefab_Name = string.Empty;
			public string Xml_Name = string.Empty;
			public string TriggerXml_Name = string.Empty;
			public string Loading_AtlasName = string.Empty;
			public string Loading_SpriteName = string.Empty;
			public int ThemeSkillNameIndex;
			public int ThemeSkillIndex;
			public int FIRSTREWARD;
			public int Drop_Gold;
			public int Drop_Manastone;
			public int Drop_Soul;
			public int RandomBoxIndex;
			public int BounsGold_ItemIndex;
			public int Bouns_Gold;
			public int BounsMana_ItemIndex;
			public int Bouns_Manastone;
			public int BounsHero_ItemIndex;
			public int BounsStone_ItemIndex;
			public int Need_Key;
			public int WIN_Coin1;
			public int WIN_Coin2;
			public int WIN_Coin3;
			public int Lose_Coin;
			/// <summary>
			/// Create and repository_id let the protocol layer build new instances and match this
			/// type by string; the string is the same one Factory.repository_id returns.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new Values();
			}
			public override string repository_id()
			{
				return "TBL.WD_Stage.Stage_Hard";
			}
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Puts every field back to 0 or string.Empty, matching the field initialisers, so a
			/// reset instance compares equal to a freshly constructed one.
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
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			/// <summary>
			/// Copies all 29 fields; strings are shared by reference, which is harmless because
			/// strings are immutable.
			/// </summary>
			public void CopyFrom( Values arg )
			{
				this.StageIndex = arg.StageIndex;
				this.IsCurUse = arg.IsCurUse;
				this.StageThema = arg.StageThema;
				this.StageNumber = arg.StageNumber;
				this.StageLevel = arg.StageLevel;
				this.IsLastStageNumOfThema = arg.IsLastStageNumOfThema;
				this.Prefab_Name = arg.Prefab_Name;
				this.Xml_Name = arg.Xml_Name;
				this.TriggerXml_Name = arg.TriggerXml_Name;
				this.Loading_AtlasName = arg.Loading_AtlasName;
				this.Loading_SpriteName = arg.Loading_SpriteName;
				this.ThemeSkillNameIndex = arg.ThemeSkillNameIndex;
				this.ThemeSkillIndex = arg.ThemeSkillIndex;
				this.FIRSTREWARD = arg.FIRSTREWARD;
				this.Drop_Gold = arg.Drop_Gold;
				this.Drop_Manastone = arg.Drop_Manastone;
				this.Drop_Soul = arg.Drop_Soul;
				this.RandomBoxIndex = arg.RandomBoxIndex;
				this.BounsGold_ItemIndex = arg.BounsGold_ItemIndex;
				this.Bouns_Gold = arg.Bouns_Gold;
				this.BounsMana_ItemIndex = arg.BounsMana_ItemIndex;
				this.Bouns_Manastone = arg.Bouns_Manastone;
				this.BounsHero_ItemIndex = arg.BounsHero_ItemIndex;
				this.BounsStone_ItemIndex = arg.BounsStone_ItemIndex;
				this.Need_Key = arg.Need_Key;
				this.WIN_Coin1 = arg.WIN_Coin1;
				this.WIN_Coin2 = arg.WIN_Coin2;
				this.WIN_Coin3 = arg.WIN_Coin3;
				this.Lose_Coin = arg.Lose_Coin;
			}
			/// <summary>
			/// Field-wise equality over all 29 fields; &amp;&amp; stops at the first mismatch, and
			/// string fields compare by content through ==.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool result = true;
				result = result && this.StageIndex == arg.StageIndex;
				result = result && this.IsCurUse == arg.IsCurUse;
				result = result && this.StageThema == arg.StageThema;
				result = result && this.StageNumber == arg.StageNumber;
				result = result && this.StageLevel == arg.StageLevel;
				result = result && this.IsLastStageNumOfThema == arg.IsLastStageNumOfThema;
				result = result && this.Prefab_Name == arg.Prefab_Name;
				result = result && this.Xml_Name == arg.Xml_Name;
				result = result && this.TriggerXml_Name == arg.TriggerXml_Name;
				result = result && this.Loading_AtlasName == arg.Loading_AtlasName;
				result = result && this.Loading_SpriteName == arg.Loading_SpriteName;
				result = result && this.ThemeSkillNameIndex == arg.ThemeSkillNameIndex;
				result = result && this.ThemeSkillIndex == arg.ThemeSkillIndex;
				result = result && this.FIRSTREWARD == arg.FIRSTREWARD;
				result = result && this.Drop_Gold == arg.Drop_Gold;
				result = result && this.Drop_Manastone == arg.Drop_Manastone;
				result = result && this.Drop_Soul == arg.Drop_Soul;
				result = result && this.RandomBoxIndex == arg.RandomBoxIndex;
				result = result && this.BounsGold_ItemIndex == arg.BounsGold_ItemIndex;
				result = result && this.Bouns_Gold == arg.Bouns_Gold;
				result = result && this.BounsMana_ItemIndex == arg.BounsMana_ItemIndex;
				result = result && this.Bouns_Manastone == arg.Bouns_Manastone;
				result = result && this.BounsHero_ItemIndex == arg.BounsHero_ItemIndex;
				result = result && this.BounsStone_ItemIndex == arg.BounsStone_ItemIndex;
				result = result && this.Need_Key == arg.Need_Key;
				result = result && this.WIN_Coin1 == arg.WIN_Coin1;
				result = result && this.WIN_Coin2 == arg.WIN_Coin2;
				result = result && this.WIN_Coin3 == arg.WIN_Coin3;
				result = result && this.Lose_Coin == arg.Lose_Coin;
				return result;
			}
			/// <summary>
			/// Base protocol data for the object goes first, then the 29 fields through the static
			/// Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}

			/// <summary>
			/// result refers to this, so Read overwrites this instance's fields directly.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values result = this;
				Read(packet, ref result);
			}

			/// <summary>
			/// Writes the fields in declaration order with their declared widths: five shorts after
			/// the int key, then five strings, then eighteen ints.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg )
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
			/// Must read exactly the sequence Write produces; swapping two entries, for instance a
			/// short with an int, would misread every field after it.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg )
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
				/// <summary>
				/// Registration happens once; repeated calls return immediately, and Instance
				/// returns null until the first call.
				/// </summary>
				public static void Init()
				{
					if(selfInstance != null)
						return;
					// Registered in group "WD_Stage" with number 2; Stage_Defence uses 3 in the
					// same group.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Stage", 2, new Factory());
				}
				public static Factory Instance() {return selfInstance;}
				public override string repository_id()
				{
					return "TBL.WD_Stage.Stage_Hard";
				}
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
			}
		}
	}
}
