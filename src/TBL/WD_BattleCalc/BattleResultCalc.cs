/*
 * Holds the rows of the BattleResultCalc sheet of the WD_BattleCalc workbook as Values records,
 * and moves them between the spreadsheet, packet bytes and memory. ExcelLoad parses the sheet into
 * the static list and map. WriteFile then serializes every record in list, in list order, onto a
 * stream through WritePacket. Values carries eighteen fields; Write encodes them and Read decodes
 * them in one shared order. Its nested Factory must be registered through Init before
 * factoryObject returns anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
using System.Runtime.CompilerServices;

namespace TBL.WD_BattleCalc
{
	public class BattleResultCalc
	{
		/// <summary>
		/// Records kept in load order; WriteFile emits them in this same order, so the byte output
		/// follows the sheet's row order.
		/// </summary>
		static public System.Collections.Generic.List<BattleResultCalc.Values> list = new System.Collections.Generic.List<BattleResultCalc.Values>();
		/// <summary>
		/// Lookup by Index. Add stores entries with the indexer, so a second record with an equal
		/// Index would replace the first here while list kept both; ExcelLoad rejects such
		/// duplicates before it calls Add.
		/// </summary>
		static public System.Collections.Generic.Dictionary<short, BattleResultCalc.Values> map = new System.Collections.Generic.Dictionary<short, BattleResultCalc.Values>();
		/// <summary>
		/// Fills both collections in one call, so callers that add through here keep list and map
		/// in step.
		/// </summary>
		static public void Add(BattleResultCalc.Values item) {
			list.Add(item);
			map[item.Index] = item;
		}


		/// <summary>
		/// Reads the sheet for the given language from the workbook at path and rebuilds list from
		/// its rows. Any failure, including unparsable text or a duplicate Index, surfaces as one
		/// exception that names the sheet, the row and a column letter.
		/// </summary>
		static public void ExcelLoad(string path, string language) {
			// row and col live outside the try so the catch can still report where parsing
			// stopped.
			int row = 0;
			int col = 0;
			
			ExcelImporter importer = new ExcelImporter();
			try {
				importer.Open(path);
				// Cells come back as strings, addressed [row, column] and counted from zero.
				string[,] dim = importer.GetSheet("BattleResultCalc", language);

				// Emptied first, so a reload does not append to rows from an earlier load.
				list.Clear();
				// Parsing starts at zero-based row 3, so the sheet's first three rows are never
				// read as records.
				for (row = 3; row < dim.GetLength(0); row++) {
					BattleResultCalc.Values value = new BattleResultCalc.Values();
					// A first cell of EOF, in any letter case, or an empty first cell ends the
					// table; filled rows below it are ignored.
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
					// BRforGValue1
					value.BRforGValue1 = System.Convert.ToSingle(dim[row, 4]);
					col++;
					// BRforGValue2
					value.BRforGValue2 = System.Convert.ToSingle(dim[row, 5]);
					col++;
					// BRforGValue3
					value.BRforGValue3 = System.Convert.ToSingle(dim[row, 6]);
					col++;
					// BRforGValue4
					value.BRforGValue4 = System.Convert.ToSingle(dim[row, 7]);
					col++;
					// BRforGValue5
					value.BRforGValue5 = System.Convert.ToSingle(dim[row, 8]);
					col++;
					// BRforMaxG
					value.BRforMaxG = System.Convert.ToInt16(dim[row, 9]);
					col++;
					// BRforCValue1
					value.BRforCValue1 = System.Convert.ToSingle(dim[row, 10]);
					col++;
					// BRforCValue2
					value.BRforCValue2 = System.Convert.ToSingle(dim[row, 11]);
					col++;
					// BRforCValue3
					value.BRforCValue3 = System.Convert.ToSingle(dim[row, 12]);
					col++;
					// BRforCValue4
					value.BRforCValue4 = System.Convert.ToSingle(dim[row, 13]);
					col++;
					// BRforCValue5
					value.BRforCValue5 = System.Convert.ToSingle(dim[row, 14]);
					col++;
					// BRforCValue6
					value.BRforCValue6 = System.Convert.ToSingle(dim[row, 15]);
					col++;
					// BRforMaxC
					value.BRforMaxC = System.Convert.ToInt16(dim[row, 16]);
					col++;
					// BPLow
					value.BPLow = System.Convert.ToInt16(dim[row, 17]);
					col++;
					// BPHigh
					value.BPHigh = System.Convert.ToInt16(dim[row, 18]);
					col++;

					// Linear scan over the records already kept. A repeated Index throws, and the
					// catch reports it with the current row; loading n rows costs on the order of
					// n squared comparisons.
					foreach (BattleResultCalc.Values item in list) {
						if(item.Index == value.Index) throw new Exception("BattleResultCalc.Index:"+item.Index+") Duplicated!!");
					}

					Add(value);
				}
			}
			catch (Exception e) {
				// row + 1 turns the zero-based row into the sheet's one-based row number, and col
				// + 65 maps a count onto a letter from 'A': 0 gives 'A', 3 gives 'D'. The inner
				// exception text is appended so the root cause stays visible.
				throw new Exception(" convert failure : excel(WD_BattleCalc).sheet(BattleResultCalc) row:" + (row +1) + " col:" + Convert.ToChar(col+65) + "\n" +  e.ToString());
			}
			importer.Dispose();
		}		

		//
		// Write Bytes
		//
		static public void ReadString(System.Collections.Generic.Dictionary<string, string> map) {
		}

		/// <summary>
		/// Writes every record in list onto stream as packets placed back to back. One Packet is
		/// reused: clear resets it before each record, and only getPacketSize bytes of its buffer
		/// are written, so buffer bytes past that size never reach the stream.
		/// </summary>
		static public void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();

			foreach (BattleResultCalc.Values item in list) {
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0,packet.getPacketSize());
			}
		}

		/// <summary>
		/// One sheet row. As a ReaL.Protocol it can be rebuilt from packets through its Factory,
		/// and repository_id names the table it belongs to.
		/// </summary>
		[System.Serializable()]
		public class Values : ReaL.Protocol
		{
			public short Index = 0;
			public string Result_Type = string.Empty;
			public string value_type = string.Empty;
			public float BRforGValue1 = 0.0f;
			public float BRforGValue2 = 0.0f;
			public float BRforGValue3 = 0.0f;
			public float BRforGValue4 = 0.0f;
			public float BRforGValue5 = 0.0f;
			public short BRforMaxG = 0;
			public float BRforCValue1 = 0.0f;
			public float BRforCValue2 = 0.0f;
			public float BRforCValue3 = 0.0f;
			public float BRforCValue4 = 0.0f;
			public float BRforCValue5 = 0.0f;
			public float BRforCValue6 = 0.0f;
			public short BRforMaxC = 0;
			public short BPLow = 0;
			public short BPHigh = 0;

			public Values() {}

			public override ReaL.Protocol Create() {
				return new Values();
			}

			/// <summary>
			/// Same string as Factory.repository_id; code that dispatches decoded records on this
			/// id routes them to this table.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_BattleCalc.BattleResultCalc";
			}

			public override void Init() {
				Init( this );
			}
			/// <summary>
			/// Puts every field back to the value its initializer gives: zero for numbers and the
			/// empty string, not null, for text.
			/// </summary>
			static public void Init( Values self ) {
				self.Index = (short)0;
				self.Result_Type = string.Empty;
				self.value_type = string.Empty;
				self.BRforGValue1 = (float)0.0;
				self.BRforGValue2 = (float)0.0;
				self.BRforGValue3 = (float)0.0;
				self.BRforGValue4 = (float)0.0;
				self.BRforGValue5 = (float)0.0;
				self.BRforMaxG = (short)0;
				self.BRforCValue1 = (float)0.0;
				self.BRforCValue2 = (float)0.0;
				self.BRforCValue3 = (float)0.0;
				self.BRforCValue4 = (float)0.0;
				self.BRforCValue5 = (float)0.0;
				self.BRforCValue6 = (float)0.0;
				self.BRforMaxC = (short)0;
				self.BPLow = (short)0;
				self.BPHigh = (short)0;
			}

			/// <summary>
			/// Returns whatever Factory.Init stored, so it yields null until Init has run.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() {
				return BattleResultCalc.Values.Factory.Instance();
			}

			/// <summary>
			/// Field-by-field copy in which strings are assigned by reference, which is enough
			/// since strings cannot change. A null arg throws on the first field.
			/// </summary>
			public void CopyFrom( Values arg ) {
				Index = arg.Index;
				Result_Type = arg.Result_Type;
				value_type = arg.value_type;
				BRforGValue1 = arg.BRforGValue1;
				BRforGValue2 = arg.BRforGValue2;
				BRforGValue3 = arg.BRforGValue3;
				BRforGValue4 = arg.BRforGValue4;
				BRforGValue5 = arg.BRforGValue5;
				BRforMaxG = arg.BRforMaxG;
				BRforCValue1 = arg.BRforCValue1;
				BRforCValue2 = arg.BRforCValue2;
				BRforCValue3 = arg.BRforCValue3;
				BRforCValue4 = arg.BRforCValue4;
				BRforCValue5 = arg.BRforCValue5;
				BRforCValue6 = arg.BRforCValue6;
				BRforMaxC = arg.BRforMaxC;
				BPLow = arg.BPLow;
				BPHigh = arg.BPHigh;
			}

			/// <summary>
			/// &amp;= instead of &amp;&amp; means every field is checked even after a mismatch.
			/// Floats compare with exact ==, and strings compare by content.
			/// </summary>
			public bool Compare( Values arg ) {
				bool bCompare = true;
				bCompare &= ( Index == arg.Index );
				bCompare &= ( Result_Type == arg.Result_Type );
				bCompare &= ( value_type == arg.value_type );
				bCompare &= ( BRforGValue1 == arg.BRforGValue1 );
				bCompare &= ( BRforGValue2 == arg.BRforGValue2 );
				bCompare &= ( BRforGValue3 == arg.BRforGValue3 );
				bCompare &= ( BRforGValue4 == arg.BRforGValue4 );
				bCompare &= ( BRforGValue5 == arg.BRforGValue5 );
				bCompare &= ( BRforMaxG == arg.BRforMaxG );
				bCompare &= ( BRforCValue1 == arg.BRforCValue1 );
				bCompare &= ( BRforCValue2 == arg.BRforCValue2 );
				bCompare &= ( BRforCValue3 == arg.BRforCValue3 );
				bCompare &= ( BRforCValue4 == arg.BRforCValue4 );
				bCompare &= ( BRforCValue5 == arg.BRforCValue5 );
				bCompare &= ( BRforCValue6 == arg.BRforCValue6 );
				bCompare &= ( BRforMaxC == arg.BRforMaxC );
				bCompare &= ( BPLow == arg.BPLow );
				bCompare &= ( BPHigh == arg.BPHigh );
				return bCompare;
			}

			/// <summary>
			/// The base Protocol part is written first, then this table's fields through Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write( packet, this);
			}

			/// <summary>
			/// this cannot be passed by ref, so it is copied to a local; Values is a class, so the
			/// local refers to this same object and the decoded fields land here.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet) {
				Values self = this;
				Read( packet, ref self);
			}

			/// <summary>
			/// Wire order of the fields. Read consumes them in exactly this order, so adding,
			/// removing or moving a field here needs the same change in Read, or every later field
			/// decodes wrongly.
			/// </summary>
			static public void Write( ReaL.Packet packet, Values arg ) {
				ReaL.Protocol.Write( packet, arg.Index );
				ReaL.Protocol.Write( packet, arg.Result_Type );
				ReaL.Protocol.Write( packet, arg.value_type );
				ReaL.Protocol.Write( packet, arg.BRforGValue1 );
				ReaL.Protocol.Write( packet, arg.BRforGValue2 );
				ReaL.Protocol.Write( packet, arg.BRforGValue3 );
				ReaL.Protocol.Write( packet, arg.BRforGValue4 );
				ReaL.Protocol.Write( packet, arg.BRforGValue5 );
				ReaL.Protocol.Write( packet, arg.BRforMaxG );
				ReaL.Protocol.Write( packet, arg.BRforCValue1 );
				ReaL.Protocol.Write( packet, arg.BRforCValue2 );
				ReaL.Protocol.Write( packet, arg.BRforCValue3 );
				ReaL.Protocol.Write( packet, arg.BRforCValue4 );
				ReaL.Protocol.Write( packet, arg.BRforCValue5 );
				ReaL.Protocol.Write( packet, arg.BRforCValue6 );
				ReaL.Protocol.Write( packet, arg.BRforMaxC );
				ReaL.Protocol.Write( packet, arg.BPLow );
				ReaL.Protocol.Write( packet, arg.BPHigh );
			}

			/// <summary>
			/// Mirror of Write. The ref overloads fill each field of arg in place.
			/// </summary>
			static public void Read( ReaL.Packet packet, ref Values arg ) {
				ReaL.Protocol.Read( packet, ref arg.Index );
				ReaL.Protocol.Read( packet, ref arg.Result_Type );
				ReaL.Protocol.Read( packet, ref arg.value_type );
				ReaL.Protocol.Read( packet, ref arg.BRforGValue1 );
				ReaL.Protocol.Read( packet, ref arg.BRforGValue2 );
				ReaL.Protocol.Read( packet, ref arg.BRforGValue3 );
				ReaL.Protocol.Read( packet, ref arg.BRforGValue4 );
				ReaL.Protocol.Read( packet, ref arg.BRforGValue5 );
				ReaL.Protocol.Read( packet, ref arg.BRforMaxG );
				ReaL.Protocol.Read( packet, ref arg.BRforCValue1 );
				ReaL.Protocol.Read( packet, ref arg.BRforCValue2 );
				ReaL.Protocol.Read( packet, ref arg.BRforCValue3 );
				ReaL.Protocol.Read( packet, ref arg.BRforCValue4 );
				ReaL.Protocol.Read( packet, ref arg.BRforCValue5 );
				ReaL.Protocol.Read( packet, ref arg.BRforCValue6 );
				ReaL.Protocol.Read( packet, ref arg.BRforMaxC );
				ReaL.Protocol.Read( packet, ref arg.BPLow );
				ReaL.Protocol.Read( packet, ref arg.BPHigh );
			}

			/// <summary>
			/// Singleton registered with the broker under the workbook name WD_BattleCalc and
			/// number 0; DestroyCalc takes number 1 in the same workbook.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				static public Factory selfInstance = null;

				static public void Init() {
					// Only the first call registers; later calls return at once and keep the
					// stored instance.
					if ( selfInstance != null ) return;
					// The broker's return value is cast back to Factory and kept, and Instance
					// hands it out afterwards.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_BattleCalc", 0, new Factory() );
				}
				static public Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return "TBL.WD_BattleCalc.BattleResultCalc";
				}

				public override ReaL.Protocol Create() {
					return new Values();
				}
			}
		}
	}
}
