/*
 * Loads the eight WD_Shop tables as one unit. Init empties every table's list and map and
 * registers each table's packet factory. ExcelLoad fills the tables one sheet after another.
 * WriteFile writes all eight tables, in a fixed order, into one temporary file and replaces
 * WD_Shop.bytes only when the bytes differ. ReadStream decodes that file and routes each packet to
 * its table by repository id.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_Shop 
{
	public class Loader : ILoader
	{
		private static Dictionary<string, int> keyIndexMap = null;

		public Loader()
		{ 
		}
		public void Init()
		{
			// Every container is emptied before the factories are registered. Each Factory.Init
			// returns early once its table is registered, so calling Init again is harmless.
			InitContainers();
				Hero_Shop.Values.Factory.Init();
                Gem_Shop.Values.Factory.Init();
                Shield_Shop.Values.Factory.Init();
                Item_Shop.Values.Factory.Init();
                Resource_Shop.Values.Factory.Init();
                Ticket_Shop.Values.Factory.Init();
                Evolution_Shop.Values.Factory.Init();
                GachaBox_Shop.Values.Factory.Init();
			}
		
		public void InitContainers()
		{
			Hero_Shop.list.Clear();
				Hero_Shop.map.Clear();
                Gem_Shop.list.Clear();
				Gem_Shop.map.Clear();
                Shield_Shop.list.Clear();
				Shield_Shop.map.Clear();
                Item_Shop.list.Clear();
				Item_Shop.map.Clear();
                Resource_Shop.list.Clear();
				Resource_Shop.map.Clear();
                Ticket_Shop.list.Clear();
				Ticket_Shop.map.Clear();
                Evolution_Shop.list.Clear();
				Evolution_Shop.map.Clear();
                GachaBox_Shop.list.Clear();
				GachaBox_Shop.map.Clear();
			}

		public void ExcelLoad(string path, string language, string languageType)
		{
			// Tables load in this fixed order. If one throws, the later tables are not loaded,
			// while the earlier ones keep their newly read rows.
			Hero_Shop.ExcelLoad(path, language, languageType);
			Gem_Shop.ExcelLoad(path, language, languageType);
			Shield_Shop.ExcelLoad(path, language, languageType);
			Item_Shop.ExcelLoad(path, language, languageType);
			Resource_Shop.ExcelLoad(path, language, languageType);
			Ticket_Shop.ExcelLoad(path, language, languageType);
			Evolution_Shop.ExcelLoad(path, language, languageType);
			GachaBox_Shop.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad(string path, string language)
		{
		}


	public void ReadString(Stream stream)
	{
		StreamReader reader = new StreamReader(stream);
		Dictionary<string, string> map = new Dictionary<string, string>();

		string line = string.Empty;
		while((line = reader.ReadLine()) != null)
		{
			string[] items = line.Split('=');
			// Keys are stored lowercased, and only the first line with a given key is kept. The
			// value is the text after the first '=', with each literal backslash-n turned into a
			// newline.
			if(items.Length >= 2 && false == map.ContainsKey(items[0].ToLower()))
			{
				map[items[0].ToLower()] =  line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
			}
		}
		// All eight tables receive the same map.
		Hero_Shop.ReadString(map);
		Gem_Shop.ReadString(map);
		Shield_Shop.ReadString(map);
		Item_Shop.ReadString(map);
		Resource_Shop.ReadString(map);
		Ticket_Shop.ReadString(map);
		Evolution_Shop.ReadString(map);
		GachaBox_Shop.ReadString(map);
	}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				// 파일 바이너리 비교
				Boolean bEqual = true;
				BinaryReader srread = new BinaryReader(File.OpenRead(fileName));
				BinaryReader trread = new BinaryReader(File.OpenRead(tempFileName));
				if(srread.BaseStream.Length != trread.BaseStream.Length)
					bEqual = false;
				// Equal lengths are followed by a byte-by-byte comparison; the first mismatch
				// stops the loop.
				while(bEqual && srread.BaseStream.Length > srread.BaseStream.Position)
				{
					if(srread.ReadByte() != trread.ReadByte())
					{
						bEqual = false;
						break;
					}
				}
				srread.BaseStream.Close();
				trread.BaseStream.Close();
				// The copy happens only when the contents differ or the target does not exist yet,
				// so an unchanged target file stays untouched.
				if(bEqual == false)
					File.Copy(tempFileName, fileName, true);
			}
			else File.Copy(tempFileName, fileName, true);
		}
		public void WriteFile(string path)
		{
			// GetTempFileName creates an empty file; FileMode.Create truncates it and opens it for
			// writing.
			string tempFileName = Path.GetTempFileName();
			FileStream tempFs = new FileStream(tempFileName, FileMode.Create);
				// The tables are written back to back into one file. Reading does not rely on this
				// order, because ReadStream routes each packet by its repository id.
				Hero_Shop.WriteFile(tempFs);
				Gem_Shop.WriteFile(tempFs);
				Shield_Shop.WriteFile(tempFs);
				Item_Shop.WriteFile(tempFs);
				Resource_Shop.WriteFile(tempFs);
				Ticket_Shop.WriteFile(tempFs);
				Evolution_Shop.WriteFile(tempFs);
				GachaBox_Shop.WriteFile(tempFs);
			tempFs.Close();
			// The trailing "/" makes path itself the target directory, so "out" gives
			// "out/WD_Shop.bytes".
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") + "/" + "WD_Shop" + ".bytes");
		}
		public string GetFileName()
		{
			return "WD_Shop";
		}
		public void ReadStream(Stream stream)
		{
			// Init clears all eight tables and registers their factories before any packet is
			// decoded.
			Init();
			
			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();
			int read = 1;
			
			while(read > 0)
			{
				try
				{
					read = stream.Read(buffer, 0, buffer.GetLength(0));
					// packetBuffer collects bytes across reads, so a packet split between two
					// 1024-byte chunks is still decoded whole. The final zero-length read ends the
					// outer loop.
					packetBuffer.addBuffer(buffer, read);
					
					while(packetBuffer.readPacket(ref packet))
					{
						Protocol protocol = ProtocolBroker.createProtocol(packet);
						
						// An unreadable packet stops the processing of the packets still buffered
						// from this chunk.
						if(protocol == null)
							break;
						// Each repository id goes to its own table's Add. Ids that match no case
						// are ignored.
						switch(protocol.repository_id())
						{
						case "TBL.WD_Shop.Hero_Shop":
							Hero_Shop.Add((Hero_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.Gem_Shop":
							Gem_Shop.Add((Gem_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.Shield_Shop":
							Shield_Shop.Add((Shield_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.Item_Shop":
							Item_Shop.Add((Item_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.Resource_Shop":
							Resource_Shop.Add((Resource_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.Ticket_Shop":
							Ticket_Shop.Add((Ticket_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.Evolution_Shop":
							Evolution_Shop.Add((Evolution_Shop.Values)protocol);
							break;
						case "TBL.WD_Shop.GachaBox_Shop":
							GachaBox_Shop.Add((GachaBox_Shop.Values)protocol);
							break;
						}
					}
				}
				catch(Exception e)
				{
					// The failure is written to the console before it is rethrown to the caller.
					Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		}
	}
}
