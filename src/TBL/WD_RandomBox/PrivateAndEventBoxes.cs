/*
 * Three spreadsheet-backed tables are kept here, each as a static list plus a dictionary keyed by
 * AutoIndex, holding Values rows. ExcelLoad reads a named sheet from its fifth row on. It converts
 * fixed columns into fixed-size int arrays, rejects a repeated AutoIndex and reports the failing
 * row and column. WriteFile emits each row as one packet through Values.WritePacket, and
 * Values.Read restores the same fields in the same order. Each nested Factory registers once with
 * ReaL.ProtocolBroker under group "WD_RandomBox" with ids 1, 2 and 3. Until that Init runs,
 * Values.factoryObject returns null.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_RandomBox {
	public class PrivateHero {
		public PrivateHero()
		{ }
		/// <summary>
		/// list keeps load order, which is also the order WriteFile emits; map gives lookup by
		/// AutoIndex and is filled only through Add.
		/// </summary>
		public static List<PrivateHero.Values> list = new List<PrivateHero.Values>();
		public static Dictionary< int , PrivateHero.Values> map = new Dictionary< int , PrivateHero.Values>();
		/// <summary>
		/// Appends to list and sets map by key, so a second item with an existing AutoIndex
		/// replaces the map entry while both stay in list; ExcelLoad rejects such repeats before
		/// calling here.
		/// </summary>
		public static void Add(PrivateHero.Values item)
		{
			list.Add(item);
			map[item.AutoIndex] = item;
		}

		public static void ExcelLoad( string path, string language, string languageType )
		{
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open( path );
				string[,] sheet = importer.GetSheet( "PrivateHero", language );
				// Only list is cleared here; map entries from an earlier load stay until Add
				// overwrites them.
				list.Clear();
				// Rows 0 to 3 are never read; data starts at index 4, which the error text reports
				// as row 5.
				for ( row = 4; row < sheet.GetLength( 0 ); row++ )
				{
					PrivateHero.Values item = new PrivateHero.Values();
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// load, and rows below it are not read.
					if ( sheet[ row, 0 ].ToUpper() == "EOF" || sheet[ row, 0 ].Length == 0 )
						break;
					// A first cell starting with '#' skips just that row and the loop goes on.
					if ( sheet[ row, 0 ][ 0 ] == '#' )
						continue;
					// Any non-numeric cell makes Convert.ToInt32 throw a FormatException, which
					// the catch below wraps; col is bumped after each converted cell so the
					// message can name a column letter.
					item.AutoIndex = Convert.ToInt32( sheet[ row, 0 ] );
					col++;
					// Heroes come from columns 2 to 5 and hero types from columns 7 to 9; columns
					// 1 and 6 are not read.
					item.Heros[0] = Convert.ToInt32( sheet[ row, 2 ] );
					col++;
					item.Heros[1] = Convert.ToInt32( sheet[ row, 3 ] );
					col++;
					item.Heros[2] = Convert.ToInt32( sheet[ row, 4 ] );
					col++;
					item.Heros[3] = Convert.ToInt32( sheet[ row, 5 ] );
					col++;
					item.HeroTypes[0] = Convert.ToInt32( sheet[ row, 7 ] );
					col++;
					item.HeroTypes[1] = Convert.ToInt32( sheet[ row, 8 ] );
					col++;
					item.HeroTypes[2] = Convert.ToInt32( sheet[ row, 9 ] );
					col++;
					// Linear scan over rows already loaded, so each row costs time in proportion
					// to the rows before it; a repeated AutoIndex aborts the whole load through
					// the catch below.
					foreach ( PrivateHero.Values other in list )
					{
						if ( other.AutoIndex == item.AutoIndex )
							throw new Exception( "PrivateHero.AutoIndex:" + other.AutoIndex.ToString() + ") Duplicated!!" );
					}
					Add( item );
				}
			}
			catch ( Exception e )
			{
				// Wraps any failure with the sheet name, a 1-based row (index 4 prints as 5) and
				// the letter 'A' plus col, so col 0 prints A and col 3 prints D; the inner
				// exception text is appended.
				throw new Exception( " convert failure : excel(WD_RandomBox).sheet(PrivateHero) row:" + ( row + 1 ).ToString() + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			// Reached only when loading succeeds, because the catch always rethrows.
			importer.Dispose();
		}

		/// <summary>
		/// Receives the key/value map built by the loader's string reader; this table takes nothing
		/// from it.
		/// </summary>
		public static void ReadString( Dictionary< string, string > map )
		{
		}

		/// <summary>
		/// Writes one packet per row in list order; clearing the packet each time keeps rows from
		/// piling up, and only getPacketSize bytes of its buffer go to the stream.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach ( PrivateHero.Values item in list )
			{
				packet.clear();
				item.WritePacket( packet );
				packet.setValidPacket( true );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
				[System.Serializable]
		public class Values : ReaL.Protocol 
		{
			public int			AutoIndex;
			/// <summary>
			/// Fixed at four entries: ExcelLoad, CopyFrom and Compare index 0 to 3 directly.
			/// </summary>
			public int[]			Heros = new int[4];
			/// <summary>
			/// Fixed at three entries, indexed 0 to 2 directly in the same methods.
			/// </summary>
			public int[]			HeroTypes = new int[3];
			public Values()
			{
			}
			public override ReaL.Protocol Create() 
			{
				return new Values();
			}
			public override string repository_id() 
			{
				return "TBL.WD_RandomBox.PrivateHero";
			}
			public override void Init() 
			{
				Init( this );
			}
			/// <summary>
			/// Swaps in fresh zeroed arrays rather than clearing in place, so anything still
			/// holding the old arrays keeps their values.
			/// </summary>
			public static void Init( Values self ) 
			{
				self.AutoIndex = 0;
				self.Heros = new int[4];
				self.HeroTypes = new int[3];
			}

			public override ReaL.ProtocolFactory factoryObject() 
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// Copies element by element into this object's own arrays, so the two objects never
			/// share an array; both need at least four heroes and three types.
			/// </summary>
			public void CopyFrom( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				Heros[0] = arg.Heros[0];
				Heros[1] = arg.Heros[1];
				Heros[2] = arg.Heros[2];
				Heros[3] = arg.Heros[3];
				HeroTypes[0] = arg.HeroTypes[0];
				HeroTypes[1] = arg.HeroTypes[1];
				HeroTypes[2] = arg.HeroTypes[2];

			}
			
			
			/// <summary>
			/// Uses &amp;= so every field is compared, and the result is true only if all match;
			/// object identity plays no part.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool is_equal = true;
				is_equal &= ( AutoIndex == arg.AutoIndex );
				is_equal &= ( Heros[0] == arg.Heros[0] );
				is_equal &= ( Heros[1] == arg.Heros[1] );
				is_equal &= ( Heros[2] == arg.Heros[2] );
				is_equal &= ( Heros[3] == arg.Heros[3] );
				is_equal &= ( HeroTypes[0] == arg.HeroTypes[0] );
				is_equal &= ( HeroTypes[1] == arg.HeroTypes[1] );
				is_equal &= ( HeroTypes[2] == arg.HeroTypes[2] );
				return is_equal;
			}

			/// <summary>
			/// The base Protocol part is written first, then the fields; the field order in Write
			/// must match Read.
			/// </summary>
			public override void WritePacket(ReaL.Packet packet) 
			{
				Write( packet, (ReaL.Protocol) this );
				Write( packet, this );
			}
			
			/// <summary>
			/// Read takes a ref, hence the local; Read only assigns fields inside the object and
			/// never replaces it.
			/// </summary>
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values self = this;
				Read( packet, ref self );
			}

			/// <summary>
			/// Each array goes out as its length followed by its elements, so Heros {10,20,30,40}
			/// becomes 4,10,20,30,40.
			/// </summary>
			static public void Write( ReaL.Packet packet, Values arg ) 
			{
				Write( packet, arg.AutoIndex );
				Write( packet, arg.Heros.Length );
				foreach( int elemnet in arg.Heros )
				{
					Write( packet, elemnet );
				}
				Write( packet, arg.HeroTypes.Length );
				foreach( int elemnet in arg.HeroTypes )
				{
					Write( packet, elemnet );
				}
				
			}
			
			/// <summary>
			/// Fills the existing arrays using the stored lengths; a stored length above 4 or 3
			/// throws IndexOutOfRangeException, and a smaller one leaves the trailing entries as
			/// they were.
			/// </summary>
			static public void Read( ReaL.Packet packet, ref Values arg )
			{
				Read( packet, ref arg.AutoIndex );
				
				int Heros_length = 0;
				Read( packet, ref Heros_length );
				for (int i = 0; i < Heros_length; i++ )
				{
					Read( packet, ref arg.Heros[i] );
				}
				int HeroTypes_length = 0;
				Read( packet, ref HeroTypes_length );
				for (int i = 0; i < HeroTypes_length; i++ )
				{
					Read( packet, ref arg.HeroTypes[i] );
				}
				

			}
			
			/// <summary>
			/// Creates Values objects for the broker; selfInstance holds what the broker hands back
			/// at registration.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory(){}
				public static Factory selfInstance = null;
				/// <summary>
				/// Registers at most once; later calls return at once, so Init can run on every
				/// load.
				/// </summary>
				public static void Init()
				{
					if ( selfInstance != null )
						return;
					// Group "WD_RandomBox", id 1; the gem and event factories in this namespace
					// use 2 and 3.
					selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
					 	"WD_RandomBox", 1, new Factory() );
				}
			
				/// <summary>
				/// Returns null until Init has run.
				/// </summary>
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() 
				{
					return "TBL.WD_RandomBox.PrivateHero";
				}
				public override ReaL.Protocol Create() 
				{
					return new PrivateHero.Values();
				}
			}
		}
	}
	public class PrivateGem {
		public PrivateGem()
		{ }
		/// <summary>
		/// Same pairing as the hero table: list in load order, map by AutoIndex through Add.
		/// </summary>
		public static List<PrivateGem.Values> list = new List<PrivateGem.Values>();
		public static Dictionary< int , PrivateGem.Values> map = new Dictionary< int , PrivateGem.Values>();
		public static void Add(PrivateGem.Values item)
		{
			list.Add(item);
			map[item.AutoIndex] = item;
		}

		public static void ExcelLoad( string path, string language, string languageType )
		{
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open( path );
				string[,] sheet = importer.GetSheet( "PrivateGem", language );
				// map is not cleared here, so keys from an earlier load stay until replaced.
				list.Clear();
				for ( row = 4; row < sheet.GetLength( 0 ); row++ )
				{
					PrivateGem.Values item = new PrivateGem.Values();
					// "EOF" or an empty first cell stops the load; '#' below skips one row.
					if ( sheet[ row, 0 ].ToUpper() == "EOF" || sheet[ row, 0 ].Length == 0 )
						break;
					if ( sheet[ row, 0 ][ 0 ] == '#' )
						continue;
					item.AutoIndex = Convert.ToInt32( sheet[ row, 0 ] );
					col++;
					// Gems come from columns 2 to 4; column 1 is not read.
					item.Gems[0] = Convert.ToInt32( sheet[ row, 2 ] );
					col++;
					item.Gems[1] = Convert.ToInt32( sheet[ row, 3 ] );
					col++;
					item.Gems[2] = Convert.ToInt32( sheet[ row, 4 ] );
					col++;
					// A repeated AutoIndex throws here and the catch turns it into the
					// row-and-column message.
					foreach ( PrivateGem.Values other in list )
					{
						if ( other.AutoIndex == item.AutoIndex )
							throw new Exception( "PrivateGem.AutoIndex:" + other.AutoIndex.ToString() + ") Duplicated!!" );
					}
					Add( item );
				}
			}
			catch ( Exception e )
			{
				// Row is reported 1-based and col as a letter from 'A', as in the hero table.
				throw new Exception( " convert failure : excel(WD_RandomBox).sheet(PrivateGem) row:" + ( row + 1 ).ToString() + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			importer.Dispose();
		}

		public static void ReadString( Dictionary< string, string > map )
		{
		}

		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach ( PrivateGem.Values item in list )
			{
				packet.clear();
				item.WritePacket( packet );
				packet.setValidPacket( true );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
				[System.Serializable]
		public class Values : ReaL.Protocol 
		{
			public int			AutoIndex;
			/// <summary>
			/// Fixed at three entries, indexed 0 to 2 directly by ExcelLoad, CopyFrom and Compare.
			/// </summary>
			public int[]			Gems = new int[3];
			public Values()
			{
			}
			public override ReaL.Protocol Create() 
			{
				return new Values();
			}
			public override string repository_id() 
			{
				return "TBL.WD_RandomBox.PrivateGem";
			}
			public override void Init() 
			{
				Init( this );
			}
			public static void Init( Values self ) 
			{
				self.AutoIndex = 0;
				// Gives a new zeroed array instead of clearing the old one.
				self.Gems = new int[3];
			}

			public override ReaL.ProtocolFactory factoryObject() 
			{
				return Factory.Instance();
			}
			
			/// <summary>
			/// Copies values, not the array reference; arg must have at least three gems.
			/// </summary>
			public void CopyFrom( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				Gems[0] = arg.Gems[0];
				Gems[1] = arg.Gems[1];
				Gems[2] = arg.Gems[2];

			}
			
			
			public bool Compare( Values arg )
			{
				bool is_equal = true;
				is_equal &= ( AutoIndex == arg.AutoIndex );
				is_equal &= ( Gems[0] == arg.Gems[0] );
				is_equal &= ( Gems[1] == arg.Gems[1] );
				is_equal &= ( Gems[2] == arg.Gems[2] );
				return is_equal;
			}

			public override void WritePacket(ReaL.Packet packet) 
			{
				Write( packet, (ReaL.Protocol) this );
				Write( packet, this );
			}
			
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values self = this;
				Read( packet, ref self );
			}

			/// <summary>
			/// Gems {5,6,7} goes out as 3,5,6,7: the length, then each element.
			/// </summary>
			static public void Write( ReaL.Packet packet, Values arg ) 
			{
				Write( packet, arg.AutoIndex );
				Write( packet, arg.Gems.Length );
				foreach( int elemnet in arg.Gems )
				{
					Write( packet, elemnet );
				}
				
			}
			
			/// <summary>
			/// A stored length above 3 throws IndexOutOfRangeException; a smaller one leaves the
			/// later gems unchanged.
			/// </summary>
			static public void Read( ReaL.Packet packet, ref Values arg )
			{
				Read( packet, ref arg.AutoIndex );
				
				int Gems_length = 0;
				Read( packet, ref Gems_length );
				for (int i = 0; i < Gems_length; i++ )
				{
					Read( packet, ref arg.Gems[i] );
				}
				

			}
			
			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory(){}
				public static Factory selfInstance = null;
				public static void Init()
				{
					if ( selfInstance != null )
						return;
					// Group "WD_RandomBox", id 2.
					selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
					 	"WD_RandomBox", 2, new Factory() );
				}
			
				/// <summary>
				/// Null until Init has run, and factoryObject passes that null on.
				/// </summary>
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() 
				{
					return "TBL.WD_RandomBox.PrivateGem";
				}
				public override ReaL.Protocol Create() 
				{
					return new PrivateGem.Values();
				}
			}
		}
	}
	public class EventHero {
		public EventHero()
		{ }
		/// <summary>
		/// Rows in load order plus lookup by AutoIndex, both filled through Add.
		/// </summary>
		public static List<EventHero.Values> list = new List<EventHero.Values>();
		public static Dictionary< int , EventHero.Values> map = new Dictionary< int , EventHero.Values>();
		public static void Add(EventHero.Values item)
		{
			list.Add(item);
			map[item.AutoIndex] = item;
		}

		public static void ExcelLoad( string path, string language, string languageType )
		{
			int row = 0;
			int col = 0;
			ExcelImporter importer = new ExcelImporter();
			try
			{
				importer.Open( path );
				string[,] sheet = importer.GetSheet( "EventHero", language );
				list.Clear();
				// Starts at row index 4, reported as row 5 on error.
				for ( row = 4; row < sheet.GetLength( 0 ); row++ )
				{
					EventHero.Values item = new EventHero.Values();
					if ( sheet[ row, 0 ].ToUpper() == "EOF" || sheet[ row, 0 ].Length == 0 )
						break;
					if ( sheet[ row, 0 ][ 0 ] == '#' )
						continue;
					item.AutoIndex = Convert.ToInt32( sheet[ row, 0 ] );
					col++;
					// Entry i of HeroIndexes comes from column 2+i and entry i of Probability from
					// column 13+i, both from the same row; column 12 is not read.
					item.HeroIndexes[0] = Convert.ToInt32( sheet[ row, 2 ] );
					col++;
					item.HeroIndexes[1] = Convert.ToInt32( sheet[ row, 3 ] );
					col++;
					item.HeroIndexes[2] = Convert.ToInt32( sheet[ row, 4 ] );
					col++;
					item.HeroIndexes[3] = Convert.ToInt32( sheet[ row, 5 ] );
					col++;
					item.HeroIndexes[4] = Convert.ToInt32( sheet[ row, 6 ] );
					col++;
					item.HeroIndexes[5] = Convert.ToInt32( sheet[ row, 7 ] );
					col++;
					item.HeroIndexes[6] = Convert.ToInt32( sheet[ row, 8 ] );
					col++;
					item.HeroIndexes[7] = Convert.ToInt32( sheet[ row, 9 ] );
					col++;
					item.HeroIndexes[8] = Convert.ToInt32( sheet[ row, 10 ] );
					col++;
					item.HeroIndexes[9] = Convert.ToInt32( sheet[ row, 11 ] );
					col++;
					item.Probability[0] = Convert.ToInt32( sheet[ row, 13 ] );
					col++;
					item.Probability[1] = Convert.ToInt32( sheet[ row, 14 ] );
					col++;
					item.Probability[2] = Convert.ToInt32( sheet[ row, 15 ] );
					col++;
					item.Probability[3] = Convert.ToInt32( sheet[ row, 16 ] );
					col++;
					item.Probability[4] = Convert.ToInt32( sheet[ row, 17 ] );
					col++;
					item.Probability[5] = Convert.ToInt32( sheet[ row, 18 ] );
					col++;
					item.Probability[6] = Convert.ToInt32( sheet[ row, 19 ] );
					col++;
					item.Probability[7] = Convert.ToInt32( sheet[ row, 20 ] );
					col++;
					item.Probability[8] = Convert.ToInt32( sheet[ row, 21 ] );
					col++;
					item.Probability[9] = Convert.ToInt32( sheet[ row, 22 ] );
					col++;
					// Any repeat of an earlier AutoIndex aborts the load, even after all twenty
					// cells converted.
					foreach ( EventHero.Values other in list )
					{
						if ( other.AutoIndex == item.AutoIndex )
							throw new Exception( "EventHero.AutoIndex:" + other.AutoIndex.ToString() + ") Duplicated!!" );
					}
					Add( item );
				}
			}
			catch ( Exception e )
			{
				// col reaches 21 when every cell converts, which would print as 'V'.
				throw new Exception( " convert failure : excel(WD_RandomBox).sheet(EventHero) row:" + ( row + 1 ).ToString() + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			importer.Dispose();
		}

		public static void ReadString( Dictionary< string, string > map )
		{
		}

		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach ( EventHero.Values item in list )
			{
				packet.clear();
				item.WritePacket( packet );
				packet.setValidPacket( true );
				stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
			}
		}
				[System.Serializable]
		public class Values : ReaL.Protocol 
		{
			public int			AutoIndex;
			/// <summary>
			/// Both arrays are fixed at ten entries, indexed 0 to 9 directly by ExcelLoad, CopyFrom
			/// and Compare.
			/// </summary>
			public int[]			HeroIndexes = new int[10];
			public int[]			Probability = new int[10];
			public Values()
			{
			}
			public override ReaL.Protocol Create() 
			{
				return new Values();
			}
			public override string repository_id() 
			{
				return "TBL.WD_RandomBox.EventHero";
			}
			public override void Init() 
			{
				Init( this );
			}
			/// <summary>
			/// Resets AutoIndex and swaps in two new zeroed ten-entry arrays.
			/// </summary>
			public static void Init( Values self ) 
			{
				self.AutoIndex = 0;
				self.HeroIndexes = new int[10];
				self.Probability = new int[10];
			}

			public override ReaL.ProtocolFactory factoryObject() 
			{
				return Factory.Instance();
			}
			
			public void CopyFrom( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				HeroIndexes[0] = arg.HeroIndexes[0];
				HeroIndexes[1] = arg.HeroIndexes[1];
				HeroIndexes[2] = arg.HeroIndexes[2];
				HeroIndexes[3] = arg.HeroIndexes[3];
				HeroIndexes[4] = arg.HeroIndexes[4];
				HeroIndexes[5] = arg.HeroIndexes[5];
				HeroIndexes[6] = arg.HeroIndexes[6];
				HeroIndexes[7] = arg.HeroIndexes[7];
				HeroIndexes[8] = arg.HeroIndexes[8];
				HeroIndexes[9] = arg.HeroIndexes[9];
				Probability[0] = arg.Probability[0];
				Probability[1] = arg.Probability[1];
				Probability[2] = arg.Probability[2];
				Probability[3] = arg.Probability[3];
				Probability[4] = arg.Probability[4];
				Probability[5] = arg.Probability[5];
				Probability[6] = arg.Probability[6];
				Probability[7] = arg.Probability[7];
				Probability[8] = arg.Probability[8];
				Probability[9] = arg.Probability[9];

			}
			
			
			/// <summary>
			/// All twenty array entries and the key must match for true.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool is_equal = true;
				is_equal &= ( AutoIndex == arg.AutoIndex );
				is_equal &= ( HeroIndexes[0] == arg.HeroIndexes[0] );
				is_equal &= ( HeroIndexes[1] == arg.HeroIndexes[1] );
				is_equal &= ( HeroIndexes[2] == arg.HeroIndexes[2] );
				is_equal &= ( HeroIndexes[3] == arg.HeroIndexes[3] );
				is_equal &= ( HeroIndexes[4] == arg.HeroIndexes[4] );
				is_equal &= ( HeroIndexes[5] == arg.HeroIndexes[5] );
				is_equal &= ( HeroIndexes[6] == arg.HeroIndexes[6] );
				is_equal &= ( HeroIndexes[7] == arg.HeroIndexes[7] );
				is_equal &= ( HeroIndexes[8] == arg.HeroIndexes[8] );
				is_equal &= ( HeroIndexes[9] == arg.HeroIndexes[9] );
				is_equal &= ( Probability[0] == arg.Probability[0] );
				is_equal &= ( Probability[1] == arg.Probability[1] );
				is_equal &= ( Probability[2] == arg.Probability[2] );
				is_equal &= ( Probability[3] == arg.Probability[3] );
				is_equal &= ( Probability[4] == arg.Probability[4] );
				is_equal &= ( Probability[5] == arg.Probability[5] );
				is_equal &= ( Probability[6] == arg.Probability[6] );
				is_equal &= ( Probability[7] == arg.Probability[7] );
				is_equal &= ( Probability[8] == arg.Probability[8] );
				is_equal &= ( Probability[9] == arg.Probability[9] );
				return is_equal;
			}

			public override void WritePacket(ReaL.Packet packet) 
			{
				Write( packet, (ReaL.Protocol) this );
				Write( packet, this );
			}
			
			public override void ReadPacket(ReaL.Packet packet)
			{
				Values self = this;
				Read( packet, ref self );
			}

			/// <summary>
			/// Wire layout is the key, then 10 and ten indexes, then 10 and ten probabilities.
			/// </summary>
			static public void Write( ReaL.Packet packet, Values arg ) 
			{
				Write( packet, arg.AutoIndex );
				Write( packet, arg.HeroIndexes.Length );
				foreach( int elemnet in arg.HeroIndexes )
				{
					Write( packet, elemnet );
				}
				Write( packet, arg.Probability.Length );
				foreach( int elemnet in arg.Probability )
				{
					Write( packet, elemnet );
				}
				
			}
			
			/// <summary>
			/// A stored length above 10 for either array throws IndexOutOfRangeException.
			/// </summary>
			static public void Read( ReaL.Packet packet, ref Values arg )
			{
				Read( packet, ref arg.AutoIndex );
				
				int HeroIndexes_length = 0;
				Read( packet, ref HeroIndexes_length );
				for (int i = 0; i < HeroIndexes_length; i++ )
				{
					Read( packet, ref arg.HeroIndexes[i] );
				}
				int Probability_length = 0;
				Read( packet, ref Probability_length );
				for (int i = 0; i < Probability_length; i++ )
				{
					Read( packet, ref arg.Probability[i] );
				}
				

			}
			
			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory(){}
				public static Factory selfInstance = null;
				public static void Init()
				{
					if ( selfInstance != null )
						return;
					// Group "WD_RandomBox", id 3.
					selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
					 	"WD_RandomBox", 3, new Factory() );
				}
			
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() 
				{
					return "TBL.WD_RandomBox.EventHero";
				}
				public override ReaL.Protocol Create() 
				{
					return new EventHero.Values();
				}
			}
		}
	}
}
