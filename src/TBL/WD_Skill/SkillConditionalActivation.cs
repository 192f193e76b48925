/*
 * Loads rows of the "SkillConditionalActivation" sheet into a static list and a map keyed by
 * SkillIndex, and writes each loaded row to a stream as a packet. ExcelLoad rejects a repeated
 * SkillIndex, and any failure is rethrown with a row number and column letter. Values is the row
 * record, and its Write and Read methods fix the binary field order. Values.Factory.Init must run
 * before packets of this type can be rebuilt through ReaL.ProtocolBroker, and factoryObject
 * returns null until then.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Skill
{
	public class SkillConditionalActivation
	{
		/// <summary>
		/// list keeps rows in load order, which WriteFile follows; map gives lookup by SkillIndex
		/// over the same objects.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The map indexer overwrites on an equal key, so a repeated SkillIndex would leave two
		/// entries in list but only the latest in map; ExcelLoad checks for repeats before calling
		/// this.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SkillIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{	
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SkillConditionalActivation", language);

				list.Clear();
				// Data starts at index 4, the fifth sheet row. The loop ends at the first row
				// whose first cell is empty or reads "EOF" in any case, and skips rows whose first
				// cell starts with '#'.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// Indexing [0] is safe here because an empty first cell already broke out of
					// the loop.
					if( sheet[row, 0][0] == '#' )
						continue;

					
					// Sheet column 1 is never read; fields come from columns 0, 2, 3 and 4.
					// Non-numeric text throws, which the catch below rewraps.
					data.SkillIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.IsConditionalActivation = Convert.ToByte(sheet[row, 2]);
					++col;
					data.AboveHPRate = Convert.ToSingle(sheet[row, 3]);
					++col;
					data.BelowHPRate = Convert.ToSingle(sheet[row, 4]);
					++col;

					
					// A linear scan over rows loaded so far, so the first repeat of a SkillIndex
					// aborts the whole load.
					foreach (Values _data in list)
					{
						if( _data.SkillIndex == data.SkillIndex )
						{
							throw new Exception("SkillConditionalActivation.SkillIndex:" + _data.SkillIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// (row+1) turns the zero-based index into a sheet row number, e.g. index 4 reports
				// row 5; col+65 maps the counter to an ASCII letter, 0 to 'A' and 1 to 'B'.
				throw new Exception(" convert failure : excel(WD_Skill).sheet(SkillConditionalActivation) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// One packet is cleared and reused for every row, and each row's bytes are appended back
		/// to back in list order.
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

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 SkillIndex;
			public byte IsConditionalActivation;
			public float AboveHPRate;
			public float BelowHPRate;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Skill.SkillConditionalActivation"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SkillIndex = 0;
				self.IsConditionalActivation = 0;
				self.AboveHPRate = 0f;
				self.BelowHPRate = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SkillIndex = arg.SkillIndex;
				IsConditionalActivation = arg.IsConditionalActivation;
				AboveHPRate = arg.AboveHPRate;
				BelowHPRate = arg.BelowHPRate;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SkillIndex == arg.SkillIndex;
				bRet &= IsConditionalActivation == arg.IsConditionalActivation;
				bRet &= AboveHPRate == arg.AboveHPRate;
				bRet &= BelowHPRate == arg.BelowHPRate;
				return bRet;
			}

			/// <summary>
			/// Writes the object as a ReaL.Protocol first, then the four fields through the static
			/// Write.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// The local alias is needed because `this` cannot be passed by ref inside a class;
				// Read fills this same instance.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SkillIndex);
				ReaL.Protocol.Write(packet, arg.IsConditionalActivation);
				ReaL.Protocol.Write(packet, arg.AboveHPRate);
				ReaL.Protocol.Write(packet, arg.BelowHPRate);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SkillIndex);
				ReaL.Protocol.Read(packet, ref arg.IsConditionalActivation);
				ReaL.Protocol.Read(packet, ref arg.AboveHPRate);
				ReaL.Protocol.Read(packet, ref arg.BelowHPRate);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// The factory is registered once under "WD_Skill" with this number, and the
					// object the broker returns is kept as the instance.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Skill", 8, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Skill.SkillConditionalActivation"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
