/*
 * Loads the ItemInfo sheet into static Values rows and writes them out as packets. ExcelLoad reads
 * each sheet row into a Values, rejects a repeated ItemIndex and stores the row through Add, which
 * fills both list and map. WriteFile then serializes list in sheet order, one packet per row.
 * Values holds the per-row fields and their packet layout. Its nested Factory must be registered
 * through Factory.Init before factoryObject returns anything but null.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Item
{
	/// <summary>
	/// Every item keyed by ItemIndex: category and type names, string indexes, icon and prices.
	/// </summary>
	public class ItemInfo
	{
		/// <summary>
		/// Rows in sheet order. WriteFile walks this list, so its order is the order of the written
		/// records.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Lookup by ItemIndex over the same Values objects that list holds.
		/// </summary>
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Fills both collections. The map indexer overwrites an existing key instead of throwing,
		/// so a repeated ItemIndex is caught only by the scan in ExcelLoad that runs before this
		/// call.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.ItemIndex] = item;			}

		/// <summary>
		/// Reads the ItemInfo sheet for the given language from the workbook at path and replaces
		/// the rows in list. Any failure, including a repeated key, is rethrown with the sheet row
		/// attached.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			// Declared outside the try so the catch can still report which row failed.
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("ItemInfo", language);

				// A second load replaces the rows in list instead of appending to them.
				list.Clear();
				// Data starts at zero-based row 4. The rows above it are never read as data.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// EOF in any letter case, or an empty first cell, ends the table, and every
					// row after it is ignored.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// A first cell starting with # skips only that row. For example, #1001 is left
					// out and loading continues with the next row.
					if( sheet[row, 0][0] == '#' )
						continue;

					// Column 1 is never read. Fields come from column 0 and then from columns 2
					// through 17 in order. A cell that is not an integer makes Convert.ToInt32
					// throw, and the catch below rewraps that exception.
					data.ItemIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.ItemCategory = Convert.ToString(sheet[row, 2]);
					++col;
					data.ItemType = Convert.ToString(sheet[row, 3]);
					++col;
					data.ItemName_Index = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.ItemSubName_Index = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.ItemName_Index_ForWareHouse = Convert.ToInt32(sheet[row, 6]);
					++col;
					data.ItemDescription_Index = Convert.ToInt32(sheet[row, 7]);
					++col;
					data.AtlasName = Convert.ToString(sheet[row, 8]);
					++col;
					data.SpriteName = Convert.ToString(sheet[row, 9]);
					++col;
					data.GemIndex = Convert.ToInt32(sheet[row, 10]);
					++col;
					data.ItemMinValue = Convert.ToInt32(sheet[row, 11]);
					++col;
					data.MixNeedBuildingLevel = Convert.ToInt32(sheet[row, 12]);
					++col;
					data.SellGold = Convert.ToInt32(sheet[row, 13]);
					++col;
					data.SellManastone = Convert.ToInt32(sheet[row, 14]);
					++col;
					data.HeroEquipNeedGold = Convert.ToInt32(sheet[row, 15]);
					++col;
					data.BuildingEquipNeedGold = Convert.ToInt32(sheet[row, 16]);
					++col;
					data.HeroReleaseNeedCash = Convert.ToInt32(sheet[row, 17]);
					++col;

					// Linear scan over the rows loaded so far, so a load costs about n²/2
					// comparisons. For example, a second row with ItemIndex 1001 throws here and
					// never reaches Add.
					foreach (Values _data in list)
					{
						if( _data.ItemIndex == data.ItemIndex )
						{
							throw new Exception("ItemInfo.ItemIndex:" + _data.ItemIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// row is zero-based, so the first data row (index 4) is reported as row 5. The
				// full inner exception text is appended to the message.
				throw new Exception(" convert failure : excel(WD_Item).sheet(ItemInfo) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Serializes every row of list, in order, into stream. One Packet is reused: clear empties
		/// it before each row, and only getPacketSize bytes of its buffer are written, so each
		/// record takes its own length.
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

		/// <summary>
		/// One sheet row. Write and Read below list the fields in the same order. A new field has
		/// to be added at the same position in both, and also in Init, CopyFrom and Compare.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 ItemIndex;
			public string ItemCategory = string.Empty;
			public string ItemType = string.Empty;
			public Int32 ItemName_Index;
			public Int32 ItemSubName_Index;
			public Int32 ItemName_Index_ForWareHouse;
			public Int32 ItemDescription_Index;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;
			public Int32 GemIndex;
			public Int32 ItemMinValue;
			public Int32 MixNeedBuildingLevel;
			public Int32 SellGold;
			public Int32 SellManastone;
			public Int32 HeroEquipNeedGold;
			public Int32 BuildingEquipNeedGold;
			public Int32 HeroReleaseNeedCash;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Item.ItemInfo"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Resets every field to its default, zero for numbers and the empty string for text,
			/// matching the field initializers.
			/// </summary>
			public static void Init(Values self)
			{
				self.ItemIndex = 0;
				self.ItemCategory = string.Empty;
				self.ItemType = string.Empty;
				self.ItemName_Index = 0;
				self.ItemSubName_Index = 0;
				self.ItemName_Index_ForWareHouse = 0;
				self.ItemDescription_Index = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
				self.GemIndex = 0;
				self.ItemMinValue = 0;
				self.MixNeedBuildingLevel = 0;
				self.SellGold = 0;
				self.SellManastone = 0;
				self.HeroEquipNeedGold = 0;
				self.BuildingEquipNeedGold = 0;
				self.HeroReleaseNeedCash = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			/// <summary>
			/// Copies every field from arg. The strings are immutable, so sharing their references
			/// leaves the two objects independent.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				ItemIndex = arg.ItemIndex;
				ItemCategory = arg.ItemCategory;
				ItemType = arg.ItemType;
				ItemName_Index = arg.ItemName_Index;
				ItemSubName_Index = arg.ItemSubName_Index;
				ItemName_Index_ForWareHouse = arg.ItemName_Index_ForWareHouse;
				ItemDescription_Index = arg.ItemDescription_Index;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
				GemIndex = arg.GemIndex;
				ItemMinValue = arg.ItemMinValue;
				MixNeedBuildingLevel = arg.MixNeedBuildingLevel;
				SellGold = arg.SellGold;
				SellManastone = arg.SellManastone;
				HeroEquipNeedGold = arg.HeroEquipNeedGold;
				BuildingEquipNeedGold = arg.BuildingEquipNeedGold;
				HeroReleaseNeedCash = arg.HeroReleaseNeedCash;
			}

			/// <summary>
			/// Field-by-field equality. The &amp;= operator evaluates every comparison without
			/// short-circuiting, and string == compares content, not reference.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= ItemIndex == arg.ItemIndex;
				bRet &= ItemCategory == arg.ItemCategory;
				bRet &= ItemType == arg.ItemType;
				bRet &= ItemName_Index == arg.ItemName_Index;
				bRet &= ItemSubName_Index == arg.ItemSubName_Index;
				bRet &= ItemName_Index_ForWareHouse == arg.ItemName_Index_ForWareHouse;
				bRet &= ItemDescription_Index == arg.ItemDescription_Index;
				bRet &= AtlasName == arg.AtlasName;
				bRet &= SpriteName == arg.SpriteName;
				bRet &= GemIndex == arg.GemIndex;
				bRet &= ItemMinValue == arg.ItemMinValue;
				bRet &= MixNeedBuildingLevel == arg.MixNeedBuildingLevel;
				bRet &= SellGold == arg.SellGold;
				bRet &= SellManastone == arg.SellManastone;
				bRet &= HeroEquipNeedGold == arg.HeroEquipNeedGold;
				bRet &= BuildingEquipNeedGold == arg.BuildingEquipNeedGold;
				bRet &= HeroReleaseNeedCash == arg.HeroReleaseNeedCash;
				return bRet;
			}

			/// <summary>
			/// Writes the base Protocol part first, then this row's fields through the static
			/// Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// value is a second reference to this object, so Read fills this instance's own
				// fields through ref.
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// Wire order of the fields. Read must consume the same types in exactly this order, or
			/// every field after a mismatch is misread.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ItemIndex);
				ReaL.Protocol.Write(packet, arg.ItemCategory);
				ReaL.Protocol.Write(packet, arg.ItemType);
				ReaL.Protocol.Write(packet, arg.ItemName_Index);
				ReaL.Protocol.Write(packet, arg.ItemSubName_Index);
				ReaL.Protocol.Write(packet, arg.ItemName_Index_ForWareHouse);
				ReaL.Protocol.Write(packet, arg.ItemDescription_Index);
				ReaL.Protocol.Write(packet, arg.AtlasName);
				ReaL.Protocol.Write(packet, arg.SpriteName);
				ReaL.Protocol.Write(packet, arg.GemIndex);
				ReaL.Protocol.Write(packet, arg.ItemMinValue);
				ReaL.Protocol.Write(packet, arg.MixNeedBuildingLevel);
				ReaL.Protocol.Write(packet, arg.SellGold);
				ReaL.Protocol.Write(packet, arg.SellManastone);
				ReaL.Protocol.Write(packet, arg.HeroEquipNeedGold);
				ReaL.Protocol.Write(packet, arg.BuildingEquipNeedGold);
				ReaL.Protocol.Write(packet, arg.HeroReleaseNeedCash);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.ItemCategory);
				ReaL.Protocol.Read(packet, ref arg.ItemType);
				ReaL.Protocol.Read(packet, ref arg.ItemName_Index);
				ReaL.Protocol.Read(packet, ref arg.ItemSubName_Index);
				ReaL.Protocol.Read(packet, ref arg.ItemName_Index_ForWareHouse);
				ReaL.Protocol.Read(packet, ref arg.ItemDescription_Index);
				ReaL.Protocol.Read(packet, ref arg.AtlasName);
				ReaL.Protocol.Read(packet, ref arg.SpriteName);
				ReaL.Protocol.Read(packet, ref arg.GemIndex);
				ReaL.Protocol.Read(packet, ref arg.ItemMinValue);
				ReaL.Protocol.Read(packet, ref arg.MixNeedBuildingLevel);
				ReaL.Protocol.Read(packet, ref arg.SellGold);
				ReaL.Protocol.Read(packet, ref arg.SellManastone);
				ReaL.Protocol.Read(packet, ref arg.HeroEquipNeedGold);
				ReaL.Protocol.Read(packet, ref arg.BuildingEquipNeedGold);
				ReaL.Protocol.Read(packet, ref arg.HeroReleaseNeedCash);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				/// <summary>
				/// Registers one Factory under group WD_Item with number 0 and caches it. Later
				/// calls return at once, so registration happens only once.
				/// </summary>
				public static void Init()
				{
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Item", 0, new Factory()));
				}
				/// <summary>
				/// Returns null until Init has run.
				/// </summary>
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Item.ItemInfo"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
