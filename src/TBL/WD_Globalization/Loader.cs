/*
 * Moves two localization tables between a spreadsheet, in-memory containers and one binary file.
 * Loader is the entry point: Init clears every table's list and map and registers each table's
 * packet factory with the broker, and ExcelLoad fills the tables from sheets. WriteFile packs all
 * rows, LanguagePackBase first, into a temporary file and copies it over the output only when the
 * output is missing or differs. ReadStream decodes that file back into the containers, dispatching
 * each packet by its repository id. Each table class pairs a static list, kept in insertion order,
 * with a map keyed by its first column.
 */
using System.Collections.Generic;
using System;
using System.IO;

namespace TBL.WD_Globalization
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		
		
		#region ILoader implementation
		
		/// <summary>
		/// Can be called repeatedly: the containers are cleared each time, while each Factory.Init
		/// registers only on its first call.
		/// </summary>
		public void Init()
		{
			InitContainers();
			LanguagePackBase.Values.Factory.Init();
			SoundPackBase.Values.Factory.Init();
		}

		public void InitContainers()
		{
			LanguagePackBase.list.Clear();
			LanguagePackBase.map.Clear();
			SoundPackBase.list.Clear();
			SoundPackBase.map.Clear();
		}
		
		public void ExcelLoad(string path, string language, string languageType)
		{
			LanguagePackBase.ExcelLoad(path, language, languageType);
			SoundPackBase.ExcelLoad(path, language, languageType);
		}
		public void ExcelLoad(string path, string language)
		{
		}
		
		/// <summary>
		/// Builds a lowercase-keyed map from lines of the form key=value. The key is the text
		/// before the first '=' and the value is everything after it, with each literal backslash-n
		/// turned into a newline. For example, a=b=c gives key a and value b=c, and Title=One\nTwo
		/// gives key title with a two-line value. Lines without any '=' are skipped.
		/// </summary>
		public void ReadString(Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string, string>();
			
			string readString = string.Empty;
			while( ( readString = reader.ReadLine() ) != null )
			{
				string[] wordList = readString.Split('=');
				if(wordList.Length >= 2 && !map.ContainsKey(wordList[0]))
					map[wordList[0].ToLower()] = readString.Substring(readString.IndexOf('=')+1).Replace("\\n", "\n");
			}
			
			LanguagePackBase.ReadString(map);
			SoundPackBase.ReadString(map);
		}
		
		
		/// <summary>
		/// Overwrites fileName with tempFileName only when the target is missing or its bytes
		/// differ, so an unchanged output file is left untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				// isDiff stays true only while the two files match. A length mismatch clears it
				// before the byte loop starts, and the loop clears it at the first differing byte,
				// so true after the loop means identical contents.
				bool isDiff = true;
				BinaryReader binaryReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempBinaryReader = new BinaryReader(File.OpenRead(tempFileName));
				if(binaryReader.BaseStream.Length != tempBinaryReader.BaseStream.Length)
				{
					isDiff = false;
				}
				
				while(isDiff && binaryReader.BaseStream.Length > binaryReader.BaseStream.Position)
				{
					if(binaryReader.ReadByte() != tempBinaryReader.ReadByte())
					{
						isDiff = false;
						break;
					}
				}
				// Both streams are closed before copying, so no handle on fileName is still open
				// when File.Copy overwrites it.
				binaryReader.BaseStream.Close();
				tempBinaryReader.BaseStream.Close();
				
				if(!isDiff)
					File.Copy(tempFileName, fileName, true);
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}
		
		public void WriteFile(string path)
		{
			// GetTempFileName creates an empty file with a unique name, and FileMode.Create
			// reopens and truncates it. ReadStream dispatches by repository id, so the order in
			// which tables are written here does not decide which list a row lands in.
			string tempFileName = Path.GetTempFileName();
			FileStream stream = new FileStream(tempFileName, FileMode.Create);
			LanguagePackBase.WriteFile(stream);
			SoundPackBase.WriteFile(stream);
			stream.Close();
			
			// Appending / makes GetDirectoryName return path itself rather than its parent, so a
			// path of out/data yields the file WD_Globalization.bytes inside out/data.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"/")+"/WD_Globalization.bytes");
		}
		
		public string GetFileName()
		{
			return "WD_Globalization";
		}
		
		
		/// <summary>
		/// Starts with Init, so earlier rows are cleared and every table factory is registered with
		/// the broker before createProtocol builds objects from packets.
		/// </summary>
		public void ReadStream(Stream stream)
		{
			Init();
			byte[] buffer = new byte[1024];
			
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			
			packetBuffer.Init();
			// Starts at 1 so the loop body runs at least once. The loop ends after a Read returns
			// 0 at the end of the stream.
			int readBytes = 1;
			while(readBytes > 0)
			{
				try
				{
					readBytes = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, readBytes);
					
					// Drains every packet readPacket reports from the buffered bytes before the
					// next chunk is read.
					while( packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol p = ReaL.ProtocolBroker.createProtocol(packet);
						// A null protocol stops only this inner loop; the outer loop still reads
						// the next chunk.
						if (p == null) break;
						
						// Ids not listed here match no case, and the object is dropped.
						switch(p.repository_id())
						{
						case "TBL.WD_Globalization.LanguagePackBase":
							LanguagePackBase.Add((LanguagePackBase.Values)p);
							break;
						case "TBL.WD_Globalization.SoundPackBase":
							SoundPackBase.Add((SoundPackBase.Values)p);
							break;
						}					
					}
				}
				catch(Exception e)
				{
					// The exception is printed and thrown again, so a failed load stops here with
					// the containers holding whatever rows were added before the failure.
					Console.WriteLine(e.ToString());	
					throw e;
				}
			}
			// The caller's stream is closed here once reading succeeds, so it cannot be read again
			// afterwards.
			stream.Close();

		}
		#endregion
	}
	
	
	public class LanguagePackBase {
		[Serializable]
		public class Values : ReaL.Protocol {
			/// <summary>
			/// Key column of the table, stored in map by Add. It shares its name with the enclosing
			/// class, and CopyFrom and Compare reach it through this.
			/// </summary>
			public int LanguagePackBase;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;
			public int TitleStringIndex;
			public string Currency = string.Empty;
			
			public Values(){
			}
			
			public override ReaL.Protocol Create() {
				return new Values();
			}
			public override string repository_id() {
				return "TBL.WD_Globalization.LanguagePackBase";
			}
			
			public override void Init() {
				Init(this);
			}
			
			public static void Init(Values self) {
				self.LanguagePackBase = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
				self.TitleStringIndex = 0;
				self.Currency = string.Empty;
			}
			
			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}
			
			public void CopyFrom(Values arg) {
				this.LanguagePackBase = arg.LanguagePackBase;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
				TitleStringIndex = arg.TitleStringIndex;
				Currency = arg.Currency;
			}
			public bool Compare(Values arg) {
				bool result = true;
				result&=this.LanguagePackBase==arg.LanguagePackBase;
				result&=AtlasName==arg.AtlasName;
				result&=SpriteName==arg.SpriteName;
				result&=TitleStringIndex==arg.TitleStringIndex;
				result&=Currency==arg.Currency;
				return result;
			}
			
			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet) {
				Values arg = this;
				Read(packet, ref arg);
			}
			
			public static void Write(ReaL.Packet packet, Values arg) {
				ReaL.Protocol.Write(packet, arg.LanguagePackBase);
				ReaL.Protocol.Write(packet, arg.AtlasName);
				ReaL.Protocol.Write(packet, arg.SpriteName);
				ReaL.Protocol.Write(packet, arg.TitleStringIndex);
				ReaL.Protocol.Write(packet, arg.Currency);
			}
			
			public static void Read(ReaL.Packet packet, ref Values arg) {
				ReaL.Protocol.Read(packet, ref arg.LanguagePackBase);
				ReaL.Protocol.Read(packet, ref arg.AtlasName);
				ReaL.Protocol.Read(packet, ref arg.SpriteName);
				ReaL.Protocol.Read(packet, ref arg.TitleStringIndex);
				ReaL.Protocol.Read(packet, ref arg.Currency);
			}
			
			public class Factory : ReaL.ProtocolFactory {
				
				public static Factory selfInstance = null;
				public static void Init() {
					if(selfInstance != null)
						return;
					// Registered under group WD_Globalization with number 0; SoundPackBase uses
					// number 1 in the same group. Later calls return early.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Globalization", 0, new Factory());
				}
				public static Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.WD_Globalization.LanguagePackBase";
				}
				
				public override ReaL.Protocol Create() {
					return new Values();
				}
			}
		}
		
		public LanguagePackBase() {
		}
		
		static public List<Values> list = new List<Values>();
		static public Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// map keeps only the last row added for a key, while list keeps every row in insertion
		/// order.
		/// </summary>
		static public void Add(Values item) {
			list.Add(item);
			map[item.LanguagePackBase] = item;
		}
		
		
		static public void ExcelLoad(string path, string language, string languageType) {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("LanguagePackBase", language);
                list.Clear();
                // Data begins at zero-based row 4, stops at an empty or EOF first cell, and skips
                // rows whose first cell starts with #. Column 1 is not read, so the fields come
                // from columns 0 and 2 to 5.
                for (row = 4; row < sheet.GetLength(0); row++)
                {
                    col = 0;
                    Values inst = new Values();
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;
                    if (sheet[row, 0][0] == '#')
                        continue;
                    inst.LanguagePackBase = System.Convert.ToInt32(sheet[row, 0]);
                    col++;
                    inst.AtlasName = System.Convert.ToString(sheet[row, 2]);
                    col++;
                    inst.SpriteName = System.Convert.ToString(sheet[row, 3]);
                    col++;
                    inst.TitleStringIndex = System.Convert.ToInt32(sheet[row, 4]);
                    col++;
                    inst.Currency = System.Convert.ToString(sheet[row, 5]);
                    col++;
                    // Linear scan over rows already added. A repeated key throws, and the catch
                    // below reports it with the current row number.
                    foreach (Values temp in list)
                        if (temp.LanguagePackBase == inst.LanguagePackBase)
                            throw new Exception("LanguagePackBase.LanguagePackBase:" + temp.LanguagePackBase + ") Duplicated!!");
                    Add(inst);
                }
            }
            catch (Exception e)
            {
                // row + 1 is the one-based sheet row, so index 7 is reported as row 8. The letter
                // is 65 + col, where col is the number of fields converted before the exception.
                throw new Exception(" convert failure : excel(WD_Globalization).sheet(LanguagePackBase) row:" + (row + 1) + " col:" + System.Convert.ToChar(65+col) + "\n" + e);
            }
            excel.Dispose();

// excel Load End.. 

		}

		static public void ReadString(Dictionary<string, string> map) {
		}


		/// <summary>
		/// Writes one packet per listed row: clear resets it, WritePacket fills it, and
		/// getPacketSize bytes of its buffer are appended to the shared stream.
		/// </summary>
		static public void WriteFile(Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Values item in list) {
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	
	
	public class SoundPackBase {
		[Serializable]
		public class Values : ReaL.Protocol {
			public int SoundPackIndex;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;
			public int TitleStringIndex;
			
			public Values(){
			}
			
			public override ReaL.Protocol Create() {
				return new Values();
			}
			public override string repository_id() {
				return "TBL.WD_Globalization.SoundPackBase";
			}
			
			public override void Init() {
				Init(this);
			}
			
			public static void Init(Values self) {
				self.SoundPackIndex = 0;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
				self.TitleStringIndex = 0;
			}
			
			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}
			
			public void CopyFrom(Values arg) {
				SoundPackIndex = arg.SoundPackIndex;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
				TitleStringIndex = arg.TitleStringIndex;
			}
			public bool Compare(Values arg) {
				bool result = true;
				result&=SoundPackIndex==arg.SoundPackIndex;
				result&=AtlasName==arg.AtlasName;
				result&=SpriteName==arg.SpriteName;
				result&=TitleStringIndex==arg.TitleStringIndex;
				return result;
			}
			
			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, this);
				Write(packet, this);
			}
			public override void ReadPacket(ReaL.Packet packet) {
				Values arg = this;
				Read(packet, ref arg);
			}
			
			public static void Write(ReaL.Packet packet, Values arg) {
				ReaL.Protocol.Write(packet, arg.SoundPackIndex);
				ReaL.Protocol.Write(packet, arg.AtlasName);
				ReaL.Protocol.Write(packet, arg.SpriteName);
				ReaL.Protocol.Write(packet, arg.TitleStringIndex);
			}
			
			public static void Read(ReaL.Packet packet, ref Values arg) {
				ReaL.Protocol.Read(packet, ref arg.SoundPackIndex);
				ReaL.Protocol.Read(packet, ref arg.AtlasName);
				ReaL.Protocol.Read(packet, ref arg.SpriteName);
				ReaL.Protocol.Read(packet, ref arg.TitleStringIndex);
			}
			
			public class Factory : ReaL.ProtocolFactory {
				
				public static Factory selfInstance = null;
				public static void Init() {
					if(selfInstance != null)
						return;
					// Number 1 in group WD_Globalization, next to LanguagePackBase's 0.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Globalization", 1, new Factory());
				}
				public static Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.WD_Globalization.SoundPackBase";
				}
				
				public override ReaL.Protocol Create() {
					return new Values();
				}
			}
		}
		
		public SoundPackBase() {
		}
		
		static public List<Values> list = new List<Values>();
		static public Dictionary<int, Values> map = new Dictionary<int, Values>();
		static public void Add(Values item) {
			list.Add(item);
			// Keyed by SoundPackIndex; a repeated key replaces the map entry but adds a second
			// list entry.
			map[item.SoundPackIndex] = item;
		}
		
		
		static public void ExcelLoad(string path, string language, string languageType) {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("SoundPackBase", language);
                list.Clear();
                for (row = 4; row < sheet.GetLength(0); row++)
                {
                    col = 0;
                    Values inst = new Values();
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;
                    if (sheet[row, 0][0] == '#')
                        continue;
                    // Reads columns 0 and 2 to 4; column 1 is skipped here as it is in
                    // LanguagePackBase.
                    inst.SoundPackIndex = System.Convert.ToInt32(sheet[row, 0]);
                    col++;
                    inst.AtlasName = System.Convert.ToString(sheet[row, 2]);
                    col++;
                    inst.SpriteName = System.Convert.ToString(sheet[row, 3]);
                    col++;
                    inst.TitleStringIndex = System.Convert.ToInt32(sheet[row, 4]);
                    col++;
                    // A repeated SoundPackIndex throws inside the try, so it surfaces as a convert
                    // failure naming this sheet and row.
                    foreach (Values temp in list)
                        if (temp.SoundPackIndex == inst.SoundPackIndex)
                            throw new Exception("SoundPackBase.SoundPackIndex:" + temp.SoundPackIndex + ") Duplicated!!");
                    Add(inst);
                }
            }
            catch (Exception e)
            {
                throw new Exception(" convert failure : excel(WD_Globalization).sheet(SoundPackBase) row:" + (row + 1) + " col:" + System.Convert.ToChar(65+col) + "\n" + e);
            }
            excel.Dispose();

// excel Load End.. 

		}

		static public void ReadString(Dictionary<string, string> map) {
		}


		static public void WriteFile(Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach(Values item in list) {
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
