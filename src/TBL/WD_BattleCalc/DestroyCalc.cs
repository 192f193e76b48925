/*
 * Loads, stores and serializes the DestroyCalc sheet of the WD_BattleCalc workbook as Values
 * records. ExcelLoad fills the static list and map from the sheet, and WriteFile turns each record
 * in list into a packet written onto a stream. Values holds sixteen fields, encoded by Write and
 * decoded by Read in one shared order. Its Factory is registered as number 1 of the workbook, and
 * Init must run before factoryObject returns it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
using System.Runtime.CompilerServices;

namespace TBL.WD_BattleCalc
{
	public class DestroyCalc
	{
		/// <summary>
		/// Load order of the records, which is also the order WriteFile writes them in.
		/// </summary>
		static public System.Collections.Generic.List<DestroyCalc.Values> list = new System.Collections.Generic.List<DestroyCalc.Values>();
		/// <summary>
		/// Index lookup. Add writes through the indexer, so an equal Index would overwrite the
		/// earlier entry here; ExcelLoad throws on such a repeat before it reaches Add.
		/// </summary>
		static public System.Collections.Generic.Dictionary<short, DestroyCalc.Values> map = new System.Collections.Generic.Dictionary<short, DestroyCalc.Values>();
		/// <summary>
		/// The single place where records enter both collections, keeping list and map filled
		/// together for callers that use it.
		/// </summary>
		static public void Add(DestroyCalc.Values item) {
			list.Add(item);
			map[item.Index] = item;
		}


		/// <summary>
		/// Rebuilds list from the DestroyCalc sheet of the workbook at path for the given language.
		/// Bad numbers and repeated Index values end the load with one exception carrying the
		/// sheet, row and column letter.
		/// </summary>
		static public void ExcelLoad(string path, string language) {
			int row = 0;
			// Declared before the try so the catch can report the position reached.
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				string[,] dim = importer.GetSheet("DestroyCalc", language);

				// Emptied before parsing, so a second load replaces rather than extends the
				// earlier rows.
				list.Clear();
				// Zero-based row 3 is the first data row; spreadsheet rows 1 to 3 are never read
				// as records.
				for (row = 3; row < dim.GetLength(0); row++) {
					DestroyCalc.Values value = new DestroyCalc.Values();
					// Stops at an empty first cell or at EOF in any letter case; nothing below
					// that row is read.
					if (dim[row, 0].ToUpper() == "EOF" || dim[row, 0].Length == 0) {
						break;
					}
					// Index
					value.Index = System.Convert.ToInt16(dim[row, 0]);
					col++;
					// Result_Type
					value.Result_Type = System.Convert.ToString(dim[row, 2]);
					col++;
					// value_type
					value.value_type = System.Convert.ToString(dim[row, 3]);
					col++;
					// DestroyLv1
					value.DestroyLv1 = System.Convert.ToSingle(dim[row, 4]);
					col++;
					// DestroyLv1_Drop
					value.DestroyLv1_Drop = System.Convert.ToSingle(dim[row, 5]);
					col++;
					// DestroyLv2
					value.DestroyLv2 = System.Convert.ToSingle(dim[row, 6]);
					col++;
					// DestroyLv2_Drop
					value.DestroyLv2_Drop = System.Convert.ToSingle(dim[row, 7]);
					col++;
					// DestroyLv3
					value.DestroyLv3 = System.Convert.ToSingle(dim[row, 8]);
					col++;
					// DestroyLv3_Drop
					value.DestroyLv3_Drop = System.Convert.ToSingle(dim[row, 9]);
					col++;
					// DestroyLv4
					value.DestroyLv4 = System.Convert.ToSingle(dim[row, 10]);
					col++;
					// DestroyLv4_Drop
					value.DestroyLv4_Drop = System.Convert.ToSingle(dim[row, 11]);
					col++;
					// HPforLootingG
					value.HPforLootingG = System.Convert.ToSingle(dim[row, 12]);
					col++;
					// HPforLootingC
					value.HPforLootingC = System.Convert.ToSingle(dim[row, 13]);
					col++;
					// HPforLootingZ
					value.HPforLootingZ = System.Convert.ToSingle(dim[row, 14]);
					col++;
					// HPforLootingTG
					value.HPforLootingTG = System.Convert.ToSingle(dim[row, 15]);
					col++;
					// HPforLootingTC
					value.HPforLootingTC = System.Convert.ToSingle(dim[row, 16]);
					col++;

					// Compares the new Index with every record kept so far and throws on a match,
					// so the duplicate is reported at the row where it appears again.
					foreach (DestroyCalc.Values item in list) {
						if(item.Index == value.Index) throw new Exception("DestroyCalc.Index:"+item.Index+") Duplicated!!");
					}

					Add(value);
				}
			}
			catch (Exception e) {
				// The row shown is one-based (zero-based row 5 prints as 6), and col + 65 gives a
				// letter counted from 'A' (col 2 gives 'C'). The original exception text follows
				// on a new line.
				throw new Exception(" convert failure : excel(WD_BattleCalc).sheet(DestroyCalc) row:" + (row +1) + " col:" + Convert.ToChar(col+65) + "\n" +  e.ToString());
			}
			importer.Dispose();
		}		

		//
		// Write Bytes
		//
		static public void ReadString(System.Collections.Generic.Dictionary<string, string> map) {
		}

		/// <summary>
		/// Emits every record in list as consecutive packets on stream. The same Packet is cleared
		/// and refilled for each record, and exactly getPacketSize bytes of its buffer are written.
		/// </summary>
		static public void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();

			foreach (DestroyCalc.Values item in list) {
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0,packet.getPacketSize());
			}
		}

		/// <summary>
		/// One DestroyCalc row, rebuildable from a packet through its Factory and identified by
		/// repository_id.
		/// </summary>
		[System.Serializable()]
		public class Values : ReaL.Protocol
		{
			public short Index = 0;
			public string Result_Type = string.Empty;
			public string value_type = string.Empty;
			public float DestroyLv1 = 0.0f;
			public float DestroyLv1_Drop = 0.0f;
			public float DestroyLv2 = 0.0f;
			public float DestroyLv2_Drop = 0.0f;
			public float DestroyLv3 = 0.0f;
			public float DestroyLv3_Drop = 0.0f;
			public float DestroyLv4 = 0.0f;
			public float DestroyLv4_Drop = 0.0f;
			public float HPforLootingG = 0.0f;
			public float HPforLootingC = 0.0f;
			public float HPforLootingZ = 0.0f;
			public float HPforLootingTG = 0.0f;
			public float HPforLootingTC = 0.0f;

			public Values() {}

			public override ReaL.Protocol Create() {
				return new Values();
			}

			/// <summary>
			/// Matches Factory.repository_id; code that dispatches decoded records on this id uses
			/// it to pick the table.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_BattleCalc.DestroyCalc";
			}

			public override void Init() {
				Init( this );
			}
			/// <summary>
			/// Resets all sixteen fields to their initializer values: zero for the floats and
			/// Index, the empty string for both text fields.
			/// </summary>
			static public void Init( Values self ) {
				self.Index = (short)0;
				self.Result_Type = string.Empty;
				self.value_type = string.Empty;
				self.DestroyLv1 = (float)0.0;
				self.DestroyLv1_Drop = (float)0.0;
				self.DestroyLv2 = (float)0.0;
				self.DestroyLv2_Drop = (float)0.0;
				self.DestroyLv3 = (float)0.0;
				self.DestroyLv3_Drop = (float)0.0;
				self.DestroyLv4 = (float)0.0;
				self.DestroyLv4_Drop = (float)0.0;
				self.HPforLootingG = (float)0.0;
				self.HPforLootingC = (float)0.0;
				self.HPforLootingZ = (float)0.0;
				self.HPforLootingTG = (float)0.0;
				self.HPforLootingTC = (float)0.0;
			}

			/// <summary>
			/// Hands out the instance Factory.Init stored; before Init this is null.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() {
				return DestroyCalc.Values.Factory.Instance();
			}

			/// <summary>
			/// Copies each field; the two strings are shared by reference, which cannot cause
			/// aliasing trouble because strings cannot change.
			/// </summary>
			public void CopyFrom( Values arg ) {
				Index = arg.Index;
				Result_Type = arg.Result_Type;
				value_type = arg.value_type;
				DestroyLv1 = arg.DestroyLv1;
				DestroyLv1_Drop = arg.DestroyLv1_Drop;
				DestroyLv2 = arg.DestroyLv2;
				DestroyLv2_Drop = arg.DestroyLv2_Drop;
				DestroyLv3 = arg.DestroyLv3;
				DestroyLv3_Drop = arg.DestroyLv3_Drop;
				DestroyLv4 = arg.DestroyLv4;
				DestroyLv4_Drop = arg.DestroyLv4_Drop;
				HPforLootingG = arg.HPforLootingG;
				HPforLootingC = arg.HPforLootingC;
				HPforLootingZ = arg.HPforLootingZ;
				HPforLootingTG = arg.HPforLootingTG;
				HPforLootingTC = arg.HPforLootingTC;
			}

			/// <summary>
			/// Every field is tested, with no early exit. Floats need exact equality, so values
			/// that differ only by rounding count as different.
			/// </summary>
			public bool Compare( Values arg ) {
				bool bCompare = true;
				bCompare &= ( Index == arg.Index );
				bCompare &= ( Result_Type == arg.Result_Type );
				bCompare &= ( value_type == arg.value_type );
				bCompare &= ( DestroyLv1 == arg.DestroyLv1 );
				bCompare &= ( DestroyLv1_Drop == arg.DestroyLv1_Drop );
				bCompare &= ( DestroyLv2 == arg.DestroyLv2 );
				bCompare &= ( DestroyLv2_Drop == arg.DestroyLv2_Drop );
				bCompare &= ( DestroyLv3 == arg.DestroyLv3 );
				bCompare &= ( DestroyLv3_Drop == arg.DestroyLv3_Drop );
				bCompare &= ( DestroyLv4 == arg.DestroyLv4 );
				bCompare &= ( DestroyLv4_Drop == arg.DestroyLv4_Drop );
				bCompare &= ( HPforLootingG == arg.HPforLootingG );
				bCompare &= ( HPforLootingC == arg.HPforLootingC );
				bCompare &= ( HPforLootingZ == arg.HPforLootingZ );
				bCompare &= ( HPforLootingTG == arg.HPforLootingTG );
				bCompare &= ( HPforLootingTC == arg.HPforLootingTC );
				return bCompare;
			}

			/// <summary>
			/// Base Protocol data goes onto the packet before the table fields written by Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write( packet, this);
			}

			/// <summary>
			/// Copies this into a local so it can be passed by ref; the local is the same object,
			/// so Read fills this instance.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet) {
				Values self = this;
				Read( packet, ref self);
			}

			/// <summary>
			/// Field order on the wire; Read must consume the same sixteen fields in the same
			/// order, or every field after the first mismatch is read wrongly.
			/// </summary>
			static public void Write( ReaL.Packet packet, Values arg ) {
				ReaL.Protocol.Write( packet, arg.Index );
				ReaL.Protocol.Write( packet, arg.Result_Type );
				ReaL.Protocol.Write( packet, arg.value_type );
				ReaL.Protocol.Write( packet, arg.DestroyLv1 );
				ReaL.Protocol.Write( packet, arg.DestroyLv1_Drop );
				ReaL.Protocol.Write( packet, arg.DestroyLv2 );
				ReaL.Protocol.Write( packet, arg.DestroyLv2_Drop );
				ReaL.Protocol.Write( packet, arg.DestroyLv3 );
				ReaL.Protocol.Write( packet, arg.DestroyLv3_Drop );
				ReaL.Protocol.Write( packet, arg.DestroyLv4 );
				ReaL.Protocol.Write( packet, arg.DestroyLv4_Drop );
				ReaL.Protocol.Write( packet, arg.HPforLootingG );
				ReaL.Protocol.Write( packet, arg.HPforLootingC );
				ReaL.Protocol.Write( packet, arg.HPforLootingZ );
				ReaL.Protocol.Write( packet, arg.HPforLootingTG );
				ReaL.Protocol.Write( packet, arg.HPforLootingTC );
			}

			/// <summary>
			/// Reads the fields back in Write's order, filling arg in place.
			/// </summary>
			static public void Read( ReaL.Packet packet, ref Values arg ) {
				ReaL.Protocol.Read( packet, ref arg.Index );
				ReaL.Protocol.Read( packet, ref arg.Result_Type );
				ReaL.Protocol.Read( packet, ref arg.value_type );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv1 );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv1_Drop );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv2 );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv2_Drop );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv3 );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv3_Drop );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv4 );
				ReaL.Protocol.Read( packet, ref arg.DestroyLv4_Drop );
				ReaL.Protocol.Read( packet, ref arg.HPforLootingG );
				ReaL.Protocol.Read( packet, ref arg.HPforLootingC );
				ReaL.Protocol.Read( packet, ref arg.HPforLootingZ );
				ReaL.Protocol.Read( packet, ref arg.HPforLootingTG );
				ReaL.Protocol.Read( packet, ref arg.HPforLootingTC );
			}

			/// <summary>
			/// Broker singleton for this table, registered under WD_BattleCalc with number 1, next
			/// to BattleResultCalc at 0.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				static public Factory selfInstance = null;

				static public void Init() {
					// A second call returns early, so the factory is registered with the broker at
					// most once.
					if ( selfInstance != null ) return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_BattleCalc", 1, new Factory() );
				}
				static public Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return "TBL.WD_BattleCalc.DestroyCalc";
				}

				public override ReaL.Protocol Create() {
					return new Values();
				}
			}
		}
	}
}
