/*
 * Reads skill names for one language from the SkillName sheet into a static list and an
 * index-keyed map, and streams them back out as packets. ExcelLoad validates each row and hands
 * the resulting record to Add. WriteFile walks the list and serializes records one after another
 * through WritePacket. Values is the ReaL protocol record, and its Factory is registered once
 * through Factory.Init.
 */
using System;

namespace TBL.WD_String
{
	public class SkillName
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				public static SkillName.Values.Factory selfInstance = null;

				public static void Init()
				{
					// Guards against double registration: only the first call reaches the broker.
					if (selfInstance != null)
					{
						return;
					}
					// Registered under group "WD_String" with number 6.
					selfInstance = (SkillName.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_String", 6, new SkillName.Values.Factory());
				}

				public static SkillName.Values.Factory Instance()
				{
					return SkillName.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.WD_String.SkillName";
				}

				public override ReaL.Protocol Create()
				{
					return new SkillName.Values();
				}
			}

			public int SkillNameIndex;

			public string Name;

			public Values()
			{
				// A new record has index 0 and an empty name until a load or a packet read fills
				// it.
				this.Name = string.Empty;
			}

			public override ReaL.Protocol Create()
			{
				return new SkillName.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_String.SkillName";
			}

			public override void Init()
			{
				SkillName.Values.Init(this);
			}

			public static void Init(SkillName.Values self)
			{
				self.SkillNameIndex = 0;
				self.Name = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return SkillName.Values.Factory.Instance();
			}

			public void CopyFrom(SkillName.Values arg)
			{
				SkillNameIndex = arg.SkillNameIndex;
				Name = arg.Name;
			}

			public bool Compare(SkillName.Values arg)
			{
				bool a = true;
				a &= (SkillNameIndex == arg.SkillNameIndex);
				a &= (Name == arg.Name);
				return a;
			}

			/// <summary>
			/// Writes the base protocol portion first and this record's two fields after it.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				SkillName.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				SkillName.Values arg = this;
				SkillName.Values.Read(packet, ref arg);
			}

			public static void Write(ReaL.Packet packet, SkillName.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SkillNameIndex);
				ReaL.Protocol.Write(packet, arg.Name);
			}

			/// <summary>
			/// Fields are read in the order Write emits them, index before name.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref SkillName.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SkillNameIndex);
				ReaL.Protocol.Read(packet, ref arg.Name);
			}
		}

		public static System.Collections.Generic.List<SkillName.Values> list = new System.Collections.Generic.List<SkillName.Values>();

		public static System.Collections.Generic.Dictionary<int, SkillName.Values> map = new System.Collections.Generic.Dictionary<int, SkillName.Values>();

		/// <summary>
		/// Both collections get the same object, so a change made through one is visible through
		/// the other.
		/// </summary>
		public static void Add(SkillName.Values item)
		{
			SkillName.list.Add(item);
			SkillName.map[item.SkillNameIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int column = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				string[,] sheet = excelImporter.GetSheet("SkillName", language);
				SkillName.list.Clear();
				// Loading starts at row index 4 and stops at the end of the sheet, an "EOF" marker
				// or an empty first cell, whichever comes first.
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					SkillName.Values values = new SkillName.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					// A leading '#' marks a row to skip. It does not end the load.
					if (sheet[row, 0][0] != '#')
					{
						values.SkillNameIndex = Convert.ToInt32(sheet[row, 0]);
						column++;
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
						// A duplicate index throws here, the whole load aborts, and the records
						// added so far remain in the list.
						foreach (SkillName.Values existing in SkillName.list)
						{
							if (existing.SkillNameIndex == values.SkillNameIndex)
							{
								throw new Exception("SkillName.SkillNameIndex:" + existing.SkillNameIndex.ToString() + ") Duplicated!!");
							}
						}
						SkillName.Add(values);
					}
				}
			}
			catch (Exception ex)
			{
				// Column letter example: after the index and a matched language cell the counter
				// is 2, so the message says col:C.
				throw new Exception(" convert failure : excel(WD_String).sheet(SkillName) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(column + 65).ToString() + "\n" + ex.ToString());
			}
			excelImporter.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (SkillName.Values current in SkillName.list)
			{
				// Each record is serialized into the same reused packet, marked valid, and its
				// bytes are written to the stream.
				packet.clear();
				current.WritePacket(packet);
				packet.setValidPacket(true);
				int packetSize = packet.getPacketSize();
				stream.Write(packet.getPacketBuffer(), 0, packetSize);
			}
		}
	}
}
