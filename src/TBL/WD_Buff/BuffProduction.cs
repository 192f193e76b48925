/*
 * Holds the BuffProduction table as Values records keyed by BuffIndex. ExcelLoad fills it from the
 * "BuffProduction" sheet, and Add is public for callers that decode packets; both paths go through
 * Add, which keeps the static list and map in step. WriteFile serializes the list as consecutive
 * packets through WritePacket, and Read must take the fields in the same order. Factory.Instance,
 * and so factoryObject, returns null until Factory.Init has run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Buff
{
	public class BuffProduction
	{
		/// <summary>
		/// BuffProduction
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public int BuffIndex;
			public int NeedGold;			
			public int NeedManastone;			
			public int CompleteSec;			
			public short BuildingLevel;

			// constructor
			public Values()
			{
			}
			public override Protocol Create()
			{
				return new Values();
			}
			public override string repository_id()
			{
				return "TBL.WD_Buff.BuffProduction";
			}
			public override void Init()

			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.BuffIndex	= (int)0;
				self.NeedGold	= (int)0;
				self.NeedManastone	= (int)0;
				self.CompleteSec	= (int)0;
				self.BuildingLevel	= (short)0;
			}

			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}
			public  void CopyFrom(Values arg)
			{
				this.BuffIndex	= arg.BuffIndex;
				this.NeedGold	= arg.NeedGold;
				this.NeedManastone	= arg.NeedManastone;
				this.CompleteSec	= arg.CompleteSec;
				this.BuildingLevel	= arg.BuildingLevel;
			}
			/// <summary>
			/// Uses &amp;= rather than &amp;&amp;, so every field is compared even after a
			/// mismatch; the result is true only when all five match.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool ret = true;

				ret &= this.BuffIndex == arg.BuffIndex;
				ret &= this.NeedGold == arg.NeedGold;
				ret &= this.NeedManastone == arg.NeedManastone;
				ret &= this.CompleteSec == arg.CompleteSec;
				ret &= this.BuildingLevel == arg.BuildingLevel;
				return ret;
			}

			public override void WritePacket(Packet packet)
			{
			
				Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet)
			{
				Values pThis = this; 
				Read(packet, ref pThis);

			}

			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.BuffIndex);
				Protocol.Write(packet, arg.NeedGold);
				Protocol.Write(packet, arg.NeedManastone);
				Protocol.Write(packet, arg.CompleteSec);
				Protocol.Write(packet, arg.BuildingLevel);
				
			}
			/// <summary>
			/// Takes the fields in exactly the order Write emits them; reordering either side
			/// shifts every later field.
			/// </summary>
			public static void Read(Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.BuffIndex);
				Protocol.Read(packet, ref arg.NeedGold);
				Protocol.Read(packet, ref arg.NeedManastone);
				Protocol.Read(packet, ref arg.CompleteSec);
				Protocol.Read(packet, ref arg.BuildingLevel);
				
			}

			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if (selfInstance != null)
					return;
					// Registers one factory with the broker under group "WD_Buff" and number 5;
					// the null check above makes repeated Init calls no-ops.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Buff", 5, new Factory());
				}
				public static Factory Instance()
				{

					return selfInstance;
					
				}
				public override string repository_id()
				{
					return "TBL.WD_Buff.BuffProduction";
				}
				public override Protocol Create()
				{
					return new Values();
				}
			}
		}


		// excel & packet operation
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		static public void Add(Values item)
		{
			list.Add(item);
			// The indexer overwrites an existing key, so a repeated BuffIndex replaces the map
			// entry while the list keeps both; ExcelLoad rejects duplicates before calling this.
			map[item.BuffIndex] = item;
		}

		static public void ExcelLoad(string path, string language, string languageType)
		{
			int i = 0;
			int j = 0;

			ExcelImporter excel = new ExcelImporter();
			try 
			{
				excel.Open(path);
				string[,] sheet = excel.GetSheet("BuffProduction", language);

				list.Clear();

				// Data starts at row index 4, so the first four sheet rows are skipped; column 1
				// is never read.
				i = 4;
				for (; i < sheet.GetLength(0); ++i)
				{
					Values temp = new Values();
					// EOF in any letter case, or an empty first cell, ends the table; the empty
					// test also runs before the [0] index below, so that index never meets an
					// empty string.
					if (sheet[i, 0].ToUpper() == "EOF" || sheet[i, 0].Length == 0)
					{
						break;
					}

					if (sheet[i, 0][0] == '#')
						continue;

					temp.BuffIndex = Convert.ToInt32(sheet[i, 0]);	++j;
					temp.NeedGold = Convert.ToInt32(sheet[i, 2]);	++j;
					temp.NeedManastone = Convert.ToInt32(sheet[i, 3]);	++j;
					temp.CompleteSec = Convert.ToInt32(sheet[i, 4]);	++j;
					temp.BuildingLevel = Convert.ToInt16(sheet[i, 5]);	++j;



					// Unique Key: BuffIndex
					foreach (Values checkUnique in list)
					{
						if (checkUnique.BuffIndex == temp.BuffIndex)
					    { 
							throw new Exception("BuffProduction.BuffIndex:" +  checkUnique.BuffIndex + ") Duplicated!!");
						}
					}

					Add(temp);

				}
			}
			catch (Exception ex)
			{
				// i+1 turns the zero-based row index into the sheet's row number, and j+65 turns
				// the count of converted fields into a letter counted from 'A', e.g. j=2 gives
				// 'C'.
				throw new Exception(" convert failure : excel(" + "WD_Buff" + ")." + "sheet(BuffProduction)" + " row:" + (i+1) + " col:" + Convert.ToChar(j+65) + "\n" + ex.ToString());
			}
			
			excel.Dispose();
		}
		static public void ReadString(Dictionary<string, string> map)
		{
		}

		static public void WriteFile(Stream stream)
		{
			Packet instance = new Packet();

			foreach(Values item in list)
			{
				// One Packet is reused, so it is cleared before each record; records go into the
				// stream back to back in list order.
				instance.clear();

				item.WritePacket(instance);
				instance.setValidPacket(true);

				stream.Write(instance.getPacketBuffer(), 0, instance.getPacketSize());
			}
		}
	}
}
