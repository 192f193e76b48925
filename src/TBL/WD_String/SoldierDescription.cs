/*
 * Builds soldier description records, an integer index with text in one language, from the
 * SoldierDescription sheet. They are held in a static list and an index-keyed map, and can be
 * written to a stream as one packet per record. ExcelLoad feeds Add row by row. WriteFile relies
 * on each record's WritePacket, which in turn relies on the static Write for field order.
 * Values.Factory ties this record type into the ReaL protocol broker, and factoryObject gives null
 * until Factory.Init has run.
 */
using System;

namespace TBL.WD_String
{
	public class SoldierDescription
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				public static SoldierDescription.Values.Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null)
					{
						return;
					}
					// Registers under group "WD_String" with number 3, and keeps the broker's
					// returned factory as the singleton.
					selfInstance = (SoldierDescription.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_String", 3, new SoldierDescription.Values.Factory());
				}

				/// <summary>
				/// Returns null if Init was never called.
				/// </summary>
				public static SoldierDescription.Values.Factory Instance()
				{
					return SoldierDescription.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.WD_String.SoldierDescription";
				}

				public override ReaL.Protocol Create()
				{
					return new SoldierDescription.Values();
				}
			}

			public int SoldierDescriptionIndex;

			/// <summary>
			/// Text taken from the column picked by languageType, or empty if no code matched.
			/// </summary>
			public string Description;

			public Values()
			{
				this.Description = string.Empty;
			}

			public override ReaL.Protocol Create()
			{
				return new SoldierDescription.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_String.SoldierDescription";
			}

			public override void Init()
			{
				SoldierDescription.Values.Init(this);
			}

			public static void Init(SoldierDescription.Values self)
			{
				self.SoldierDescriptionIndex = 0;
				self.Description = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return SoldierDescription.Values.Factory.Instance();
			}

			/// <summary>
			/// The description string reference is shared, not duplicated. A null arg throws
			/// NullReferenceException.
			/// </summary>
			public void CopyFrom(SoldierDescription.Values arg)
			{
				SoldierDescriptionIndex = arg.SoldierDescriptionIndex;
				Description = arg.Description;
			}

			/// <summary>
			/// Compares index and text together; text equality is by characters, not by reference.
			/// </summary>
			public bool Compare(SoldierDescription.Values arg)
			{
				bool a = true;
				a &= (SoldierDescriptionIndex == arg.SoldierDescriptionIndex);
				a &= (Description == arg.Description);
				return a;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				SoldierDescription.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				SoldierDescription.Values arg = this;
				SoldierDescription.Values.Read(packet, ref arg);
			}

			public static void Write(ReaL.Packet packet, SoldierDescription.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SoldierDescriptionIndex);
				ReaL.Protocol.Write(packet, arg.Description);
			}

			public static void Read(ReaL.Packet packet, ref SoldierDescription.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SoldierDescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.Description);
			}
		}

		public static System.Collections.Generic.List<SoldierDescription.Values> list = new System.Collections.Generic.List<SoldierDescription.Values>();

		/// <summary>
		/// Keyed by SoldierDescriptionIndex. Add overwrites an existing key instead of throwing.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, SoldierDescription.Values> map = new System.Collections.Generic.Dictionary<int, SoldierDescription.Values>();

		public static void Add(SoldierDescription.Values item)
		{
			SoldierDescription.list.Add(item);
			SoldierDescription.map[item.SoldierDescriptionIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int column = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				// The language argument goes to GetSheet along with the sheet name. The separate
				// languageType below picks the text column.
				string[,] sheet = excelImporter.GetSheet("SoldierDescription", language);
				SoldierDescription.list.Clear();
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					SoldierDescription.Values values = new SoldierDescription.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					// Rows beginning with '#' are passed over and never reach the duplicate check.
					if (sheet[row, 0][0] != '#')
					{
						values.SoldierDescriptionIndex = Convert.ToInt32(sheet[row, 0]);
						column++;
						// Example: with languageType "THA", a row whose cells 0 and 4 are "101"
						// and some text becomes a record with index 101 and that text.
						if (languageType == "KOR")
						{
							values.Description = Convert.ToString(sheet[row, 2]);
							column++;
						}
						else if (languageType == "ENG")
						{
							values.Description = Convert.ToString(sheet[row, 3]);
							column++;
						}
						else if (languageType == "THA")
						{
							values.Description = Convert.ToString(sheet[row, 4]);
							column++;
						}
						else if (languageType == "PER")
						{
							values.Description = Convert.ToString(sheet[row, 5]);
							column++;
						}
						else if (languageType == "ARB")
						{
							values.Description = Convert.ToString(sheet[row, 6]);
							column++;
						}
						// The first earlier record with the same index raises an exception. The
						// catch then adds the row and column to the message.
						foreach (SoldierDescription.Values existing in SoldierDescription.list)
						{
							if (existing.SoldierDescriptionIndex == values.SoldierDescriptionIndex)
							{
								throw new Exception("SoldierDescription.SoldierDescriptionIndex:" + existing.SoldierDescriptionIndex.ToString() + ") Duplicated!!");
							}
						}
						SoldierDescription.Add(values);
					}
				}
			}
			catch (Exception ex)
			{
				// The caller gets a new exception whose message holds the sheet name, the
				// one-based row, the column letter and the original exception text.
				throw new Exception(" convert failure : excel(WD_String).sheet(SoldierDescription) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(column + 65).ToString() + "\n" + ex.ToString());
			}
			excelImporter.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// Serializes the list in order; each packet is cleared, filled, validated and written
			// by its reported size.
			ReaL.Packet packet = new ReaL.Packet();
			foreach (SoldierDescription.Values current in SoldierDescription.list)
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
