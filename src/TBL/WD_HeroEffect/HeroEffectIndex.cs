/*
 * Reads the HeroEffectIndex sheet into records of six integers, keeps them in a shared list and in
 * a map keyed by HeroEffectAutoIndex, and writes them out as a series of packets. ExcelLoad fills
 * the containers row by row through Add, and WriteFile serializes them in list order. Each
 * record's Write and Read define a byte layout that readers must match. Values.Factory.Init has to
 * run before factoryObject can return anything but null, because Init is what registers the record
 * type with the protocol broker.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TBL.WD_HeroEffect
{
public class HeroEffectIndex
{
    /// <summary>
    /// Records in load order; WriteFile emits them in exactly this order.
    /// </summary>
    public static List< Values > list = new List<Values>();
    public static Dictionary< int, Values > map = new Dictionary<int, Values>();
    
    static public void Add( Values item ) {
        list.Add( item );
        // Indexer assignment rather than map.Add, so a repeated key replaces the earlier map entry
        // instead of throwing, while the list keeps both records.
        map[ item.HeroEffectAutoIndex ] = item;
    }

    static public void ExcelLoad( string path, string language )
    {
		int row=0, col=0;

        ExcelImporter importer = new ExcelImporter();
        try
        {
            importer.Open(path);
            String[,] table_data;
            Values item;

            table_data = importer.GetSheet("HeroEffectIndex", language);
            list.Clear();
            // Data starts at row index 4, the fifth sheet row, and rows above it are never read. A
            // first cell of EOF in any letter case, or an empty first cell, ends the table. A
            // first cell beginning with # skips that row only.
            for ( row = 4; row < table_data.GetLength(0); row++ ) {
				if( table_data[row,0].ToUpper() == "EOF"  ||  table_data[row,0].Length==0 ) break;
				if( table_data[row,0][0]=='#' ) continue;
				item = new Values();
                // Column 1 is never read; fields come from column 0 and then columns 2 to 6.
                // Convert.ToInt32 throws on text that is not an integer, and that exception
                // reaches the catch below while row still points at the bad row.
                item.HeroEffectAutoIndex = System.Convert.ToInt32(table_data[row, 0]); col++;
                item.Index_Hero1 = System.Convert.ToInt32(table_data[row, 2]); col++;
                item.Index_Hero2 = System.Convert.ToInt32(table_data[row, 3]); col++;
                item.Index_Hero3 = System.Convert.ToInt32(table_data[row, 4]); col++;
                item.TeamBuffIndex = System.Convert.ToInt32(table_data[row, 5]); col++;
                item.HeroEffectName_Index = System.Convert.ToInt32(table_data[row, 6]); col++;
                 
                 // Linear scan over the records loaded so far. A repeated key aborts the whole
                 // load here, before Add could quietly overwrite the map entry.
                 foreach ( Values compare_item in list ) {
                      if ( compare_item.HeroEffectAutoIndex == item.HeroEffectAutoIndex ) throw new Exception( "HeroEffectIndex.HeroEffectAutoIndex:" + compare_item.HeroEffectAutoIndex + ") Duplicated!!");
                 }
				
                Add( item );
            }
            
        }
        catch( Exception e )
        {
            // row+1 turns the zero-based index into the sheet's row number, so index 4 is reported
            // as row 5. col+65 turns the counter into a letter, with 0 giving A. The inner
            // exception text is appended.
            throw new Exception( " convert failure : excel(WD_HeroEffect).sheet(HeroEffectIndex) row:" + (row+1) + " col:" + System.Convert.ToChar(col+65) + "\n" + e.ToString() );
        }
        importer.Dispose();
    }

    static public void ReadString( Dictionary< string, string > map ) {
    }

    /// <summary>
    /// One packet object is reused. For each record it is cleared, filled by WritePacket, and
    /// marked valid, and then only the first getPacketSize bytes of its buffer go to the stream.
    /// </summary>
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

           public int HeroEffectAutoIndex;
           public int Index_Hero1;
           public int Index_Hero2;
           public int Index_Hero3;
           public int TeamBuffIndex;
           public int HeroEffectName_Index;
        public override ReaL.Protocol Create() { return new Values(); }
        public override string repository_id() { return "TBL.WD_HeroEffect.HeroEffectIndex"; }
        public override void Init() { Init(this); }
        static public void Init( Values self ) {
               self.HeroEffectAutoIndex = 0;
               self.Index_Hero1 = 0;
               self.Index_Hero2 = 0;
               self.Index_Hero3 = 0;
               self.TeamBuffIndex = 0;
               self.HeroEffectName_Index = 0;
        }
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        public void CopyFrom(Values arg) {
           HeroEffectAutoIndex = arg.HeroEffectAutoIndex;
           Index_Hero1 = arg.Index_Hero1;
           Index_Hero2 = arg.Index_Hero2;
           Index_Hero3 = arg.Index_Hero3;
           TeamBuffIndex = arg.TeamBuffIndex;
           HeroEffectName_Index = arg.HeroEffectName_Index;
        }
        /// <summary>
        /// The &amp;= operator does not short-circuit, so every field is compared. The result is
        /// true only when all six match.
        /// </summary>
        public bool Compare(Values arg) {
            bool result = true;
            result &= (HeroEffectAutoIndex==arg.HeroEffectAutoIndex );
            result &= (Index_Hero1==arg.Index_Hero1 );
            result &= (Index_Hero2==arg.Index_Hero2 );
            result &= (Index_Hero3==arg.Index_Hero3 );
            result &= (TeamBuffIndex==arg.TeamBuffIndex );
            result &= (HeroEffectName_Index==arg.HeroEffectName_Index );
            return result;
        }
        public override void WritePacket(ReaL.Packet packet) {
            // The base Protocol.Write runs before this record's own fields, so ReadPacket sees
            // only the field part after the broker has handled what the base wrote.
            ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
            Write( packet, this);
        }
        /// <summary>
        /// arg starts as this, and because Values is a class, Read fills this object's own fields.
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet) {
            Values arg = this;
            Read( packet, ref arg);
        }
        /// <summary>
        /// The order and types of these writes are the wire layout. Read below must read the same
        /// fields in the same order.
        /// </summary>
        static public void Write( ReaL.Packet packet, Values arg ) {
           ReaL.Protocol.Write( packet, arg.HeroEffectAutoIndex );
           ReaL.Protocol.Write( packet, arg.Index_Hero1 );
           ReaL.Protocol.Write( packet, arg.Index_Hero2 );
           ReaL.Protocol.Write( packet, arg.Index_Hero3 );
           ReaL.Protocol.Write( packet, arg.TeamBuffIndex );
           ReaL.Protocol.Write( packet, arg.HeroEffectName_Index );
        }
        static public void Read( ReaL.Packet packet, ref Values arg ) {
           ReaL.Protocol.Read( packet, ref arg.HeroEffectAutoIndex );
           ReaL.Protocol.Read( packet, ref arg.Index_Hero1 );
           ReaL.Protocol.Read( packet, ref arg.Index_Hero2 );
           ReaL.Protocol.Read( packet, ref arg.Index_Hero3 );
           ReaL.Protocol.Read( packet, ref arg.TeamBuffIndex );
           ReaL.Protocol.Read( packet, ref arg.HeroEffectName_Index );
        }

        public class Factory : ReaL.ProtocolFactory
        {
            static public Factory selfInstance = null;
            /// <summary>
            /// Registers only on the first call; later calls return at once. The factory returned
            /// by the broker is the one kept, so Instance returns null until this has run.
            /// </summary>
            static public void Init() {
                if ( selfInstance != null ) return;
                selfInstance = (Factory)(ReaL.ProtocolBroker.registProtocolFactory( "WD_HeroEffect", 5, new Factory() ));
            }
            static public Factory Instance() {
                return selfInstance;
            }
            public override string repository_id() { return "TBL.WD_HeroEffect.HeroEffectIndex"; }
            public override ReaL.Protocol Create() {
                return new Values();
            }
        }
    }
}
}
