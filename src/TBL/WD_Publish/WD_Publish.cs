/*
 * Builds the publish data tables (Languages, URLs, InAppItem and the others the loader lists) from
 * a spreadsheet, writes them to a packet file and reads that file back into static lists and maps.
 * Loader sends each operation to every table in a fixed order. ExcelLoad fills each table's list
 * from its own sheet. WriteFile turns every row into a packet in a temp file, then replaces
 * WD_Publish.bytes only when the bytes differ. ReadStream resets the tables and registers their
 * factories, then rebuilds packets from a stream and hands each one to its table by repository id.
 * The lists and maps are static, so every Loader instance shares one copy of the data.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Publish
{
/// <summary>
/// Entry point that runs each bulk operation across all tables, so adding a table means adding it
/// to Init, InitContainers, ExcelLoad, ReadString, WriteFile and the ReadStream switch.
/// </summary>
public class Loader : ILoader
{
	public Loader()
	{}
	/// <summary>
	/// Containers are cleared before the factories are registered. Each Factory.Init returns early
	/// once registered, so calling Init again empties the data but keeps the existing
	/// registrations. ReadStream calls this first, so every read starts from empty tables.
	/// </summary>
	public void Init()
	{
		InitContainers();
		Languages.Values.Factory.Init();
		URLs.Values.Factory.Init();
		InAppItem.Values.Factory.Init();
		EventItem.Values.Factory.Init();
		PromotionBanner.Values.Factory.Init();
		Facebook.Values.Factory.Init();
		Leaderboard.Values.Factory.Init();
		Achievements.Values.Factory.Init();
		SkuIAP.Values.Factory.Init();
	}
	/// <summary>
	/// Both list and map are cleared for each table because Add writes to both; clearing only one
	/// would leave stale rows reachable through the other.
	/// </summary>
	public void InitContainers()
	{
		Languages.list.Clear();
		Languages.map.Clear();
		URLs.list.Clear();
		URLs.map.Clear();
		InAppItem.list.Clear();
		InAppItem.map.Clear();
		EventItem.list.Clear();
		EventItem.map.Clear();
		PromotionBanner.list.Clear();
		PromotionBanner.map.Clear();
		Facebook.list.Clear();
		Facebook.map.Clear();
		Leaderboard.list.Clear();
		Leaderboard.map.Clear();
		Achievements.list.Clear();
		Achievements.map.Clear();
		SkuIAP.list.Clear();
		SkuIAP.map.Clear();
	}
	/// <summary>
	/// Each table opens the workbook at path on its own and reads its own sheet. The first table
	/// that throws stops the tables after it, while tables already loaded keep their new rows.
	/// </summary>
	public void ExcelLoad(string path, string language, string languageType)
	{
		Languages.ExcelLoad(path, language, languageType);
		URLs.ExcelLoad(path, language, languageType);
		InAppItem.ExcelLoad(path, language, languageType);
		EventItem.ExcelLoad(path, language, languageType);
		PromotionBanner.ExcelLoad(path, language, languageType);
		Facebook.ExcelLoad(path, language, languageType);
		Leaderboard.ExcelLoad(path, language, languageType);
		Achievements.ExcelLoad(path, language, languageType);
		SkuIAP.ExcelLoad(path, language, languageType);
	}
	/// <summary>
	/// This overload does nothing; only the three-argument form loads data.
	/// </summary>
	public void ExcelLoad(string path, string language)
	{}
	/// <summary>
	/// Parses key=value lines into a dictionary with lowercased keys and passes the same dictionary
	/// to every table. A line with no '=' is skipped. The duplicate check looks up the key before
	/// it is lowercased, so an exact repeat is ignored but a key that differs only in case
	/// overwrites the earlier value. The ReadString methods of Languages, URLs and InAppItem ignore
	/// the dictionary.
	/// </summary>
	public void ReadString(Stream stream)
	{
		StreamReader reader = new StreamReader(stream);
		Dictionary<string,string> map = new Dictionary<string,string>();
		string readString = string.Empty;
		
		while ((readString = reader.ReadLine()) != null)
		{
			string[] sep = readString.Split(new Char[]{'='});
			if (sep.Length >= 2 && !map.ContainsKey(sep[0]))
			{
				// The value is everything after the first '=', so later '=' signs stay in it, and
				// the two characters backslash and n become a real newline. For example,
				// "Title=A=B\nC" stores key "title" with value "A=B", a newline, then "C".
				map[sep[0].ToLower()] = ((readString.Substring(readString.IndexOf('=')+1)).Replace("\\n","\n"));
			}
		}
		Languages.ReadString(map);
		URLs.ReadString(map);
		InAppItem.ReadString(map);
		EventItem.ReadString(map);
		PromotionBanner.ReadString(map);
		Facebook.ReadString(map);
		Leaderboard.ReadString(map);
		Achievements.ReadString(map);
		SkuIAP.ReadString(map);
	}
	/// <summary>
	/// Replaces fileName with tempFileName only when their contents differ, so an unchanged build
	/// leaves the existing file untouched. When fileName does not exist, the copy happens without
	/// any comparison.
	/// </summary>
	public void CheckReplaceFile(string tempFileName, string fileName)
	{
		if (File.Exists(fileName))
		{
			bool check = true;
			BinaryReader reader1 = new BinaryReader( File.OpenRead(fileName) );//원본
			BinaryReader reader2 = new BinaryReader( File.OpenRead(tempFileName) );//새파일
			
			// Different lengths settle the result at once and skip the byte loop.
			if (reader1.BaseStream.Length != reader2.BaseStream.Length)//! 파일검사
				check = false;
			
			// The loop only runs when the lengths match, and both readers advance one byte per
			// step, so reader2 cannot run out before reader1.
			while(check == true && reader1.BaseStream.Length > reader1.BaseStream.Position)
			{
				if (reader1.ReadByte() != reader2.ReadByte())
				{
					check = false;
					break;
				}
			}
			// Both handles are closed before File.Copy so the target is no longer open for reading
			// when it is overwritten.
			reader1.BaseStream.Close();
			reader2.BaseStream.Close();
			
			if (check == false)
			{
				File.Copy(tempFileName, fileName,true);
			}
		}
		else//파일이 없을경우 검사없이 복사
		{
			File.Copy(tempFileName, fileName,true);
		}
	}
	/// <summary>
	/// All tables are written back to back into one temp file, each row as one packet. The target
	/// is the directory given by path plus "/WD_Publish.bytes". For example, path "Data/Tables"
	/// gives "Data/Tables/" to GetDirectoryName, which returns "Data/Tables", so the target is
	/// "Data/Tables/WD_Publish.bytes".
	/// </summary>
	public void WriteFile(string path)
	{
		string fileName = System.IO.Path.GetTempFileName();//!파일 만들고
		FileStream stream = new FileStream(fileName,FileMode.Create);//열고
		Languages.WriteFile(stream);
		URLs.WriteFile(stream);
		InAppItem.WriteFile(stream);
		EventItem.WriteFile(stream);
		PromotionBanner.WriteFile(stream);
		Facebook.WriteFile(stream);
		Leaderboard.WriteFile(stream);
		Achievements.WriteFile(stream);
		SkuIAP.WriteFile(stream);
		stream.Close();//닫는다
		CheckReplaceFile(fileName, System.IO.Path.GetDirectoryName(path +"/")+"/WD_Publish.bytes");//!비교 후 복사
	}
	/// <summary>
	/// Matches the base name WriteFile uses for its output file, without the ".bytes" extension.
	/// </summary>
	public string GetFileName()
	{
		return "WD_Publish";
	}
	/// <summary>
	/// Reads the file WriteFile produces. Data arrives in chunks of up to 1024 bytes that are
	/// appended to a PacketBuffer, and readPacket is called until it returns false, so one chunk
	/// can yield zero or more packets. Each decoded protocol is added to the table whose repository
	/// id it reports.
	/// </summary>
	public void ReadStream(Stream stream)
	{
		Init();
		byte[] buffer = new byte[1024];
		Packet packet = new Packet();
		PacketBuffer packetBuffer=new PacketBuffer();
		packetBuffer.Init();
		// Starts at 1 only so the loop runs once. It ends after Read returns 0 at end of stream,
		// and that final empty chunk is still passed to addBuffer.
		int recvSize = 1;
		while (recvSize > 0)
		{
			try 
			{
				recvSize = stream.Read(buffer, 0, buffer.GetLength (0));
				packetBuffer.addBuffer( buffer, recvSize ) ;
				while(packetBuffer.readPacket(ref packet))
				{
					Protocol procotol = ProtocolBroker.createProtocol( packet ) ;
					// A null protocol ends only the inner loop; reading continues with the next
					// chunk.
					if (procotol == null)
						break;
					// A repository id that matches no case is dropped without error. The casts
					// rely on each table's Values reporting that table's id.
					switch(procotol.repository_id())
					{
						case "TBL.WD_Publish.Languages": Languages.Add((Languages.Values)procotol); break;
						case "TBL.WD_Publish.URLs": URLs.Add((URLs.Values)procotol); break;
						case "TBL.WD_Publish.InAppItem": InAppItem.Add((InAppItem.Values)procotol); break;
						case "TBL.WD_Publish.EventItem": EventItem.Add((EventItem.Values)procotol); break;
						case "TBL.WD_Publish.PromotionBanner": PromotionBanner.Add((PromotionBanner.Values)procotol); break;
						case "TBL.WD_Publish.Facebook": Facebook.Add((Facebook.Values)procotol); break;
						case "TBL.WD_Publish.Leaderboard": Leaderboard.Add((Leaderboard.Values)procotol); break;
						case "TBL.WD_Publish.Achievements": Achievements.Add((Achievements.Values)procotol); break;
						case "TBL.WD_Publish.SkuIAP": SkuIAP.Add((SkuIAP.Values)procotol); break;
					}
				}
			}
			catch(Exception exp)
			{
				// The exception is printed to the console and then rethrown to the caller.
				Console.WriteLine(exp.ToString()) ;
				throw exp ;
			}
		}
		stream.Close();
	}
}

/// <summary>
/// One table of language rows, held in insertion order in list and keyed by LangIndex in map.
/// </summary>
public class Languages
{
	/// <summary>
	/// One Languages row. As a ReaL.Protocol it can be created by its Factory, reset with Init and
	/// serialized field by field.
	/// </summary>
	[Serializable]
	public class Values : ReaL.Protocol
	{
		public int LangIndex = 0;
		public string AtlasName = string.Empty;
		public string SpriteName = string.Empty;
		public int TitleStringIndex = 0;
		public string Currency = string.Empty;
		public string LanguageCode = string.Empty;
		public Values() : base()
		{}
		public override Protocol Create()
		{
			return new Values();
		}
		public override string repository_id()
		{
			return "TBL.WD_Publish.Languages";
		}
		public override void Init()
		{
			Init(this);
		}
		/// <summary>
		/// Resets every field to the same defaults as the field initializers. "new" hides the base
		/// static Init rather than overriding it.
		/// </summary>
		public new static void Init(Values self)
		{
			self.LangIndex = 0;
			self.AtlasName = string.Empty;
			self.SpriteName = string.Empty;
			self.TitleStringIndex = 0;
			self.Currency = string.Empty;
			self.LanguageCode = string.Empty;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		/// <summary>
		/// Registers this row type with ProtocolBroker under "WD_Publish" at index 0. Instance and
		/// factoryObject return null until Init has run once.
		/// </summary>
		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;
			public Factory() : base()
			{}
			public static void Init()
			{
				if (selfInstance!=null)
					return;
				selfInstance = (Factory) ProtocolBroker.registProtocolFactory("WD_Publish", 0, new Factory());
			}
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "TBL.WD_Publish.Languages";
			}
			public override Protocol Create()
			{
				return new Values();
			}
		}
		public void CopyFrom(Values arg)
		{
			this.LangIndex = arg.LangIndex;
			this.AtlasName = arg.AtlasName;
			this.SpriteName = arg.SpriteName;
			this.TitleStringIndex = arg.TitleStringIndex;
			this.Currency = arg.Currency;
			this.LanguageCode = arg.LanguageCode;
		}
		/// <summary>
		/// Compares every field, with strings compared by value through ==. It returns true only if
		/// all of them match.
		/// </summary>
		public bool Compare(Values arg)
		{
			bool result = true;
			result &= this.LangIndex == arg.LangIndex;
			result &= this.AtlasName == arg.AtlasName;
			result &= this.SpriteName == arg.SpriteName;
			result &= this.TitleStringIndex == arg.TitleStringIndex;
			result &= this.Currency == arg.Currency;
			result &= this.LanguageCode == arg.LanguageCode;
			return result;
		}
		
		/// <summary>
		/// The base Protocol data is written first, then the fields through Write. Write and Read
		/// must name the same fields in the same order and types, because each value is read back
		/// purely by its position in the packet.
		/// </summary>
		public override void WritePacket(Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet)
		{
			// A local copy is needed because "this" cannot be passed by ref inside a class. Read
			// fills the fields of the same object in place.
			Values self = this;
			Read(packet, ref self);
		}
		public static void Write(Packet packet, Values arg)
		{
			ReaL.Protocol.Write(packet, arg.LangIndex);
			ReaL.Protocol.Write(packet, arg.AtlasName);
			ReaL.Protocol.Write(packet, arg.SpriteName);
			ReaL.Protocol.Write(packet, arg.TitleStringIndex);
			ReaL.Protocol.Write(packet, arg.Currency);
			ReaL.Protocol.Write(packet, arg.LanguageCode);
		}
		public static void Read(Packet packet, ref Values arg)
		{
			ReaL.Protocol.Read(packet, ref arg.LangIndex);
			ReaL.Protocol.Read(packet, ref arg.AtlasName);
			ReaL.Protocol.Read(packet, ref arg.SpriteName);
			ReaL.Protocol.Read(packet, ref arg.TitleStringIndex);
			ReaL.Protocol.Read(packet, ref arg.Currency);
			ReaL.Protocol.Read(packet, ref arg.LanguageCode);
		}
	}
	/// <summary>
	/// list keeps rows in load order. map is keyed by LangIndex, so if two rows with the same key
	/// are added, the later one replaces the earlier in map while both stay in list.
	/// </summary>
	public static List<Values> list = new List<Values>();
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();
	public static void Add(Values item)
	{
		list.Add(item);
		map[item.LangIndex] = item;
	}
	/// <summary>
	/// Reads the "Languages" sheet for the given language. Data starts at row index 4, so the first
	/// four rows are skipped. Column 0 holds the key, column 1 is never read, and the fields come
	/// from columns 2 to 6. Any failure is rethrown with the sheet name and a 1-based row number,
	/// so row index 4 is reported as row 5.
	/// </summary>
	public static void ExcelLoad(string path, string language, string languageType)
	{
		int currentRow = 0;
		int currentColumn = 0;
		ExcelImporter excelReader = new ExcelImporter();
		
		try
		{
			excelReader.Open(path);
			
			string[,] srcTable = excelReader.GetSheet("Languages", language);
			// Only list is emptied here. The duplicate check below scans list, so it only catches
			// duplicates within this sheet.
			list.Clear();
			for (currentRow = 4; currentRow < srcTable.GetLength(0); currentRow++)
			{
				Values item = new Values();
				// "EOF" in any letter case or an empty key ends the sheet. This check runs before
				// the '#' test, so that test never indexes an empty string.
				if (srcTable[currentRow,0].ToUpper() == "EOF" || srcTable[currentRow,0].Length == 0)
					break;
				// A key starting with '#' marks a commented-out row, which is skipped.
				if (srcTable[currentRow,0][0] == '#')
					continue;
				// A key that is not an integer throws FormatException here, which the catch below
				// reports with the row.
				item.LangIndex = System.Convert.ToInt32(srcTable[currentRow,0]);
				currentColumn++;
				item.AtlasName = System.Convert.ToString(srcTable[currentRow,2]);
				currentColumn++;
				item.SpriteName = System.Convert.ToString(srcTable[currentRow,3]);
				currentColumn++;
				item.TitleStringIndex = System.Convert.ToInt32(srcTable[currentRow,4]);
				currentColumn++;
				item.Currency = System.Convert.ToString(srcTable[currentRow,5]);
				currentColumn++;
				item.LanguageCode = System.Convert.ToString(srcTable[currentRow,6]);
				currentColumn++;
				// Each new key is checked against every earlier row, so a repeated LangIndex stops
				// the whole load with an exception instead of replacing the earlier row.
				foreach (Values t in list)
				{
					if (t.LangIndex == item.LangIndex)
					{
						throw new Exception("Languages.LangIndex:" + t.LangIndex + ") Duplicated!!");
					}
				}
				Add(item);
			}
		}
		catch(Exception exp)
		{
			throw new Exception(" convert failure : excel(WD_Publish).sheet(Languages) row:" + (currentRow+1) + " col:" + System.Convert.ToChar(currentColumn+65) + "\n" + exp.ToString());
		}
		excelReader.Dispose();
	}
	/// <summary>
	/// Languages takes nothing from the key=value dictionary.
	/// </summary>
	public static void ReadString(Dictionary<string, string> map)
	{}
	/// <summary>
	/// One Packet is reused for every row and cleared first, so bytes from the previous row cannot
	/// leak into the next. setValidPacket is called before the buffer is read, and only
	/// getPacketSize bytes of it are written.
	/// </summary>
	public static void WriteFile(Stream stream)
	{
		Packet packet = new Packet();
		foreach (Values t in list)
		{
			packet.clear();
			t.WritePacket(packet);
			packet.setValidPacket(true);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
}

/// <summary>
/// Table of URL rows, listed in load order and keyed by URLIndex.
/// </summary>
public class URLs
{
	/// <summary>
	/// One URLs row, serialized as URLIndex, URL and SupportLanguages in that order.
	/// </summary>
	[Serializable]
	public class Values : ReaL.Protocol
	{
		public int URLIndex = 0;
		public string URL = string.Empty;
		public string SupportLanguages = string.Empty;
		public Values() : base()
		{}
		public override Protocol Create()
		{
			return new Values();
		}
		public override string repository_id()
		{
			return "TBL.WD_Publish.URLs";
		}
		public override void Init()
		{
			Init(this);
		}
		public new static void Init(Values self)
		{
			self.URLIndex = 0;
			self.URL = string.Empty;
			self.SupportLanguages = string.Empty;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		/// <summary>
		/// Registers this row type under "WD_Publish" at index 1, once, the same way as the
		/// Languages factory.
		/// </summary>
		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;
			public Factory() : base()
			{}
			public static void Init()
			{
				if (selfInstance!=null)
					return;
				selfInstance = (Factory) ProtocolBroker.registProtocolFactory("WD_Publish", 1, new Factory());
			}
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "TBL.WD_Publish.URLs";
			}
			public override Protocol Create()
			{
				return new Values();
			}
		}
		public void CopyFrom(Values arg)
		{
			this.URLIndex = arg.URLIndex;
			this.URL = arg.URL;
			this.SupportLanguages = arg.SupportLanguages;
		}
		public bool Compare(Values arg)
		{
			bool result = true;
			result &= this.URLIndex == arg.URLIndex;
			result &= this.URL == arg.URL;
			result &= this.SupportLanguages == arg.SupportLanguages;
			return result;
		}
		
		/// <summary>
		/// Write and Read below must keep the same field order for packets to round-trip.
		/// </summary>
		public override void WritePacket(Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet)
		{
			// Local copy because "this" cannot be passed by ref.
			Values self = this;
			Read(packet, ref self);
		}
		public static void Write(Packet packet, Values arg)
		{
			ReaL.Protocol.Write(packet, arg.URLIndex);
			ReaL.Protocol.Write(packet, arg.URL);
			ReaL.Protocol.Write(packet, arg.SupportLanguages);
		}
		public static void Read(Packet packet, ref Values arg)
		{
			ReaL.Protocol.Read(packet, ref arg.URLIndex);
			ReaL.Protocol.Read(packet, ref arg.URL);
			ReaL.Protocol.Read(packet, ref arg.SupportLanguages);
		}
	}
	public static List<Values> list = new List<Values>();
	/// <summary>
	/// If two rows share a key, the later one replaces the earlier in map while both stay in list.
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();
	public static void Add(Values item)
	{
		list.Add(item);
		map[item.URLIndex] = item;
	}
	/// <summary>
	/// Reads the "URLs" sheet from row index 4. Column 0 is the key, column 1 is skipped, and URL
	/// and SupportLanguages come from columns 2 and 3. The EOF, empty, '#' and duplicate rules are
	/// the same as for Languages.
	/// </summary>
	public static void ExcelLoad(string path, string language, string languageType)
	{
		int currentRow = 0;
		int currentColumn = 0;
		ExcelImporter excelReader = new ExcelImporter();
		
		try
		{
			excelReader.Open(path);
			
			string[,] srcTable = excelReader.GetSheet("URLs", language);
			list.Clear();
			for (currentRow = 4; currentRow < srcTable.GetLength(0); currentRow++)
			{
				Values item = new Values();
				if (srcTable[currentRow,0].ToUpper() == "EOF" || srcTable[currentRow,0].Length == 0)
					break;
				if (srcTable[currentRow,0][0] == '#')
					continue;
				item.URLIndex = System.Convert.ToInt32(srcTable[currentRow,0]);
				currentColumn++;
				item.URL = System.Convert.ToString(srcTable[currentRow,2]);
				currentColumn++;
				item.SupportLanguages = System.Convert.ToString(srcTable[currentRow,3]);
				currentColumn++;
				// A repeated URLIndex throws, and the catch reports it with the row number.
				foreach (Values t in list)
				{
					if (t.URLIndex == item.URLIndex)
					{
						throw new Exception("URLs.URLIndex:" + t.URLIndex + ") Duplicated!!");
					}
				}
				Add(item);
			}
		}
		catch(Exception exp)
		{
			throw new Exception(" convert failure : excel(WD_Publish).sheet(URLs) row:" + (currentRow+1) + " col:" + System.Convert.ToChar(currentColumn+65) + "\n" + exp.ToString());
		}
		excelReader.Dispose();
	}
	/// <summary>
	/// URLs takes nothing from the key=value dictionary.
	/// </summary>
	public static void ReadString(Dictionary<string, string> map)
	{}
	/// <summary>
	/// Writes each row as one packet, reusing and clearing a single Packet as Languages does.
	/// </summary>
	public static void WriteFile(Stream stream)
	{
		Packet packet = new Packet();
		foreach (Values t in list)
		{
			packet.clear();
			t.WritePacket(packet);
			packet.setValidPacket(true);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
}

/// <summary>
/// Table of in-app shop rows, listed in load order and keyed by ShopIndex.
/// </summary>
public class InAppItem
{
	/// <summary>
	/// One InAppItem row. Its eleven fields are written and read in declaration order, and OrderNum
	/// travels as a short.
	/// </summary>
	[Serializable]
	public class Values : ReaL.Protocol
	{
		public int ShopIndex = 0;
		public string CashCode = string.Empty;
		public int ItemIndex = 0;
		public int ReturnCash = 0;
		public int BounsCash = 0;
		public string AtlasName = string.Empty;
		public string SpriteName = string.Empty;
		public int ItemName_Index = 0;
		public int ItemDescription_Index = 0;
		public short OrderNum = 0;
		public string NeedCurrency = string.Empty;
		public Values() : base()
		{}
		public override Protocol Create()
		{
			return new Values();
		}
		public override string repository_id()
		{
			return "TBL.WD_Publish.InAppItem";
		}
		public override void Init()
		{
			Init(this);
		}
		public new static void Init(Values self)
		{
			self.ShopIndex = 0;
			self.CashCode = string.Empty;
			self.ItemIndex = 0;
			self.ReturnCash = 0;
			self.BounsCash = 0;
			self.AtlasName = string.Empty;
			self.SpriteName = string.Empty;
			self.ItemName_Index = 0;
			self.ItemDescription_Index = 0;
			self.OrderNum = 0;
			self.NeedCurrency = string.Empty;
		}
		public override ReaL.ProtocolFactory factoryObject()
		{
			return Factory.Instance();
		}
		/// <summary>
		/// Registers this row type under "WD_Publish" at index 2, once.
		/// </summary>
		public class Factory : ProtocolFactory
		{
			public static Factory selfInstance = null;
			public Factory() : base()
			{}
			public static void Init()
			{
				if (selfInstance!=null)
					return;
				selfInstance = (Factory) ProtocolBroker.registProtocolFactory("WD_Publish", 2, new Factory());
			}
			public static Factory Instance()
			{
				return selfInstance;
			}
			public override string repository_id()
			{
				return "TBL.WD_Publish.InAppItem";
			}
			public override Protocol Create()
			{
				return new Values();
			}
		}
		public void CopyFrom(Values arg)
		{
			this.ShopIndex = arg.ShopIndex;
			this.CashCode = arg.CashCode;
			this.ItemIndex = arg.ItemIndex;
			this.ReturnCash = arg.ReturnCash;
			this.BounsCash = arg.BounsCash;
			this.AtlasName = arg.AtlasName;
			this.SpriteName = arg.SpriteName;
			this.ItemName_Index = arg.ItemName_Index;
			this.ItemDescription_Index = arg.ItemDescription_Index;
			this.OrderNum = arg.OrderNum;
			this.NeedCurrency = arg.NeedCurrency;
		}
		public bool Compare(Values arg)
		{
			bool result = true;
			result &= this.ShopIndex == arg.ShopIndex;
			result &= this.CashCode == arg.CashCode;
			result &= this.ItemIndex == arg.ItemIndex;
			result &= this.ReturnCash == arg.ReturnCash;
			result &= this.BounsCash == arg.BounsCash;
			result &= this.AtlasName == arg.AtlasName;
			result &= this.SpriteName == arg.SpriteName;
			result &= this.ItemName_Index == arg.ItemName_Index;
			result &= this.ItemDescription_Index == arg.ItemDescription_Index;
			result &= this.OrderNum == arg.OrderNum;
			result &= this.NeedCurrency == arg.NeedCurrency;
			return result;
		}
		
		/// <summary>
		/// The base data comes first, then the fields in the order of Write. Read must match that
		/// order exactly.
		/// </summary>
		public override void WritePacket(Packet packet)
		{
			ReaL.Protocol.Write(packet, this);
			Write(packet, this);
		}
		public override void ReadPacket(Packet packet)
		{
			// Local copy because "this" cannot be passed by ref.
			Values self = this;
			Read(packet, ref self);
		}
		public static void Write(Packet packet, Values arg)
		{
			ReaL.Protocol.Write(packet, arg.ShopIndex);
			ReaL.Protocol.Write(packet, arg.CashCode);
			ReaL.Protocol.Write(packet, arg.ItemIndex);
			ReaL.Protocol.Write(packet, arg.ReturnCash);
			ReaL.Protocol.Write(packet, arg.BounsCash);
			ReaL.Protocol.Write(packet, arg.AtlasName);
			ReaL.Protocol.Write(packet, arg.SpriteName);
			ReaL.Protocol.Write(packet, arg.ItemName_Index);
			ReaL.Protocol.Write(packet, arg.ItemDescription_Index);
			ReaL.Protocol.Write(packet, arg.OrderNum);
			ReaL.Protocol.Write(packet, arg.NeedCurrency);
		}
		public static void Read(Packet packet, ref Values arg)
		{
			ReaL.Protocol.Read(packet, ref arg.ShopIndex);
			ReaL.Protocol.Read(packet, ref arg.CashCode);
			ReaL.Protocol.Read(packet, ref arg.ItemIndex);
			ReaL.Protocol.Read(packet, ref arg.ReturnCash);
			ReaL.Protocol.Read(packet, ref arg.BounsCash);
			ReaL.Protocol.Read(packet, ref arg.AtlasName);
			ReaL.Protocol.Read(packet, ref arg.SpriteName);
			ReaL.Protocol.Read(packet, ref arg.ItemName_Index);
			ReaL.Protocol.Read(packet, ref arg.ItemDescription_Index);
			ReaL.Protocol.Read(packet, ref arg.OrderNum);
			ReaL.Protocol.Read(packet, ref arg.NeedCurrency);
		}
	}
	public static List<Values> list = new List<Values>();
	/// <summary>
	/// If two rows share a key, the later one replaces the earlier in map while both stay in list.
	/// </summary>
	public static Dictionary<int, Values> map = new Dictionary<int, Values>();
	public static void Add(Values item)
	{
		list.Add(item);
		map[item.ShopIndex] = item;
	}
	/// <summary>
	/// Reads the "InAppItem" sheet from row index 4. Column 0 is ShopIndex, column 1 is skipped,
	/// and the fields come from columns 2 to 11 in declaration order. The EOF, empty, '#' and
	/// duplicate rules are the same as for Languages.
	/// </summary>
	public static void ExcelLoad(string path, string language, string languageType)
	{
		int currentRow = 0;
		int currentColumn = 0;
		ExcelImporter excelReader = new ExcelImporter();
		
		try
		{
			excelReader.Open(path);
			
			string[,] srcTable = excelReader.GetSheet("InAppItem", language);
			list.Clear();
			for (currentRow = 4; currentRow < srcTable.GetLength(0); currentRow++)
			{
				Values item = new Values();
				if (srcTable[currentRow,0].ToUpper() == "EOF" || srcTable[currentRow,0].Length == 0)
					break;
				if (srcTable[currentRow,0][0] == '#')
					continue;
				item.ShopIndex = System.Convert.ToInt32(srcTable[currentRow,0]);
				currentColumn++;
				item.CashCode = System.Convert.ToString(srcTable[currentRow,2]);
				currentColumn++;
				item.ItemIndex = System.Convert.ToInt32(srcTable[currentRow,3]);
				currentColumn++;
				item.ReturnCash = System.Convert.ToInt32(srcTable[currentRow,4]);
				currentColumn++;
				item.BounsCash = System.Convert.ToInt32(srcTable[currentRow,5]);
				currentColumn++;
				item.AtlasName = System.Convert.ToString(srcTable[currentRow,6]);
				currentColumn++;
				item.SpriteName = System.Convert.ToString(srcTable[currentRow,7]);
				currentColumn++;
				item.ItemName_Index = System.Convert.ToInt32(srcTable[currentRow,8]);
				currentColumn++;
				item.ItemDescription_Index = System.Convert.ToInt32(srcTable[currentRow,9]);
				currentColumn++;
				// ToInt16 throws OverflowException for values outside -32768 to 32767. For
				// example, 40000 fails and is reported with its row.
				item.OrderNum = System.Convert.ToInt16(srcTable[currentRow,10]);
				currentColumn++;
				item.NeedCurrency = System.Convert.ToString(srcTable[currentRow,11]);
				currentColumn++;
				// A repeated ShopIndex anywhere in the sheet throws, and the catch reports it with
				// the row.
				foreach (Values t in list)
				{
					if (t.ShopIndex == item.ShopIndex)
					{
						throw new Exception("InAppItem.ShopIndex:" + t.ShopIndex + ") Duplicated!!");
					}
				}
				Add(item);
			}
		}
		catch(Exception exp)
		{
			throw new Exception(" convert failure : excel(WD_Publish).sheet(InAppItem) row:" + (currentRow+1) + " col:" + System.Convert.ToChar(currentColumn+65) + "\n" + exp.ToString());
		}
		excelReader.Dispose();
	}
	/// <summary>
	/// InAppItem takes nothing from the key=value dictionary.
	/// </summary>
	public static void ReadString(Dictionary<string, string> map)
	{}
	/// <summary>
	/// Writes each row as one packet in list order, reusing and clearing a single Packet.
	/// </summary>
	public static void WriteFile(Stream stream)
	{
		Packet packet = new Packet();
		foreach (Values t in list)
		{
			packet.clear();
			t.WritePacket(packet);
			packet.setValidPacket(true);
			stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
		}
	}
}
}
