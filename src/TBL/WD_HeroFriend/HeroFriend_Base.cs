/*
 * Loads the HeroFriend_Base sheet into records of five integers and one string (TypeClass). It
 * stores them in a shared list and in a map keyed by HeroFriendIndex, and moves them between the
 * spreadsheet, a packet file named WD_HeroFriend.bytes, and a packet stream. Loader is the entry
 * point. Init clears both containers and registers the record factory, and ExcelLoad forwards to
 * HeroFriend_Base.ExcelLoad. WriteFile serializes to a temporary file and replaces the target only
 * when the bytes differ. ReadStream calls Init itself and then rebuilds the containers from
 * packets, so the factory is registered before any packet becomes a record.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_HeroFriend {
public class Loader : ReaL.ILoader
{
		static Dictionary< string, int > hashValues;
        /// <summary>
        /// Clearing first means a second load replaces the records of an earlier one instead of
        /// adding to them. Factory.Init registers only once however often this runs.
        /// </summary>
        public void Init()
        {
            InitContainers();
            HeroFriend_Base.Values.Factory.Init();
        }
		public void InitContainers() {
            HeroFriend_Base.list.Clear();
            HeroFriend_Base.map.Clear();
        }
        public void ExcelLoad( string path, string language, string languageType  )
        {
            HeroFriend_Base.ExcelLoad( path, language, languageType );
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
                // A line without '=' yields one token and is ignored. The value is everything
                // after the first '=', so the line a=b=c stores b=c under key a.
                string[] tokens = buf.Split( new char[]{ '=' } );
                if ( tokens.Length >= 2 && !map.ContainsKey( tokens[0] ) ) {
                    // Keys are stored lowercased. In the value, the two characters backslash and n
                    // become a real newline.
                    map[ tokens[0].ToLower() ] = buf.Substring( (buf.IndexOf('=')+1) ).Replace( "\\n", "\n" );
                }
            }
            HeroFriend_Base.ReadString( map );
        }
		/// <summary>
		/// isDifferenceFile stays true while the files match and turns false at the first
		/// difference in length or byte. The temporary file is copied over the target only when the
		/// flag is false or the target is missing, so an unchanged target is left untouched.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName ) {
			if ( File.Exists(fileName) ) {
				bool isDifferenceFile = true;
				BinaryReader reader1 = new BinaryReader( File.OpenRead( fileName ));
				BinaryReader reader2 = new BinaryReader( File.OpenRead( tempFileName ));
				if ( reader1.BaseStream.Length != reader2.BaseStream.Length ) {
					isDifferenceFile = false;
				}
				// The loop runs only when both lengths are equal, so reading one byte from reader2
				// for each byte of reader1 stays within reader2's end.
				while( isDifferenceFile && reader1.BaseStream.Length > reader1.BaseStream.Position ) {
					if ( reader1.ReadByte() != reader2.ReadByte() ) {
						isDifferenceFile = false;
						break;
					}
				}
	 			// Both streams are closed before File.Copy, which overwrites fileName and needs
	 			// that file released.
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
            HeroFriend_Base.WriteFile( stream );
            // The stream is closed before the comparison, so every written byte is in the
            // temporary file when it is reopened for reading.
            stream.Close();
			// Appending "/" makes GetDirectoryName return the path itself. A directory given as
			// out/data or as out/data/ therefore both lead to WD_HeroFriend.bytes inside out/data.
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/") + "/WD_HeroFriend.bytes" );
		}
        public string GetFileName()
        {
            return "WD_HeroFriend";
        }
		
        public void ReadStream( Stream stream )
        {
            Init();
            byte[] bytes = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
            buffer.Init();
            // bytes_read starts at 1 only so the loop is entered. The loop ends after a Read
            // returns 0 at the end of the stream.
            int bytes_read = 1;
            while( bytes_read > 0 ) {
                try
                {
                    bytes_read = stream.Read( bytes, 0, bytes.GetLength( 0 ) );
                    // The buffer keeps bytes across reads of up to 1024 bytes. The inner loop
                    // takes out every packet readPacket can deliver from what is buffered so far.
                    buffer.addBuffer( bytes, bytes_read );
                    while ( buffer.readPacket( ref packet ) ) {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
                        // A packet the broker turns into no protocol stops draining for this
                        // chunk, and reading goes on with the next chunk.
                        if ( protocol == null ) break;
                        // Only protocols with this repository id are added; any other type is read
                        // and dropped.
                        switch( protocol.repository_id() ) {
                    case "TBL.WD_HeroFriend.HeroFriend_Base":
                        HeroFriend_Base.Add( (HeroFriend_Base.Values)protocol );
                        break;
                        }
                    }
                }catch(Exception e) {
                    // The error is printed to the console and rethrown, so a failed read ends the
                    // load and the stream is not closed here.
                    Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            stream.Close();
        }
}
}       
namespace TBL.WD_HeroFriend {
public class HeroFriend_Base
{
    /// <summary>
    /// Records in load order; WriteFile emits them in this order.
    /// </summary>
    public static List< Values > list = new List<Values>();
    public static Dictionary< int, Values > map = new Dictionary<int, Values>();
    
    static public void Add( Values item ) {
        list.Add( item );
        // A repeated HeroFriendIndex replaces the map entry, while the list keeps every record.
        map[ item.HeroFriendIndex ] = item;
    }

    static public void ExcelLoad( string path, string language, string languageType )
    {
		int row=0, col=0;

        ExcelImporter importer = new ExcelImporter();
        try
        {
            importer.Open(path);
            String[,] table_data;
            Values item;

            table_data = importer.GetSheet("HeroFriend_Base", language);
            list.Clear();
            // Reading starts at row index 4. EOF in any case, or an empty first cell, stops the
            // load, and a first cell starting with # skips the row.
            for ( row = 4; row < table_data.GetLength(0); row++ ) {
				if( table_data[row,0].ToUpper() == "EOF"  ||  table_data[row,0].Length==0 ) break;
				if( table_data[row,0][0]=='#' ) continue;
				item = new Values();
                item.HeroFriendIndex = System.Convert.ToInt32(table_data[row, 0]); col++;
                item.HeroIndex = System.Convert.ToInt32(table_data[row, 2]); col++;
                // TypeClass is the cell text taken as it is. The other five fields must parse as
                // integers, from columns 0 and 2 to 6, with column 1 never read.
                item.TypeClass = System.Convert.ToString(table_data[row, 3]); col++;
                item.HeroLevel = System.Convert.ToInt32(table_data[row, 4]); col++;
                item.HeroGrade = System.Convert.ToInt32(table_data[row, 5]); col++;
                item.HeroFriendName_Index = System.Convert.ToInt32(table_data[row, 6]); col++;
                 
                 // A HeroFriendIndex already loaded throws, and the catch below wraps the error
                 // with the row position.
                 foreach ( Values compare_item in list ) {
                      if ( compare_item.HeroFriendIndex == item.HeroFriendIndex ) throw new Exception( "HeroFriend_Base.HeroFriendIndex:" + compare_item.HeroFriendIndex + ") Duplicated!!");
                 }
				
                Add( item );
            }
            
        }
        catch( Exception e )
        {
            // row+1 gives the sheet's row number, so index 4 is reported as row 5, and col+65 maps
            // the counter to a letter starting at A.
            throw new Exception( " convert failure : excel(WD_HeroFriend).sheet(HeroFriend_Base) row:" + (row+1) + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString() );
        }
        importer.Dispose();
    }

    static public void ReadString( Dictionary< string, string > map ) {
    }

    static public void WriteFile( Stream stream ) {
        ReaL.Packet packet = new ReaL.Packet();
        foreach ( Values item in list ) {
            packet.clear();
            item.WritePacket( packet );
            packet.setValidPacket( true );
            stream.Write( packet.getPacketBuffer(), 0, packet.getPacketSize() );
        }
    }

    [Serializable]
    public class Values : ReaL.Protocol
    {
        public Values() {}

           public int HeroFriendIndex;
           public int HeroIndex;
           /// <summary>
           /// Starts as an empty string, so a new record holds no null TypeClass.
           /// </summary>
           public string TypeClass = string.Empty;
           public int HeroLevel;
           public int HeroGrade;
           public int HeroFriendName_Index;
        public override ReaL.Protocol Create() { return new Values(); }
        public override string repository_id() { return "TBL.WD_HeroFriend.HeroFriend_Base"; }
        public override void Init() { Init(this); }
        static public void Init( Values self ) {
               self.HeroFriendIndex = 0;
               self.HeroIndex = 0;
               self.TypeClass = string.Empty;
               self.HeroLevel = 0;
               self.HeroGrade = 0;
               self.HeroFriendName_Index = 0;
        }
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        public void CopyFrom(Values arg) {
           HeroFriendIndex = arg.HeroFriendIndex;
           HeroIndex = arg.HeroIndex;
           TypeClass = arg.TypeClass;
           HeroLevel = arg.HeroLevel;
           HeroGrade = arg.HeroGrade;
           HeroFriendName_Index = arg.HeroFriendName_Index;
        }
        public bool Compare(Values arg) {
            bool result = true;
            result &= (HeroFriendIndex==arg.HeroFriendIndex );
            result &= (HeroIndex==arg.HeroIndex );
            // String == compares contents, so two records with equal TypeClass text match even
            // when they hold different string objects.
            result &= (TypeClass==arg.TypeClass);
            result &= (HeroLevel==arg.HeroLevel );
            result &= (HeroGrade==arg.HeroGrade );
            result &= (HeroFriendName_Index==arg.HeroFriendName_Index );
            return result;
        }
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
            Write( packet, this);
        }
        public override void ReadPacket(ReaL.Packet packet) {
            Values arg = this;
            Read( packet, ref arg);
        }
        /// <summary>
        /// Field order and types here are the wire layout. Read must follow the same sequence, with
        /// TypeClass third.
        /// </summary>
        static public void Write( ReaL.Packet packet, Values arg ) {
           ReaL.Protocol.Write( packet, arg.HeroFriendIndex );
           ReaL.Protocol.Write( packet, arg.HeroIndex );
           ReaL.Protocol.Write( packet, arg.TypeClass );
           ReaL.Protocol.Write( packet, arg.HeroLevel );
           ReaL.Protocol.Write( packet, arg.HeroGrade );
           ReaL.Protocol.Write( packet, arg.HeroFriendName_Index );
        }
        static public void Read( ReaL.Packet packet, ref Values arg ) {
           ReaL.Protocol.Read( packet, ref arg.HeroFriendIndex );
           ReaL.Protocol.Read( packet, ref arg.HeroIndex );
           ReaL.Protocol.Read( packet, ref arg.TypeClass );
           ReaL.Protocol.Read( packet, ref arg.HeroLevel );
           ReaL.Protocol.Read( packet, ref arg.HeroGrade );
           ReaL.Protocol.Read( packet, ref arg.HeroFriendName_Index );
        }

        public class Factory : ReaL.ProtocolFactory
        {
            static public Factory selfInstance = null;
            static public void Init() {
                if ( selfInstance != null ) return;
                // Registered once under WD_HeroFriend with the number 0. Until this runs,
                // factoryObject returns null.
                selfInstance = (Factory)(ReaL.ProtocolBroker.registProtocolFactory( "WD_HeroFriend", 0, new Factory() ));
            }
            static public Factory Instance() {
                return selfInstance;
            }
            public override string repository_id() { return "TBL.WD_HeroFriend.HeroFriend_Base"; }
            public override ReaL.Protocol Create() {
                return new Values();
            }
        }
    }
}       
}
