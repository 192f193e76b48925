/*
 * Turns the SkillDescription sheet into records pairing an integer index with a description in one
 * language. These are stored in a static list for ordered output and a map for lookup by index.
 * ExcelLoad is the usual producer, calling Add per accepted row. WriteFile is the consumer,
 * emitting one packet per list entry. The nested factory must be registered through Factory.Init
 * for factoryObject to return a non-null value.
 */
using System;

namespace TBL.WD_String
{
	public class SkillDescription
	{
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public class Factory : ReaL.ProtocolFactory
			{
				public static SkillDescription.Values.Factory selfInstance = null;

				public static void Init()
				{
					if (selfInstance != null)
					{
						return;
					}
					// The number 7 is this table's registration number within "WD_String". The
					// cast assumes the broker returns the same factory type it was given.
					selfInstance = (SkillDescription.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_String", 7, new SkillDescription.Values.Factory());
				}

				public static SkillDescription.Values.Factory Instance()
				{
					return SkillDescription.Values.Factory.selfInstance;
				}

				public override string repository_id()
				{
					return "TBL.WD_String.SkillDescription";
				}

				public override ReaL.Protocol Create()
				{
					return new SkillDescription.Values();
				}
			}

			/// <summary>
			/// Key shared by map and by the duplicate check in ExcelLoad.
			/// </summary>
			public int SkillDescriptionIndex;

			public string Description;

			public Values()
			{
				this.Description = string.Empty;
			}

			public override ReaL.Protocol Create()
			{
				return new SkillDescription.Values();
			}

			public override string repository_id()
			{
				return "TBL.WD_String.SkillDescription";
			}

			/// <summary>
			/// Delegates to the static Init, which clears index and text.
			/// </summary>
			public override void Init()
			{
				SkillDescription.Values.Init(this);
			}

			public static void Init(SkillDescription.Values self)
			{
				self.SkillDescriptionIndex = 0;
				self.Description = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject()
			{
				return SkillDescription.Values.Factory.Instance();
			}

			public void CopyFrom(SkillDescription.Values arg)
			{
				SkillDescriptionIndex = arg.SkillDescriptionIndex;
				Description = arg.Description;
			}

			/// <summary>
			/// Returns true only when both the index and the description text match.
			/// </summary>
			public bool Compare(SkillDescription.Values arg)
			{
				bool a = true;
				a &= (SkillDescriptionIndex == arg.SkillDescriptionIndex);
				a &= (Description == arg.Description);
				return a;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet, this);
				SkillDescription.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// `this` cannot be passed by ref, so the reference goes through a local. Read
				// fills the fields of this object.
				SkillDescription.Values arg = this;
				SkillDescription.Values.Read(packet, ref arg);
			}

			public static void Write(ReaL.Packet packet, SkillDescription.Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SkillDescriptionIndex);
				ReaL.Protocol.Write(packet, arg.Description);
			}

			public static void Read(ReaL.Packet packet, ref SkillDescription.Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SkillDescriptionIndex);
				ReaL.Protocol.Read(packet, ref arg.Description);
			}
		}

		/// <summary>
		/// List order follows the sheet rows and decides the order in which WriteFile emits
		/// packets.
		/// </summary>
		public static System.Collections.Generic.List<SkillDescription.Values> list = new System.Collections.Generic.List<SkillDescription.Values>();

		public static System.Collections.Generic.Dictionary<int, SkillDescription.Values> map = new System.Collections.Generic.Dictionary<int, SkillDescription.Values>();

		public static void Add(SkillDescription.Values item)
		{
			SkillDescription.list.Add(item);
			SkillDescription.map[item.SkillDescriptionIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int column = 0;
			ExcelImporter excelImporter = new ExcelImporter();
			try
			{
				excelImporter.Open(path);
				string[,] sheet = excelImporter.GetSheet("SkillDescription", language);
				// The list is rebuilt on every load, so records from an earlier call do not count
				// as duplicates.
				SkillDescription.list.Clear();
				for (row = 4; row < sheet.GetLength(0); row++)
				{
					SkillDescription.Values values = new SkillDescription.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
					{
						break;
					}
					// The index and then the chosen description column are read. The column
					// counter advances after each, so a failure can name the cell.
					if (sheet[row, 0][0] != '#')
					{
						values.SkillDescriptionIndex = Convert.ToInt32(sheet[row, 0]);
						column++;
						// The languageType string must match one of these codes exactly, in upper
						// case; otherwise Description stays empty.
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
						foreach (SkillDescription.Values existing in SkillDescription.list)
						{
							if (existing.SkillDescriptionIndex == values.SkillDescriptionIndex)
							{
								throw new Exception("SkillDescription.SkillDescriptionIndex:" + existing.SkillDescriptionIndex.ToString() + ") Duplicated!!");
							}
						}
						SkillDescription.Add(values);
					}
				}
			}
			catch (Exception ex)
			{
				// The row shown is the loop index plus one. For example, a duplicate at row index
				// 6 is reported as row 7.
				throw new Exception(" convert failure : excel(WD_String).sheet(SkillDescription) row:" + (row + 1).ToString() + " col:" + Convert.ToChar(column + 65).ToString() + "\n" + ex.ToString());
			}
			excelImporter.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach (SkillDescription.Values current in SkillDescription.list)
			{
				// Clearing first keeps the previous record's bytes out of this packet.
				// setValidPacket(true) comes before the size is read and the buffer is written.
				packet.clear();
				current.WritePacket(packet);
				packet.setValidPacket(true);
				int packetSize = packet.getPacketSize();
				stream.Write(packet.getPacketBuffer(), 0, packetSize);
			}
		}
	}
}
