/*
 * Converts the login string table, index-to-text pairs, between a spreadsheet sheet and the binary
 * file WD_LoginString.bytes, keeping its rows in static containers on Base. Loader drives every
 * path: ExcelLoad picks one language column per row, WriteFile packs the rows through
 * Base.WriteFile, and ReadStream decodes packets back into Base.Values. Decoding depends on
 * Base.Values.Factory being registered with ProtocolBroker, which Init does before reading. Field
 * order in Write and Read defines the file layout, so the two must change together.
 */
using System;
using System.Collections.Generic;
using ReaL;

namespace TBL
{
	namespace WD_LoginString
	{
		public class Loader : ILoader
		{			
			/// <summary>
			/// Empties the containers before registering the factory once; later calls skip the
			/// registration.
			/// </summary>
			public void Init()
			{
				InitContainers();
				
				Base.Values.Factory.Init();
			}
			
			public void InitContainers()
			{
				Base.list.Clear();
				Base.map.Clear();
			}
	
			public void ExcelLoad(string path, string language, string languageType)
			{
				Base.ExcelLoad(path, language, languageType);
			}
	
			public void ExcelLoad(string path, string language)
			{
				
			}
	
			/// <summary>
			/// Builds a lowercase-key dictionary from key=value lines, ignoring lines without '=',
			/// and passes it to Base.ReadString.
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
							// Only the first '=' splits the line; for example "k=x=y" gives key
							// "k" and value "x=y", and a literal backslash-n becomes a newline.
							dictionaryString[words[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace ("\\n", "\n");
						}
					}
				}
				
				Base.ReadString(dictionaryString);
			}
	
			/// <summary>
			/// Byte-compares the new temp file with the target and overwrites the target only when
			/// it is absent or different.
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
					
					// Runs only when the sizes match, stopping at the first differing byte.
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
			/// Serializes all rows to a temp file, closes it, then hands it to CheckReplaceFile,
			/// which writes to the folder given by path.
			/// </summary>
			public void WriteFile(string path)
			{
				string tempFileName = System.IO.Path.GetTempFileName();
				System.IO.FileStream streamTemp = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
								
				Base.WriteFile(streamTemp);
				
				streamTemp.Close();
				
				// The added "/" makes GetDirectoryName return path itself, so "data" becomes
				// "data/WD_LoginString.bytes".
				CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path+"/")+"/WD_LoginString.bytes");
			}

			public string GetFileName()
			{
				return "WD_LoginString";
			}

			/// <summary>
			/// Pulls 1024-byte chunks into a PacketBuffer and turns each complete packet into a
			/// Base.Values row; the loop ends after a zero-byte read.
			/// </summary>
			public void ReadStream(System.IO.Stream stream)
			{
				// Needed first so stale rows are cleared and the broker can create Base.Values
				// objects.
				Init();
				
				byte[] writebyte = new byte[1024];
				Packet packet = new Packet();
				PacketBuffer packetbuffer = new PacketBuffer();
				packetbuffer.Init();
				int n=1;
				
				while( n > 0 ) {
					try { 
						n = stream.Read(writebyte, 0, writebyte.GetLength(0));
						packetbuffer.addBuffer(writebyte, n);
						
						while(packetbuffer.readPacket(ref packet)) {
							Protocol protocol = ProtocolBroker.createProtocol(packet);
							// A packet the broker cannot turn into a protocol ends packet draining
							// for this chunk.
							if(protocol == null) break;
								
							switch(protocol.repository_id()) {
								case "TBL.WD_LoginString.Base":
								{
									Base.Add((Base.Values)protocol);
								}
								break;
							}
						}
					} catch (System.Exception ex) {
						// Logged, then rethrown to the caller.
						System.Console.WriteLine (ex.ToString());
						throw ex;
					}
				}
				stream.Close();
			}
			
			private static Dictionary<string, int> loaderCountMap;
		}

		public class Base
		{	
			[Serializable]
			public class Values : Protocol
			{
				public Int32 Index = 0;
				public string Name = string.Empty;
	
				public override Protocol Create()
				{
					return new Values();
				}
				
				public override string repository_id() 
				{
					return "TBL.WD_LoginString.Base";
				}
				
				public override void Init()
				{
					Init(this);
				}
				
				public static void Init(Values self)
				{
					self.Index = 0;
					self.Name = string.Empty;
				}
				
				public override ProtocolFactory factoryObject() 
				{ 
					return Factory.Instance();
				}
				
				public void CopyFrom(Values arg)
				{
					Index = arg.Index;
					Name = arg.Name;
				}
				
				/// <summary>
				/// Both fields are always evaluated; the result is true only when Index and Name
				/// match.
				/// </summary>
				public bool Compare(Values arg)
				{
					bool isCopy = true;
					isCopy &= Index == arg.Index;
					isCopy &= Name == arg.Name;
					return isCopy;
				}
					
				/// <summary>
				/// Base protocol data comes first, then Index and Name in the order Read expects.
				/// </summary>
				public override void WritePacket(Packet packet)
				{
					Protocol.Write(packet, this);
					Write(packet, this);				
				}
				
				public static void Write(Packet packet, Values arg)
				{
					Protocol.Write(packet, arg.Index);
					Protocol.Write(packet, arg.Name);
				}
				
				public override void ReadPacket(Packet packet)
				{
					Values buff = this;
					Read(packet, ref buff);
				}
				
				public static void Read(Packet packet, ref Values arg)
				{
					Protocol.Read(packet, ref arg.Index);
					Protocol.Read(packet, ref arg.Name);
				}
	
				/// <summary>
				/// Single shared factory registered under "WD_LoginString"; Instance is null before
				/// Init.
				/// </summary>
				public class Factory : ProtocolFactory
				{
					public static Factory selfInstance = null;
	
					public static void Init()
					{
						if(selfInstance != null) return;
						selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_LoginString", 0, new Factory());
					}
					
					public static Factory Instance()
					{					
						return selfInstance;
					}			
					public override string repository_id() { return "TBL.WD_LoginString.Base"; }
					public override Protocol Create() { return new Values(); }
				}
			}
	
			/// <summary>
			/// list holds rows in sheet order for writing; map finds a row by Index, with a later
			/// duplicate key replacing the earlier entry.
			/// </summary>
			public static List<Values> list = new List<Values>();
			public static Dictionary<int , Values> map = new Dictionary<int , Values>();
			
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.Index] = item;
			}
			
			/// <summary>
			/// Loads the "Base" sheet, taking Name from the column chosen by languageType, and
			/// fails on a repeated Index with a message giving row and column.
			/// </summary>
			public static void ExcelLoad(string path, string language, string languageType)
			{
				int rows = 0;
	            int cols = 0;

				ExcelImporter excel = new ExcelImporter();
	            try
	            {
					excel.Open(path);
					string[,] sheet = excel.GetSheet("Base", language);
					
					list.Clear();
					
					// Rows before index 4 are headers.
					for (rows = 4; rows < sheet.GetLength(0); rows++)
					{
						Values config = new Values();
						
						// "EOF" or an empty first cell ends the table, and a row whose first cell
						// starts with '#' is skipped.
						if (sheet[rows, 0].ToUpper() == "EOF" || sheet[rows, 0].Length == 0) { break; }
						if (sheet[rows, 0][0] == '#') { continue; }

						config.Index = Convert.ToInt32(sheet[rows, 0]);	cols++;
						// languageType selects the text column: KOR reads 2, ENG 3, THA 4, PER 5,
						// ARB 6; any other value leaves Name empty.
						if(languageType == "KOR") { config.Name = Convert.ToString(sheet[rows, 2]);	cols++; }
						else if(languageType == "ENG") { config.Name = Convert.ToString(sheet[rows, 3]);	cols++; }
						else if(languageType == "THA") { config.Name = Convert.ToString(sheet[rows, 4]);	cols++; }
						else if(languageType == "PER") { config.Name = Convert.ToString(sheet[rows, 5]);	cols++; }
						else if(languageType == "ARB") { config.Name = Convert.ToString(sheet[rows, 6]);	cols++; }
				
						// Linear scan of the rows loaded so far, so a repeat Index throws and is
						// reported through the catch below.
						foreach(var item in list)
						{
							if (item.Index == config.Index)
							{
								throw new System.Exception("Base.Index:" + item.Index.ToString() + ") Duplicated!!");
							}
						}
						Add(config);
					}
				}
				catch (Exception e)
				{
					// The row is reported 1-based, so index 4 shows as row 5, and cols + 65 maps
					// the counter to a letter starting at 'A'.
					throw new Exception(" convert failure : excel(" + "WD_LoginString" + ").sheet(" + "Base" + ") row:" + (rows + 1) + " col:" + Convert.ToChar((cols + 65)) + "\n" + e.ToString());
				}
				excel.Dispose();
			}
	
			public static void ReadString(Dictionary<string , string> map)
			{
			}
	
			/// <summary>
			/// Writes one packet per row in list order, resetting the shared encoder before each
			/// row.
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
