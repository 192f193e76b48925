/*
 * Defines one story table row as a packet-serializable record and keeps all loaded rows in static
 * containers. ExcelLoad parses spreadsheet rows into Values, rejecting duplicate indexes, and Add
 * stores each one. WriteFile emits the list as consecutive packets, and Loader.ReadStream feeds
 * packets back through the registered factory into Add. The field order in Write and Read is the
 * binary format, so both methods must change together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_TutorialStory
{
	public class Story
	{
		/// <summary>
		/// One row of the story sheet. Every field starts at zero or the empty string, which is
		/// also what Init restores.
		/// </summary>
		[Serializable]
		public class Values : Protocol
		{
			
			public int Index;
			public byte Chapter;
			public byte IsEndOfChapter;
			public byte IsEndOfEventTutorial;
			public int NextStoryIndex;
			public string Type = string.Empty;
			public int NPCIndex;
			public byte NPCLookIndex;
			public string BtnType = string.Empty;
			public string SoundClip = string.Empty;
			public string BGM = string.Empty;
			public int TextIndex;
			public string TextDebug = string.Empty;
			public string EventType = string.Empty;
			public int Event_Building;
			public float Event_BuildingPosX;
			public float Event_BuildingPosY;
			public int Event_Soldier;
			public int Event_SoldierCount;
			public int Event_Hero;
			public byte Event_Grade;
			public byte Event_Level;
			public byte Event_Shop;
			public int OpenUI_1;
			public int OpenUI_2;

			public override Protocol Create() 
			{
			  return new Values();
			}
			  
			public override string repository_id()
			{
			  return "TBL.WD_TutorialStory.Story";
			}
			  
			public override void Init() 
			{
				Init(this);
			}
			  
			public static void Init(Values self)
			{
				
				self.Index = 0;
					
				self.Chapter = 0;
				
				self.IsEndOfChapter = 0;
				
				self.IsEndOfEventTutorial = 0;
				
				self.NextStoryIndex = 0;
					
				self.Type = string.Empty;
					
				self.NPCIndex = 0;
				
				self.NPCLookIndex = 0;
					
				self.BtnType = string.Empty;
					
				self.SoundClip = string.Empty;
					
				self.BGM = string.Empty;
				
				self.TextIndex = 0;
					
				self.TextDebug = string.Empty;
					
				self.EventType = string.Empty;
				
				self.Event_Building = 0;
				
				self.Event_BuildingPosX = 0;
				
				self.Event_BuildingPosY = 0;
				
				self.Event_Soldier = 0;
				
				self.Event_SoldierCount = 0;
				
				self.Event_Hero = 0;
				
				self.Event_Grade = 0;
				
				self.Event_Level = 0;
				
				self.Event_Shop = 0;
				
				self.OpenUI_1 = 0;
				
				self.OpenUI_2 = 0;
				
			}
			 		
			public class Factory : ProtocolFactory
			{	
				public Factory() { }
					
				public static Values.Factory selfInstance = null;
					
				/// <summary>
				/// Registers once under the name "WD_TutorialStory" with id 0. Later calls return
				/// early, so Loader.Init can run on every load.
				/// </summary>
				public static void Init()
				{
					if ( selfInstance != null )
						return;
					selfInstance = (Values.Factory)(ProtocolBroker.registProtocolFactory( "WD_TutorialStory", (ushort)( 0 ), new Values.Factory() ));
				}
					
				/// <summary>
				/// Returns null until Init has run, and factoryObject returns this same value.
				/// </summary>
				public static Values.Factory Instance()
				{
					return selfInstance;
				}
					
				public override string repository_id() 
				{
					return	"TBL.WD_TutorialStory.Story";
				}
					
				public override Protocol Create()
				{
					return new Values();
				}
									
			}
			public override ProtocolFactory factoryObject()
			{
				return Factory.Instance();
			}			
			  
			public void CopyFrom( Values arg )
			{
				Index = arg.Index;
					
				Chapter = arg.Chapter;
					
				IsEndOfChapter = arg.IsEndOfChapter;
					
				IsEndOfEventTutorial = arg.IsEndOfEventTutorial;
					
				NextStoryIndex = arg.NextStoryIndex;
					
				Type = arg.Type;
					
				NPCIndex = arg.NPCIndex;
					
				NPCLookIndex = arg.NPCLookIndex;
					
				BtnType = arg.BtnType;
					
				SoundClip = arg.SoundClip;
					
				BGM = arg.BGM;
					
				TextIndex = arg.TextIndex;
					
				TextDebug = arg.TextDebug;
					
				EventType = arg.EventType;
					
				Event_Building = arg.Event_Building;
					
				Event_BuildingPosX = arg.Event_BuildingPosX;
					
				Event_BuildingPosY = arg.Event_BuildingPosY;
					
				Event_Soldier = arg.Event_Soldier;
					
				Event_SoldierCount = arg.Event_SoldierCount;
					
				Event_Hero = arg.Event_Hero;
					
				Event_Grade = arg.Event_Grade;
					
				Event_Level = arg.Event_Level;
					
				Event_Shop = arg.Event_Shop;
					
				OpenUI_1 = arg.OpenUI_1;
					
				OpenUI_2 = arg.OpenUI_2;
					
			}
				
			/// <summary>
			/// Uses non-short-circuit &amp;= so every field is evaluated. Floats are compared
			/// exactly.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool ret = true;
				ret &= Index == arg.Index;	
				ret &= Chapter == arg.Chapter;	
				ret &= IsEndOfChapter == arg.IsEndOfChapter;	
				ret &= IsEndOfEventTutorial == arg.IsEndOfEventTutorial;	
				ret &= NextStoryIndex == arg.NextStoryIndex;	
				ret &= Type == arg.Type;	
				ret &= NPCIndex == arg.NPCIndex;	
				ret &= NPCLookIndex == arg.NPCLookIndex;	
				ret &= BtnType == arg.BtnType;	
				ret &= SoundClip == arg.SoundClip;	
				ret &= BGM == arg.BGM;	
				ret &= TextIndex == arg.TextIndex;	
				ret &= TextDebug == arg.TextDebug;	
				ret &= EventType == arg.EventType;	
				ret &= Event_Building == arg.Event_Building;	
				ret &= Event_BuildingPosX == arg.Event_BuildingPosX;	
				ret &= Event_BuildingPosY == arg.Event_BuildingPosY;	
				ret &= Event_Soldier == arg.Event_Soldier;	
				ret &= Event_SoldierCount == arg.Event_SoldierCount;	
				ret &= Event_Hero == arg.Event_Hero;	
				ret &= Event_Grade == arg.Event_Grade;	
				ret &= Event_Level == arg.Event_Level;	
				ret &= Event_Shop == arg.Event_Shop;	
				ret &= OpenUI_1 == arg.OpenUI_1;	
				ret &= OpenUI_2 == arg.OpenUI_2;				
				return ret;
			}
			
			/// <summary>
			/// Writes the base Protocol part before this record's fields.
			/// </summary>
			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}
			  
			/// <summary>
			/// Fills this instance in place; the local copy exists only to pass a ref.
			/// </summary>
			public override void ReadPacket( Packet packet ) {
				Values self = this;
				Read( packet, ref self );
			}
			  
			/// <summary>
			/// The order here defines the on-disk layout and must match Read field for field.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Protocol.Write( packet, arg.Index );
				Protocol.Write( packet, arg.Chapter );
				Protocol.Write( packet, arg.IsEndOfChapter );
				Protocol.Write( packet, arg.IsEndOfEventTutorial );
				Protocol.Write( packet, arg.NextStoryIndex );
				Protocol.Write( packet, arg.Type );
				Protocol.Write( packet, arg.NPCIndex );
				Protocol.Write( packet, arg.NPCLookIndex );
				Protocol.Write( packet, arg.BtnType );
				Protocol.Write( packet, arg.SoundClip );
				Protocol.Write( packet, arg.BGM );
				Protocol.Write( packet, arg.TextIndex );
				Protocol.Write( packet, arg.TextDebug );
				Protocol.Write( packet, arg.EventType );
				Protocol.Write( packet, arg.Event_Building );
				Protocol.Write( packet, arg.Event_BuildingPosX );
				Protocol.Write( packet, arg.Event_BuildingPosY );
				Protocol.Write( packet, arg.Event_Soldier );
				Protocol.Write( packet, arg.Event_SoldierCount );
				Protocol.Write( packet, arg.Event_Hero );
				Protocol.Write( packet, arg.Event_Grade );
				Protocol.Write( packet, arg.Event_Level );
				Protocol.Write( packet, arg.Event_Shop );
				Protocol.Write( packet, arg.OpenUI_1 );
				Protocol.Write( packet, arg.OpenUI_2 );								
			}
			  
			public static void Read( Packet packet, ref Values arg ) {
				Protocol.Read( packet, ref arg.Index );
				Protocol.Read( packet, ref arg.Chapter );
				Protocol.Read( packet, ref arg.IsEndOfChapter );
				Protocol.Read( packet, ref arg.IsEndOfEventTutorial );
				Protocol.Read( packet, ref arg.NextStoryIndex );
				Protocol.Read( packet, ref arg.Type );
				Protocol.Read( packet, ref arg.NPCIndex );
				Protocol.Read( packet, ref arg.NPCLookIndex );
				Protocol.Read( packet, ref arg.BtnType );
				Protocol.Read( packet, ref arg.SoundClip );
				Protocol.Read( packet, ref arg.BGM );
				Protocol.Read( packet, ref arg.TextIndex );
				Protocol.Read( packet, ref arg.TextDebug );
				Protocol.Read( packet, ref arg.EventType );
				Protocol.Read( packet, ref arg.Event_Building );
				Protocol.Read( packet, ref arg.Event_BuildingPosX );
				Protocol.Read( packet, ref arg.Event_BuildingPosY );
				Protocol.Read( packet, ref arg.Event_Soldier );
				Protocol.Read( packet, ref arg.Event_SoldierCount );
				Protocol.Read( packet, ref arg.Event_Hero );
				Protocol.Read( packet, ref arg.Event_Grade );
				Protocol.Read( packet, ref arg.Event_Level );
				Protocol.Read( packet, ref arg.Event_Shop );
				Protocol.Read( packet, ref arg.OpenUI_1 );
				Protocol.Read( packet, ref arg.OpenUI_2 );				
			}				
		}
	  
		public Story()
		{
		}
	
		/// <summary>
		/// Static and shared by every caller. Add keeps list in insertion order and map keyed by
		/// Index, where a repeated Index replaces the map entry but still appends to list.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		
		public static void Add( Values item )
		{
			list.Add(item);
			map[item.Index] =  item;
		}
	  
		/// <summary>
		/// Data rows begin at index 4, so rows 0 to 3 are never parsed. Any conversion error or
		/// duplicate is rethrown with a 1-based row number.
		/// </summary>
		public static void ExcelLoad( string path, string language, string languageType )
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter excelImporter = new ExcelImporter();
	
			try
			{
				excelImporter.Open( path );
				string[,] data = excelImporter.GetSheet( "Story", language );
				
				list.Clear();
				
				for ( row = 4; row < data.GetLength(0); ++row )
				{
					Values item = new Values();
					
					// The empty check runs before the '#' test, so indexing [0] never sees an
					// empty cell. "eof" in any case ends the sheet.
					if ( data[row, 0].ToUpper() == "EOF" || data[row, 0].Length == 0 )
						  break;
					// 주석 처리
					if ( data[row, 0][0] == '#')
						continue;

					
					item.Index = Convert.ToInt32( data[row, 0] );		
					++col;
	
					// Sheet column 1 is not read. The Chapter value comes from column 2.
					item.Chapter = Convert.ToByte( data[row, 2] );		
					++col;
	
					item.IsEndOfChapter = Convert.ToByte( data[row, 3] );		
					++col;
	
					item.IsEndOfEventTutorial = Convert.ToByte( data[row, 4] );		
					++col;
	
					item.NextStoryIndex = Convert.ToInt32( data[row, 5] );		
					++col;
	
					item.Type = Convert.ToString( data[row, 6] );		
					++col;
	
					// Sheet column 7 is skipped the same way.
					item.NPCIndex = Convert.ToInt32( data[row, 8] );		
					++col;
	
					item.NPCLookIndex = Convert.ToByte( data[row, 9] );		
					++col;
	
					item.BtnType = Convert.ToString( data[row, 10] );		
					++col;
	
					item.SoundClip = Convert.ToString( data[row, 11] );		
					++col;
	
					item.BGM = Convert.ToString( data[row, 12] );		
					++col;
	
					item.TextIndex = Convert.ToInt32( data[row, 13] );		
					++col;
	
					item.TextDebug = Convert.ToString( data[row, 14] );		
					++col;
	
					item.EventType = Convert.ToString( data[row, 15] );		
					++col;
	
					item.Event_Building = Convert.ToInt32( data[row, 16] );		
					++col;
	
					item.Event_BuildingPosX = Convert.ToSingle( data[row, 17] );		
					++col;
	
					item.Event_BuildingPosY = Convert.ToSingle( data[row, 18] );		
					++col;
	
					item.Event_Soldier = Convert.ToInt32( data[row, 19] );		
					++col;
	
					item.Event_SoldierCount = Convert.ToInt32( data[row, 20] );		
					++col;
	
					item.Event_Hero = Convert.ToInt32( data[row, 21] );		
					++col;
	
					item.Event_Grade = Convert.ToByte( data[row, 22] );		
					++col;
	
					item.Event_Level = Convert.ToByte( data[row, 23] );		
					++col;
	
					item.Event_Shop = Convert.ToByte( data[row, 24] );		
					++col;
	
					item.OpenUI_1 = Convert.ToInt32( data[row, 25] );		
					++col;
	
					item.OpenUI_2 = Convert.ToInt32( data[row, 26] );		
					++col;
	
				
					// A linear scan of rows accepted so far. A repeat Index aborts the whole load
					// through the catch below.
					foreach( Values data_ in list )
					{
						if ( data_.Index == item.Index ) 
							throw new Exception( "Story.Index:" + data_.Index + ") Duplicated!!" );
					}

					Add( item );
				}						
			}
			catch ( Exception e )
			{
				// col becomes a letter by offset from 'A', so a col of 2 prints C. row + 1 turns
				// the zero-based index into a sheet row number.
				throw new Exception( " convert failure : excel(WD_TutorialStory).sheet(Story) row:" + ( row + 1 ) + " col:" + Convert.ToChar( col + 'A' ) + "\n" + e.ToString() );
			}
	
			excelImporter.Dispose();
		}

		public static void ReadString( Dictionary<string, string> map )
		{
		}
		
		/// <summary>
		/// Each record becomes one packet in list order. The single Packet is cleared and reused,
		/// and only getPacketSize bytes of its buffer are written.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			Packet handler = new Packet();

			foreach( Values item in list )
			{
				handler.clear();
				item.WritePacket( handler );
				handler.setValidPacket( true );
				stream.Write( handler.getPacketBuffer(), 0, handler.getPacketSize() );
			}
		}
	}
}
