/*
 * Loads rows of one spreadsheet sheet into four-field records, keeps them in a static list and an
 * int-keyed dictionary, and writes them out as packets. ExcelLoad parses each data row into a
 * Values, rejects a repeated index, and passes the record to Add. WriteFile later walks the list
 * in load order and writes each record's packet to a stream. Values writes and reads its own
 * fields, and its nested Factory registers once with ReaL.ProtocolBroker.
 */
namespace TBL.WD_BattlePoint {

	public class BP_CityHall2rd {

		[System.Serializable]
		public class Values : ReaL.Protocol {
			/// <summary>
			/// Key for map and for ExcelLoad's duplicate check; parsed from column 0 of the sheet.
			/// </summary>
			public int BattlePointAutoIndex = 0;
			public string OutcomeDivision = string.Empty;
			public short CityHallLevel_Result = 0;
			public short CityHallLevel_Value2 = 0;

			public override ReaL.Protocol Create() {
				return new TBL.WD_BattlePoint.BP_CityHall2rd.Values();
			}

			public override string repository_id() {
				return "TBL.WD_BattlePoint.BP_CityHall2rd";
			}

			public override void Init() {
				Init(this);
			}

			/// <summary>
			/// Static so the instance Init can delegate here; resets every field to the same
			/// defaults as the initializers, so a reused object looks freshly made.
			/// </summary>
			public static void Init(TBL.WD_BattlePoint.BP_CityHall2rd.Values self) {
				self.BattlePointAutoIndex = 0;
				self.OutcomeDivision = string.Empty;
				self.CityHallLevel_Result = 0;
				self.CityHallLevel_Value2 = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return TBL.WD_BattlePoint.BP_CityHall2rd.Values.Factory.Instance();
			}

			public void CopyFrom(TBL.WD_BattlePoint.BP_CityHall2rd.Values arg) {
				BattlePointAutoIndex = arg.BattlePointAutoIndex;
				OutcomeDivision = arg.OutcomeDivision;
				CityHallLevel_Result = arg.CityHallLevel_Result;
				CityHallLevel_Value2 = arg.CityHallLevel_Value2;
			}

			/// <summary>
			/// Uses &amp; rather than &amp;&amp; so every field is compared; the string is compared
			/// by value through ==.
			/// </summary>
			public bool Compare(TBL.WD_BattlePoint.BP_CityHall2rd.Values arg) {
				bool res = true;
				res &= BattlePointAutoIndex == arg.BattlePointAutoIndex;
				res &= OutcomeDivision == arg.OutcomeDivision;
				res &= CityHallLevel_Result == arg.CityHallLevel_Result;
				res &= CityHallLevel_Value2 == arg.CityHallLevel_Value2;
				return res;
			}

			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, this);
				// The four fields follow in the order fixed by Write below.
				TBL.WD_BattlePoint.BP_CityHall2rd.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				// A ref argument needs a variable and this cannot be passed by ref, so the
				// reference is copied to a local; the fields are still filled on this same object.
				TBL.WD_BattlePoint.BP_CityHall2rd.Values tempVal = this;
				TBL.WD_BattlePoint.BP_CityHall2rd.Values.Read(packet, ref tempVal);
			}

			public class Factory : ReaL.ProtocolFactory {
				public static TBL.WD_BattlePoint.BP_CityHall2rd.Values.Factory selfInstance = null;
				/// <summary>
				/// Returns early once registered, so repeated Loader.Init calls register only once;
				/// until this runs, Instance and factoryObject return null.
				/// </summary>
				public static void Init() {
					if(selfInstance != null) {
						return;
					}

					selfInstance = (TBL.WD_BattlePoint.BP_CityHall2rd.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_BattlePoint", 5, new TBL.WD_BattlePoint.BP_CityHall2rd.Values.Factory());
				}

				public static TBL.WD_BattlePoint.BP_CityHall2rd.Values.Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return "TBL.WD_BattlePoint.BP_CityHall2rd";
				}

				public override ReaL.Protocol Create() {
					return new TBL.WD_BattlePoint.BP_CityHall2rd.Values();
				}
			}

			public static void Write(ReaL.Packet packet, TBL.WD_BattlePoint.BP_CityHall2rd.Values arg) {
				ReaL.Protocol.Write(packet, arg.BattlePointAutoIndex);
				ReaL.Protocol.Write(packet, arg.OutcomeDivision);
				ReaL.Protocol.Write(packet, arg.CityHallLevel_Result);
				ReaL.Protocol.Write(packet, arg.CityHallLevel_Value2);
			}

			/// <summary>
			/// Each Read consumes the next value from the packet, so this order must match Write
			/// field for field.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.WD_BattlePoint.BP_CityHall2rd.Values arg) {
				ReaL.Protocol.Read(packet, ref arg.BattlePointAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.OutcomeDivision);
				ReaL.Protocol.Read(packet, ref arg.CityHallLevel_Result);
				ReaL.Protocol.Read(packet, ref arg.CityHallLevel_Value2);
			}

		}

		/// <summary>
		/// list keeps load order and is what WriteFile emits; map gives lookup by
		/// BattlePointAutoIndex.
		/// </summary>
		public static System.Collections.Generic.List<TBL.WD_BattlePoint.BP_CityHall2rd.Values> list = new System.Collections.Generic.List<TBL.WD_BattlePoint.BP_CityHall2rd.Values>();
		public static System.Collections.Generic.Dictionary<int, TBL.WD_BattlePoint.BP_CityHall2rd.Values> map = new System.Collections.Generic.Dictionary<int, TBL.WD_BattlePoint.BP_CityHall2rd.Values>();

		/// <summary>
		/// list appends every item, even a repeated key, while map keeps only the last item for
		/// each key.
		/// </summary>
		public static void Add(TBL.WD_BattlePoint.BP_CityHall2rd.Values item) {
			list.Add(item);
			map[item.BattlePointAutoIndex] = item;
		}

		public static void ExcelLoad(string path, string language) {
			int row = 0;
			int col = 0;
			ExcelImporter imp = new ExcelImporter();
			try {
				imp.Open(path);
				string[,] sheet = imp.GetSheet("BP_CityHall2rd", language);
				// Emptied before parsing so the duplicate check below only sees rows from this
				// load.
				list.Clear();
				// Sheet rows 0 to 3 are never read as data; index 4 is spreadsheet row 5.
				for(row = 4; row < sheet.GetLength(0); row++) {
					TBL.WD_BattlePoint.BP_CityHall2rd.Values val = new TBL.WD_BattlePoint.BP_CityHall2rd.Values();
					if(((string)sheet[row, 0]).ToUpper() == "EOF") { 
						break;
					}

					// An empty first cell ends the sheet like EOF, and testing Length first keeps
					// the next line from indexing into an empty string.
					if(sheet[row, 0].Length == 0)
						break;

					// A first cell starting with '#' skips just that row.
					if(sheet[row, 0][0] == '#')
						continue;
					// Column 1 is never read; fields come from columns 0, 2, 3 and 4, and
					// non-numeric text throws and lands in the catch below.
					val.BattlePointAutoIndex = System.Convert.ToInt32(sheet[row, 0]);
					col++;
					val.OutcomeDivision = System.Convert.ToString(sheet[row, 2]);
					col++;
					val.CityHallLevel_Result = System.Convert.ToInt16(sheet[row, 3]);
					col++;
					val.CityHallLevel_Value2 = System.Convert.ToInt16(sheet[row, 4]);
					col++;
					// Linear scan of rows already added; a repeated index throws before Add, so
					// map never holds a silent overwrite from this sheet.
					foreach(TBL.WD_BattlePoint.BP_CityHall2rd.Values GetItem in list) {
						if(GetItem.BattlePointAutoIndex == val.BattlePointAutoIndex) { 
							throw new System.Exception("" + "BP_CityHall2rd.BattlePointAutoIndex:" + GetItem.BattlePointAutoIndex + ") Duplicated!!");
						}
					}
					Add(val);
				}
			} catch (System.Exception e) {
				// row + 1 gives a 1-based row; the letter is 'A' plus the running count of
				// converted fields, e.g. a count of 2 gives 'C'.
				throw new System.Exception(" convert failure : excel(WD_BattlePoint).sheet(BP_CityHall2rd)"
					+ " row:" + (row + 1) + " col:" + (System.Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			imp.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map) {
		}

		/// <summary>
		/// One packet object is reused and cleared per record; each record's bytes are appended
		/// back to back in list order.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach(TBL.WD_BattlePoint.BP_CityHall2rd.Values v in list) {
				packet.clear();
				v.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
