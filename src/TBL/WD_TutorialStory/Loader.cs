/*
 * Moves the tutorial story table between a spreadsheet, a packed binary file and the shared static
 * Story.list and Story.map. ExcelLoad fills the table from a sheet. WriteFile serializes it to a
 * temporary file and copies that over WD_TutorialStory.bytes. ReadStream rebuilds the table from
 * such a file, and it must run Init first so the containers are emptied and the Story.Values
 * factory is registered before the broker builds any records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_TutorialStory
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
			Story.Values.Factory.Init();
		}
		
		public void InitContainers()
		{
			Story.list.Clear();
			Story.map.Clear();
		}

		public void ExcelLoad( string path, string language, string languageType )
		{
			Story.ExcelLoad( path, language, languageType );
		}

		public void ExcelLoad( string path, string language )
		{
		}

		public void ReadString( Stream stream )
		{
			StreamReader sr = new StreamReader( stream );
			Dictionary<string, string> localizedMap = new Dictionary<string, string>();
			string line = string.Empty;

			while ( ( line = sr.ReadLine() ) != null )
			{
				string[] data = line.Split( '=' );

				// A line needs at least one '=' to count. The key is lowercased and the first
				// occurrence wins. The value is everything after the first '=', with literal \n
				// turned into newlines, so "Title=A=B\n" gives key "title" and value "A=B"
				// followed by a newline.
				if ( data.Length >= 2 && localizedMap.ContainsKey( data[0].ToLower() ) == false )
					localizedMap[data[0].ToLower()] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
			}
			
			Story.ReadString( localizedMap );
		}
		
		public void CheckReplaceFile(string tempFileName, string fileName )
		{
			if ( File.Exists( fileName ) )
			{
				bool exactMatch = true;
				BinaryReader br = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader brTemp = new BinaryReader( File.OpenRead( tempFileName ) );
				
				// When the lengths differ the byte loop is skipped. When they match, bounding the
				// loop by the existing file's length also bounds the temp file.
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
					// The target is overwritten only when it is missing or differs, so unchanged
					// output leaves the existing file untouched.
					File.Copy( tempFileName, fileName, true );
				}
			}
			else
			{
				File.Copy( tempFileName, fileName, true );
			}
		}
		
		public void WriteFile( string path )
		{
			string tempFileName = Path.GetTempFileName();
            
			FileStream file = new FileStream( tempFileName, FileMode.Create );
			Story.WriteFile( file );
			file.Close();
			
			// Appending "/" makes GetDirectoryName return the path itself, so "out/data" yields
			// "out/data/WD_TutorialStory.bytes".
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/" ) + "/WD_TutorialStory.bytes" );
		}

		public string GetFileName()
		{
			return "WD_TutorialStory";
		}

		public void ReadStream( Stream stream )
		{
			Init();

			byte[] buffer = new byte[1024];
			
			Packet packet = new Packet();
			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			// Starting at 1 lets the loop enter once. It ends after Read returns 0 at end of
			// stream, and that final zero-length chunk is still passed to addBuffer.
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
						// A packet the broker cannot build stops draining for this chunk, and
						// reading resumes with the next chunk.
						if ( protocol == null )
							break;
					
						switch ( protocol.repository_id() )
						{						
							// This must equal Story.Values.repository_id(), or records are
							// silently dropped by the default branch.
							case "TBL.WD_TutorialStory.Story":
							  Story.Add((Story.Values)protocol);
							  break;						  
							default:
							  break;
						}
					}
				}
				catch ( Exception e )
				{
					Console.WriteLine( e.ToString() );
					throw e;
				}
			}
			
			stream.Close();
		}
	}
}
