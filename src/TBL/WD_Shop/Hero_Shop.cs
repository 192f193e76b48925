/*
 * Reads hero shop rows from the Hero_Shop sheet into a list and a ShopIndex-keyed map, and
 * serializes them as packets. ExcelLoad converts each data row, rejects a repeated ShopIndex and
 * calls Add, which keeps both collections in step. WriteFile emits one packet per record in sheet
 * order. Values defines the record; ExcelLoad, Init, CopyFrom, Compare, Write and Read each list
 * its thirteen fields, and Write and Read must keep one order. The nested Factory registers under
 * "WD_Shop" number 0.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Shop
{
	/// <summary>
	/// Hero summons sold in the cash shop, keyed by ShopIndex; the first Need* above 0 is the price.
	/// </summary>
	public class Hero_Shop
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The map assignment replaces an existing key silently; only the scan in ExcelLoad rejects
		/// duplicates.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.ShopIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("Hero_Shop", language);

				list.Clear();
				// Skips the four header rows at indices 0 to 3; errors report index+1, so index 4
				// shows as row 5.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// The load stops at the first "EOF" or blank key cell, so rows after a blank
					// are never read; checking for blank first keeps the '#' test safe.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Key in column A; column B is not read; fields run from C to N (indices 2 to
					// 13).
					data.ShopIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.ItemIndex = Convert.ToInt32(sheet[row, 2]);
					++col;
					// Count and Count2 are Int16, so each cell must be a whole number from -32768
					// to 32767.
					data.Count = Convert.ToInt16(sheet[row, 3]);
					++col;
					data.Count2 = Convert.ToInt16(sheet[row, 4]);
					++col;
					// The second count and description sit in their own columns right after the
					// first ones, and Write and Read keep that pairing.
					data.DescriptionIndex = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.DescriptionIndex2 = Convert.ToInt32(sheet[row, 6]);
					++col;
					data.MinClass = Convert.ToInt16(sheet[row, 7]);
					++col;
					data.MaxClass = Convert.ToInt16(sheet[row, 8]);
					++col;
					// IsTutorial is numeric (Int16), unlike QuestScript's text UesTutorial, so
					// this cell must hold digits such as 0 or 1.
					data.IsTutorial = Convert.ToInt16(sheet[row, 9]);
					++col;
					// The Need* columns parse as Int32; a blank cell throws FormatException and
					// aborts the load with this row's position.
					data.NeedGold = Convert.ToInt32(sheet[row, 10]);
					++col;
					data.NeedManastone = Convert.ToInt32(sheet[row, 11]);
					++col;
					data.NeedSoul = Convert.ToInt32(sheet[row, 12]);
					++col;
					data.NeedCrystal = Convert.ToInt32(sheet[row, 13]);
					++col;

					// Compares the new key against every record already loaded and throws on a
					// match; the catch adds the row.
					foreach (Values _data in list)
					{
						if( _data.ShopIndex == data.ShopIndex )
						{
							throw new Exception("Hero_Shop.ShopIndex:" + _data.ShopIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// The wrapped message carries the sheet, the 1-based row, a letter built as col+65
				// (0 is 'A') and the inner exception text.
				throw new Exception(" convert failure : excel(WD_Shop).sheet(Hero_Shop) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// The packet is reused across records, so clear must come first or an earlier record's
			// bytes would remain.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				// Marks the packet valid before its buffer is copied; only getPacketSize bytes go
				// to the stream.
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 ShopIndex;
			public Int32 ItemIndex;
			public Int16 Count;
			public Int16 Count2;
			public Int32 DescriptionIndex;
			public Int32 DescriptionIndex2;
			public Int16 MinClass;
			public Int16 MaxClass;
			public Int16 IsTutorial;
			public Int32 NeedGold;
			public Int32 NeedManastone;
			public Int32 NeedSoul;
			public Int32 NeedCrystal;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Shop.Hero_Shop"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.ShopIndex = 0;
				self.ItemIndex = 0;
				self.Count = 0;
				self.Count2 = 0;
				self.DescriptionIndex = 0;
				self.DescriptionIndex2 = 0;
				self.MinClass = 0;
				self.MaxClass = 0;
				self.IsTutorial = 0;
				self.NeedGold = 0;
				self.NeedManastone = 0;
				self.NeedSoul = 0;
				self.NeedCrystal = 0;
			}

			/// <summary>
			/// Returns the registered factory, which is null if Factory.Init has not run.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				ShopIndex = arg.ShopIndex;
				ItemIndex = arg.ItemIndex;
				Count = arg.Count;
				Count2 = arg.Count2;
				DescriptionIndex = arg.DescriptionIndex;
				DescriptionIndex2 = arg.DescriptionIndex2;
				MinClass = arg.MinClass;
				MaxClass = arg.MaxClass;
				IsTutorial = arg.IsTutorial;
				NeedGold = arg.NeedGold;
				NeedManastone = arg.NeedManastone;
				NeedSoul = arg.NeedSoul;
				NeedCrystal = arg.NeedCrystal;
			}

			/// <summary>
			/// Every field is checked with &amp;=, so the result is true only if all thirteen
			/// match.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= ShopIndex == arg.ShopIndex;
				bRet &= ItemIndex == arg.ItemIndex;
				bRet &= Count == arg.Count;
				bRet &= Count2 == arg.Count2;
				bRet &= DescriptionIndex == arg.DescriptionIndex;
				bRet &= DescriptionIndex2 == arg.DescriptionIndex2;
				bRet &= MinClass == arg.MinClass;
				bRet &= MaxClass == arg.MaxClass;
				bRet &= IsTutorial == arg.IsTutorial;
				bRet &= NeedGold == arg.NeedGold;
				bRet &= NeedManastone == arg.NeedManastone;
				bRet &= NeedSoul == arg.NeedSoul;
				bRet &= NeedCrystal == arg.NeedCrystal;
				return bRet;
			}

			/// <summary>
			/// Writes the base Protocol part before the field list.
			/// </summary>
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

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ShopIndex);
				ReaL.Protocol.Write(packet, arg.ItemIndex);
				ReaL.Protocol.Write(packet, arg.Count);
				ReaL.Protocol.Write(packet, arg.Count2);
				ReaL.Protocol.Write(packet, arg.DescriptionIndex);
				ReaL.Protocol.Write(packet, arg.DescriptionIndex2);
				ReaL.Protocol.Write(packet, arg.MinClass);
				ReaL.Protocol.Write(packet, arg.MaxClass);
				ReaL.Protocol.Write(packet, arg.IsTutorial);
				ReaL.Protocol.Write(packet, arg.NeedGold);
				ReaL.Protocol.Write(packet, arg.NeedManastone);
				ReaL.Protocol.Write(packet, arg.NeedSoul);
				ReaL.Protocol.Write(packet, arg.NeedCrystal);
			}

			/// <summary>
			/// Field order and types here must match Write exactly; a mismatch shifts every later
			/// field.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ShopIndex);
				ReaL.Protocol.Read(packet, ref arg.ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.Count);
				ReaL.Protocol.Read(packet, ref arg.Count2);
				ReaL.Protocol.Read(packet, ref arg.DescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.DescriptionIndex2);
				ReaL.Protocol.Read(packet, ref arg.MinClass);
				ReaL.Protocol.Read(packet, ref arg.MaxClass);
				ReaL.Protocol.Read(packet, ref arg.IsTutorial);
				ReaL.Protocol.Read(packet, ref arg.NeedGold);
				ReaL.Protocol.Read(packet, ref arg.NeedManastone);
				ReaL.Protocol.Read(packet, ref arg.NeedSoul);
				ReaL.Protocol.Read(packet, ref arg.NeedCrystal);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers once under "WD_Shop" number 0; later Init calls return at the
					// guard.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Shop", 0, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Shop.Hero_Shop"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
