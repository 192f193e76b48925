/*
 * Holds the MatchingRange table: rows keyed by an Int16 group number, each with a minimum, a
 * maximum and a start value. The rows are kept in load order in list and by key in map. ExcelLoad
 * fills the table from the MatchingRange sheet, and the WD_Matching loader adds rows decoded from
 * packets through Add. WriteFile emits one packet per row. Values.Write and Values.Read fix the
 * wire layout as four fields in a set order, and the nested Factory registers the type with the
 * broker so packets can be rebuilt into rows.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;

	
namespace TBL.WD_Matching 
{	
public class MatchingRange {
    public static List<Values> list = new List<Values>();
    public static Dictionary<short , Values> map = new Dictionary<short , Values>();
    /// <summary>
    /// The map indexer overwrites on a repeated BPGroupNum, so map keeps the later row while list
    /// keeps both.
    /// </summary>
    public static void Add(Values item) {
        list.Add(item);
        map[item.BPGroupNum] = item;
    }
	/// <summary>
	/// Reads data rows from index 4 up to the first empty or EOF key, and rejects a repeated group
	/// number. Any failure is rethrown with its location.
	/// </summary>
	public static void ExcelLoad (string path, string language, string languageType) {
		int r = 0, c =0;
		ExcelImporter importer = new ExcelImporter ();
		try {
			importer.Open (path);
			string[,] v = importer.GetSheet ("MatchingRange", language);
			list.Clear ();
			for (r=4; r < v.GetLength(0); r++){
				var value = new Values ();
				// An empty key or "EOF" in any case ends the sheet. Testing the length here also
				// keeps the '#' check from indexing an empty string.
				if (v [r, 0].ToUpper () == "EOF" || v [r, 0].Length == 0) {
					break;
				}
				// A key starting with '#' marks a commented-out row, which is skipped.
				if(v [r, 0] [0] == '#'){
					continue;
				}
				// Columns 0 to 3 are read in order. c counts the fields converted so far for the
				// error message.
				value.BPGroupNum = Convert.ToInt16 (v [r, 0 ]); c++;
				value.BPMin = Convert.ToInt32 (v [r, 1 ]); c++;
				value.BPMax = Convert.ToInt32 (v [r, 2 ]); c++;
				value.StartBP = Convert.ToInt32 (v [r, 3 ]); c++;
                // The scan covers only the rows loaded so far. Its throw is caught below and given
                // a row and column.
                foreach(var item in list){
                    if(item.BPGroupNum == value.BPGroupNum)
                    {
                        throw new Exception("MatchingRange.BPGroupNum:" + item.BPGroupNum.ToString() + ") Duplicated!!");
                    }
                }
                Add(value);
			}
		}
		catch (Exception e) {
            // r + 1 is the one-based row, and c + 65 turns the count into a letter. For example, a
            // bad StartBP on the first data row (r = 4, c = 3) reports row:5 col:D.
            throw new Exception(" convert failure : excel(WD_Matching).sheet(MatchingRange) row:" + (r + 1) + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());			
		}
		importer.Dispose( );
	}
    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// Reuses one Packet, clearing it before each row, and writes the packets back to back in list
    /// order.
    /// </summary>
    public static void WriteFile(System.IO.Stream stream) {
        Packet packet = new Packet();
        foreach (var element in MatchingRange.list) {
            packet.clear();
            element.WritePacket(packet);
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
		[Serializable]
		public class Values : Protocol {
			public Int16 BPGroupNum;
			public Int32 BPMin;
			public Int32 BPMax;
			public Int32 StartBP;

			public Values() {}
			public override Protocol Create() {
				return new MatchingRange.Values();
			}
			/// <summary>
			/// Loader.ReadStream switches on this id to send decoded rows to MatchingRange.Add, so
			/// it must equal the Factory's id.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_Matching.MatchingRange";
			}
			public override void Init() {
				Init(this);
			}			
			/// <summary>
			/// Resets all four fields to zero.
			/// </summary>
			public static void Init(Values self) {
				 self.BPGroupNum = 0;
				 self.BPMin = 0;
				 self.BPMax = 0;
				 self.StartBP = 0;
			}
		    public override ProtocolFactory factoryObject(){
		        return Values.Factory.Instance();
		    }

			public void CopyFrom (Values arg) {
				 this.BPGroupNum = arg.BPGroupNum;
				 this.BPMin = arg.BPMin;
				 this.BPMax = arg.BPMax;
				 this.StartBP = arg.StartBP;
			}

			/// <summary>
			/// &amp;= runs every comparison, and the result is true only when all four fields
			/// match.
			/// </summary>
			public bool Compare (Values arg) {
				bool isSame = true;
				isSame &= (this.BPGroupNum == arg.BPGroupNum);
				isSame &= (this.BPMin == arg.BPMin);
				isSame &= (this.BPMax == arg.BPMax);
				isSame &= (this.StartBP == arg.StartBP);
				return isSame;
			}

			/// <summary>
			/// Writes the base Protocol part before the row fields.
			/// </summary>
			public override void WritePacket(Packet packet) {
                Protocol.Write (packet, (Protocol)this);
                Write (packet, this);
			}

		    /// <summary>
		    /// this cannot be passed by ref inside a class, so a local copy of the reference is
		    /// used. Read fills the same object.
		    /// </summary>
		    public override void ReadPacket(Packet packet){
                Values self = this;
                Read (packet, ref self);
		    }

		    /// <summary>
		    /// A fixed layout of one Int16 and three Int32 values with no length prefix. Read must
		    /// consume exactly these fields in this order.
		    /// </summary>
		    public static void Write(Packet packet, Values arg) {
				Write (packet, arg.BPGroupNum);
				Write (packet, arg.BPMin);
				Write (packet, arg.BPMax);
				Write (packet, arg.StartBP);
		    }
	
		    /// <summary>
		    /// Must mirror Write. A mismatch shifts every field that follows.
		    /// </summary>
		    public static void Read(Packet packet, ref Values arg) {
				Read (packet, ref arg.BPGroupNum);
				Read (packet, ref arg.BPMin);
				Read (packet, ref arg.BPMax);
				Read (packet, ref arg.StartBP);
		    }
			/// <summary>
			/// The factory is registered under "WD_Matching" with number 0, distinct from
			/// MatchingValue (1) and FindGold (2).
			/// </summary>
			public class Factory : ProtocolFactory {
                public static Factory selfInstance = null;
			    /// <summary>
			    /// Idempotent: a second call returns early. Instance returns null until this has
			    /// run.
			    /// </summary>
			    public static new void Init() {
			        if (selfInstance != null)
			            return;
			        selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Matching", 0, new Factory());
			    }
			    public static new Factory Instance() {
			        return selfInstance;
			    }
                public override string repository_id() {
                    return "TBL.WD_Matching.MatchingRange";
                }
			    public override Protocol Create() {
			        return new Values();
			    }
		    }
		}
}
	
} // end of namespace
