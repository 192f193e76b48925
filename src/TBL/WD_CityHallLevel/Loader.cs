/*
 * Implements ReaL.ILoader for the CityHallLevel table, working on CityHallBase's static list and
 * map. Init empties both containers and registers the Values factory, and ReadStream starts with
 * Init, so each binary load begins from an empty table. WriteFile writes packets to a temporary
 * file and only replaces the .bytes output when its content differs.
 */
using System;
using System.IO;

namespace TBL.WD_CityHallLevel
{
	public class Loader : ReaL.ILoader {
		public Loader() {}
		
		public void Init()
		{
			this.InitContainers();
			CityHallBase.Values.Factory.Init();
		}
	
		public void InitContainers() {
			CityHallBase.list.Clear();
			CityHallBase.map.Clear();
		}
	
		#region ExcelLoad
		public void ExcelLoad(string path , string language) {
			CityHallBase.ExcelLoad(path, language);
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
					// Splits on the first '=': the lower-cased left side becomes the key, and the
					// rest becomes the value, with each literal backslash-n turned into a newline.
					// A line "Key=x=y" yields key -> x=y. Lines with no '=' are dropped.
					map[data[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace("\\n", "\n");
				}
			}
			
			CityHallBase.ReadString(map);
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
				// A size mismatch is enough to replace the file. With equal sizes, the byte loop
				// can read the source in step without running past its end.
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
				// An identical existing file is left as it is; only a differing one is
				// overwritten.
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
			CityHallBase.WriteFile(stream);
			stream.Close();
	
			// Appending "/" before GetDirectoryName keeps the last path segment as the directory,
			// so "data" and "data/" both target WD_CityHallLevel.bytes inside data.
			CheckReplaceFile(fileName, System.IO.Path.GetDirectoryName(path + @"/") + @"/" + GetFileName() + ".bytes");
		}
		#endregion

		public string GetFileName() {
			return "WD_CityHallLevel";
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
					// All packets readPacket can return are handled before the next 1024-byte
					// chunk is read; reading stops when Read returns 0. Packets with another
					// repository_id fall through the switch unused.
					while(buffer.readPacket(ref packet))
					{
						ReaL.Protocol value = ReaL.ProtocolBroker.createProtocol(packet);
						if (value == null) break;
						switch(value.repository_id())
						{
							case "TBL.WD_CityHallLevel.CityHallBase": CityHallBase.Add(value as CityHallBase.Values); break;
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
