/*
 * Loads NPC table rows either from an Excel sheet or from a packed binary stream into the static
 * NPCInfo.list and NPCInfo.map, and writes them back out as a .bytes file. On the Excel path, each
 * sheet row is parsed into an NPCInfo.Values, a duplicate NPCNameIndex is rejected, and the row is
 * added. On the binary path, stream chunks are fed through a PacketBuffer, and each packet becomes
 * a Values object through the factory registered with ProtocolBroker. Loader.Init must run before
 * packets are decoded, because it registers that factory and empties the shared containers.
 * Writing serialises the rows in list order to a temp file, then copies it over the target only
 * when the bytes differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.WD_NPC
{
    public class Loader : ILoader
    {
        public void Init()
        {
            // Clearing first means each Init discards any rows already held in the static
            // containers.
            InitContainers();
            NPCInfo.Values.Factory.Init();
        }

        public void InitContainers()
        {
            NPCInfo.list.Clear();
            NPCInfo.map.Clear();
        }

        public void ExcelLoad( string path, string language )
        {
            NPCInfo.ExcelLoad( path, language );
        }

        public void ReadString( Stream stream )
        {
            // Each line is split at its first '='. The part before becomes a lower-cased key and
            // everything after is the value, so "Hello=a=b\n" with a literal backslash-n gives key
            // "hello" and value "a=b" ending in a real newline.
            StreamReader reader = new StreamReader( stream );
            Dictionary<string, string> strings = new Dictionary<string, string>();
            string line = string.Empty;
            while( (line = reader.ReadLine()) != null )
            {
                string[] parts = line.Split( '=' );
                // A line with no '=' gives a single part and is skipped.
                if( parts.Length >= 2 && !strings.ContainsKey( parts[ 0 ] ) )
                    strings[ parts[ 0 ].ToLower() ] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
            }
            NPCInfo.ReadString( strings );
        }

        public void CheckReplaceFile( string tempFileName, string fileName )
        {
            if( !File.Exists( fileName ) )
            {
                File.Copy( tempFileName, fileName, true );
                return;
            }

            // The target is rewritten only when its content differs, so an unchanged table leaves
            // the existing file untouched.
            bool same = true;
            BinaryReader oldReader = new BinaryReader( File.OpenRead( fileName ) );
            BinaryReader newReader = new BinaryReader( File.OpenRead( tempFileName ) );
            // Differing lengths decide the result without reading any bytes. With equal lengths,
            // the loop below can read both streams in step up to the old file's end.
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

            if( !same )
                File.Copy( tempFileName, fileName, true );
        }

        public void WriteFile( string path )
        {
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream( tempFileName, FileMode.Create );
            NPCInfo.WriteFile( stream );
            stream.Close();
            // Appending "/" makes GetDirectoryName return the path itself: "out" becomes "out/",
            // then "out", and the file lands at "out/WD_NPC.bytes".
            CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/" ) + "/WD_NPC.bytes" );
        }

        public string GetFileName()
        {
            return "WD_NPC";
        }

        public void ReadStream( Stream stream )
        {
            // Init must come first, because it registers the NPCInfo factory that createProtocol
            // relies on.
            Init();
            byte[] buffer = new byte[ 1024 ];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();
            // Starting at 1 lets the loop run at least once; it ends after a Read returns 0 at end
            // of stream.
            int read = 1;
            while( read > 0 )
            {
                try
                {
                    read = stream.Read( buffer, 0, buffer.Length );
                    packetBuffer.addBuffer( buffer, read );
                    // readPacket is called until it reports no further packet, so every packet
                    // completed by this chunk is handled before the next Read.
                    while( packetBuffer.readPacket( ref packet ) )
                    {
                        Protocol protocol = ProtocolBroker.createProtocol( packet );
                        // A null protocol stops decoding for this chunk only; the outer loop still
                        // reads the next chunk.
                        if( protocol == null )
                            break;

                        // Packets with any other repository id are ignored.
                        switch( protocol.repository_id() )
                        {
                            case "TBL.WD_NPC.NPCInfo":
                                NPCInfo.Add( (NPCInfo.Values)protocol );
                                break;
                        }
                    }
                }
                catch( Exception e )
                {
                    // The error is logged to the console and rethrown, so a failed read ends the
                    // load.
                    Console.WriteLine( e.ToString() );
                    throw e;
                }
            }
            stream.Close();
        }
    }

    public class NPCInfo
    {
        /// <summary>
        /// Rows in load order; WriteFile emits them in this order.
        /// </summary>
        public static List<NPCInfo.Values> list = new List<NPCInfo.Values>();
        /// <summary>
        /// Lookup by NPCNameIndex, filled alongside list by Add.
        /// </summary>
        public static Dictionary<System.Int32, NPCInfo.Values> map = new Dictionary<System.Int32, NPCInfo.Values>();
        
        public static void Add(NPCInfo.Values item)
        {
            list.Add( item );
            // The indexer overwrites, so a repeated key keeps the last row in map while list holds
            // both. Only ExcelLoad checks for duplicates.
            map[ item.NPCNameIndex ] = item;
        }
        
        public static void ExcelLoad( string path, string language )
        {
            // row and col are declared outside the try so the catch can report where conversion
            // stopped.
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("NPCInfo", language);
                
                list.Clear();
                // Data starts at zero-based row 4, the fifth sheet row. The error message adds 1
                // to give a 1-based row.
                for (row = 4; row < sheet.GetLength(0); row++)
                {
                    NPCInfo.Values element = new NPCInfo.Values();
                    
                    // An empty first cell, or "EOF" in any letter case, ends the table; no later
                    // row is read.
                    if( sheet[ row, 0  ].ToUpper() == "EOF" || sheet[ row, 0  ].Length == 0 ) 
                        break;
                    
                    // Rows whose first cell begins with '#' are skipped without being added.
                    if( sheet[ row, 0 ][ 0 ] == '#' ) 
                        continue;
                    
                    {
                    //NPC_Index
                    element.NPCNameIndex  = System.Convert.ToInt32(sheet[row,0]);
                    // The cells read are at indexes 0, 2, 3 and 4; column 1 is not read. col
                    // counts converted fields and becomes a letter in the error message by adding
                    // 65, so 0 gives 'A' and 2 gives 'C'.
                    col++;}
                    
                    {
                    //PortrateAtlasName
                    element.PortrateAtlasName  = System.Convert.ToString(sheet[row,2]);
                    col++;}
                    
                    {
                    //IllustAtlasName
                    element.IllustAtlasName  = System.Convert.ToString(sheet[row,3]);
                    col++;}
                    
                    {
                    //NameIndexPointer
                    element.NameIndex  = System.Convert.ToInt32(sheet[row,4]);
                    col++;}
                    
                    //중복검사
                    foreach( NPCInfo.Values old in list )
                    {
                        // The duplicate check scans every earlier row. Its exception is wrapped by
                        // the catch below together with the row number.
                        if( old.NPCNameIndex == element.NPCNameIndex) throw new Exception("NPCInfo.NPCNameIndex:" + old.NPCNameIndex +") Duplicated!!");
                    }
                    Add(element);
                }
            }
            catch( Exception e )
            {
                // Any failure, including a FormatException from Convert.ToInt32 on non-numeric
                // text, is rethrown with the excel and sheet names, the 1-based row and a letter
                // from col.
                throw new Exception( " convert failure : excel(WD_NPC).sheet(NPCInfo) row:" + (row + 1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
        
            excel.Dispose();
        }
        
        public static void ReadString(Dictionary<string, string> map)
        {
        }
        
        /// <summary>
        /// One Packet is reused for every row and cleared before each, so no bytes from the
        /// previous row remain in it.
        /// </summary>
        public static void WriteFile(Stream stream)
        {
            Packet packet = new Packet();
            foreach( NPCInfo.Values iter in list )
            {
                packet.clear();
                iter.WritePacket( packet );
                packet.setValidPacket( true );
                stream.Write( packet.getPacketBuffer(), 0, (int)packet.getPacketSize() );
            }
        }
        /// <summary>
        /// One NPC table row. As a Protocol, it can be created by the registered factory and
        /// written to or read from a Packet.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {

/// Auto Generated Code Start{{{

            public override Protocol Create()
            {
                return new NPCInfo.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_NPC.NPCInfo";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(NPCInfo.Values self)
            {
                // NPC 번호
                self.NPCNameIndex = 0;
                // 초상화 이미지 아틀라스 파일 경로
                self.PortrateAtlasName = string.Empty;
                // 일러스트 이미지 아틀라스 파일 경로
                self.IllustAtlasName = string.Empty;
                // NPC 이름 텍스트 키
                self.NameIndex = 0;
            }

            /// <summary>
            /// NPCNameIndex is the key used by map and by the duplicate check in ExcelLoad.
            /// </summary>
            public System.Int32 NPCNameIndex;
            public System.String PortrateAtlasName = string.Empty;
            public System.String IllustAtlasName = string.Empty;
            public System.Int32 NameIndex;

            public override ProtocolFactory factoryObject() 
            { 
                return Factory.Instance(); 
            }
            public class Factory : ProtocolFactory
            {
                public static Factory selfInstance = null;
                
                public static void Init()
                {
                    // Registration happens once; later calls, such as those from each Loader.Init,
                    // return early.
                    if( selfInstance != null )
                        return;

                    // Registers under "WD_NPC" with 0 and keeps the returned factory. Instance
                    // returns null until this has run.
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_NPC", 0, new Factory());
                }
                
                public static Factory Instance()
                {               
                    return selfInstance;
                }
                    
                public override string repository_id()
                {
                    return "TBL.WD_NPC.NPCInfo";
                }
                    
                public override Protocol Create()
                {
                    return new NPCInfo.Values();
                }    
            }
                
            public void CopyFrom( NPCInfo.Values arg )
            {
                NPCNameIndex = arg.NPCNameIndex;
                PortrateAtlasName = arg.PortrateAtlasName;
                IllustAtlasName = arg.IllustAtlasName;
                NameIndex = arg.NameIndex;
            }
            
            public bool Compare( NPCInfo.Values arg )
            {
                // &= is used rather than &&, so every field is compared. Strings are compared by
                // value.
                bool result = true;
                result &= (NPCNameIndex == arg.NPCNameIndex);
                result &= (PortrateAtlasName == arg.PortrateAtlasName);
                result &= (IllustAtlasName == arg.IllustAtlasName);
                result &= (NameIndex == arg.NameIndex);
                
                return result;
            }

            public override void WritePacket( Packet packet )
            {
                // The base Protocol data is written first, then the four fields through the static
                // Write.
                Protocol.Write( packet, (Protocol)this );
                Write(packet, this);
            }
            
            public override void ReadPacket( Packet packet )
            {
                // p is a second reference to this object, so Read fills this instance's fields in
                // place.
                NPCInfo.Values p = this;
                Read(packet, ref p);
            }
            
            public static void Write( Packet packet, NPCInfo.Values arg )
            {
                // The field order here must match Read below; each value is read back in the order
                // it was written.
                Write( packet, arg.NPCNameIndex );
                Write( packet, arg.PortrateAtlasName );
                Write( packet, arg.IllustAtlasName );
                Write( packet, arg.NameIndex );
            }
            
            public static void Read(  Packet packet, ref NPCInfo.Values arg)
            {
                Read( packet, ref arg.NPCNameIndex );
                Read( packet, ref arg.PortrateAtlasName );
                Read( packet, ref arg.IllustAtlasName );
                Read( packet, ref arg.NameIndex );
            }

/// }}}Auto Generated Code End
        }
    }
}
