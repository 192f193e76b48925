/*
 * Loads the WD_Script table. Init empties Script's containers and registers its packet factory.
 * ReadStream then decodes a packet stream into Script records. WriteFile serializes the loaded
 * list to a temporary file, and CheckReplaceFile copies that file over WD_Script.bytes when the
 * contents differ. ReadString turns key=value text into a map for Script.ReadString.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
namespace TBL.WD_Script 
{
	public class Loader : ILoader
	{
		private static Dictionary<string, int> keyIndexMap = null;

		public Loader()
		{ 
		}
		public void Init()
		{
			InitContainers();
				Script.Values.Factory.Init();
		}
		
		public void InitContainers()
		{
			Script.list.Clear();
				Script.map.Clear();
		}

		public void ExcelLoad(string path, string language)
		{
			Script.ExcelLoad(path, language);
		}


	public void ReadString(Stream stream)
	{
		StreamReader reader = new StreamReader(stream);
		Dictionary<string, string> map = new Dictionary<string, string>();

		string line = string.Empty;
		while((line = reader.ReadLine()) != null)
		{
			string[] items = line.Split('=');
			// Keys are lowercased and the first line with a key wins. The value is everything
			// after the first '=', so "Key=a=b" stores "a=b" under "key". A literal backslash-n in
			// the value becomes a real newline.
			if(items.Length >= 2 && false == map.ContainsKey(items[0].ToLower()))
			{
				map[items[0].ToLower()] =  line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
			}
		}
		Script.ReadString(map);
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
				// When the lengths match, the files are compared byte by byte. The target is
				// overwritten only when some byte differs, so an unchanged table leaves the
				// existing file as it is.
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
				if(bEqual == false)
					File.Copy(tempFileName, fileName, true);
			}
			else File.Copy(tempFileName, fileName, true);
		}
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream tempFs = new FileStream(tempFileName, FileMode.Create);
				Script.WriteFile(tempFs);
			tempFs.Close();
			// Appending "/" makes GetDirectoryName treat path itself as the directory, so a path
			// of "out" gives "out/WD_Script.bytes".
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") + "/" + "WD_Script" + ".bytes");
		}
		public string GetFileName()
		{
			return "WD_Script";
		}
		public void ReadStream(Stream stream)
		{
			// Init runs first so that the containers are empty and the factory is registered
			// before any packet reaches ProtocolBroker.createProtocol.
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
					// packetBuffer keeps partial packets across the 1024-byte reads. The final
					// read returns 0, which is still passed to addBuffer before the outer loop
					// ends.
					packetBuffer.addBuffer(buffer, read);
					
					while(packetBuffer.readPacket(ref packet))
					{
						Protocol protocol = ProtocolBroker.createProtocol(packet);
						
						// A packet the broker cannot turn into a protocol stops the handling of
						// the remaining packets already buffered for this chunk.
						if(protocol == null)
							break;
						// Only the Script repository id is stored; packets with any other id are
						// dropped.
						switch(protocol.repository_id())
						{
						case "TBL.WD_Script.Script":
							Script.Add((Script.Values)protocol);
							break;
						}
					}
				}
				catch(Exception e)
				{
					// The error is printed to the console and then rethrown to the caller.
					Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		}
	}
}
