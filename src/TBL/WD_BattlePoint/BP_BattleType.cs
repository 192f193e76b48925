/*
 * Keeps the BP_BattleType sheet as rows that hold only an Int32 BattlePointAutoIndex, in a static
 * list in sheet order and a map by that key. ExcelLoad reads the key column alone, skips '#' rows,
 * and stops at EOF or an empty key. WriteFile writes one packet per row. Values reads back the
 * single field after the Protocol header, and Factory registers with the broker under
 * WD_BattlePoint.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_BattlePoint
{
	/// <summary>
	/// BP_BattleType rows keyed by BattlePointAutoIndex like BP_CityHall2rd.
	/// </summary>
	public class BP_BattleType
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// A repeated key would overwrite the map entry, but ExcelLoad's duplicate check throws
		/// first.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.BattlePointAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("BP_BattleType", language);

				list.Clear();
				// The first four sheet rows are skipped, and zero-based row 4 is the first data
				// row.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// Reading stops at an empty key or EOF in any case, even if more rows follow.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Only column 0 is read; the key parses as Int32, so text or a value past
					// about 2.1 billion throws.
					data.BattlePointAutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;

					// Scans all rows loaded so far, and a repeated key aborts the load.
					foreach (Values _data in list)
					{
						if( _data.BattlePointAutoIndex == data.BattlePointAutoIndex )
						{
							throw new Exception("BP_BattleType.BattlePointAutoIndex:" + _data.BattlePointAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// The reported row is one-based (index 4 becomes row 5), and the original
				// exception text follows.
				throw new Exception(" convert failure : excel(WD_BattlePoint).sheet(BP_BattleType) row:"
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

			// Each row becomes one packet: cleared, written, marked valid, and then its used bytes
			// are sent.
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
			public Int32 BattlePointAutoIndex;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_BattlePoint.BP_BattleType"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.BattlePointAutoIndex = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				BattlePointAutoIndex = arg.BattlePointAutoIndex;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= BattlePointAutoIndex == arg.BattlePointAutoIndex;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// The header precedes the key, the same order Read expects.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// Since this cannot be passed by ref, a local copy of the reference is passed, and
				// Read sets this object's key.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.BattlePointAutoIndex);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.BattlePointAutoIndex);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// Registration happens once; later calls return, and Instance is null before
					// the first.
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_BattlePoint", 0, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_BattlePoint.BP_BattleType"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
