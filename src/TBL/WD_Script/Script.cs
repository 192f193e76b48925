/*
 * Defines the Script table: each row is a Values record that the program can load from the
 * "Script" sheet, write as a packet, and rebuild from a packet through the nested Factory.
 * ExcelLoad converts rows column by column and collects them through Add into the static list and
 * map, which is keyed by Index. WriteFile emits the list as consecutive packets. Loader.ReadStream
 * later calls Add for each decoded packet. Write and Read share one fixed field order, which is
 * the binary layout of each record.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_Script 
{
	public class Script
	{
		[Serializable]
		public class Values : Protocol
		{
			/// <summary>
			/// Index is the key for map and for the duplicate check.
			/// </summary>
			public Int32 Index;
			/// <summary>
			/// String fields start as empty strings rather than null, and Init resets them to empty
			/// as well.
			/// </summary>
			public String DialogType = string.Empty;
			public Int32 NPCIndex;
			public Byte NPCLookIndex;
			public String BtnType = string.Empty;
			public Int32 NextIndex;
			public String SoundClip = string.Empty;
			public Int32 TextIndex;
		
			public override Protocol Create() { return (Protocol)new Values(); }
			public override string repository_id() { return "TBL.WD_Script.Script"; }
			public override void Init() { Init(this); }
	        public static void Init(Values self)
			{
					self.Index = (Int32)0;
                    self.DialogType = "";
                    self.NPCIndex = (Int32)0;
                    self.NPCLookIndex = (Byte)0;
                    self.BtnType = "";
                    self.NextIndex = (Int32)0;
                    self.SoundClip = "";
                    self.TextIndex = (Int32)0;
			}
            public override ProtocolFactory factoryObject() { return Script.Values.Factory.Instance(); }
	        /// <summary>
	        /// Strings are immutable, so sharing the references gives the same result as copying
	        /// the text.
	        /// </summary>
	        public void CopyFrom(Values arg)
	        {
					this.Index = arg.Index;
					this.DialogType = arg.DialogType;
					this.NPCIndex = arg.NPCIndex;
					this.NPCLookIndex = arg.NPCLookIndex;
					this.BtnType = arg.BtnType;
					this.NextIndex = arg.NextIndex;
					this.SoundClip = arg.SoundClip;
					this.TextIndex = arg.TextIndex;
			}
			/// <summary>
			/// &amp;= keeps evaluating every field instead of stopping at the first mismatch.
			/// String == compares content, not references.
			/// </summary>
			public Boolean Compare(Values arg)
			{
				Boolean ret = true;
				ret &= this.Index == arg.Index;
				ret &= this.DialogType == arg.DialogType;
				ret &= this.NPCIndex == arg.NPCIndex;
				ret &= this.NPCLookIndex == arg.NPCLookIndex;
				ret &= this.BtnType == arg.BtnType;
				ret &= this.NextIndex == arg.NextIndex;
				ret &= this.SoundClip == arg.SoundClip;
				ret &= this.TextIndex == arg.TextIndex;
				return ret;
			}
			
			public override void WritePacket(Packet packet)
			{
				// The base Protocol data is written before the eight fields.
				Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet)
			{
				// Read needs a ref variable, so a local holding this is passed and the fields are
				// filled on this instance.
				Values tempvalue = this;
				Read(packet, ref tempvalue);
			}
	        /// <summary>
	        /// Field order here (Index, DialogType, NPCIndex, NPCLookIndex, BtnType, NextIndex,
	        /// SoundClip, TextIndex) must match Read exactly. Adding or moving a field changes the
	        /// binary layout of every record.
	        /// </summary>
	        public static void Write(Packet packet, Values arg)
	        {
			Protocol.Write(packet, arg.Index);
			Protocol.Write(packet, arg.DialogType);
			Protocol.Write(packet, arg.NPCIndex);
			Protocol.Write(packet, arg.NPCLookIndex);
			Protocol.Write(packet, arg.BtnType);
			Protocol.Write(packet, arg.NextIndex);
			Protocol.Write(packet, arg.SoundClip);
			Protocol.Write(packet, arg.TextIndex);
				}
	        public static void Read(Packet packet, ref Values arg)
	        {
			Protocol.Read(packet, ref arg.Index);
			Protocol.Read(packet, ref arg.DialogType);
			Protocol.Read(packet, ref arg.NPCIndex);
			Protocol.Read(packet, ref arg.NPCLookIndex);
			Protocol.Read(packet, ref arg.BtnType);
			Protocol.Read(packet, ref arg.NextIndex);
			Protocol.Read(packet, ref arg.SoundClip);
			Protocol.Read(packet, ref arg.TextIndex);
				}
			public class Factory : ProtocolFactory
			{
				static public Factory selfInstance = null;
				static public void Init()
				{
					// The early return keeps registration under "WD_Script" number 0 to a single
					// call.
					if(selfInstance != null) return;
					selfInstance = 
						(Factory)ProtocolBroker.registProtocolFactory("WD_Script", 0, new Factory());
				}
				static public Factory Instance()
				{
					return selfInstance;
				}
				
		        public override string repository_id() { return "TBL.WD_Script.Script"; }
			    public override Protocol Create() { return (Protocol)new Values(); }
			}
			};
		public static List<Values> list = new List<Values>();
		public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
				// The indexer assignment lets a repeated Index replace the earlier map entry,
				// while list keeps every record.
				map[item.Index] = item;
		}

		public static void ExcelLoad(string path, string language)
		{
			int row_count = 0;
			int col_count = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] values = importer.GetSheet("Script", language);
				
				// Previous rows in list are discarded before the sheet is read again.
				list.Clear();
				// Sheet rows 0–3 are skipped; data begins at index 4.
				for (row_count = 4; row_count < values.GetLength(0); ++row_count)
				{
					Values item = new Values();

					// An empty or "EOF" first cell ends the table. A first cell starting with '#'
					// skips only that row.
					if(values[row_count, 0].ToUpper() == "EOF" || values[row_count, 0].Length == 0) break;
					if(values[row_count, 0][0] == '#') continue;

					col_count = 0;
                    // Column 1 is not read; the eight fields come from column 0 and columns 2
                    // through 8.
                    item.Index = System.Convert.ToInt32(values[row_count, 0]);
                    ++col_count;
                    // Convert.ToString returns a string cell unchanged.
                    item.DialogType = System.Convert.ToString(values[row_count, 2]);
                    ++col_count;
                    item.NPCIndex = System.Convert.ToInt32(values[row_count, 3]);
                    ++col_count;
                    // NPCLookIndex must fit a byte (0–255); a larger value makes Convert.ToByte
                    // throw, and the catch wraps that error.
                    item.NPCLookIndex = System.Convert.ToByte(values[row_count, 4]);
                    ++col_count;
                    item.BtnType = System.Convert.ToString(values[row_count, 5]);
                    ++col_count;
                    item.NextIndex = System.Convert.ToInt32(values[row_count, 6]);
                    ++col_count;
                    item.SoundClip = System.Convert.ToString(values[row_count, 7]);
                    ++col_count;
                    item.TextIndex = System.Convert.ToInt32(values[row_count, 8]);
                    ++col_count;

					// Every row is checked against all earlier rows, so the load time grows with
					// the square of the row count. A repeated Index throws, and the catch reports
					// it as a convert failure.
					foreach(Values v in list)
					{
						if(v.Index == item.Index)
						{
							throw new Exception("Script.Index:" + v.Index.ToString() + ") Duplicated!!");
						}
					}	
					Add(item);
				}
			}
            catch (Exception ex)
	        {
		        throw new Exception
					(" convert failure : excel(" + "WD_Script" + ").sheet(" + "Script" + ") row:" + (row_count + 1).ToString() 
					+ " col:" + System.Convert.ToChar(col_count + System.Convert.ToInt32('A'))
					+ "\n" + ex.ToString());
	        }
			importer.Dispose();
		}

	public static void ReadString(Dictionary<string, string> map)
	{
	}

		public static void WriteFile(Stream stream)
		{
			Packet temppacket = new Packet();
			foreach(Values item in list)
			{
				// The shared packet is cleared before each record, so no bytes carry over from the
				// previous one.
				temppacket.clear();
				item.WritePacket(temppacket);
				temppacket.setValidPacket(true);
				stream.Write(temppacket.getPacketBuffer(), 0, temppacket.getPacketSize());
			}
		}
	}
}
