/*
 * Converts the LoadingImage table between a spreadsheet sheet and a packed binary file, and holds
 * its rows in memory for lookup. Loader is the entry point: ExcelLoad fills the shared list and
 * map from the sheet, WriteFile serializes the list into WD_LoadingImage.bytes, and ReadStream
 * rebuilds the same containers from those bytes. Each row is a LoadingImage.Values protocol object
 * that writes and reads its fields in one fixed order. ReadStream needs the Factory to be
 * registered with ProtocolBroker before packets can become Values objects, which is why it calls
 * Init first. All loaders share the static list and map, so a load replaces whatever an earlier
 * load left there.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL
{
	namespace WD_LoadingImage
	{
		public class Loader : ILoader
		{			
			/// <summary>
			/// Clears the containers first so a reload starts from empty, then registers the
			/// factory; the factory guard makes repeated calls register it only once.
			/// </summary>
			public void Init()
			{
				InitContainers();
				
				LoadingImage.Values.Factory.Init();
			}
			
			public void InitContainers()
			{
				LoadingImage.list.Clear();
				LoadingImage.map.Clear();
			}
	
			public void ExcelLoad(string path, string language, string languageType)
			{
				LoadingImage.ExcelLoad(path, language, languageType);
			}
	
			public void ExcelLoad(string path, string language)
			{
				
			}
	
			/// <summary>
			/// Parses key=value lines into a dictionary with lowercased keys and hands it to
			/// LoadingImage.ReadString; lines without an '=' are skipped.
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
							// The value is everything after the first '=', with each literal
							// backslash-n pair turned into a real newline; for example
							// "title=a=b\n" becomes key "title" and value "a=b" followed by a
							// newline.
							dictionaryString[words[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace ("\\n", "\n");
						}
					}
				}
				
				LoadingImage.ReadString(dictionaryString);
			}
	
			/// <summary>
			/// Copies the temp file over the target only when the target is missing or differs, so
			/// an unchanged table leaves the existing file untouched.
			/// </summary>
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				if(System.IO.File.Exists(fileName) == true) {
					bool equal = true;
					System.IO.BinaryReader readerSrc		= new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
					System.IO.BinaryReader readerTemp	    = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
					
					// A length mismatch settles the result at once, so the byte loop below only
					// runs for files of equal size.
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
			/// Writes every record to a fresh temp file, closes it so its bytes are flushed, then
			/// lets CheckReplaceFile decide whether to replace the real file.
			/// </summary>
			public void WriteFile(string path)
			{
				string tempFileName = System.IO.Path.GetTempFileName();
				System.IO.FileStream streamTemp = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
								
				LoadingImage.WriteFile(streamTemp);
				
				streamTemp.Close();
				
				// Appending "/" makes GetDirectoryName return the path itself, so "out" yields
				// "out/WD_LoadingImage.bytes"; the argument is treated as a folder.
				CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path+"/")+"/WD_LoadingImage.bytes");
			}

			public string GetFileName()
			{
				return "WD_LoadingImage";
			}

			/// <summary>
			/// Reads the stream in 1024-byte chunks, lets PacketBuffer assemble complete packets
			/// across chunk boundaries, and adds each decoded row to the shared containers.
			/// </summary>
			public void ReadStream(System.IO.Stream stream)
			{
				// Init must run first: it empties the containers and registers the factory that
				// ProtocolBroker.createProtocol relies on.
				Init();
				
				byte[] writebyte = new byte[1024];
				Packet packet = new Packet();
				PacketBuffer packetbuffer = new PacketBuffer();
				packetbuffer.Init();
				int n=1;
				
				while( n > 0 ) {
					try { 
						// A read of 0 bytes marks the end of the stream; that pass still drains
						// the buffer and then ends the outer loop.
						n = stream.Read(writebyte, 0, writebyte.GetLength(0));
						packetbuffer.addBuffer(writebyte, n);
						
						while(packetbuffer.readPacket(ref packet)) {
							Protocol protocol = ProtocolBroker.createProtocol(packet);
							// A packet that yields no protocol stops draining packets for the
							// current chunk.
							if(protocol == null) break;
								
							// Packets with any other repository id are ignored.
							switch(protocol.repository_id()) {
								case "TBL.WD_LoadingImage.LoadingImage":
								{
									LoadingImage.Add((LoadingImage.Values)protocol);
								}
								break;
							}
						}
					} catch (System.Exception ex) {
						// Errors are printed to the console before being rethrown, so the caller
						// still sees the failure.
						System.Console.WriteLine (ex.ToString());
						throw ex;
					}
				}
				stream.Close();
			}
			
			private static Dictionary<string, int> loaderCountMap;
		}

		public class LoadingImage
		{	
			[Serializable]
			public class Values : Protocol
			{
				public Int32 AutoIndex = 0;
				public string Type = string.Empty;
				public string AtlasName = string.Empty;
				public string SpriteName = string.Empty;
				public Int32 GroupIndex = 0;
	
				public override Protocol Create()
				{
					return new Values();
				}
				
				public override string repository_id() 
				{
					return "TBL.WD_LoadingImage.LoadingImage";
				}
				
				public override void Init()
				{
					Init(this);
				}
				
				public static void Init(Values self)
				{
					self.AutoIndex = 0;
					self.Type = string.Empty;
					self.AtlasName = string.Empty;
					self.SpriteName = string.Empty;
					self.GroupIndex = 0;
				}
				
				public override ProtocolFactory factoryObject() 
				{ 
					return Factory.Instance();
				}
				
				public void CopyFrom(Values arg)
				{
					AutoIndex = arg.AutoIndex;
					Type = arg.Type;
					AtlasName = arg.AtlasName;
					SpriteName = arg.SpriteName;
					GroupIndex = arg.GroupIndex;
				}
				
				/// <summary>
				/// Every field is compared with no early exit; true only when all five match.
				/// </summary>
				public bool Compare(Values arg)
				{
					bool isCopy = true;
					isCopy &= AutoIndex == arg.AutoIndex;
					isCopy &= Type == arg.Type;
					isCopy &= AtlasName == arg.AtlasName;
					isCopy &= SpriteName == arg.SpriteName;
					isCopy &= GroupIndex == arg.GroupIndex;
					return isCopy;
				}
					
				/// <summary>
				/// Writes the base protocol data first and then the fields; Read must consume the
				/// fields in exactly the same order.
				/// </summary>
				public override void WritePacket(Packet packet)
				{
					Protocol.Write(packet, this);
					Write(packet, this);				
				}
				
				public static void Write(Packet packet, Values arg)
				{
					Protocol.Write(packet, arg.AutoIndex);
					Protocol.Write(packet, arg.Type);
					Protocol.Write(packet, arg.AtlasName);
					Protocol.Write(packet, arg.SpriteName);
					Protocol.Write(packet, arg.GroupIndex);
				}
				
				public override void ReadPacket(Packet packet)
				{
					Values buff = this;
					Read(packet, ref buff);
				}
				
				public static void Read(Packet packet, ref Values arg)
				{
					Protocol.Read(packet, ref arg.AutoIndex);
					Protocol.Read(packet, ref arg.Type);
					Protocol.Read(packet, ref arg.AtlasName);
					Protocol.Read(packet, ref arg.SpriteName);
					Protocol.Read(packet, ref arg.GroupIndex);
				}
	
				/// <summary>
				/// Process-wide singleton; Instance returns null until Init has run.
				/// </summary>
				public class Factory : ProtocolFactory
				{
					public static Factory selfInstance = null;
	
					public static void Init()
					{
						if(selfInstance != null) return;
						selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_LoadingImage", 0, new Factory());
					}
					
					public static Factory Instance()
					{					
						return selfInstance;
					}			
					public override string repository_id() { return "TBL.WD_LoadingImage.LoadingImage"; }
					public override Protocol Create() { return new Values(); }
				}
			}
	
			/// <summary>
			/// Shared static storage: list keeps file order for writing, map gives lookup by
			/// AutoIndex.
			/// </summary>
			public static List<Values> list = new List<Values>();
			public static Dictionary<int , Values> map = new Dictionary<int , Values>();
			
			/// <summary>
			/// The map entry for an AutoIndex is overwritten by any later item with the same key,
			/// while the list keeps both.
			/// </summary>
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.AutoIndex] = item;
			}
			
			/// <summary>
			/// Reads the "LoadingImage" sheet row by row into Values objects, rejecting duplicate
			/// AutoIndex values; any failure is rethrown with the spreadsheet position.
			/// </summary>
			public static void ExcelLoad(string path, string language, string languageType)
			{
				int rows = 0;
	            int cols = 0;

				ExcelImporter excel = new ExcelImporter();
	            try
	            {
					excel.Open(path);
					string[,] sheet = excel.GetSheet("LoadingImage", language);
					
					list.Clear();
					
					// Data starts at row index 4, the first four rows being headers.
					for (rows = 4; rows < sheet.GetLength(0); rows++)
					{
						Values config = new Values();
						
						// "EOF" in any case or an empty first cell ends the table; a row whose
						// first cell starts with '#' is skipped as a comment.
						if (sheet[rows, 0].ToUpper() == "EOF" || sheet[rows, 0].Length == 0) { break; }
						if (sheet[rows, 0][0] == '#') { continue; }

						// Column 1 is never read; the remaining fields come from columns 2 to 5.
						config.AutoIndex = Convert.ToInt32(sheet[rows, 0]);	cols++;
						config.Type = Convert.ToString(sheet[rows, 2]);	cols++;
						config.AtlasName = Convert.ToString(sheet[rows, 3]);	cols++;
						config.SpriteName = Convert.ToString(sheet[rows, 4]);	cols++;
						config.GroupIndex = Convert.ToInt32(sheet[rows, 5]);	cols++;
				
						foreach(var item in list)
						{
							if (item.AutoIndex == config.AutoIndex)
							{
								throw new System.Exception("LoadingImage.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
							}
						}
						Add(config);
					}
				}
				catch (Exception e)
				{
					// rows + 1 gives the 1-based spreadsheet row, so index 4 is reported as row 5;
					// cols + 65 turns the counter into a column letter, 0 giving 'A'.
					throw new Exception(" convert failure : excel(" + "WD_LoadingImage" + ").sheet(" + "LoadingImage" + ") row:" + (rows + 1) + " col:" + Convert.ToChar((cols + 65)) + "\n" + e.ToString());
				}
				excel.Dispose();
			}
	
			public static void ReadString(Dictionary<string , string> map)
			{
			}
	
			/// <summary>
			/// Each record becomes its own packet; the encoder is cleared before every item so no
			/// earlier row's bytes leak into the next.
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
