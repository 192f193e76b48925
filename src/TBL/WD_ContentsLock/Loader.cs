/*
 * Implements ReaL.ILoader for the ContentsLock table over ContentsLockBase's static list and map.
 * Init clears both containers and registers the Values factory; ReadStream calls Init first, so
 * every binary load starts from an empty table. The three-argument ExcelLoad forwards to
 * ContentsLockBase. WriteFile writes packets to a temporary file and copies it to the .bytes
 * target only when the content differs.
 */
using System;
using System.IO;

namespace TBL.WD_ContentsLock
{
	public class Loader : ReaL.ILoader {
		public Loader() {}
		
		public void Init()
		{
			this.InitContainers();
			ContentsLockBase.Values.Factory.Init();
		}
	
		public void InitContainers() {
			ContentsLockBase.list.Clear();
			ContentsLockBase.map.Clear();
		}
	
		#region ExcelLoad
		public void ExcelLoad(string path , string language , string languageType ) {
			ContentsLockBase.ExcelLoad(path, language, languageType);
		}
	
		public void ExcelLoad(string path , string language) {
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
					// The key is the part before the first '=', lower-cased, and the value is
					// everything after that '=', with each literal backslash-n replaced by a
					// newline; "Name=a=b" gives name -> a=b. Lines lacking '=' are ignored.
					map[data[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace("\\n", "\n");
				}
			}
			
			ContentsLockBase.ReadString(map);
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
				// Unequal lengths already mean a change. Equal lengths let the byte loop read both
				// files in step without overrunning the source.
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
				// An unchanged file is not rewritten; the copy happens only after a mismatch.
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
			ContentsLockBase.WriteFile(stream);
			stream.Close();
	
			// Adding "/" first makes GetDirectoryName return path itself, so "bin" and "bin/" both
			// target WD_ContentsLock.bytes inside bin.
			CheckReplaceFile(fileName, System.IO.Path.GetDirectoryName(path + @"/") + @"/" + GetFileName() + ".bytes");
		}
		#endregion

		public string GetFileName() {
			return "WD_ContentsLock";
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
					// Every packet readPacket yields is processed before another 1024-byte chunk
					// is read, and the loop ends when Read returns 0. Packets with a different
					// repository_id are skipped by the switch.
					while(buffer.readPacket(ref packet))
					{
						ReaL.Protocol value = ReaL.ProtocolBroker.createProtocol(packet);
						if (value == null) break;
						switch(value.repository_id())
						{
							case "TBL.WD_ContentsLock.ContentsLockBase": ContentsLockBase.Add(value as ContentsLockBase.Values); break;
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
