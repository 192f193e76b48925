/*
 * Loads and stores six hero combination tables as one binary resource. Loader.Init clears every
 * table's list and map and registers their factories, and ExcelLoad fills each table from a
 * spreadsheet. WriteFile packs all tables into a temporary file and copies it over
 * WD_HeroCombination.bytes only when the bytes differ. ReadStream decodes such a file back into
 * the tables, choosing the table for each packet by its repository id. HeroStrength is one of
 * those tables; it holds an index, a class and two fixed-size arrays that are written with a
 * length prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL; // 도우미 코드

namespace TBL.WD_HeroCombination
{
	//
	//
	//
	public class Loader : ReaL.ILoader
	{
		//
		//
		#region Init Loader
		public void Init()
		{
			// Containers are cleared before registration, so ReadStream, which calls Init, starts
			// from empty tables instead of appending to earlier data.
			InitContainers();
			// 유닛 Combination 데이타를 인식하는 클래스들
			HeroStrength.Values.Factory.Init();
			HeroEvolution.Values.Factory.Init();
			HeroCompose.Values.Factory.Init();
			HeroTranscendence.Values.Factory.Init();
			HeroGrade.Values.Factory.Init();
			HeroTypeClass.Values.Factory.Init();
		}
		public void InitContainers()
		{
			HeroStrength.list.Clear();
			HeroStrength.map.Clear();
			HeroEvolution.list.Clear();
			HeroEvolution.map.Clear();
			HeroCompose.list.Clear();
			HeroCompose.map.Clear();
			HeroTranscendence.list.Clear();
			HeroTranscendence.map.Clear();
			HeroGrade.list.Clear();
			HeroGrade.map.Clear();
			HeroTypeClass.list.Clear();
			HeroTypeClass.map.Clear();
		}
		#endregion
		
		//
		//
		//
		#region Excel Load
		public void ExcelLoad( string path, string language, string languageType )
		{
			// 유닛 Combination 파일을 생성하는 클래스들.
			HeroStrength.ExcelLoad(path, language, languageType);
			// Tables load in this order; an exception from one stops the remaining tables from
			// loading.
			HeroEvolution.ExcelLoad(path, language, languageType);
			HeroCompose.ExcelLoad(path, language, languageType);
			HeroTranscendence.ExcelLoad(path, language, languageType);
			HeroGrade.ExcelLoad(path, language, languageType);
			HeroTypeClass.ExcelLoad(path, language, languageType);
		}
		
		public void ExcelLoad( string path, string language)
		{
			// This overload loads nothing; only the three-argument form fills the tables.
			return;
		}
		#endregion
		
		//
		//
		//
		public void ReadString( Stream stream )
		{
			// 스트림을 문자열로 변경한다
			StreamReader reader = new StreamReader(stream);
			// Collects a lower-cased key to value map from lines of the form key=value, then hands
			// the same map to each table.
			Dictionary<string, string> map = new Dictionary<string, string>();
			string str = string.Empty;
			
			// Lines without '=' split into one element and are skipped. The value is everything
			// after the first '=', with the two characters backslash and n turned into a newline,
			// e.g. "Title=A=B\n2" gives key "title" and value "A=B", a newline, then "2".
			while((str = reader.ReadLine()) != null)
			{
				// = 을 기준으로 분리한다
				string[] strArray = str.Split(new char[] { '='});
				
				// =을 기준으로 두개이상이면서 이미 같은 이름의 검색어가 등록되어있지 않다
				if(strArray.Length >= 2 && !map.ContainsKey(strArray[0]))
					// 맵에 = 기준으로 앞쪽 문자열을 소문자 키로, 뒤쪽 문자열을 값으로 입력한다
					map[strArray[0].ToLower()] = str.Substring(str.IndexOf('=') + 1).Replace( "\\n", "\n" );
			}

			// Excel Content내용 읽기.
			HeroStrength.ReadString(map);
			HeroEvolution.ReadString(map);
			HeroCompose.ReadString(map);
			HeroTranscendence.ReadString(map);
			HeroGrade.ReadString(map);
			HeroTypeClass.ReadString(map);
		}
		//
		//
		//
		#region Write Binary File
		public void CheckReplaceFile(string tempFileName, string fileName)
		{
			// Replaces fileName with tempFileName only when fileName is missing or its contents
			// differ, so an unchanged resource keeps its existing file.
			if( File.Exists(fileName) )
			{
				bool bReplace = true;
				
				BinaryReader ResourceFile = new BinaryReader(File.OpenRead(fileName));
				BinaryReader TempFile = new BinaryReader(File.OpenRead(tempFileName));
			
				// Different lengths already prove a change, so the byte loop is skipped.
				if( ResourceFile.BaseStream.Length != TempFile.BaseStream.Length )
				{
					bReplace = false;
				}
				else
				{
					// Lengths are equal here, so reading both files in step cannot run past either
					// end; the first differing byte stops the scan.
					while( ResourceFile.BaseStream.Length > ResourceFile.BaseStream.Position )
					{
						if( ResourceFile.ReadByte() != TempFile.ReadByte() )
						{
							bReplace = false;
							break;
						}
					}
				}
				
				// Both readers are closed before the copy, so neither file is held open when
				// File.Copy overwrites fileName.
				ResourceFile.BaseStream.Close();
				TempFile.BaseStream.Close();
			
				if( bReplace == false)				
					File.Copy(tempFileName, fileName, true);
			}
			else
			{
				File.Copy(tempFileName, fileName, true);
			}
		}
		
		public void WriteFile( string path )
		{
			// All tables go to a fresh temporary file first, so the target is only touched after
			// the whole stream is complete.
			string tempFileName = Path.GetTempFileName();
			FileStream file = new FileStream( tempFileName, FileMode.Create);
			
			// The table order in the file follows these calls; ReadStream does not rely on it
			// because it dispatches each packet by repository id.
			HeroStrength.WriteFile( file );
			HeroEvolution.WriteFile( file );
			HeroCompose.WriteFile( file );
			HeroTranscendence.WriteFile( file );
			HeroGrade.WriteFile( file );
			HeroTypeClass.WriteFile( file );
			
			// The stream must be closed before CheckReplaceFile reopens the temp file. Appending
			// '/' makes GetDirectoryName return path itself whether or not it ends in a separator,
			// e.g. "out/res" and "out/res/" both give "out/res".
			file.Close();
	
			// 변경된 파일이 있을 경우만 테이블 교체
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + '/' ) + @"/WD_HeroCombination.bytes");
		}
		
		public string GetFileName()
		{
			// Base name of the resource that WriteFile produces, without the .bytes extension.
			return @"WD_HeroCombination";
		}
		#endregion
		
		//
		//
		//	데이타 파일을 읽기.
		#region Read Stream
		public void ReadStream( Stream stream )
		{
			// Init clears all tables and registers the factories the broker needs to turn packets
			// back into records.
			Init();
			// Data is read in 1024-byte chunks; PacketBuffer accumulates them, and readPacket
			// extracts packets from what has been buffered.
			byte[] b = new byte[0x400];
			Packet packet = new Packet();
			PacketBuffer buffer = new PacketBuffer();
			buffer.Init();
			// Starting at 1 makes the loop run at least once; it ends after a Read returns 0 at
			// the end of the stream.
			int len = 1;
			while(len > 0)
			{
				try
				{
					len = stream.Read( b, 0, b.GetLength(0) );
					buffer.addBuffer( b, len );
					while( buffer.readPacket(ref packet) ) 
					{
						// A null result stops draining the buffer for the current chunk.
						Protocol c = ProtocolBroker.createProtocol( packet );
						
						// 데이타 파일의 레코드를 읽기.
						if( c == null ) break;
						// Records whose repository id matches none of these cases are dropped
						// without an error.
						switch( c.repository_id() )
						{
						case @"TBL.WD_HeroCombination.HeroStrength":
							HeroStrength.Add((HeroStrength.Values)c);
							break;
						case @"TBL.WD_HeroCombination.HeroEvolution":
							HeroEvolution.Add((HeroEvolution.Values)c);
							break;
						case @"TBL.WD_HeroCombination.HeroCompose":
							HeroCompose.Add((HeroCompose.Values)c);
							break;
						case @"TBL.WD_HeroCombination.HeroTranscendence":
							HeroTranscendence.Add((HeroTranscendence.Values)c);
							break;
						case @"TBL.WD_HeroCombination.HeroGrade":
							HeroGrade.Add((HeroGrade.Values)c);
							break;
						case @"TBL.WD_HeroCombination.HeroTypeClass":
							HeroTypeClass.Add((HeroTypeClass.Values)c);
							break;
						}
					}			
				}
				catch( Exception e )
				{
					// The error is logged to the console and rethrown, so a bad stream aborts
					// loading with the tables partly filled.
					Console.WriteLine(e.ToString());
					throw e;
				}
			}
			
			// The stream is closed here after a full read, so callers must not use it afterwards.
			stream.Close();
		}
		#endregion
	}

	//
	//	HeroStrength class
	//
	public class HeroStrength
	{
		/// <summary>
		/// One HeroStrength row: an index, a class, five short values and fifteen NeedManaStones
		/// entries.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol
{
			new public class Factory : ReaL.ProtocolFactory
{
				public static HeroStrength.Values.Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null ) return;
					// Registered under group "WD_HeroCombination" with index 0; a second Init call
					// keeps the first registration.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_HeroCombination", 0, new Factory() );
				}
				
				public static Factory Instance()
				{
					return selfInstance;
				}
	
				public override string repository_id()
				{
					return "TBL.WD_HeroCombination.HeroStrength";
				}
	
				public override ReaL.Protocol Create()
				{
					return new Values();
				}
}
			public override ReaL.Protocol Create()
			{
				return new Values();
			}
	
			public override string repository_id()
			{
				return "TBL.WD_HeroCombination.HeroStrength";
			}
	
			public override void Init()
			{
				Init( this );
			}
			
			/// <summary>
			/// Allocates new arrays of 5 and 15 elements, so a reset record shares no arrays with
			/// any other record.
			/// </summary>
			public static void Init( Values self )
			{
				
		self.AutoIndex = 0;
		self.Class = 0;
		self.Class_AddValues = new short[5];
		self.NeedManaStones = new int[15];
			}
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Values.Factory.Instance();
			}
				public int AutoIndex;
				public short Class;
				public short[] Class_AddValues = new short[5];
				public int[] NeedManaStones = new int[15];
				
			/// <summary>
			/// Copies element by element into this record's own arrays, so the two records never
			/// share arrays; both must hold at least 5 and 15 elements.
			/// </summary>
			public void CopyFrom( Values arg )
			{
					this.AutoIndex = arg.AutoIndex;
					this.Class = arg.Class;
				for( int ia=0; ia<5; ++ia )
				{
					this.Class_AddValues[ia] = arg.Class_AddValues[ia];
				}
				for( int ia=0; ia<15; ++ia )
				{
					this.NeedManaStones[ia] = arg.NeedManaStones[ia];
				}
			}
			public bool Compare( Values arg )
			{
				bool b = true;
					b &= this.AutoIndex == arg.AutoIndex;
					b &= this.Class == arg.Class;
				for( int ia=0; ia< 5; ++ia )
				{
					b &= this.Class_AddValues[ia] == arg.Class_AddValues[ia];
				}
				for( int ia=0; ia< 15; ++ia )
				{
					b &= this.NeedManaStones[ia] == arg.NeedManaStones[ia];
				}
				return b;
			}
			
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this );
		}
	
		public override void ReadPacket( ReaL.Packet packet )
		{
			Values arg = this;
			Read( packet, ref arg );
		}
			
		/// <summary>
		/// Each array is written as an int count followed by its elements; Read uses that count to
		/// know how many elements follow.
		/// </summary>
		public static void Write( ReaL.Packet packet, Values arg )
		{
			ReaL.Protocol.Write( packet, (int)arg.AutoIndex );
			ReaL.Protocol.Write( packet, (short)arg.Class );
			ReaL.Protocol.Write( packet, (int)arg.Class_AddValues.Length );	// array size
			foreach ( short x in arg.Class_AddValues )
			{
				ReaL.Protocol.Write( packet, (short)x );
			}
			ReaL.Protocol.Write( packet, (int)arg.NeedManaStones.Length );	// array size
			foreach ( int x in arg.NeedManaStones )
			{
				ReaL.Protocol.Write( packet, (int)x );
			}
		}
	
		/// <summary>
		/// Read fills the arrays already allocated on the record, so a stored count above 5 or 15
		/// would index past their end; a smaller count leaves the remaining elements unchanged.
		/// </summary>
		public static void Read( ReaL.Packet packet, ref Values arg )
		{
			ReaL.Protocol.Read( packet, ref arg.AutoIndex );
			ReaL.Protocol.Read( packet, ref arg.Class );
			int Class_AddValues_size = 0;
			ReaL.Protocol.Read( packet, ref Class_AddValues_size );
			for( int ia=0; ia<Class_AddValues_size; ++ia )
			{
				ReaL.Protocol.Read( packet, ref arg.Class_AddValues[ia] );
			}
			int NeedManaStones_size = 0;
			ReaL.Protocol.Read( packet, ref NeedManaStones_size );
			for( int ia=0; ia<NeedManaStones_size; ++ia )
			{
				ReaL.Protocol.Read( packet, ref arg.NeedManaStones[ia] );
			}
		}
		}
	
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item )
		{
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int idx = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try 
			{
				excel.Open( path );
				string[,] sheet = excel.GetSheet(@"HeroStrength", language);
				list.Clear();		//원본데이타를 삭제합니다.
				// Same header, EOF and '#' rules as the other tables; column 0 holds AutoIndex, 2
				// Class, 3 to 7 Class_AddValues and 8 to 22 NeedManaStones, and column 1 is not
				// read.
				for( idx=4; idx<sheet.GetLength(0); ++idx ) 
				{
					Values item = new Values();
					if(sheet[idx, 0].ToUpper() == "EOF" || sheet[idx, 0].Length == 0)
						break;
					if(sheet[idx, 0][0] == '#') continue;
					
						item.AutoIndex = Convert.ToInt32(sheet[idx, 0]);
						++col;
						// Convert.ToInt16 throws on values outside -32768 to 32767, and the catch
						// below reports the row.
						item.Class = Convert.ToInt16(sheet[idx, 2]);
						++col;
					{
						item.Class_AddValues[ 0 ] = Convert.ToInt16(sheet[ idx, 3 ]);
					}
					++col;
					{
						item.Class_AddValues[ 1 ] = Convert.ToInt16(sheet[ idx, 4 ]);
					}
					++col;
					{
						item.Class_AddValues[ 2 ] = Convert.ToInt16(sheet[ idx, 5 ]);
					}
					++col;
					{
						item.Class_AddValues[ 3 ] = Convert.ToInt16(sheet[ idx, 6 ]);
					}
					++col;
					{
						item.Class_AddValues[ 4 ] = Convert.ToInt16(sheet[ idx, 7 ]);
					}
					++col;
					{
						item.NeedManaStones[ 0 ] = Convert.ToInt32(sheet[ idx, 8 ]);
					}
					++col;
					{
						item.NeedManaStones[ 1 ] = Convert.ToInt32(sheet[ idx, 9 ]);
					}
					++col;
					{
						item.NeedManaStones[ 2 ] = Convert.ToInt32(sheet[ idx, 10 ]);
					}
					++col;
					{
						item.NeedManaStones[ 3 ] = Convert.ToInt32(sheet[ idx, 11 ]);
					}
					++col;
					{
						item.NeedManaStones[ 4 ] = Convert.ToInt32(sheet[ idx, 12 ]);
					}
					++col;
					{
						item.NeedManaStones[ 5 ] = Convert.ToInt32(sheet[ idx, 13 ]);
					}
					++col;
					{
						item.NeedManaStones[ 6 ] = Convert.ToInt32(sheet[ idx, 14 ]);
					}
					++col;
					{
						item.NeedManaStones[ 7 ] = Convert.ToInt32(sheet[ idx, 15 ]);
					}
					++col;
					{
						item.NeedManaStones[ 8 ] = Convert.ToInt32(sheet[ idx, 16 ]);
					}
					++col;
					{
						item.NeedManaStones[ 9 ] = Convert.ToInt32(sheet[ idx, 17 ]);
					}
					++col;
					{
						item.NeedManaStones[ 10 ] = Convert.ToInt32(sheet[ idx, 18 ]);
					}
					++col;
					{
						item.NeedManaStones[ 11 ] = Convert.ToInt32(sheet[ idx, 19 ]);
					}
					++col;
					{
						item.NeedManaStones[ 12 ] = Convert.ToInt32(sheet[ idx, 20 ]);
					}
					++col;
					{
						item.NeedManaStones[ 13 ] = Convert.ToInt32(sheet[ idx, 21 ]);
					}
					++col;
					{
						item.NeedManaStones[ 14 ] = Convert.ToInt32(sheet[ idx, 22 ]);
					}
					++col;
					
					// A repeated AutoIndex aborts the whole load through the catch below.
					foreach ( Values i in list)
					{
						if (i.AutoIndex == item.AutoIndex)
						{
							throw new Exception("HeroStrength.AutoIndex:" + i.AutoIndex + ") Duplicated!!");
						}
					}
				
					Add(item);
				}
		 	} catch( Exception e ) {
				// Wraps any conversion or duplicate error with the sheet name, the 1-based row and
				// a letter from col, e.g. col 2 gives 'C'.
				throw new Exception(" convert failure : excel(WD_HeroCombination).sheet(HeroStrength) row:" + ( idx + 1 ) + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			excel.Dispose();
		}
			
		public static void ReadString(Dictionary<string, string> map)
		{
		}
                
		/// <summary>
		/// Appends each record as one packet in list order; Loader.WriteFile calls this first on
		/// the shared temp file, before the other tables.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach ( Values item in list )
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
