/*
 * Loads the ItemProduction sheet into static Values rows, one recipe per ItemIndex, and writes
 * them out as packets. ExcelLoad reads columns 0 and 2 through 9 of each row, rejects a repeated
 * ItemIndex and stores the row through Add into list and map. WriteFile serializes list in sheet
 * order. Each Values carries its packet layout, and its Factory is registered under WD_Item number
 * 2 once Factory.Init has run.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Item
{
	/// <summary>
	/// Crafting recipe per item keyed by ItemIndex; a material index of -1 means no material.
	/// </summary>
	public class ItemProduction
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The map indexer overwrites an existing key, so uniqueness depends on the scan in
		/// ExcelLoad before this call.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.ItemIndex] = item;			}

		/// <summary>
		/// Replaces the rows in list with the sheet for the given language. On any error it throws
		/// with the row number and the inner exception text.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("ItemProduction", language);

				list.Clear();
				// Zero-based row 4 is the first data row. EOF in any letter case or an empty first
				// cell ends the table.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// A # at the start of the first cell skips that row only.
					if( sheet[row, 0][0] == '#' )
						continue;

					data.ItemIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Column 1 is skipped. Count and the fields after it come from columns 2
					// through 9 in order.
					data.Count = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.NeedGold = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.NeedManastone = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.Material1_Index = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.Material1Count = Convert.ToInt32(sheet[row, 6]);
					++col;
					data.Material2_Index = Convert.ToInt32(sheet[row, 7]);
					++col;
					data.Material2Count = Convert.ToInt32(sheet[row, 8]);
					++col;
					// Convert.ToSingle parses with the current culture, so how a value such as 1.5
					// is read depends on the machine's decimal separator. A parse failure is
					// reported by the catch.
					data.CompleteSec = Convert.ToSingle(sheet[row, 9]);
					++col;

					// Linear check against earlier rows. A repeated ItemIndex throws before Add is
					// reached.
					foreach (Values _data in list)
					{
						if( _data.ItemIndex == data.ItemIndex )
						{
							throw new Exception("ItemProduction.ItemIndex:" + _data.ItemIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// row is zero-based, so index 4 is reported as row 5.
				throw new Exception(" convert failure : excel(WD_Item).sheet(ItemProduction) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// One Packet is reused: it is cleared before each row, and only getPacketSize bytes are
		/// written per record, in list order.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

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
			public Int32 ItemIndex;
			public Int32 Count;
			public Int32 NeedGold;
			public Int32 NeedManastone;
			public Int32 Material1_Index;
			public Int32 Material1Count;
			public Int32 Material2_Index;
			public Int32 Material2Count;
			/// <summary>
			/// The only float field. It is written and read as a float, and Compare tests it with
			/// exact equality.
			/// </summary>
			public float CompleteSec;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Item.ItemProduction"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.ItemIndex = 0;
				self.Count = 0;
				self.NeedGold = 0;
				self.NeedManastone = 0;
				self.Material1_Index = 0;
				self.Material1Count = 0;
				self.Material2_Index = 0;
				self.Material2Count = 0;
				self.CompleteSec = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				ItemIndex = arg.ItemIndex;
				Count = arg.Count;
				NeedGold = arg.NeedGold;
				NeedManastone = arg.NeedManastone;
				Material1_Index = arg.Material1_Index;
				Material1Count = arg.Material1Count;
				Material2_Index = arg.Material2_Index;
				Material2Count = arg.Material2Count;
				CompleteSec = arg.CompleteSec;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= ItemIndex == arg.ItemIndex;
				bRet &= Count == arg.Count;
				bRet &= NeedGold == arg.NeedGold;
				bRet &= NeedManastone == arg.NeedManastone;
				bRet &= Material1_Index == arg.Material1_Index;
				bRet &= Material1Count == arg.Material1Count;
				bRet &= Material2_Index == arg.Material2_Index;
				bRet &= Material2Count == arg.Material2Count;
				// Exact float comparison, so 1.5 and 1.5000001 count as different.
				bRet &= CompleteSec == arg.CompleteSec;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// Wire order. Read below must consume the same types in this same order.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ItemIndex);
				ReaL.Protocol.Write(packet, arg.Count);
				ReaL.Protocol.Write(packet, arg.NeedGold);
				ReaL.Protocol.Write(packet, arg.NeedManastone);
				ReaL.Protocol.Write(packet, arg.Material1_Index);
				ReaL.Protocol.Write(packet, arg.Material1Count);
				ReaL.Protocol.Write(packet, arg.Material2_Index);
				ReaL.Protocol.Write(packet, arg.Material2Count);
				ReaL.Protocol.Write(packet, arg.CompleteSec);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.Count);
				ReaL.Protocol.Read(packet, ref arg.NeedGold);
				ReaL.Protocol.Read(packet, ref arg.NeedManastone);
				ReaL.Protocol.Read(packet, ref arg.Material1_Index);
				ReaL.Protocol.Read(packet, ref arg.Material1Count);
				ReaL.Protocol.Read(packet, ref arg.Material2_Index);
				ReaL.Protocol.Read(packet, ref arg.Material2Count);
				ReaL.Protocol.Read(packet, ref arg.CompleteSec);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers once under WD_Item number 2. Instance returns null until this has
					// run.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Item", 2, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Item.ItemProduction"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
