/*
 * Loads and saves the WD_HeroEffect bundle of six tables, from HeroEffectClass to HeroEffectIndex.
 * Init clears every table's list and map and registers each table's factory, and ReadStream runs
 * it before decoding. ExcelLoad and ReadString call the six tables in a fixed order. WriteFile
 * puts all six into one temporary file in that order and copies it over the .bytes target only
 * when the content differs. ReadStream sends each decoded packet to its table by repository id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL
{
	namespace WD_HeroEffect
	{
		public class Loader : ILoader
		{
			public void Init()
			{
				// Containers are cleared before factory registration, so a reload starts from
				// empty tables.
				InitContainers();
				HeroEffectClass.Values.Factory.Init();
				HeroEffectKind.Values.Factory.Init();
				HeroEffectCategory.Values.Factory.Init();
				HeroEffectSubCategory.Values.Factory.Init();
				HeroEffectType.Values.Factory.Init();
				HeroEffectIndex.Values.Factory.Init();
			}
			public void InitContainers()
			{
				// Both list and map of each table are emptied, since ExcelLoad itself clears only
				// the list.
				HeroEffectClass.list.Clear();
				HeroEffectClass.map.Clear();
				HeroEffectKind.list.Clear();
				HeroEffectKind.map.Clear();
				HeroEffectCategory.list.Clear();
				HeroEffectCategory.map.Clear();
				HeroEffectSubCategory.list.Clear();
				HeroEffectSubCategory.map.Clear();
				HeroEffectType.list.Clear();
				HeroEffectType.map.Clear();
				HeroEffectIndex.list.Clear();
				HeroEffectIndex.map.Clear();
			}
			public void ExcelLoad(string path, string language)
			{
				// Each table reads its own sheet from the same workbook, and an exception from one
				// stops the tables after it.
				HeroEffectClass.ExcelLoad(path, language);
				HeroEffectKind.ExcelLoad(path, language);
				HeroEffectCategory.ExcelLoad(path, language);
				HeroEffectSubCategory.ExcelLoad(path, language);
				HeroEffectType.ExcelLoad(path, language);
				HeroEffectIndex.ExcelLoad(path, language);
			}
			public void ReadString(Stream stream)
			{
				StreamReader sr = new StreamReader(stream);
				Dictionary<string, string> map = new Dictionary<string, string>();
				string line = string.Empty;
				while ((line = sr.ReadLine()) != null)
				{
					string[] tokens = line.Split('=');
					if (tokens.Length >= 2)
					{
						// A line whose raw key is already present is skipped; stored keys are
						// lowercased and the value keeps everything after the first '='.
						if (!map.ContainsKey(tokens[0]))
							map[tokens[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
					}
				}
				// All six tables receive the same parsed map.
				HeroEffectClass.ReadString(map);
				HeroEffectKind.ReadString(map);
				HeroEffectCategory.ReadString(map);
				HeroEffectSubCategory.ReadString(map);
				HeroEffectType.ReadString(map);
				HeroEffectIndex.ReadString(map);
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
					// Runs only if the lengths matched, and stops at the first differing byte.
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
					// Copies only on a difference, so unchanged output leaves the existing file
					// alone.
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
				// The six tables share one stream in this order; readers route by repository id,
				// so the order does not affect where records go.
				HeroEffectClass.WriteFile(file);
				HeroEffectKind.WriteFile(file);
				HeroEffectCategory.WriteFile(file);
				HeroEffectSubCategory.WriteFile(file);
				HeroEffectType.WriteFile(file);
				HeroEffectIndex.WriteFile(file);
				file.Close();
				// The added "/" makes GetDirectoryName return the folder itself, e.g. "out" gives
				// "out/WD_HeroEffect.bytes".
				CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/")+ "/" + "WD_HeroEffect" + ".bytes");
			}
			public string GetFileName()
			{
				return "WD_HeroEffect";
			}
			public void ReadStream(Stream stream)
			{
				Init();
				byte[] buffer = new byte[1024];
				Packet pakcet = new Packet();
				PacketBuffer packetList = new PacketBuffer();
				packetList.Init();
				
				int size = 1;
				// Loops until Read returns 0; each chunk of up to 1024 bytes goes into the packet
				// buffer, and every complete packet is taken out.
				while (size > 0)
				{
					try
					{
						size = stream.Read(buffer, 0, buffer.GetLength(0));
						packetList.addBuffer(buffer, size);
						while (packetList.readPacket(ref pakcet))
						{
							Protocol protocol = ProtocolBroker.createProtocol(pakcet);
							// Stops draining this chunk; reading resumes with the next one.
							if (protocol==null) break;
							// Ids not listed are ignored, so unknown packets do not stop the load.
							switch(protocol.repository_id())
							{
							case "TBL.WD_HeroEffect.HeroEffectClass":
								HeroEffectClass.Add((HeroEffectClass.Values)protocol);
							break;
							case "TBL.WD_HeroEffect.HeroEffectKind":
								HeroEffectKind.Add((HeroEffectKind.Values)protocol);
							break;
							case "TBL.WD_HeroEffect.HeroEffectCategory":
								HeroEffectCategory.Add((HeroEffectCategory.Values)protocol);
							break;
							case "TBL.WD_HeroEffect.HeroEffectSubCategory":
								HeroEffectSubCategory.Add((HeroEffectSubCategory.Values)protocol);
							break;
							case "TBL.WD_HeroEffect.HeroEffectType":
								HeroEffectType.Add((HeroEffectType.Values)protocol);
							break;
							case "TBL.WD_HeroEffect.HeroEffectIndex":
								HeroEffectIndex.Add((HeroEffectIndex.Values)protocol);
							break;
							}
						}
					}
					catch (Exception ex) 
					{
						Console.WriteLine(ex.ToString());
						// Logs and rethrows; the stream is closed only when the loop finishes
						// normally.
						throw ex;
					}
				}
				stream.Close();
			}
		}
	}
}
