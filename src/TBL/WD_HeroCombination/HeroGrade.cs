/*
 * Reads the HeroGrade sheet of an Excel workbook into static storage and streams it back out as
 * packets. ExcelLoad parses each data row into a Values record holding three float stat bonuses
 * and rejects a repeated AutoIndex. Add then stores the record in list, in sheet order, and in
 * map, by key. WriteFile serialises list one packet per record through Values.WritePacket.
 * factoryObject depends on Values.Factory.Init having registered the factory first.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_HeroCombination
{
	/// <summary>
	/// Stat bonus per hero kind and transcendence grade, keyed by AutoIndex.
	/// </summary>
	public class HeroGrade
	{
		/// <summary>
		/// Row order here is the order WriteFile writes.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// The indexer overwrites on a repeated key, so the duplicate scan in ExcelLoad is what
		/// keeps keys unique.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item)	{ list.Add(item);		map[item.AutoIndex] = item;			}

		/// <summary>
		/// Data starts at sheet index 4, reported as row 5 on failure. The key sits in column 0,
		/// column 1 is skipped, and Kind, Grade and the three points are read from columns 2 to 6.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("HeroGrade", language);

				// Clears earlier rows so that reloading does not append to them.
				list.Clear();
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// An empty key cell or "EOF" in any case stops reading. It is checked first
					// because the '#' test below reads character 0, which an empty string lacks.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					data.AutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.Kind = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.Grade = Convert.ToInt32(sheet[row, 3]);
					++col;
					// Convert.ToSingle follows the current culture's decimal separator, so a cell
					// such as "1.5" depends on the culture the loader runs under.
					data.HPPoint = Convert.ToSingle(sheet[row, 4]);
					++col;
					data.AtkPoint = Convert.ToSingle(sheet[row, 5]);
					++col;
					data.DefPoint = Convert.ToSingle(sheet[row, 6]);
					++col;

					// Each new key is compared against every kept row, about n*n/2 comparisons for
					// n rows. A repeat aborts the load.
					foreach (Values _data in list)
					{
						if( _data.AutoIndex == data.AutoIndex )
						{
							throw new Exception("HeroGrade.AutoIndex:" + _data.AutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Wraps any failure in a new Exception carrying row+1 and the inner text. col+65
				// maps the counter to a capital letter, where 0 is 'A'.
				throw new Exception(" convert failure : excel(WD_HeroCombination).sheet(HeroGrade) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// A single packet is cleared and refilled for each record, then marked valid before
			// its first getPacketSize bytes are written.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// One sheet row, serialised through ReaL.Protocol as AutoIndex, Kind, Grade and the three
		/// float points.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 AutoIndex;
			public Int32 Kind;
			public Int32 Grade;
			public float HPPoint;
			public float AtkPoint;
			public float DefPoint;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_HeroCombination.HeroGrade"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.AutoIndex = 0;
				self.Kind = 0;
				self.Grade = 0;
				self.HPPoint = 0f;
				self.AtkPoint = 0f;
				self.DefPoint = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				AutoIndex = arg.AutoIndex;
				Kind = arg.Kind;
				Grade = arg.Grade;
				HPPoint = arg.HPPoint;
				AtkPoint = arg.AtkPoint;
				DefPoint = arg.DefPoint;
			}

			/// <summary>
			/// The floats are compared with exact ==, so values differing in the last bit, or NaN
			/// against NaN, count as unequal.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= AutoIndex == arg.AutoIndex;
				bRet &= Kind == arg.Kind;
				bRet &= Grade == arg.Grade;
				bRet &= HPPoint == arg.HPPoint;
				bRet &= AtkPoint == arg.AtkPoint;
				bRet &= DefPoint == arg.DefPoint;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// Writes the base Protocol part before the fields.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// this is not passable by ref, so a local reference is handed to Read, which fills
				// the same object.
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// Field order defines the wire layout and must match Read exactly.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.AutoIndex);
				ReaL.Protocol.Write(packet, arg.Kind);
				ReaL.Protocol.Write(packet, arg.Grade);
				ReaL.Protocol.Write(packet, arg.HPPoint);
				ReaL.Protocol.Write(packet, arg.AtkPoint);
				ReaL.Protocol.Write(packet, arg.DefPoint);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.Kind);
				ReaL.Protocol.Read(packet, ref arg.Grade);
				ReaL.Protocol.Read(packet, ref arg.HPPoint);
				ReaL.Protocol.Read(packet, ref arg.AtkPoint);
				ReaL.Protocol.Read(packet, ref arg.DefPoint);
			}
			/// <summary>
			/// Registered in group "WD_HeroCombination" under number 4.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// A second call returns early, so registration happens once.
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_HeroCombination", 4, new Factory()));
				}
				/// <summary>
				/// Null until Init has run.
				/// </summary>
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_HeroCombination.HeroGrade"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
