/*
 * Drives the four WD_RandomBox tables as a group. Init clears their static containers and
 * registers their packet factories. ExcelLoad and WriteFile visit the tables in the fixed order
 * MainRandom, PrivateHero, PrivateGem, EventHero. ReadStream rebuilds the tables from the byte
 * stream that WriteFile produces, and WriteFile goes through a temporary file so the target is
 * replaced only when its bytes change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_RandomBox
{
	public class Loader : ReaL.ILoader
	{
        static Dictionary<string, int> nameIndex = null;

        #region ILoader implement - read/write

        public void Init()
        {
			InitContainers();
			MainRandom.         Values.Factory.Init();
			PrivateHero.        Values.Factory.Init();
			PrivateGem.         Values.Factory.Init();
			EventHero.          Values.Factory.Init();
		}
        public void InitContainers()
        {
			MainRandom.list.Clear();
			MainRandom.map.Clear();
			PrivateHero.list.Clear();
			PrivateHero.map.Clear();
			PrivateGem.list.Clear();
			PrivateGem.map.Clear();
			EventHero.list.Clear();
			EventHero.map.Clear();
		}
		public void ExcelLoad(string path, string language, string languageType)
		{
			MainRandom.         ExcelLoad(path, language, languageType);
			PrivateHero.        ExcelLoad(path, language, languageType);
			PrivateGem.         ExcelLoad(path, language, languageType);
			EventHero.          ExcelLoad(path, language, languageType);
		}
		public void ExcelLoad(string path, string language)
		{
		}
		public void ReadString(Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string, string>();
			
			string line=string.Empty;
			while ((line = sr.ReadLine()) != null)
			{
				// Each line is split at '=' and lines without one are skipped. The key is
				// lower-cased, and the value is everything after the first '=' with literal \n
				// sequences turned into newlines. For example, Title=A\nB gives the key title and
				// a two-line value.
				string[] values = line.Split(new char[] {'='});
				if (values.Length < 2)
					continue;
				if (map.ContainsKey(values[0]))
					continue;
				map[values[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");			  	
		 	}
			
		 	MainRandom.         ReadString(map);
		 	PrivateHero.        ReadString(map);
		 	PrivateGem.         ReadString(map);
		 	EventHero.          ReadString(map);
		 }
		
		/// <summary>
		/// Compares the two lengths first, then the bytes one at a time. The target is overwritten
		/// only when it is missing or differs, so identical output leaves it untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			bool result = true;
			if (File.Exists(fileName))
			{
				BinaryReader br = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tbr = new BinaryReader(File.OpenRead(tempFileName));
				
				if (br.BaseStream.Length != tbr.BaseStream.Length)
					result = false;
				else 
				{
					while (result && br.BaseStream.Length > br.BaseStream.Position)
					{
						if (br.ReadByte() != tbr.ReadByte())
						{
							result = false;
							break;
					    }
					}
				}
					
				br.BaseStream.Close();
				tbr.BaseStream.Close();
				if (!result)
					File.Copy(tempFileName, fileName, true);
			}
			else
				File.Copy(tempFileName, fileName, true);
		}
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFileName, FileMode.Create);
			
			MainRandom.         WriteFile(fs);
			PrivateHero.        WriteFile(fs);
			PrivateGem.         WriteFile(fs);
			EventHero.          WriteFile(fs);
			fs.Close();
			
			// Appending / before GetDirectoryName makes path itself the directory. For path Data,
			// the target becomes Data/WD_RandomBox.bytes.
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + "/") +"/WD_RandomBox.bytes");
			
		}
		
		// data file names
		public string GetFileName()
		{
			return "WD_RandomBox";
		}
		public void ReadStream(Stream stream)
		{
			// Runs Init first so the containers start empty and every factory is registered with
			// ProtocolBroker before any packet is turned into a record.
			this.Init();
			int sz = 1;
			byte[] buffer = new byte[1024];
			Packet p = new Packet();
			PacketBuffer pb = new PacketBuffer();
			pb.Init();
			// Reads 1024-byte chunks until Read returns 0. Each chunk goes into the PacketBuffer,
			// and readPacket is called until it yields no further packet.
			while(sz > 0)
			{
				try 
				{
					sz = stream.Read(buffer, 0, buffer.GetLength(0));
				    pb.addBuffer(buffer, sz);
					while(pb.readPacket(ref p))
				    {
						Protocol buf = ProtocolBroker.createProtocol(p);
						if (buf == null)
							break;
						// Routes each record by repository id, and an id matching none of the four
						// tables is ignored. A null from createProtocol stops the inner loop until
						// the next chunk is read.
						switch(buf.repository_id())
                      	{
							case "TBL.WD_RandomBox.MainRandom" : MainRandom.Add((MainRandom.Values)buf); break;
                            case "TBL.WD_RandomBox.PrivateHero" : PrivateHero.Add((PrivateHero.Values)buf); break;
                            case "TBL.WD_RandomBox.PrivateGem" : PrivateGem.Add((PrivateGem.Values)buf); break;
							case "TBL.WD_RandomBox.EventHero" : EventHero.Add((EventHero.Values)buf); break;
						}
				    }
				} 
				catch(Exception e)
				{
					Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		 }
        #endregion
		
	}
}
