/*
 * Holds one table of rows in two static containers: a list in load order, and a map from each
 * row's short key to the row. ExcelLoad fills the table from a spreadsheet, parsing and checking
 * each row before handing it to Add. WriteFile then serializes every listed row, one packet per
 * row. factoryObject returns null until Values.Factory.Init has run, because Instance only hands
 * back what Init registered with the broker.
 */
using System.Collections.Generic;
using System;
using System.IO;

namespace TBL.WD_Global
{

public class GlobalString {
	[Serializable]
	public class Values : ReaL.Protocol {
		/// <summary>
		/// Key of the row. Add stores the row in map under this value, so a later row with the same
		/// key replaces the earlier one in map while list keeps both.
		/// </summary>
		public short GlobalStringAutoIndex;
		public string GlobalStringType = string.Empty;
		public int StringIndex;
		
		public Values(){
		}
		
		public override ReaL.Protocol Create() {
			return new Values();
		}
		public override string repository_id() {
			return "TBL.WD_Global.GlobalString";
		}
		
		public override void Init() {
			Init(this);
		}
		
		public static void Init(Values self) {
			self.GlobalStringAutoIndex = 0;
			self.GlobalStringType = string.Empty;
			self.StringIndex = 0;
		}
		
		public override ReaL.ProtocolFactory factoryObject() {
			return Factory.Instance();
		}
		
		public void CopyFrom(Values arg) {
			GlobalStringAutoIndex = arg.GlobalStringAutoIndex;
			GlobalStringType = arg.GlobalStringType;
			StringIndex = arg.StringIndex;
		}
		/// <summary>
		/// Uses &amp;= rather than &amp;&amp; so every field is compared even after a mismatch. The
		/// string fields compare by value under C# ==.
		/// </summary>
		public bool Compare(Values arg) {
			bool result = true;
			result&=GlobalStringAutoIndex==arg.GlobalStringAutoIndex;
			result&=GlobalStringType==arg.GlobalStringType;
			result&=StringIndex==arg.StringIndex;
			return result;
		}
		
		/// <summary>
		/// The base Protocol.Write runs first, so whatever it puts in the packet comes before the
		/// three fields. Those fields follow in the order Write lists them, and Read must consume
		/// them in that same order.
		/// </summary>
		public override void WritePacket(ReaL.Packet packet) {
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(ReaL.Packet packet) {
			Values arg = this;
			Read(packet, ref arg);
		}
		
		public static void Write(ReaL.Packet packet, Values arg) {
			ReaL.Protocol.Write(packet, arg.GlobalStringAutoIndex);
			ReaL.Protocol.Write(packet, arg.GlobalStringType);
			ReaL.Protocol.Write(packet, arg.StringIndex);
		}
		
		public static void Read(ReaL.Packet packet, ref Values arg) {
			ReaL.Protocol.Read(packet, ref arg.GlobalStringAutoIndex);
			ReaL.Protocol.Read(packet, ref arg.GlobalStringType);
			ReaL.Protocol.Read(packet, ref arg.StringIndex);
		}
		
		public class Factory : ReaL.ProtocolFactory {
			
			public static Factory selfInstance = null;
			/// <summary>
			/// Registers at most once: a second call returns early, keeping the first factory
			/// registered under group WD_Global with number 2.
			/// </summary>
			public static void Init() {
				if(selfInstance != null)
					return;
				selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Global", 2, new Factory());
			}
			public static Factory Instance() {
				return selfInstance;
			}
			
			public override string repository_id() {
				return "TBL.WD_Global.GlobalString";
			}
			
			public override ReaL.Protocol Create() {
				return new Values();
			}
		}
	}
	
	public GlobalString() {
	}
	
	static public List<Values> list = new List<Values>();
	static public Dictionary<short, Values> map = new Dictionary<short, Values>();
	static public void Add(Values item) {
		list.Add(item);
		map[item.GlobalStringAutoIndex] = item;
	}
	
	
	static public void ExcelLoad(string path, string language, string languageType) {
        int row = 0;
        int col = 0;
        ExcelImporter excel = new ExcelImporter();
        try
        {
            excel.Open(path);
            string[,] sheet = excel.GetSheet("GlobalString", language);
            list.Clear();
            // Data starts at index 4, the fifth sheet row. The first empty or EOF cell in column 0
            // ends the table; EOF matches in any case because ToUpper is applied. Cells starting
            // with # mark rows to skip, and column 1 is not read.
            for (row = 4; row < sheet.GetLength(0); row++)
            {
                col = 0;
                Values inst = new Values();
                if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                    break;
                if (sheet[row, 0][0] == '#')
                    continue;
                // Convert.ToInt16 throws for text that is not a number or lies outside -32768 to
                // 32767. Like the duplicate check below, the exception is rewrapped by the catch
                // with the row number.
                inst.GlobalStringAutoIndex = System.Convert.ToInt16(sheet[row, 0]);
                col++;
                inst.GlobalStringType = System.Convert.ToString(sheet[row, 2]);
                col++;
                inst.StringIndex = System.Convert.ToInt32(sheet[row, 3]);
                col++;
                foreach (Values temp in list)
                    if (temp.GlobalStringAutoIndex == inst.GlobalStringAutoIndex)
                        throw new Exception("GlobalString.GlobalStringAutoIndex:" + temp.GlobalStringAutoIndex + ") Duplicated!!");
                Add(inst);
            }
        }
        catch (Exception e)
        {
            // row + 1 turns the zero-based index into the sheet's one-based row number, so a
            // failure at index 4 is reported as row 5. The letter is 65 + col, where col counts
            // the fields converted before the failure.
            throw new Exception(" convert failure : excel(WD_Global).sheet(GlobalString) row:" + (row + 1) + " col:" + System.Convert.ToChar(65+col) + "\n" + e);
        }
        excel.Dispose();

// excel Load End.. 

	}

	static public void ReadString(Dictionary<string, string> map) {
	}


	static public void WriteFile(Stream stream) {
		ReaL.Packet packet = new ReaL.Packet();
		foreach(Values item in list) {
			packet.clear();
			item.WritePacket(packet);
			packet.setValidPacket(true);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}

}
}
