/*
 * Loads the HeroEtcCalc sheet into a static list in sheet order and a map by DismantleAutoIndex,
 * each row holding a type name and a float Value. ExcelLoad rebuilds the list from the
 * spreadsheet, and WriteFile emits one packet per row in list order. Values.WritePacket and
 * ReadPacket handle the same three fields in the same order. The nested Factory lets the protocol
 * broker create empty Values to read into.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Balance
{
	/// <summary>
	/// Hero dismantle and limit values; rows 1 and 2 hold the max hero level and grade
	/// (BalanceTblCaching).
	/// </summary>
	public class HeroEtcCalc
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<short, Values> map = new Dictionary<short, Values>();
		/// <summary>
		/// Both collections share each Values object; with a repeated key the map keeps the last
		/// row while the list keeps both.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.DismantleAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("HeroEtcCalc", language);

				list.Clear();
				// Reading begins at zero-based row 4; the loop runs until the sheet ends unless an
				// EOF or empty key cell comes first.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// ToUpper makes the EOF marker case-insensitive; an empty key also ends the
					// load, even with more rows below.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// Rows whose key starts with '#' are passed over and never added.
					if( sheet[row, 0][0] == '#' )
						continue;

					// The key must parse as a 16-bit integer; text or a value like 70000 throws
					// and lands in the catch.
					data.DismantleAutoIndex = Convert.ToInt16(sheet[row, 0]);
					++col;
					// The type name comes from column 2 and Value from column 3; column 1 is not
					// read.
					data.HeroDismantleCalcType = Convert.ToString(sheet[row, 2]);
					++col;
					data.Value = Convert.ToSingle(sheet[row, 3]);
					++col;

					// Throws on the first earlier row with the same DismantleAutoIndex, aborting
					// the whole load through the catch below.
					foreach (Values _data in list)
					{
						if( _data.DismantleAutoIndex == data.DismantleAutoIndex )
						{
							throw new Exception("HeroEtcCalc.DismantleAutoIndex:" + _data.DismantleAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Wraps any failure with sheet name and one-based row (index 4 becomes row 5),
				// keeping the original exception text.
				throw new Exception(" convert failure : excel(WD_Balance).sheet(HeroEtcCalc) row:"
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

			// Rows are written back to back, each packet cleared first so no bytes carry over from
			// the previous row.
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
			public Int16 DismantleAutoIndex;
			public string HeroDismantleCalcType = string.Empty;
			public float Value;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Balance.HeroEtcCalc"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.DismantleAutoIndex = 0;
				self.HeroDismantleCalcType = string.Empty;
				self.Value = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				DismantleAutoIndex = arg.DismantleAutoIndex;
				HeroDismantleCalcType = arg.HeroDismantleCalcType;
				Value = arg.Value;
			}

			/// <summary>
			/// All three fields must match, with Value compared as exact float equality.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= DismantleAutoIndex == arg.DismantleAutoIndex;
				bRet &= HeroDismantleCalcType == arg.HeroDismantleCalcType;
				bRet &= Value == arg.Value;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// The Protocol header is written before the fields; Read expects the same
					// three fields in this order after it.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// A local reference is needed because this cannot be passed by ref; the fields
				// read land in this object.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.DismantleAutoIndex);
				ReaL.Protocol.Write(packet, arg.HeroDismantleCalcType);
				ReaL.Protocol.Write(packet, arg.Value);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.DismantleAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.HeroDismantleCalcType);
				ReaL.Protocol.Read(packet, ref arg.Value);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// A second call returns at once, so the broker holds one Factory per table.
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Balance", 3, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Balance.HeroEtcCalc"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
