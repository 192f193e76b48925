/*
 * Six localized string tables (ETCMessage, OptionMessage, UnlockMessage, BuffName, BuffDescription
 * and TooltipMessage) follow one pattern. ExcelLoad reads a named sheet from a workbook through
 * ExcelImporter and parses each data row into a nested Values record. It stores each record in a
 * static list, in sheet order, and in a static map keyed by the row's integer index. Only one
 * language column per row is kept, chosen by a language code, and WriteFile later serializes the
 * list to a stream one packet per record. Each Values is a Protocol whose nested Factory must run
 * Init to register with ProtocolBroker, or factoryObject returns null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using ReaL;
namespace TBL.WD_String {
	/// <summary>
	/// Static table for the ETCMessage sheet; list and map hold the same Values objects and are
	/// meant to be filled through Add.
	/// </summary>
	public class ETCMessage {
		/// <summary>
		/// Keeps rows in the order they appear in the sheet; WriteFile serializes in this order.
		/// </summary>
		public static List<Values> list = new List<Values>();
		/// <summary>
		/// Lookup by ETCMessageIndex. The indexer assignment in Add overwrites on a repeated key
		/// instead of throwing, so ExcelLoad checks for duplicates itself before adding.
		/// </summary>
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		/// <summary>
		/// Adds to both collections with no duplicate check; two items with index 7 would give two
		/// list entries but one map entry, the later one.
		/// </summary>
		public static void Add( Values item) {
			list.Add(item);
			map[item.ETCMessageIndex] = item;
		}
		
		/// <summary>
		/// Rebuilds the table from the workbook at path. language is passed to GetSheet, and
		/// languageType picks which text column to keep; for example "ENG" keeps column 3.
		/// </summary>
		public static void ExcelLoad( string path, string language, string languageType ) {
			// Declared outside the try so the catch can put the current row and column counter
			// into its message.
			int i = 0;
			int column = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try{	
				// Open and GetSheet run before the clears, so a failure here leaves the previous
				// contents intact; a failure after the clears leaves only the rows parsed so far.
				importer.Open(path);
				string[,] contents = importer.GetSheet("ETCMessage", language);
				list.Clear();
				map.Clear();
				// Row count comes from the first dimension of the sheet array.
				int maxDay = contents.GetLength(0);
				// Rows 0 to 3 are never read; the first data row is index 4, which error messages
				// report as row 5.
				for (i = 4; i < maxDay; i++) {
					Values temp = new Values();
					// "EOF" in any letter case, or an empty first cell, ends the table, and later
					// rows are ignored even if filled. Because this test runs first, the '#' test
					// below never indexes an empty string.
					if (contents[i,0].ToUpper() == "EOF" || contents[i,0].Length == 0) break;
					// A first cell starting with '#' marks a row that is skipped without creating
					// an entry.
					if (contents[i,0][0] == '#') continue;
					// Convert.ToInt32 throws FormatException for text such as "12a" and
					// OverflowException beyond the Int32 range; both are caught below and
					// rewrapped with the row. Column 1 is never read.
					temp.ETCMessageIndex = Convert.ToInt32(contents[i,0]);column++;				
					// Language code to column: KOR 2, ENG 3, THA 4, PER 5, ARB 6. Any other code
					// matches no branch, so Message keeps its string.Empty default.
					if (languageType == "KOR") {
						temp.Message = Convert.ToString(contents[i,2]);      
						column++;
					} else if (languageType == "ENG") {
						temp.Message = Convert.ToString(contents[i,3]);      
						column++;
					} else if (languageType == "THA") {
						temp.Message = Convert.ToString(contents[i,4]);      
						column++;
					} else if (languageType == "PER") {
						temp.Message = Convert.ToString(contents[i,5]);      
						column++;
					} else if (languageType == "ARB") {
						temp.Message = Convert.ToString(contents[i,6]);      
						column++;
					}
					
					// Linear scan over rows already loaded, so the load is quadratic in row count.
					// The exception thrown here is caught by the catch below and rewrapped with
					// the row number.
					foreach( Values prev in list) {
						if(prev.ETCMessageIndex == temp.ETCMessageIndex) {
							throw new Exception("ETCMessage.ETCMessageIndex:" + prev.ETCMessageIndex + ") Duplicated!!");
						}
					} // end foreach
					
					// Reached only after the duplicate scan passes, so list and map stay
					// one-to-one during a load.
					Add(temp);
				} // end for
			} catch( Exception e ) {
				// i+1 turns the zero-based index into a one-based row, and
				// Convert.ToChar(column+65) turns the counter into a letter: 0 gives 'A', 2 gives
				// 'C'. The original exception is appended as text, which keeps its message and
				// stack trace.
				throw new Exception( " convert failure : excel(WD_String).sheet(ETCMessage) row:" + (i+1) + " col:" + Convert.ToChar(column+65) + "\n" + e );
			} // end catch
			importer.Dispose();
		} // end ExcelLoad
		
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		
		public static void WriteFile( Stream stream )
		{
			// One Packet is reused for every record, so it is cleared at the start of each pass.
			Packet buffer = new Packet();
			foreach(Values item in list)
			{
				buffer.clear();
				item.WritePacket(buffer);
				buffer.setValidPacket(true);
				// Writes getPacketSize bytes from offset 0 of the packet buffer. Records go back
				// to back with nothing written between them, and an empty list writes nothing.
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}			
		}
		
		[Serializable]
		public class Values : Protocol {
			public int ETCMessageIndex;
			public string Message = string.Empty;
			
			public Values() {
			}
			
			/// <summary>
			/// Gives a fresh, default-valued instance, the same as Factory.Create.
			/// </summary>
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return("TBL.WD_String.ETCMessage"); }

			public override void Init() {
				Init(this);
			}
			
			/// <summary>
			/// Sets the fields back to the same values as their initializers.
			/// </summary>
			public static void Init( Values self ) {
				self.ETCMessageIndex = 0;
				self.Message = string.Empty;
			}

			/// <summary>
			/// Returns null until Factory.Init has run once.
			/// </summary>
			public override ProtocolFactory factoryObject() {
				return( Factory.Instance() );
			}
			
			public void CopyFrom( Values arg ) {
				ETCMessageIndex= arg.ETCMessageIndex;
				Message= arg.Message;
			}
			
			/// <summary>
			/// Uses &amp;= so every field is compared without short-circuiting; strings compare by
			/// content with ==. A null arg throws NullReferenceException.
			/// </summary>
			public bool Compare( Values arg ) {
				bool equal = true;
				
				equal &= this.ETCMessageIndex== arg.ETCMessageIndex;
				equal &= this.Message== arg.Message;
				return equal;
			}
			
			/// <summary>
			/// The cast selects the Write overload that takes a Protocol, so the base part goes out
			/// first; without it, overload resolution would pick Write(Packet, Values) and write
			/// the fields twice.
			/// </summary>
			public override void WritePacket( Packet packet ) {
				Write( packet, (Protocol) this );
				Write( packet, this );
			}
		
			/// <summary>
			/// temp is needed because this cannot be passed by ref inside a class. Fields are read
			/// back in the order the static Write emits them.
			/// </summary>
			public override void ReadPacket( Packet packet ) {
				Values temp = this; Read( packet, ref temp ); 
			}
		
			/// <summary>
			/// The order here sets the packet layout: the int index, then the string. Read must
			/// follow the same order.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Write( packet, arg.ETCMessageIndex );
				Write( packet, arg.Message );
			}
		
			public static void Read( Packet packet, ref Values arg ) {
				Read( packet, ref arg.ETCMessageIndex );
				Read( packet, ref arg.Message );
			}


			/// <summary>
			/// Lazily registered singleton used by factoryObject.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Factory selfInstance = null;
				public static void Init() {
					// Returns early after the first call, so registration happens once.
					if( selfInstance != null ) return;
					// Registers a new Factory with ProtocolBroker under "WD_String" and the number
					// shown, then stores the result cast back to Factory. The cast throws
					// InvalidCastException if the broker returns some other type.
					selfInstance = ( Factory ) ProtocolBroker.registProtocolFactory( "WD_String", 15, new Factory() );
				}
				/// <summary>
				/// Null until Init has been called.
				/// </summary>
				public static Factory Instance() {return( selfInstance );}
				public override string repository_id() { return( "TBL.WD_String.ETCMessage"); } 
				public override Protocol Create() { return( new Values()); }
			} // end Factory
		} // end Values
	} // end ETCMessage
	
	/// <summary>
	/// Same load, store and write pattern as ETCMessage, for the OptionMessage sheet; the key field
	/// is Values.OptionMessage.
	/// </summary>
	public class OptionMessage {
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item) {
			list.Add(item);
			// Keyed by the Values field named OptionMessage, not by the class.
			map[item.OptionMessage] = item;
		}
		
		public static void ExcelLoad( string path, string language, string languageType ) {
			int i = 0;
			int column = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try{	
				importer.Open(path);
				// The sheet name must match exactly, as GetSheet is given this literal.
				string[,] contents = importer.GetSheet("OptionMessage", language);
				list.Clear();
				map.Clear();
				int maxDay = contents.GetLength(0);
				// For a 10-row sheet, i runs from 4 to 9, so at most six rows become records.
				for (i = 4; i < maxDay; i++) {
					Values temp = new Values();
					if (contents[i,0].ToUpper() == "EOF" || contents[i,0].Length == 0) break;
					if (contents[i,0][0] == '#') continue;
					temp.OptionMessage = Convert.ToInt32(contents[i,0]);column++;				
					// Same column mapping as the other two-column tables: KOR 2 through ARB 6; an
					// unknown code leaves Message empty.
					if (languageType == "KOR") {
						temp.Message = Convert.ToString(contents[i,2]);      
						column++;
					} else if (languageType == "ENG") {
						temp.Message = Convert.ToString(contents[i,3]);      
						column++;
					} else if (languageType == "THA") {
						temp.Message = Convert.ToString(contents[i,4]);      
						column++;
					} else if (languageType == "PER") {
						temp.Message = Convert.ToString(contents[i,5]);      
						column++;
					} else if (languageType == "ARB") {
						temp.Message = Convert.ToString(contents[i,6]);      
						column++;
					}
					
					// A repeated OptionMessage value aborts the whole load; rows already added
					// stay in list and map.
					foreach( Values prev in list) {
						if(prev.OptionMessage == temp.OptionMessage) {
							throw new Exception("OptionMessage.OptionMessage:" + prev.OptionMessage + ") Duplicated!!");
						}
					} // end foreach
					
					Add(temp);
				} // end for
			} catch( Exception e ) {
				// A failure at i = 7 is reported as row 8 of sheet OptionMessage.
				throw new Exception( " convert failure : excel(WD_String).sheet(OptionMessage) row:" + (i+1) + " col:" + Convert.ToChar(column+65) + "\n" + e );
			} // end catch
			importer.Dispose();
		} // end ExcelLoad
		
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		
		public static void WriteFile( Stream stream )
		{
			// A stream that throws partway leaves the records before it already written.
			Packet buffer = new Packet();
			foreach(Values item in list)
			{
				buffer.clear();
				item.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}			
		}
		
		[Serializable]
		public class Values : Protocol {
			/// <summary>
			/// Shares its name with the outer class; inside Values the name refers to this field.
			/// </summary>
			public int OptionMessage;
			public string Message = string.Empty;
			
			public Values() {
			}
			
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return("TBL.WD_String.OptionMessage"); }

			public override void Init() {
				Init(this);
			}
			
			public static void Init( Values self ) {
				self.OptionMessage = 0;
				self.Message = string.Empty;
			}

			public override ProtocolFactory factoryObject() {
				return( Factory.Instance() );
			}
			
			public void CopyFrom( Values arg ) {
				OptionMessage= arg.OptionMessage;
				Message= arg.Message;
			}
			
			/// <summary>
			/// True only when both the key and Message match.
			/// </summary>
			public bool Compare( Values arg ) {
				bool equal = true;
				
				equal &= this.OptionMessage== arg.OptionMessage;
				equal &= this.Message== arg.Message;
				return equal;
			}
			
			/// <summary>
			/// Writes the Protocol part, then OptionMessage and Message.
			/// </summary>
			public override void WritePacket( Packet packet ) {
				Write( packet, (Protocol) this );
				Write( packet, this );
			}
		
			public override void ReadPacket( Packet packet ) {
				Values temp = this; Read( packet, ref temp ); 
			}
		
			/// <summary>
			/// Packet layout is the int key, then Message; Read below must match.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Write( packet, arg.OptionMessage );
				Write( packet, arg.Message );
			}
		
			public static void Read( Packet packet, ref Values arg ) {
				Read( packet, ref arg.OptionMessage );
				Read( packet, ref arg.Message );
			}


			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Factory selfInstance = null;
				public static void Init() {
					if( selfInstance != null ) return;
					// Registered under "WD_String" with its own number; a second Init call does
					// nothing.
					selfInstance = ( Factory ) ProtocolBroker.registProtocolFactory( "WD_String", 16, new Factory() );
				}
				public static Factory Instance() {return( selfInstance );}
				public override string repository_id() { return( "TBL.WD_String.OptionMessage"); } 
				public override Protocol Create() { return( new Values()); }
			} // end Factory
		} // end Values
	} // end OptionMessage
	
	/// <summary>
	/// Same pattern for the UnlockMessage sheet, but the chosen text is stored in Description
	/// instead of Message.
	/// </summary>
	public class UnlockMessage {
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item) {
			list.Add(item);
			// A later Add with the same UnlockMessageIndex replaces the map entry but keeps both
			// list entries.
			map[item.UnlockMessageIndex] = item;
		}
		
		public static void ExcelLoad( string path, string language, string languageType ) {
			int i = 0;
			int column = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try{	
				importer.Open(path);
				// Reads the sheet named UnlockMessage for the given language.
				string[,] contents = importer.GetSheet("UnlockMessage", language);
				list.Clear();
				map.Clear();
				int maxDay = contents.GetLength(0);
				for (i = 4; i < maxDay; i++) {
					Values temp = new Values();
					if (contents[i,0].ToUpper() == "EOF" || contents[i,0].Length == 0) break;
					if (contents[i,0][0] == '#') continue;
					// Blank or non-numeric index text stops the load with a wrapped
					// FormatException.
					temp.UnlockMessageIndex = Convert.ToInt32(contents[i,0]);column++;				
					// Language columns 2 to 6 as in ETCMessage, written to Description.
					if (languageType == "KOR") {
						temp.Description = Convert.ToString(contents[i,2]);      
						column++;
					} else if (languageType == "ENG") {
						temp.Description = Convert.ToString(contents[i,3]);      
						column++;
					} else if (languageType == "THA") {
						temp.Description = Convert.ToString(contents[i,4]);      
						column++;
					} else if (languageType == "PER") {
						temp.Description = Convert.ToString(contents[i,5]);      
						column++;
					} else if (languageType == "ARB") {
						temp.Description = Convert.ToString(contents[i,6]);      
						column++;
					}
					
					// Compares only UnlockMessageIndex, so two rows with the same text but
					// different indexes are both kept.
					foreach( Values prev in list) {
						if(prev.UnlockMessageIndex == temp.UnlockMessageIndex) {
							throw new Exception("UnlockMessage.UnlockMessageIndex:" + prev.UnlockMessageIndex + ") Duplicated!!");
						}
					} // end foreach
					
					Add(temp);
				} // end for
			} catch( Exception e ) {
				// The sheet name in the message is UnlockMessage, so the failing table can be told
				// apart.
				throw new Exception( " convert failure : excel(WD_String).sheet(UnlockMessage) row:" + (i+1) + " col:" + Convert.ToChar(column+65) + "\n" + e );
			} // end catch
			importer.Dispose();
		} // end ExcelLoad
		
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		
		public static void WriteFile( Stream stream )
		{
			Packet buffer = new Packet();
			foreach(Values item in list)
			{
				buffer.clear();
				item.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}			
		}
		
		[Serializable]
		public class Values : Protocol {
			public int UnlockMessageIndex;
			/// <summary>
			/// Holds the one language column picked by languageType, or string.Empty when the code
			/// is not recognized.
			/// </summary>
			public string Description = string.Empty;
			
			public Values() {
			}
			
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return("TBL.WD_String.UnlockMessage"); }

			public override void Init() {
				Init(this);
			}
			
			public static void Init( Values self ) {
				self.UnlockMessageIndex = 0;
				self.Description = string.Empty;
			}

			public override ProtocolFactory factoryObject() {
				return( Factory.Instance() );
			}
			
			public void CopyFrom( Values arg ) {
				UnlockMessageIndex= arg.UnlockMessageIndex;
				Description= arg.Description;
			}
			
			/// <summary>
			/// Compares the index and Description.
			/// </summary>
			public bool Compare( Values arg ) {
				bool equal = true;
				
				equal &= this.UnlockMessageIndex== arg.UnlockMessageIndex;
				equal &= this.Description== arg.Description;
				return equal;
			}
			
			public override void WritePacket( Packet packet ) {
				Write( packet, (Protocol) this );
				Write( packet, this );
			}
		
			public override void ReadPacket( Packet packet ) {
				Values temp = this; Read( packet, ref temp ); 
			}
		
			/// <summary>
			/// The int index goes out before Description; Read below reads them in the same order.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Write( packet, arg.UnlockMessageIndex );
				Write( packet, arg.Description );
			}
		
			public static void Read( Packet packet, ref Values arg ) {
				Read( packet, ref arg.UnlockMessageIndex );
				Read( packet, ref arg.Description );
			}


			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Factory selfInstance = null;
				public static void Init() {
					if( selfInstance != null ) return;
					// Registered under "WD_String" with the number shown, distinct from the other
					// five tables.
					selfInstance = ( Factory ) ProtocolBroker.registProtocolFactory( "WD_String", 17, new Factory() );
				}
				public static Factory Instance() {return( selfInstance );}
				public override string repository_id() { return( "TBL.WD_String.UnlockMessage"); } 
				public override Protocol Create() { return( new Values()); }
			} // end Factory
		} // end Values
	} // end UnlockMessage
	
	/// <summary>
	/// Same pattern for the BuffName sheet; the text is stored in Name.
	/// </summary>
	public class BuffName {
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item) {
			list.Add(item);
			// Map key is BuffNameIndex.
			map[item.BuffNameIndex] = item;
		}
		
		public static void ExcelLoad( string path, string language, string languageType ) {
			int i = 0;
			int column = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try{	
				importer.Open(path);
				// Sheet BuffName; Open or GetSheet failures are rewrapped with row 1, since i is
				// still 0.
				string[,] contents = importer.GetSheet("BuffName", language);
				list.Clear();
				map.Clear();
				int maxDay = contents.GetLength(0);
				for (i = 4; i < maxDay; i++) {
					Values temp = new Values();
					if (contents[i,0].ToUpper() == "EOF" || contents[i,0].Length == 0) break;
					if (contents[i,0][0] == '#') continue;
					temp.BuffNameIndex = Convert.ToInt32(contents[i,0]);column++;				
					// KOR 2, ENG 3, THA 4, PER 5, ARB 6; only the matched column is read, so other
					// language cells may hold anything.
					if (languageType == "KOR") {
						temp.Name = Convert.ToString(contents[i,2]);      
						column++;
					} else if (languageType == "ENG") {
						temp.Name = Convert.ToString(contents[i,3]);      
						column++;
					} else if (languageType == "THA") {
						temp.Name = Convert.ToString(contents[i,4]);      
						column++;
					} else if (languageType == "PER") {
						temp.Name = Convert.ToString(contents[i,5]);      
						column++;
					} else if (languageType == "ARB") {
						temp.Name = Convert.ToString(contents[i,6]);      
						column++;
					}
					
					// Repeated BuffNameIndex values throw, and the catch reports the row of the
					// second one.
					foreach( Values prev in list) {
						if(prev.BuffNameIndex == temp.BuffNameIndex) {
							throw new Exception("BuffName.BuffNameIndex:" + prev.BuffNameIndex + ") Duplicated!!");
						}
					} // end foreach
					
					Add(temp);
				} // end for
			} catch( Exception e ) {
				// Rewraps any failure with sheet BuffName, the row and a column letter.
				throw new Exception( " convert failure : excel(WD_String).sheet(BuffName) row:" + (i+1) + " col:" + Convert.ToChar(column+65) + "\n" + e );
			} // end catch
			importer.Dispose();
		} // end ExcelLoad
		
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		
		public static void WriteFile( Stream stream )
		{
			Packet buffer = new Packet();
			foreach(Values item in list)
			{
				buffer.clear();
				item.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}			
		}
		
		[Serializable]
		public class Values : Protocol {
			public int BuffNameIndex;
			/// <summary>
			/// Filled from the language column; stays empty for an unknown language code.
			/// </summary>
			public string Name = string.Empty;
			
			public Values() {
			}
			
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return("TBL.WD_String.BuffName"); }

			public override void Init() {
				Init(this);
			}
			
			public static void Init( Values self ) {
				self.BuffNameIndex = 0;
				self.Name = string.Empty;
			}

			public override ProtocolFactory factoryObject() {
				return( Factory.Instance() );
			}
			
			public void CopyFrom( Values arg ) {
				BuffNameIndex= arg.BuffNameIndex;
				Name= arg.Name;
			}
			
			public bool Compare( Values arg ) {
				bool equal = true;
				
				equal &= this.BuffNameIndex== arg.BuffNameIndex;
				equal &= this.Name== arg.Name;
				return equal;
			}
			
			public override void WritePacket( Packet packet ) {
				Write( packet, (Protocol) this );
				Write( packet, this );
			}
		
			public override void ReadPacket( Packet packet ) {
				Values temp = this; Read( packet, ref temp ); 
			}
		
			/// <summary>
			/// Packet layout is BuffNameIndex, then Name.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Write( packet, arg.BuffNameIndex );
				Write( packet, arg.Name );
			}
		
			public static void Read( Packet packet, ref Values arg ) {
				Read( packet, ref arg.BuffNameIndex );
				Read( packet, ref arg.Name );
			}


			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Factory selfInstance = null;
				public static void Init() {
					if( selfInstance != null ) return;
					// Registered under "WD_String" with its own number; Instance returns null
					// before this runs.
					selfInstance = ( Factory ) ProtocolBroker.registProtocolFactory( "WD_String", 18, new Factory() );
				}
				public static Factory Instance() {return( selfInstance );}
				public override string repository_id() { return( "TBL.WD_String.BuffName"); } 
				public override Protocol Create() { return( new Values()); }
			} // end Factory
		} // end Values
	} // end BuffName
	
	/// <summary>
	/// Same pattern for the BuffDescription sheet; the text is stored in Description.
	/// </summary>
	public class BuffDescription {
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item) {
			list.Add(item);
			// Map key is BuffDescriptionIndex.
			map[item.BuffDescriptionIndex] = item;
		}
		
		public static void ExcelLoad( string path, string language, string languageType ) {
			int i = 0;
			int column = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try{	
				importer.Open(path);
				// Sheet name passed to GetSheet is BuffDescription.
				string[,] contents = importer.GetSheet("BuffDescription", language);
				list.Clear();
				map.Clear();
				int maxDay = contents.GetLength(0);
				for (i = 4; i < maxDay; i++) {
					Values temp = new Values();
					if (contents[i,0].ToUpper() == "EOF" || contents[i,0].Length == 0) break;
					if (contents[i,0][0] == '#') continue;
					temp.BuffDescriptionIndex = Convert.ToInt32(contents[i,0]);column++;				
					// Language columns 2 to 6 as in the other two-column tables.
					if (languageType == "KOR") {
						temp.Description = Convert.ToString(contents[i,2]);      
						column++;
					} else if (languageType == "ENG") {
						temp.Description = Convert.ToString(contents[i,3]);      
						column++;
					} else if (languageType == "THA") {
						temp.Description = Convert.ToString(contents[i,4]);      
						column++;
					} else if (languageType == "PER") {
						temp.Description = Convert.ToString(contents[i,5]);      
						column++;
					} else if (languageType == "ARB") {
						temp.Description = Convert.ToString(contents[i,6]);      
						column++;
					}
					
					// Checks each earlier row in turn; the first match throws.
					foreach( Values prev in list) {
						if(prev.BuffDescriptionIndex == temp.BuffDescriptionIndex) {
							throw new Exception("BuffDescription.BuffDescriptionIndex:" + prev.BuffDescriptionIndex + ") Duplicated!!");
						}
					} // end foreach
					
					Add(temp);
				} // end for
			} catch( Exception e ) {
				// A failure at i = 4, the first data row, is reported as row 5.
				throw new Exception( " convert failure : excel(WD_String).sheet(BuffDescription) row:" + (i+1) + " col:" + Convert.ToChar(column+65) + "\n" + e );
			} // end catch
			importer.Dispose();
		} // end ExcelLoad
		
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		
		public static void WriteFile( Stream stream )
		{
			Packet buffer = new Packet();
			foreach(Values item in list)
			{
				buffer.clear();
				item.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}			
		}
		
		[Serializable]
		public class Values : Protocol {
			public int BuffDescriptionIndex;
			/// <summary>
			/// Holds the selected language text.
			/// </summary>
			public string Description = string.Empty;
			
			public Values() {
			}
			
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return("TBL.WD_String.BuffDescription"); }

			public override void Init() {
				Init(this);
			}
			
			public static void Init( Values self ) {
				self.BuffDescriptionIndex = 0;
				self.Description = string.Empty;
			}

			public override ProtocolFactory factoryObject() {
				return( Factory.Instance() );
			}
			
			public void CopyFrom( Values arg ) {
				BuffDescriptionIndex= arg.BuffDescriptionIndex;
				Description= arg.Description;
			}
			
			public bool Compare( Values arg ) {
				bool equal = true;
				
				equal &= this.BuffDescriptionIndex== arg.BuffDescriptionIndex;
				equal &= this.Description== arg.Description;
				return equal;
			}
			
			public override void WritePacket( Packet packet ) {
				Write( packet, (Protocol) this );
				Write( packet, this );
			}
		
			public override void ReadPacket( Packet packet ) {
				Values temp = this; Read( packet, ref temp ); 
			}
		
			/// <summary>
			/// Packet layout is BuffDescriptionIndex, then Description.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Write( packet, arg.BuffDescriptionIndex );
				Write( packet, arg.Description );
			}
		
			public static void Read( Packet packet, ref Values arg ) {
				Read( packet, ref arg.BuffDescriptionIndex );
				Read( packet, ref arg.Description );
			}


			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Factory selfInstance = null;
				public static void Init() {
					if( selfInstance != null ) return;
					// Registered under "WD_String" with the number shown, once per process, since
					// later calls return early.
					selfInstance = ( Factory ) ProtocolBroker.registProtocolFactory( "WD_String", 19, new Factory() );
				}
				public static Factory Instance() {return( selfInstance );}
				public override string repository_id() { return( "TBL.WD_String.BuffDescription"); } 
				public override Protocol Create() { return( new Values()); }
			} // end Factory
		} // end Values
	} // end BuffDescription
	
	/// <summary>
	/// Tooltip table with three extra data columns before the language columns, so every language
	/// column sits three places further right.
	/// </summary>
	public class TooltipMessage {
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item) {
			list.Add(item);
			// Map key is TooltipMessageIndex.
			map[item.TooltipMessageIndex] = item;
		}
		
		public static void ExcelLoad( string path, string language, string languageType ) {
			int i = 0;
			int column = 0;
			
			ExcelImporter importer = new ExcelImporter();
			
			try{	
				importer.Open(path);
				// Sheet TooltipMessage must have at least ten columns when languageType is ARB, as
				// column 9 is read.
				string[,] contents = importer.GetSheet("TooltipMessage", language);
				list.Clear();
				map.Clear();
				int maxDay = contents.GetLength(0);
				for (i = 4; i < maxDay; i++) {
					Values temp = new Values();
					if (contents[i,0].ToUpper() == "EOF" || contents[i,0].Length == 0) break;
					if (contents[i,0][0] == '#') continue;
					// The index comes from column 0; column 1 is not read.
					temp.TooltipMessageIndex = Convert.ToInt32(contents[i,0]);column++;				
					// Column 2 is copied as text with no check, so any value is accepted.
					temp.TooltipMessageType = Convert.ToString(contents[i,2]);      
					column++;					
					// Columns 3 and 4 must parse as integers; a blank cell makes Convert.ToInt32
					// throw FormatException, which aborts the load.
					temp.CityHallLevel = Convert.ToInt32(contents[i,3]);column++;				
					temp.GroupIndex = Convert.ToInt32(contents[i,4]);column++;				
					// Shifted mapping: KOR 5, ENG 6, THA 7, PER 8, ARB 9; an unknown code leaves
					// Message empty.
					if (languageType == "KOR") {
						temp.Message = Convert.ToString(contents[i,5]);      
						column++;
					} else if (languageType == "ENG") {
						temp.Message = Convert.ToString(contents[i,6]);      
						column++;
					} else if (languageType == "THA") {
						temp.Message = Convert.ToString(contents[i,7]);      
						column++;
					} else if (languageType == "PER") {
						temp.Message = Convert.ToString(contents[i,8]);      
						column++;
					} else if (languageType == "ARB") {
						temp.Message = Convert.ToString(contents[i,9]);      
						column++;
					}
					
					// Only the index has to be unique; rows may share type, level, group or text.
					foreach( Values prev in list) {
						if(prev.TooltipMessageIndex == temp.TooltipMessageIndex) {
							throw new Exception("TooltipMessage.TooltipMessageIndex:" + prev.TooltipMessageIndex + ") Duplicated!!");
						}
					} // end foreach
					
					Add(temp);
				} // end for
			} catch( Exception e ) {
				// Any failure in the five column reads is rewrapped here with the row number.
				throw new Exception( " convert failure : excel(WD_String).sheet(TooltipMessage) row:" + (i+1) + " col:" + Convert.ToChar(column+65) + "\n" + e );
			} // end catch
			importer.Dispose();
		} // end ExcelLoad
		
		
		public static void ReadString(Dictionary<string, string> map)
		{
		}
		
		public static void WriteFile( Stream stream )
		{
			Packet buffer = new Packet();
			foreach(Values item in list)
			{
				buffer.clear();
				item.WritePacket(buffer);
				buffer.setValidPacket(true);
				stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
			}			
		}
		
		[Serializable]
		public class Values : Protocol {
			/// <summary>
			/// Field declaration order differs from packet order; only the static Write and Read
			/// fix the layout.
			/// </summary>
			public int TooltipMessageIndex;
			public int CityHallLevel;
			public int GroupIndex;
			public string TooltipMessageType = string.Empty;
			public string Message = string.Empty;
			
			public Values() {
			}
			
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return("TBL.WD_String.TooltipMessage"); }

			public override void Init() {
				Init(this);
			}
			
			/// <summary>
			/// Resets all five fields to zero or empty.
			/// </summary>
			public static void Init( Values self ) {
				self.TooltipMessageIndex = 0;
				self.TooltipMessageType = string.Empty;
				self.CityHallLevel = 0;
				self.GroupIndex = 0;
				self.Message = string.Empty;
			}

			public override ProtocolFactory factoryObject() {
				return( Factory.Instance() );
			}
			
			public void CopyFrom( Values arg ) {
				TooltipMessageIndex= arg.TooltipMessageIndex;
				TooltipMessageType= arg.TooltipMessageType;
				CityHallLevel= arg.CityHallLevel;
				GroupIndex= arg.GroupIndex;
				Message= arg.Message;
			}
			
			/// <summary>
			/// True only when all five fields match.
			/// </summary>
			public bool Compare( Values arg ) {
				bool equal = true;
				
				equal &= this.TooltipMessageIndex== arg.TooltipMessageIndex;
				equal &= this.TooltipMessageType== arg.TooltipMessageType;
				equal &= this.CityHallLevel== arg.CityHallLevel;
				equal &= this.GroupIndex== arg.GroupIndex;
				equal &= this.Message== arg.Message;
				return equal;
			}
			
			public override void WritePacket( Packet packet ) {
				Write( packet, (Protocol) this );
				Write( packet, this );
			}
		
			public override void ReadPacket( Packet packet ) {
				Values temp = this; Read( packet, ref temp ); 
			}
		
			/// <summary>
			/// Packet order: index, type, CityHallLevel, GroupIndex, Message. Reordering this
			/// without changing Read misaligns every later field.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Write( packet, arg.TooltipMessageIndex );
				Write( packet, arg.TooltipMessageType );
				Write( packet, arg.CityHallLevel );
				Write( packet, arg.GroupIndex );
				Write( packet, arg.Message );
			}
		
			/// <summary>
			/// Mirrors Write field for field.
			/// </summary>
			public static void Read( Packet packet, ref Values arg ) {
				Read( packet, ref arg.TooltipMessageIndex );
				Read( packet, ref arg.TooltipMessageType );
				Read( packet, ref arg.CityHallLevel );
				Read( packet, ref arg.GroupIndex );
				Read( packet, ref arg.Message );
			}


			public class Factory : ReaL.ProtocolFactory {
				public Factory() {}
				public static Factory selfInstance = null;
				public static void Init() {
					if( selfInstance != null ) return;
					// Registered under "WD_String" with the number shown; factoryObject returns
					// null until this runs.
					selfInstance = ( Factory ) ProtocolBroker.registProtocolFactory( "WD_String", 20, new Factory() );
				}
				public static Factory Instance() {return( selfInstance );}
				public override string repository_id() { return( "TBL.WD_String.TooltipMessage"); } 
				public override Protocol Create() { return( new Values()); }
			} // end Factory
		} // end Values
	} // end TooltipMessage
} // end TBL.WD_String
