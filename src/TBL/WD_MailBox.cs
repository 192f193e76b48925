/*
 * Converts the MainMailBox reward table between a spreadsheet sheet and the binary file
 * WD_MailBox.bytes. Each row, a MainMailBox.Values, names a gift category plus item, random box,
 * currency amounts, count and buff values, keyed by Index. Loader drives all paths: ExcelLoad
 * parses the sheet into the static list and map, WriteFile packs the list into packets and
 * replaces the output file only when its bytes change, and ReadStream decodes packets back into
 * the same containers. The factory must be registered with ProtocolBroker before decoding, so
 * ReadStream calls Init first. Write and Read list the fields in one fixed order that defines the
 * file layout.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL
{
	namespace WD_MailBox
	{
		public class Loader : ILoader
		{			
			/// <summary>
			/// Clears the containers, then registers the factory; the factory's own guard makes
			/// later calls do nothing there.
			/// </summary>
			public void Init()
			{
				InitContainers();
				
				MainMailBox.Values.Factory.Init();
			}
			
			public void InitContainers()
			{
				MainMailBox.list.Clear();
				MainMailBox.map.Clear();
			}
	
			public void ExcelLoad(string path, string language, string languageType)
			{
				MainMailBox.ExcelLoad(path, language, languageType);
			}
	
			public void ExcelLoad(string path, string language)
			{
				
			}
	
			/// <summary>
			/// Reads key=value lines into a dictionary keyed by the lowercased key and passes it to
			/// MainMailBox.ReadString; lines without '=' are dropped.
			/// </summary>
			public void ReadString(System.IO.Stream stream)
			{
				System.IO.StreamReader reader = new System.IO.StreamReader(stream);
	
				System.Collections.Generic.Dictionary<string, string> dictionaryString = new System.Collections.Generic.Dictionary<string, string>();
				string line = string.Empty;
				
				while( (line = reader.ReadLine()) != null) {
					string[] words = line.Split('=');
					if(2 <= words.Length) {
						if(!dictionaryString.ContainsKey(words[0])) {
							// The value keeps any later '=' characters and has each literal
							// backslash-n replaced by a newline, so "a=1=2" stores "1=2" under
							// "a".
							dictionaryString[words[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace ("\\n", "\n");
						}
					}
				}
				
				MainMailBox.ReadString(dictionaryString);
			}
	
			/// <summary>
			/// When the target exists, it is compared with the temp file by size and then byte by
			/// byte, and copied over only if they differ; a missing target is always created by
			/// copying.
			/// </summary>
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				if(System.IO.File.Exists(fileName) == true) {
					bool equal = true;
					System.IO.BinaryReader readerSrc		= new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
					System.IO.BinaryReader readerTemp	    = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
					
					if(readerSrc.BaseStream.Length != readerTemp.BaseStream.Length) {
						equal = false;
					}
					
					while(equal == true && readerSrc.BaseStream.Length > readerSrc.BaseStream.Position) {
						if(readerSrc.ReadByte() != readerTemp.ReadByte()) {
							equal = false;
							break;
						}
					}
					
					readerSrc.BaseStream.Close();
					readerTemp.BaseStream.Close();
					
					if(equal == false) {
						System.IO.File.Copy(tempFileName, fileName, true);
					}
				} else {
					System.IO.File.Copy(tempFileName, fileName, true);
				}				
			}

			/// <summary>
			/// Writes all rows to a system temp file, closes the stream so the bytes are complete,
			/// then passes it to CheckReplaceFile.
			/// </summary>
			public void WriteFile(string path)
			{
				string tempFileName = System.IO.Path.GetTempFileName();
				System.IO.FileStream streamTemp = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
								
				MainMailBox.WriteFile(streamTemp);
				
				streamTemp.Close();
				
				// path is treated as a folder: "tables" becomes "tables/" whose directory name is
				// "tables", giving "tables/WD_MailBox.bytes".
				CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path+"/")+"/WD_MailBox.bytes");
			}

			public string GetFileName()
			{
				return "WD_MailBox";
			}

			/// <summary>
			/// Feeds 1024-byte chunks into a PacketBuffer, which yields whole packets even when one
			/// spans two chunks, and adds each decoded MainMailBox row.
			/// </summary>
			public void ReadStream(System.IO.Stream stream)
			{
				// Clears old rows and registers the factory the broker uses to create Values
				// objects.
				Init();
				
				byte[] writebyte = new byte[1024];
				Packet packet = new Packet();
				PacketBuffer packetbuffer = new PacketBuffer();
				packetbuffer.Init();
				int n=1;
				
				while( n > 0 ) {
					try { 
						// Zero bytes read means end of stream; the final pass still drains
						// buffered packets, then the loop stops.
						n = stream.Read(writebyte, 0, writebyte.GetLength(0));
						packetbuffer.addBuffer(writebyte, n);
						
						while(packetbuffer.readPacket(ref packet)) {
							Protocol protocol = ProtocolBroker.createProtocol(packet);
							// No protocol for a packet ends draining for this chunk.
							if(protocol == null) break;
								
							// Only MainMailBox packets are stored; others are skipped.
							switch(protocol.repository_id()) {
								case "TBL.WD_MailBox.MainMailBox":
								{
									MainMailBox.Add((MainMailBox.Values)protocol);
								}
								break;
							}
						}
					} catch (System.Exception ex) {
						// The exception is printed and then rethrown.
						System.Console.WriteLine (ex.ToString());
						throw ex;
					}
				}
				stream.Close();
			}
			
			private static Dictionary<string, int> loaderCountMap;
		}

		public class MainMailBox
		{	
			[Serializable]
			public class Values : Protocol
			{
				public Int32 Index = 0;
				public string GiftCategory = string.Empty;
				public Int32 ItemIndex = 0;
				public Int32 RandomBoxIndex = 0;
				public Int32 Gold = 0;
				public Int32 Manastone = 0;
				public Int32 Soul = 0;
				public Int32 Cash = 0;
				/// <summary>
				/// Count is 16-bit, so the sheet value must fit in -32768 to 32767 or
				/// Convert.ToInt16 throws.
				/// </summary>
				public Int16 Count = 0;
				public Int32 Buff = 0;
	
				public override Protocol Create()
				{
					return new Values();
				}
				
				public override string repository_id() 
				{
					return "TBL.WD_MailBox.MainMailBox";
				}
				
				public override void Init()
				{
					Init(this);
				}
				
				public static void Init(Values self)
				{
					self.Index = 0;
					self.GiftCategory = string.Empty;
					self.ItemIndex = 0;
					self.RandomBoxIndex = 0;
					self.Gold = 0;
					self.Manastone = 0;
					self.Soul = 0;
					self.Cash = 0;
					self.Count = 0;
					self.Buff = 0;
				}
				
				public override ProtocolFactory factoryObject() 
				{ 
					return Factory.Instance();
				}
				
				public void CopyFrom(Values arg)
				{
					Index = arg.Index;
					GiftCategory = arg.GiftCategory;
					ItemIndex = arg.ItemIndex;
					RandomBoxIndex = arg.RandomBoxIndex;
					Gold = arg.Gold;
					Manastone = arg.Manastone;
					Soul = arg.Soul;
					Cash = arg.Cash;
					Count = arg.Count;
					Buff = arg.Buff;
				}
				
				/// <summary>
				/// All ten fields are compared with no early exit; true only if every one matches.
				/// </summary>
				public bool Compare(Values arg)
				{
					bool isCopy = true;
					isCopy &= Index == arg.Index;
					isCopy &= GiftCategory == arg.GiftCategory;
					isCopy &= ItemIndex == arg.ItemIndex;
					isCopy &= RandomBoxIndex == arg.RandomBoxIndex;
					isCopy &= Gold == arg.Gold;
					isCopy &= Manastone == arg.Manastone;
					isCopy &= Soul == arg.Soul;
					isCopy &= Cash == arg.Cash;
					isCopy &= Count == arg.Count;
					isCopy &= Buff == arg.Buff;
					return isCopy;
				}
					
				/// <summary>
				/// Writes base protocol data, then the ten fields; Read must follow the same field
				/// order or every later field is misread.
				/// </summary>
				public override void WritePacket(Packet packet)
				{
					Protocol.Write(packet, this);
					Write(packet, this);				
				}
				
				public static void Write(Packet packet, Values arg)
				{
					Protocol.Write(packet, arg.Index);
					Protocol.Write(packet, arg.GiftCategory);
					Protocol.Write(packet, arg.ItemIndex);
					Protocol.Write(packet, arg.RandomBoxIndex);
					Protocol.Write(packet, arg.Gold);
					Protocol.Write(packet, arg.Manastone);
					Protocol.Write(packet, arg.Soul);
					Protocol.Write(packet, arg.Cash);
					Protocol.Write(packet, arg.Count);
					Protocol.Write(packet, arg.Buff);
				}
				
				public override void ReadPacket(Packet packet)
				{
					Values buff = this;
					Read(packet, ref buff);
				}
				
				/// <summary>
				/// Field order mirrors Write exactly, including Count as a 16-bit value.
				/// </summary>
				public static void Read(Packet packet, ref Values arg)
				{
					Protocol.Read(packet, ref arg.Index);
					Protocol.Read(packet, ref arg.GiftCategory);
					Protocol.Read(packet, ref arg.ItemIndex);
					Protocol.Read(packet, ref arg.RandomBoxIndex);
					Protocol.Read(packet, ref arg.Gold);
					Protocol.Read(packet, ref arg.Manastone);
					Protocol.Read(packet, ref arg.Soul);
					Protocol.Read(packet, ref arg.Cash);
					Protocol.Read(packet, ref arg.Count);
					Protocol.Read(packet, ref arg.Buff);
				}
	
				/// <summary>
				/// Singleton factory registered under "WD_MailBox"; Instance returns null until
				/// Init runs.
				/// </summary>
				public class Factory : ProtocolFactory
				{
					public static Factory selfInstance = null;
	
					public static void Init()
					{
						if(selfInstance != null) return;
						selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_MailBox", 0, new Factory());
					}
					
					public static Factory Instance()
					{					
						return selfInstance;
					}			
					public override string repository_id() { return "TBL.WD_MailBox.MainMailBox"; }
					public override Protocol Create() { return new Values(); }
				}
			}
	
			/// <summary>
			/// list keeps sheet order for writing; map looks rows up by Index, a repeated key
			/// replacing the earlier entry.
			/// </summary>
			public static List<Values> list = new List<Values>();
			public static Dictionary<int , Values> map = new Dictionary<int , Values>();
			
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.Index] = item;
			}
			
			/// <summary>
			/// Parses the "MainMailBox" sheet into Values rows, rejecting repeated Index values and
			/// wrapping any error with the sheet position.
			/// </summary>
			public static void ExcelLoad(string path, string language, string languageType)
			{
				int rows = 0;
	            int cols = 0;

				ExcelImporter excel = new ExcelImporter();
	            try
	            {
					excel.Open(path);
					string[,] sheet = excel.GetSheet("MainMailBox", language);
					
					list.Clear();
					
					// Row indices 0 to 3 are headers; data starts at 4.
					for (rows = 4; rows < sheet.GetLength(0); rows++)
					{
						Values config = new Values();
						
						// "EOF" in any letter case or an empty first cell ends parsing; a first
						// cell beginning with '#' marks a skipped row.
						if (sheet[rows, 0].ToUpper() == "EOF" || sheet[rows, 0].Length == 0) { break; }
						if (sheet[rows, 0][0] == '#') { continue; }

						// Column 1 is not read; fields map to columns 2 through 10, and a
						// non-numeric cell in any number column throws a FormatException.
						config.Index = Convert.ToInt32(sheet[rows, 0]);	cols++;
						config.GiftCategory = Convert.ToString(sheet[rows, 2]);	cols++;
						config.ItemIndex = Convert.ToInt32(sheet[rows, 3]);	cols++;
						config.RandomBoxIndex = Convert.ToInt32(sheet[rows, 4]);	cols++;
						config.Gold = Convert.ToInt32(sheet[rows, 5]);	cols++;
						config.Manastone = Convert.ToInt32(sheet[rows, 6]);	cols++;
						config.Soul = Convert.ToInt32(sheet[rows, 7]);	cols++;
						config.Cash = Convert.ToInt32(sheet[rows, 8]);	cols++;
						config.Count = Convert.ToInt16(sheet[rows, 9]);	cols++;
						config.Buff = Convert.ToInt32(sheet[rows, 10]);	cols++;
				
						// Compares with every row already loaded, so a duplicate Index throws and
						// is reported through the catch below.
						foreach(var item in list)
						{
							if (item.Index == config.Index)
							{
								throw new System.Exception("MainMailBox.Index:" + item.Index.ToString() + ") Duplicated!!");
							}
						}
						Add(config);
					}
				}
				catch (Exception e)
				{
					// Reports rows + 1 as the 1-based row, so index 4 appears as row 5, and turns
					// cols into a letter with 0 as 'A'.
					throw new Exception(" convert failure : excel(" + "WD_MailBox" + ").sheet(" + "MainMailBox" + ") row:" + (rows + 1) + " col:" + Convert.ToChar((cols + 65)) + "\n" + e.ToString());
				}
				excel.Dispose();
			}
	
			public static void ReadString(Dictionary<string , string> map)
			{
			}
	
			/// <summary>
			/// Emits one packet per row in list order, clearing the reused encoder before each row.
			/// </summary>
			public static void WriteFile(System.IO.Stream stream)
			{
				Packet packetEncoder = new Packet();
				
				foreach(var item in list)
				{
					packetEncoder.clear();
					
					item.WritePacket(packetEncoder);
					
					packetEncoder.setValidPacket(true);
					
					stream.Write(packetEncoder.getPacketBuffer(), 0, packetEncoder.getPacketSize());
				}
			}
			
	   }
	}
}
