/*
 * Four string tables (tutorial text, URLs, script text and timed subtitles) are each read from one
 * sheet of the workbook into a static list and an integer-keyed map, and can be written out as a
 * run of packets. For each table, ExcelLoad reads rows from the fifth onward and picks one
 * language column by languageType. It rejects repeated keys and stores rows through Add. WriteFile
 * then serializes the list in load order. Each nested Values type is a Protocol whose Factory
 * registers with ProtocolBroker in the "WD_String" group, with ids 21 to 24 in file order. Apart
 * from sheet name, key field, data columns and factory id, the four classes follow the same
 * pattern.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;
using TBL;

//Excel:\\WD_String.xls
namespace TBL.WD_String
{
	/// <summary>
	/// Table of tutorial strings keyed by Index. list keeps sheet order for WriteFile, and map
	/// gives lookup by Index.
	/// </summary>
	public class TutorialString
	{
		/// <summary>
		/// One row of the tutorial sheet. As a Protocol it can be written into a packet and filled
		/// back from one.
		/// </summary>
		[Serializable]
		public class Values : Protocol
		{
			public int	    Index;
			public string	TutorialString = string.Empty;
			public override Protocol Create()                       {  return new Values();             }
			public override string repository_id()                  {  return "TBL.WD_String.TutorialString";  }
			public override void Init()                             {  Init(this);                      }
			/// <summary>
			/// Shared reset behind the instance Init override. It sets the same defaults as the
			/// field initializers: Index 0 and an empty string.
			/// </summary>
			public static  void Init(Values self)
			{
				self.Index  = 0;
				self.TutorialString = string.Empty;
			}
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					// Registration happens once. Later calls return early, so Init can run before
					// every load without registering id 21 again.
					if (selfInstance != null) return;
					// The broker hands back the factory as its base type, hence the cast. The
					// other tables here use ids 22, 23 and 24 in the same group.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String",  21, new Factory());
				}
				/// <summary>
				/// Returns null until Init has run, so factoryObject also yields null before
				/// registration.
				/// </summary>
				public static Factory Instance()                 {	return selfInstance;			}
				public override string repository_id()           {	return "TBL.WD_String.TutorialString";	}
				public override Protocol Create()                {	return new Values();			}
			}
			public override ProtocolFactory  factoryObject()   {  return Factory.Instance();                }
			/** 복사 */
			public void CopyFrom(Values arg)
			{
				// Copies field by field. The string reference is shared, which is harmless because
				// strings are immutable.
				Index	 		= arg.Index;
				TutorialString	= arg.TutorialString;
			}
			/** 비교 */
			public bool Compare(Values arg)
			{
				// &= evaluates every comparison instead of stopping at the first mismatch. String
				// == compares content, not reference.
				var ret = true;
				ret &= Index == arg.Index;
				ret &= TutorialString == arg.TutorialString;
				return ret;
			}
			/** 패키지 쓰기 **/
			public override void WritePacket(Packet packet)
			{
				// The cast makes the compiler choose the Write overload that takes a Protocol, so
				// the Protocol-level write runs first. The Values overload below then appends
				// Index and TutorialString.
				Write(packet, this as Protocol);
				Write(packet, this);
			}
			/** 패키지 읽기 **/
			public override void ReadPacket(Packet packet)
			{
				// this cannot be passed by ref, so it goes through a local. Both name the same
				// object, so Read fills this instance's fields.
				Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(Packet packet, Values arg)
			{
				// This field order is the packet layout. Read must consume Index and then
				// TutorialString in exactly this sequence, so a new field has to be added to both
				// methods alike.
				Protocol.Write(packet, arg.Index);
				Protocol.Write(packet, arg.TutorialString);
			}
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.Index);
				Protocol.Read(packet, ref arg.TutorialString);
			}
		}

		//!< 리스트 관리
		public static List<Values> list = new List<Values>(); 
		//!< 맵 관리
		public static Dictionary<int, Values> map = new Dictionary< int, Values>();
		//!< map 관리
		public static void Add(Values item)
		{
			// map is assigned by indexer, so a repeated key would overwrite the earlier entry
			// rather than throw. ExcelLoad checks for repeats before calling this.
			list.Add( item );
			map[ item.Index ] = item;
		}
		public static void ExcelLoad( string path, string language, string languageType )
		{			
			// The row and column trackers sit outside the try so the catch can report where
			// conversion stopped.
			var exel_row = 0;
			var exel_col = 0;
			var excel = new ExcelImporter();
			try {
				excel.Open( path );
				// The sheet arrives as cell text in a 2-D array indexed [row, column] from 0.
				string[,] sheet = excel.GetSheet( "TutorialString", language );
				// Clearing list means the repeat check below compares only against rows of this
				// load.
				list.Clear();
				
				// Starting at index 4 means the first four sheet rows are never read as data.
				// Without a terminator row, the loop runs to the sheet's last row.
				for (exel_row = 4; exel_row < sheet.GetLength(0); exel_row++)
				{
					var item = new Values();
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// table, and later rows are ignored. Because empty cells break here, the [0]
					// access on the next line never sees an empty string.
					if(sheet[exel_row,0].ToUpper() == "EOF" || sheet[exel_row,0].Length == 0)
						break;
					// A row whose key starts with '#' is skipped, and reading continues.
					if(sheet[exel_row,0][0] == '#' )
						continue;
					// A key that is not numeric, or that does not fit an int, throws here and is
					// reported through the catch.
					item.Index = Convert.ToInt32(sheet[exel_row,0]);
					exel_col=1;
						
					// languageType picks one text column: KOR 4 (E), ENG 5, THA 6, PER 7, ARB 8.
					// Any other value leaves TutorialString as string.Empty without an error.
					if ( languageType == "KOR" ) {
						item.TutorialString = Convert.ToString(sheet[exel_row,4]);
						exel_col++;
					}else if ( languageType == "ENG" ) {
						item.TutorialString = Convert.ToString(sheet[exel_row,5]);
						exel_col++;
					}else if (languageType == "THA") {
						item.TutorialString = Convert.ToString(sheet[exel_row,6]);
						exel_col++;
					}else if (languageType == "PER") {
						item.TutorialString = Convert.ToString(sheet[exel_row,7]);
						exel_col++;
					}else if (languageType == "ARB") {
						item.TutorialString = Convert.ToString(sheet[exel_row,8]);
						exel_col++;
					}
					// A linear scan of the rows loaded so far, so the check costs time quadratic
					// in row count. A repeated Index throws, leaving list with only the rows
					// before it.
					foreach( var test in list)
						if(test.Index == item.Index)
							throw new Exception("TutorialString.Index:" + test.Index + ") Duplicated!!");
					Add(item);
				}
			} catch (Exception e) {
				// Rewraps any failure with a 1-based row (exel_row 4 reports row:5) and a letter
				// counted from 'A' by exel_col (0 gives A, 2 gives C). The original exception text
				// follows after a newline.
				throw new Exception( " convert failure : excel(WD_String).sheet(TutorialString) row:" + (exel_row+1) + " col:" + Convert.ToChar(exel_col + 'A') + "\n" + e.ToString());
			}
			// Reached only when the loop finished without an exception.
			excel.Dispose();
		}
		
		public static void ReadString( Dictionary<string,string> map )
		{
		}
		
		public static void WriteFile(Stream stream)
		{
			// One packet is reused for every row, and clear resets it before each record.
			var packet = new Packet();		
			foreach( var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				// The packet is marked valid before its buffer is taken. Each row becomes one
				// packet, written back to back in list order; an empty list writes nothing.
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
//Excel:\\WD_String.xls
namespace TBL.WD_String
{
	/// <summary>
	/// Same layout and flow as TutorialString, holding one URL per Index, with factory id 22 and
	/// language columns one lower.
	/// </summary>
	public class URLString
	{
		[Serializable]
		public class Values : Protocol
		{
			public int	    Index;
			public string	URL = string.Empty;
			public override Protocol Create()                       {  return new Values();             }
			public override string repository_id()                  {  return "TBL.WD_String.URLString";  }
			public override void Init()                             {  Init(this);                      }
			public static  void Init(Values self)
			{
				self.Index  = 0;
				self.URL = string.Empty;
			}
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if (selfInstance != null) return;
					// Id 22 in the "WD_String" group. Init returns early once registered.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String",  22, new Factory());
				}
				public static Factory Instance()                 {	return selfInstance;			}
				public override string repository_id()           {	return "TBL.WD_String.URLString";	}
				public override Protocol Create()                {	return new Values();			}
			}
			public override ProtocolFactory  factoryObject()   {  return Factory.Instance();                }
			/** 복사 */
			public void CopyFrom(Values arg)
			{
				Index	 		= arg.Index;
				URL	= arg.URL;
			}
			/** 비교 */
			public bool Compare(Values arg)
			{
				var ret = true;
				ret &= Index == arg.Index;
				ret &= URL == arg.URL;
				return ret;
			}
			/** 패키지 쓰기 **/
			public override void WritePacket(Packet packet)
			{
				Write(packet, this as Protocol);
				Write(packet, this);
			}
			/** 패키지 읽기 **/
			public override void ReadPacket(Packet packet)
			{
				Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.Index);
				// Read consumes Index and then URL, so this order must stay in step with it.
				Protocol.Write(packet, arg.URL);
			}
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.Index);
				Protocol.Read(packet, ref arg.URL);
			}
		}
		
		//!< 리스트 관리
		public static List<Values> list = new List<Values>(); 
		//!< 맵 관리
		public static Dictionary<int, Values> map = new Dictionary< int, Values>();
		//!< map 관리
		public static void Add(Values item)
		{
			list.Add( item );
			// Assigning by indexer does not throw on a repeated key. ExcelLoad's scan rejects
			// repeats before this point.
			map[ item.Index ] = item;
		}
		public static void ExcelLoad( string path, string language, string languageType )
		{			
			var exel_row = 0;
			var exel_col = 0;
			var excel = new ExcelImporter();
			try {
				excel.Open( path );
				string[,] sheet = excel.GetSheet( "URLString", language );
				list.Clear();
				
				// Data rows again begin at index 4, the fifth sheet row.
				for (exel_row = 4; exel_row < sheet.GetLength(0); exel_row++)
				{
					var item = new Values();
					if(sheet[exel_row,0].ToUpper() == "EOF" || sheet[exel_row,0].Length == 0)
						break;
					if(sheet[exel_row,0][0] == '#' )
						continue;
					item.Index = Convert.ToInt32(sheet[exel_row,0]);
					exel_col=1;
						
					// Column by language: KOR 3 (D), ENG 4, THA 5, PER 6, ARB 7. An unknown
					// languageType leaves URL empty.
					if ( languageType == "KOR" ) {
						item.URL = Convert.ToString(sheet[exel_row,3]);
						exel_col++;
					}else if ( languageType == "ENG" ) {
						item.URL = Convert.ToString(sheet[exel_row,4]);
						exel_col++;
					}else if (languageType == "THA") {
						item.URL = Convert.ToString(sheet[exel_row,5]);
						exel_col++;
					}else if (languageType == "PER") {
						item.URL = Convert.ToString(sheet[exel_row,6]);
						exel_col++;
					}else if (languageType == "ARB") {
						item.URL = Convert.ToString(sheet[exel_row,7]);
						exel_col++;
					}
					// A repeated Index throws and is rewrapped by the catch with the current row.
					foreach( var test in list)
						if(test.Index == item.Index)
							throw new Exception("URLString.Index:" + test.Index + ") Duplicated!!");
					Add(item);
				}
			} catch (Exception e) {
				// Row is reported 1-based. The column letter comes from exel_col counted from 'A'.
				throw new Exception( " convert failure : excel(WD_String).sheet(URLString) row:" + (exel_row+1) + " col:" + Convert.ToChar(exel_col + 'A') + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		
		public static void ReadString( Dictionary<string,string> map )
		{
		}
		
		public static void WriteFile(Stream stream)
		{
			var packet = new Packet();		
			foreach( var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
//Excel:\\WD_String.xls
namespace TBL.WD_String
{
	/// <summary>
	/// Script text table, built like URLString but reading language columns 2 to 6 and registering
	/// factory id 23.
	/// </summary>
	public class Script
	{
		[Serializable]
		public class Values : Protocol
		{
			public int	    Index;
			public string	Text = string.Empty;
			public override Protocol Create()                       {  return new Values();             }
			public override string repository_id()                  {  return "TBL.WD_String.Script";  }
			public override void Init()                             {  Init(this);                      }
			public static  void Init(Values self)
			{
				self.Index  = 0;
				self.Text = string.Empty;
			}
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if (selfInstance != null) return;
					// Id 23 in the "WD_String" group.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String",  23, new Factory());
				}
				public static Factory Instance()                 {	return selfInstance;			}
				public override string repository_id()           {	return "TBL.WD_String.Script";	}
				public override Protocol Create()                {	return new Values();			}
			}
			public override ProtocolFactory  factoryObject()   {  return Factory.Instance();                }
			/** 복사 */
			public void CopyFrom(Values arg)
			{
				Index	 		= arg.Index;
				Text	= arg.Text;
			}
			/** 비교 */
			public bool Compare(Values arg)
			{
				var ret = true;
				ret &= Index == arg.Index;
				ret &= Text == arg.Text;
				return ret;
			}
			/** 패키지 쓰기 **/
			public override void WritePacket(Packet packet)
			{
				Write(packet, this as Protocol);
				Write(packet, this);
			}
			/** 패키지 읽기 **/
			public override void ReadPacket(Packet packet)
			{
				Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(Packet packet, Values arg)
			{
				Protocol.Write(packet, arg.Index);
				// Read consumes Index and then Text in this same order.
				Protocol.Write(packet, arg.Text);
			}
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.Index);
				Protocol.Read(packet, ref arg.Text);
			}
		}
		
		//!< 리스트 관리
		public static List<Values> list = new List<Values>(); 
		//!< 맵 관리
		public static Dictionary<int, Values> map = new Dictionary< int, Values>();
		//!< map 관리
		public static void Add(Values item)
		{
			list.Add( item );
			map[ item.Index ] = item;
		}
		public static void ExcelLoad( string path, string language, string languageType )
		{			
			var exel_row = 0;
			var exel_col = 0;
			var excel = new ExcelImporter();
			try {
				excel.Open( path );
				string[,] sheet = excel.GetSheet( "Script", language );
				list.Clear();
				
				for (exel_row = 4; exel_row < sheet.GetLength(0); exel_row++)
				{
					var item = new Values();
					if(sheet[exel_row,0].ToUpper() == "EOF" || sheet[exel_row,0].Length == 0)
						break;
					if(sheet[exel_row,0][0] == '#' )
						continue;
					item.Index = Convert.ToInt32(sheet[exel_row,0]);
					exel_col=1;
						
					// Column by language: KOR 2 (C), ENG 3, THA 4, PER 5, ARB 6. Any other
					// languageType leaves Text empty.
					if ( languageType == "KOR" ) {
						item.Text = Convert.ToString(sheet[exel_row,2]);
						exel_col++;
					}else if ( languageType == "ENG" ) {
						item.Text = Convert.ToString(sheet[exel_row,3]);
						exel_col++;
					}else if (languageType == "THA") {
						item.Text = Convert.ToString(sheet[exel_row,4]);
						exel_col++;
					}else if (languageType == "PER") {
						item.Text = Convert.ToString(sheet[exel_row,5]);
						exel_col++;
					}else if (languageType == "ARB") {
						item.Text = Convert.ToString(sheet[exel_row,6]);
						exel_col++;
					}
					// A repeated Index throws here, before Add, so map and list never receive it.
					foreach( var test in list)
						if(test.Index == item.Index)
							throw new Exception("Script.Index:" + test.Index + ") Duplicated!!");
					Add(item);
				}
			} catch (Exception e) {
				throw new Exception( " convert failure : excel(WD_String).sheet(Script) row:" + (exel_row+1) + " col:" + Convert.ToChar(exel_col + 'A') + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		
		public static void ReadString( Dictionary<string,string> map )
		{
		}
		
		public static void WriteFile(Stream stream)
		{
			var packet = new Packet();		
			foreach( var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
//Excel:\\WD_String.xls
namespace TBL.WD_String
{
	/// <summary>
	/// Timed subtitle lines keyed by AutoIndex, each with start and end times and one language's
	/// text. The factory id is 24.
	/// </summary>
	public class Subtitles
	{
		[Serializable]
		public class Values : Protocol
		{
			public int	    AutoIndex;
			public float	Subtitles_TimeStart;
			public float	Subtitles_TimeEnd;
			public string	Subtitles = string.Empty;
			public override Protocol Create()                       {  return new Values();             }
			public override string repository_id()                  {  return "TBL.WD_String.Subtitles";  }
			public override void Init()                             {  Init(this);                      }
			public static  void Init(Values self)
			{
				self.AutoIndex  = 0;
				self.Subtitles_TimeStart  = 0;
				self.Subtitles_TimeEnd  = 0;
				self.Subtitles = string.Empty;
			}
			public class Factory : ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if (selfInstance != null) return;
					// Id 24 in the "WD_String" group.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String",  24, new Factory());
				}
				public static Factory Instance()                 {	return selfInstance;			}
				public override string repository_id()           {	return "TBL.WD_String.Subtitles";	}
				public override Protocol Create()                {	return new Values();			}
			}
			public override ProtocolFactory  factoryObject()   {  return Factory.Instance();                }
			/** 복사 */
			public void CopyFrom(Values arg)
			{
				AutoIndex	 		= arg.AutoIndex;
				Subtitles_TimeStart	 		= arg.Subtitles_TimeStart;
				Subtitles_TimeEnd	 		= arg.Subtitles_TimeEnd;
				Subtitles	= arg.Subtitles;
			}
			/** 비교 */
			public bool Compare(Values arg)
			{
				var ret = true;
				ret &= AutoIndex == arg.AutoIndex;
				// The float times are compared for exact equality, so values that differ only by
				// rounding count as different.
				ret &= Subtitles_TimeStart == arg.Subtitles_TimeStart;
				ret &= Subtitles_TimeEnd == arg.Subtitles_TimeEnd;
				ret &= Subtitles == arg.Subtitles;
				return ret;
			}
			/** 패키지 쓰기 **/
			public override void WritePacket(Packet packet)
			{
				Write(packet, this as Protocol);
				Write(packet, this);
			}
			/** 패키지 읽기 **/
			public override void ReadPacket(Packet packet)
			{
				Values arg = this;
				Read(packet, ref arg);
			}
			public static void Write(Packet packet, Values arg)
			{
				// Packet order is AutoIndex, start time, end time, then text. Read below takes
				// them in the same sequence.
				Protocol.Write(packet, arg.AutoIndex);
				Protocol.Write(packet, arg.Subtitles_TimeStart);
				Protocol.Write(packet, arg.Subtitles_TimeEnd);
				Protocol.Write(packet, arg.Subtitles);
			}
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				Protocol.Read(packet, ref arg.AutoIndex);
				Protocol.Read(packet, ref arg.Subtitles_TimeStart);
				Protocol.Read(packet, ref arg.Subtitles_TimeEnd);
				Protocol.Read(packet, ref arg.Subtitles);
			}
		}
		
		//!< 리스트 관리
		public static List<Values> list = new List<Values>(); 
		//!< 맵 관리
		public static Dictionary<int, Values> map = new Dictionary< int, Values>();
		//!< map 관리
		public static void Add(Values item)
		{
			list.Add( item );
			// Keyed by AutoIndex, unlike the other three tables, which use Index.
			map[ item.AutoIndex ] = item;
		}
		public static void ExcelLoad( string path, string language, string languageType )
		{			
			var exel_row = 0;
			var exel_col = 0;
			var excel = new ExcelImporter();
			try {
				excel.Open( path );
				string[,] sheet = excel.GetSheet( "Subtitles", language );
				list.Clear();
				
				for (exel_row = 4; exel_row < sheet.GetLength(0); exel_row++)
				{
					var item = new Values();
					if(sheet[exel_row,0].ToUpper() == "EOF" || sheet[exel_row,0].Length == 0)
						break;
					if(sheet[exel_row,0][0] == '#' )
						continue;
					item.AutoIndex = Convert.ToInt32(sheet[exel_row,0]);
					exel_col=1;
					// Convert.ToSingle parses with the current culture, so the sheet's decimal
					// separator must match it. Column C holds the start time and column D the end
					// time.
					item.Subtitles_TimeStart = Convert.ToSingle(sheet[exel_row,2]);
					exel_col++;
					item.Subtitles_TimeEnd = Convert.ToSingle(sheet[exel_row,3]);
					exel_col++;
						
					// The text columns follow the two time columns: KOR 4 (E), ENG 5, THA 6, PER
					// 7, ARB 8. An unknown languageType leaves Subtitles empty.
					if ( languageType == "KOR" ) {
						item.Subtitles = Convert.ToString(sheet[exel_row,4]);
						exel_col++;
					}else if ( languageType == "ENG" ) {
						item.Subtitles = Convert.ToString(sheet[exel_row,5]);
						exel_col++;
					}else if (languageType == "THA") {
						item.Subtitles = Convert.ToString(sheet[exel_row,6]);
						exel_col++;
					}else if (languageType == "PER") {
						item.Subtitles = Convert.ToString(sheet[exel_row,7]);
						exel_col++;
					}else if (languageType == "ARB") {
						item.Subtitles = Convert.ToString(sheet[exel_row,8]);
						exel_col++;
					}
					// A repeated AutoIndex throws and ends the load through the catch.
					foreach( var test in list)
						if(test.AutoIndex == item.AutoIndex)
							throw new Exception("Subtitles.AutoIndex:" + test.AutoIndex + ") Duplicated!!");
					Add(item);
				}
			} catch (Exception e) {
				throw new Exception( " convert failure : excel(WD_String).sheet(Subtitles) row:" + (exel_row+1) + " col:" + Convert.ToChar(exel_col + 'A') + "\n" + e.ToString());
			}
			excel.Dispose();
		}
		
		public static void ReadString( Dictionary<string,string> map )
		{
		}
		
		public static void WriteFile(Stream stream)
		{
			var packet = new Packet();		
			foreach( var item in list)
			{
				packet.clear();
				item.WritePacket(packet);
				// One packet per subtitle row, written in list order.
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
