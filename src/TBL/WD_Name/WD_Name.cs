/*
 * Loads a two-column text table, an integer Index and a KOR string, from an Excel sheet or from a
 * packed binary stream into the static Base.list and Base.map. It can also write that table back
 * out as WD_Name.bytes. On the Excel path, rows are read until an empty or EOF cell, and a
 * duplicate Index is rejected. On the binary path, packets are decoded through the factory that
 * Loader.Init registers with ProtocolBroker, so Init has to precede decoding. Writing goes to a
 * temp file that replaces the target only when its bytes differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.WD_Name
{
    public class Loader : ILoader
    {
        /// <summary>
        /// Like the other loaders, Init clears Base.list and Base.map, so a second ReadStream
        /// replaces the rows already loaded.
        /// </summary>
        public void Init()
        {
            // Registration is done before clearing, so the factory is ready for ReadStream.
            Base.Values.Factory.Init();
            Base.list.Clear();
            Base.map.Clear();
        }

        public void ExcelLoad( string path, string language )
        {
            Base.ExcelLoad( path, language );
        }

        public void ReadString( Stream stream )
        {
            // Every line is split at its first '='. The lower-cased text before it is the key and
            // the full remainder is the value, so "Title=A=B" gives key "title" and value "A=B". A
            // literal backslash-n becomes a newline.
            StreamReader reader = new StreamReader( stream );
            Dictionary<string, string> strings = new Dictionary<string, string>();
            string line = string.Empty;
            while( (line = reader.ReadLine()) != null )
            {
                string[] parts = line.Split( '=' );
                // Lines without '=' produce one part and are skipped.
                if( parts.Length >= 2 && !strings.ContainsKey( parts[ 0 ] ) )
                    strings[ parts[ 0 ].ToLower() ] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
            }
            Base.ReadString( strings );
        }

        public void CheckReplaceFile( string tempFileName, string fileName )
        {
            // With no existing target, the temp file is copied in as is.
            if( !File.Exists( fileName ) )
            {
                File.Copy( tempFileName, fileName, true );
                return;
            }

            bool same = true;
            BinaryReader oldReader = new BinaryReader( File.OpenRead( fileName ) );
            BinaryReader newReader = new BinaryReader( File.OpenRead( tempFileName ) );
            // Unequal lengths mark the files as different without a byte scan. Otherwise the loop
            // compares bytes up to the old file's length.
            if( oldReader.BaseStream.Length != newReader.BaseStream.Length )
                same = false;

            while( same && oldReader.BaseStream.Position < oldReader.BaseStream.Length )
            {
                if( oldReader.ReadByte() != newReader.ReadByte() )
                {
                    same = false;
                    break;
                }
            }
            oldReader.BaseStream.Close();
            newReader.BaseStream.Close();

            // Copying only on a difference leaves an identical existing file untouched.
            if( !same )
                File.Copy( tempFileName, fileName, true );
        }

        public void WriteFile( string path )
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream( tempFileName, FileMode.Create );
            Base.WriteFile( stream );
            stream.Close();
            // The trailing "/" makes GetDirectoryName return the path itself, so "bin" becomes
            // "bin/WD_Name.bytes".
            CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/" ) + "/WD_Name.bytes" );
        }

        public string GetFileName()
        {
            return "WD_Name";
        }

        public void ReadStream( Stream stream )
        {
            // Registers the factory and clears the containers.
            Init();
            byte[] buffer = new byte[ 1024 ];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();
            // Set to 1 so the loop runs once; it stops after Read returns 0.
            int read = 1;
            while( read > 0 )
            {
                try
                {
                    read = stream.Read( buffer, 0, buffer.Length );
                    packetBuffer.addBuffer( buffer, read );
                    // All packets available after this chunk are decoded before reading again.
                    while( packetBuffer.readPacket( ref packet ) )
                    {
                        Protocol protocol = ProtocolBroker.createProtocol( packet );
                        // A null protocol stops this chunk's decoding; the next chunk is still
                        // read.
                        if( protocol == null )
                            break;

                        switch( protocol.repository_id() )
                        {
                            // Only Base rows are kept; other repository ids are ignored.
                            case "TBL.WD_Name.Base":
                                Base.Add( (Base.Values)protocol );
                                break;
                        }
                    }
                }
                catch( Exception e )
                {
                    // The exception is printed and rethrown, ending the load.
                    Console.WriteLine( e.ToString() );
                    throw e;
                }
            }
            stream.Close();
        }
    }

    public class Base
    {
        /// <summary>
        /// Rows in insertion order; WriteFile writes them in this order.
        /// </summary>
        public static List<Base.Values> list = new List<Base.Values>();
        /// <summary>
        /// Index lookup, filled by Add; on a repeated Index, the later row replaces the earlier one
        /// here.
        /// </summary>
        public static Dictionary<System.Int32, Base.Values> map = new Dictionary<System.Int32, Base.Values>();
        
        public static void Add(Base.Values item)
        {
            list.Add( item );
            map[ item.Index ] = item;
        }
        
        public static void ExcelLoad( string path, string language )
        {
            // Kept outside the try so the catch can report row and col.
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("Base", language);
                
                list.Clear();
                // Data starts at zero-based row 3, the fourth sheet row. Unlike the NPC tables,
                // this loop has no '#' skip, so every row up to an empty or EOF cell is converted.
                for (row = 3; row < sheet.GetLength(0); row++)
                {
                    Base.Values element = new Base.Values();
                    
                    // An empty first cell, or "EOF" in any case, ends the table.
                    if( sheet[ row, 0  ].ToUpper() == "EOF" || sheet[ row, 0  ].Length == 0 ) 
                        break;
                    
                    {
                    //Index
                    element.Index  = System.Convert.ToInt32(sheet[row,0]);
                    // Index comes from column 0 and KOR from column 1. col counts converted fields
                    // and is turned into a letter by adding 65.
                    col++;}
                    
                    {
                    //Kor
                    element.KOR  = System.Convert.ToString(sheet[row,1]);
                    col++;}
                    
                    //중복검사
                    foreach( Base.Values old in list )
                    {
                        // Each row's Index is compared with every earlier row; a match throws, and
                        // the catch adds the row number.
                        if( old.Index == element.Index) throw new Exception("Base.Index:" + old.Index +") Duplicated!!");
                    }
                    Add(element);
                }
            }
            catch( Exception e )
            {
                // Wraps any failure with the sheet name, the 1-based row and the letter from col.
                // A non-numeric Index cell fails here with a FormatException from Convert.ToInt32.
                throw new Exception( " convert failure : excel(WD_Name).sheet(Base) row:" + (row + 1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
        
            excel.Dispose();
        }
        
        public static void ReadString(Dictionary<string, string> map)
        {
        }
        
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach( Base.Values iter in list )
            {
                // The shared Packet is cleared so each row is written without leftover bytes.
                packet.clear();
                iter.WritePacket( packet );
                packet.setValidPacket( true );
                stream.Write( packet.getPacketBuffer(), 0, (int)packet.getPacketSize() );
            }
        }
        /// <summary>
        /// One Index and KOR row, created by the registered factory when packets are decoded.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {

/// Auto Generated Code Start{{{

            public override Protocol Create()
            {
                return new Base.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_Name.Base";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(Base.Values self)
            {
                // 인덱스
                self.Index = 0;
                // 한글
                self.KOR = string.Empty;
            }

            /// <summary>
            /// Index is the key for map and for the duplicate check in ExcelLoad.
            /// </summary>
            public System.Int32 Index;
            public System.String KOR = string.Empty;

            public override ProtocolFactory factoryObject() 
            { 
                return Factory.Instance(); 
            }
            public class Factory : ProtocolFactory
            {
                public static Factory selfInstance = null;
                
                public static void Init()
                {
                    // Repeated calls return early, so only the first registers.
                    if( selfInstance != null )
                        return;

                    // Registers under "WD_Name" with 0. Instance returns null until this has run.
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Name", 0, new Factory());
                }
                
                public static Factory Instance()
                {               
                    return selfInstance;
                }
                    
                public override string repository_id()
                {
                    return "TBL.WD_Name.Base";
                }
                    
                public override Protocol Create()
                {
                    return new Base.Values();
                }    
            }
                
            public void CopyFrom( Base.Values arg )
            {
                Index = arg.Index;
                KOR = arg.KOR;
            }
            
            public bool Compare( Base.Values arg )
            {
                // Both fields are always compared; KOR is compared by string value.
                bool result = true;
                result &= (Index == arg.Index);
                result &= (KOR == arg.KOR);
                
                return result;
            }

            public override void WritePacket( Packet packet )
            {
                // The base Protocol data precedes Index and KOR.
                Protocol.Write( packet, (Protocol)this );
                Write(packet, this);
            }
            
            public override void ReadPacket( Packet packet )
            {
                // p refers to this object, so Read fills its fields in place.
                Base.Values p = this;
                Read(packet, ref p);
            }
            
            public static void Write( Packet packet, Base.Values arg )
            {
                // Read must take Index then KOR in this same order.
                Write( packet, arg.Index );
                Write( packet, arg.KOR );
            }
            
            public static void Read(  Packet packet, ref Base.Values arg)
            {
                Read( packet, ref arg.Index );
                Read( packet, ref arg.KOR );
            }

/// }}}Auto Generated Code End
        }
    }
}
