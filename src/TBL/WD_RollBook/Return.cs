/*
 * Holds the Return sheet of the same workbook as Values records with the same four-field layout.
 * ExcelLoad converts sheet rows and passes them through Add into the static list and map.
 * WriteFile then serializes the list as consecutive packets, in list order. The nested Factory
 * lets ProtocolBroker rebuild these records from packets. Factory.Init must be called before
 * factoryObject, which otherwise returns null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_RollBook 
{
	public class Return
	{
		[Serializable]
		public class Values : Protocol
		{
			/// <summary>
			/// AutoIndex keys the map and is checked for duplicates during ExcelLoad.
			/// </summary>
			public Int32 AutoIndex;
			public Int16 GiftCategory;
			public Int32 RollBook_Return_MailBoxIndex;
			public Byte AddIconEffect;
		
			public override Protocol Create() { return (Protocol)new Values(); }
			public override string repository_id() { return "TBL.WD_RollBook.Return"; }
			public override void Init() { Init(this); }
	        public static void Init(Values self)
			{
					self.AutoIndex = (Int32)0;
                    self.GiftCategory = (Int16)0;
                    self.RollBook_Return_MailBoxIndex = (Int32)0;
                    self.AddIconEffect = (Byte)0;
			}
            public override ProtocolFactory factoryObject() { return Return.Values.Factory.Instance(); }
	        public void CopyFrom(Values arg)
	        {
					this.AutoIndex = arg.AutoIndex;
					this.GiftCategory = arg.GiftCategory;
					this.RollBook_Return_MailBoxIndex = arg.RollBook_Return_MailBoxIndex;
					this.AddIconEffect = arg.AddIconEffect;
			}
			public Boolean Compare(Values arg)
			{
				Boolean ret = true;
				ret &= this.AutoIndex == arg.AutoIndex;
				ret &= this.GiftCategory == arg.GiftCategory;
				ret &= this.RollBook_Return_MailBoxIndex == arg.RollBook_Return_MailBoxIndex;
				ret &= this.AddIconEffect == arg.AddIconEffect;
				return ret;
			}
			
			/// <summary>
			/// The base Protocol data goes first, then the fields in the same order that Read
			/// consumes them. Reordering either method breaks decoding of every record after the
			/// change.
			/// </summary>
			public override void WritePacket(Packet packet)
			{
				Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet)
			{
				// A local copy of the reference is passed to Read by ref, so the packet's values
				// land directly in this instance.
				Values tempvalue = this;
				Read(packet, ref tempvalue);
			}
	        public static void Write(Packet packet, Values arg)
	        {
			Protocol.Write(packet, arg.AutoIndex);
			Protocol.Write(packet, arg.GiftCategory);
			Protocol.Write(packet, arg.RollBook_Return_MailBoxIndex);
			Protocol.Write(packet, arg.AddIconEffect);
				}
	        public static void Read(Packet packet, ref Values arg)
	        {
			Protocol.Read(packet, ref arg.AutoIndex);
			Protocol.Read(packet, ref arg.GiftCategory);
			Protocol.Read(packet, ref arg.RollBook_Return_MailBoxIndex);
			Protocol.Read(packet, ref arg.AddIconEffect);
				}
			public class Factory : ProtocolFactory
			{
				static public Factory selfInstance = null;
				static public void Init()
				{
					// Guard makes Init idempotent: the factory is registered under "WD_RollBook"
					// number 1 only once, next to New's number 2.
					if(selfInstance != null) return;
					selfInstance = 
						(Factory)ProtocolBroker.registProtocolFactory("WD_RollBook", 1, new Factory());
				}
				static public Factory Instance()
				{
					return selfInstance;
				}
				
		        public override string repository_id() { return "TBL.WD_RollBook.Return"; }
			    public override Protocol Create() { return (Protocol)new Values(); }
			}
			};
		public static List<Values> list = new List<Values>();
		public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();

		public static void Add(Values item)
		{
			list.Add(item);
				// The map indexer overwrites on a repeated key, so map holds the last record with
				// a given AutoIndex while list holds every record.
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
				string[,] values = importer.GetSheet("Return", language);
				
				// The list is cleared so that a reload does not append to rows from a previous
				// load.
				list.Clear();
				// Row index 4, the fifth row of the sheet, is the first data row.
				for (row_count = 4; row_count < values.GetLength(0); ++row_count)
				{
					Values item = new Values();

					// Loading stops at the first empty or "EOF" (case-insensitive) first cell.
					// Rows starting with '#' are skipped and loading continues.
					if(values[row_count, 0].ToUpper() == "EOF" || values[row_count, 0].Length == 0) break;
					if(values[row_count, 0][0] == '#') continue;

					col_count = 0;
                    item.AutoIndex = System.Convert.ToInt32(values[row_count, 0]);
                    ++col_count;
                    // Column index 1 is skipped; the data is taken from columns 0, 2, 3 and 4.
                    item.GiftCategory = System.Convert.ToInt16(values[row_count, 2]);
                    ++col_count;
                    item.RollBook_Return_MailBoxIndex = System.Convert.ToInt32(values[row_count, 3]);
                    ++col_count;
                    // A value outside the byte range, for example "256", makes Convert.ToByte
                    // throw. That error is reported through the catch block.
                    item.AddIconEffect = System.Convert.ToByte(values[row_count, 4]);
                    ++col_count;

					// Each new row is compared with every earlier row. A matching AutoIndex
					// throws, and the catch wraps it with the row position.
					foreach(Values v in list)
					{
						if(v.AutoIndex == item.AutoIndex)
						{
							throw new Exception("Return.AutoIndex:" + v.AutoIndex.ToString() + ") Duplicated!!");
						}
					}	
					Add(item);
				}
			}
            catch (Exception ex)
	        {
		        throw new Exception
					(" convert failure : excel(" + "WD_RollBook" + ").sheet(" + "Return" + ") row:" + (row_count + 1).ToString() 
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
				// The single packet is cleared and refilled for each record, then marked valid so
				// that its buffer and size can be written to the stream.
				temppacket.clear();
				item.WritePacket(temppacket);
				temppacket.setValidPacket(true);
				stream.Write(temppacket.getPacketBuffer(), 0, temppacket.getPacketSize());
			}
		}
	}
}
