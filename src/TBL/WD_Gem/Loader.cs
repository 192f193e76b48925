/*
 * Loads the Gem table through GemInfo and writes it to WD_Gem.bytes. Init clears GemInfo's list
 * and map and registers its factory. The three-argument ExcelLoad fills the table, and WriteFile
 * replaces the output file only when its bytes change. ReadStream rebuilds GemInfo packet by
 * packet from such a file.
 */
#pragma warning disable 169
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
	namespace WD_Gem
	{
		public class Loader : ReaL.ILoader
		{
			static Dictionary<string, int> sNameIndex;
			public void Init ()
			{
				InitContainers();
				GemInfo.Values.Factory.Init ();
			}
			public void InitContainers()
			{
				GemInfo.list.Clear ();
				GemInfo.map.Clear ();
			}
			#region ILoader Members
			
			/// <summary>
			/// Forwards languageType to GemInfo. The two-argument overload below does nothing, so a
			/// spreadsheet load has to come through this one.
			/// </summary>
			public void ExcelLoad (string path, string language, string languageType)
			{
				GemInfo.ExcelLoad(path, language, languageType);
			}
			
			public void ExcelLoad (string path, string language)
			{
			}
			
			/// <summary>
			/// Lines are parsed as key=value, with the key lowercased and the value taken after the
			/// first '='; backslash-n is turned into a newline.
			/// </summary>
			public void ReadString (Stream stream)
			{
				StreamReader reader = new StreamReader(stream);
				Dictionary<string, string> map = new Dictionary<string, string>();
				string line = string.Empty;
				while ((line = reader.ReadLine()) != null)
				{
					string[] item = line.Split(new char[] {'='});
					if (item.Length >= 2 && !map.ContainsKey(item[0]))
					{
						map[item[0].ToLower()] = line.Substring(line.IndexOf('=') + 1).Replace("\\n", "\n");
					}
				}
				GemInfo.ReadString(map);
			}
			
			/// <summary>
			/// Copies only when the target is missing or differs; the length check comes first, so
			/// unequal sizes skip the byte loop.
			/// </summary>
			public void CheckReplaceFile(string tempFileName, string fileName)
			{
				if (File.Exists(fileName))
				{
					bool isSame = true;
					BinaryReader oldFile = new BinaryReader(File.OpenRead(fileName));
					BinaryReader newFile = new BinaryReader(File.OpenRead(tempFileName));
					if (oldFile.BaseStream.Length != newFile.BaseStream.Length)
					{
						isSame = false;
					}
					while ( isSame && oldFile.BaseStream.Length > oldFile.BaseStream.Position )
					{
						if (oldFile.ReadByte() != newFile.ReadByte())
						{
							isSame = false;
							break;
						}
					}
					oldFile.BaseStream.Close();
					newFile.BaseStream.Close();
					if (!isSame)
					{
						File.Copy(tempFileName, fileName, true);
					}
				}
				else
				{
					File.Copy(tempFileName, fileName, true);
				}
			}
			public void WriteFile (string path)
			{
				string tempFileName = Path.GetTempFileName();
				FileStream stream;
				stream = new FileStream(tempFileName, FileMode.Create);
				GemInfo.WriteFile(stream);
				stream.Close();
				// The trailing "/" makes GetDirectoryName return path itself as the target
				// directory.
				CheckReplaceFile(tempFileName, Path.GetDirectoryName (path + "/") + "/WD_Gem.bytes");
			}
			
			public string GetFileName()
			{
				return "WD_Gem";
			}
			
			/// <summary>
			/// Init first empties GemInfo and registers its factory. Chunks of 1024 bytes feed the
			/// buffer, and only "TBL.WD_Gem.GemInfo" packets are added.
			/// </summary>
			public void ReadStream (Stream stream)
			{
				Init();
				
				byte[] firstData = new byte[ 1024 ];
				ReaL.Packet packet = new ReaL.Packet();
				ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
				buffer.Init();
				int size = 1;
				while (size > 0)
				{
					try
					{
						size = stream.Read(firstData, 0, firstData.GetLength(0));
						buffer.addBuffer(firstData, size);
						while (buffer.readPacket(ref packet))
						{
							ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
							
							// A null protocol stops draining for this chunk, and reading continues
							// with the next.
							if (protocol == null)
							{
								break;
							}
							
							switch (protocol.repository_id())
							{
								case "TBL.WD_Gem.GemInfo":
									GemInfo.Add( ((GemInfo.Values)protocol) );
									break;
								default:
									break;
							}
						}
					}
					catch (Exception e)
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
}
#pragma warning restore 169
