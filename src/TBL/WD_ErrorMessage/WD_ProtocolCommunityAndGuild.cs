/*
 * Loads two error-message tables, Community and Guild, from spreadsheet sheets and writes them out
 * as packets. Each table class keeps a static list in load order and a map keyed by AutoIndex.
 * ExcelLoad fills both through Add, and WriteFile serializes the list with one record per packet.
 * Each nested Values type is both the record and its own packet codec. Its Factory must be
 * registered through Factory.Init before factoryObject returns anything but null. The two classes
 * share one layout and differ in sheet name, registration number and the columns that hold the
 * message text.
 */
#pragma warning disable 169
using System;
using System.Collections.Generic;
using System.IO;
namespace TBL
{
	namespace WD_ErrorMessage
	{
		/// <summary>
		/// The list and map are static and shared process-wide, so every call to Add or ExcelLoad
		/// changes the same two containers.
		/// </summary>
		public class WD_ProtocolCommunity
		{
			[Serializable]
			public class Values : ReaL.Protocol
			{
				/// <summary>
				/// AutoIndex is the row key: ExcelLoad rejects a second row with the same value,
				/// and Add uses it as the map key.
				/// </summary>
				public short AutoIndex = 0;
				public short AlertLevel = 0;
				public short UseCheck = 0;
				public string Protocol = string.Empty;
				public string Message = string.Empty;
				/// <summary>
				/// Both this Create and the Factory's Create return a fresh Values with default
				/// fields, so a record can be built from an existing instance or from the
				/// registered factory.
				/// </summary>
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
				public override string repository_id()
				{
					return "TBL.WD_ErrorMessage.WD_ProtocolCommunity";
				}
				public override void Init ()
				{
					Init(this);
				}
				/// <summary>
				/// Resets every field to the same defaults as its initializer, so a reused object
				/// reads like a new one; the instance Init override delegates here.
				/// </summary>
				public static void Init (Values self)
				{
					self.AutoIndex = 0;
					self.AlertLevel = 0;
					self.UseCheck = 0;
					self.Protocol = string.Empty;
					self.Message = string.Empty;
				}
				public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance (); }
				public class Factory : ReaL.ProtocolFactory
				{
					public static Factory selfInstance = null;
					/// <summary>
					/// Registers only once, because a second call returns early when selfInstance
					/// is already set. The name and number are handed to the broker unchanged, and
					/// the returned object is cast back to Factory.
					/// </summary>
					public static void Init ()
					{
						if (selfInstance != null)
						{
							return;
						}
						selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_ErrorMessage", 5, new Factory ());
					}
					/// <summary>
					/// Returns null until Init has run, so factoryObject on any Values also yields
					/// null before then.
					/// </summary>
					public static Factory Instance ()
					{
						return selfInstance;
					}
					public override string repository_id ()
					{
						return "TBL.WD_ErrorMessage.WD_ProtocolCommunity";
					}
					public override ReaL.Protocol Create ()
					{
						return new Values ();
					}
				}
				/// <summary>
				/// Assigns every field. Strings are immutable, so sharing their references leaves
				/// the two records independent.
				/// </summary>
				public void CopyFrom (Values arg)
				{
					AutoIndex = arg.AutoIndex;
					AlertLevel = arg.AlertLevel;
					UseCheck = arg.UseCheck;
					Protocol = arg.Protocol;
					Message = arg.Message;
				}
				/// <summary>
				/// Uses &amp; rather than &amp;&amp;, so all five fields are compared even after a
				/// mismatch; string == compares contents. The result is true only when every field
				/// matches.
				/// </summary>
				public bool Compare (Values arg)
				{
					bool bResult = true;
					bResult &= AutoIndex == arg.AutoIndex;
					bResult &= AlertLevel == arg.AlertLevel;
					bResult &= UseCheck == arg.UseCheck;
					bResult &= Protocol == arg.Protocol;
					bResult &= Message == arg.Message;
					return bResult;
				}
				public override void WritePacket (ReaL.Packet packet)
				{
					// The base-class part goes into the packet first, and then the five fields are
					// written through Write.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write (packet, this);
				}
				public override void ReadPacket (ReaL.Packet packet)
				{
					// Read takes its argument by ref, and this cannot be passed that way, so a
					// local holding this is passed and the fields are filled in place on this
					// instance.
					Values rValue = this;
					Read (packet, ref rValue);
				}
				/// <summary>
				/// Writes the three shorts and then the two strings. Read consumes them in exactly
				/// this order, so any change must be made in both methods.
				/// </summary>
				public static void Write (ReaL.Packet packet, Values arg)
				{
					ReaL.Protocol.Write(packet, arg.AutoIndex);
					ReaL.Protocol.Write(packet, arg.AlertLevel);
					ReaL.Protocol.Write(packet, arg.UseCheck);
					ReaL.Protocol.Write(packet, arg.Protocol);
					ReaL.Protocol.Write(packet, arg.Message);
				}
				public static void Read (ReaL.Packet packet, ref Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.AutoIndex);
					ReaL.Protocol.Read(packet, ref arg.AlertLevel);
					ReaL.Protocol.Read(packet, ref arg.UseCheck);
					ReaL.Protocol.Read(packet, ref arg.Protocol);
					ReaL.Protocol.Read(packet, ref arg.Message);
				}
			}
			public static List<Values> list = new List<Values>();
			public static Dictionary<short, Values> map = new Dictionary<short, Values>();
			/// <summary>
			/// Appends to list and sets the map entry for AutoIndex; with a repeated key the list
			/// holds both records while the map keeps only the latest.
			/// </summary>
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.AutoIndex] = item;
				
			}
			
			/// <summary>
			/// Rows are read from index 4, so the first four sheet rows are skipped. language picks
			/// the sheet through the importer, and languageType picks the message column.
			/// </summary>
			public static void ExcelLoad (string path, string language, string languageType)
			{
				int nRow = 0;
				int nCol = 0;
				ExcelImporter importer = new ExcelImporter();
				try
				{
					importer.Open(path);
					string[,] sheet = importer.GetSheet("WD_ProtocolCommunity", language);
					list.Clear();
					for (nRow = 4; nRow < sheet.GetLength(0); ++nRow)
					{
						Values itemInfo = new Values();
						// A first cell of "EOF" in any letter case, or an empty first cell, ends
						// the load. The empty case is tested before the '#' check because indexing
						// [0] on an empty string would throw.
						if (sheet[nRow, 0].ToUpper() == "EOF" || sheet[nRow, 0].Length == 0) break;
						if (sheet[nRow, 0][0] == '#') continue;
						// Convert.ToInt16 throws on text that is not a whole number or falls
						// outside -32768..32767; the catch below rewraps that with the row.
						itemInfo.AutoIndex = Convert.ToInt16(sheet[nRow, 0]);nCol++;
						itemInfo.AlertLevel = Convert.ToInt16(sheet[nRow, 1]);nCol++;
						itemInfo.UseCheck = Convert.ToInt16(sheet[nRow, 2]);nCol++;
						itemInfo.Protocol = Convert.ToString(sheet[nRow, 3]);nCol++;
						// KOR, ENG, THA, PER and ARB read columns 4 to 8; any other languageType
						// leaves Message as string.Empty.
						if (languageType == "KOR")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 4]);nCol++;
						}
						else if (languageType == "ENG")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 5]);nCol++;
						}
						else if (languageType == "THA")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 6]);nCol++;
						}
						else if (languageType == "PER")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 7]);nCol++;
						}
						else if (languageType == "ARB")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 8]);nCol++;
						}
						// A linear scan over the rows loaded so far; a repeated AutoIndex throws,
						// and the catch adds the row number.
						foreach (var info in list)
						{
							if (info.AutoIndex == itemInfo.AutoIndex)
							{
								throw new Exception("WD_ProtocolCommunity.AutoIndex:" + info.AutoIndex + ") Duplicated!!");
							}
						}
						Add(itemInfo);
					}
				}
				catch (Exception e)
				{
					// nRow is zero-based, so adding 1 gives the spreadsheet's row: a failure at
					// nRow 4 reports row 5. Adding 65, the character code of 'A', turns the count
					// into a letter, so 2 prints as C.
					throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolCommunity) row:" + (nRow + 1) + " col:" + Convert.ToChar(nCol + 65) + "\n" + e.ToString());
				}
				importer.Dispose();
			}
			
			/// <summary>
			/// Returns at once; this table takes nothing from the string map.
			/// </summary>
			public static void ReadString (Dictionary<string, string> map)
			{
				return;
			}
			/// <summary>
			/// One packet object is reused: it is cleared before each record, marked valid, and
			/// then getPacketSize bytes of its buffer are written. An empty list writes nothing.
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
		/// <summary>
		/// Same layout and rules as WD_ProtocolCommunity, but it reads the WD_ProtocolGuild sheet
		/// and registers under number 6.
		/// </summary>
		public class WD_ProtocolGuild
		{
			[Serializable]
			public class Values : ReaL.Protocol
			{
				public short AutoIndex = 0;
				public short AlertLevel = 0;
				public short UseCheck = 0;
				public string Protocol = string.Empty;
				public string Message = string.Empty;
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
				public override string repository_id()
				{
					return "TBL.WD_ErrorMessage.WD_ProtocolGuild";
				}
				public override void Init ()
				{
					Init(this);
				}
				public static void Init (Values self)
				{
					self.AutoIndex = 0;
					self.AlertLevel = 0;
					self.UseCheck = 0;
					self.Protocol = string.Empty;
					self.Message = string.Empty;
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
						selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_ErrorMessage", 6, new Factory ());
					}
					public static Factory Instance ()
					{
						return selfInstance;
					}
					public override string repository_id ()
					{
						return "TBL.WD_ErrorMessage.WD_ProtocolGuild";
					}
					public override ReaL.Protocol Create ()
					{
						return new Values ();
					}
				}
				public void CopyFrom (Values arg)
				{
					AutoIndex = arg.AutoIndex;
					AlertLevel = arg.AlertLevel;
					UseCheck = arg.UseCheck;
					Protocol = arg.Protocol;
					Message = arg.Message;
				}
				public bool Compare (Values arg)
				{
					bool bResult = true;
					bResult &= AutoIndex == arg.AutoIndex;
					bResult &= AlertLevel == arg.AlertLevel;
					bResult &= UseCheck == arg.UseCheck;
					bResult &= Protocol == arg.Protocol;
					bResult &= Message == arg.Message;
					return bResult;
				}
				public override void WritePacket (ReaL.Packet packet)
				{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write (packet, this);
				}
				public override void ReadPacket (ReaL.Packet packet)
				{
					Values rValue = this;
					Read (packet, ref rValue);
				}
				public static void Write (ReaL.Packet packet, Values arg)
				{
					ReaL.Protocol.Write(packet, arg.AutoIndex);
					ReaL.Protocol.Write(packet, arg.AlertLevel);
					ReaL.Protocol.Write(packet, arg.UseCheck);
					ReaL.Protocol.Write(packet, arg.Protocol);
					ReaL.Protocol.Write(packet, arg.Message);
				}
				public static void Read (ReaL.Packet packet, ref Values arg)
				{
					ReaL.Protocol.Read(packet, ref arg.AutoIndex);
					ReaL.Protocol.Read(packet, ref arg.AlertLevel);
					ReaL.Protocol.Read(packet, ref arg.UseCheck);
					ReaL.Protocol.Read(packet, ref arg.Protocol);
					ReaL.Protocol.Read(packet, ref arg.Message);
				}
			}
			public static List<Values> list = new List<Values>();
			public static Dictionary<short, Values> map = new Dictionary<short, Values>();
			public static void Add(Values item)
			{
				list.Add(item);
				map[item.AutoIndex] = item;
				
			}
			
			/// <summary>
			/// Same row rules as the Community loader: start at index 4, stop at EOF or an empty
			/// first cell, skip rows starting with '#'. Here KOR through ARB read message columns 5
			/// to 9.
			/// </summary>
			public static void ExcelLoad (string path, string language, string languageType)
			{
				int nRow = 0;
				int nCol = 0;
				ExcelImporter importer = new ExcelImporter();
				try
				{
					importer.Open(path);
					string[,] sheet = importer.GetSheet("WD_ProtocolGuild", language);
					list.Clear();
					for (nRow = 4; nRow < sheet.GetLength(0); ++nRow)
					{
						Values itemInfo = new Values();
						if (sheet[nRow, 0].ToUpper() == "EOF" || sheet[nRow, 0].Length == 0) break;
						if (sheet[nRow, 0][0] == '#') continue;
						itemInfo.AutoIndex = Convert.ToInt16(sheet[nRow, 0]);nCol++;
						itemInfo.AlertLevel = Convert.ToInt16(sheet[nRow, 1]);nCol++;
						itemInfo.UseCheck = Convert.ToInt16(sheet[nRow, 2]);nCol++;
						itemInfo.Protocol = Convert.ToString(sheet[nRow, 3]);nCol++;
						if (languageType == "KOR")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 5]);nCol++;
						}
						else if (languageType == "ENG")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 6]);nCol++;
						}
						else if (languageType == "THA")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 7]);nCol++;
						}
						else if (languageType == "PER")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 8]);nCol++;
						}
						else if (languageType == "ARB")
						{
							itemInfo.Message = Convert.ToString(sheet[nRow, 9]);nCol++;
						}
						foreach (var info in list)
						{
							if (info.AutoIndex == itemInfo.AutoIndex)
							{
								throw new Exception("WD_ProtocolGuild.AutoIndex:" + info.AutoIndex + ") Duplicated!!");
							}
						}
						Add(itemInfo);
					}
				}
				catch (Exception e)
				{
					// Row is reported one-based, so nRow 4 prints as row 5; 65 is the code of 'A',
					// so a count of 3 prints as D.
					throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolGuild) row:" + (nRow + 1) + " col:" + Convert.ToChar(nCol + 65) + "\n" + e.ToString());
				}
				importer.Dispose();
			}
			
			public static void ReadString (Dictionary<string, string> map)
			{
				return;
			}
			/// <summary>
			/// Writes each record of list as its own packet into the stream, reusing one cleared
			/// packet object.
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
