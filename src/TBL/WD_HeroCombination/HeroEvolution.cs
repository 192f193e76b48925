/*
 * Loads the HeroEvolution sheet of an Excel workbook into static storage and writes it back out as
 * a run of packets. ExcelLoad turns each data row into a Values record and stops on a repeated
 * AutoIndex. Otherwise it passes the record to Add, which files it both in list, in sheet order,
 * and in map, for lookup by key. WriteFile later walks list and serialises each record through
 * Values.WritePacket. Values.Factory.Init must run before factoryObject returns anything but null,
 * because Instance only hands back what Init cached.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_HeroCombination
{
	/// <summary>
	/// Evolution cost per hero type and class, keyed by AutoIndex.
	/// </summary>
	public class HeroEvolution
	{
		/// <summary>
		/// Rows in sheet order; WriteFile emits records in exactly this order.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Assigning through the indexer overwrites an existing key instead of throwing, so
		/// uniqueness within one load comes from the scan in ExcelLoad.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item)	{ list.Add(item);		map[item.AutoIndex] = item;			}

		/// <summary>
		/// Sheet rows 0 to 3 are skipped, so parsing starts at index 4, which a failure reports as
		/// row 5. The key comes from column 0, column 1 is never read, and the fields come from
		/// columns 2 to 6.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("HeroEvolution", language);

				// Empties list first so that a second load does not append to the rows of the
				// first.
				list.Clear();
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// A blank key cell, or "EOF" in any letter case, ends the sheet. This test has
					// to come before the '#' check, which indexes the first character and would
					// fail on an empty string.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Text such as "abc" raises FormatException, and a number outside the Int32
					// range raises OverflowException; both reach the catch below.
					data.AutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.TypeClass = Convert.ToString(sheet[row, 2]);
					++col;
					// Int16 conversion, so a cell such as 40000 overflows and aborts the whole
					// load.
					data.Class = Convert.ToInt16(sheet[row, 3]);
					++col;
					data.NeedItem_Index = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.NeedItem_Count = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.NeedManaStone = Convert.ToInt32(sheet[row, 6]);
					++col;

					// Linear scan over the rows already kept, so n rows cost about n*n/2
					// comparisons. The first repeated key stops the load.
					foreach (Values _data in list)
					{
						if( _data.AutoIndex == data.AutoIndex )
						{
							throw new Exception("HeroEvolution.AutoIndex:" + _data.AutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Every failure, including a duplicate, is rethrown as a new Exception that
				// carries row+1 and the inner exception text. col+65 turns the counter into a
				// capital letter, so 0 becomes 'A'.
				throw new Exception(" convert failure : excel(WD_HeroCombination).sheet(HeroEvolution) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet serves every record; clear runs before each write so every record starts
			// from an emptied packet.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				// Only getPacketSize bytes of the buffer go out, so the records land back to back
				// on the stream.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// One sheet row, carried over the ReaL.Protocol wire format as a fixed sequence of fields.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 AutoIndex;
			public string TypeClass = string.Empty;
			public Int16 Class;
			public Int32 NeedItem_Index;
			public Int32 NeedItem_Count;
			public Int32 NeedManaStone;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_HeroCombination.HeroEvolution"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Sets every field back to the value a freshly constructed instance has.
			/// </summary>
			public static void Init(Values self)
			{
				self.AutoIndex = 0;
				self.TypeClass = string.Empty;
				self.Class = 0;
				self.NeedItem_Index = 0;
				self.NeedItem_Count = 0;
				self.NeedManaStone = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				AutoIndex = arg.AutoIndex;
				TypeClass = arg.TypeClass;
				Class = arg.Class;
				NeedItem_Index = arg.NeedItem_Index;
				NeedItem_Count = arg.NeedItem_Count;
				NeedManaStone = arg.NeedManaStone;
			}

			/// <summary>
			/// Because &amp;= does not short-circuit, all six fields are checked, and the result is
			/// true only when every one matches.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= AutoIndex == arg.AutoIndex;
				bRet &= TypeClass == arg.TypeClass;
				bRet &= Class == arg.Class;
				bRet &= NeedItem_Index == arg.NeedItem_Index;
				bRet &= NeedItem_Count == arg.NeedItem_Count;
				bRet &= NeedManaStone == arg.NeedManaStone;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// The base Protocol part is written first, then the six fields through the
					// static Write.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// A class cannot pass this by ref, so a local copy of the reference is used; Read
				// then fills this same object.
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// The order of these writes is the wire layout, and Read must follow the same order.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.AutoIndex);
				ReaL.Protocol.Write(packet, arg.TypeClass);
				ReaL.Protocol.Write(packet, arg.Class);
				ReaL.Protocol.Write(packet, arg.NeedItem_Index);
				ReaL.Protocol.Write(packet, arg.NeedItem_Count);
				ReaL.Protocol.Write(packet, arg.NeedManaStone);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.AutoIndex);
				ReaL.Protocol.Read(packet, ref arg.TypeClass);
				ReaL.Protocol.Read(packet, ref arg.Class);
				ReaL.Protocol.Read(packet, ref arg.NeedItem_Index);
				ReaL.Protocol.Read(packet, ref arg.NeedItem_Count);
				ReaL.Protocol.Read(packet, ref arg.NeedManaStone);
			}
			/// <summary>
			/// Registers with ReaL.ProtocolBroker under "WD_HeroCombination" and number 1.
			/// HeroTranscendence and HeroGrade use 3 and 4 in the same group.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// Makes repeated calls register only once.
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_HeroCombination", 1, new Factory()));
				}
				/// <summary>
				/// Returns null until Init has run.
				/// </summary>
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_HeroCombination.HeroEvolution"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
