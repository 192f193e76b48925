/*
 * Loads item names for one language from the ItemName sheet into a static list and an index-keyed
 * map, then writes them out as a stream of packets. Loading goes row by row through ExcelLoad into
 * Add. WriteFile serializes the list with each record's WritePacket. Values.Factory is registered
 * with the ReaL broker so records of this kind can be created on demand.
 */
using System;

namespace TBL.WD_String
{
	public class ItemName
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				public static ItemName.Values.Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null)
					{
						return;
					}
					// The number 8 identifies this table inside group "WD_String". Each table in
					// the group registers a different number.
					selfInstance = (ItemName.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_String", 8, new ItemName.Values.Factory());
				}

				public static ItemName.Values.Factory Instance()
				{
					return ItemName.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.WD_String.ItemName";
				}

				public override ReaL.Protocol Create()
				{
					return new ItemName.Values();
				}
			}

			public int ItemNameIndex;

			public string Name;

			public Values()
			{
				// A fresh record starts with an empty Name rather than null.
				this.Name = string.Empty;
			}

			public override ReaL.Protocol Create()
			{
				return new ItemName.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_String.ItemName";
			}

			public override void Init()
			{
				ItemName.Values.Init(this);
			}

			public static void Init(ItemName.Values self)
			{
				self.ItemNameIndex = 0;
				self.Name = string.Empty;
			}

			/// <summary>
			/// Returns the registered singleton, or null if Factory.Init has not been called yet.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
				return ItemName.Values.Factory.Instance();
			}

			/// <summary>
			/// Plain field assignment; a null arg throws NullReferenceException.
			/// </summary>
			public void CopyFrom(ItemName.Values arg)
			{
				ItemNameIndex = arg.ItemNameIndex;
				Name = arg.Name;
			}

			public bool Compare(ItemName.Values arg)
			{
				bool a = true;
				a &= (ItemNameIndex == arg.ItemNameIndex);
				a &= (Name == arg.Name);
				return a;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				// The base protocol data goes first, then the index and name via the static Write.
				ReaL.Protocol.Write(packet, this);
				ItemName.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				ItemName.Values arg = this;
				ItemName.Values.Read(packet, ref arg);
			}

			public static void Write(ReaL.Packet packet, ItemName.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.ItemNameIndex);
				ReaL.Protocol.Write(packet, arg.Name);
			}

			public static void Read(ReaL.Packet packet, ref ItemName.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.ItemNameIndex);
				ReaL.Protocol.Read(packet, ref arg.Name);
			}
		}

		public static System.Collections.Generic.List<ItemName.Values> list = new System.Collections.Generic.List<ItemName.Values>();

		/// <summary>
		/// Gives lookup by ItemNameIndex. When an index is added again, the map keeps the last
		/// record stored.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, ItemName.Values> map = new System.Collections.Generic.Dictionary<int, ItemName.Values>();

		public static void Add(ItemName.Values item)
		{
			ItemName.list.Add(item);
			ItemName.map[item.ItemNameIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int column = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				string[,] sheet = excelImporter.GetSheet("ItemName", language);
				ItemName.list.Clear();
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					ItemName.Values values = new ItemName.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					// Skips rows whose first cell starts with '#'. Indexing [0] is safe here
					// because empty cells already ended the loop above.
					if (sheet[row, 0][0] != '#')
					{
						values.ItemNameIndex = Convert.ToInt32(sheet[row, 0]);
						column++;
						// Column 2 holds KOR, 3 ENG, 4 THA, 5 PER and 6 ARB. An unlisted code
						// yields an item with an empty name.
						if (languageType == "KOR")
						{
							values.Name = Convert.ToString(sheet[row, 2]);
							column++;
						}
						else if (languageType == "ENG")
						{
							values.Name = Convert.ToString(sheet[row, 3]);
							column++;
						}
						else if (languageType == "THA")
						{
							values.Name = Convert.ToString(sheet[row, 4]);
							column++;
						}
						else if (languageType == "PER")
						{
							values.Name = Convert.ToString(sheet[row, 5]);
							column++;
						}
						else if (languageType == "ARB")
						{
							values.Name = Convert.ToString(sheet[row, 6]);
							column++;
						}
						// Scans the whole list for each new row. A match throws inside the try, so
						// the error is rewrapped with the row position.
						foreach (ItemName.Values existing in ItemName.list)
						{
							if (existing.ItemNameIndex == values.ItemNameIndex)
							{
								throw new Exception("ItemName.ItemNameIndex:" + existing.ItemNameIndex.ToString() + ") Duplicated!!");
							}
						}
						ItemName.Add(values);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(" convert failure : excel(WD_String).sheet(ItemName) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(column + 65).ToString() + "\n" + ex.ToString());
			}
			excelImporter.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			// One packet is written per record, each holding exactly getPacketSize bytes, with no
			// separator between records.
			foreach (ItemName.Values current in ItemName.list)
			{
				packet.clear();
				current.WritePacket(packet);
				packet.setValidPacket(true);
				int packetSize = packet.getPacketSize();
				stream.Write(packet.getPacketBuffer(), 0, packetSize);
			}
		}
	}
}
