/*
 * Loads NPC shop rows from an Excel sheet or from a packed binary stream into the static
 * NPC_Shop.list and NPC_Shop.map, and writes them back out as WD_NPCShop.bytes. On the Excel path,
 * seventeen cells per row are converted into an NPC_Shop.Values, and a duplicate ShopIndex is
 * rejected. On the binary path, stream chunks are fed through a PacketBuffer, and each packet
 * becomes a Values object through the factory that Loader.Init registers with ProtocolBroker.
 * Loader.Init therefore has to run before decoding, and it also empties the shared containers.
 * Output goes to a temp file first and replaces the target only when the bytes differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
namespace TBL.WD_NPCShop
{
    public class Loader : ILoader
    {
        public void Init()
        {
            // Containers are cleared before the factory is registered, so repeated calls drop rows
            // loaded earlier.
            InitContainers();
            NPC_Shop.Values.Factory.Init();
        }

        public void InitContainers()
        {
            NPC_Shop.list.Clear();
            NPC_Shop.map.Clear();
        }

        public void ExcelLoad( string path, string language, string languageType )
        {
            NPC_Shop.ExcelLoad( path, language, languageType );
        }

        public void ExcelLoad( string path, string language )
        {
        }

        public void ReadString( Stream stream )
        {
            // Every line is split at its first '=': the lower-cased text before it is the key, and
            // all text after it, including further '=' characters, is the value. A literal
            // backslash-n becomes a newline, so "Tip=Buy\nNow" yields key "tip" with a two-line
            // value.
            StreamReader reader = new StreamReader( stream );
            Dictionary<string, string> strings = new Dictionary<string, string>();
            string line = string.Empty;
            while( (line = reader.ReadLine()) != null )
            {
                string[] parts = line.Split( '=' );
                if( parts.Length >= 2 && !strings.ContainsKey( parts[ 0 ] ) )
                    strings[ parts[ 0 ].ToLower() ] = line.Substring( line.IndexOf( '=' ) + 1 ).Replace( "\\n", "\n" );
            }
            NPC_Shop.ReadString( strings );
        }

        public void CheckReplaceFile( string tempFileName, string fileName )
        {
            // When no target exists yet, the temp file is copied in directly.
            if( !File.Exists( fileName ) )
            {
                File.Copy( tempFileName, fileName, true );
                return;
            }

            // Comparing bytes first means an identical table never rewrites the existing file.
            bool same = true;
            BinaryReader oldReader = new BinaryReader( File.OpenRead( fileName ) );
            BinaryReader newReader = new BinaryReader( File.OpenRead( tempFileName ) );
            // A length mismatch decides the result immediately. Equal lengths let the loop read
            // both files byte by byte up to the old file's end.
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
            // The whole table is written to a temp file first so CheckReplaceFile can compare
            // complete output.
            string tempFileName = Path.GetTempFileName();
            FileStream stream = new FileStream( tempFileName, FileMode.Create );
            NPC_Shop.WriteFile( stream );
            stream.Close();
            // Adding "/" makes GetDirectoryName return the given path, so "data" becomes
            // "data/WD_NPCShop.bytes".
            CheckReplaceFile( tempFileName, Path.GetDirectoryName( path + "/" ) + "/WD_NPCShop.bytes" );
        }

        public string GetFileName()
        {
            return "WD_NPCShop";
        }

        public void ReadStream( Stream stream )
        {
            // Init must run first, because createProtocol needs the NPC_Shop factory registered.
            Init();
            byte[] buffer = new byte[ 1024 ];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();
            // Starting at 1 guarantees one pass; the loop stops after Read returns 0 at end of
            // stream.
            int read = 1;
            while( read > 0 )
            {
                try
                {
                    read = stream.Read( buffer, 0, buffer.Length );
                    packetBuffer.addBuffer( buffer, read );
                    // Every packet the buffer can return from the data so far is decoded before
                    // the next chunk is read.
                    while( packetBuffer.readPacket( ref packet ) )
                    {
                        Protocol protocol = ProtocolBroker.createProtocol( packet );
                        // A null protocol ends decoding of this chunk; reading continues with the
                        // next chunk.
                        if( protocol == null )
                            break;

                        // Only the NPC_Shop repository id is stored; any other id is ignored.
                        switch( protocol.repository_id() )
                        {
                            case "TBL.WD_NPCShop.NPC_Shop":
                                NPC_Shop.Add( (NPC_Shop.Values)protocol );
                                break;
                        }
                    }
                }
                catch( Exception e )
                {
                    // Errors are printed to the console and rethrown, ending the load.
                    Console.WriteLine( e.ToString() );
                    throw e;
                }
            }
            stream.Close();
        }
    }

    public class NPC_Shop
    {
        /// <summary>
        /// Rows in the order they were added; WriteFile writes them in this order.
        /// </summary>
        public static List<NPC_Shop.Values> list = new List<NPC_Shop.Values>();
        /// <summary>
        /// Lookup by ShopIndex, filled by Add together with list.
        /// </summary>
        public static Dictionary<System.Int32, NPC_Shop.Values> map = new Dictionary<System.Int32, NPC_Shop.Values>();
        
        public static void Add(NPC_Shop.Values item)
        {
            list.Add( item );
            // The indexer replaces an existing key, so after a repeated ShopIndex, map holds the
            // last row while list holds both.
            map[ item.ShopIndex ] = item;
        }
        
        public static void ExcelLoad( string path, string language, string languageType )
        {
            // row and col sit outside the try so the catch can name the failing position.
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheet = excel.GetSheet("NPC_Shop", language);
                
                list.Clear();
                // The first data row is zero-based row 4; the error message reports row + 1.
                for (row = 4; row < sheet.GetLength(0); row++)
                {
                    NPC_Shop.Values element = new NPC_Shop.Values();
                    
                    // An empty first cell, or "EOF" in any case, stops reading; rows after it are
                    // ignored.
                    if( sheet[ row, 0  ].ToUpper() == "EOF" || sheet[ row, 0  ].Length == 0 ) 
                        break;
                    
                    // A first cell beginning with '#' skips the row entirely.
                    if( sheet[ row, 0 ][ 0 ] == '#' ) 
                        continue;
                    
                    {
                    //ItemShop_Index
                    element.ShopIndex  = System.Convert.ToInt32(sheet[row,0]);
                    // The remaining fields come from cells 2 to 17 in declaration order; column 1
                    // is not read. col counts converted fields across the load and becomes a
                    // letter by adding 65, so 0 is 'A'.
                    col++;}
                    
                    {
                    //Name_Eng
                    element.Name_Eng  = System.Convert.ToString(sheet[row,2]);
                    col++;}
                    
                    {
                    //MinClass
                    element.MinClass  = System.Convert.ToInt16(sheet[row,3]);
                    // MinClass, MaxClass, ItemCount, OrderNum and IsActive use Convert.ToInt16. A
                    // cell such as "40000" lies outside -32768 to 32767 and throws
                    // OverflowException, which the catch reports like any other failure.
                    col++;}
                    
                    {
                    //MaxClass
                    element.MaxClass  = System.Convert.ToInt16(sheet[row,4]);
                    col++;}
                    
                    {
                    //BuyGold
                    element.BuyGold  = System.Convert.ToInt32(sheet[row,5]);
                    // The remaining Int32 fields accept -2147483648 to 2147483647; non-numeric
                    // text throws FormatException.
                    col++;}
                    
                    {
                    //BuyManaStone
                    element.BuyManaStone  = System.Convert.ToInt32(sheet[row,6]);
                    col++;}
                    
                    {
                    //BuySoul
                    element.BuySoul  = System.Convert.ToInt32(sheet[row,7]);
                    col++;}
                    
                    {
                    //ItemEtc_Index
                    element.ItemIndex  = System.Convert.ToInt32(sheet[row,8]);
                    col++;}
                    
                    {
                    //ItemShop_Description
                    element.DescriptionIndex  = System.Convert.ToInt32(sheet[row,9]);
                    col++;}
                    
                    {
                    //ExchangeGold
                    element.ExchangeGold  = System.Convert.ToInt32(sheet[row,10]);
                    col++;}
                    
                    {
                    //ExchangeManaStone
                    element.ExchangeManaStone  = System.Convert.ToInt32(sheet[row,11]);
                    col++;}
                    
                    {
                    //ExchangeSoul
                    element.ExchangeSoul  = System.Convert.ToInt32(sheet[row,12]);
                    col++;}
                    
                    {
                    //RandomBox
                    element.RandomBox  = System.Convert.ToInt32(sheet[row,13]);
                    col++;}
                    
                    {
                    //ItemCount
                    element.ItemCount  = System.Convert.ToInt16(sheet[row,14]);
                    col++;}
                    
                    {
                    //Buff
                    element.Buff  = System.Convert.ToInt32(sheet[row,15]);
                    col++;}
                    
                    {
                    //OrderNum
                    element.OrderNum  = System.Convert.ToInt16(sheet[row,16]);
                    col++;}
                    
                    {
                    //IsActive
                    element.IsActive  = System.Convert.ToInt16(sheet[row,17]);
                    col++;}
                    
                    //중복검사
                    foreach( NPC_Shop.Values old in list )
                    {
                        // Each new row is checked against every row already in list, so a repeated
                        // ShopIndex aborts the load with the row reported by the catch.
                        if( old.ShopIndex == element.ShopIndex) throw new Exception("NPC_Shop.ShopIndex:" + old.ShopIndex +") Duplicated!!");
                    }
                    Add(element);
                }
            }
            catch( Exception e )
            {
                // The rethrown message names the workbook and sheet, the 1-based row, the letter
                // computed from col, and the original exception text.
                throw new Exception( " convert failure : excel(WD_NPCShop).sheet(NPC_Shop) row:" + (row + 1) + " col:" + (char)(col+65) + "\n" + e.ToString());
            }
        
            excel.Dispose();
        }
        
        public static void ReadString(Dictionary<string, string> map)
        {
        }
        
        public static void WriteFile(Stream stream)
        {
            // A single Packet is cleared and refilled for each row, so each write carries only the
            // current row.
            Packet packet = new Packet();
            foreach( NPC_Shop.Values iter in list )
            {
                packet.clear();
                iter.WritePacket( packet );
                packet.setValidPacket( true );
                stream.Write( packet.getPacketBuffer(), 0, (int)packet.getPacketSize() );
            }
        }
        /// <summary>
        /// One NPC shop row. The registered factory creates it when packets are decoded, and
        /// ExcelLoad fills it from a sheet row.
        /// </summary>
        [System.Serializable]
        public class Values : Protocol
        {

/// Auto Generated Code Start{{{

            public override Protocol Create()
            {
                return new NPC_Shop.Values();
            }

            public override string repository_id()
            {
                return "TBL.WD_NPCShop.NPC_Shop";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(NPC_Shop.Values self)
            {
                // 상점아이템을 구분하기 위한
                self.ShopIndex = 0;
                self.Name_Eng = string.Empty;
                self.MinClass = 0;
                self.MaxClass = 0;
                // 골드
                self.BuyGold = 0;
                // 만나석
                self.BuyManaStone = 0;
                // 혼석
                self.BuySoul = 0;
                // 기타아이템 인덱스(정보는 ItemEtc.html)
                self.ItemIndex = 0;
                // ItemEtc.xls의 인덱스와 연동됨
                self.DescriptionIndex = 0;
                // 교환권 골드
                self.ExchangeGold = 0;
                // 교환권 만나석
                self.ExchangeManaStone = 0;
                // 교환권 혼석
                self.ExchangeSoul = 0;
                // 상자, Box_Drop.xls의 인덱스와 연동됨
                self.RandomBox = 0;
                // 구매할 때 얻는 아이템의 갯수 
                // Ex) 1 or 10 
                self.ItemCount = 0;
                // 버프아이콘
                self.Buff = 0;
                // 칸 한줄 출력 갯수
                self.OrderNum = 0;
                // 활성화된 아이템
                self.IsActive = 0;
            }

            /// <summary>
            /// ShopIndex is the key for map and for the duplicate check in ExcelLoad.
            /// </summary>
            public System.Int32 ShopIndex;
            public System.String Name_Eng = string.Empty;
            /// <summary>
            /// Declared Int16 to match the ToInt16 conversions in ExcelLoad. Changing a field's
            /// type here also changes which Write and Read overload is chosen for it.
            /// </summary>
            public System.Int16 MinClass;
            public System.Int16 MaxClass;
            public System.Int32 BuyGold;
            public System.Int32 BuyManaStone;
            public System.Int32 BuySoul;
            public System.Int32 ItemIndex;
            public System.Int32 DescriptionIndex;
            public System.Int32 ExchangeGold;
            public System.Int32 ExchangeManaStone;
            public System.Int32 ExchangeSoul;
            public System.Int32 RandomBox;
            public System.Int16 ItemCount;
            public System.Int32 Buff;
            public System.Int16 OrderNum;
            public System.Int16 IsActive;

            public override ProtocolFactory factoryObject() 
            { 
                return Factory.Instance(); 
            }
            public class Factory : ProtocolFactory
            {
                public static Factory selfInstance = null;
                
                public static void Init()
                {
                    // Only the first call registers; later Loader.Init calls return here.
                    if( selfInstance != null )
                        return;

                    // Registers under "WD_NPCShop" with 0 and stores the result. Instance and
                    // factoryObject return null before this runs.
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_NPCShop", 0, new Factory());
                }
                
                public static Factory Instance()
                {               
                    return selfInstance;
                }
                    
                public override string repository_id()
                {
                    return "TBL.WD_NPCShop.NPC_Shop";
                }
                    
                public override Protocol Create()
                {
                    return new NPC_Shop.Values();
                }    
            }
                
            /// <summary>
            /// Copies all seventeen fields; Name_Eng takes the same string reference.
            /// </summary>
            public void CopyFrom( NPC_Shop.Values arg )
            {
                ShopIndex = arg.ShopIndex;
                Name_Eng = arg.Name_Eng;
                MinClass = arg.MinClass;
                MaxClass = arg.MaxClass;
                BuyGold = arg.BuyGold;
                BuyManaStone = arg.BuyManaStone;
                BuySoul = arg.BuySoul;
                ItemIndex = arg.ItemIndex;
                DescriptionIndex = arg.DescriptionIndex;
                ExchangeGold = arg.ExchangeGold;
                ExchangeManaStone = arg.ExchangeManaStone;
                ExchangeSoul = arg.ExchangeSoul;
                RandomBox = arg.RandomBox;
                ItemCount = arg.ItemCount;
                Buff = arg.Buff;
                OrderNum = arg.OrderNum;
                IsActive = arg.IsActive;
            }
            
            public bool Compare( NPC_Shop.Values arg )
            {
                // &= keeps evaluating, so all seventeen fields are always compared. Name_Eng is
                // compared by string value.
                bool result = true;
                result &= (ShopIndex == arg.ShopIndex);
                result &= (Name_Eng == arg.Name_Eng);
                result &= (MinClass == arg.MinClass);
                result &= (MaxClass == arg.MaxClass);
                result &= (BuyGold == arg.BuyGold);
                result &= (BuyManaStone == arg.BuyManaStone);
                result &= (BuySoul == arg.BuySoul);
                result &= (ItemIndex == arg.ItemIndex);
                result &= (DescriptionIndex == arg.DescriptionIndex);
                result &= (ExchangeGold == arg.ExchangeGold);
                result &= (ExchangeManaStone == arg.ExchangeManaStone);
                result &= (ExchangeSoul == arg.ExchangeSoul);
                result &= (RandomBox == arg.RandomBox);
                result &= (ItemCount == arg.ItemCount);
                result &= (Buff == arg.Buff);
                result &= (OrderNum == arg.OrderNum);
                result &= (IsActive == arg.IsActive);
                
                return result;
            }

            public override void WritePacket( Packet packet )
            {
                // The base Protocol data goes first, followed by the fields in the order of the
                // static Write.
                Protocol.Write( packet, (Protocol)this );
                Write(packet, this);
            }
            
            public override void ReadPacket( Packet packet )
            {
                // p refers to this same object, so Read sets this instance's fields.
                NPC_Shop.Values p = this;
                Read(packet, ref p);
            }
            
            public static void Write( Packet packet, NPC_Shop.Values arg )
            {
                // Write and Read must list the fields in the same order, because each value is
                // read back in sequence.
                Write( packet, arg.ShopIndex );
                Write( packet, arg.Name_Eng );
                Write( packet, arg.MinClass );
                Write( packet, arg.MaxClass );
                Write( packet, arg.BuyGold );
                Write( packet, arg.BuyManaStone );
                Write( packet, arg.BuySoul );
                Write( packet, arg.ItemIndex );
                Write( packet, arg.DescriptionIndex );
                Write( packet, arg.ExchangeGold );
                Write( packet, arg.ExchangeManaStone );
                Write( packet, arg.ExchangeSoul );
                Write( packet, arg.RandomBox );
                Write( packet, arg.ItemCount );
                Write( packet, arg.Buff );
                Write( packet, arg.OrderNum );
                Write( packet, arg.IsActive );
            }
            
            public static void Read(  Packet packet, ref NPC_Shop.Values arg)
            {
                Read( packet, ref arg.ShopIndex );
                Read( packet, ref arg.Name_Eng );
                Read( packet, ref arg.MinClass );
                Read( packet, ref arg.MaxClass );
                Read( packet, ref arg.BuyGold );
                Read( packet, ref arg.BuyManaStone );
                Read( packet, ref arg.BuySoul );
                Read( packet, ref arg.ItemIndex );
                Read( packet, ref arg.DescriptionIndex );
                Read( packet, ref arg.ExchangeGold );
                Read( packet, ref arg.ExchangeManaStone );
                Read( packet, ref arg.ExchangeSoul );
                Read( packet, ref arg.RandomBox );
                Read( packet, ref arg.ItemCount );
                Read( packet, ref arg.Buff );
                Read( packet, ref arg.OrderNum );
                Read( packet, ref arg.IsActive );
            }

/// }}}Auto Generated Code End
        }
    }
}
