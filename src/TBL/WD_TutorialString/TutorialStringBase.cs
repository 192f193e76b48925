/*
 * Defines the tutorial string record, its packet factory and the static list and map that hold
 * loaded rows. Rows enter through ExcelLoad from a sheet or through Add from Loader.ReadStream,
 * and WriteFile turns the list back into packets. Write and Read share one field order that fixes
 * the binary layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_TutorialString
{
	public class TutorialStringBase
	{
		[Serializable]
		public class Values : Protocol
		{
			
			public int Index;
			public string AtlasName = string.Empty;
			public string SpriteName = string.Empty;
			public int TutorialStringIndex;

			public override Protocol Create() 
			{
			  return new Values();
			}
			  
			public override string repository_id()
			{
			  return "TBL.WD_TutorialString.TutorialStringBase";
			}
			  
			public override void Init() 
			{
				Init(this);
			}
			  
			public static void Init(Values self)
			{
				
				self.Index = 0;
					
				self.AtlasName = string.Empty;
					
				self.SpriteName = string.Empty;
				
				self.TutorialStringIndex = 0;
				
			}
			 		
			public class Factory : ProtocolFactory
			{	
				public Factory() { }
					
				public static Values.Factory selfInstance = null;
					
				/// <summary>
				/// Guarded so repeat calls from Loader.Init register only once, under
				/// "WD_TutorialString" with id 0. Instance returns null before this runs.
				/// </summary>
				public static void Init()
				{
					if ( selfInstance != null )
						return;
					selfInstance = (Values.Factory)(ProtocolBroker.registProtocolFactory( "WD_TutorialString", (ushort)( 0 ), new Values.Factory() ));
				}
					
				public static Values.Factory Instance()
				{
					return selfInstance;
				}
					
				public override string repository_id() 
				{
					return	"TBL.WD_TutorialString.TutorialStringBase";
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
					
				AtlasName = arg.AtlasName;
					
				SpriteName = arg.SpriteName;
					
				TutorialStringIndex = arg.TutorialStringIndex;
					
			}
				
			/// <summary>
			/// All four fields are checked, and strings are compared by value.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool ret = true;
				ret &= Index == arg.Index;	
				ret &= AtlasName == arg.AtlasName;	
				ret &= SpriteName == arg.SpriteName;	
				ret &= TutorialStringIndex == arg.TutorialStringIndex;				
				return ret;
			}
			
			/// <summary>
			/// Emits the base Protocol part, then the four fields in Write's order.
			/// </summary>
			public override void WritePacket( Packet packet ) {
				Protocol.Write( packet, (Protocol)this );
				Write( packet, this );
			}
			  
			public override void ReadPacket( Packet packet ) {
				Values self = this;
				Read( packet, ref self );
			}
			  
			/// <summary>
			/// Index, AtlasName, SpriteName and TutorialStringIndex, in that order. Read must
			/// consume them identically.
			/// </summary>
			public static void Write( Packet packet, Values arg ) {
				Protocol.Write( packet, arg.Index );
				Protocol.Write( packet, arg.AtlasName );
				Protocol.Write( packet, arg.SpriteName );
				Protocol.Write( packet, arg.TutorialStringIndex );								
			}
			  
			public static void Read( Packet packet, ref Values arg ) {
				Protocol.Read( packet, ref arg.Index );
				Protocol.Read( packet, ref arg.AtlasName );
				Protocol.Read( packet, ref arg.SpriteName );
				Protocol.Read( packet, ref arg.TutorialStringIndex );				
			}				
		}
	  
		public TutorialStringBase()
		{
		}
	
		/// <summary>
		/// Shared static state. Add appends to list and sets map[Index], so a repeated Index keeps
		/// both rows in list while map holds the later one.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		
		public static void Add( Values item )
		{
			list.Add(item);
			map[item.Index] =  item;
		}
	  
		/// <summary>
		/// Parsing starts at row index 4. A failure anywhere is rethrown with the sheet name and a
		/// 1-based row.
		/// </summary>
		public static void ExcelLoad( string path, string language )
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter excelImporter = new ExcelImporter();
	
			try
			{
				excelImporter.Open( path );
				string[,] data = excelImporter.GetSheet( "TutorialStringBase", language );
				
				list.Clear();
				
				for ( row = 4; row < data.GetLength(0); ++row )
				{
					Values item = new Values();
					
					// The length check comes first so the '#' test never indexes an empty cell,
					// and an "EOF" cell in any case ends the sheet.
					if ( data[row, 0].ToUpper() == "EOF" || data[row, 0].Length == 0 )
						  break;
					// 주석 처리
					if ( data[row, 0][0] == '#')
						continue;

					
					item.Index = Convert.ToInt32( data[row, 0] );		
					++col;
	
					// Column 1 is not read; AtlasName comes from column 2.
					item.AtlasName = Convert.ToString( data[row, 2] );		
					++col;
	
					item.SpriteName = Convert.ToString( data[row, 3] );		
					++col;
	
					item.TutorialStringIndex = Convert.ToInt32( data[row, 4] );		
					++col;
	
				
					// Any earlier row with the same Index aborts the load, and the catch below
					// reports it with the row.
					foreach( Values data_ in list )
					{
						if ( data_.Index == item.Index ) 
							throw new Exception( "TutorialStringBase.Index:" + data_.Index + ") Duplicated!!" );
					}

					Add( item );
				}						
			}
			catch ( Exception e )
			{
				// col is turned into a letter by offset from 'A', for example 3 gives D.
				throw new Exception( " convert failure : excel(WD_TutorialString).sheet(TutorialStringBase) row:" + ( row + 1 ) + " col:" + Convert.ToChar( col + 'A' ) + "\n" + e.ToString() );
			}
	
			excelImporter.Dispose();
		}

		public static void ReadString( Dictionary<string, string> map )
		{
		}
		
		/// <summary>
		/// One packet per record in list order, reusing a single cleared Packet and writing only
		/// its filled size.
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
