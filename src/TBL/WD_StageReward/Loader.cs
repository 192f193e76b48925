/*
 * Drives the StageClearReward table: Init clears its containers and registers its packet factory,
 * ExcelLoad fills it from a spreadsheet, and WriteFile serialises it to WD_StageReward.bytes.
 * ReadStream restores the table from that packet stream, and ReadString parses key=value lines for
 * the table's ReadString.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_StageReward
{
	public class Loader : ReaL.ILoader
	{
		public Loader()
		{
		}
		public void Init()
		{
			InitContainers();
			StageClearReward.Values.Factory.Init();
		}

		public void InitContainers()
		{
			StageClearReward.list.Clear();
			StageClearReward.map.Clear();
		}

		public void ExcelLoad ( string path, string language, string languageType )
		{
			StageClearReward.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad ( string path, string language )
		{
		}

		public void ReadString (Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string, string>();
			string str= string.Empty;
			while ( (str = sr.ReadLine() ) != null)
			{
				string[] pair = str.Split('=');
				if(pair.Length >= 2 && !map.ContainsKey(pair[0]))
					map[pair[0].ToLower()] = str.Substring(str.IndexOf('=')+1).Replace("\\n", "\n");
			}
			StageClearReward.ReadString(map);
		}
		/// <summary>
		/// The target is replaced only if it is missing or differs in length or in any byte, so an
		/// unchanged output file is left untouched; both readers are closed before the copy.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if(File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader br0 = new BinaryReader(File.OpenRead(fileName));
				BinaryReader br1 = new BinaryReader(File.OpenRead(tempFileName));
				if(br0.BaseStream.Length != br1.BaseStream.Length)
					isEqual = false;
				while (isEqual && br0.BaseStream.Length > br0.BaseStream.Position)
				{
					if (br0.ReadByte() != br1.ReadByte())
					{
						isEqual = false;
						break;
					}
				}
				br0.BaseStream.Close();
				br1.BaseStream.Close();
				if(!isEqual)
				{
					File.Copy(tempFileName, fileName, true); 
				}
			}
			else
			{
				File.Copy(tempFileName, fileName, true); 
			}
		}

		public void WriteFile ( string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream os = new FileStream(tempFileName, FileMode.Create);
			StageClearReward.WriteFile(os);
			os.Close();
			// Appending "/" makes GetDirectoryName return the path itself: "out/data" becomes
			// "out/data/", which yields "out/data".
			CheckReplaceFile(tempFileName, Path.GetDirectoryName(path+"/") + "/WD_StageReward.bytes");
		}
		public string GetFileName()
		{
			return "WD_StageReward";
		}
		public void ReadStream(System.IO.Stream stream)
		{
			// Init clears the previous table first, so reading a stream replaces the table rather
			// than adding to it.
			Init();
			byte [] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer target = new ReaL.PacketBuffer();
			target.Init();
			int bytesRead = 1;
			while (bytesRead > 0)
			{
				try{
				bytesRead = stream.Read(buffer, 0, buffer.GetLength(0));
				target.addBuffer(buffer, bytesRead);
				// Drains each complete packet the buffer yields; packets with another
				// repository_id are ignored, and a null protocol stops draining this chunk.
				while (target.readPacket(ref packet))
				{
					ReaL.Protocol object_ = ReaL.ProtocolBroker.createProtocol(packet);
					if(object_==null)
						break;
					switch (object_.repository_id())
					{
						case "TBL.WD_StageReward.StageClearReward" :
						StageClearReward.Add((StageClearReward.Values)object_);
						break;
					}
				}}
				catch(System.Exception e)
				{
					System.Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		}
	}
}
