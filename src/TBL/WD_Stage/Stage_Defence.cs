/*
 * Loads the Stage_Defence sheet of a spreadsheet into Values rows keyed by FloorIndex, and writes
 * those rows out as a run of packets. ExcelLoad parses each data row, rejects a repeated
 * FloorIndex, and stores the row through Add into the shared static list and map. WriteFile later
 * serialises list in load order through each row's WritePacket. Values holds the twelve table
 * fields plus the protocol methods (factory, copy, compare, packet read and write) that turn a row
 * into packet bytes and back.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Stage
{
	public class Stage_Defence
	{
		/// <summary>
		/// Rows in the order they were added; WriteFile emits them in this order, while map gives
		/// lookup by FloorIndex.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();

		/// <summary>
		/// The map is set through its indexer, so a second row with the same FloorIndex replaces
		/// the map entry while both rows stay in list; ExcelLoad blocks that case with its own
		/// check before calling Add.
		/// </summary>
		public static void Add( Values item )
		{
			list.Add( item );
			map[item.FloorIndex] = item;
		}

		public static void ExcelLoad( string path,string language, string languageType)
		{
			// Declared outside the try so the catch can report where conversion stopped.
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try
			{
				excel.Open( path );
				string[ , ] table = excel.GetSheet("Stage_Defence",language);
				list.Clear();
				// Data starts at index 4, the fifth sheet row; the error message adds one, so a
				// failure on this first data row reports row 5.
				row = 4;
				for ( ; row < table.GetLength(0) ; ++row )
				{
					Values instance = new Values();
					// A first cell of "EOF" in any case, or an empty first cell, ends the table,
					// and later rows are ignored. Because an empty cell has already ended the
					// loop, the [0] index on the next check cannot go out of range.
					if(table[row,0].ToUpper() == "EOF" || table[row, 0].Length == 0)
						break;
					// Rows whose first cell starts with '#' are skipped and not stored.
					if(table[row,0][0] == '#')
						continue;
					// Column 1 is never read; the fields come from column 0 and columns 2 through
					// 12. Text such as "12a" makes Convert.ToInt32 throw, and the catch turns that
					// into a load failure.
					instance.FloorIndex = System.Convert.ToInt32(table[row,0]);
					col++;
					// Parsed as a 16-bit value, so text such as "40000" throws an
					// OverflowException.
					instance.IsCurUse = System.Convert.ToInt16(table[row,2]);
					col++;
					instance.DropBoxIndex = System.Convert.ToInt32(table[row,3]);
					col++;
					instance.Base_PlaceXML = System.Convert.ToString(table[row,4]);
					col++;
					instance.Trigger_File = System.Convert.ToString(table[row,5]);
					col++;
					instance.Loading_AtlasName = System.Convert.ToString(table[row,6]);
					col++;
					instance.Loading_SpriteName = System.Convert.ToString(table[row,7]);
					col++;
					instance.Drop_Gold = System.Convert.ToInt32(table[row,8]);
					col++;
					instance.Drop_Manastone = System.Convert.ToInt32(table[row,9]);
					col++;
					instance.Drop_Soul = System.Convert.ToInt32(table[row,10]);
					col++;
					instance.Drop_Cash = System.Convert.ToInt32(table[row,11]);
					col++;
					instance.First_ClearReward = System.Convert.ToInt32(table[row,12]);
					col++;
					// Compares against every row accepted so far, so n rows cost about n²/2
					// comparisons; the exception is rewrapped by the catch below.
					foreach( Values target in list )
					{
						if( target.FloorIndex == instance.FloorIndex )
							throw new Exception( "Stage_Defence.FloorIndex:" + target.FloorIndex.ToString() + ") Duplicated!!" );
					}
					Add( instance );
				}
			}
			catch( Exception e )
			{
				// Each failure, the duplicate check included, is rethrown with the sheet name and
				// the 1-based row, with the inner exception's full text appended.
				throw new Exception( " convert failure : excel(WD_Stage).sheet(Stage_Defence) row:" + (row+1) + " col:" + System.Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			excel.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}
		public static void WriteFile(System.IO.Stream stream)
		{
			// One Packet is reused: it is cleared before each row, filled, marked valid, and only
			// its used bytes (getPacketSize) are written, so the stream holds the rows' packets
			// back to back.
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
		/// Field order, Write order and Read order all match; a new field has to go into Init,
		/// CopyFrom, Compare, Write and Read at the same position.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Values()
			{
			}
			public int FloorIndex;
			public short IsCurUse;
			public int DropBoxIndex;
			public string Base_PlaceXML = string.Empty;
			public string Trigger_File = string.Empty;
			public string Loading_AtlasName = string.Empty;
			public string Loading_SpriteName = string.Empty;
			public int Drop_Gold;
			public int Drop_Manastone;
			public int Drop_Soul;
			public int Drop_Cash;
			public int First_ClearReward;
			/// <summary>
			/// Create and repository_id let the protocol layer make fresh instances and identify
			/// this type by a string, which matches Factory.repository_id.
			/// </summary>
			public override ReaL.Protocol Create()
			{
				return new Values();
			}
			public override string repository_id()
			{
				return "TBL.WD_Stage.Stage_Defence";
			}
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Resets every field to 0 or string.Empty, the same values the field initialisers
			/// give.
			/// </summary>
			public static void Init(Values self)
			{
				self.FloorIndex = 0;
				self.IsCurUse = 0;
				self.DropBoxIndex = 0;
				self.Base_PlaceXML = string.Empty;
				self.Trigger_File = string.Empty;
				self.Loading_AtlasName = string.Empty;
				self.Loading_SpriteName = string.Empty;
				self.Drop_Gold = 0;
				self.Drop_Manastone = 0;
				self.Drop_Soul = 0;
				self.Drop_Cash = 0;
				self.First_ClearReward = 0;
			}
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			/// <summary>
			/// Field-by-field copy; strings are shared by reference, which is harmless since they
			/// are immutable.
			/// </summary>
			public void CopyFrom( Values arg )
			{
				this.FloorIndex = arg.FloorIndex;
				this.IsCurUse = arg.IsCurUse;
				this.DropBoxIndex = arg.DropBoxIndex;
				this.Base_PlaceXML = arg.Base_PlaceXML;
				this.Trigger_File = arg.Trigger_File;
				this.Loading_AtlasName = arg.Loading_AtlasName;
				this.Loading_SpriteName = arg.Loading_SpriteName;
				this.Drop_Gold = arg.Drop_Gold;
				this.Drop_Manastone = arg.Drop_Manastone;
				this.Drop_Soul = arg.Drop_Soul;
				this.Drop_Cash = arg.Drop_Cash;
				this.First_ClearReward = arg.First_ClearReward;
			}
			/// <summary>
			/// The &amp;&amp; chain stops comparing after the first mismatch; strings compare by
			/// value through ==.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool result = true;
				result = result && this.FloorIndex == arg.FloorIndex;
				result = result && this.IsCurUse == arg.IsCurUse;
				result = result && this.DropBoxIndex == arg.DropBoxIndex;
				result = result && this.Base_PlaceXML == arg.Base_PlaceXML;
				result = result && this.Trigger_File == arg.Trigger_File;
				result = result && this.Loading_AtlasName == arg.Loading_AtlasName;
				result = result && this.Loading_SpriteName == arg.Loading_SpriteName;
				result = result && this.Drop_Gold == arg.Drop_Gold;
				result = result && this.Drop_Manastone == arg.Drop_Manastone;
				result = result && this.Drop_Soul == arg.Drop_Soul;
				result = result && this.Drop_Cash == arg.Drop_Cash;
				result = result && this.First_ClearReward == arg.First_ClearReward;
				return result;
			}
			/// <summary>
			/// Base protocol data for the object is written first, then the twelve fields through
			/// the static Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}

			/// <summary>
			/// result aliases this, so Read fills this instance in place.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values result = this;
				Read(packet, ref result);
			}

			public static void Write(ReaL.Packet packet, Values arg )
			{
				ReaL.Protocol.Write(packet, arg.FloorIndex);
				ReaL.Protocol.Write(packet, arg.IsCurUse);
				ReaL.Protocol.Write(packet, arg.DropBoxIndex);
				ReaL.Protocol.Write(packet, arg.Base_PlaceXML);
				ReaL.Protocol.Write(packet, arg.Trigger_File);
				ReaL.Protocol.Write(packet, arg.Loading_AtlasName);
				ReaL.Protocol.Write(packet, arg.Loading_SpriteName);
				ReaL.Protocol.Write(packet, arg.Drop_Gold);
				ReaL.Protocol.Write(packet, arg.Drop_Manastone);
				ReaL.Protocol.Write(packet, arg.Drop_Soul);
				ReaL.Protocol.Write(packet, arg.Drop_Cash);
				ReaL.Protocol.Write(packet, arg.First_ClearReward);
			}
			/// <summary>
			/// Reads in the same order and types as Write; if one step disagreed, every later field
			/// would be read from the wrong bytes.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg )
			{
				ReaL.Protocol.Read(packet, ref arg.FloorIndex);
				ReaL.Protocol.Read(packet, ref arg.IsCurUse);
				ReaL.Protocol.Read(packet, ref arg.DropBoxIndex);
				ReaL.Protocol.Read(packet, ref arg.Base_PlaceXML);
				ReaL.Protocol.Read(packet, ref arg.Trigger_File);
				ReaL.Protocol.Read(packet, ref arg.Loading_AtlasName);
				ReaL.Protocol.Read(packet, ref arg.Loading_SpriteName);
				ReaL.Protocol.Read(packet, ref arg.Drop_Gold);
				ReaL.Protocol.Read(packet, ref arg.Drop_Manastone);
				ReaL.Protocol.Read(packet, ref arg.Drop_Soul);
				ReaL.Protocol.Read(packet, ref arg.Drop_Cash);
				ReaL.Protocol.Read(packet, ref arg.First_ClearReward);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				/// <summary>
				/// Registers only once; later calls return early. Until this runs, Instance and
				/// therefore factoryObject return null.
				/// </summary>
				public static void Init()
				{
					if(selfInstance != null)
						return;
					// Registered in group "WD_Stage" with number 3; Stage_Hard registers in the
					// same group with 2.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Stage", 3, new Factory());
				}
				public static Factory Instance() {return selfInstance;}
				public override string repository_id()
				{
					return "TBL.WD_Stage.Stage_Defence";
				}
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
			}
		}
	}
}
