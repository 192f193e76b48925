/*
 * Holds the WD_BGM table as rows of an integer index and a path string, filled from a spreadsheet
 * or from packets and written back out as packets. ExcelLoad fills the shared static list and map
 * from sheet "BGMBase", WriteFile serializes each row in list order as one packet, and the
 * loader's ReadStream rebuilds rows through Add. Values is the row type and a Protocol, so its
 * Factory must be registered through Factory.Init before ProtocolBroker is asked to decode packets
 * into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_BGM
{
	public class BGMBase
	{
		[System.Serializable]
		public class Values : Protocol
		{
			public int BGMIndex;
			public string Path = string.Empty;

			public Values() {}
			public override Protocol Create()				{ return new Values(); }
			public override string repository_id()			{ return "TBL.WD_BGM.BGMBase"; }
			public override void Init()						{ Init(this); }
			public static void Init(Values self)
			{
				self.BGMIndex = 0;
				self.Path = string.Empty;
			}
			
			public override ProtocolFactory factoryObject() { return Values.Factory.Instance(); }
			public class Factory : ProtocolFactory
			{
				public static Values.Factory selfInstance = null;
				public static void Init()
				{
					// The guard makes Init idempotent; until it has run, Instance() and therefore
					// factoryObject return null.
					if( selfInstance != null ) return;
					selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_BGM", 0, new Values.Factory() );
				}
				public static Values.Factory Instance() { return selfInstance; }
				public override string repository_id()			{ return "TBL.WD_BGM.BGMBase"; }
				public override Protocol Create()				{ return new Values(); }
			}

			public void CopyFrom( Values arg )
			{
				BGMIndex = arg.BGMIndex;
				Path = arg.Path;
			}

			/// <summary>
			/// Every field is checked with &amp;= and no early exit; strings compare by value.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool res = true;
				res &= BGMIndex == arg.BGMIndex;
				res &= Path == arg.Path;
				return res;
			}

			public override void WritePacket(Packet packet)
			{
				// The cast selects the Protocol overload of Write, so that data goes ahead of the
				// fields; the next line calls the static Values overload below.
				Write( packet, (Protocol)this );
				Write( packet, this);
			}

			public override void ReadPacket(Packet packet)
			{
				// `this` cannot be passed by ref inside a class, so a local alias carries the
				// reference and Read fills this same object.
				Values res = this;
				Read(packet, ref res);
			}

			/// <summary>
			/// Field order here must stay the same as in Read: int, then string.
			/// </summary>
			public static void Write(Packet packet, Values arg)
			{
				Write(packet, arg.BGMIndex);
				Write(packet, arg.Path);
			}
			public static void Read(Packet packet, ref Values arg)
			{
				Read(packet, ref arg.BGMIndex);
				Read(packet, ref arg.Path);
			}
		}

		public BGMBase() {}

		public static List<Values>			list	= new List<Values>();
		public static Dictionary<int, Values> map	= new Dictionary<int, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
			// map keeps the last item added for a BGMIndex while list keeps every one, so the two
			// differ in size if a key repeats.
			map[item.BGMIndex] = item;
		}
		public static void ExcelLoad(string path, string language)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] sheetData	= importer.GetSheet("BGMBase",language);
				
				list.Clear();

				// Rows 0 to 3 are never read; a first cell of "EOF" in any case, or an empty one,
				// ends the table, and one starting with '#' skips the row.
				for (row = 4; row < sheetData.GetLength(0); ++row)
				{
					Values item	= new Values();
					if (sheetData[row, 0].ToUpper() == "EOF" || sheetData[row, 0].Length == 0) break;
					if (sheetData[row, 0][0] == '#') continue;
					
item.BGMIndex = System.Convert.ToInt32(sheetData[row, 0]);
col++;
item.Path = System.Convert.ToString(sheetData[row, 2]);
col++;

					// The duplicate check scans rows accepted so far; its exception is caught
					// below and rethrown with the row number.
					foreach (Values colItem in list)
					{
						if (colItem.BGMIndex == item.BGMIndex)
							throw new System.Exception("BGMBase.BGMIndex:"+colItem.BGMIndex+") Duplicated!!"); 
					}
					
					Add(item);
				}
			}
			catch (System.Exception e)
			{
				// row + 1 turns the zero-based index into a 1-based row number, so index 4 reports
				// row 5; col+65 turns the count of converted fields into a letter, 0 giving 'A'.
				throw new System.Exception(" convert failure : excel(WD_BGM).sheet(BGMBase) row:" + (row + 1) + " col:" + Convert.ToChar(col+65) + "\n" + e.ToString());
			}

			importer.Dispose();
			
		}
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		

		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			// One Packet is reused for all rows, cleared before each so every write carries only
			// the current item.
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
