/*
 * Loads the EventItem table from a spreadsheet or from a packet stream and writes it back to a
 * .bytes file. Loader is the ILoader entry point. Init clears the static list and map and
 * registers the record factory. ExcelLoad fills the table from the EventItem sheet, and WriteFile
 * serializes it to a temp file that is copied over WD_EventItem.bytes only when the content
 * differs. ReadStream rebuilds the table from such a file. EventItem.Values is the record and its
 * own codec, and the field order in Write and Read defines the file layout.
 */
#pragma warning disable 169
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
	namespace WD_EventItem
	{
		public class Loader : ReaL.ILoader
		{
			static Dictionary<string, int> sNameIndex;
			/// <summary>
			/// Clearing runs on every call, while factory registration happens only on the first.
			/// </summary>
			public void Init ()
			{
				InitContainers();
				EventItem.Values.Factory.Init ();
			}
			public void InitContainers()
			{
				EventItem.list.Clear ();
				EventItem.map.Clear ();
			}
			#region ILoader Members
			
			public void ExcelLoad (string path, string language)
			{
				EventItem.ExcelLoad(path, language);
			}
			
			/// <summary>
			/// Each line is split at '=', and lines without one are ignored. The key is lowercased,
			/// and the value is everything after the first '=', so "a=b=c" maps a to "b=c". The
			/// two-character sequence backslash-n becomes a newline. The map then goes to
			/// EventItem.ReadString, which returns without reading it.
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
				EventItem.ReadString(map);
			}
			
			/// <summary>
			/// Copies the temp file only when the target is missing or differs byte for byte, so an
			/// identical result leaves the target untouched. Lengths are compared first: 10 bytes
			/// against 12 sets isSame false and skips the loop, so it never reads past the shorter
			/// file.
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
					// Closing here releases both files before File.Copy overwrites fileName.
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
				EventItem.WriteFile(stream);
				// Closing flushes everything written, so the content is complete when
				// CheckReplaceFile reopens the temp file.
				stream.Close();
				// Appending "/" makes GetDirectoryName return the path itself: "out/data" becomes
				// "out/data/", whose directory is "out/data" with the platform's separator.
				CheckReplaceFile(tempFileName, Path.GetDirectoryName (path + "/") + "/WD_EventItem.bytes");
			}
			
			public string GetFileName()
			{
				return "WD_EventItem";
			}
			
			/// <summary>
			/// Init runs first, so the containers start empty and the factory is registered before
			/// ProtocolBroker.createProtocol builds records. Data arrives in 1024-byte chunks that
			/// are appended to the packet buffer, and readPacket hands out whole packets as they
			/// become complete. The outer loop ends when Read returns 0.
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
							
							// A null result stops draining the buffer for this chunk, and reading
							// resumes with the next chunk.
							if (protocol == null)
							{
								break;
							}
							
							// Only records whose repository_id matches EventItem are added; every
							// other packet is dropped.
							switch (protocol.repository_id())
							{
								case "TBL.WD_EventItem.EventItem":
									EventItem.Add( ((EventItem.Values)protocol) );
									break;
								default:
									break;
							}
						}
					}
					catch (Exception e)
					{
						// The exception is logged to the console and then rethrown to the caller.
						Console.WriteLine(e.ToString());
						throw e;
					}
				}
				stream.Close();
			}
			#endregion
			
		}
		/// <summary>
		/// Holds the static EventItem table: list keeps load order and map is keyed by AutoIndex,
		/// both shared with Loader.
		/// </summary>
		public class EventItem
		{
			[Serializable]
			public class Values : ReaL.Protocol
			{
				public int AutoIndex = 0;
				public string Comment = string.Empty;
				public string Category = string.Empty;
				public int NameIndex = 0;
				public int ItemIndex = 0;
				public int HeroIndex = 0;
				public int DropBoxIndex = 0;
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
				public override string repository_id()
				{
					return "TBL.WD_EventItem.EventItem";
				}
				public override void Init ()
				{
					Init(this);
				}
				public static void Init (Values self)
				{
					self.AutoIndex = 0;
					self.Comment = string.Empty;
					self.Category = string.Empty;
					self.NameIndex = 0;
					self.ItemIndex = 0;
					self.HeroIndex = 0;
					self.DropBoxIndex = 0;
				}
				public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance (); }
				public class Factory : ReaL.ProtocolFactory
				{
					public static Factory selfInstance = null;
					public static void Init ()
					{
						if (selfInstance != null)
						{
							return;
						}
						// Registers under "WD_EventItem" with number 0; Instance stays null until
						// this has run once.
						selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_EventItem", 0, new Factory ());
					}
					public static Factory Instance ()
					{
						return selfInstance;
					}
					public override string repository_id ()
					{
						return "TBL.WD_EventItem.EventItem";
					}
					public override ReaL.Protocol Create ()
					{
						return new Values ();
					}
				}
				public void CopyFrom (Values arg)
				{
					AutoIndex = arg.AutoIndex;
					Comment = arg.Comment;
					Category = arg.Category;
					NameIndex = arg.NameIndex;
					ItemIndex = arg.ItemIndex;
					HeroIndex = arg.HeroIndex;
					DropBoxIndex = arg.DropBoxIndex;
				}
				/// <summary>
				/// The non-short-circuit &amp; compares all seven fields; the result is true only
				/// when every one matches.
				/// </summary>
				public bool Compare (Values arg)
				{
					bool bResult = true;
					bResult &= AutoIndex == arg.AutoIndex;
					bResult &= Comment == arg.Comment;
					bResult &= Category == arg.Category;
					bResult &= NameIndex == arg.NameIndex;
					bResult &= ItemIndex == arg.ItemIndex;
					bResult &= HeroIndex == arg.HeroIndex;
					bResult &= DropBoxIndex == arg.DropBoxIndex;
					return bResult;
				}
				public override void WritePacket (ReaL.Packet packet)
				{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write (packet, this);
				}
				public override void ReadPacket (ReaL.Packet packet)
				{
					// Read needs a ref argument, so a local copy of this is passed and the fields
					// are filled in place.
					Values rValue = this;
					Read (packet, ref rValue);
				}
				/// <summary>
				/// Writes an int, two strings and then four ints; Read must consume them in this
				/// same order.
				/// </summary>
				public static void Write (ReaL.Packet packet, Values arg)
				{
					ReaL.Protocol.Write(packet, arg.AutoIndex);
					ReaL.Protocol.Write(packet, arg.Comment);
					ReaL.Protocol.Write(packet, arg.Category);
					ReaL.Protocol.Write(packet, arg.NameIndex);
					ReaL.Protocol.Write(packet, arg.ItemIndex);
					ReaL.Protocol.Write(packet, arg.HeroIndex);
					ReaL.Protocol.Write(packet, arg.DropBoxIndex);
				}
				public static void Read (ReaL.Packet packet, ref Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.AutoIndex);
					ReaL.Protocol.Read(packet, ref arg.Comment);
					ReaL.Protocol.Read(packet, ref arg.Category);
					ReaL.Protocol.Read(packet, ref arg.NameIndex);
					ReaL.Protocol.Read(packet, ref arg.ItemIndex);
					ReaL.Protocol.Read(packet, ref arg.HeroIndex);
					ReaL.Protocol.Read(packet, ref arg.DropBoxIndex);
				}
			}
			public static List<Values> list = new List<Values>();
			public static Dictionary<int, Values> map = new Dictionary<int, Values>();
			/// <summary>
			/// A repeated AutoIndex leaves both records in list, but map keeps only the last one.
			/// </summary>
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.AutoIndex] = item;
				
			}
			
			/// <summary>
			/// Uses the same row rules: start at index 4, stop at EOF or an empty first cell, and
			/// skip '#'. All seven columns are read with no language choice, and language only
			/// picks the sheet. Convert.ToInt32 throws on text that is not an integer or is out of
			/// int range.
			/// </summary>
			public static void ExcelLoad (string path, string language)
			{
				int nRow = 0;
				int nCol = 0;
				ExcelImporter importer = new ExcelImporter();
				try
				{
					importer.Open(path);
					string[,] sheet = importer.GetSheet("EventItem", language);
					list.Clear();
					for (nRow = 4; nRow < sheet.GetLength(0); ++nRow)
					{
						Values itemInfo = new Values();
						if (sheet[nRow, 0].ToUpper() == "EOF" || sheet[nRow, 0].Length == 0) break;
						if (sheet[nRow, 0][0] == '#') continue;
						itemInfo.AutoIndex = Convert.ToInt32(sheet[nRow, 0]);nCol++;
						itemInfo.Comment = Convert.ToString(sheet[nRow, 1]);nCol++;
						itemInfo.Category = Convert.ToString(sheet[nRow, 2]);nCol++;
						itemInfo.NameIndex = Convert.ToInt32(sheet[nRow, 3]);nCol++;
						itemInfo.ItemIndex = Convert.ToInt32(sheet[nRow, 4]);nCol++;
						itemInfo.HeroIndex = Convert.ToInt32(sheet[nRow, 5]);nCol++;
						itemInfo.DropBoxIndex = Convert.ToInt32(sheet[nRow, 6]);nCol++;
						// A repeated AutoIndex throws here, and the catch reports it with its row.
						foreach (var info in list)
						{
							if (info.AutoIndex == itemInfo.AutoIndex)
							{
								throw new Exception("EventItem.AutoIndex:" + info.AutoIndex + ") Duplicated!!");
							}
						}
						Add(itemInfo);
					}
				}
				catch (Exception e)
				{
					// Reports the row one-based, so nRow 4 prints as row 5; 65 is the code of 'A',
					// so a count of 4 prints as E.
					throw new Exception(" convert failure : excel(WD_EventItem).sheet(EventItem) row:" + (nRow + 1) + " col:" + Convert.ToChar(nCol + 65) + "\n" + e.ToString());
				}
				importer.Dispose();
			}
			
			public static void ReadString (Dictionary<string, string> map)
			{
				return;
			}
			/// <summary>
			/// Reuses one packet: it is cleared, filled, marked valid and written for each record
			/// in list order.
			/// </summary>
			public static void WriteFile (Stream stream)
			{
				ReaL.Packet packet = new ReaL.Packet();
				foreach (var info in list)
				{
					packet.clear();
					info.WritePacket(packet);
					packet.setValidPacket(true);
					stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
				}
			}
			
		}
	}
}
#pragma warning restore 169
