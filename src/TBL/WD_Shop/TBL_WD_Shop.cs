/*
 * Loads four shop tables from sheets of one spreadsheet, keeps their rows in memory, and writes
 * them out as binary packets. Each table class has a nested Values row type that derives from
 * ReaL.Protocol, and a nested Factory that registers with ReaL.ProtocolBroker under "WD_Shop" with
 * ids 3, 4, 5 and 6. ExcelLoad fills the class's static list and map from its sheet, and WriteFile
 * then streams the list one packet per row. A row's factoryObject returns null until its
 * Factory.Init has run. The four classes share the same load, copy, compare and serialize pattern
 * and differ only in their fields and column layout.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_Shop
{
	/// <summary>
	/// Table of item shop rows, keyed by ShopIndex and filled by ExcelLoad from the "Item_Shop"
	/// sheet.
	/// </summary>
	public class Item_Shop
	{
		
		/// <summary>
		/// One table row; as a ReaL.Protocol it can be written to a packet, filled back from one,
		/// and created by its registered Factory.
		/// </summary>
		[System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Values() {}
			
			public int ShopIndex;
			public int Item_Index;
			public int BuyGold;
			public int BuyManaStone;
			public short OrderNum;
			public short IsIAP;
			/// <summary>
			/// Starts as empty rather than null, so a record made with new has no null string for
			/// Compare or Write to meet.
			/// </summary>
			public string IAP_CashCode = string.Empty;
			public override ReaL.Protocol Create() { return new WD_Shop.Item_Shop.Values(); }
			/// <summary>
			/// Returns the same text as Factory.repository_id, so a row and its factory report the
			/// same identity.
			/// </summary>
			public override string repository_id() { return "TBL.WD_Shop.Item_Shop"; }
			public override void Init() { Init(this); }
			/// <summary>
			/// Resets every field to zero or empty; the constructor does not call this, so a new
			/// instance relies on default field values and the string initializers instead.
			/// </summary>
			public static void Init(TBL.WD_Shop.Item_Shop.Values self)
			{
				self.ShopIndex = 0;
				self.Item_Index = 0;
				self.BuyGold = 0;
				self.BuyManaStone = 0;
				self.OrderNum = 0;
				self.IsIAP = 0;
				self.IAP_CashCode = string.Empty;
			}
			/// <summary>
			/// Returns the static Factory instance, which stays null until Factory.Init has been
			/// called.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }
			/// <summary>
			/// Field-by-field copy; the string fields end up referring to the same string objects
			/// as the source.
			/// </summary>
			public void CopyFrom(TBL.WD_Shop.Item_Shop.Values arg)
			{
				ShopIndex = arg.ShopIndex;
				Item_Index = arg.Item_Index;
				BuyGold = arg.BuyGold;
				BuyManaStone = arg.BuyManaStone;
				OrderNum = arg.OrderNum;
				IsIAP = arg.IsIAP;
				IAP_CashCode = arg.IAP_CashCode;
			}
			/// <summary>
			/// Uses &amp;= rather than &amp;&amp; so every field is compared before returning;
			/// string fields are compared by content, not by reference.
			/// </summary>
			public bool Compare(TBL.WD_Shop.Item_Shop.Values arg)
			{
				bool ret = true;
				ret &= ShopIndex == arg.ShopIndex;
				ret &= Item_Index == arg.Item_Index;
				ret &= BuyGold == arg.BuyGold;
				ret &= BuyManaStone == arg.BuyManaStone;
				ret &= OrderNum == arg.OrderNum;
				ret &= IsIAP == arg.IsIAP;
				ret &= IAP_CashCode == arg.IAP_CashCode;
				return ret;
			}
			/// <summary>
			/// Writes the base Protocol part first and then the fields through the static Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			/// <summary>
			/// arg refers to this same object, so Read stores the values straight into this
			/// instance; only the fields are read here, not the base part WritePacket adds first.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Shop.Item_Shop.Values arg = this;
				Read(packet, ref arg);
			}
			/// <summary>
			/// The order and types here are the packet layout, and Read must take the same fields
			/// in the same order; OrderNum and IsIAP go out as short, the rest as int and string.
			/// </summary>
			public static void Write(ReaL.Packet packet, TBL.WD_Shop.Item_Shop.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ShopIndex);
				ReaL.Protocol.Write(packet, arg.Item_Index);
				ReaL.Protocol.Write(packet, arg.BuyGold);
				ReaL.Protocol.Write(packet, arg.BuyManaStone);
				ReaL.Protocol.Write(packet, arg.OrderNum);
				ReaL.Protocol.Write(packet, arg.IsIAP);
				ReaL.Protocol.Write(packet, arg.IAP_CashCode);
			}
			public static void Read(ReaL.Packet packet, ref TBL.WD_Shop.Item_Shop.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ShopIndex);
				ReaL.Protocol.Read(packet, ref arg.Item_Index);
				ReaL.Protocol.Read(packet, ref arg.BuyGold);
				ReaL.Protocol.Read(packet, ref arg.BuyManaStone);
				ReaL.Protocol.Read(packet, ref arg.OrderNum);
				ReaL.Protocol.Read(packet, ref arg.IsIAP);
				ReaL.Protocol.Read(packet, ref arg.IAP_CashCode);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public Factory() {}
				/// <summary>
				/// Set once by Init and returned by Instance; null before that.
				/// </summary>
				public static TBL.WD_Shop.Item_Shop.Values.Factory selfInstance = null;
				/// <summary>
				/// Registers a single Factory with the broker under "WD_Shop" and id 3; a second
				/// call returns at the null check, so only one Factory is registered from here.
				/// </summary>
				public static void Init()
				{
					if (TBL.WD_Shop.Item_Shop.Values.Factory.selfInstance != null)
						return;
					TBL.WD_Shop.Item_Shop.Values.Factory.selfInstance = (TBL.WD_Shop.Item_Shop.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Shop", 3, new TBL.WD_Shop.Item_Shop.Values.Factory());
				}
				public static TBL.WD_Shop.Item_Shop.Values.Factory Instance() { return TBL.WD_Shop.Item_Shop.Values.Factory.selfInstance; }
				public override string repository_id() { return "TBL.WD_Shop.Item_Shop"; }
				public override ReaL.Protocol Create() { return new TBL.WD_Shop.Item_Shop.Values(); }
			}
		}
		public Item_Shop() { }
		/// <summary>
		/// list keeps rows in the order they were loaded, and map finds a row by ShopIndex; both
		/// are static and shared by all callers.
		/// </summary>
		public static List<TBL.WD_Shop.Item_Shop.Values> list = new List<TBL.WD_Shop.Item_Shop.Values>();
		public static Dictionary<int, TBL.WD_Shop.Item_Shop.Values> map = new Dictionary<int, TBL.WD_Shop.Item_Shop.Values>();
		/// <summary>
		/// The map entry for a ShopIndex is replaced if one exists, while the list would keep both
		/// rows, which is why ExcelLoad rejects a repeated ShopIndex before calling this.
		/// </summary>
		public static void Add(TBL.WD_Shop.Item_Shop.Values item) { list.Add(item); map[item.ShopIndex] = item; }
		/// <summary>
		/// Opens the workbook, reads the "Item_Shop" sheet for the given language into a string
		/// grid, and turns each data row into a Values record added through Add; languageType is
		/// not used here.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			// Declared outside the try so the catch can report where conversion stopped.
			int row = 0, col = 0;
			
			ExcelImporter excel = new ExcelImporter();

			try
			{
				excel.Open(path);
				string[,] sheet = excel.GetSheet("Item_Shop", language);
				
				// Clearing first means a second load replaces the earlier rows in the list instead
				// of appending to them.
				list.Clear();
				// Data starts at index 4, so rows 0 to 3 of the sheet are never turned into
				// records.
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					TBL.WD_Shop.Item_Shop.Values item = new TBL.WD_Shop.Item_Shop.Values();
					
					// The length check must come before the [0] index on the next line, or an
					// empty first cell would throw; ToUpper makes "eof" or "Eof" end loading just
					// like "EOF".
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)				break;
					// A first cell starting with '#' skips the row, for example "#12" is not
					// loaded.
					if (sheet[row, 0][0] == '#')					continue;
					
					// Column 1 is never read; the fields come from column 0 and then columns 2 to
					// 7. A null cell converts to 0, while text that is not a number throws
					// FormatException.
					item.ShopIndex = Convert.ToInt32(sheet[row,0]); col++;
					item.Item_Index = Convert.ToInt32(sheet[row,2]); col++;
					item.BuyGold = Convert.ToInt32(sheet[row,3]); col++;
					item.BuyManaStone = Convert.ToInt32(sheet[row,4]); col++;
					// Convert.ToInt16 accepts -32768 to 32767; a value outside that range throws
					// OverflowException, which the catch below reports.
					item.OrderNum = Convert.ToInt16(sheet[row,5]); col++;
					item.IsIAP = Convert.ToInt16(sheet[row,6]); col++;
					item.IAP_CashCode = Convert.ToString(sheet[row,7]); col++;
					
					// Linear scan of the rows loaded so far; a repeated ShopIndex throws here, and
					// the catch rewraps it with the row number.
					foreach (TBL.WD_Shop.Item_Shop.Values i in list) if (i.ShopIndex == item.ShopIndex) throw new Exception("Item_Shop.ShopIndex:"+i.ShopIndex+") Duplicated!!");
					Add(item);
				}
			}
			catch(Exception e)
			{
				// Every failure, including the duplicate check, is rethrown with position details:
				// row + 1 turns the zero-based index into a one-based row, so index 4 shows as
				// "row:5", and col + 65 turns a count into a letter, so 0 gives 'A' and 3 gives
				// 'D'.
				throw new Exception(" convert failure : excel(WD_Shop).sheet(Item_Shop) row:" + (row + 1) + " col:" + (Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			// Reached only when the try block finishes without throwing.
			excel.Dispose();
		}
		public static void ReadString(Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Writes each row in list order as its own packet, back to back on the stream; an empty
		/// list writes nothing.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			// One packet object is reused for every row.
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.WD_Shop.Item_Shop.Values item in list)
			{
				// Clearing before each row keeps the previous row's bytes out of this one.
				packet.clear();
                item.WritePacket(packet);
				packet.setValidPacket(true);
				// Writes getPacketSize bytes from the start of the packet buffer, after the packet
				// has been marked valid on the line above.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	/// <summary>
	/// Table of resource shop rows keyed by ShopIndex, loaded from the "Resource_Shop" sheet and
	/// written out the same way as Item_Shop.
	/// </summary>
	public class Resource_Shop
	{
		
		[System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Values() {}
			
			public int ShopIndex;
			public int Item_Index;
			public int DescriptionIndex;
			public int NeedCash;
			/// <summary>
			/// The three exchange amounts are floats, read with Convert.ToSingle and compared
			/// exactly in Compare.
			/// </summary>
			public float ExchangeGold;
			public float ExchangeManaStone;
			public float ExchangeSoul;
			public short OrderNum;
			public short IsIAP;
			public string Category = string.Empty;
			public string IAP_CashCode = string.Empty;
			public override ReaL.Protocol Create() { return new WD_Shop.Resource_Shop.Values(); }
			public override string repository_id() { return "TBL.WD_Shop.Resource_Shop"; }
			public override void Init() { Init(this); }
			/// <summary>
			/// Resets every field; the order here matches the packet order used by Write, with
			/// Category second.
			/// </summary>
			public static void Init(TBL.WD_Shop.Resource_Shop.Values self)
			{
				self.ShopIndex = 0;
				self.Category = string.Empty;
				self.Item_Index = 0;
				self.DescriptionIndex = 0;
				self.NeedCash = 0;
				self.ExchangeGold = 0f;
				self.ExchangeManaStone = 0f;
				self.ExchangeSoul = 0f;
				self.OrderNum = 0;
				self.IsIAP = 0;
				self.IAP_CashCode = string.Empty;
			}
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }
			public void CopyFrom(TBL.WD_Shop.Resource_Shop.Values arg)
			{
				ShopIndex = arg.ShopIndex;
				Category = arg.Category;
				Item_Index = arg.Item_Index;
				DescriptionIndex = arg.DescriptionIndex;
				NeedCash = arg.NeedCash;
				ExchangeGold = arg.ExchangeGold;
				ExchangeManaStone = arg.ExchangeManaStone;
				ExchangeSoul = arg.ExchangeSoul;
				OrderNum = arg.OrderNum;
				IsIAP = arg.IsIAP;
				IAP_CashCode = arg.IAP_CashCode;
			}
			/// <summary>
			/// Float fields are compared with ==, so values must match exactly for Compare to
			/// return true.
			/// </summary>
			public bool Compare(TBL.WD_Shop.Resource_Shop.Values arg)
			{
				bool ret = true;
				ret &= ShopIndex == arg.ShopIndex;
				ret &= Category == arg.Category;
				ret &= Item_Index == arg.Item_Index;
				ret &= DescriptionIndex == arg.DescriptionIndex;
				ret &= NeedCash == arg.NeedCash;
				ret &= ExchangeGold == arg.ExchangeGold;
				ret &= ExchangeManaStone == arg.ExchangeManaStone;
				ret &= ExchangeSoul == arg.ExchangeSoul;
				ret &= OrderNum == arg.OrderNum;
				ret &= IsIAP == arg.IsIAP;
				ret &= IAP_CashCode == arg.IAP_CashCode;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Shop.Resource_Shop.Values arg = this;
				Read(packet, ref arg);
			}
			/// <summary>
			/// Category is written second, straight after ShopIndex, not where it is declared; Read
			/// follows the same order, so both methods must change together.
			/// </summary>
			public static void Write(ReaL.Packet packet, TBL.WD_Shop.Resource_Shop.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ShopIndex);
				ReaL.Protocol.Write(packet, arg.Category);
				ReaL.Protocol.Write(packet, arg.Item_Index);
				ReaL.Protocol.Write(packet, arg.DescriptionIndex);
				ReaL.Protocol.Write(packet, arg.NeedCash);
				ReaL.Protocol.Write(packet, arg.ExchangeGold);
				ReaL.Protocol.Write(packet, arg.ExchangeManaStone);
				ReaL.Protocol.Write(packet, arg.ExchangeSoul);
				ReaL.Protocol.Write(packet, arg.OrderNum);
				ReaL.Protocol.Write(packet, arg.IsIAP);
				ReaL.Protocol.Write(packet, arg.IAP_CashCode);
			}
			/// <summary>
			/// Fills fields in the order Write produced them; a mismatch would put bytes into the
			/// wrong field.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.WD_Shop.Resource_Shop.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ShopIndex);
				ReaL.Protocol.Read(packet, ref arg.Category);
				ReaL.Protocol.Read(packet, ref arg.Item_Index);
				ReaL.Protocol.Read(packet, ref arg.DescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.NeedCash);
				ReaL.Protocol.Read(packet, ref arg.ExchangeGold);
				ReaL.Protocol.Read(packet, ref arg.ExchangeManaStone);
				ReaL.Protocol.Read(packet, ref arg.ExchangeSoul);
				ReaL.Protocol.Read(packet, ref arg.OrderNum);
				ReaL.Protocol.Read(packet, ref arg.IsIAP);
				ReaL.Protocol.Read(packet, ref arg.IAP_CashCode);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public Factory() {}
				public static TBL.WD_Shop.Resource_Shop.Values.Factory selfInstance = null;
				public static void Init()
				{
					if (TBL.WD_Shop.Resource_Shop.Values.Factory.selfInstance != null)
						return;
					// Same one-time registration as Item_Shop, with id 4.
					TBL.WD_Shop.Resource_Shop.Values.Factory.selfInstance = (TBL.WD_Shop.Resource_Shop.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Shop", 4, new TBL.WD_Shop.Resource_Shop.Values.Factory());
				}
				public static TBL.WD_Shop.Resource_Shop.Values.Factory Instance() { return TBL.WD_Shop.Resource_Shop.Values.Factory.selfInstance; }
				public override string repository_id() { return "TBL.WD_Shop.Resource_Shop"; }
				public override ReaL.Protocol Create() { return new TBL.WD_Shop.Resource_Shop.Values(); }
			}
		}
		public Resource_Shop() { }
		public static List<TBL.WD_Shop.Resource_Shop.Values> list = new List<TBL.WD_Shop.Resource_Shop.Values>();
		public static Dictionary<int, TBL.WD_Shop.Resource_Shop.Values> map = new Dictionary<int, TBL.WD_Shop.Resource_Shop.Values>();
		/// <summary>
		/// Replaces the map entry for an existing ShopIndex; ExcelLoad prevents that by rejecting
		/// duplicates first.
		/// </summary>
		public static void Add(TBL.WD_Shop.Resource_Shop.Values item) { list.Add(item); map[item.ShopIndex] = item; }
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0, col = 0;
			
			ExcelImporter excel = new ExcelImporter();

			try
			{
				excel.Open(path);
				// Reads the "Resource_Shop" sheet for the given language; languageType is not
				// used.
				string[,] sheet = excel.GetSheet("Resource_Shop", language);
				
				list.Clear();
				// Rows 0 to 3 are skipped, the same as in the other tables.
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					TBL.WD_Shop.Resource_Shop.Values item = new TBL.WD_Shop.Resource_Shop.Values();
					
					// An empty or "EOF" first cell ends the load; the empty check has to run
					// before indexing the first character on the next line.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)				break;
					if (sheet[row, 0][0] == '#')					continue;
					
					item.ShopIndex = Convert.ToInt32(sheet[row,0]); col++;
					// Column 1 is skipped here too; Category is text from column 2, and the
					// numeric fields follow in columns 3 to 11.
					item.Category = Convert.ToString(sheet[row,2]); col++;
					item.Item_Index = Convert.ToInt32(sheet[row,3]); col++;
					item.DescriptionIndex = Convert.ToInt32(sheet[row,4]); col++;
					item.NeedCash = Convert.ToInt32(sheet[row,5]); col++;
					// Convert.ToSingle parses with the current culture, so "1.5" and "1,5" may be
					// read differently depending on the machine's settings.
					item.ExchangeGold = Convert.ToSingle(sheet[row,6]); col++;
					item.ExchangeManaStone = Convert.ToSingle(sheet[row,7]); col++;
					item.ExchangeSoul = Convert.ToSingle(sheet[row,8]); col++;
					item.OrderNum = Convert.ToInt16(sheet[row,9]); col++;
					item.IsIAP = Convert.ToInt16(sheet[row,10]); col++;
					item.IAP_CashCode = Convert.ToString(sheet[row,11]); col++;
					
					// A repeated ShopIndex throws, and the catch adds the sheet name and row.
					foreach (TBL.WD_Shop.Resource_Shop.Values i in list) if (i.ShopIndex == item.ShopIndex) throw new Exception("Resource_Shop.ShopIndex:"+i.ShopIndex+") Duplicated!!");
					Add(item);
				}
			}
			catch(Exception e)
			{
				// Rethrows with a one-based row number and a column letter from col + 65, keeping
				// the inner exception text.
				throw new Exception(" convert failure : excel(WD_Shop).sheet(Resource_Shop) row:" + (row + 1) + " col:" + (Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		public static void ReadString(Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Writes each row as its own packet in list order, reusing one packet that is cleared
		/// before each row.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.WD_Shop.Resource_Shop.Values item in list)
			{
				packet.clear();
                item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	/// <summary>
	/// Table of ticket shop rows keyed by ShopIndex, loaded from the "Ticket_Shop" sheet.
	/// </summary>
	public class Ticket_Shop
	{
		
		[System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Values() {}
			
			public int ShopIndex;
			public int ItemIndex;
			public int NeedCash;
			/// <summary>
			/// Stored as short, so a sheet value above 32767 fails in ExcelLoad with
			/// OverflowException.
			/// </summary>
			public short Count;
			public int DescriptionIndex;
			public short OrderNum;
			public short IsIAP;
			public string Category = string.Empty;
			public string IAP_CashCode = string.Empty;
			public override ReaL.Protocol Create() { return new WD_Shop.Ticket_Shop.Values(); }
			public override string repository_id() { return "TBL.WD_Shop.Ticket_Shop"; }
			public override void Init() { Init(this); }
			/// <summary>
			/// Resets every field to zero or empty, in the same order the packet layout uses.
			/// </summary>
			public static void Init(TBL.WD_Shop.Ticket_Shop.Values self)
			{
				self.ShopIndex = 0;
				self.Category = string.Empty;
				self.ItemIndex = 0;
				self.NeedCash = 0;
				self.Count = 0;
				self.DescriptionIndex = 0;
				self.OrderNum = 0;
				self.IsIAP = 0;
				self.IAP_CashCode = string.Empty;
			}
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }
			public void CopyFrom(TBL.WD_Shop.Ticket_Shop.Values arg)
			{
				ShopIndex = arg.ShopIndex;
				Category = arg.Category;
				ItemIndex = arg.ItemIndex;
				NeedCash = arg.NeedCash;
				Count = arg.Count;
				DescriptionIndex = arg.DescriptionIndex;
				OrderNum = arg.OrderNum;
				IsIAP = arg.IsIAP;
				IAP_CashCode = arg.IAP_CashCode;
			}
			/// <summary>
			/// Every field is compared, including Count and Category; all of them must match for
			/// true.
			/// </summary>
			public bool Compare(TBL.WD_Shop.Ticket_Shop.Values arg)
			{
				bool ret = true;
				ret &= ShopIndex == arg.ShopIndex;
				ret &= Category == arg.Category;
				ret &= ItemIndex == arg.ItemIndex;
				ret &= NeedCash == arg.NeedCash;
				ret &= Count == arg.Count;
				ret &= DescriptionIndex == arg.DescriptionIndex;
				ret &= OrderNum == arg.OrderNum;
				ret &= IsIAP == arg.IsIAP;
				ret &= IAP_CashCode == arg.IAP_CashCode;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Shop.Ticket_Shop.Values arg = this;
				Read(packet, ref arg);
			}
			/// <summary>
			/// Packet layout: ShopIndex, then Category, ItemIndex, NeedCash, Count as short,
			/// DescriptionIndex, OrderNum, IsIAP and IAP_CashCode; Read takes the same order.
			/// </summary>
			public static void Write(ReaL.Packet packet, TBL.WD_Shop.Ticket_Shop.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ShopIndex);
				ReaL.Protocol.Write(packet, arg.Category);
				ReaL.Protocol.Write(packet, arg.ItemIndex);
				ReaL.Protocol.Write(packet, arg.NeedCash);
				ReaL.Protocol.Write(packet, arg.Count);
				ReaL.Protocol.Write(packet, arg.DescriptionIndex);
				ReaL.Protocol.Write(packet, arg.OrderNum);
				ReaL.Protocol.Write(packet, arg.IsIAP);
				ReaL.Protocol.Write(packet, arg.IAP_CashCode);
			}
			public static void Read(ReaL.Packet packet, ref TBL.WD_Shop.Ticket_Shop.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ShopIndex);
				ReaL.Protocol.Read(packet, ref arg.Category);
				ReaL.Protocol.Read(packet, ref arg.ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.NeedCash);
				ReaL.Protocol.Read(packet, ref arg.Count);
				ReaL.Protocol.Read(packet, ref arg.DescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.OrderNum);
				ReaL.Protocol.Read(packet, ref arg.IsIAP);
				ReaL.Protocol.Read(packet, ref arg.IAP_CashCode);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public Factory() {}
				public static TBL.WD_Shop.Ticket_Shop.Values.Factory selfInstance = null;
				public static void Init()
				{
					if (TBL.WD_Shop.Ticket_Shop.Values.Factory.selfInstance != null)
						return;
					// One-time registration with the broker under "WD_Shop" and id 5.
					TBL.WD_Shop.Ticket_Shop.Values.Factory.selfInstance = (TBL.WD_Shop.Ticket_Shop.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Shop", 5, new TBL.WD_Shop.Ticket_Shop.Values.Factory());
				}
				public static TBL.WD_Shop.Ticket_Shop.Values.Factory Instance() { return TBL.WD_Shop.Ticket_Shop.Values.Factory.selfInstance; }
				public override string repository_id() { return "TBL.WD_Shop.Ticket_Shop"; }
				public override ReaL.Protocol Create() { return new TBL.WD_Shop.Ticket_Shop.Values(); }
			}
		}
		public Ticket_Shop() { }
		public static List<TBL.WD_Shop.Ticket_Shop.Values> list = new List<TBL.WD_Shop.Ticket_Shop.Values>();
		public static Dictionary<int, TBL.WD_Shop.Ticket_Shop.Values> map = new Dictionary<int, TBL.WD_Shop.Ticket_Shop.Values>();
		public static void Add(TBL.WD_Shop.Ticket_Shop.Values item) { list.Add(item); map[item.ShopIndex] = item; }
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0, col = 0;
			
			ExcelImporter excel = new ExcelImporter();

			try
			{
				excel.Open(path);
				// Reads the "Ticket_Shop" sheet for the given language; languageType is unused.
				string[,] sheet = excel.GetSheet("Ticket_Shop", language);
				
				list.Clear();
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					TBL.WD_Shop.Ticket_Shop.Values item = new TBL.WD_Shop.Ticket_Shop.Values();
					
					// Empty or "EOF" (any case) in the first cell stops the load; '#' on the next
					// line skips the row.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)				break;
					if (sheet[row, 0][0] == '#')					continue;
					
					item.ShopIndex = Convert.ToInt32(sheet[row,0]); col++;
					// Column 1 is skipped; Category comes from column 2 and the remaining fields
					// from columns 3 to 9.
					item.Category = Convert.ToString(sheet[row,2]); col++;
					item.ItemIndex = Convert.ToInt32(sheet[row,3]); col++;
					item.NeedCash = Convert.ToInt32(sheet[row,4]); col++;
					// Count, OrderNum and IsIAP are converted to short and must fit in -32768 to
					// 32767.
					item.Count = Convert.ToInt16(sheet[row,5]); col++;
					item.DescriptionIndex = Convert.ToInt32(sheet[row,6]); col++;
					item.OrderNum = Convert.ToInt16(sheet[row,7]); col++;
					item.IsIAP = Convert.ToInt16(sheet[row,8]); col++;
					item.IAP_CashCode = Convert.ToString(sheet[row,9]); col++;
					
					// Rejects a ShopIndex already loaded during this call, since list was cleared
					// at the start.
					foreach (TBL.WD_Shop.Ticket_Shop.Values i in list) if (i.ShopIndex == item.ShopIndex) throw new Exception("Ticket_Shop.ShopIndex:"+i.ShopIndex+") Duplicated!!");
					Add(item);
				}
			}
			catch(Exception e)
			{
				// Rethrows with the sheet name, a one-based row and a column letter derived from
				// col.
				throw new Exception(" convert failure : excel(WD_Shop).sheet(Ticket_Shop) row:" + (row + 1) + " col:" + (Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		public static void ReadString(Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Streams every loaded row as a separate packet; the stream itself is not flushed or
		/// closed here.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.WD_Shop.Ticket_Shop.Values item in list)
			{
				packet.clear();
                item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	/// <summary>
	/// Table of evolution shop rows keyed by ShopIndex, loaded from the "Evolution_Shop" sheet,
	/// with the widest row layout of the four tables.
	/// </summary>
	public class Evolution_Shop
	{
		
		[System.Serializable]
		public class Values:ReaL.Protocol
		{
			public Values() {}
			
			public int ShopIndex;
			public int ItemIndex;
			public int RandomBox;
			/// <summary>
			/// MinClass, MaxClass and Count are shorts, so their sheet values must fit in -32768 to
			/// 32767.
			/// </summary>
			public short MinClass;
			public short MaxClass;
			public short Count;
			public int DescriptionIndex;
			public int NeedGold;
			public int NeedManastone;
			public int NeedSoul;
			public int NeedCrystal;
			public short IsIAP;
			public string TagType = string.Empty;
			/// <summary>
			/// Kept as plain text as read from the sheet; nothing here parses it as a date.
			/// </summary>
			public string TagExpireDate = string.Empty;
			public string IAP_CashCode = string.Empty;
			public override ReaL.Protocol Create() { return new WD_Shop.Evolution_Shop.Values(); }
			public override string repository_id() { return "TBL.WD_Shop.Evolution_Shop"; }
			public override void Init() { Init(this); }
			/// <summary>
			/// Resets every field; TagType and TagExpireDate come before IsIAP, matching the packet
			/// order.
			/// </summary>
			public static void Init(TBL.WD_Shop.Evolution_Shop.Values self)
			{
				self.ShopIndex = 0;
				self.ItemIndex = 0;
				self.RandomBox = 0;
				self.MinClass = 0;
				self.MaxClass = 0;
				self.Count = 0;
				self.DescriptionIndex = 0;
				self.NeedGold = 0;
				self.NeedManastone = 0;
				self.NeedSoul = 0;
				self.NeedCrystal = 0;
				self.TagType = string.Empty;
				self.TagExpireDate = string.Empty;
				self.IsIAP = 0;
				self.IAP_CashCode = string.Empty;
			}
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }
			public void CopyFrom(TBL.WD_Shop.Evolution_Shop.Values arg)
			{
				ShopIndex = arg.ShopIndex;
				ItemIndex = arg.ItemIndex;
				RandomBox = arg.RandomBox;
				MinClass = arg.MinClass;
				MaxClass = arg.MaxClass;
				Count = arg.Count;
				DescriptionIndex = arg.DescriptionIndex;
				NeedGold = arg.NeedGold;
				NeedManastone = arg.NeedManastone;
				NeedSoul = arg.NeedSoul;
				NeedCrystal = arg.NeedCrystal;
				TagType = arg.TagType;
				TagExpireDate = arg.TagExpireDate;
				IsIAP = arg.IsIAP;
				IAP_CashCode = arg.IAP_CashCode;
			}
			/// <summary>
			/// All fifteen fields are compared without short-circuiting; strings by content.
			/// </summary>
			public bool Compare(TBL.WD_Shop.Evolution_Shop.Values arg)
			{
				bool ret = true;
				ret &= ShopIndex == arg.ShopIndex;
				ret &= ItemIndex == arg.ItemIndex;
				ret &= RandomBox == arg.RandomBox;
				ret &= MinClass == arg.MinClass;
				ret &= MaxClass == arg.MaxClass;
				ret &= Count == arg.Count;
				ret &= DescriptionIndex == arg.DescriptionIndex;
				ret &= NeedGold == arg.NeedGold;
				ret &= NeedManastone == arg.NeedManastone;
				ret &= NeedSoul == arg.NeedSoul;
				ret &= NeedCrystal == arg.NeedCrystal;
				ret &= TagType == arg.TagType;
				ret &= TagExpireDate == arg.TagExpireDate;
				ret &= IsIAP == arg.IsIAP;
				ret &= IAP_CashCode == arg.IAP_CashCode;
				return ret;
			}
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet)
			{
				TBL.WD_Shop.Evolution_Shop.Values arg = this;
				Read(packet, ref arg);
			}
			/// <summary>
			/// Packet layout follows declaration order except that TagType and TagExpireDate go
			/// before IsIAP; Read must keep the same order.
			/// </summary>
			public static void Write(ReaL.Packet packet, TBL.WD_Shop.Evolution_Shop.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ShopIndex);
				ReaL.Protocol.Write(packet, arg.ItemIndex);
				ReaL.Protocol.Write(packet, arg.RandomBox);
				ReaL.Protocol.Write(packet, arg.MinClass);
				ReaL.Protocol.Write(packet, arg.MaxClass);
				ReaL.Protocol.Write(packet, arg.Count);
				ReaL.Protocol.Write(packet, arg.DescriptionIndex);
				ReaL.Protocol.Write(packet, arg.NeedGold);
				ReaL.Protocol.Write(packet, arg.NeedManastone);
				ReaL.Protocol.Write(packet, arg.NeedSoul);
				ReaL.Protocol.Write(packet, arg.NeedCrystal);
				ReaL.Protocol.Write(packet, arg.TagType);
				ReaL.Protocol.Write(packet, arg.TagExpireDate);
				ReaL.Protocol.Write(packet, arg.IsIAP);
				ReaL.Protocol.Write(packet, arg.IAP_CashCode);
			}
			/// <summary>
			/// Reads back into the fields in the order Write used.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.WD_Shop.Evolution_Shop.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ShopIndex);
				ReaL.Protocol.Read(packet, ref arg.ItemIndex);
				ReaL.Protocol.Read(packet, ref arg.RandomBox);
				ReaL.Protocol.Read(packet, ref arg.MinClass);
				ReaL.Protocol.Read(packet, ref arg.MaxClass);
				ReaL.Protocol.Read(packet, ref arg.Count);
				ReaL.Protocol.Read(packet, ref arg.DescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.NeedGold);
				ReaL.Protocol.Read(packet, ref arg.NeedManastone);
				ReaL.Protocol.Read(packet, ref arg.NeedSoul);
				ReaL.Protocol.Read(packet, ref arg.NeedCrystal);
				ReaL.Protocol.Read(packet, ref arg.TagType);
				ReaL.Protocol.Read(packet, ref arg.TagExpireDate);
				ReaL.Protocol.Read(packet, ref arg.IsIAP);
				ReaL.Protocol.Read(packet, ref arg.IAP_CashCode);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public Factory() {}
				public static TBL.WD_Shop.Evolution_Shop.Values.Factory selfInstance = null;
				public static void Init()
				{
					if (TBL.WD_Shop.Evolution_Shop.Values.Factory.selfInstance != null)
						return;
					// One-time registration with the broker under "WD_Shop" and id 6.
					TBL.WD_Shop.Evolution_Shop.Values.Factory.selfInstance = (TBL.WD_Shop.Evolution_Shop.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Shop", 6, new TBL.WD_Shop.Evolution_Shop.Values.Factory());
				}
				public static TBL.WD_Shop.Evolution_Shop.Values.Factory Instance() { return TBL.WD_Shop.Evolution_Shop.Values.Factory.selfInstance; }
				public override string repository_id() { return "TBL.WD_Shop.Evolution_Shop"; }
				public override ReaL.Protocol Create() { return new TBL.WD_Shop.Evolution_Shop.Values(); }
			}
		}
		public Evolution_Shop() { }
		public static List<TBL.WD_Shop.Evolution_Shop.Values> list = new List<TBL.WD_Shop.Evolution_Shop.Values>();
		public static Dictionary<int, TBL.WD_Shop.Evolution_Shop.Values> map = new Dictionary<int, TBL.WD_Shop.Evolution_Shop.Values>();
		public static void Add(TBL.WD_Shop.Evolution_Shop.Values item) { list.Add(item); map[item.ShopIndex] = item; }
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0, col = 0;
			
			ExcelImporter excel = new ExcelImporter();

			try
			{
				excel.Open(path);
				// Reads the "Evolution_Shop" sheet for the given language; languageType is unused.
				string[,] sheet = excel.GetSheet("Evolution_Shop", language);
				
				list.Clear();
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					TBL.WD_Shop.Evolution_Shop.Values item = new TBL.WD_Shop.Evolution_Shop.Values();
					
					// An empty or "EOF" first cell ends the load before the first-character check
					// can index an empty string.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)				break;
					if (sheet[row, 0][0] == '#')					continue;
					
					item.ShopIndex = Convert.ToInt32(sheet[row,0]); col++;
					// Column 1 is skipped; the fields come from columns 2 to 15 in order.
					item.ItemIndex = Convert.ToInt32(sheet[row,2]); col++;
					item.RandomBox = Convert.ToInt32(sheet[row,3]); col++;
					item.MinClass = Convert.ToInt16(sheet[row,4]); col++;
					item.MaxClass = Convert.ToInt16(sheet[row,5]); col++;
					item.Count = Convert.ToInt16(sheet[row,6]); col++;
					item.DescriptionIndex = Convert.ToInt32(sheet[row,7]); col++;
					item.NeedGold = Convert.ToInt32(sheet[row,8]); col++;
					item.NeedManastone = Convert.ToInt32(sheet[row,9]); col++;
					item.NeedSoul = Convert.ToInt32(sheet[row,10]); col++;
					item.NeedCrystal = Convert.ToInt32(sheet[row,11]); col++;
					// The tag fields are taken as text, so an empty cell gives an empty string
					// rather than an error.
					item.TagType = Convert.ToString(sheet[row,12]); col++;
					item.TagExpireDate = Convert.ToString(sheet[row,13]); col++;
					item.IsIAP = Convert.ToInt16(sheet[row,14]); col++;
					item.IAP_CashCode = Convert.ToString(sheet[row,15]); col++;
					
					// Throws on a ShopIndex already seen in this load, and the catch reports the
					// row.
					foreach (TBL.WD_Shop.Evolution_Shop.Values i in list) if (i.ShopIndex == item.ShopIndex) throw new Exception("Evolution_Shop.ShopIndex:"+i.ShopIndex+") Duplicated!!");
					Add(item);
				}
			}
			catch(Exception e)
			{
				// Rethrows with a one-based row and a column letter from col + 65, so col 2 gives
				// 'C'.
				throw new Exception(" convert failure : excel(WD_Shop).sheet(Evolution_Shop) row:" + (row + 1) + " col:" + (Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		public static void ReadString(Dictionary<string,string> map)
		{
		}
		/// <summary>
		/// Writes each loaded row as its own packet, in load order, reusing one packet that is
		/// cleared before each row.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (TBL.WD_Shop.Evolution_Shop.Values item in list)
			{
				packet.clear();
                item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
