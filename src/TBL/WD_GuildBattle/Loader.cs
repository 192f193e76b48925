/*
 * Handles five guild battle tables the same way. Loader clears their containers and registers
 * their packet factories in Init, then fills them from sheets in ExcelLoad. WriteFile writes all
 * rows into WD_GuildBattle.bytes through a temporary file, and ReadStream rebuilds the tables by
 * sending each decoded packet to the table named by its repository id. GuildBattleManager shows
 * the shape of one table: a Values row class that copies, compares and packs itself, a factory
 * registered once with the broker, and a static list plus a map keyed by Index.
 */
using System.Collections.Generic;
using System;
using System.IO;

namespace TBL.WD_GuildBattle
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		
		
		#region ILoader implementation
		
		/// <summary>
		/// Factories are registered here so that the broker knows every table before ReadStream
		/// decodes packets. Repeat calls only clear the containers again.
		/// </summary>
		public void Init()
		{
			InitContainers();
			GuildBattleManager.Values.Factory.Init();
			GuildStage.Values.Factory.Init();
			Reward.Values.Factory.Init();
			GuildMatchingRange.Values.Factory.Init();
			GPBase.Values.Factory.Init();
		}

		public void InitContainers()
		{
			GuildBattleManager.list.Clear();
			GuildBattleManager.map.Clear();
			GuildStage.list.Clear();
			GuildStage.map.Clear();
			Reward.list.Clear();
			Reward.map.Clear();
			GuildMatchingRange.list.Clear();
			GuildMatchingRange.map.Clear();
			GPBase.list.Clear();
			GPBase.map.Clear();
		}
		
		public void ExcelLoad(string path, string language, string languageType)
		{
			GuildBattleManager.ExcelLoad(path, language, languageType);
			GuildStage.ExcelLoad(path, language, languageType);
			Reward.ExcelLoad(path, language, languageType);
			GuildMatchingRange.ExcelLoad(path, language, languageType);
			GPBase.ExcelLoad(path, language, languageType);
		}
		public void ExcelLoad(string path, string language)
		{
		}
		
		/// <summary>
		/// Parses key=value lines into a map with lowercased keys and values taken after the first
		/// '=', converting literal backslash-n to newlines. For example, note=x=1 gives key note
		/// and value x=1.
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
			
			GuildBattleManager.ReadString(map);
			GuildStage.ReadString(map);
			Reward.ReadString(map);
			GuildMatchingRange.ReadString(map);
			GPBase.ReadString(map);
		}
		
		
		/// <summary>
		/// Leaves an existing output alone when its bytes equal the temp file's, comparing lengths
		/// first and then byte by byte. Otherwise, or when no output exists, it copies the temp
		/// file over it.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isDiff = true;
				BinaryReader binaryReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempBinaryReader = new BinaryReader(File.OpenRead(tempFileName));
				if(binaryReader.BaseStream.Length != tempBinaryReader.BaseStream.Length)
				{
					isDiff = false;
				}
				
				// Runs only when the lengths match, reading one byte from each file per step until
				// the first mismatch or the end of fileName.
				while(isDiff && binaryReader.BaseStream.Length > binaryReader.BaseStream.Position)
				{
					if(binaryReader.ReadByte() != tempBinaryReader.ReadByte())
					{
						isDiff = false;
						break;
					}
				}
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
			// All five tables go into one temp stream in a fixed order. ReadStream routes by
			// repository id, so the order of these calls does not change which list each row
			// reaches.
			string tempFileName = Path.GetTempFileName();
			FileStream stream = new FileStream(tempFileName, FileMode.Create);
			GuildBattleManager.WriteFile(stream);
			GuildStage.WriteFile(stream);
			Reward.WriteFile(stream);
			GuildMatchingRange.WriteFile(stream);
			GPBase.WriteFile(stream);
			stream.Close();
			
			// Appending / makes GetDirectoryName return the directory that path names, so the
			// output lands inside it as WD_GuildBattle.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"/")+"/WD_GuildBattle.bytes");
		}
		
		public string GetFileName()
		{
			return "WD_GuildBattle";
		}
		
		
		public void ReadStream(Stream stream)
		{
			Init();
			// Data is pulled in 1024-byte chunks and handed to packetBuffer, which the inner loop
			// then drains through readPacket.
			byte[] buffer = new byte[1024];
			
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer packetBuffer = new ReaL.PacketBuffer();
			
			packetBuffer.Init();
			// Starts at 1 to enter the loop; a Read returning 0 at the end of the stream ends it.
			int readBytes = 1;
			while(readBytes > 0)
			{
				try
				{
					readBytes = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, readBytes);
					
					while( packetBuffer.readPacket(ref packet))
					{
						ReaL.Protocol p = ReaL.ProtocolBroker.createProtocol(packet);
						// A null result ends only the inner loop; the outer loop still reads the
						// next chunk.
						if (p == null) break;
						
						// Each case casts to that table's Values type. Ids from other groups fall
						// through and are dropped.
						switch(p.repository_id())
						{
						case "TBL.WD_GuildBattle.GuildBattleManager":
							GuildBattleManager.Add((GuildBattleManager.Values)p);
							break;
						case "TBL.WD_GuildBattle.GuildStage":
							GuildStage.Add((GuildStage.Values)p);
							break;
						case "TBL.WD_GuildBattle.Reward":
							Reward.Add((Reward.Values)p);
							break;
						case "TBL.WD_GuildBattle.GuildMatchingRange":
							GuildMatchingRange.Add((GuildMatchingRange.Values)p);
							break;
						case "TBL.WD_GuildBattle.GPBase":
							GPBase.Add((GPBase.Values)p);
							break;
						}					
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e.ToString());	
					// The exception is logged and thrown again, so rows decoded before the failure
					// stay in the containers.
					throw e;
				}
			}
			// Closes the caller's stream after a successful read.
			stream.Close();

		}
		#endregion
	}
	
	
	public class GuildBattleManager {
		[Serializable]
		public class Values : ReaL.Protocol {
			public int Index;
			public string Comment = string.Empty;
			public string Type = string.Empty;
			public int Value;
			
			public Values(){
			}
			
			public override ReaL.Protocol Create() {
				return new Values();
			}
			public override string repository_id() {
				return "TBL.WD_GuildBattle.GuildBattleManager";
			}
			
			public override void Init() {
				Init(this);
			}
			
			public static void Init(Values self) {
				self.Index = 0;
				self.Comment = string.Empty;
				self.Type = string.Empty;
				self.Value = 0;
			}
			
			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}
			
			public void CopyFrom(Values arg) {
				Index = arg.Index;
				Comment = arg.Comment;
				Type = arg.Type;
				Value = arg.Value;
			}
			/// <summary>
			/// Every field is checked even after a mismatch, since &amp;= does not short-circuit.
			/// </summary>
			public bool Compare(Values arg) {
				bool result = true;
				result&=Index==arg.Index;
				result&=Comment==arg.Comment;
				result&=Type==arg.Type;
				result&=Value==arg.Value;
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
				ReaL.Protocol.Write(packet, arg.Index);
				ReaL.Protocol.Write(packet, arg.Comment);
				ReaL.Protocol.Write(packet, arg.Type);
				ReaL.Protocol.Write(packet, arg.Value);
			}
			
			public static void Read(ReaL.Packet packet, ref Values arg) {
				ReaL.Protocol.Read(packet, ref arg.Index);
				ReaL.Protocol.Read(packet, ref arg.Comment);
				ReaL.Protocol.Read(packet, ref arg.Type);
				ReaL.Protocol.Read(packet, ref arg.Value);
			}
			
			public class Factory : ReaL.ProtocolFactory {
				
				public static Factory selfInstance = null;
				public static void Init() {
					if(selfInstance != null)
						return;
					// Number 0 in group WD_GuildBattle. Init returns early once selfInstance is
					// set, so later calls do not register again.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_GuildBattle", 0, new Factory());
				}
				public static Factory Instance() {
					return selfInstance;
				}
				
				public override string repository_id() {
					return "TBL.WD_GuildBattle.GuildBattleManager";
				}
				
				public override ReaL.Protocol Create() {
					return new Values();
				}
			}
		}
		
		public GuildBattleManager() {
		}
		
		static public List<Values> list = new List<Values>();
		static public Dictionary<int, Values> map = new Dictionary<int, Values>();
		static public void Add(Values item) {
			list.Add(item);
			// map keeps the last row for each Index, while list keeps every row in order.
			map[item.Index] = item;
		}
		
		
		static public void ExcelLoad(string path, string language, string languageType) {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("GuildBattleManager", language);
                list.Clear();
                // All four columns 0 to 3 are read, with column 1 as Comment. Data starts at
                // zero-based row 4 and stops at the first empty or EOF key cell, skipping rows
                // whose key cell starts with #.
                for (row = 4; row < sheet.GetLength(0); row++)
                {
                    col = 0;
                    Values inst = new Values();
                    if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0)
                        break;
                    if (sheet[row, 0][0] == '#')
                        continue;
                    // A non-numeric or out-of-range Index throws here and is reported by the catch
                    // as row + 1, with the letter for col 0, A.
                    inst.Index = System.Convert.ToInt32(sheet[row, 0]);
                    col++;
                    inst.Comment = System.Convert.ToString(sheet[row, 1]);
                    col++;
                    inst.Type = System.Convert.ToString(sheet[row, 2]);
                    col++;
                    inst.Value = System.Convert.ToInt32(sheet[row, 3]);
                    col++;
                    // A repeated Index throws, and the catch rewraps it with the sheet name and
                    // row.
                    foreach (Values temp in list)
                        if (temp.Index == inst.Index)
                            throw new Exception("GuildBattleManager.Index:" + temp.Index + ") Duplicated!!");
                    Add(inst);
                }
            }
            catch (Exception e)
            {
                throw new Exception(" convert failure : excel(WD_GuildBattle).sheet(GuildBattleManager) row:" + (row + 1) + " col:" + System.Convert.ToChar(65+col) + "\n" + e);
            }
            excel.Dispose();

// excel Load End.. 

		}

		static public void ReadString(Dictionary<string, string> map) {
		}


		/// <summary>
		/// One packet per row in list order, each cleared, filled and appended to the shared
		/// stream.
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
}
