/*
 * Loads hero tables from spreadsheet sheets and turns each row into a record object. It writes
 * those records as packets into one WD_Hero.bytes file and reads that packet stream back into
 * per-table containers. Loader calls every table in the same order: Init clears the static
 * containers and registers each table's packet factory with ProtocolBroker, ExcelLoad fills them
 * from a workbook, WriteFile streams them out, and ReadStream rebuilds them by letting the broker
 * create the matching Values type for each packet. Each table keeps its records in a static list
 * and a static map keyed by HeroIndex, shared across the process. Values write and read their
 * fields in one fixed order, so writer and reader must stay in step.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Hero
{
	/// <summary>
	/// Entry point for the whole WD_Hero table set; each method passes the call on to every table
	/// in turn.
	/// </summary>
	public class Loader : ILoader
	{
		public Loader()
		{
		}
		/// <summary>
		/// Containers are emptied first. Factory.Init returns early once a factory is registered,
		/// so a second Init call only clears the tables.
		/// </summary>
		public void Init()
		{
			InitContainers();
			HeroBase.Values.Factory.Init();
			HeroResource.Values.Factory.Init();
			HeroStat.Values.Factory.Init();
			HeroSkill.Values.Factory.Init();
			HeroMaterialGuide.Values.Factory.Init();
		}
		public void InitContainers()
		{
			HeroBase.list.Clear();
			HeroBase.map.Clear();
			HeroResource.list.Clear();
			HeroResource.map.Clear();
			HeroStat.list.Clear();
			HeroStat.map.Clear();
			HeroSkill.list.Clear();
			HeroSkill.map.Clear();
			HeroMaterialGuide.list.Clear();
			HeroMaterialGuide.map.Clear();
		}
		/// <summary>
		/// Each table opens the workbook at path itself and picks its own sheet by table name and
		/// language.
		/// </summary>
		public void ExcelLoad(string path, string language, string languageType)
		{
			HeroBase.ExcelLoad(path, language, languageType);
			HeroResource.ExcelLoad(path, language, languageType);
			HeroStat.ExcelLoad(path, language, languageType);
			HeroSkill.ExcelLoad(path, language, languageType);
			HeroMaterialGuide.ExcelLoad(path, language, languageType);
		}
		public void ExcelLoad(string path, string language)
		{
		}
		/// <summary>
		/// Parses key=value lines into a dictionary and passes it to every table. Lines without '='
		/// are skipped. The value is everything after the first '=', so "a=b=c" stores "b=c" under
		/// "a". Keys are stored lowercased, and the two characters backslash and n in a value
		/// become a real newline.
		/// </summary>
		public void ReadString(Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			Dictionary<string,string> map = new Dictionary<string,string>();
			string buffer = string.Empty;
			while ((buffer = sr.ReadLine()) != null)
			{
				string[] args = buffer.Split('=');
				if (args.Length < 2) continue;
				if (map.ContainsKey(args[0]) == false){ map[args[0].ToLower()] = buffer.Substring(buffer.IndexOf('=') + 1).Replace("\\n","\n"); }
			}
			HeroBase.ReadString(map);
			HeroResource.ReadString(map);
			HeroStat.ReadString(map);
			HeroSkill.ReadString(map);
			HeroMaterialGuide.ReadString(map);
		}
		/// <summary>
		/// Copies tempFileName over fileName only when fileName is missing or its bytes differ, so
		/// writing identical data leaves the existing file untouched. A length mismatch decides at
		/// once; otherwise bytes are compared one by one until the first difference.
		/// </summary>
		public void CheckReplaceFile(string tempFileName,string fileName)
		{
			if(File.Exists(fileName)){
				bool isIdentified = true;
				BinaryReader binaryReader_1= new BinaryReader(File.OpenRead(fileName));
				BinaryReader binaryReader_2= new BinaryReader(File.OpenRead(tempFileName));
				if(binaryReader_1.BaseStream.Length!=binaryReader_2.BaseStream.Length)
				{
					isIdentified =false;
				}
				// The loop only starts when both lengths are equal, so reading the second stream
				// never runs past its end.
				while (isIdentified && binaryReader_1.BaseStream.Length > binaryReader_1.BaseStream.Position)
				{
					if(binaryReader_1.ReadByte()!=binaryReader_2.ReadByte())
					{
						isIdentified=false;
						break;
					}
				}
				// Both files are closed before the copy, because fileName would otherwise still be
				// open for reading when it is overwritten.
				binaryReader_1.BaseStream.Close();
				binaryReader_2.BaseStream.Close();
				if(!isIdentified) {File.Copy(tempFileName,fileName,true);}
			}else{
				File.Copy(tempFileName,fileName,true);
			}
		}
		/// <summary>
		/// Writes the packets of all tables back to back into a new temp file, then installs that
		/// file as WD_Hero.bytes in the directory path. ReadStream sorts packets by their own id,
		/// so table order here only sets the order of records inside each list.
		/// </summary>
		public void WriteFile(string path)
		{
			string tempFileName = Path.GetTempFileName();
			FileStream fs = new FileStream(tempFileName,FileMode.Create);
			HeroBase.WriteFile(fs);
			HeroResource.WriteFile(fs);
			HeroStat.WriteFile(fs);
			HeroSkill.WriteFile(fs);
			HeroMaterialGuide.WriteFile(fs);
			// Closing here flushes every byte to the temp file before it is compared.
			fs.Close();

			// Appending "/" makes path count as a directory: "out/data" becomes "out/data/",
			// GetDirectoryName gives "out/data", and the target is "out/data/WD_Hero.bytes".
			CheckReplaceFile(tempFileName,Path.GetDirectoryName(path+"/")+"/WD_Hero.bytes");
		}
		public string GetFileName()
		{
			return "WD_Hero";
		}
		/// <summary>
		/// Rebuilds every table from a packet stream. Init runs first so the containers are empty
		/// and the factories the broker uses to create records are registered. Data arrives in
		/// chunks of up to 1024 bytes; PacketBuffer collects the chunks and readPacket hands out
		/// the packets gathered so far.
		/// </summary>
		public void ReadStream(Stream stream)
		{
			Init();
			byte[] buf = new byte[1024];
			Packet packet = new Packet();
			PacketBuffer pb = new PacketBuffer();
			pb.Init();
			int recv;
			recv = 1;
			// recv starts at 1 only so the loop is entered. Read returns 0 at end of stream, that
			// empty chunk is still added, and the loop then ends.
			while (recv > 0)
			{
				try
				{
					recv = stream.Read(buf, 0, buf.GetLength(0));
					pb.addBuffer(buf, recv);
					while (pb.readPacket(ref packet))
					{
						Protocol product = ProtocolBroker.createProtocol(packet);
						// A packet the broker cannot turn into a record ends the inner loop for
						// this chunk.
						if(product==null) {break;}
						// Records are sorted by their own repository id; an id not listed here is
						// read and dropped.
						switch(product.repository_id())
						{
							case "TBL.WD_Hero.HeroBase": HeroBase.Add((HeroBase.Values)product); break;
							case "TBL.WD_Hero.HeroResource": HeroResource.Add((HeroResource.Values)product); break;
							case "TBL.WD_Hero.HeroStat": HeroStat.Add((HeroStat.Values)product); break;
							case "TBL.WD_Hero.HeroSkill": HeroSkill.Add((HeroSkill.Values)product); break;
							case "TBL.WD_Hero.HeroMaterialGuide": HeroMaterialGuide.Add((HeroMaterialGuide.Values)product); break;
						}
					}
				}
				catch (Exception e)
				{
					// The error is printed to the console and then thrown on to the caller.
					Console.WriteLine(e.ToString());
					throw e;
				}
			}
			stream.Close();
		}
	}
	/// <summary>
	/// Table of hero base records. list keeps load order and is what WriteFile walks; map gives
	/// lookup by HeroIndex.
	/// </summary>
	public class HeroBase
	{
		public static List<HeroBase.Values> list = new List<HeroBase.Values>();
		public static Dictionary<int, HeroBase.Values> map = new Dictionary<int, HeroBase.Values>();
		/// <summary>
		/// If two records share a HeroIndex, both stay in list and map holds the later one.
		/// </summary>
		public static void Add(HeroBase.Values item)
		{
			list.Add(item);
			map[item.HeroIndex] = item;
		}
		/// <summary>
		/// Fills list from the "HeroBase" sheet of the chosen language and rejects a repeated
		/// HeroIndex. Any conversion or lookup error is rethrown with the sheet row and a column
		/// letter. The workbook is disposed whether or not loading succeeds.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				string[,] sheet = excel.GetSheet("HeroBase", language);
				list.Clear();
				// Data starts at index 4, the fifth sheet row. An empty or "EOF" first cell ends
				// the table, and a leading '#' skips the row.
				for (row = 4; row < sheet.GetLength(0); ++row) {
					HeroBase.Values o = new HeroBase.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) {break;}
					if (sheet[row, 0][0] == '#') {continue;}
					// Column 1 is never read. col counts the fields converted so far and is used
					// only in the error message.
					o.HeroIndex = System.Convert.ToInt32(sheet[row,0]); col += 1;
					o.HeroCategory = System.Convert.ToString(sheet[row,2]); col += 1;
					o.HeroSubCategory = System.Convert.ToString(sheet[row,3]); col += 1;
					o.TypeClass = System.Convert.ToString(sheet[row,4]); col += 1;
					o.HeroBookCategory = System.Convert.ToString(sheet[row,5]); col += 1;
					o.Unservice = System.Convert.ToByte(sheet[row,6]); col += 1;
					o.Class = System.Convert.ToInt16(sheet[row,7]); col += 1;
					o.MaxClass = System.Convert.ToInt16(sheet[row,8]); col += 1;
					o.PrivateClass = System.Convert.ToInt16(sheet[row,9]); col += 1;
					o.Kind = System.Convert.ToInt16(sheet[row,10]); col += 1;
					o.MaxLevel = System.Convert.ToInt32(sheet[row,11]); col += 1;
					o.MaxGrade = System.Convert.ToInt32(sheet[row,12]); col += 1;
					o.HeroNickName_Index = System.Convert.ToInt32(sheet[row,13]); col += 1;
					o.HeroName_Index = System.Convert.ToInt32(sheet[row,14]); col += 1;
					o.HeroDescription_Index = System.Convert.ToInt32(sheet[row,15]); col += 1;
					o.OrderNum = System.Convert.ToInt16(sheet[row,16]); col += 1;
					o.HeroBookHide = System.Convert.ToByte(sheet[row,17]); col += 1;
					o.EventOrderNum = System.Convert.ToInt16(sheet[row,18]); col += 1;
					o.HeroEventClass = System.Convert.ToByte(sheet[row,19]); col += 1;
					o.HeroSpecialSkill_Index = System.Convert.ToInt32(sheet[row,20]); col += 1;
					o.HeroPosition = System.Convert.ToInt32(sheet[row,21]); col += 1;
					// Linear scan of the records loaded so far. A repeated HeroIndex throws, and
					// the catch below reports it with the current row.
					foreach (HeroBase.Values item in list) {
						if (item.HeroIndex == o.HeroIndex) {
							throw new Exception("HeroBase.HeroIndex:" + item.HeroIndex.ToString() + ") Duplicated!!");
						}
					}
					HeroBase.Add(o);
				}
			} catch (Exception e) {
				// row + 1 gives the 1-based sheet row, so index 4 shows as row 5. col + 65 turns
				// the count into a letter, so 3 becomes 'D'. The inner exception text is appended.
				throw new Exception(" convert failure : excel(WD_Hero).sheet(HeroBase) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65) + "\n" + e.ToString());
			} finally {
				excel.Dispose();
			}
		}
		public static void ReadString(Dictionary<string,string> map)
		{
		}

		/// <summary>
		/// Writes one packet per record in list order. The packet object is reused and cleared for
		/// each record, and only its first getPacketSize bytes are written.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(HeroBase.Values item in HeroBase.list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(),0,packet.getPacketSize());
			}
		}

		/// <summary>
		/// One row of the HeroBase sheet as a packet record. The field order in Write and Read
		/// defines the binary layout.
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public int HeroIndex = 0;
			public string HeroCategory = System.String.Empty;
			public string HeroSubCategory = System.String.Empty;
			public string TypeClass = System.String.Empty;
			public string HeroBookCategory = System.String.Empty;
			public byte Unservice = 0;
			public short Class = 0;
			public short MaxClass = 0;
			public short PrivateClass = 0;
			public short Kind = 0;
			public int MaxLevel = 0; //최대 레벨
			public int MaxGrade = 0; //최대 등급
			public int HeroNickName_Index = 0;
			public int HeroName_Index = 0;
			public int HeroDescription_Index = 0;
			public short OrderNum = 0;
			public byte HeroBookHide = 0;
			public short EventOrderNum = 0;
			public byte HeroEventClass = 0;
			public int HeroSpecialSkill_Index = 0;
			public int HeroPosition = 0;

			public Values()
			{
			}

			public override Protocol Create()
			{
				return new HeroBase.Values();
			}
			/// <summary>
			/// This id must match the string in Loader.ReadStream's switch and in
			/// Factory.repository_id; otherwise records read back are dropped.
			/// </summary>
			public override string repository_id()
			{
				return "TBL.WD_Hero.HeroBase";
			}
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Resets every field to the same defaults as the field initialisers.
			/// </summary>
			public static void Init(HeroBase.Values self)
			{
				self.HeroIndex = 0;
				self.HeroCategory = System.String.Empty;
				self.HeroSubCategory = System.String.Empty;
				self.TypeClass = System.String.Empty;
				self.HeroBookCategory = System.String.Empty;
				self.Unservice = 0;
				self.Class = 0;
				self.MaxClass = 0;
				self.PrivateClass = 0;
				self.Kind = 0;
				self.MaxLevel = 0;
				self.MaxGrade = 0;
				self.HeroNickName_Index = 0;
				self.HeroName_Index = 0;
				self.HeroDescription_Index = 0;
				self.OrderNum = 0;
				self.HeroBookHide = 0;
				self.EventOrderNum = 0;
				self.HeroEventClass = 0;
				self.HeroSpecialSkill_Index = 0;
				self.HeroPosition = 0;
			}

			/// <summary>
			/// Returns null until Factory.Init has run.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
				return HeroBase.Values.Factory.Instance();
			}


			/// <summary>
			/// Strings are copied by reference, which is enough because .NET strings are immutable.
			/// </summary>
			public void CopyFrom(HeroBase.Values arg)
			{
				HeroIndex = arg.HeroIndex;
				HeroCategory = arg.HeroCategory;
				HeroSubCategory = arg.HeroSubCategory;
				TypeClass = arg.TypeClass;
				HeroBookCategory = arg.HeroBookCategory;
				Unservice = arg.Unservice;
				Class = arg.Class;
				MaxClass = arg.MaxClass;
				PrivateClass = arg.PrivateClass;
				Kind = arg.Kind;
				MaxLevel = arg.MaxLevel;
				MaxGrade = arg.MaxGrade;
				HeroNickName_Index = arg.HeroNickName_Index;
				HeroName_Index = arg.HeroName_Index;
				HeroDescription_Index = arg.HeroDescription_Index;
				OrderNum = arg.OrderNum;
				HeroBookHide = arg.HeroBookHide;
				EventOrderNum = arg.EventOrderNum;
				HeroEventClass = arg.HeroEventClass;
				HeroSpecialSkill_Index = arg.HeroSpecialSkill_Index;
				HeroPosition = arg.HeroPosition;
			}
			/// <summary>
			/// Uses &amp; rather than &amp;&amp;, so every field is checked even after a mismatch.
			/// Strings compare by content.
			/// </summary>
			public bool Compare(HeroBase.Values arg)
			{
				bool ret = true;
				ret &= (HeroIndex == arg.HeroIndex);
				ret &= (HeroCategory == arg.HeroCategory);
				ret &= (HeroSubCategory == arg.HeroSubCategory);
				ret &= (TypeClass == arg.TypeClass);
				ret &= (HeroBookCategory == arg.HeroBookCategory);
				ret &= (Unservice == arg.Unservice);
				ret &= (Class == arg.Class);
				ret &= (MaxClass == arg.MaxClass);
				ret &= (PrivateClass == arg.PrivateClass);
				ret &= (Kind == arg.Kind);
				ret &= (MaxLevel == arg.MaxLevel);
				ret &= (MaxGrade == arg.MaxGrade);
				ret &= (HeroNickName_Index == arg.HeroNickName_Index);
				ret &= (HeroName_Index == arg.HeroName_Index);
				ret &= (HeroDescription_Index == arg.HeroDescription_Index);
				ret &= (OrderNum == arg.OrderNum);
				ret &= (HeroBookHide == arg.HeroBookHide);
				ret &= (EventOrderNum == arg.EventOrderNum);
				ret &= (HeroEventClass == arg.HeroEventClass);
				ret &= (HeroSpecialSkill_Index == arg.HeroSpecialSkill_Index);
				ret &= (HeroPosition == arg.HeroPosition);
				return ret;
			}

			/// <summary>
			/// The shared Protocol part of the record is written first, then the static Write
			/// appends the fields.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet,this);
				Write(packet,this);
			}
			/// <summary>
			/// this cannot be passed by ref, so a local reference is used; Read fills this same
			/// object.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				HeroBase.Values arg_1 = this;
				Read(packet, ref arg_1);
			}
			/// <summary>
			/// The order and types here form the wire format. Read below must use exactly the same
			/// sequence, or every later field is misread.
			/// </summary>
			public static void Write(ReaL.Packet packet,HeroBase.Values arg)
			{
				ReaL.Protocol.Write(packet,arg.HeroIndex);
				ReaL.Protocol.Write(packet,arg.HeroCategory);
				ReaL.Protocol.Write(packet,arg.HeroSubCategory);
				ReaL.Protocol.Write(packet,arg.TypeClass);
				ReaL.Protocol.Write(packet,arg.HeroBookCategory);
				ReaL.Protocol.Write(packet,arg.Unservice);
				ReaL.Protocol.Write(packet,arg.Class);
				ReaL.Protocol.Write(packet,arg.MaxClass);
				ReaL.Protocol.Write(packet,arg.PrivateClass);
				ReaL.Protocol.Write(packet,arg.Kind);
				ReaL.Protocol.Write(packet,arg.MaxLevel);
				ReaL.Protocol.Write(packet,arg.MaxGrade);
				ReaL.Protocol.Write(packet,arg.HeroNickName_Index);
				ReaL.Protocol.Write(packet,arg.HeroName_Index);
				ReaL.Protocol.Write(packet,arg.HeroDescription_Index);
				ReaL.Protocol.Write(packet,arg.OrderNum);
				ReaL.Protocol.Write(packet,arg.HeroBookHide);
				ReaL.Protocol.Write(packet,arg.EventOrderNum);
				ReaL.Protocol.Write(packet,arg.HeroEventClass);
				ReaL.Protocol.Write(packet,arg.HeroSpecialSkill_Index);
				ReaL.Protocol.Write(packet,arg.HeroPosition);

			}
			public static void Read(ReaL.Packet packet,ref HeroBase.Values arg)
			{
				ReaL.Protocol.Read(packet,ref arg.HeroIndex);
				ReaL.Protocol.Read(packet,ref arg.HeroCategory);
				ReaL.Protocol.Read(packet,ref arg.HeroSubCategory);
				ReaL.Protocol.Read(packet,ref arg.TypeClass);
				ReaL.Protocol.Read(packet,ref arg.HeroBookCategory);
				ReaL.Protocol.Read(packet,ref arg.Unservice);
				ReaL.Protocol.Read(packet,ref arg.Class);
				ReaL.Protocol.Read(packet,ref arg.MaxClass);
				ReaL.Protocol.Read(packet,ref arg.PrivateClass);
				ReaL.Protocol.Read(packet,ref arg.Kind);
				ReaL.Protocol.Read(packet,ref arg.MaxLevel);
				ReaL.Protocol.Read(packet,ref arg.MaxGrade);
				ReaL.Protocol.Read(packet,ref arg.HeroNickName_Index);
				ReaL.Protocol.Read(packet,ref arg.HeroName_Index);
				ReaL.Protocol.Read(packet,ref arg.HeroDescription_Index);
				ReaL.Protocol.Read(packet,ref arg.OrderNum);
				ReaL.Protocol.Read(packet,ref arg.HeroBookHide);
				ReaL.Protocol.Read(packet,ref arg.EventOrderNum);
				ReaL.Protocol.Read(packet,ref arg.HeroEventClass);
				ReaL.Protocol.Read(packet,ref arg.HeroSpecialSkill_Index);
				ReaL.Protocol.Read(packet,ref arg.HeroPosition);
			}
			/// <summary>
			/// Creates empty HeroBase records for the broker. Init registers it once under
			/// "WD_Hero" with number 0; later calls return early and keep the first instance.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if(selfInstance != null) {return;}
					selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Hero",0, new Factory()) as Factory;
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.WD_Hero.HeroBase";
				}
				public override ReaL.Protocol Create()
				{
					return new HeroBase.Values();
				}
			}
		}
	}
	/// <summary>
	/// Table of hero resource records, keyed by HeroIndex like HeroBase but stored in its own list
	/// and map.
	/// </summary>
	public class HeroResource
	{
		public static List<HeroResource.Values> list = new List<HeroResource.Values>();
		public static Dictionary<int, HeroResource.Values> map = new Dictionary<int, HeroResource.Values>();
		/// <summary>
		/// If two records share a HeroIndex, both stay in list and map holds the later one.
		/// </summary>
		public static void Add(HeroResource.Values item)
		{
			list.Add(item);
			map[item.HeroIndex] = item;
		}
		/// <summary>
		/// Same loading rules as HeroBase.ExcelLoad, on the "HeroResource" sheet: data from index
		/// 4, stop at empty or "EOF", skip '#' rows, and leave column 1 unread.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(path);
				string[,] sheet = excel.GetSheet("HeroResource", language);
				list.Clear();
				// Columns 2 to 8 are read as plain strings, so only the HeroIndex conversion in
				// column 0 can fail on content.
				for (row = 4; row < sheet.GetLength(0); ++row) {
					HeroResource.Values o = new HeroResource.Values();
					if (sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0) {break;}
					if (sheet[row, 0][0] == '#') {continue;}
					o.HeroIndex = System.Convert.ToInt32(sheet[row,0]); col += 1;
					o.Prefab_Path = System.Convert.ToString(sheet[row,2]); col += 1;
					o.Prefab_Name = System.Convert.ToString(sheet[row,3]); col += 1;
					o.ResidentPrefab_Path = System.Convert.ToString(sheet[row,4]); col += 1;
					o.ResidentPrefab_Name = System.Convert.ToString(sheet[row,5]); col += 1;
					o.AtlasName = System.Convert.ToString(sheet[row,6]); col += 1;
					o.SpriteName1 = System.Convert.ToString(sheet[row,7]); col += 1;
					o.ClickSndFile = System.Convert.ToString(sheet[row,8]); col += 1;
					// A repeated HeroIndex throws, and the catch reports it with the 1-based row.
					foreach (HeroResource.Values item in list) {
						if (item.HeroIndex == o.HeroIndex) {
							throw new Exception("HeroResource.HeroIndex:" + item.HeroIndex.ToString() + ") Duplicated!!");
						}
					}
					HeroResource.Add(o);
				}
			} catch (Exception e) {
				// Row and column letter follow the HeroBase scheme, e.g. index 4 is row 5 and a
				// count of 2 is 'C'.
				throw new Exception(" convert failure : excel(WD_Hero).sheet(HeroResource) row:" + (row + 1).ToString() + " col:" + System.Convert.ToChar(col + 65) + "\n" + e.ToString());
			} finally {
				excel.Dispose();
			}
		}
		public static void ReadString(Dictionary<string,string> map)
		{
		}

		/// <summary>
		/// One packet per record in list order, reusing a single cleared packet.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach(HeroResource.Values item in HeroResource.list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(),0,packet.getPacketSize());
			}
		}

		/// <summary>
		/// One row of the HeroResource sheet as a packet record; every field after HeroIndex is a
		/// string.
		/// </summary>
		[System.Serializable]
		public class Values : Protocol
		{
			public int HeroIndex = 0;
			public string Prefab_Path = System.String.Empty; //영웅 프리팹 경로
			public string Prefab_Name = System.String.Empty; //영웅 프리팹 이름
			public string ResidentPrefab_Path = System.String.Empty;
			public string ResidentPrefab_Name = System.String.Empty;
			public string AtlasName = System.String.Empty; //앗틀라스 이름
			public string SpriteName1 = System.String.Empty; //스프라이트이름1
			public string ClickSndFile = System.String.Empty; //캐릭터 사운드 파일명

			public Values()
			{
			}

			public override Protocol Create()
			{
				return new HeroResource.Values();
			}
			/// <summary>
			/// This id must match Loader.ReadStream's switch and Factory.repository_id, or these
			/// records are dropped on reading.
			/// </summary>
			public override string repository_id()
			{
				return "TBL.WD_Hero.HeroResource";
			}
			public override void Init()
			{
				Init(this);
			}
			/// <summary>
			/// Puts every field back to its declared default.
			/// </summary>
			public static void Init(HeroResource.Values self)
			{
				self.HeroIndex = 0;
				self.Prefab_Path = System.String.Empty;
				self.Prefab_Name = System.String.Empty;
				self.ResidentPrefab_Path = System.String.Empty;
				self.ResidentPrefab_Name = System.String.Empty;
				self.AtlasName = System.String.Empty;
				self.SpriteName1 = System.String.Empty;
				self.ClickSndFile = System.String.Empty;
			}

			/// <summary>
			/// Returns null until Factory.Init has run.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject()
			{
				return HeroResource.Values.Factory.Instance();
			}


			public void CopyFrom(HeroResource.Values arg)
			{
				HeroIndex = arg.HeroIndex;
				Prefab_Path = arg.Prefab_Path;
				Prefab_Name = arg.Prefab_Name;
				ResidentPrefab_Path = arg.ResidentPrefab_Path;
				ResidentPrefab_Name = arg.ResidentPrefab_Name;
				AtlasName = arg.AtlasName;
				SpriteName1 = arg.SpriteName1;
				ClickSndFile = arg.ClickSndFile;
			}
			/// <summary>
			/// Every field is compared, and strings compare by content.
			/// </summary>
			public bool Compare(HeroResource.Values arg)
			{
				bool ret = true;
				ret &= (HeroIndex == arg.HeroIndex);
				ret &= (Prefab_Path == arg.Prefab_Path);
				ret &= (Prefab_Name == arg.Prefab_Name);
				ret &= (ResidentPrefab_Path == arg.ResidentPrefab_Path);
				ret &= (ResidentPrefab_Name == arg.ResidentPrefab_Name);
				ret &= (AtlasName == arg.AtlasName);
				ret &= (SpriteName1 == arg.SpriteName1);
				ret &= (ClickSndFile == arg.ClickSndFile);
				return ret;
			}

			/// <summary>
			/// The shared Protocol part is written first, then the eight fields.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet)
			{
				ReaL.Protocol.Write(packet,this);
				Write(packet,this);
			}
			/// <summary>
			/// A local reference stands in for this, which cannot be passed by ref.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				HeroResource.Values arg_1 = this;
				Read(packet, ref arg_1);
			}
			/// <summary>
			/// Wire order for this table; Read below must match it field for field.
			/// </summary>
			public static void Write(ReaL.Packet packet,HeroResource.Values arg)
			{
				ReaL.Protocol.Write(packet,arg.HeroIndex);
				ReaL.Protocol.Write(packet,arg.Prefab_Path);
				ReaL.Protocol.Write(packet,arg.Prefab_Name);
				ReaL.Protocol.Write(packet,arg.ResidentPrefab_Path);
				ReaL.Protocol.Write(packet,arg.ResidentPrefab_Name);
				ReaL.Protocol.Write(packet,arg.AtlasName);
				ReaL.Protocol.Write(packet,arg.SpriteName1);
				ReaL.Protocol.Write(packet,arg.ClickSndFile);

			}
			public static void Read(ReaL.Packet packet,ref HeroResource.Values arg)
			{
				ReaL.Protocol.Read(packet,ref arg.HeroIndex);
				ReaL.Protocol.Read(packet,ref arg.Prefab_Path);
				ReaL.Protocol.Read(packet,ref arg.Prefab_Name);
				ReaL.Protocol.Read(packet,ref arg.ResidentPrefab_Path);
				ReaL.Protocol.Read(packet,ref arg.ResidentPrefab_Name);
				ReaL.Protocol.Read(packet,ref arg.AtlasName);
				ReaL.Protocol.Read(packet,ref arg.SpriteName1);
				ReaL.Protocol.Read(packet,ref arg.ClickSndFile);
			}
			/// <summary>
			/// Creates empty HeroResource records for the broker; it registers once and keeps the
			/// first instance.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if(selfInstance != null) {return;}
					// Number 1 gives this table its own slot in the "WD_Hero" group, apart from
					// HeroBase's 0.
					selfInstance = ReaL.ProtocolBroker.registProtocolFactory("WD_Hero",1, new Factory()) as Factory;
				}
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.WD_Hero.HeroResource";
				}
				public override ReaL.Protocol Create()
				{
					return new HeroResource.Values();
				}
			}
		}
	}
}
