/*
 * Entry point for the HonorShop table, driving the static list, map, ExcelLoad, ReadString and
 * WriteFile of HonorShop and its Values.Factory. Init clears the containers and registers the
 * factory. WriteFile serializes to a temporary file and copies it to WD_HonorShop.bytes only when
 * the bytes differ or the file is missing. ReadStream resets the containers and adds each packet
 * whose repository id is TBL.WD_HonorShop.HonorShop.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_HonorShop {
public class Loader : ReaL.ILoader
{
		static Dictionary< string, int > hashValues;
        public void Init()
        {
            InitContainers();
            HonorShop.Values.Factory.Init();
        }
		public void InitContainers() {
            HonorShop.list.Clear();
            HonorShop.map.Clear();
        }
        public void ExcelLoad( string path, string language, string languageType  )
        {
            HonorShop.ExcelLoad( path, language, languageType );
        }
        public void ExcelLoad(string path, string language)
        {
        }
        public void ReadString( Stream stream )
        {
            StreamReader file = new StreamReader( stream );
            Dictionary< string, string > map = new Dictionary< string, string >();
            string buf = string.Empty;
            while ( ( buf = file.ReadLine() ) != null ) {
                string[] tokens = buf.Split( new char[]{ '=' } );
                // Lines without '=' are ignored. The value is everything after the first '=', the
                // key is lowercased, and a literal backslash n in the value becomes a newline.
                if ( tokens.Length >= 2 && !map.ContainsKey( tokens[0] ) ) {
                    map[ tokens[0].ToLower() ] = buf.Substring( (buf.IndexOf('=')+1) ).Replace( "\\n", "\n" );
                }
            }
            HonorShop.ReadString( map );
        }
		/// <summary>
		/// The flag stays true while length and every byte match. Only a false flag or a missing
		/// target causes the copy, so unchanged output leaves the target as it was.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName ) {
			if ( File.Exists(fileName) ) {
				bool isDifferenceFile = true;
				BinaryReader reader1 = new BinaryReader( File.OpenRead( fileName ));
				BinaryReader reader2 = new BinaryReader( File.OpenRead( tempFileName ));
				if ( reader1.BaseStream.Length != reader2.BaseStream.Length ) {
					isDifferenceFile = false;
				}
				while( isDifferenceFile && reader1.BaseStream.Length > reader1.BaseStream.Position ) {
					if ( reader1.ReadByte() != reader2.ReadByte() ) {
						isDifferenceFile = false;
						break;
					}
				}
	 			// Both readers are closed before File.Copy overwrites fileName.
	 			reader1.BaseStream.Close();
	 			reader2.BaseStream.Close();
				if ( !isDifferenceFile ) {
					File.Copy( tempFileName, fileName, true );
				}
			}else {
					File.Copy( tempFileName, fileName, true );
			}
		}
        public void WriteFile( string path )
        {
			string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream( tempFileName, FileMode.Create );
            HonorShop.WriteFile( stream );
            stream.Close();
			// Appending "/" keeps the full path as the directory, so out/data and out/data/ both
			// give WD_HonorShop.bytes inside out/data.
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/") + "/WD_HonorShop.bytes" );
		}
        public string GetFileName()
        {
            return "WD_HonorShop";
        }
		
        public void ReadStream( Stream stream )
        {
            Init();
            byte[] bytes = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
            buffer.Init();
            int bytes_read = 1;
            // bytes_read starts at 1 to enter the loop, and the loop stops once a Read returns 0.
            while( bytes_read > 0 ) {
                try
                {
                    bytes_read = stream.Read( bytes, 0, bytes.GetLength( 0 ) );
                    buffer.addBuffer( bytes, bytes_read );
                    while ( buffer.readPacket( ref packet ) ) {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
                        // A null protocol ends draining for this chunk; later chunks are still
                        // read.
                        if ( protocol == null ) break;
                        switch( protocol.repository_id() ) {
                    case "TBL.WD_HonorShop.HonorShop":
                        HonorShop.Add( (HonorShop.Values)protocol );
                        break;
                        }
                    }
                }catch(Exception e) {
                    // Logged and rethrown, so a bad packet stream ends the load.
                    Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            stream.Close();
        }
}

}
