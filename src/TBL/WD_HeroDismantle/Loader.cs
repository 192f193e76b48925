/*
 * Loads and saves the WD_HeroDismantle bundle, which holds only the HeroDismantle table. ExcelLoad
 * fills the table from a workbook, and WriteFile stores it as a .bytes file, replacing the file
 * only when its bytes change. ReadStream rebuilds the table from such bytes, calling Init first so
 * the containers are empty and the factory is registered before any packet is decoded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL
{
	namespace WD_HeroDismantle
	{
		public class Loader : ILoader
		{
			public void Init()
			{
				InitContainers();
				HeroDismantle.Values.Factory.Init();
			}
			public void InitContainers()
			{
				HeroDismantle.list.Clear();
				HeroDismantle.map.Clear();
			}
			public void ExcelLoad(string path, string language)
			{
				HeroDismantle.ExcelLoad(path, language);
			}
			public void ReadString(Stream stream)
			{
				StreamReader sr = new StreamReader(stream);
				Dictionary<string, string> map = new Dictionary<string, string>();
				string line = string.Empty;
				// Lines without '=' are ignored.
				while ((line = sr.ReadLine()) != null)
				{
					string[] tokens = line.Split('=');
					if (tokens.Length >= 2)
					{
						if (!map.ContainsKey(tokens[0]))
							map[tokens[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
					}
				}
				HeroDismantle.ReadString(map);
			}
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				if (File.Exists(fileName))
				{
					bool _timeCheckResult = true;
					BinaryReader file = new BinaryReader(File.OpenRead(fileName));
					BinaryReader tempFile = new BinaryReader(File.OpenRead(tempFileName));
					if (file.BaseStream.Length != tempFile.BaseStream.Length)
						_timeCheckResult = false;
					// Lengths are checked first, so the byte loop only runs for equal sizes and
					// stops at the first difference.
					while (_timeCheckResult && file.BaseStream.Length > file.BaseStream.Position)
					{
						if (file.ReadByte() != tempFile.ReadByte())
						{
							_timeCheckResult = false;
							break;
						}
					}
					file.BaseStream.Close();
					tempFile.BaseStream.Close();
					// The target is overwritten only when its content differs, so identical output
					// leaves the file as it was.
					if (_timeCheckResult == false)
						File.Copy(tempFileName, fileName, true);
				}
				else
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			public void WriteFile(string path)
			{
				string tempFileName = Path.GetTempFileName();
				FileStream file = new FileStream(tempFileName, FileMode.Create);
				HeroDismantle.WriteFile(file);
				file.Close();
				// Appending "/" makes GetDirectoryName return the folder itself, e.g. "data" gives
				// "data/WD_HeroDismantle.bytes".
				CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/")+ "/" + "WD_HeroDismantle" + ".bytes");
			}
			public string GetFileName()
			{
				return "WD_HeroDismantle";
			}
			public void ReadStream(Stream stream)
			{
				Init();
				byte[] buffer = new byte[1024];
				Packet pakcet = new Packet();
				PacketBuffer packetList = new PacketBuffer();
				packetList.Init();
				
				int size = 1;
				// Ends once Read returns 0; that last empty read is still passed to addBuffer.
				while (size > 0)
				{
					try
					{
						size = stream.Read(buffer, 0, buffer.GetLength(0));
						packetList.addBuffer(buffer, size);
						while (packetList.readPacket(ref pakcet))
						{
							Protocol protocol = ProtocolBroker.createProtocol(pakcet);
							// A null protocol stops draining this chunk, and reading goes on with
							// the next chunk.
							if (protocol==null) break;
							switch(protocol.repository_id())
							{
							case "TBL.WD_HeroDismantle.HeroDismantle":
								// Packets whose id matches no case are dropped.
								HeroDismantle.Add((HeroDismantle.Values)protocol);
							break;
							}
						}
					}
					catch (Exception ex) 
					{
						Console.WriteLine(ex.ToString());
						// Logged, then rethrown, so the stream is not closed on this path.
						throw ex;
					}
				}
				stream.Close();
			}
		}
	}
}
