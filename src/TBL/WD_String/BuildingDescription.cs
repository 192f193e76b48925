/*
 * Loads the BuildingDescription sheet of a spreadsheet into a static list and an index-keyed map.
 * Each record holds an integer index and one text in the chosen language. ExcelLoad fills both
 * collections through Add, and WriteFile then serializes each list entry with WritePacket.
 * WriteFile therefore emits only what the last load or direct Add calls left in the list. The
 * nested Values record takes part in the ReaL packet protocol, and factoryObject returns null
 * until Factory.Init has run.
 */
using System;

namespace TBL.WD_String
{
	public class BuildingDescription
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				public static BuildingDescription.Values.Factory selfInstance = null;

				/// <summary>
				/// Registers one shared factory with the broker under group "WD_String" and number
				/// 5. A second call returns early and registers nothing again.
				/// </summary>
				public static void Init()
				{
					if (selfInstance != null)
					{
						return;
					}
					selfInstance = (BuildingDescription.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_String", 5, new BuildingDescription.Values.Factory());
				}

				public static BuildingDescription.Values.Factory Instance()
				{
					return BuildingDescription.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.WD_String.BuildingDescription";
				}

				public override ReaL.Protocol Create()
				{
					return new BuildingDescription.Values();
				}
			}

			/// <summary>
			/// This is the record key. The map is keyed on it, and ExcelLoad throws when one load
			/// meets the same value twice.
			/// </summary>
			public int BuildingDescriptionIndex;

			public string Description;

			public Values()
			{
				this.Description = string.Empty;
			}

			public override ReaL.Protocol Create()
			{
				return new BuildingDescription.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_String.BuildingDescription";
			}

			public override void Init()
			{
				BuildingDescription.Values.Init(this);
			}

			public static void Init(BuildingDescription.Values self)
			{
				self.BuildingDescriptionIndex = 0;
				self.Description = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return BuildingDescription.Values.Factory.Instance();
			}

			public void CopyFrom(BuildingDescription.Values arg)
			{
				BuildingDescriptionIndex = arg.BuildingDescriptionIndex;
				Description = arg.Description;
			}

			public bool Compare(BuildingDescription.Values arg)
			{
				bool a = true;
				a &= (BuildingDescriptionIndex == arg.BuildingDescriptionIndex);
				a &= (Description == arg.Description);
				return a;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				BuildingDescription.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// A class cannot pass `this` by ref, so the reference is copied into a local and
				// handed to Read. The fields that get filled are still those of this same object.
				BuildingDescription.Values arg = this;
				BuildingDescription.Values.Read(packet, ref arg);
			}

			public static void Write(ReaL.Packet packet, BuildingDescription.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.BuildingDescriptionIndex);
				ReaL.Protocol.Write(packet, arg.Description);
			}

			public static void Read(ReaL.Packet packet, ref BuildingDescription.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.BuildingDescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.Description);
			}
		}

		public static System.Collections.Generic.List<BuildingDescription.Values> list = new System.Collections.Generic.List<BuildingDescription.Values>();

		public static System.Collections.Generic.Dictionary<int, BuildingDescription.Values> map = new System.Collections.Generic.Dictionary<int, BuildingDescription.Values>();

		/// <summary>
		/// Keeps both collections in step. Calling it again with an index already present appends a
		/// second list entry but replaces the map value.
		/// </summary>
		public static void Add(BuildingDescription.Values item)
		{
			BuildingDescription.list.Add(item);
			BuildingDescription.map[item.BuildingDescriptionIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int column = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				string[,] sheet = excelImporter.GetSheet("BuildingDescription", language);
				BuildingDescription.list.Clear();
				// Sheet rows 0 to 3 are never read. Data starts at index 4, which is the fifth
				// spreadsheet row.
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					BuildingDescription.Values values = new BuildingDescription.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					if (sheet[row, 0][0] != '#')
					{
						values.BuildingDescriptionIndex = Convert.ToInt32(sheet[row, 0]);
						column++;
						// The language code picks the text column: KOR reads column 2, ENG 3, THA
						// 4, PER 5 and ARB 6. Any other code leaves Description as the empty
						// string from the constructor, and the record is still added.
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
						foreach (BuildingDescription.Values existing in BuildingDescription.list)
						{
							if (existing.BuildingDescriptionIndex == values.BuildingDescriptionIndex)
							{
								throw new Exception("BuildingDescription.BuildingDescriptionIndex:" + existing.BuildingDescriptionIndex.ToString() + ") Duplicated!!");
							}
						}
						BuildingDescription.Add(values);
					}
				}
			}
			catch (Exception ex)
			{
				// Reports a one-based row and a column letter equal to 'A' plus the counter. For
				// example, an unreadable index in the first data row fails at row 4 with column 0
				// and reads "row:5 col:A".
				throw new Exception(" convert failure : excel(WD_String).sheet(BuildingDescription) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(column + 65).ToString() + "\n" + ex.ToString());
			}
			excelImporter.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// One packet is reused for every record. It is cleared, filled, marked valid, and then
			// exactly getPacketSize bytes of its buffer are written. Records follow one another in
			// list order, and an empty list writes nothing.
			ReaL.Packet packet = new ReaL.Packet();
			foreach (BuildingDescription.Values current in BuildingDescription.list)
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
