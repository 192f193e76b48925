/*
 * Holds the MatchingValue table: rows keyed by an Int16 AutoIndex, each with a type string and a
 * Single value. The rows are kept in load order in list and by key in map. ExcelLoad fills the
 * table from the MatchingValue sheet, and the WD_Matching loader adds rows decoded from packets
 * through Add. WriteFile emits one packet per row. Values.Write and Values.Read must list the
 * three fields in the same order, and the nested Factory registers the type with the broker under
 * number 1.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;

	
namespace TBL.WD_Matching 
{	
public class MatchingValue {
    public static List<Values> list = new List<Values>();
    public static Dictionary<short , Values> map = new Dictionary<short , Values>();
    /// <summary>
    /// The map indexer overwrites on a repeated AutoIndex, so map keeps the later row while list
    /// keeps both.
    /// </summary>
    public static void Add(Values item) {
        list.Add(item);
        map[item.AutoIndex] = item;
    }
	/// <summary>
	/// Reads rows from index 4 until the first empty or EOF key. A '#' key skips the row, and a
	/// repeated AutoIndex throws. Every failure is rethrown with its location.
	/// </summary>
	public static void ExcelLoad (string path, string language, string languageType) {
		int r = 0, c =0;
		ExcelImporter importer = new ExcelImporter ();
		try {
			importer.Open (path);
			string[,] v = importer.GetSheet ("MatchingValue", language);
			list.Clear ();
			for (r=4; r < v.GetLength(0); r++){
				var value = new Values ();
				// The empty-length test ends the sheet and also keeps the '#' check from indexing
				// an empty string.
				if (v [r, 0].ToUpper () == "EOF" || v [r, 0].Length == 0) {
					break;
				}
				if(v [r, 0] [0] == '#'){
					continue;
				}
				// Column 1 is not read. c counts the fields converted so far and is used only for
				// the error message.
				value.AutoIndex = Convert.ToInt16 (v [r, 0 ]); c++;
				value.Type = Convert.ToString (v [r, 2 ]); c++;
				// Convert.ToSingle(string) parses using the current culture's number format.
				value.Value = Convert.ToSingle (v [r, 3 ]); c++;
                // Linear scan of the rows loaded so far. The throw is caught below and gains a row
                // and column.
                foreach(var item in list){
                    if(item.AutoIndex == value.AutoIndex)
                    {
                        throw new Exception("MatchingValue.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
                    }
                }
                Add(value);
			}
		}
		catch (Exception e) {
            // r + 1 gives the one-based row, and 65 is 'A'. For example, a bad AutoIndex on the
            // first data row (r = 4, c = 0) reports row:5 col:A.
            throw new Exception(" convert failure : excel(WD_Matching).sheet(MatchingValue) row:" + (r + 1) + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());			
		}
		importer.Dispose( );
	}
    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// One reused Packet, cleared before each row. The stream receives the packets back to back in
    /// list order.
    /// </summary>
    public static void WriteFile(System.IO.Stream stream) {
        Packet packet = new Packet();
        foreach (var element in MatchingValue.list) {
            packet.clear();
            element.WritePacket(packet);
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
		[Serializable]
		public class Values : Protocol {
			public Int16 AutoIndex;
			/// <summary>
			/// Starts as String.Empty, and Init resets it to String.Empty.
			/// </summary>
			public String Type = String.Empty;
			public Single Value;

			public Values() {}
			public override Protocol Create() {
				return new MatchingValue.Values();
			}
			/// <summary>
			/// The WD_Matching loader routes decoded rows to MatchingValue.Add by this id, so it
			/// must match the Factory's id.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_Matching.MatchingValue";
			}
			public override void Init() {
				Init(this);
			}			
			public static void Init(Values self) {
				 self.AutoIndex = 0;
				 self.Type = String.Empty;
				 self.Value = 0;
			}
		    public override ProtocolFactory factoryObject(){
		        return Values.Factory.Instance();
		    }

			public void CopyFrom (Values arg) {
				 this.AutoIndex = arg.AutoIndex;
				 this.Type = arg.Type;
				 this.Value = arg.Value;
			}

			/// <summary>
			/// &amp;= runs all three comparisons. Value is compared with == on Single.
			/// </summary>
			public bool Compare (Values arg) {
				bool isSame = true;
				isSame &= (this.AutoIndex == arg.AutoIndex);
				isSame &= (this.Type == arg.Type);
				isSame &= (this.Value == arg.Value);
				return isSame;
			}

			/// <summary>
			/// Writes the base Protocol part first, then the row.
			/// </summary>
			public override void WritePacket(Packet packet) {
                Protocol.Write (packet, (Protocol)this);
                Write (packet, this);
			}

		    /// <summary>
		    /// this cannot be passed by ref in a class, so a local is used. The fields of this same
		    /// object are filled.
		    /// </summary>
		    public override void ReadPacket(Packet packet){
                Values self = this;
                Read (packet, ref self);
		    }

		    /// <summary>
		    /// The order AutoIndex, Type, Value is the wire layout and must be mirrored in Read.
		    /// </summary>
		    public static void Write(Packet packet, Values arg) {
				Write (packet, arg.AutoIndex);
				Write (packet, arg.Type);
				Write (packet, arg.Value);
		    }
	
		    public static void Read(Packet packet, ref Values arg) {
				Read (packet, ref arg.AutoIndex);
				Read (packet, ref arg.Type);
				Read (packet, ref arg.Value);
		    }
			/// <summary>
			/// The factory is registered under "WD_Matching" with number 1. Init returns early once
			/// registered, and Instance returns null until then.
			/// </summary>
			public class Factory : ProtocolFactory {
                public static Factory selfInstance = null;
			    public static new void Init() {
			        if (selfInstance != null)
			            return;
			        selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Matching", 1, new Factory());
			    }
			    public static new Factory Instance() {
			        return selfInstance;
			    }
                public override string repository_id() {
                    return "TBL.WD_Matching.MatchingValue";
                }
			    public override Protocol Create() {
			        return new Values();
			    }
		    }
		}
}
	
} // end of namespace
