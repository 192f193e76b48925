using System;
using System.Collections.Generic;

namespace TBL.WD_MonthPackage
{
	/// <summary>
	/// Drives the monthly package table: import from the sheet, write WD_MonthPackage.bytes, and
	/// read it back (TableManager.LoadAllTables).
	/// </summary>
	public class Loader : ReaL.ILoader
	{
		public Loader(){}

		public void Init()
		{
			InitContainers();

			Reward.Values.Factory.Init();
		}
		public void InitContainers()
		{
			Reward.list.Clear();
			Reward.map.Clear();
		}

		public void ExcelLoad(string path, string language, string languageType)
		{
			Reward.ExcelLoad(path, language, languageType);
		}
		public void ExcelLoad(string path, string language)
		{
		}

		/// <summary>
		/// Parses "key=value" lines into a lowercase-keyed map; text after the first '=' is kept
		/// whole. A literal "\n" becomes a newline.
		/// </summary>
		public void ReadString(System.IO.Stream stream)
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(stream);

			Dictionary<string,string> map = new Dictionary<string, string>();
			string line = string.Empty;
			while ((line = sr.ReadLine()) != null)
			{
				string[] strSplit = line.Split(new char[]{'='});
				if( strSplit.Length >=2 && !map.ContainsKey(strSplit[0]) )
				{
					map[strSplit[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace("\\n","\n");
				}
			}

			Reward.ReadString(map);
		}

		/// <summary>
		/// Replaces fileName only when the bytes differ, so an unchanged table keeps its file.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if( System.IO.File.Exists(fileName) )
			{
				bool equals = true;
				System.IO.BinaryReader originalReader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));

				if( originalReader.BaseStream.Length != tempReader.BaseStream.Length )
					equals = false;

				while( equals && originalReader.BaseStream.Length > originalReader.BaseStream.Position )
				{
					if( originalReader.ReadByte() != tempReader.ReadByte() )
					{
						equals = false;
						break;
					}
				}

				originalReader.BaseStream.Close();
				tempReader.BaseStream.Close();
				
				if( !equals )
					System.IO.File.Copy(tempFileName, fileName, true);
			}
			else
				System.IO.File.Copy(tempFileName, fileName, true);
		}
		public void WriteFile(string path)
		{
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);

			Reward.WriteFile(stream);

			stream.Close();

			CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName( path + "/" ) + "/WD_MonthPackage.bytes" );	
		}

		public string GetFileName()
		{
			return "WD_MonthPackage";
		}

		/// <summary>
		/// Init clears the table first, so reading a stream replaces the current data.
		/// </summary>
		public void ReadStream(System.IO.Stream stream)
		{
			Init();

			byte[] _buffer = new byte[1024];
			ReaL.Packet _packet = new ReaL.Packet();

			ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
			buffer.Init();

			int nRead = 1;

			while( nRead > 0 )
			{
				try
				{	
					nRead = stream.Read(_buffer, 0, _buffer.GetLength(0));

					buffer.addBuffer(_buffer, nRead);
					while( buffer.readPacket(ref _packet) )
					{
						ReaL.Protocol _protocol = ReaL.ProtocolBroker.createProtocol(_packet);
						
						if( _protocol == null )
							break;

						switch( _protocol.repository_id() )
						{
						case "TBL.WD_MonthPackage.Reward": 
							Reward.Add((Reward.Values)_protocol); 
							break;
						}
					}
				}
				catch(Exception e)
				{
					System.Console.WriteLine(e.ToString());
					throw(e);
				}
			}

			stream.Close();
		}
	}
}
