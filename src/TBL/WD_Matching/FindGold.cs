/*
 * Holds the FindGold table: rows with an Int16 key, a hall level and ten Int32 amounts, kept in
 * load order in list and by key in map. Rows arrive in one of two ways: ExcelLoad reads them from
 * the FindGold sheet, or the WD_Matching loader decodes packets and passes each row to Add.
 * WriteFile turns list back into one packet per row. The wire layout of a row is defined once, in
 * Values.Write and Values.Read, and the two must list fields in the same order.
 * Values.Factory.Init must run before the broker can rebuild rows from packets.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;

	
namespace TBL.WD_Matching 
{	
public class FindGold {
    /// <summary>
    /// Keeps load order, and WriteFile serialises rows in this order.
    /// </summary>
    public static List<Values> list = new List<Values>();
    public static Dictionary<short , Values> map = new Dictionary<short , Values>();
    /// <summary>
    /// Adds to both containers. The map indexer overwrites an existing key, so after a duplicate
    /// key map holds the later row while list holds both.
    /// </summary>
    public static void Add(Values item) {
        list.Add(item);
        map[item.AutoIndex] = item;
    }
	/// <summary>
	/// ExcelLoad clears list but not map before reading. It stops at the first empty or EOF key and
	/// rejects a repeated AutoIndex. Any failure is rethrown with its sheet position.
	/// </summary>
	public static void ExcelLoad (string path, string language, string languageType) {
		int r = 0, c =0;
		ExcelImporter importer = new ExcelImporter ();
		try {
			importer.Open (path);
			string[,] v = importer.GetSheet ("FindGold", language);
			list.Clear ();
			// Rows 0 to 3 are header rows, so data starts at index 4.
			for (r=4; r < v.GetLength(0); r++){
				var value = new Values ();
				// An empty key cell or "EOF" in any case ends the sheet. Because the length test
				// runs first, the '#' check below never indexes an empty string.
				if (v [r, 0].ToUpper () == "EOF" || v [r, 0].Length == 0) {
					break;
				}
				// A key starting with '#' marks a commented-out row, which is skipped before any
				// conversion.
				if(v [r, 0] [0] == '#'){
					continue;
				}
				// c counts the fields converted so far and only feeds the error message. Column 1
				// is not read, and columns 3 to 12 fill FindGolds[0] to FindGolds[9].
				value.AutoIndex = Convert.ToInt16 (v [r, 0 ]); c++;
				value.HallLevel = Convert.ToInt32 (v [r, 2 ]); c++;
				value.FindGolds[0] = Convert.ToInt32(v [r, 3 ]); c++;
				value.FindGolds[1] = Convert.ToInt32(v [r, 4 ]); c++;
				value.FindGolds[2] = Convert.ToInt32(v [r, 5 ]); c++;
				value.FindGolds[3] = Convert.ToInt32(v [r, 6 ]); c++;
				value.FindGolds[4] = Convert.ToInt32(v [r, 7 ]); c++;
				value.FindGolds[5] = Convert.ToInt32(v [r, 8 ]); c++;
				value.FindGolds[6] = Convert.ToInt32(v [r, 9 ]); c++;
				value.FindGolds[7] = Convert.ToInt32(v [r, 10 ]); c++;
				value.FindGolds[8] = Convert.ToInt32(v [r, 11 ]); c++;
				value.FindGolds[9] = Convert.ToInt32(v [r, 12 ]); c++;
                // Linear scan of the rows already loaded. The throw is caught just below, so the
                // duplicate report also gains a row and column.
                foreach(var item in list){
                    if(item.AutoIndex == value.AutoIndex)
                    {
                        throw new Exception("FindGold.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
                    }
                }
                Add(value);
			}
		}
		catch (Exception e) {
            // r + 1 makes the zero-based index one-based, and 65 is 'A'. For example, a bad
            // AutoIndex on the first data row (r = 4, c = 0) reports row:5 col:A.
            throw new Exception(" convert failure : excel(WD_Matching).sheet(FindGold) row:" + (r + 1) + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());			
		}
		importer.Dispose( );
	}
    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// Reuses one Packet, clearing it before each row. The stream receives the packets back to
    /// back, and Loader.ReadStream splits them apart again.
    /// </summary>
    public static void WriteFile(System.IO.Stream stream) {
        Packet packet = new Packet();
        foreach (var element in FindGold.list) {
            packet.clear();
            element.WritePacket(packet);
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
		[Serializable]
		public class Values : Protocol {
			public Int16 AutoIndex;
			public Int32 HallLevel;
			/// <summary>
			/// Always allocated with ten slots, here and in Init. Read fills this existing array in
			/// place.
			/// </summary>
			public Int32[] FindGolds = new Int32[10];

			public Values() {}
			public override Protocol Create() {
				return new FindGold.Values();
			}
			/// <summary>
			/// Loader.ReadStream switches on this id to route a decoded row to FindGold.Add, so it
			/// must match the id returned by the Factory.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_Matching.FindGold";
			}
			public override void Init() {
				Init(this);
			}			
			/// <summary>
			/// Replaces FindGolds with a new array rather than zeroing it, so other references to
			/// the old array no longer see this row.
			/// </summary>
			public static void Init(Values self) {
				 self.AutoIndex = 0;
				 self.HallLevel = 0;
				 self.FindGolds = new Int32[10];
			}
		    public override ProtocolFactory factoryObject(){
		        return Values.Factory.Instance();
		    }

			/// <summary>
			/// Copies the amounts element by element into this row's own array instead of sharing
			/// arg's array. Both arrays need at least ten slots.
			/// </summary>
			public void CopyFrom (Values arg) {
				 this.AutoIndex = arg.AutoIndex;
				 this.HallLevel = arg.HallLevel;
				 this.FindGolds[0] = arg.FindGolds[0];
				 this.FindGolds[1] = arg.FindGolds[1];
				 this.FindGolds[2] = arg.FindGolds[2];
				 this.FindGolds[3] = arg.FindGolds[3];
				 this.FindGolds[4] = arg.FindGolds[4];
				 this.FindGolds[5] = arg.FindGolds[5];
				 this.FindGolds[6] = arg.FindGolds[6];
				 this.FindGolds[7] = arg.FindGolds[7];
				 this.FindGolds[8] = arg.FindGolds[8];
				 this.FindGolds[9] = arg.FindGolds[9];
			}

			/// <summary>
			/// &amp;= evaluates every comparison, and the result is true only when all twelve
			/// fields match.
			/// </summary>
			public bool Compare (Values arg) {
				bool isSame = true;
				isSame &= (this.AutoIndex == arg.AutoIndex);
				isSame &= (this.HallLevel == arg.HallLevel);
				isSame &= (this.FindGolds[0] == arg.FindGolds[0]);
				isSame &= (this.FindGolds[1] == arg.FindGolds[1]);
				isSame &= (this.FindGolds[2] == arg.FindGolds[2]);
				isSame &= (this.FindGolds[3] == arg.FindGolds[3]);
				isSame &= (this.FindGolds[4] == arg.FindGolds[4]);
				isSame &= (this.FindGolds[5] == arg.FindGolds[5]);
				isSame &= (this.FindGolds[6] == arg.FindGolds[6]);
				isSame &= (this.FindGolds[7] == arg.FindGolds[7]);
				isSame &= (this.FindGolds[8] == arg.FindGolds[8]);
				isSame &= (this.FindGolds[9] == arg.FindGolds[9]);
				return isSame;
			}

			/// <summary>
			/// Writes the base Protocol part first and the row fields after it.
			/// </summary>
			public override void WritePacket(Packet packet) {
                Protocol.Write (packet, (Protocol)this);
                Write (packet, this);
			}

		    /// <summary>
		    /// A class's this cannot be passed by ref, so it is copied to a local. Read still fills
		    /// this same object.
		    /// </summary>
		    public override void ReadPacket(Packet packet){
                Values self = this;
                Read (packet, ref self);
		    }

		    /// <summary>
		    /// The Int32 count comes before the amounts so that Read knows how many follow. Ten
		    /// amounts become the count 10 followed by ten Int32 values.
		    /// </summary>
		    public static void Write(Packet packet, Values arg) {
				Write (packet, arg.AutoIndex);
				Write (packet, arg.HallLevel);
                Write (packet, arg.FindGolds.Length);
                foreach (var it in arg.FindGolds) {
					Write (packet, it);
                }
		    }
	
		    /// <summary>
		    /// Mirrors Write field for field. Reordering one side without the other shifts every
		    /// later field.
		    /// </summary>
		    public static void Read(Packet packet, ref Values arg) {
				Read (packet, ref arg.AutoIndex);
				Read (packet, ref arg.HallLevel);
                Int32 length_FindGolds = 0;
                Read (packet, ref length_FindGolds);
                for (int i =0; i < length_FindGolds; ++i) {
					Read (packet, ref arg.FindGolds[i]);
                }
		    }
			/// <summary>
			/// The factory is registered with the broker under "WD_Matching" and number 2.
			/// MatchingRange uses 0 and MatchingValue uses 1.
			/// </summary>
			public class Factory : ProtocolFactory {
                public static Factory selfInstance = null;
			    /// <summary>
			    /// Runs once: a repeat call returns early, so there is only one registration. Until
			    /// Init runs, Instance returns null.
			    /// </summary>
			    public static new void Init() {
			        if (selfInstance != null)
			            return;
			        selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Matching", 2, new Factory());
			    }
			    public static new Factory Instance() {
			        return selfInstance;
			    }
                public override string repository_id() {
                    return "TBL.WD_Matching.FindGold";
                }
			    public override Protocol Create() {
			        return new Values();
			    }
		    }
		}
}
	
} // end of namespace
