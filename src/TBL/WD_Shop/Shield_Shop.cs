/*
 * Loads shield buff shop rows from the Shield_Shop sheet into a list and a ShopIndex-keyed map,
 * and serializes them as packets. ExcelLoad converts five columns per row, rejects a repeated key
 * and calls Add. WriteFile writes the list in sheet order. Values holds the record with its init,
 * copy, compare and packet read/write. Its Factory registers under "WD_Shop" number 2.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Shop
{
	/// <summary>
	/// Shield buffs sold for cash, keyed by ShopIndex; OrderNum -1 hides the row.
	/// </summary>
	public class Shield_Shop
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Adds to list and map together; the map overwrites on a repeated key, so ExcelLoad checks
		/// for duplicates first.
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
				string[,] sheet = ex.GetSheet("Shield_Shop", language);

				list.Clear();
				// Data starts at index 4 after four header rows and ends at "EOF" (any case) or a
				// blank key; '#' rows are skipped.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Column A is the key, B is skipped, and the fields are read from C to F
					// (indices 2 to 5).
					data.ShopIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.BuffIndex = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.DescriptionIndex = Convert.ToInt32(sheet[row, 3]);
					++col;
					// NeedCash is Int32; a fractional or non-numeric cell throws FormatException,
					// which becomes the wrapped error below.
					data.NeedCash = Convert.ToInt32(sheet[row, 4]);
					++col;
					// OrderNum is a signed Int16, so negative values such as -1 parse, while
					// values past 32767 throw OverflowException.
					data.OrderNum = Convert.ToInt16(sheet[row, 5]);
					++col;

					// A linear check against the rows already loaded; it throws on the second
					// occurrence of a ShopIndex.
					foreach (Values _data in list)
					{
						if( _data.ShopIndex == data.ShopIndex )
						{
							throw new Exception("Shield_Shop.ShopIndex:" + _data.ShopIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Reports the 1-based row, a letter made from col+65, and the inner exception
				// text.
				throw new Exception(" convert failure : excel(WD_Shop).sheet(Shield_Shop) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet is cleared and refilled per record, and the packets are written back to
			// back.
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
			public Int32 ShopIndex;
			public Int32 BuffIndex;
			public Int32 DescriptionIndex;
			public Int32 NeedCash;
			public Int16 OrderNum;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Shop.Shield_Shop"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.ShopIndex = 0;
				self.BuffIndex = 0;
				self.DescriptionIndex = 0;
				self.NeedCash = 0;
				self.OrderNum = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				ShopIndex = arg.ShopIndex;
				BuffIndex = arg.BuffIndex;
				DescriptionIndex = arg.DescriptionIndex;
				NeedCash = arg.NeedCash;
				OrderNum = arg.OrderNum;
			}

			/// <summary>
			/// All five fields must match; &amp;= keeps evaluating after a mismatch.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= ShopIndex == arg.ShopIndex;
				bRet &= BuffIndex == arg.BuffIndex;
				bRet &= DescriptionIndex == arg.DescriptionIndex;
				bRet &= NeedCash == arg.NeedCash;
				bRet &= OrderNum == arg.OrderNum;
				return bRet;
			}

			/// <summary>
			/// Base Protocol data precedes the five fields in Write's order.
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
				ReaL.Protocol.Write(packet, arg.BuffIndex);
				ReaL.Protocol.Write(packet, arg.DescriptionIndex);
				ReaL.Protocol.Write(packet, arg.NeedCash);
				ReaL.Protocol.Write(packet, arg.OrderNum);
			}

			/// <summary>
			/// Same order and types as Write: ShopIndex, BuffIndex, DescriptionIndex, NeedCash,
			/// OrderNum.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ShopIndex);
				ReaL.Protocol.Read(packet, ref arg.BuffIndex);
				ReaL.Protocol.Read(packet, ref arg.DescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.NeedCash);
				ReaL.Protocol.Read(packet, ref arg.OrderNum);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers once under "WD_Shop" number 2; Instance and factoryObject return
					// null before this runs.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Shop", 2, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Shop.Shield_Shop"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
