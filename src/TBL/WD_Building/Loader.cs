/*
 * Runs the eight WD_Building tables as a group, applying each step of the ReaL.ILoader interface
 * to every table in one fixed order. WriteFile concatenates all eight tables' packets into one
 * temporary file and copies it to WD_Building.bytes only when the bytes differ. ReadStream splits
 * such a file back up by each packet's repository id. Init clears every list and map and registers
 * all eight factories, and ReadStream runs it before reading anything.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Building
{
	public class Loader : ReaL.ILoader
	{
		public void Init()
		{
			InitContainers();	
			// Factories are registered only after every container has been cleared.
			BuildingBase.Values.Factory.Init();	
			BuildingInfo.Values.Factory.Init();	
			BuildingResource.Values.Factory.Init();	
			BuildingTechTree.Values.Factory.Init();	
			BuildingFunction.Values.Factory.Init();	
			BuildingProduce.Values.Factory.Init();	
			BuildingUpgrade_Stat.Values.Factory.Init();	
			BuildingSkill.Values.Factory.Init();	
		}

		public void InitContainers()
		{
			BuildingBase.list.Clear();
			BuildingBase.map.Clear();

			BuildingInfo.list.Clear();
			BuildingInfo.map.Clear();

			BuildingResource.list.Clear();
			BuildingResource.map.Clear();

			BuildingTechTree.list.Clear();
			BuildingTechTree.map.Clear();

			BuildingFunction.list.Clear();
			BuildingFunction.map.Clear();

			BuildingProduce.list.Clear();
			BuildingProduce.map.Clear();

			BuildingUpgrade_Stat.list.Clear();
			BuildingUpgrade_Stat.map.Clear();

			BuildingSkill.list.Clear();
			BuildingSkill.map.Clear();
		}

		public void ExcelLoad(string path, string language, string languageType)
		{
			// Each table loads its own sheet from the same workbook path; an exception from one
			// table stops the tables after it.
			BuildingBase.ExcelLoad(path, language, languageType);
			BuildingInfo.ExcelLoad(path, language, languageType);
			BuildingResource.ExcelLoad(path, language, languageType);
			BuildingTechTree.ExcelLoad(path, language, languageType);
			BuildingFunction.ExcelLoad(path, language, languageType);
			BuildingProduce.ExcelLoad(path, language, languageType);
			BuildingUpgrade_Stat.ExcelLoad(path, language, languageType);
			BuildingSkill.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad(string path, string language)
		{
		}

		public void ReadString(Stream stream)
		{
			StreamReader reader = new StreamReader(stream);
			Dictionary<string, string> dic = new Dictionary<string, string>();

			string line = string.Empty;

			while((line = reader.ReadLine()) != null)
			{
				string[] split = line.Split(new char[]{'='});

				// Parses key=value lines: the key is lowercased, the value is everything after the
				// first '=', and a literal backslash-n becomes a newline; all eight tables then
				// receive the same dictionary.
				if(split.Length >= 2 && !dic.ContainsKey(split[0]))
				{
					dic[split[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}

			BuildingBase.ReadString( dic );
			BuildingInfo.ReadString( dic );
			BuildingResource.ReadString( dic );
			BuildingTechTree.ReadString( dic );
			BuildingFunction.ReadString( dic );
			BuildingProduce.ReadString( dic );
			BuildingUpgrade_Stat.ReadString( dic );
			BuildingSkill.ReadString( dic );
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader s1 = new BinaryReader(File.OpenRead(fileName));
				BinaryReader s2 = new BinaryReader(File.OpenRead(tempFileName));

				if(s1.BaseStream.Length != s2.BaseStream.Length)
				{
					isEqual = false;
				}


				// Entered only when the lengths match; stops at the first differing byte.
				while((isEqual == true) && s1.BaseStream.Length > s1.BaseStream.Position)
				{
					if( s1.ReadByte() != s2.ReadByte() )
					{
						isEqual = false;
						break;
					}
				}

				s1.BaseStream.Close();
				s2.BaseStream.Close();

				if(false == isEqual)
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream stream = new FileStream(tempFileName, FileMode.Create);

			// Tables are appended to one stream in this order; ReadStream does not depend on it,
			// because it routes each packet by its id.
			BuildingBase.WriteFile( stream );
			BuildingInfo.WriteFile( stream );
			BuildingResource.WriteFile( stream );
			BuildingTechTree.WriteFile( stream );
			BuildingFunction.WriteFile( stream );
			BuildingProduce.WriteFile( stream );
			BuildingUpgrade_Stat.WriteFile( stream );
			BuildingSkill.WriteFile( stream );

			stream.Close();

			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") + "/WD_Building.bytes");
		}

		public string GetFileName()
		{
			return "WD_Building";
		}

		public void ReadStream(Stream stream)
		{
			Init();

			byte[] buffer = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer packetBuffer = new PacketBuffer();
				
			packetBuffer.Init();

			int iRead = 1;

			while(iRead > 0)
			{
				try
				{
					// Chunks of up to 1024 bytes; packetBuffer holds a packet that crosses a chunk
					// boundary until it is complete.
					iRead = stream.Read(buffer, 0, buffer.GetLength(0));
					packetBuffer.addBuffer(buffer, iRead);
					while(packetBuffer.readPacket(ref packet))
					{
						Protocol p = ProtocolBroker.createProtocol(packet);
						if(p == null)
							break;

						// Each packet's id picks the table it is added to; unknown ids are
						// ignored.
						switch(p.repository_id())
						{
						case "TBL.WD_Building.BuildingBase":
							BuildingBase.Add((TBL.WD_Building.BuildingBase.Values)p);
							break;

						case "TBL.WD_Building.BuildingInfo":
							BuildingInfo.Add((TBL.WD_Building.BuildingInfo.Values)p);
							break;

						case "TBL.WD_Building.BuildingResource":
							BuildingResource.Add((TBL.WD_Building.BuildingResource.Values)p);
							break;

						case "TBL.WD_Building.BuildingTechTree":
							BuildingTechTree.Add((TBL.WD_Building.BuildingTechTree.Values)p);
							break;

						case "TBL.WD_Building.BuildingFunction":
							BuildingFunction.Add((TBL.WD_Building.BuildingFunction.Values)p);
							break;

						case "TBL.WD_Building.BuildingProduce":
							BuildingProduce.Add((TBL.WD_Building.BuildingProduce.Values)p);
							break;

						case "TBL.WD_Building.BuildingUpgrade_Stat":
							BuildingUpgrade_Stat.Add((TBL.WD_Building.BuildingUpgrade_Stat.Values)p);
							break;

						case "TBL.WD_Building.BuildingSkill":
							BuildingSkill.Add((TBL.WD_Building.BuildingSkill.Values)p);
							break;

						}
					}
				}
				catch(Exception e)
				{
					Console.WriteLine(e.ToString());
					// Printed, then rethrown; tables filled before the failure keep their records.
					throw e;
				}




			}
			stream.Close();
		}
	}

}
