/*
 * Moves the tutorial string table between a spreadsheet, a packed binary file and the static
 * TutorialStringBase.list and map. ExcelLoad parses the sheet. WriteFile packs the list into a
 * temporary file and replaces WD_TutorialString.bytes only when its content changes. ReadStream
 * clears the containers, registers the record factory and rebuilds the list packet by packet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_TutorialString
{
	public class Loader : ILoader
	{
		static Dictionary<string, int> columnMap;
		
		public Loader()
		{
		}
		
		public void Init()
		{
			InitContainers();
			TutorialStringBase.Values.Factory.Init();
		}
		
		public void InitContainers()
		{
			TutorialStringBase.list.Clear();
			TutorialStringBase.map.Clear();
		}

		public void ExcelLoad( string path, string language )
		{
			TutorialStringBase.ExcelLoad( path, language );
		}

		public void ReadString( Stream stream )
		{
			StreamReader sr = new StreamReader( stream );
			Dictionary<string, string> localizedMap = new Dictionary<string, string>();
			string line = string.Empty;

			while ( ( line = sr.ReadLine() ) != null )
			{
				string[] data = line.Split( '=' );

				// Needs at least one '='. Keys are lowercased and the first one seen is kept. The
				// value keeps any later '=' and has literal \n replaced, so "Key=x=y" maps "key"
				// to "x=y".
				if ( data.Length >= 2 && localizedMap.ContainsKey( data[0].ToLower() ) == false )
					localizedMap[data[0].ToLower()] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
			}
			
			TutorialStringBase.ReadString( localizedMap );
		}
		
		public void CheckReplaceFile(string tempFileName, string fileName )
		{
			if ( File.Exists( fileName ) )
			{
				bool exactMatch = true;
				BinaryReader br = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader brTemp = new BinaryReader( File.OpenRead( tempFileName ) );
				
				// A length mismatch marks the files different without reading. Otherwise the
				// byte-by-byte scan stops at the first difference.
				if ( br.BaseStream.Length != brTemp.BaseStream.Length )
				{
					exactMatch = false;
				}

				while ( exactMatch && br.BaseStream.Length > br.BaseStream.Position )
				{
					if ( br.ReadByte() != brTemp.ReadByte() )
					{
						exactMatch = false;
						break;
					}
				}
				
				br.BaseStream.Close();
				brTemp.BaseStream.Close();
				
				if ( !exactMatch )
				{
					File.Copy( tempFileName, fileName, true );
				}
			}
			else
			{
				// With no existing file, the temp output is always copied into place.
				File.Copy( tempFileName, fileName, true );
			}
		}
		
		public void WriteFile( string path )
		{
			string tempFileName = Path.GetTempFileName();
            
			FileStream file = new FileStream( tempFileName, FileMode.Create );
			TutorialStringBase.WriteFile( file );
			file.Close();
			
			// The added "/" makes the whole path count as a directory, so "build/tbl" gives
			// "build/tbl/WD_TutorialString.bytes".
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/" ) + "/WD_TutorialString.bytes" );
		}

		public string GetFileName()
		{
			return "WD_TutorialString";
		}

		public void ReadStream( Stream stream )
		{
			Init();

			byte[] buffer = new byte[1024];
			
			Packet packet = new Packet();
			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			// Primes the loop. Reading stops once Read reports 0 bytes, after that empty chunk has
			// gone through addBuffer.
			int length = 1;

			while ( length > 0 )
			{
				try
				{
					length = stream.Read( buffer, 0, buffer.GetLength( 0 ) );
					packetBuffer.addBuffer( buffer, length );
			
					while ( packetBuffer.readPacket( ref packet ) )
					{
						Protocol protocol = ProtocolBroker.createProtocol( packet );
						// When the broker returns null, the rest of this chunk is not drained and
						// the outer loop reads on.
						if ( protocol == null )
							break;
					
						switch ( protocol.repository_id() )
						{						
							// Must match TutorialStringBase.Values.repository_id(), and any other
							// id is ignored.
							case "TBL.WD_TutorialString.TutorialStringBase":
							  TutorialStringBase.Add((TutorialStringBase.Values)protocol);
							  break;						  
							default:
							  break;
						}
					}
				}
				catch ( Exception e )
				{
					// The exception is printed to the console and then rethrown to the caller.
					Console.WriteLine( e.ToString() );
					throw e;
				}
			}
			
			stream.Close();
		}
	}
}
