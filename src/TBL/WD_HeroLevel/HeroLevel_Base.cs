/*
 * Loads the HeroLevel_Base sheet into records of seven integers and two shorts (Class and Level).
 * It keeps them in a shared list and in a map keyed by HeroLevelIndex, and moves them between the
 * spreadsheet, a packet file named WD_HeroLevel.bytes, and a packet stream. Loader's Init clears
 * the containers and registers the factory that the broker uses to build records from packets.
 * WriteFile writes every record to a temporary file and copies it over the target only when the
 * contents changed. ReadStream starts with Init, so the containers are emptied and the factory
 * exists before the first packet is decoded.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_HeroLevel {
public class Loader : ReaL.ILoader
{
		static Dictionary< string, int > hashValues;
        /// <summary>
        /// ReadStream relies on this call. Without the factory registration, createProtocol has
        /// nothing registered under this repository id to build records from.
        /// </summary>
        public void Init()
        {
            InitContainers();
            HeroLevel_Base.Values.Factory.Init();
        }
		public void InitContainers() {
            HeroLevel_Base.list.Clear();
            HeroLevel_Base.map.Clear();
        }
        public void ExcelLoad( string path, string language, string languageType  )
        {
            HeroLevel_Base.ExcelLoad( path, language, languageType );
        }
        public void ExcelLoad(string path, string language)
        {
        }
        /// <summary>
        /// Builds a lowercased key to value map from key=value lines and passes it to
        /// HeroLevel_Base.ReadString.
        /// </summary>
        public void ReadString( Stream stream )
        {
            StreamReader file = new StreamReader( stream );
            Dictionary< string, string > map = new Dictionary< string, string >();
            string buf = string.Empty;
            while ( ( buf = file.ReadLine() ) != null ) {
                string[] tokens = buf.Split( new char[]{ '=' } );
                // At least two tokens means the line holds an '='. The value keeps any later '='
                // because it is cut at the first one, so x=1=2 stores 1=2.
                if ( tokens.Length >= 2 && !map.ContainsKey( tokens[0] ) ) {
                    // The two-character sequence backslash n in a value becomes a newline.
                    map[ tokens[0].ToLower() ] = buf.Substring( (buf.IndexOf('=')+1) ).Replace( "\\n", "\n" );
                }
            }
            HeroLevel_Base.ReadString( map );
        }
		/// <summary>
		/// The flag starts true and becomes false on a length mismatch or the first unequal byte. A
		/// false flag or a missing target triggers the copy, so identical output never rewrites the
		/// target file.
		/// </summary>
		public void CheckReplaceFile( string tempFileName, string fileName ) {
			if ( File.Exists(fileName) ) {
				bool isDifferenceFile = true;
				BinaryReader reader1 = new BinaryReader( File.OpenRead( fileName ));
				BinaryReader reader2 = new BinaryReader( File.OpenRead( tempFileName ));
				if ( reader1.BaseStream.Length != reader2.BaseStream.Length ) {
					isDifferenceFile = false;
				}
				// Lengths are equal whenever this loop runs, so reader2 has a byte for every byte
				// read from reader1.
				while( isDifferenceFile && reader1.BaseStream.Length > reader1.BaseStream.Position ) {
					if ( reader1.ReadByte() != reader2.ReadByte() ) {
						isDifferenceFile = false;
						break;
					}
				}
	 			// Closed before the copy, since File.Copy with overwrite set has to replace
	 			// fileName.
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
            HeroLevel_Base.WriteFile( stream );
            // Closing flushes the data, so the comparison sees the full temporary file.
            stream.Close();
			// The added "/" makes GetDirectoryName keep the whole path, so out/data and out/data/
			// both place WD_HeroLevel.bytes inside out/data.
			CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/") + "/WD_HeroLevel.bytes" );
		}
        public string GetFileName()
        {
            return "WD_HeroLevel";
        }
		
        public void ReadStream( Stream stream )
        {
            Init();
            byte[] bytes = new byte[1024];
            ReaL.Packet packet = new ReaL.Packet();
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
            buffer.Init();
            // Set to 1 only to enter the loop. A Read returning 0 at the end of the stream ends
            // it.
            int bytes_read = 1;
            while( bytes_read > 0 ) {
                try
                {
                    bytes_read = stream.Read( bytes, 0, bytes.GetLength( 0 ) );
                    // Bytes are kept between reads of up to 1024 bytes. The inner loop pulls out
                    // every packet readPacket finds in the buffer so far.
                    buffer.addBuffer( bytes, bytes_read );
                    while ( buffer.readPacket( ref packet ) ) {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
                        // A null protocol stops draining for this chunk only; the outer loop keeps
                        // reading.
                        if ( protocol == null ) break;
                        switch( protocol.repository_id() ) {
                    // Packets with any other repository id are decoded but not stored.
                    case "TBL.WD_HeroLevel.HeroLevel_Base":
                        HeroLevel_Base.Add( (HeroLevel_Base.Values)protocol );
                        break;
                        }
                    }
                }catch(Exception e) {
                    // Printed and rethrown; the stream is closed only when reading ends normally.
                    Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            stream.Close();
        }
}
}       
namespace TBL.WD_HeroLevel {
public class HeroLevel_Base
{
    /// <summary>
    /// Load order, which is also the order WriteFile writes.
    /// </summary>
    public static List< Values > list = new List<Values>();
    public static Dictionary< int, Values > map = new Dictionary<int, Values>();
    
    static public void Add( Values item ) {
        list.Add( item );
        // A repeated HeroLevelIndex overwrites the map entry, while the list holds both records.
        map[ item.HeroLevelIndex ] = item;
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

            table_data = importer.GetSheet("HeroLevel_Base", language);
            list.Clear();
            // Data rows begin at index 4. EOF in any case or an empty first cell ends the table,
            // and a leading # skips one row.
            for ( row = 4; row < table_data.GetLength(0); row++ ) {
				if( table_data[row,0].ToUpper() == "EOF"  ||  table_data[row,0].Length==0 ) break;
				if( table_data[row,0][0]=='#' ) continue;
				item = new Values();
                item.HeroLevelIndex = System.Convert.ToInt32(table_data[row, 0]); col++;
                // Class and Level go through Convert.ToInt16, so a value outside -32768 to 32767
                // throws OverflowException and is reported by the catch below.
                item.Class = System.Convert.ToInt16(table_data[row, 2]); col++;
                item.Level = System.Convert.ToInt16(table_data[row, 3]); col++;
                item.LowerLimit = System.Convert.ToInt32(table_data[row, 4]); col++;
                item.UpperLimit = System.Convert.ToInt32(table_data[row, 5]); col++;
                // Columns 1 and 6 are never read. Fields come from columns 0, 2 to 5 and 7 to 10.
                item.HeroDismantle = System.Convert.ToInt32(table_data[row, 7]); col++;
                item.NeedManaStone = System.Convert.ToInt32(table_data[row, 8]); col++;
                item.HeroRecovery_time = System.Convert.ToInt32(table_data[row, 9]); col++;
                item.HeroRecovery_gold = System.Convert.ToInt32(table_data[row, 10]); col++;
                 
                 // Each new key is checked against every record loaded so far. A duplicate throws,
                 // and the catch adds the row.
                 foreach ( Values compare_item in list ) {
                      if ( compare_item.HeroLevelIndex == item.HeroLevelIndex ) throw new Exception( "HeroLevel_Base.HeroLevelIndex:" + compare_item.HeroLevelIndex + ") Duplicated!!");
                 }
				
                Add( item );
            }
            
        }
        catch( Exception e )
        {
            // Reports row+1 as the sheet row number (index 4 becomes row 5) and col+65 as a letter
            // starting at A.
            throw new Exception( " convert failure : excel(WD_HeroLevel).sheet(HeroLevel_Base) row:" + (row+1) + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString() );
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

           public int HeroLevelIndex;
           /// <summary>
           /// A short. Read passes it by ref, which binds only to an overload taking exactly a
           /// short, so changing this type changes how it is read from packets.
           /// </summary>
           public short Class;
           public short Level;
           public int LowerLimit;
           public int UpperLimit;
           public int HeroDismantle;
           public int NeedManaStone;
           public int HeroRecovery_time;
           public int HeroRecovery_gold;
        public override ReaL.Protocol Create() { return new Values(); }
        public override string repository_id() { return "TBL.WD_HeroLevel.HeroLevel_Base"; }
        public override void Init() { Init(this); }
        static public void Init( Values self ) {
               self.HeroLevelIndex = 0;
               self.Class = 0;
               self.Level = 0;
               self.LowerLimit = 0;
               self.UpperLimit = 0;
               self.HeroDismantle = 0;
               self.NeedManaStone = 0;
               self.HeroRecovery_time = 0;
               self.HeroRecovery_gold = 0;
        }
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        public void CopyFrom(Values arg) {
           HeroLevelIndex = arg.HeroLevelIndex;
           Class = arg.Class;
           Level = arg.Level;
           LowerLimit = arg.LowerLimit;
           UpperLimit = arg.UpperLimit;
           HeroDismantle = arg.HeroDismantle;
           NeedManaStone = arg.NeedManaStone;
           HeroRecovery_time = arg.HeroRecovery_time;
           HeroRecovery_gold = arg.HeroRecovery_gold;
        }
        /// <summary>
        /// Non-short-circuit &amp;= checks all nine fields; the result is true only if each one
        /// matches.
        /// </summary>
        public bool Compare(Values arg) {
            bool result = true;
            result &= (HeroLevelIndex==arg.HeroLevelIndex );
            result &= (Class==arg.Class );
            result &= (Level==arg.Level );
            result &= (LowerLimit==arg.LowerLimit );
            result &= (UpperLimit==arg.UpperLimit );
            result &= (HeroDismantle==arg.HeroDismantle );
            result &= (NeedManaStone==arg.NeedManaStone );
            result &= (HeroRecovery_time==arg.HeroRecovery_time );
            result &= (HeroRecovery_gold==arg.HeroRecovery_gold );
            return result;
        }
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
            Write( packet, this);
        }
        public override void ReadPacket(ReaL.Packet packet) {
            // Values is a class, so arg refers to this object and Read fills its fields directly.
            Values arg = this;
            Read( packet, ref arg);
        }
        /// <summary>
        /// This order is the wire layout. Read below must take the same nine fields in the same
        /// order and with the same types, with Class and Level as shorts.
        /// </summary>
        static public void Write( ReaL.Packet packet, Values arg ) {
           ReaL.Protocol.Write( packet, arg.HeroLevelIndex );
           ReaL.Protocol.Write( packet, arg.Class );
           ReaL.Protocol.Write( packet, arg.Level );
           ReaL.Protocol.Write( packet, arg.LowerLimit );
           ReaL.Protocol.Write( packet, arg.UpperLimit );
           ReaL.Protocol.Write( packet, arg.HeroDismantle );
           ReaL.Protocol.Write( packet, arg.NeedManaStone );
           ReaL.Protocol.Write( packet, arg.HeroRecovery_time );
           ReaL.Protocol.Write( packet, arg.HeroRecovery_gold );
        }
        static public void Read( ReaL.Packet packet, ref Values arg ) {
           ReaL.Protocol.Read( packet, ref arg.HeroLevelIndex );
           ReaL.Protocol.Read( packet, ref arg.Class );
           ReaL.Protocol.Read( packet, ref arg.Level );
           ReaL.Protocol.Read( packet, ref arg.LowerLimit );
           ReaL.Protocol.Read( packet, ref arg.UpperLimit );
           ReaL.Protocol.Read( packet, ref arg.HeroDismantle );
           ReaL.Protocol.Read( packet, ref arg.NeedManaStone );
           ReaL.Protocol.Read( packet, ref arg.HeroRecovery_time );
           ReaL.Protocol.Read( packet, ref arg.HeroRecovery_gold );
        }

        public class Factory : ReaL.ProtocolFactory
        {
            static public Factory selfInstance = null;
            static public void Init() {
                if ( selfInstance != null ) return;
                // Registered once under WD_HeroLevel with the number 0, and the broker's returned
                // factory is kept for Instance.
                selfInstance = (Factory)(ReaL.ProtocolBroker.registProtocolFactory( "WD_HeroLevel", 0, new Factory() ));
            }
            static public Factory Instance() {
                return selfInstance;
            }
            public override string repository_id() { return "TBL.WD_HeroLevel.HeroLevel_Base"; }
            public override ReaL.Protocol Create() {
                return new Values();
            }
        }
    }
}       
}
