/*
 * Drives the WD_BGM table: Init resets BGMBase's containers and registers its factory, ExcelLoad
 * and ReadString hand work to BGMBase, WriteFile produces WD_BGM.bytes, and ReadStream rebuilds
 * rows from such a file. Output goes to a temp file first and replaces the target only when
 * contents differ.
 */
using System;
using System.IO;
using System.Collections.Generic;
				using ReaL;

namespace TBL.WD_BGM
{
	public class Loader : ILoader
	{
		public Loader() {}

		public void Init()
		{
			InitContainers();
			BGMBase.Values.Factory.Init();
		}
		public void InitContainers()
		{
			BGMBase.list.Clear();BGMBase.map.Clear();
		}
		public void ExcelLoad(string path, string language)
		{
			BGMBase.ExcelLoad(path, language);
		}
		public void ReadString(Stream stream)
		{
			StreamReader streamReader = new StreamReader(stream);
			Dictionary<string, string> map = new Dictionary<string, string>();
			string str = string.Empty;
			while ((str = streamReader.ReadLine()) != null)
			{
				string[] args = str.Split('=');
				// The value is everything after the first '=', so "Title=a=b\\nc" stores key
				// "title" with "a=b", newline, "c"; the first line for a lowercase key wins.
				if (args.Length >= 2)
				{
					if (map.ContainsKey(args[0]) == false)
						map[args[0].ToLower()] = str.Substring(str.IndexOf('=') + 1).Replace("\\n", "\n");
				}
			}
			BGMBase.ReadString(map);
		}

		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if (File.Exists(fileName))
			{
				bool isEqual = true;
				BinaryReader fileBinaryReader = new BinaryReader(File.OpenRead(fileName));
				BinaryReader tempFileBinaryReader = new BinaryReader(File.OpenRead(tempFileName));
				// Different lengths settle the comparison; otherwise the byte loop walks two
				// equal-length files and stops at the first mismatch.
				if (fileBinaryReader.BaseStream.Length != tempFileBinaryReader.BaseStream.Length)
				{
					isEqual = false;
				}
				while (isEqual && fileBinaryReader.BaseStream.Length > fileBinaryReader.BaseStream.Position)
				{
					if (fileBinaryReader.ReadByte() != tempFileBinaryReader.ReadByte())
					{
						isEqual = false;
						break;
					}
				}
				fileBinaryReader.BaseStream.Close();
				tempFileBinaryReader.BaseStream.Close();
	            // Copying only on a difference leaves an unchanged target file untouched.
	            if (!isEqual) File.Copy(tempFileName, fileName, true);
			}
			else
			{            
	            File.Copy(tempFileName, fileName, true);
			}
		}
		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			FileStream fs	= new FileStream(tempFileName, System.IO.FileMode.Create);
			BGMBase.WriteFile(fs);
			fs.Close();

	        // Appending "/" makes GetDirectoryName return path itself, so "out" and "out/" both
	        // lead to out/WD_BGM.bytes.
	        CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path+"/")+"/"+GetFileName()+".bytes");
		}
		public string GetFileName()
		{
			return "WD_BGM";
		}

		public void ReadStream( Stream stream )
		{
			// Init clears loaded rows and registers the factory before any packet is decoded.
			Init();

			byte[] buffer	= new byte[1024];
			Packet packet			= new Packet();
			PacketBuffer packetBuffer	= new PacketBuffer();
			packetBuffer.Init();
			
			int length	= 1;
			// length starts at 1 to enter the loop; a read of 0 bytes at end of stream ends it
			// after one last drain.
			while(length > 0)
			{
				try
				{
					length	= stream.Read( buffer, 0, buffer.GetLength(0) );
					packetBuffer.addBuffer( buffer, length );
					
					// A chunk may yield zero or several packets; a null protocol stops this chunk
					// only, and other ids are ignored.
					while( packetBuffer.readPacket( ref packet ) == true )
					{
						Protocol protocol	= ReaL.ProtocolBroker.createProtocol( packet );
						if( protocol == null ) break;
						
						switch( protocol.repository_id() )
						{
						case "TBL.WD_BGM.BGMBase":			BGMBase.Add((BGMBase.Values)protocol);	break;
						}
					}
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex.ToString());
					throw ex;
				}
			}
			
			stream.Close();
		}
	}
}
