/*
 * Keeps the EtcCalc balance table in memory, both as a list in sheet order and as a map by
 * EtcAutoIndex. ExcelLoad fills both from one spreadsheet sheet, and WriteFile turns each row into
 * its own packet on a stream. Values carries one row, and its Write and Read must keep the same
 * field order so packets round-trip. Values.Factory registers with the protocol broker once so
 * packets can become Values again.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Balance
{
	/// <summary>
	/// Other balance values looked up by EctCalcType (an ETC_CALC_TYPE name).
	/// </summary>
	public class EtcCalc
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<short, Values> map = new Dictionary<short, Values>();
		/// <summary>
		/// Keeps list and map in step; a repeated key would replace the map entry, but ExcelLoad
		/// throws on duplicates before calling this.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.EtcAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("EtcCalc", language);

				list.Clear();
				// Data starts at zero-based row 4, so the first four sheet rows are never read as
				// data.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// Stops at the first empty key cell or one reading EOF in any case; later rows
					// are ignored.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// A key starting with '#' skips the row; the empty check above runs first, so
					// indexing [0] cannot fail.
					if( sheet[row, 0][0] == '#' )
						continue;

					// Column 1 is not read; a key outside Int16 range, such as 40000, throws and
					// is reported by the catch below.
					data.EtcAutoIndex = Convert.ToInt16(sheet[row, 0]);
					++col;
					data.EctCalcType = Convert.ToString(sheet[row, 2]);
					++col;
					data.Value = Convert.ToSingle(sheet[row, 3]);
					++col;

					// Linear scan over the rows loaded so far, so the load takes time proportional
					// to the square of the row count.
					foreach (Values _data in list)
					{
						if( _data.EtcAutoIndex == data.EtcAutoIndex )
						{
							throw new Exception("EtcCalc.EtcAutoIndex:" + _data.EtcAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// row+1 turns the zero-based index into the sheet's row number, so index 4 is
				// reported as row 5; the inner exception text is appended.
				throw new Exception(" convert failure : excel(WD_Balance).sheet(EtcCalc) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			// For each row the packet is cleared, filled with the Protocol header and fields,
			// marked valid, and then only its used bytes are appended.
			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int16 EtcAutoIndex;
			public string EctCalcType = string.Empty;
			public float Value;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Balance.EtcCalc"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.EtcAutoIndex = 0;
				self.EctCalcType = string.Empty;
				self.Value = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				EtcAutoIndex = arg.EtcAutoIndex;
				EctCalcType = arg.EctCalcType;
				Value = arg.Value;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= EtcAutoIndex == arg.EtcAutoIndex;
				bRet &= EctCalcType == arg.EctCalcType;
				// Value uses exact float equality, so values differing only in the last bit
				// compare unequal.
				bRet &= Value == arg.Value;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// Base Protocol data goes first, then the three fields in the order Read
					// consumes them.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// this cannot be passed by ref in a class, so a local copy of the reference is
				// passed; Read fills the fields of this same object.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.EtcAutoIndex);
				ReaL.Protocol.Write(packet, arg.EctCalcType);
				ReaL.Protocol.Write(packet, arg.Value);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.EtcAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.EctCalcType);
				ReaL.Protocol.Read(packet, ref arg.Value);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// Registers only on the first call; until then Instance, and so factoryObject,
					// return null.
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance", 4, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Balance.EtcCalc"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
