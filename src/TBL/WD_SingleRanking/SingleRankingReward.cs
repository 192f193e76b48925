/*
 * Holds the single-ranking reward table as rows of five numeric fields. Rows are filled from the
 * "SingleRankingReward" sheet by ExcelLoad, or handed in one by one through Add. Each row is a
 * Values object that is also a ReaL.Protocol, so it can write itself into a packet and be created
 * empty by the factory registered for group "WD_SingleRanking", number 2. Add keeps rows in the
 * static list in arrival order and indexes them by SingleRankingAutoIndex in the static map.
 * WriteFile turns the list into back-to-back packets on a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_SingleRanking
{
//  2.SingleRankingReward
    public class SingleRankingReward
    {
//          0.SingleRankingAutoIndex
//          1.설명
//          2.보상 메일 보상 지급 클래스 
//          3.보상 클래스 1              
//          4.보상 클래스 2   
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            /// <summary>
            /// Row key: ExcelLoad rejects a repeat, and Add uses it as the map key.
            /// </summary>
            public short    SingleRankingAutoIndex;
            /// <summary>
            /// These four fields come from sheet columns 2 to 5; sheet column 1 is never read.
            /// </summary>
            public short    SingleRangkingReward;          
            public short    SingleRangkingClass;            
            public int      MailBoxIndex;
            public int      MailBoxIndex1;

//          0.SingleRankingAutoIndex
//          1.설명
//          2.보상 메일 보상 지급 클래스 
//          3.보상 클래스 1              
//          4.보상 클래스 2   
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Stays null until Init registers the factory, so Instance and factoryObject
                /// return null before that.
                /// </summary>
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // Later calls return here, so only the first call registers a factory with the
                    // broker.
                    if (selfInstance != null)
                        return;
                    selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
                        "WD_SingleRanking",2,new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.WD_SingleRanking.SingleRankingReward";
                }
                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
                        

            /// <summary>
            /// Creates a fresh, unfilled row; repository_id below returns the same string as the
            /// factory's.
            /// </summary>
            public override ReaL.Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.WD_SingleRanking.SingleRankingReward";
            }
            public override void Init()
            {
                Init(this);
            }
            
            /// <summary>
            /// Sets all five fields back to zero; the instance Init forwards here.
            /// </summary>
            public static void Init( Values self )
            {
                self.SingleRankingAutoIndex = 0;
                self.SingleRangkingReward = 0;
                self.SingleRangkingClass = 0;
                self.MailBoxIndex = 0;
                self.MailBoxIndex1 = 0;

            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }        
            /// <summary>
            /// All five fields are value types, so the two rows share nothing after the copy.
            /// </summary>
            public void CopyFrom( Values arg )
            {
                SingleRankingAutoIndex = arg.SingleRankingAutoIndex;
                SingleRangkingReward = arg.SingleRangkingReward;
                SingleRangkingClass = arg.SingleRangkingClass;
                MailBoxIndex = arg.MailBoxIndex;
                MailBoxIndex1 = arg.MailBoxIndex1;
            }
            /// <summary>
            /// Uses &amp;= rather than &amp;&amp; so every field is compared even after a mismatch;
            /// the result is true only when all five match.
            /// </summary>
            public bool Compare( Values arg )
            {
                bool __eq__ = true;
                __eq__ &= ( SingleRankingAutoIndex == arg.SingleRankingAutoIndex );
                __eq__ &= ( SingleRangkingReward == arg.SingleRangkingReward );
                __eq__ &= ( SingleRangkingClass == arg.SingleRangkingClass );
                __eq__ &= ( MailBoxIndex == arg.MailBoxIndex );
                __eq__ &= ( MailBoxIndex1 == arg.MailBoxIndex1 );
                return __eq__;
            }
            /// <summary>
            /// The base protocol part is written first, then the five fields in the order Write
            /// lists them.
            /// </summary>
            public override void WritePacket(ReaL.Packet packet)
            {
                ReaL.Protocol.Write( packet, (ReaL.Protocol) this );
                Write( packet, this );
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                // `this` cannot be passed by ref inside a class, so a local copy of the reference
                // is passed and Read fills this same object.
                Values arg_reference = this;
                Read( packet, ref arg_reference );
            }
            /// <summary>
            /// This list fixes the field order in the packet; Read must keep the same order and
            /// types, or every later field is read from the wrong bytes.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write( packet, arg.SingleRankingAutoIndex );
                ReaL.Protocol.Write( packet, arg.SingleRangkingReward );
                ReaL.Protocol.Write( packet, arg.SingleRangkingClass );
                ReaL.Protocol.Write( packet, arg.MailBoxIndex );
                ReaL.Protocol.Write( packet, arg.MailBoxIndex1 );
            }
            public static void Read( ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read( packet, ref arg.SingleRankingAutoIndex );
                ReaL.Protocol.Read( packet, ref arg.SingleRangkingReward );
                ReaL.Protocol.Read( packet, ref arg.SingleRangkingClass );
                ReaL.Protocol.Read( packet, ref arg.MailBoxIndex );
                ReaL.Protocol.Read( packet, ref arg.MailBoxIndex1 );
            }
        } //Values

        /// <summary>
        /// Rows in the order they were added; WriteFile emits them in this order.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Add assigns through the indexer, so a repeated key replaces the earlier row here while
        /// list keeps both.
        /// </summary>
        public static Dictionary<short, Values > map = new Dictionary<short, Values >();
        public static void Add(Values item)
        {
            list.Add( item );
            map[item.SingleRankingAutoIndex] = item;
        }
        public static void ExcelLoad( string path, string language, string languageType )
        {
            // Declared outside the try so the catch can report where conversion stopped.
            int _row_ = 0;
            int _col_ = 0;
            TBL.ExcelImporter obj = new TBL.ExcelImporter();
                    try
                    {
            obj.Open(path);
            string[,] dataArray = obj.GetSheet( "SingleRankingReward", language );
            list.Clear();
            // Sheet rows 0 to 3 are skipped; data starts at index 4, which errors report as row 5.
            _row_ = 4;
            for (; _row_ < dataArray.GetLength(0); ++_row_)
            {
                Values item = new Values();
                // A first cell of "EOF" in any letter case, or an empty one, ends the table, and
                // later rows are ignored.
                if (dataArray[_row_,0].ToUpper() == "EOF" || dataArray[_row_,0].Length == 0)
                    break;
                // A first cell starting with '#' skips just that row.
                if (dataArray[_row_,0][0] == '#')
                {
                continue;
                }
                // _col_ counts the field being converted, not the sheet column: it is 1 while
                // sheet column 2 is read.
                _col_ = 0;
                item.SingleRankingAutoIndex = System.Convert.ToInt16( dataArray[_row_, 0] );
                _col_ = 1;
                item.SingleRangkingReward = System.Convert.ToInt16( dataArray[_row_, 2] );
                _col_ = 2;
                item.SingleRangkingClass = System.Convert.ToInt16( dataArray[_row_, 3] );
                _col_ = 3;
                item.MailBoxIndex = System.Convert.ToInt32( dataArray[_row_, 4] );
                _col_ = 4;
                item.MailBoxIndex1 = System.Convert.ToInt32( dataArray[_row_, 5] );
                _col_ = 5;
                // Each new key is checked against every row kept so far; a repeat throws, and the
                // catch reports it as col F because _col_ is already 5.
                foreach( Values _item_ in list ) {
                    if (_item_.SingleRankingAutoIndex == item.SingleRankingAutoIndex )
                        throw new Exception( "SingleRankingReward.SingleRankingAutoIndex:" + _item_.SingleRankingAutoIndex .ToString() + ") Duplicated!!" );
                }
                Add( item );
            }
                    }
                    catch ( Exception e )
                    {
                        // Wraps any failure with the workbook and sheet names, a one-based row
                        // (_row_ + 1) and a letter from _col_ + 65, so _col_ 2 gives C, followed
                        // by the inner exception text.
                        throw new Exception(" convert failure : excel(WD_SingleRanking).sheet(SingleRankingReward)"  + " row:" + ( _row_ + 1 ) + " col:" + System.Convert.ToChar( _col_ + 65 ) + "\n" + e.ToString() );
                    }
            obj.Dispose();
        }
        public static void ReadString( System.Collections.Generic.Dictionary<string, string> map )
        {
        }
        /// <summary>
        /// One packet is reused: for each row it is cleared, filled, marked valid and appended as
        /// getPacketSize bytes, so an empty list writes nothing.
        /// </summary>
        public static void WriteFile(System.IO.Stream stream)
        {
            ReaL.Packet buffer = new ReaL.Packet();
            foreach( Values item in list )
            {
                buffer.clear();
                item.WritePacket( buffer );
                buffer.setValidPacket( true );
                stream.Write(buffer.getPacketBuffer(), 0, buffer.getPacketSize());
            }
        }
    } //SingleRankingReward
}
//TBL.WD_SingleRanking
