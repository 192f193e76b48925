/*
 * Holds the MaterialGuideBase table: rows keyed by an Int32 index, each with a link type, an atlas
 * name, a sprite name and an Int32 description value. The rows are kept in load order in list and
 * by key in map. ExcelLoad fills the table from the MaterialGuideBase sheet, and the
 * WD_MaterialGuide loader adds rows decoded from packets through Add. WriteFile emits one packet
 * per row. Values.Write and Values.Read define the wire layout of five fields and must keep the
 * same order, and the nested Factory registers the type with the broker under "WD_MaterialGuide"
 * with number 0.
 */
using ReaL;
using System;
using System.Collections.Generic;
using System.IO;

	
namespace TBL.WD_MaterialGuide 
{	
public class MaterialGuideBase {
    public static List<Values> list = new List<Values>();
    /// <summary>
    /// Keyed by int to match MaterialGuideIndex, where the WD_Matching tables use short keys.
    /// </summary>
    public static Dictionary<int , Values> map = new Dictionary<int , Values>();
    /// <summary>
    /// The map indexer overwrites on a repeated index, so map keeps the later row while list keeps
    /// both.
    /// </summary>
    public static void Add(Values item) {
        list.Add(item);
        map[item.MaterialGuideIndex] = item;
    }
	/// <summary>
	/// Clears list, reads from row index 4 until an empty or EOF key, skips '#' rows and throws on
	/// a repeated index. Any failure is rethrown with its row and column.
	/// </summary>
	public static void ExcelLoad (string path, string language, string languageType) {
		int r = 0, c =0;
		ExcelImporter importer = new ExcelImporter ();
		try {
			importer.Open (path);
			string[,] v = importer.GetSheet ("MaterialGuideBase", language);
			list.Clear ();
			for (r=4; r < v.GetLength(0); r++){
				var value = new Values ();
				// The length test ends the sheet on an empty key and keeps the '#' check from
				// indexing an empty string.
				if (v [r, 0].ToUpper () == "EOF" || v [r, 0].Length == 0) {
					break;
				}
				if(v [r, 0] [0] == '#'){
					continue;
				}
				// Column 1 is not read, and columns 2 to 5 fill the remaining fields. c counts the
				// fields converted so far for the error message.
				value.MaterialGuideIndex = Convert.ToInt32 (v [r, 0 ]); c++;
				// Convert.ToString on a string cell returns that string, so an empty cell leaves
				// an empty name.
				value.LinkType = Convert.ToString (v [r, 2 ]); c++;
				value.AtlasName = Convert.ToString (v [r, 3 ]); c++;
				value.SpriteName = Convert.ToString (v [r, 4 ]); c++;
				value.LinkTypeDescription = Convert.ToInt32 (v [r, 5 ]); c++;
                // Checks only against rows already loaded. The throw is caught below and given a
                // location.
                foreach(var item in list){
                    if(item.MaterialGuideIndex == value.MaterialGuideIndex)
                    {
                        throw new Exception("MaterialGuideBase.MaterialGuideIndex:" + item.MaterialGuideIndex.ToString() + ") Duplicated!!");
                    }
                }
                Add(value);
			}
		}
		catch (Exception e) {
            // r + 1 is the one-based row, and 65 is 'A'. For example, a bad index on the first
            // data row (r = 4, c = 0) reports row:5 col:A.
            throw new Exception(" convert failure : excel(WD_MaterialGuide).sheet(MaterialGuideBase) row:" + (r + 1) + " col:" + Convert.ToChar(c + 65) + "\n" + e.ToString());			
		}
		importer.Dispose( );
	}
    public static void ReadString(Dictionary<string, string> map) {
    }

    /// <summary>
    /// One Packet is reused and cleared before each row. The packets are written back to back in
    /// list order.
    /// </summary>
    public static void WriteFile(System.IO.Stream stream) {
        Packet packet = new Packet();
        foreach (var element in MaterialGuideBase.list) {
            packet.clear();
            element.WritePacket(packet);
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
        }
    }
		[Serializable]
		public class Values : Protocol {
			public Int32 MaterialGuideIndex;
			public String LinkType = String.Empty;
			public String AtlasName = String.Empty;
			public String SpriteName = String.Empty;
			public Int32 LinkTypeDescription;

			public Values() {}
			public override Protocol Create() {
				return new MaterialGuideBase.Values();
			}
			/// <summary>
			/// The loader switches on this id to route decoded rows to MaterialGuideBase.Add, so it
			/// must equal the Factory's id.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_MaterialGuide.MaterialGuideBase";
			}
			public override void Init() {
				Init(this);
			}			
			/// <summary>
			/// Resets the strings to String.Empty and the numbers to zero.
			/// </summary>
			public static void Init(Values self) {
				 self.MaterialGuideIndex = 0;
				 self.LinkType = String.Empty;
				 self.AtlasName = String.Empty;
				 self.SpriteName = String.Empty;
				 self.LinkTypeDescription = 0;
			}
		    public override ProtocolFactory factoryObject(){
		        return Values.Factory.Instance();
		    }

			public void CopyFrom (Values arg) {
				 this.MaterialGuideIndex = arg.MaterialGuideIndex;
				 this.LinkType = arg.LinkType;
				 this.AtlasName = arg.AtlasName;
				 this.SpriteName = arg.SpriteName;
				 this.LinkTypeDescription = arg.LinkTypeDescription;
			}

			/// <summary>
			/// &amp;= runs every comparison, and the result is true only if all five fields match.
			/// Strings compare by value with ==.
			/// </summary>
			public bool Compare (Values arg) {
				bool isSame = true;
				isSame &= (this.MaterialGuideIndex == arg.MaterialGuideIndex);
				isSame &= (this.LinkType == arg.LinkType);
				isSame &= (this.AtlasName == arg.AtlasName);
				isSame &= (this.SpriteName == arg.SpriteName);
				isSame &= (this.LinkTypeDescription == arg.LinkTypeDescription);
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
		    /// this cannot be passed by ref inside a class, so a local reference is used. The same
		    /// object's fields are filled.
		    /// </summary>
		    public override void ReadPacket(Packet packet){
                Values self = this;
                Read (packet, ref self);
		    }

		    /// <summary>
		    /// The wire order is index, three strings, then the description value. Read must
		    /// consume the fields in exactly this order.
		    /// </summary>
		    public static void Write(Packet packet, Values arg) {
				Write (packet, arg.MaterialGuideIndex);
				Write (packet, arg.LinkType);
				Write (packet, arg.AtlasName);
				Write (packet, arg.SpriteName);
				Write (packet, arg.LinkTypeDescription);
		    }
	
		    /// <summary>
		    /// Mirrors Write. Changing one side alone misreads every later field.
		    /// </summary>
		    public static void Read(Packet packet, ref Values arg) {
				Read (packet, ref arg.MaterialGuideIndex);
				Read (packet, ref arg.LinkType);
				Read (packet, ref arg.AtlasName);
				Read (packet, ref arg.SpriteName);
				Read (packet, ref arg.LinkTypeDescription);
		    }
			public class Factory : ProtocolFactory {
                public static Factory selfInstance = null;
			    /// <summary>
			    /// Registers at most once: a repeat call returns early. Instance returns null until
			    /// the first call.
			    /// </summary>
			    public static new void Init() {
			        if (selfInstance != null)
			            return;
			        selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_MaterialGuide", 0, new Factory());
			    }
			    public static new Factory Instance() {
			        return selfInstance;
			    }
                public override string repository_id() {
                    return "TBL.WD_MaterialGuide.MaterialGuideBase";
                }
			    public override Protocol Create() {
			        return new Values();
			    }
		    }
		}
}
	
} // end of namespace
