/*
 * Reads the BuildingName sheet into records of an integer index and a name in one language, kept
 * in a static list and an index-keyed map. The same records can then be written to a stream as
 * consecutive packets. Values carries the field layout used by both packet reading and writing.
 * Its Factory lets the ReaL broker create empty records once Factory.Init has registered it.
 */
using System;

namespace TBL.WD_String
{
	public class BuildingName
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				/// <summary>
				/// Holds the single registered factory. It stays null until Init stores what the
				/// broker returns.
				/// </summary>
				public static BuildingName.Values.Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null)
					{
						return;
					}
					selfInstance = (BuildingName.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_String", 4, new BuildingName.Values.Factory());
				}

				public static BuildingName.Values.Factory Instance()
				{
					return BuildingName.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.WD_String.BuildingName";
				}

				public override ReaL.Protocol Create()
				{
					return new BuildingName.Values();
				}
			}

			public int BuildingNameIndex;

			public string Name;

			public Values()
			{
				this.Name = string.Empty;
			}

			public override ReaL.Protocol Create()
			{
				return new BuildingName.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_String.BuildingName";
			}

			public override void Init()
			{
				BuildingName.Values.Init(this);
			}

			/// <summary>
			/// Resets a record to the same state the constructor leaves: index 0 and an empty name.
			/// </summary>
			public static void Init(BuildingName.Values self)
			{
				self.BuildingNameIndex = 0;
				self.Name = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return BuildingName.Values.Factory.Instance();
			}

			public void CopyFrom(BuildingName.Values arg)
			{
				BuildingNameIndex = arg.BuildingNameIndex;
				Name = arg.Name;
			}

			/// <summary>
			/// Both comparisons always run because &amp;= does not short-circuit. String ==
			/// compares characters, so two separate strings with equal text count as equal.
			/// </summary>
			public bool Compare(BuildingName.Values arg)
			{
				bool a = true;
				a &= (BuildingNameIndex == arg.BuildingNameIndex);
				a &= (Name == arg.Name);
				return a;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				BuildingName.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				BuildingName.Values arg = this;
				BuildingName.Values.Read(packet, ref arg);
			}

			/// <summary>
			/// Read must take fields in exactly this order, index first and then name, or the name
			/// bytes would be read as the index.
			/// </summary>
			public static void Write(ReaL.Packet packet, BuildingName.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.BuildingNameIndex);
				ReaL.Protocol.Write(packet, arg.Name);
			}

			public static void Read(ReaL.Packet packet, ref BuildingName.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.BuildingNameIndex);
				ReaL.Protocol.Read(packet, ref arg.Name);
			}
		}

		public static System.Collections.Generic.List<BuildingName.Values> list = new System.Collections.Generic.List<BuildingName.Values>();

		public static System.Collections.Generic.Dictionary<int, BuildingName.Values> map = new System.Collections.Generic.Dictionary<int, BuildingName.Values>();

		public static void Add(BuildingName.Values item)
		{
			BuildingName.list.Add(item);
			BuildingName.map[item.BuildingNameIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int column = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				string[,] sheet = excelImporter.GetSheet("BuildingName", language);
				// Only the list is emptied here, so the duplicate check below compares rows of
				// this load against each other.
				BuildingName.list.Clear();
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					BuildingName.Values values = new BuildingName.Values();
					// A first cell reading "EOF" in any letter case, or an empty first cell, ends
					// the load. Rows after it are ignored even if filled.
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					if (sheet[row, 0][0] != '#')
					{
						// Text such as "12" becomes 12. Non-numeric text or a value outside the
						// int range throws, and the catch below rewraps the error.
						values.BuildingNameIndex = Convert.ToInt32(sheet[row, 0]);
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
						foreach (BuildingName.Values existing in BuildingName.list)
						{
							if (existing.BuildingNameIndex == values.BuildingNameIndex)
							{
								throw new Exception("BuildingName.BuildingNameIndex:" + existing.BuildingNameIndex.ToString() + ") Duplicated!!");
							}
						}
						BuildingName.Add(values);
					}
				}
			}
			catch (Exception ex)
			{
				// The column counter rises by one after the index cell and one after the name
				// cell. It is turned into a letter as the character column + 65, so 0 gives A, 1
				// gives B and 2 gives C. The original exception text is appended after a newline.
				throw new Exception(" convert failure : excel(WD_String).sheet(BuildingName) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(column + 65).ToString() + "\n" + ex.ToString());
			}
			excelImporter.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// Writes every listed record in list order, reusing one packet that is cleared before
			// each record.
			ReaL.Packet packet = new ReaL.Packet();
			foreach (BuildingName.Values current in BuildingName.list)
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
