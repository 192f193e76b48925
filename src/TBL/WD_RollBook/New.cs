/*
 * Holds the rows of one sheet as Values records. ExcelLoad parses spreadsheet rows into Values and
 * feeds them through Add into the shared static list and map. WriteFile then writes each list
 * entry as one packet, in list order. Values are rebuilt from packets through the nested Factory.
 * Factory.Init has to run first, because factoryObject returns whatever Instance holds, and that
 * stays null until Init has registered it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_RollBook 
{
	public class New
	{
		[Serializable]
		public class Values : Protocol
		{
			/// <summary>
			/// Key for map in Add and for the duplicate check in ExcelLoad.
			/// </summary>
			public Int32 AutoIndex;
			public Int16 GiftCategory;
			public Int32 RollBook_Mail_DropBoxIndex;
			public Byte AddIconEffect;
		
			public override Protocol Create() { return (Protocol)new Values(); }
			public override string repository_id() { return "TBL.WD_RollBook.New"; }
			public override void Init() { Init(this); }
	        public static void Init(Values self)
			{
					self.AutoIndex = (Int32)0;
                    self.GiftCategory = (Int16)0;
                    self.RollBook_Mail_DropBoxIndex = (Int32)0;
                    self.AddIconEffect = (Byte)0;
			}
            public override ProtocolFactory factoryObject() { return New.Values.Factory.Instance(); }
	        public void CopyFrom(Values arg)
	        {
					this.AutoIndex = arg.AutoIndex;
					this.GiftCategory = arg.GiftCategory;
					this.RollBook_Mail_DropBoxIndex = arg.RollBook_Mail_DropBoxIndex;
					this.AddIconEffect = arg.AddIconEffect;
			}
			public Boolean Compare(Values arg)
			{
				Boolean ret = true;
				ret &= this.AutoIndex == arg.AutoIndex;
				ret &= this.GiftCategory == arg.GiftCategory;
				ret &= this.RollBook_Mail_DropBoxIndex == arg.RollBook_Mail_DropBoxIndex;
				ret &= this.AddIconEffect == arg.AddIconEffect;
				return ret;
			}
			
			/// <summary>
			/// Writes the base Protocol part for this record, then the four fields. Read must take
			/// the fields in exactly this order and with these widths, or every later field is
			/// misread.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet)
			{
				// Read takes its target by ref, so a local that refers to this object is passed,
				// and the fields are filled in place on this same instance.
				Values tempvalue = this;
				Read(packet, ref tempvalue);
			}
	        public static void Write(Packet packet, Values arg)
	        {
			Protocol.Write(packet, arg.AutoIndex);
			Protocol.Write(packet, arg.GiftCategory);
			Protocol.Write(packet, arg.RollBook_Mail_DropBoxIndex);
			Protocol.Write(packet, arg.AddIconEffect);
				}
	        public static void Read(Packet packet, ref Values arg)
	        {
			Protocol.Read(packet, ref arg.AutoIndex);
			Protocol.Read(packet, ref arg.GiftCategory);
			Protocol.Read(packet, ref arg.RollBook_Mail_DropBoxIndex);
			Protocol.Read(packet, ref arg.AddIconEffect);
				}
			public class Factory : ProtocolFactory
			{
				static public Factory selfInstance = null;
				static public void Init()
				{
					// Repeated calls return early, so registration with ProtocolBroker under
					// "WD_RollBook" number 2 happens once. Return uses number 1 in the same group.
					if(selfInstance != null) return;
					selfInstance = 
						(Factory)ProtocolBroker.registProtocolFactory("WD_RollBook", 2, new Factory());
				}
				static public Factory Instance()
				{
					return selfInstance;
				}
				
		        public override string repository_id() { return "TBL.WD_RollBook.New"; }
			    public override Protocol Create() { return (Protocol)new Values(); }
			}
			};
		public static List<Values> list = new List<Values>();
		public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
				// Uses the indexer rather than map.Add, so a repeated AutoIndex replaces the
				// earlier map entry while list keeps both records.
				map[item.AutoIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row_count = 0;
			int col_count = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open(path);
				string[,] values = importer.GetSheet("New", language);
				
				// Only list is emptied here before the new rows are appended.
				list.Clear();
				// Data starts at the fifth sheet row (index 4); the rows above it are never read.
				for (row_count = 4; row_count < values.GetLength(0); ++row_count)
				{
					Values item = new Values();

					// A first cell of "EOF" in any letter case, or an empty one, ends the table. A
					// leading '#' skips just that row.
					if(values[row_count, 0].ToUpper() == "EOF" || values[row_count, 0].Length == 0) break;
					if(values[row_count, 0][0] == '#') continue;

					col_count = 0;
                    item.AutoIndex = System.Convert.ToInt32(values[row_count, 0]);
                    ++col_count;
                    // Column 1 is never read; the fields come from columns 0, 2, 3 and 4.
                    item.GiftCategory = System.Convert.ToInt16(values[row_count, 2]);
                    ++col_count;
                    item.RollBook_Mail_DropBoxIndex = System.Convert.ToInt32(values[row_count, 3]);
                    ++col_count;
                    // Convert.ToByte throws for values outside 0–255, such as "300". The catch
                    // below rewraps that error with the row and column.
                    item.AddIconEffect = System.Convert.ToByte(values[row_count, 4]);
                    ++col_count;

					// Each row scans every row added before it; a repeated AutoIndex throws, and
					// the catch reports it as a convert failure.
					foreach(Values v in list)
					{
						if(v.AutoIndex == item.AutoIndex)
						{
							throw new Exception("New.AutoIndex:" + v.AutoIndex.ToString() + ") Duplicated!!");
						}
					}	
					Add(item);
				}
			}
            catch (Exception ex)
	        {
		        throw new Exception
					(" convert failure : excel(" + "WD_RollBook" + ").sheet(" + "New" + ") row:" + (row_count + 1).ToString() 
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
				// One Packet is reused for every record, so it is cleared first. The records end
				// up in the stream as separate packets, back to back.
				temppacket.clear();
				item.WritePacket(temppacket);
				temppacket.setValidPacket(true);
				stream.Write(temppacket.getPacketBuffer(), 0, temppacket.getPacketSize());
			}
		}
	}
}
