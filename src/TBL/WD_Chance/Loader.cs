/*
 * Drives loading and saving of the Chance table through the ReaL.ILoader members. Init clears
 * Chance's static list and map and registers the Values factory. ReadStream calls Init first, so a
 * binary load replaces earlier contents. WriteFile serialises the current rows to a temporary file
 * and copies it over the .bytes target only when the bytes differ.
 */
using System;
using System.IO;

namespace TBL.WD_Chance
{
	public class Loader : ReaL.ILoader {
		public Loader() {}
		
		public void Init()
		{
			this.InitContainers();
			Chance.Values.Factory.Init();
		}
	
		public void InitContainers() {
			Chance.list.Clear();
			Chance.map.Clear();
		}
	
		#region ExcelLoad
		public void ExcelLoad(string path , string language) {
			Chance.ExcelLoad(path, language);
		}
		#endregion
		
		#region ReadString
		public void ReadString(Stream stream) {
			StreamReader reader = new StreamReader(stream);
			System.Collections.Generic.Dictionary<string, string> map = new System.Collections.Generic.Dictionary<string, string>();
			string line = string.Empty;
			while ((line = reader.ReadLine()) != null)
			{
				string[] data = line.Split('=');
				if (data.Length >= 2 && !map.ContainsKey(data[0])) {
					// The key is the text before the first '=' in lower case, and the value is
					// everything after it, with each literal backslash-n pair turned into a
					// newline; for A=b=c the entry is a -> b=c. Lines without '=' are skipped.
					map[data[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace("\\n", "\n");
				}
			}
			
			Chance.ReadString(map);
		}
		#endregion
	
		#region CheckReplaceFile
		public void CheckReplaceFile(string tempFileName, string fileName) 
		{
			if (System.IO.File.Exists(fileName))
			{
				bool bExist = true;
				System.IO.BinaryReader _dst_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader _src_reader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				// Different lengths mean the file has changed. Equal lengths also keep the source
				// reads below within the file.
				if (_dst_reader.BaseStream.Length != _src_reader.BaseStream.Length)
				{
					bExist = false;
				}
			
				while(bExist && (_dst_reader.BaseStream.Length > _dst_reader.BaseStream.Position))
				{
					if (_dst_reader.ReadByte() != _src_reader.ReadByte())
					{
						bExist = false;
						break;
					}
				}
			
				_dst_reader.BaseStream.Close();
				_src_reader.BaseStream.Close();
				// Copying only on a difference leaves an identical target file untouched.
				if (!bExist) System.IO.File.Copy(tempFileName, fileName, true);
			}
			else
			{
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}
		#endregion
	
	
		#region WriteFile
		public void WriteFile(string path) {
			string fileName = System.IO.Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
			Chance.WriteFile(stream);
			stream.Close();
	
			// The added "/" makes path itself count as the directory, so "out" and "out/" both
			// lead to WD_Chance.bytes inside out.
			CheckReplaceFile(fileName, System.IO.Path.GetDirectoryName(path + @"/") + @"/" + GetFileName() + ".bytes");
		}
		#endregion

		public string GetFileName() {
			return "WD_Chance";
		}

		#region ReadData to Table
		public void ReadStream(Stream stream) {
			this.Init();
			byte[] bTmp = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
			buffer.Init();
			int nSize = 1;
			while(nSize > 0)
			{
				try {
					nSize = stream.Read(bTmp, 0, bTmp.GetLength(0));
					buffer.addBuffer(bTmp, nSize);
					// readPacket is called until it returns false before the next 1024-byte chunk
					// is read, and the outer loop ends once Read returns 0. Packets whose
					// repository_id is not the Chance one are ignored.
					while(buffer.readPacket(ref packet))
					{
						ReaL.Protocol value = ReaL.ProtocolBroker.createProtocol(packet);
						if (value == null) break;
						switch(value.repository_id())
						{
							case "TBL.WD_Chance.Chance": Chance.Add(value as Chance.Values); break;
						}
					}
				}
	
				catch (System.Exception e) {
					System.Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		}
		#endregion
	}
}
