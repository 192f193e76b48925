/*
 * WD_RollBook tables (Normal, Return, New) are loaded from a spreadsheet, written as one packet
 * file, and read back into their static containers. Loader.ExcelLoad fills each table in turn.
 * WriteFile streams all three into a temp file and copies it over WD_RollBook.bytes only when the
 * bytes differ. ReadStream clears the containers and registers the factories, then reassembles
 * packets and dispatches each by repository id. Normal holds four scalar fields read from fixed
 * columns, written and read in the same order, with a factory registered as id 0 of group
 * "WD_RollBook".
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_RollBook {
	public class Loader : ReaL.ILoader {
		public Loader()
		{
		}
	
		/// <summary>
		/// Clears before registering; the factory Init calls return early once registered, so
		/// calling this again only empties the tables.
		/// </summary>
		public void Init()
		{
			InitContainers();
			Normal.Values.Factory.Init();
			Return.Values.Factory.Init();
			New.Values.Factory.Init();
		}
	
		public void InitContainers()
		{
			Normal.list.Clear();
			Normal.map.Clear();
			Return.list.Clear();
			Return.map.Clear();
			New.list.Clear();
			New.map.Clear();
		}
	
		/// <summary>
		/// Tables load in the order Normal, Return, New; a throw from one means the later ones are
		/// not loaded.
		/// </summary>
		public void ExcelLoad(string path, string language, string languageType)
		{
			Normal.ExcelLoad(path, language, languageType);
			Return.ExcelLoad(path, language, languageType);
			New.ExcelLoad(path, language, languageType);
		}

		public void ExcelLoad( string path, string language )
		{
		}
		
		/// <summary>
		/// Builds a map from key=value lines; the value is everything after the first '=', so
		/// "a=b=c" gives key "a" and value "b=c", and a literal backslash-n becomes a newline.
		/// Lines without '=' are skipped.
		/// </summary>
		public void ReadString( Stream stream ) 
		{
			StreamReader reader = new StreamReader(stream);
			Dictionary< string, string > map = new Dictionary< string, string >();
			string line = string.Empty;
			while( (line = reader.ReadLine()) != null )
			{
				string[] strs = line.Split( new char[]{'='} );
				if ( strs.Length >= 2 )
					if ( !map.ContainsKey( strs[ 0 ] ) )
					map[ strs[ 0 ].ToLower() ] = line.Substring( line.IndexOf('=')+ 1 ).Replace( @"\n", "\n" );
			}
			Normal.ReadString(map);
			Return.ReadString(map);
			New.ReadString(map);
		}
		
		/// <summary>
		/// Copies tempFileName over fileName only when the target is missing, its length differs or
		/// a byte differs; is_diff stays true only while the files match, so identical content
		/// leaves the target untouched.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName )
		{
			if ( File.Exists( fileName ) ) 
			{
				bool is_diff = true;
				BinaryReader br_org = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader br_new = new BinaryReader( File.OpenRead( tempFileName ) );
				if ( br_org.BaseStream.Length != br_new.BaseStream.Length )
					is_diff = false;
				while ( is_diff && br_org.BaseStream.Length > br_org.BaseStream.Position )
				{
					if ( br_org.ReadByte() != br_new.ReadByte() )
					{
						is_diff = false;
						break;
					}
				}
				br_org.BaseStream.Close();
				br_new.BaseStream.Close();
				if ( is_diff == false )
					File.Copy( tempFileName, fileName, true );
			} else 
				File.Copy( tempFileName, fileName, true );
		}

		public void WriteFile( string path )
		{
			string tmp_file = Path.GetTempFileName();
			FileStream stream = new FileStream( tmp_file, System.IO.FileMode.Create  );
			
			// The three tables are concatenated in this order into a single stream.
			Normal.WriteFile(stream);
			Return.WriteFile(stream);
			New.WriteFile(stream);
			
			stream.Close();
			// GetDirectoryName on path plus "/" gives path itself, so "out" yields
			// "out/WD_RollBook.bytes".
			CheckReplaceFile( tmp_file, Path.GetDirectoryName( path +"/" ) +"/WD_RollBook.bytes" );
		}
		
		public string GetFileName()
		{
			return "WD_RollBook";
		}
		
		public void ReadStream(Stream stream)
		{
			// Init empties the tables first, so the stream replaces what was loaded rather than
			// adding to it.
			Init();
	        byte[] data = new byte[1024];

			ReaL.Packet packet = new ReaL.Packet();
			ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
			buffer.Init();
			
			int count = 1;
	        while (count > 0)
	        {
				try 
				{
		            // Read returns 0 at end of stream, which ends the outer loop after that empty
		            // chunk is passed on.
		            count = stream.Read(data, 0, data.GetLength(0));
					buffer.addBuffer(data, count);
					// The buffer keeps partial packets between chunks, so a packet split across
					// the 1024-byte boundary is parsed once the rest arrives.
					while (buffer.readPacket(ref packet))
					{
						ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
						// A null protocol stops draining this chunk; packets still buffered wait
						// for the next read.
						if (protocol == null)
							break;
						// Ids not listed here are dropped without error.
						switch(protocol.repository_id())
						{
						case "TBL.WD_RollBook.Normal":
							Normal.Add((TBL.WD_RollBook.Normal.Values) protocol);
							break;
						case "TBL.WD_RollBook.Return":
							Return.Add((TBL.WD_RollBook.Return.Values) protocol);
							break;
						case "TBL.WD_RollBook.New":
							New.Add((TBL.WD_RollBook.New.Values) protocol);
							break;
						}
					} 
				} 
				catch (System.Exception e)
				{
					// Logs and rethrows, so the stream is not closed when reading fails.
					Console.WriteLine( e.ToString() );
					throw e;
				} 
	        }
			stream.Close();
		}
	}

	public class Normal {
		public Normal()
		{ }
		public static List<Normal.Values> list = new List<Normal.Values>();
		public static Dictionary< int , Normal.Values> map = new Dictionary< int , Normal.Values>();
		public static void Add(Normal.Values item)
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
				string[,] sheet = importer.GetSheet( "Normal", language );
				list.Clear();
				for ( row = 4; row < sheet.GetLength( 0 ); row++ )
				{
					Normal.Values item = new Normal.Values();
					if ( sheet[ row, 0 ].ToUpper() == "EOF" || sheet[ row, 0 ].Length == 0 )
						break;
					if ( sheet[ row, 0 ][ 0 ] == '#' )
						continue;
					item.AutoIndex = Convert.ToInt32( sheet[ row, 0 ] );
					col++;
					// GiftCategory is a short and AddIconEffect a byte, so Convert throws
					// OverflowException above 32767 or 255, and the catch reports it.
					item.GiftCategory = Convert.ToInt16( sheet[ row, 2 ] );
					col++;
					item.RollBook_Normal_MailBoxIndex = Convert.ToInt32( sheet[ row, 3 ] );
					col++;
					item.AddIconEffect = Convert.ToByte( sheet[ row, 4 ] );
					col++;
					foreach ( Normal.Values other in list )
					{
						if ( other.AutoIndex == item.AutoIndex )
							throw new Exception( "Normal.AutoIndex:" + other.AutoIndex.ToString() + ") Duplicated!!" );
					}
					Add( item );
				}
			}
			catch ( Exception e )
			{
				throw new Exception( " convert failure : excel(WD_RollBook).sheet(Normal) row:" + ( row + 1 ).ToString() + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			importer.Dispose();
		}

		public static void ReadString( Dictionary< string, string > map )
		{
		}

		public static void WriteFile( Stream stream )
		{
			ReaL.Packet packet = new ReaL.Packet();
			foreach ( Normal.Values item in list )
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
			public short			GiftCategory;
			public int			RollBook_Normal_MailBoxIndex;
			public byte			AddIconEffect;
			public Values()
			{
			}
			public override ReaL.Protocol Create() 
			{
				return new Values();
			}
			public override string repository_id() 
			{
				return "TBL.WD_RollBook.Normal";
			}
			public override void Init() 
			{
				Init( this );
			}
			public static void Init( Values self ) 
			{
				self.AutoIndex = 0;
				self.GiftCategory = 0;
				self.RollBook_Normal_MailBoxIndex = 0;
				self.AddIconEffect = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() 
			{
				return Factory.Instance();
			}
			
			public void CopyFrom( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				GiftCategory = arg.GiftCategory;
				RollBook_Normal_MailBoxIndex = arg.RollBook_Normal_MailBoxIndex;
				AddIconEffect = arg.AddIconEffect;
			}
			
			
			public bool Compare( Values arg )
			{
				bool is_equal = true;
				is_equal &= ( AutoIndex == arg.AutoIndex );
				is_equal &= ( GiftCategory == arg.GiftCategory );
				is_equal &= ( RollBook_Normal_MailBoxIndex == arg.RollBook_Normal_MailBoxIndex );
				is_equal &= ( AddIconEffect == arg.AddIconEffect );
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
			/// This field order and these types are the packet layout; Read must consume them the
			/// same way.
			/// </summary>
			static public void Write( ReaL.Packet packet, Values arg ) 
			{
				Write( packet, arg.AutoIndex );
				Write( packet, arg.GiftCategory );
				Write( packet, arg.RollBook_Normal_MailBoxIndex );
				Write( packet, arg.AddIconEffect );
				
			}
			
			static public void Read( ReaL.Packet packet, ref Values arg )
			{
				Read( packet, ref arg.AutoIndex );
				Read( packet, ref arg.GiftCategory );
				Read( packet, ref arg.RollBook_Normal_MailBoxIndex );
				Read( packet, ref arg.AddIconEffect );
				

			}
			
			public class Factory : ReaL.ProtocolFactory 
			{
				public Factory(){}
				public static Factory selfInstance = null;
				public static void Init()
				{
					if ( selfInstance != null )
						return;
					// Group "WD_RollBook", id 0.
					selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
					 	"WD_RollBook", 0, new Factory() );
				}
			
				public static Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() 
				{
					return "TBL.WD_RollBook.Normal";
				}
				public override ReaL.Protocol Create() 
				{
					return new Normal.Values();
				}
			}
		}
	}
}
