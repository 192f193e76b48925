/*
 * Manages six soldier tables as one file named WD_Soldier. Loader.Init clears every table's list
 * and map and registers each table's packet factory, and ExcelLoad fills the tables from their
 * sheets in a fixed order. WriteFile serializes all six tables into a temporary file and copies it
 * over WD_Soldier.bytes only when the bytes differ. ReadStream reverses this: it rebuilds packets
 * from the stream and routes each one by repository_id to that table's Add. SoldierBase and
 * SoldierResource each keep a static list and a map keyed by SoldierAutoIndex, and each has a
 * Values record whose Write and Read fix the field order.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Soldier
{
	public class Loader : ReaL.ILoader
	{
		public Loader(){}

		/// <summary>
		/// Containers are emptied before the factories register; each factory's Init returns early
		/// once registered, so repeated calls keep the first instance.
		/// </summary>
		public void Init()
		{
			InitContainers();
			
			SoldierBase.Values.Factory.Init();
			SoldierResource.Values.Factory.Init();
			SoldierProduction.Values.Factory.Init();
			SoldierStat.Values.Factory.Init();
			SoldierSkill.Values.Factory.Init();
			SoldierLevelGrowth.Values.Factory.Init();
		}
		/// <summary>
		/// Clears both list and map of every table, so a load through ReadStream starts from empty
		/// tables.
		/// </summary>
		public void InitContainers()
		{
			SoldierBase.list.Clear();
			SoldierBase.map.Clear();
			SoldierResource.list.Clear();
			SoldierResource.map.Clear();
			SoldierProduction.list.Clear();
			SoldierProduction.map.Clear();
			SoldierStat.list.Clear();
			SoldierStat.map.Clear();
			SoldierSkill.list.Clear();
			SoldierSkill.map.Clear();
			SoldierLevelGrowth.list.Clear();
			SoldierLevelGrowth.map.Clear();
		}

		/// <summary>
		/// Tables load one after another; an exception from one sheet stops the rest from loading.
		/// </summary>
		public void ExcelLoad(string path, string language, string languageType)
		{
			SoldierBase.ExcelLoad(path, language, languageType);
			SoldierResource.ExcelLoad(path, language, languageType);
			SoldierProduction.ExcelLoad(path, language, languageType);
			SoldierStat.ExcelLoad(path, language, languageType);
			SoldierSkill.ExcelLoad(path, language, languageType);
			SoldierLevelGrowth.ExcelLoad(path, language, languageType);
		}
		/// <summary>
		/// This two-argument overload does nothing.
		/// </summary>
		public void ExcelLoad(string path, string language)
		{
		}

		/// <summary>
		/// Parses key=value lines into a dictionary with lowercased keys and passes it to every
		/// table.
		/// </summary>
		public void ReadString(System.IO.Stream stream)
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(stream);

			Dictionary<string,string> map = new Dictionary<string, string>();
			string line = string.Empty;
			while ((line = sr.ReadLine()) != null)
			{
				// Lines without '=' give one element and are ignored.
				string[] strSplit = line.Split(new char[]{'='});
				if( strSplit.Length >=2 && !map.ContainsKey(strSplit[0]) )
				{
					// The value is everything after the first '=', so "a=b=c" stores key "a" with
					// value "b=c". The two-character text backslash-n becomes a real newline.
					map[strSplit[0].ToLower()] = line.Substring(line.IndexOf('=')+1).Replace("\\n","\n");
				}
			}

			SoldierBase.ReadString(map);
			SoldierResource.ReadString(map);
			SoldierProduction.ReadString(map);
			SoldierStat.ReadString(map);
			SoldierSkill.ReadString(map);
			SoldierLevelGrowth.ReadString(map);
		}

		/// <summary>
		/// Copies the temporary file over the target when the target is missing or its bytes
		/// differ. An identical target is left untouched.
		/// </summary>
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			if( System.IO.File.Exists(fileName) )
			{
				bool equals = true;
				System.IO.BinaryReader originalReader = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
				System.IO.BinaryReader tempReader = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));

				// Checking length first means the byte loop only runs on equal lengths, so
				// tempReader cannot read past its end; e.g. 10 bytes against 12 skips the loop and
				// copies.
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

				// Both files are closed before File.Copy, which needs to open the target for
				// writing.
				originalReader.BaseStream.Close();
				tempReader.BaseStream.Close();
				
				if( !equals )
					System.IO.File.Copy(tempFileName, fileName, true);
			}
			else
				System.IO.File.Copy(tempFileName, fileName, true);
		}
		/// <summary>
		/// All six tables go into one stream in the order below. ReadStream dispatches by id, so it
		/// does not depend on this order.
		/// </summary>
		public void WriteFile(string path)
		{
			// GetTempFileName creates an empty file with a unique name, and FileMode.Create
			// truncates it before writing.
			string tempFileName = System.IO.Path.GetTempFileName();
			System.IO.FileStream stream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);

			SoldierBase.WriteFile(stream);
			SoldierResource.WriteFile(stream);
			SoldierProduction.WriteFile(stream);
			SoldierStat.WriteFile(stream);
			SoldierSkill.WriteFile(stream);
			SoldierLevelGrowth.WriteFile(stream);

			stream.Close();

			// Appending "/" makes GetDirectoryName return the path itself, e.g. "out/data" becomes
			// "out/data/WD_Soldier.bytes".
			CheckReplaceFile( tempFileName, System.IO.Path.GetDirectoryName( path + "/" ) + "/WD_Soldier.bytes" );	
		}

		public string GetFileName()
		{
			return "WD_Soldier";
		}

		/// <summary>
		/// Calls Init first, so tables are cleared and factories are registered before packets are
		/// turned into objects.
		/// </summary>
		public void ReadStream(System.IO.Stream stream)
		{
			Init();

			// Reads in 1024-byte chunks. PacketBuffer holds partial bytes, so a packet split
			// across two chunks is still assembled.
			byte[] _buffer = new byte[1024];
			ReaL.Packet _packet = new ReaL.Packet();

			ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
			buffer.Init();

			// Starting at 1 lets the loop run once; it ends after a Read returns 0.
			int nRead = 1;

			while( nRead > 0 )
			{
				try
				{	
					nRead = stream.Read(_buffer, 0, _buffer.GetLength(0));

					buffer.addBuffer(_buffer, nRead);
					// Drains every complete packet currently buffered before reading the next
					// chunk.
					while( buffer.readPacket(ref _packet) )
					{
						ReaL.Protocol _protocol = ReaL.ProtocolBroker.createProtocol(_packet);
						
						// A packet the broker cannot turn into an object stops this inner loop;
						// reading then resumes with the next chunk.
						if( _protocol == null )
							break;

						// An id matching no case is skipped and its object is discarded.
						switch( _protocol.repository_id() )
						{
						case "TBL.WD_Soldier.SoldierBase": 
							SoldierBase.Add((SoldierBase.Values)_protocol); 
							break;
						case "TBL.WD_Soldier.SoldierResource": 
							SoldierResource.Add((SoldierResource.Values)_protocol); 
							break;
						case "TBL.WD_Soldier.SoldierProduction": 
							SoldierProduction.Add((SoldierProduction.Values)_protocol); 
							break;
						case "TBL.WD_Soldier.SoldierStat": 
							SoldierStat.Add((SoldierStat.Values)_protocol); 
							break;
						case "TBL.WD_Soldier.SoldierSkill": 
							SoldierSkill.Add((SoldierSkill.Values)_protocol); 
							break;
						case "TBL.WD_Soldier.SoldierLevelGrowth": 
							SoldierLevelGrowth.Add((SoldierLevelGrowth.Values)_protocol); 
							break;
						}
					}
				}
				catch(Exception e)
				{
					// The exception is logged to the console and then rethrown, so a bad stream
					// aborts the load.
					System.Console.WriteLine(e.ToString());
					throw(e);
				}
			}

			stream.Close();
		}
	}

	/// <summary>
	/// Base soldier rows keyed by SoldierAutoIndex; map and list share the same objects.
	/// </summary>
	public class SoldierBase
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// A later item with the same SoldierAutoIndex replaces the earlier one in map, while list
		/// keeps both.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SoldierAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{	
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SoldierBase", language);

				list.Clear();
				// Same row rules as the other sheets: data starts at index 4, stops at empty or
				// "EOF", and skips '#' rows. Column 2 is not read.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					
					data.SoldierAutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.SoldierIndex = Convert.ToInt32(sheet[row, 1]);
					++col;
					data.Level = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.MaxLevel = Convert.ToInt32(sheet[row, 4]);
					++col;
					// Convert.ToInt16 throws OverflowException above 32767, and Convert.ToByte
					// above 255; both reach the catch and are reported with the row.
					data.Population = Convert.ToInt16(sheet[row, 5]);
					++col;
					data.SoldierLevelUp_NeedBarrackLevel = Convert.ToInt16(sheet[row, 6]);
					++col;
					data.SoldierLevelUp_NeedBlackSmithLevel = Convert.ToInt16(sheet[row, 7]);
					++col;
					data.CrystalEnegyType = Convert.ToByte(sheet[row, 8]);
					++col;
					data.CrystalEnegyAmount = Convert.ToSingle(sheet[row, 9]);
					++col;
					data.SoldierName_Index = Convert.ToInt32(sheet[row, 10]);
					++col;
					data.SoldierDescription_Index = Convert.ToInt32(sheet[row, 11]);
					++col;
					data.SoldierSubDescription_Index = Convert.ToInt32(sheet[row, 12]);
					++col;

					
					// SoldierAutoIndex must be unique within the sheet.
					foreach (Values _data in list)
					{
						if( _data.SoldierAutoIndex == data.SoldierAutoIndex )
						{
							throw new Exception("SoldierBase.SoldierAutoIndex:" + _data.SoldierAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				throw new Exception(" convert failure : excel(WD_Soldier).sheet(SoldierBase) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Writes each row as its own packet in list order into the shared file stream.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// Write and Read list the twelve fields in the same order. A field added to one must go in
		/// the same position in the other, or later fields are read from the wrong bytes.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 SoldierAutoIndex;
			public Int32 SoldierIndex;
			public Int32 Level;
			public Int32 MaxLevel;
			public Int16 Population;
			public Int16 SoldierLevelUp_NeedBarrackLevel;
			public Int16 SoldierLevelUp_NeedBlackSmithLevel;
			public byte CrystalEnegyType;
			public float CrystalEnegyAmount;
			public Int32 SoldierName_Index;
			public Int32 SoldierDescription_Index;
			public Int32 SoldierSubDescription_Index;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Soldier.SoldierBase"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SoldierAutoIndex = 0;
				self.SoldierIndex = 0;
				self.Level = 0;
				self.MaxLevel = 0;
				self.Population = 0;
				self.SoldierLevelUp_NeedBarrackLevel = 0;
				self.SoldierLevelUp_NeedBlackSmithLevel = 0;
				self.CrystalEnegyType = 0;
				self.CrystalEnegyAmount = 0f;
				self.SoldierName_Index = 0;
				self.SoldierDescription_Index = 0;
				self.SoldierSubDescription_Index = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SoldierAutoIndex = arg.SoldierAutoIndex;
				SoldierIndex = arg.SoldierIndex;
				Level = arg.Level;
				MaxLevel = arg.MaxLevel;
				Population = arg.Population;
				SoldierLevelUp_NeedBarrackLevel = arg.SoldierLevelUp_NeedBarrackLevel;
				SoldierLevelUp_NeedBlackSmithLevel = arg.SoldierLevelUp_NeedBlackSmithLevel;
				CrystalEnegyType = arg.CrystalEnegyType;
				CrystalEnegyAmount = arg.CrystalEnegyAmount;
				SoldierName_Index = arg.SoldierName_Index;
				SoldierDescription_Index = arg.SoldierDescription_Index;
				SoldierSubDescription_Index = arg.SoldierSubDescription_Index;
			}

			/// <summary>
			/// Every field is compared without short-circuiting. Floats are compared exactly, so 0f
			/// equals -0f but NaN never equals itself.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SoldierAutoIndex == arg.SoldierAutoIndex;
				bRet &= SoldierIndex == arg.SoldierIndex;
				bRet &= Level == arg.Level;
				bRet &= MaxLevel == arg.MaxLevel;
				bRet &= Population == arg.Population;
				bRet &= SoldierLevelUp_NeedBarrackLevel == arg.SoldierLevelUp_NeedBarrackLevel;
				bRet &= SoldierLevelUp_NeedBlackSmithLevel == arg.SoldierLevelUp_NeedBlackSmithLevel;
				bRet &= CrystalEnegyType == arg.CrystalEnegyType;
				bRet &= CrystalEnegyAmount == arg.CrystalEnegyAmount;
				bRet &= SoldierName_Index == arg.SoldierName_Index;
				bRet &= SoldierDescription_Index == arg.SoldierDescription_Index;
				bRet &= SoldierSubDescription_Index == arg.SoldierSubDescription_Index;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				// `this` cannot be passed by ref, so a local alias is filled in place.
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SoldierAutoIndex);
				ReaL.Protocol.Write(packet, arg.SoldierIndex);
				ReaL.Protocol.Write(packet, arg.Level);
				ReaL.Protocol.Write(packet, arg.MaxLevel);
				ReaL.Protocol.Write(packet, arg.Population);
				ReaL.Protocol.Write(packet, arg.SoldierLevelUp_NeedBarrackLevel);
				ReaL.Protocol.Write(packet, arg.SoldierLevelUp_NeedBlackSmithLevel);
				ReaL.Protocol.Write(packet, arg.CrystalEnegyType);
				ReaL.Protocol.Write(packet, arg.CrystalEnegyAmount);
				ReaL.Protocol.Write(packet, arg.SoldierName_Index);
				ReaL.Protocol.Write(packet, arg.SoldierDescription_Index);
				ReaL.Protocol.Write(packet, arg.SoldierSubDescription_Index);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SoldierAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.SoldierIndex);
				ReaL.Protocol.Read(packet, ref arg.Level);
				ReaL.Protocol.Read(packet, ref arg.MaxLevel);
				ReaL.Protocol.Read(packet, ref arg.Population);
				ReaL.Protocol.Read(packet, ref arg.SoldierLevelUp_NeedBarrackLevel);
				ReaL.Protocol.Read(packet, ref arg.SoldierLevelUp_NeedBlackSmithLevel);
				ReaL.Protocol.Read(packet, ref arg.CrystalEnegyType);
				ReaL.Protocol.Read(packet, ref arg.CrystalEnegyAmount);
				ReaL.Protocol.Read(packet, ref arg.SoldierName_Index);
				ReaL.Protocol.Read(packet, ref arg.SoldierDescription_Index);
				ReaL.Protocol.Read(packet, ref arg.SoldierSubDescription_Index);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// The factory registers under "WD_Soldier" with this number; SoldierResource
					// uses the same name with another number.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Soldier", 0, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Soldier.SoldierBase"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}

	/// <summary>
	/// Asset rows for soldiers, keyed by SoldierAutoIndex like SoldierBase and kept in their own
	/// list and map.
	/// </summary>
	public class SoldierResource
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item)	{ list.Add(item);		map[item.SoldierAutoIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{	
				ex.Open(path);
				string[,] sheet = ex.GetSheet("SoldierResource", language);

				list.Clear();
				// Reads columns 0, 1 and 3 to 10 and skips column 2; the row, end and comment
				// rules match the other sheets.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					
					data.SoldierAutoIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.SoldierIndex = Convert.ToInt32(sheet[row, 1]);
					++col;
					data.Level = Convert.ToInt32(sheet[row, 3]);
					++col;
					// Convert.ToString returns the cell text unchanged, so an empty cell stays an
					// empty string.
					data.Prefab_Path = Convert.ToString(sheet[row, 4]);
					++col;
					data.Prefab_Name = Convert.ToString(sheet[row, 5]);
					++col;
					data.ResidentPrefab_Path = Convert.ToString(sheet[row, 6]);
					++col;
					data.ResidentPrefab_Name = Convert.ToString(sheet[row, 7]);
					++col;
					data.AtlasName = Convert.ToString(sheet[row, 8]);
					++col;
					data.SpriteName1 = Convert.ToString(sheet[row, 9]);
					++col;
					data.ClickSndFile = Convert.ToString(sheet[row, 10]);
					++col;

					
					// A repeated SoldierAutoIndex aborts the load and is reported through the
					// catch below.
					foreach (Values _data in list)
					{
						if( _data.SoldierAutoIndex == data.SoldierAutoIndex )
						{
							throw new Exception("SoldierResource.SoldierAutoIndex:" + _data.SoldierAutoIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				throw new Exception(" convert failure : excel(WD_Soldier).sheet(SoldierResource) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 SoldierAutoIndex;
			public Int32 SoldierIndex;
			public Int32 Level;
			/// <summary>
			/// String fields start as string.Empty, so a new Values has no null strings before Read
			/// fills it.
			/// </summary>
			public string Prefab_Path = string.Empty;
			public string Prefab_Name = string.Empty;
			public string ResidentPrefab_Path = string.Empty;
			public string ResidentPrefab_Name = string.Empty;
			public string AtlasName = string.Empty;
			public string SpriteName1 = string.Empty;
			public string ClickSndFile = string.Empty;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Soldier.SoldierResource"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.SoldierAutoIndex = 0;
				self.SoldierIndex = 0;
				self.Level = 0;
				self.Prefab_Path = string.Empty;
				self.Prefab_Name = string.Empty;
				self.ResidentPrefab_Path = string.Empty;
				self.ResidentPrefab_Name = string.Empty;
				self.AtlasName = string.Empty;
				self.SpriteName1 = string.Empty;
				self.ClickSndFile = string.Empty;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				SoldierAutoIndex = arg.SoldierAutoIndex;
				SoldierIndex = arg.SoldierIndex;
				Level = arg.Level;
				Prefab_Path = arg.Prefab_Path;
				Prefab_Name = arg.Prefab_Name;
				ResidentPrefab_Path = arg.ResidentPrefab_Path;
				ResidentPrefab_Name = arg.ResidentPrefab_Name;
				AtlasName = arg.AtlasName;
				SpriteName1 = arg.SpriteName1;
				ClickSndFile = arg.ClickSndFile;
			}

			/// <summary>
			/// Strings are compared by value with ==, not by reference.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SoldierAutoIndex == arg.SoldierAutoIndex;
				bRet &= SoldierIndex == arg.SoldierIndex;
				bRet &= Level == arg.Level;
				bRet &= Prefab_Path == arg.Prefab_Path;
				bRet &= Prefab_Name == arg.Prefab_Name;
				bRet &= ResidentPrefab_Path == arg.ResidentPrefab_Path;
				bRet &= ResidentPrefab_Name == arg.ResidentPrefab_Name;
				bRet &= AtlasName == arg.AtlasName;
				bRet &= SpriteName1 == arg.SpriteName1;
				bRet &= ClickSndFile == arg.ClickSndFile;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values value = this;
				Read(packet, ref value);
			}

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SoldierAutoIndex);
				ReaL.Protocol.Write(packet, arg.SoldierIndex);
				ReaL.Protocol.Write(packet, arg.Level);
				ReaL.Protocol.Write(packet, arg.Prefab_Path);
				ReaL.Protocol.Write(packet, arg.Prefab_Name);
				ReaL.Protocol.Write(packet, arg.ResidentPrefab_Path);
				ReaL.Protocol.Write(packet, arg.ResidentPrefab_Name);
				ReaL.Protocol.Write(packet, arg.AtlasName);
				ReaL.Protocol.Write(packet, arg.SpriteName1);
				ReaL.Protocol.Write(packet, arg.ClickSndFile);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SoldierAutoIndex);
				ReaL.Protocol.Read(packet, ref arg.SoldierIndex);
				ReaL.Protocol.Read(packet, ref arg.Level);
				ReaL.Protocol.Read(packet, ref arg.Prefab_Path);
				ReaL.Protocol.Read(packet, ref arg.Prefab_Name);
				ReaL.Protocol.Read(packet, ref arg.ResidentPrefab_Path);
				ReaL.Protocol.Read(packet, ref arg.ResidentPrefab_Name);
				ReaL.Protocol.Read(packet, ref arg.AtlasName);
				ReaL.Protocol.Read(packet, ref arg.SpriteName1);
				ReaL.Protocol.Read(packet, ref arg.ClickSndFile);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers under "WD_Soldier" with its own number next to SoldierBase; it
					// keeps the first registered instance.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Soldier", 1, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Soldier.SoldierResource"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
