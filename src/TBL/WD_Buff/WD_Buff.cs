/*
 * Groups six spreadsheet-backed tables under one loader that clears them, fills them from a
 * workbook, writes them into one binary file and reads that file back. Each table class keeps a
 * static list and an int-keyed dictionary filled through Add. Its nested Values writes and reads
 * its own fields as a packet. WriteFile concatenates every table's packets into a temp file and
 * replaces WD_Buff.bytes only when the content changed. ReadStream runs Init first, turns the
 * reassembled packets into Protocol objects through ProtocolBroker, and routes each to its table
 * by repository_id.
 */
namespace TBL.WD_Buff {
	public class Loader : ReaL.ILoader {
		public Loader() {
		}

		/// <summary>
		/// Clears the data first, then registers the factories; since each Factory.Init returns
		/// early when already registered, a second call only empties the tables.
		/// </summary>
		public void Init() {
			InitContainers();
			TBL.WD_Buff.BuffBase.Values.Factory.Init();
			TBL.WD_Buff.BuffRange.Values.Factory.Init();
			TBL.WD_Buff.BuffBattleStat.Values.Factory.Init();
			TBL.WD_Buff.BuffTownStat.Values.Factory.Init();
			TBL.WD_Buff.BuffTriggerStat.Values.Factory.Init();
			TBL.WD_Buff.BuffProduction.Values.Factory.Init();
		}

		public void InitContainers() {
			TBL.WD_Buff.BuffBase.list.Clear();
			TBL.WD_Buff.BuffBase.map.Clear();
			TBL.WD_Buff.BuffRange.list.Clear();
			TBL.WD_Buff.BuffRange.map.Clear();
			TBL.WD_Buff.BuffBattleStat.list.Clear();
			TBL.WD_Buff.BuffBattleStat.map.Clear();
			TBL.WD_Buff.BuffTownStat.list.Clear();
			TBL.WD_Buff.BuffTownStat.map.Clear();
			TBL.WD_Buff.BuffTriggerStat.list.Clear();
			TBL.WD_Buff.BuffTriggerStat.map.Clear();
			TBL.WD_Buff.BuffProduction.list.Clear();
			TBL.WD_Buff.BuffProduction.map.Clear();
		}

		/// <summary>
		/// Tables load in a fixed order from the same workbook; an exception from one stops the
		/// rest, so tables after it keep whatever they held before.
		/// </summary>
		public void ExcelLoad(string path, string language, string languageType) {
			TBL.WD_Buff.BuffBase.ExcelLoad(path, language, languageType);
			TBL.WD_Buff.BuffRange.ExcelLoad(path, language, languageType);
			TBL.WD_Buff.BuffBattleStat.ExcelLoad(path, language, languageType);
			TBL.WD_Buff.BuffTownStat.ExcelLoad(path, language, languageType);
			TBL.WD_Buff.BuffTriggerStat.ExcelLoad(path, language, languageType);
			TBL.WD_Buff.BuffProduction.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad(string path, string language) {
		}

		/// <summary>
		/// Builds a key/value map from "key=value" lines and hands it to each table.
		/// </summary>
		public void ReadString(System.IO.Stream stream) {
			System.IO.StreamReader sr = new System.IO.StreamReader(stream);
			System.Collections.Generic.Dictionary<string, string> map = new System.Collections.Generic.Dictionary<string, string>();
			string input = string.Empty;
			while((input = sr.ReadLine()) != null) {
				string[] token = input.Split(new char[] { '=' });
				// Fewer than two tokens means the line has no '=' and is skipped.
				if(token.Length < 2)
					continue;
				if(!map.ContainsKey(token[0]))
					map[token[0].ToLower()] = input.Substring(input.IndexOf('=') + 1).Replace("\\n", "\n");
			}
			TBL.WD_Buff.BuffBase.ReadString(map);
			TBL.WD_Buff.BuffRange.ReadString(map);
			TBL.WD_Buff.BuffBattleStat.ReadString(map);
			TBL.WD_Buff.BuffTownStat.ReadString(map);
			TBL.WD_Buff.BuffTriggerStat.ReadString(map);
			TBL.WD_Buff.BuffProduction.ReadString(map);
		}
		// 파일이 최신인지 확인하여 replace
		public void CheckReplaceFile(string tempFileName, string fileName) {
			// When the target does not exist yet, the temp file is copied straight over.
			if(System.IO.File.Exists(fileName)) {
				bool bReplace = true;
				System.IO.BinaryReader fileReader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
				// Different lengths already mean different content, so the byte loop is skipped.
				if(fileReader.BaseStream.Length != tempReader.BaseStream.Length) {
					bReplace = false;
				}
				// Lengths are equal here, so both readers advance in step until a mismatch or the
				// end.
				while(bReplace && fileReader.BaseStream.Length > fileReader.BaseStream.Position) {
					if(fileReader.ReadByte() != tempReader.ReadByte()) {
						bReplace = false;
						break;
					}
				}
				fileReader.BaseStream.Close();
				tempReader.BaseStream.Close();

				// bReplace stays true only when the contents match; the copy happens only when
				// they differ, so an identical target is left untouched.
				if(bReplace != true)
					System.IO.File.Copy(tempFileName, fileName, true);
			} else {
				System.IO.File.Copy(tempFileName, fileName, true);
			}
		}

		public void WriteFile(string path) {
			// Everything is written to a temp file first so the target changes only through
			// CheckReplaceFile.
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.Stream tempstream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
			// This order fixes the order of records in the file; ReadStream does not rely on it
			// because it dispatches by repository_id.
			TBL.WD_Buff.BuffBase.WriteFile(tempstream);
			TBL.WD_Buff.BuffRange.WriteFile(tempstream);
			TBL.WD_Buff.BuffBattleStat.WriteFile(tempstream);
			TBL.WD_Buff.BuffTownStat.WriteFile(tempstream);
			TBL.WD_Buff.BuffTriggerStat.WriteFile(tempstream);
			TBL.WD_Buff.BuffProduction.WriteFile(tempstream);
			tempstream.Close();
			// Appending "/" makes GetDirectoryName return the path itself, e.g. "Data/Out" becomes
			// "Data/Out/" and then "Data/Out", so the file lands inside path.
			CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path + "/") + "/WD_Buff.bytes"); 
		}

		/// <summary>
		/// Base name of the ".bytes" file that WriteFile produces.
		/// </summary>
		public string GetFileName() {
			return "WD_Buff";
		}

		public void ReadStream(System.IO.Stream stream) {
			// Clears the tables and registers the factories before any packet is decoded.
			Init();
			byte[] buffer = new byte[1024];
			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer pbuf = new ReaL.PacketBuffer();
			pbuf.Init();
			// Starts at 1 so the loop runs once; it ends when Read returns 0 at end of stream.
			int Length = 1;
			while(Length > 0) {
				try {
					Length = stream.Read(buffer, 0, buffer.GetLength(0));
					// Each chunk of up to 1024 bytes is appended to pbuf, and the inner loop
					// drains every packet readPacket returns before the next read.
					pbuf.addBuffer(buffer, Length);
					while(pbuf.readPacket(ref packet)) {
						ReaL.Protocol proto = ReaL.ProtocolBroker.createProtocol(packet);
						// A null result ends only the inner loop; the outer loop still reads the
						// next chunk.
						if(proto == null)
							break;
						// A repository_id with no matching case is ignored.
						switch(proto.repository_id()) {
							case "TBL.WD_Buff.BuffBase":
								TBL.WD_Buff.BuffBase.Add((TBL.WD_Buff.BuffBase.Values)proto);
								break;
							case "TBL.WD_Buff.BuffRange":
								TBL.WD_Buff.BuffRange.Add((TBL.WD_Buff.BuffRange.Values)proto);
								break;
							case "TBL.WD_Buff.BuffBattleStat":
								TBL.WD_Buff.BuffBattleStat.Add((TBL.WD_Buff.BuffBattleStat.Values)proto);
								break;
							case "TBL.WD_Buff.BuffTownStat":
								TBL.WD_Buff.BuffTownStat.Add((TBL.WD_Buff.BuffTownStat.Values)proto);
								break;
							case "TBL.WD_Buff.BuffTriggerStat":
								TBL.WD_Buff.BuffTriggerStat.Add((TBL.WD_Buff.BuffTriggerStat.Values)proto);
								break;
							case "TBL.WD_Buff.BuffProduction":
								TBL.WD_Buff.BuffProduction.Add((TBL.WD_Buff.BuffProduction.Values)proto);
								break;
						}
					}
				} catch (System.Exception e) {
					System.Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		}
	}

	public class BuffBase {

		[System.Serializable]
		public class Values : ReaL.Protocol {
			/// <summary>
			/// Key for map and for ExcelLoad's duplicate check; parsed from column 0.
			/// </summary>
			public int BuffIndex = 0;
			public string BuffCategory = string.Empty;
			public string BuffUseType = string.Empty;
			public string BuffEffectType = string.Empty;
			public short GroupNumber = 0;
			public float BuffTime = 0f;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;
			public int BuffName_Index = 0;
			public int BuffDescription_Index = 0;

			public override ReaL.Protocol Create() {
				return new TBL.WD_Buff.BuffBase.Values();
			}

			public override string repository_id() {
				return "TBL.WD_Buff.BuffBase";
			}

			public override void Init() {
				Init(this);
			}

			public static void Init(TBL.WD_Buff.BuffBase.Values self) {
				self.BuffIndex = 0;
				self.BuffCategory = string.Empty;
				self.BuffUseType = string.Empty;
				self.BuffEffectType = string.Empty;
				self.GroupNumber = 0;
				self.BuffTime = 0f;
				self.AtlasName = string.Empty;
				self.SpriteName = string.Empty;
				self.BuffName_Index = 0;
				self.BuffDescription_Index = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return TBL.WD_Buff.BuffBase.Values.Factory.Instance();
			}

			public void CopyFrom(TBL.WD_Buff.BuffBase.Values arg) {
				BuffIndex = arg.BuffIndex;
				BuffCategory = arg.BuffCategory;
				BuffUseType = arg.BuffUseType;
				BuffEffectType = arg.BuffEffectType;
				GroupNumber = arg.GroupNumber;
				BuffTime = arg.BuffTime;
				AtlasName = arg.AtlasName;
				SpriteName = arg.SpriteName;
				BuffName_Index = arg.BuffName_Index;
				BuffDescription_Index = arg.BuffDescription_Index;
			}

			/// <summary>
			/// Every field is compared, including an exact == on the float BuffTime.
			/// </summary>
			public bool Compare(TBL.WD_Buff.BuffBase.Values arg) {
				bool res = true;
				res &= BuffIndex == arg.BuffIndex;
				res &= BuffCategory == arg.BuffCategory;
				res &= BuffUseType == arg.BuffUseType;
				res &= BuffEffectType == arg.BuffEffectType;
				res &= GroupNumber == arg.GroupNumber;
				res &= BuffTime == arg.BuffTime;
				res &= AtlasName == arg.AtlasName;
				res &= SpriteName == arg.SpriteName;
				res &= BuffName_Index == arg.BuffName_Index;
				res &= BuffDescription_Index == arg.BuffDescription_Index;
				return res;
			}

			/// <summary>
			/// Fields follow in the order fixed by Write below.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, this);
				TBL.WD_Buff.BuffBase.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				TBL.WD_Buff.BuffBase.Values tempVal = this;
				TBL.WD_Buff.BuffBase.Values.Read(packet, ref tempVal);
			}

			public class Factory : ReaL.ProtocolFactory {
				public static TBL.WD_Buff.BuffBase.Values.Factory selfInstance = null;
				/// <summary>
				/// Returns early once registered, so repeated Loader.Init calls register only once.
				/// </summary>
				public static void Init() {
					if(selfInstance != null) {
						return;
					}

					selfInstance = (TBL.WD_Buff.BuffBase.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Buff", 0, new TBL.WD_Buff.BuffBase.Values.Factory());
				}

				public static TBL.WD_Buff.BuffBase.Values.Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return "TBL.WD_Buff.BuffBase";
				}

				public override ReaL.Protocol Create() {
					return new TBL.WD_Buff.BuffBase.Values();
				}
			}

			/// <summary>
			/// Each value is written in turn, and Read below must consume them in exactly this
			/// order.
			/// </summary>
			public static void Write(ReaL.Packet packet, TBL.WD_Buff.BuffBase.Values arg) {
				ReaL.Protocol.Write(packet, arg.BuffIndex);
				ReaL.Protocol.Write(packet, arg.BuffCategory);
				ReaL.Protocol.Write(packet, arg.BuffUseType);
				ReaL.Protocol.Write(packet, arg.BuffEffectType);
				ReaL.Protocol.Write(packet, arg.GroupNumber);
				ReaL.Protocol.Write(packet, arg.BuffTime);
				ReaL.Protocol.Write(packet, arg.AtlasName);
				ReaL.Protocol.Write(packet, arg.SpriteName);
				ReaL.Protocol.Write(packet, arg.BuffName_Index);
				ReaL.Protocol.Write(packet, arg.BuffDescription_Index);
			}

			/// <summary>
			/// Order mirrors Write field for field; a new field has to be added to both in the same
			/// position.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.WD_Buff.BuffBase.Values arg) {
				ReaL.Protocol.Read(packet, ref arg.BuffIndex);
				ReaL.Protocol.Read(packet, ref arg.BuffCategory);
				ReaL.Protocol.Read(packet, ref arg.BuffUseType);
				ReaL.Protocol.Read(packet, ref arg.BuffEffectType);
				ReaL.Protocol.Read(packet, ref arg.GroupNumber);
				ReaL.Protocol.Read(packet, ref arg.BuffTime);
				ReaL.Protocol.Read(packet, ref arg.AtlasName);
				ReaL.Protocol.Read(packet, ref arg.SpriteName);
				ReaL.Protocol.Read(packet, ref arg.BuffName_Index);
				ReaL.Protocol.Read(packet, ref arg.BuffDescription_Index);
			}
		}

		public static System.Collections.Generic.List<TBL.WD_Buff.BuffBase.Values> list = new System.Collections.Generic.List<TBL.WD_Buff.BuffBase.Values>();
		public static System.Collections.Generic.Dictionary<int, TBL.WD_Buff.BuffBase.Values> map = new System.Collections.Generic.Dictionary<int, TBL.WD_Buff.BuffBase.Values>();

		/// <summary>
		/// list keeps every item in order, while map keeps the last item per BuffIndex.
		/// </summary>
		public static void Add(TBL.WD_Buff.BuffBase.Values item) {
			list.Add(item);
			map[item.BuffIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter imp = new ExcelImporter();
			try {
				imp.Open(path);
				string[,] sheet = imp.GetSheet("BuffBase", language);
				// Emptied before parsing so the duplicate check only sees rows from this load.
				list.Clear();
				// Data starts at index 4, so the first four sheet rows are never parsed.
				for(row = 4; row < sheet.GetLength(0); row++) {
					TBL.WD_Buff.BuffBase.Values val = new TBL.WD_Buff.BuffBase.Values();
					if(((string)sheet[row, 0]).ToUpper() == "EOF") { 
						break;
					}

					// An empty first cell ends the sheet, and checking Length first keeps the '#'
					// test from indexing an empty string.
					if(sheet[row, 0].Length == 0)
						break;

					// A '#' in the first character skips just that row.
					if(sheet[row, 0][0] == '#')
						continue;
					// Column 1 is never read; fields come from column 0 and columns 2 through 10.
					val.BuffIndex = System.Convert.ToInt32(sheet[row, 0]);
					col++;
					val.BuffCategory = System.Convert.ToString(sheet[row, 2]);
					col++;
					val.BuffUseType = System.Convert.ToString(sheet[row, 3]);
					col++;
					val.BuffEffectType = System.Convert.ToString(sheet[row, 4]);
					col++;
					val.GroupNumber = System.Convert.ToInt16(sheet[row, 5]);
					col++;
					// Convert.ToSingle parses with the current culture, so the decimal separator
					// expected depends on the machine running the load.
					val.BuffTime = System.Convert.ToSingle(sheet[row, 6]);
					col++;
					val.AtlasName = System.Convert.ToString(sheet[row, 7]);
					col++;
					val.SpriteName = System.Convert.ToString(sheet[row, 8]);
					col++;
					val.BuffName_Index = System.Convert.ToInt32(sheet[row, 9]);
					col++;
					val.BuffDescription_Index = System.Convert.ToInt32(sheet[row, 10]);
					col++;
					// A repeated BuffIndex throws here and is rewrapped by the catch with the row
					// number.
					foreach(TBL.WD_Buff.BuffBase.Values GetItem in list) {
						if(GetItem.BuffIndex == val.BuffIndex) { 
							throw new System.Exception("" + "BuffBase.BuffIndex:" + GetItem.BuffIndex + ") Duplicated!!");
						}
					}
					Add(val);
				}
			} catch (System.Exception e) {
				// row + 1 gives a 1-based row; the letter is 'A' plus the running count of
				// converted fields, e.g. a count of 10 gives 'K'.
				throw new System.Exception(" convert failure : excel(WD_Buff).sheet(BuffBase)"
					+ " row:" + (row + 1) + " col:" + (System.Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			imp.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map) {
		}

		/// <summary>
		/// Appends one packet per record in list order, reusing a single cleared packet object.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach(TBL.WD_Buff.BuffBase.Values v in list) {
				packet.clear();
				v.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}

	public class BuffRange {

		[System.Serializable]
		public class Values : ReaL.Protocol {
			/// <summary>
			/// Key for map and for the duplicate check below.
			/// </summary>
			public int BuffIndex = 0;
			public string AttackTarget = string.Empty;
			/// <summary>
			/// Stored as the raw cell text; nothing here splits it.
			/// </summary>
			public string TargetEntityIndexes = string.Empty;

			public override ReaL.Protocol Create() {
				return new TBL.WD_Buff.BuffRange.Values();
			}

			public override string repository_id() {
				return "TBL.WD_Buff.BuffRange";
			}

			public override void Init() {
				Init(this);
			}

			public static void Init(TBL.WD_Buff.BuffRange.Values self) {
				self.BuffIndex = 0;
				self.AttackTarget = string.Empty;
				self.TargetEntityIndexes = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject() {
				return TBL.WD_Buff.BuffRange.Values.Factory.Instance();
			}

			public void CopyFrom(TBL.WD_Buff.BuffRange.Values arg) {
				BuffIndex = arg.BuffIndex;
				AttackTarget = arg.AttackTarget;
				TargetEntityIndexes = arg.TargetEntityIndexes;
			}

			/// <summary>
			/// All three fields are compared, with strings compared by value.
			/// </summary>
			public bool Compare(TBL.WD_Buff.BuffRange.Values arg) {
				bool res = true;
				res &= BuffIndex == arg.BuffIndex;
				res &= AttackTarget == arg.AttackTarget;
				res &= TargetEntityIndexes == arg.TargetEntityIndexes;
				return res;
			}

			public override void WritePacket(ReaL.Packet packet) {
				ReaL.Protocol.Write(packet, this);
				TBL.WD_Buff.BuffRange.Values.Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet) {
				TBL.WD_Buff.BuffRange.Values tempVal = this;
				TBL.WD_Buff.BuffRange.Values.Read(packet, ref tempVal);
			}

			public class Factory : ReaL.ProtocolFactory {
				public static TBL.WD_Buff.BuffRange.Values.Factory selfInstance = null;
				/// <summary>
				/// Returns early once registered, so the broker sees this factory only once.
				/// </summary>
				public static void Init() {
					if(selfInstance != null) {
						return;
					}

					selfInstance = (TBL.WD_Buff.BuffRange.Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Buff", 1, new TBL.WD_Buff.BuffRange.Values.Factory());
				}

				public static TBL.WD_Buff.BuffRange.Values.Factory Instance() {
					return selfInstance;
				}

				public override string repository_id() {
					return "TBL.WD_Buff.BuffRange";
				}

				public override ReaL.Protocol Create() {
					return new TBL.WD_Buff.BuffRange.Values();
				}
			}

			public static void Write(ReaL.Packet packet, TBL.WD_Buff.BuffRange.Values arg) {
				ReaL.Protocol.Write(packet, arg.BuffIndex);
				ReaL.Protocol.Write(packet, arg.AttackTarget);
				ReaL.Protocol.Write(packet, arg.TargetEntityIndexes);
			}

			/// <summary>
			/// Consumes values in the same order Write emits them.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref TBL.WD_Buff.BuffRange.Values arg) {
				ReaL.Protocol.Read(packet, ref arg.BuffIndex);
				ReaL.Protocol.Read(packet, ref arg.AttackTarget);
				ReaL.Protocol.Read(packet, ref arg.TargetEntityIndexes);
			}

		}

		public static System.Collections.Generic.List<TBL.WD_Buff.BuffRange.Values> list = new System.Collections.Generic.List<TBL.WD_Buff.BuffRange.Values>();
		public static System.Collections.Generic.Dictionary<int, TBL.WD_Buff.BuffRange.Values> map = new System.Collections.Generic.Dictionary<int, TBL.WD_Buff.BuffRange.Values>();

		/// <summary>
		/// list keeps every item, while map keeps the last one per BuffIndex.
		/// </summary>
		public static void Add(TBL.WD_Buff.BuffRange.Values item) {
			list.Add(item);
			map[item.BuffIndex] = item;
		}

		public static void ExcelLoad(string path, string language, string languageType) {
			int row = 0;
			int col = 0;
			ExcelImporter imp = new ExcelImporter();
			try {
				imp.Open(path);
				string[,] sheet = imp.GetSheet("BuffRange", language);
				list.Clear();
				// Same row rules as BuffBase: start at index 4, stop on EOF or an empty first
				// cell, and skip '#' rows.
				for(row = 4; row < sheet.GetLength(0); row++) {
					TBL.WD_Buff.BuffRange.Values val = new TBL.WD_Buff.BuffRange.Values();
					if(((string)sheet[row, 0]).ToUpper() == "EOF") { 
						break;
					}

					if(sheet[row, 0].Length == 0)
						break;

					if(sheet[row, 0][0] == '#')
						continue;
					// Column 1 is skipped; the other fields come from columns 2 and 3.
					val.BuffIndex = System.Convert.ToInt32(sheet[row, 0]);
					col++;
					val.AttackTarget = System.Convert.ToString(sheet[row, 2]);
					col++;
					val.TargetEntityIndexes = System.Convert.ToString(sheet[row, 3]);
					col++;
					// A repeated BuffIndex throws before Add and is reported by the catch below.
					foreach(TBL.WD_Buff.BuffRange.Values GetItem in list) {
						if(GetItem.BuffIndex == val.BuffIndex) { 
							throw new System.Exception("" + "BuffRange.BuffIndex:" + GetItem.BuffIndex + ") Duplicated!!");
						}
					}
					Add(val);
				}
			} catch (System.Exception e) {
				// row + 1 gives a 1-based row; the letter is 'A' plus the running count of
				// converted fields.
				throw new System.Exception(" convert failure : excel(WD_Buff).sheet(BuffRange)"
					+ " row:" + (row + 1) + " col:" + (System.Convert.ToChar(col + 65)) + "\n" + e.ToString());
			}
			imp.Dispose();
		}

		public static void ReadString(System.Collections.Generic.Dictionary<string, string> map) {
		}

		/// <summary>
		/// Writes each record's packet to the shared stream, after any tables written before it.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream) {
			ReaL.Packet packet = new ReaL.Packet();
			foreach(TBL.WD_Buff.BuffRange.Values v in list) {
				packet.clear();
				v.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
