/*
 * Handles three user-default tables, UserInfo, UserBuilding and UesrQuest, as one unit backed by
 * the single file WD_UserDefault.bytes. ExcelLoad and ReadString run each table in turn, WriteFile
 * appends all three tables' packets to one stream, and ReadStream splits that stream back by
 * repository id. Init must precede reading so all three containers are empty and all three
 * factories are registered with the broker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_UserDefault
{
	public class Loader : ILoader
	{
		static Dictionary<string, int> columnMap;
		
		public Loader()
		{
		}
		
		/// <summary>
		/// All three factories are registered, and ReadStream can build only records whose factory
		/// is registered.
		/// </summary>
		public void Init()
		{
			InitContainers();
			UserInfo.Values.Factory.Init();
			UserBuilding.Values.Factory.Init();
			UesrQuest.Values.Factory.Init();
		}
		
		public void InitContainers()
		{
			UserInfo.list.Clear();
			UserInfo.map.Clear();
			UserBuilding.list.Clear();
			UserBuilding.map.Clear();
			UesrQuest.list.Clear();
			UesrQuest.map.Clear();
		}

		/// <summary>
		/// The tables load in sequence, so an exception in one stops the ones after it.
		/// </summary>
		public void ExcelLoad( string path, string language )
		{
			UserInfo.ExcelLoad( path, language );
			UserBuilding.ExcelLoad( path, language );
			UesrQuest.ExcelLoad( path, language );
		}

		public void ReadString( Stream stream )
		{
			StreamReader sr = new StreamReader( stream );
			Dictionary<string, string> localizedMap = new Dictionary<string, string>();
			string line = string.Empty;

			while ( ( line = sr.ReadLine() ) != null )
			{
				string[] data = line.Split( '=' );

				// Needs an '='. The lowercased key keeps its first value, and the text after the
				// first '=' has literal \n made into newlines. The one map is shared by all three
				// tables.
				if ( data.Length >= 2 && localizedMap.ContainsKey( data[0].ToLower() ) == false )
					localizedMap[data[0].ToLower()] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
			}
			
			UserInfo.ReadString( localizedMap );
			UserBuilding.ReadString( localizedMap );
			UesrQuest.ReadString( localizedMap );
		}
		
		public void CheckReplaceFile(string tempFileName, string fileName )
		{
			if ( File.Exists( fileName ) )
			{
				bool exactMatch = true;
				BinaryReader br = new BinaryReader( File.OpenRead( fileName ) );
				BinaryReader brTemp = new BinaryReader( File.OpenRead( tempFileName ) );
				
				// Different lengths mean different content, and equal lengths fall through to the
				// byte scan.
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
				File.Copy( tempFileName, fileName, true );
			}
		}
		
		public void WriteFile( string path )
		{
			string tempFileName = Path.GetTempFileName();
            
			// The file holds every UserInfo packet, then every UserBuilding packet, then every
			// UesrQuest packet. On read, each record is routed by its id.
			FileStream file = new FileStream( tempFileName, FileMode.Create );
			UserInfo.WriteFile( file );
			UserBuilding.WriteFile( file );
			UesrQuest.WriteFile( file );
			file.Close();
			
			// The "/" suffix makes GetDirectoryName keep the full path, giving
			// "<path>/WD_UserDefault.bytes".
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/" ) + "/WD_UserDefault.bytes" );
		}

		public string GetFileName()
		{
			return "WD_UserDefault";
		}

		public void ReadStream( Stream stream )
		{
			Init();

			byte[] buffer = new byte[1024];
			
			Packet packet = new Packet();
			PacketBuffer packetBuffer = new PacketBuffer();
			packetBuffer.Init();

			// Begins at 1 so the loop runs, and ends after a zero-byte read.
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
						if ( protocol == null )
							break;
					
						// Each case string must equal that table's Values.repository_id(), or its
						// records fall to the default branch and are dropped.
						switch ( protocol.repository_id() )
						{						
							case "TBL.WD_UserDefault.UserInfo":
							  UserInfo.Add((UserInfo.Values)protocol);
							  break;						  
							case "TBL.WD_UserDefault.UserBuilding":
							  UserBuilding.Add((UserBuilding.Values)protocol);
							  break;						  
							case "TBL.WD_UserDefault.UesrQuest":
							  UesrQuest.Add((UesrQuest.Values)protocol);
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
