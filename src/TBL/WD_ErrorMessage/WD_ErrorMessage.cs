/*
 * Loads four error-message tables from sheets of one Excel workbook, keeps each in static storage,
 * and writes them out as packed binary records. Each outer class follows the same pattern.
 * ExcelLoad parses sheet rows into nested Values objects and rejects a duplicate AutoIndex. It
 * stores each row through Add into a shared list and an index-keyed map, and WriteFile later
 * serialises that list to a stream. Values derives from ReaL.Protocol and pairs its Write and Read
 * methods in one fixed field order. Its nested Factory registers with ReaL.ProtocolBroker, and
 * Factory.Init must run before factoryObject returns anything but null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;
using System.Xml.Serialization;
namespace TBL.WD_ErrorMessage {
/// <summary>
/// Holder for the WD_ProtocolHero sheet. All state lives in static members, so the constructor does
/// nothing and every caller shares the same table.
/// </summary>
public class WD_ProtocolHero 
{
    public WD_ProtocolHero()
    {
    }
    
    /// <summary>
    /// Rows kept in sheet order as loaded; WriteFile emits records in exactly this order.
    /// </summary>
    public static List<Values> list = new List<Values>();
    /// <summary>
    /// Lookup by AutoIndex, filled alongside list by Add.
    /// </summary>
    public static Dictionary<short, Values> map = new Dictionary<short, Values>();
    /// <summary>
    /// Appends to list and sets the map entry. The map indexer replaces an existing entry with the
    /// same AutoIndex instead of throwing. List and map therefore stay one-to-one only while
    /// indexes are unique, which ExcelLoad checks before calling.
    /// </summary>
    public static void Add(Values item)
    {
        list.Add(item);
        map[item.AutoIndex] = item;
    }
    
    
    /// <summary>
    /// One table row, and also a ReaL.Protocol so it can be packed into a Packet and created by its
    /// Factory.
    /// </summary>
    [System.Serializable]
    public class Values : ReaL.Protocol
    {        
        public short AutoIndex;        //index        /// que index
        public short AlertLevel;        // Level        /// 표기 레벨 1이 1순위
        public short UseCheck;        //사용여부
        public string Protocol = string.Empty;        //프로토콜        /// 프로토콜 명 이 내용과 일치한 프로토콜이 실행될 시 오류 메시지 띄움
        public string Message = string.Empty;        //메시지        /// 메시지 창에 띄워질 메시지
        /// <summary>
        /// Returns a fresh empty instance of this row type for the protocol layer.
        /// </summary>
        public override ReaL.Protocol Create() {
            return new WD_ProtocolHero.Values();
        }

        /// <summary>
        /// Returns the same string as Factory.repository_id below.
        /// </summary>
        public override string repository_id() {
            return "TBL.WD_ErrorMessage.WD_ProtocolHero";
        }

        /// <summary>
        /// Delegates to the static Init so both entry points reset fields identically.
        /// </summary>
        public override void Init() {
            Init(this);        
        }
        
        /// <summary>
        /// Puts every field back to the values the field initialisers give a new object: zeros for
        /// the shorts and empty strings for the text.
        /// </summary>
        public static void Init(Values self)
        {
            self.AutoIndex = 0;
            self.AlertLevel = 0;
            self.UseCheck = 0;
            self.Protocol = string.Empty;
            self.Message = string.Empty;
        }        
        /// <summary>
        /// Returns null until Factory.Init has run.
        /// </summary>
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        
        /// <summary>
        /// Assigns the five fields one by one from arg; arg must not be null.
        /// </summary>
        public void CopyFrom(Values arg) {
            AutoIndex = arg.AutoIndex;
            AlertLevel = arg.AlertLevel;
            UseCheck = arg.UseCheck;
            Protocol = arg.Protocol;
            Message = arg.Message;
        }
        
        /// <summary>
        /// Uses &amp;= rather than &amp;&amp; so every field is compared even after a mismatch. The
        /// result is true only when all five match, with strings compared by value through ==.
        /// </summary>
        public bool Compare(Values arg) {
            bool ret = true;
            ret &= (AutoIndex == arg.AutoIndex);
            ret &= (AlertLevel == arg.AlertLevel);
            ret &= (UseCheck == arg.UseCheck);
            ret &= (Protocol == arg.Protocol);
            ret &= (Message == arg.Message);
            return ret;
        }        
        
        /// <summary>
        /// Writes the base Protocol part first, then the five row fields through the static Write
        /// below.
        /// </summary>
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);    
            Write(packet, this);
        }

        /// <summary>
        /// Copies this into a local because this cannot be passed by ref. Values is a class, so
        /// Read fills this object's own fields.
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet) {
            Values self = this;
            Read(packet, ref self);
        }

        /// <summary>
        /// This field order is the record layout: AutoIndex, AlertLevel and UseCheck as shorts,
        /// then Protocol and Message as strings. Read consumes the fields in the same order, so a
        /// change to one needs the same change in the other.
        /// </summary>
        public static void Write(Packet packet, Values arg) {
            Write(packet, arg.AutoIndex);
            Write(packet, arg.AlertLevel);
            Write(packet, arg.UseCheck);
            Write(packet, arg.Protocol);
            Write(packet, arg.Message);
        }

        /// <summary>
        /// Reads each field by ref straight into arg, in the order Write emits them.
        /// </summary>
        public static void Read(Packet packet, ref Values arg) {
            Read(packet, ref arg.AutoIndex);
            Read(packet, ref arg.AlertLevel);
            Read(packet, ref arg.UseCheck);
            Read(packet, ref arg.Protocol);
            Read(packet, ref arg.Message);
        }
        
        /// <summary>
        /// Produces Values instances for the protocol layer; the registered instance is kept in
        /// selfInstance.
        /// </summary>
        public class Factory : ReaL.ProtocolFactory
        {
            public Factory() {}
            public static Factory selfInstance = null;
            
            /// <summary>
            /// Returns at once once selfInstance is set, so repeated calls register only once. It
            /// passes the group name WD_ErrorMessage with number 1, while the other three tables
            /// here use 2, 3 and 4.
            /// </summary>
            public static void Init()
            {
                if(selfInstance != null)
                    return;            
                // The broker's return value is cast to Factory and kept; a return of any other
                // type would throw InvalidCastException here.
                selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_ErrorMessage",1, new Factory());
            }
            /// <summary>
            /// Null until Init has been called.
            /// </summary>
            public static Factory Instance()
            {
                return selfInstance;
            }
                
            public override string repository_id() { return "TBL.WD_ErrorMessage.WD_ProtocolHero"; } 
            public override ReaL.Protocol Create() { return new Values(); }
        }
    }
    
    /// <summary>
    /// Reads the WD_ProtocolHero sheet into list and map. language is passed to GetSheet, while
    /// languageType picks which Message column is read. Any failure, a duplicate AutoIndex
    /// included, is rethrown as one Exception naming the sheet, the row and a column letter.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType)
    {
        // Declared outside try so the catch block can report where parsing stopped.
        int row = 0, col = 0;
        ExcelImporter wb = new ExcelImporter();

        try
        {
            wb.Open(path);
        
            string[,] table = wb.GetSheet("WD_ProtocolHero", language);

            // Empties list before the new rows are added.
            list.Clear();
            
            // Starts at zero-based row 4, so spreadsheet rows 1 to 4 are never read as data.
            for(row = 4; row < table.GetLength(0); ++row)
            {
                Values it = new Values();
                // col counts the cells of this row converted so far; it becomes the column letter
                // in the error message.
                col = 0;
                // A first cell of EOF in any letter case, or an empty first cell, ends the table.
                // Rows after it are ignored even if they hold data.
                if(table[row, 0].ToUpper() == "EOF" || table[row, 0].Length == 0)
                {
                    break;
                }            
                // Rows whose first cell starts with # are skipped. The length test above has
                // already run, so indexing [0] cannot hit an empty string.
                if ( table[row, 0][0] == '#' ) 
                {
                    continue;
                }
                // Convert.ToInt16 throws on non-numeric text or on values outside -32768 to 32767.
                // Each ++col runs only after its conversion succeeds. For example, a bad
                // AlertLevel leaves col at 1, and the error reports column B.
                it.AutoIndex = Convert.ToInt16( table[row, 0] ); ++col;
                it.AlertLevel = Convert.ToInt16( table[row, 1] ); ++col;
                it.UseCheck = Convert.ToInt16( table[row, 2] ); ++col;
                it.Protocol = Convert.ToString( table[row, 3] ); ++col;
                if(languageType == "KOR")
                {
                    it.Message = Convert.ToString( table[row, 4] ); ++col;
  
                }
                else if(languageType == "ENG")
                {
                    it.Message = Convert.ToString( table[row, 5] ); ++col;
                }
                else if(languageType == "THA")
                {
                    it.Message = Convert.ToString( table[row, 6] ); ++col;
                }
                else if(languageType == "PER")
                {
                    it.Message = Convert.ToString( table[row, 7] ); ++col;
                }
                else if(languageType == "ARB")
                {
                    it.Message = Convert.ToString( table[row, 8] ); ++col;
                }
                // Linear scan over rows kept so far, so n rows cost about n squared over two
                // comparisons. The thrown message is wrapped by the catch below with the current
                // row.
                foreach(Values item in list)
                    if(item.AutoIndex == it.AutoIndex)
                        throw new Exception("WD_ProtocolHero.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
                
                Add(it);
            }
        
        }
        catch (Exception ex)
        {
            // row + 1 turns the zero-based index into spreadsheet numbering, and 'A' plus col
            // gives the letter. A failure at zero-based row 4 with col at 2 reads row:5 col:C. The
            // inner exception text is appended in full.
            throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolHero) row:" + (row + 1) + " col:" + Convert.ToChar(col + ('A')) + "\n" + ex.ToString()); 
        }
        // Reached only when loading finished without an exception.
        wb.Dispose();
    }    
    
    public static void ReadString(Dictionary<string, string> map)
    {
        
    }
    
    /// <summary>
    /// Serialises each row in list order into stream, one packet per row and back to back; an empty
    /// list writes nothing.
    /// </summary>
    public static void WriteFile(Stream stream)
    {
        // One Packet is reused for every row; clearing it at the start of each pass keeps bytes
        // from the previous row out of the next.
        Packet packet = new Packet();
        foreach(Values it in list)
        {
            packet.clear();
            it.WritePacket(packet);
            
            // The packet is flagged valid, then exactly getPacketSize bytes from offset 0 of its
            // buffer go to the stream.
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());    
        }
    }
}
/// <summary>
/// Same structure and row rules as WD_ProtocolHero, but for sheet WD_ProtocolTown with factory
/// number 2. Its list and map are separate statics, so loading this table leaves the other three
/// untouched.
/// </summary>
public class WD_ProtocolTown 
{
    public WD_ProtocolTown()
    {
    }
    
    public static List<Values> list = new List<Values>();
    public static Dictionary<short, Values> map = new Dictionary<short, Values>();
    /// <summary>
    /// As in WD_ProtocolHero, a repeated AutoIndex replaces the map entry while list gains a second
    /// row.
    /// </summary>
    public static void Add(Values item)
    {
        list.Add(item);
        map[item.AutoIndex] = item;
    }
    
    
    [System.Serializable]
    public class Values : ReaL.Protocol
    {        
        public short AutoIndex;        //index        /// que index
        public short AlertLevel;        // Level        /// 표기 레벨 1이 1순위
        public short UseCheck;        //사용여부
        public string Protocol = string.Empty;        //프로토콜        /// 프로토콜 명 이 내용과 일치한 프로토콜이 실행될 시 오류 메시지 띄움
        public string Message = string.Empty;        //메시지        /// 메시지 창에 띄워질 메시지
        public override ReaL.Protocol Create() {
            return new WD_ProtocolTown.Values();
        }

        /// <summary>
        /// Distinct from the identifiers of the other three tables, and equal to
        /// Factory.repository_id below.
        /// </summary>
        public override string repository_id() {
            return "TBL.WD_ErrorMessage.WD_ProtocolTown";
        }

        public override void Init() {
            Init(this);        
        }
        
        public static void Init(Values self)
        {
            self.AutoIndex = 0;
            self.AlertLevel = 0;
            self.UseCheck = 0;
            self.Protocol = string.Empty;
            self.Message = string.Empty;
        }        
        /// <summary>
        /// Null until WD_ProtocolTown.Values.Factory.Init has run.
        /// </summary>
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        
        public void CopyFrom(Values arg) {
            AutoIndex = arg.AutoIndex;
            AlertLevel = arg.AlertLevel;
            UseCheck = arg.UseCheck;
            Protocol = arg.Protocol;
            Message = arg.Message;
        }
        
        /// <summary>
        /// Every field is compared because &amp;= does not short-circuit.
        /// </summary>
        public bool Compare(Values arg) {
            bool ret = true;
            ret &= (AutoIndex == arg.AutoIndex);
            ret &= (AlertLevel == arg.AlertLevel);
            ret &= (UseCheck == arg.UseCheck);
            ret &= (Protocol == arg.Protocol);
            ret &= (Message == arg.Message);
            return ret;
        }        
        
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);    
            Write(packet, this);
        }

        public override void ReadPacket(ReaL.Packet packet) {
            Values self = this;
            Read(packet, ref self);
        }

        /// <summary>
        /// Same field order as the other tables; Read below must stay in step with it.
        /// </summary>
        public static void Write(Packet packet, Values arg) {
            Write(packet, arg.AutoIndex);
            Write(packet, arg.AlertLevel);
            Write(packet, arg.UseCheck);
            Write(packet, arg.Protocol);
            Write(packet, arg.Message);
        }

        public static void Read(Packet packet, ref Values arg) {
            Read(packet, ref arg.AutoIndex);
            Read(packet, ref arg.AlertLevel);
            Read(packet, ref arg.UseCheck);
            Read(packet, ref arg.Protocol);
            Read(packet, ref arg.Message);
        }
        
        public class Factory : ReaL.ProtocolFactory
        {
            public Factory() {}
            public static Factory selfInstance = null;
            
            /// <summary>
            /// Registers once under WD_ErrorMessage with number 2; later calls return early.
            /// </summary>
            public static void Init()
            {
                if(selfInstance != null)
                    return;            
                selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_ErrorMessage",2, new Factory());
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
                
            public override string repository_id() { return "TBL.WD_ErrorMessage.WD_ProtocolTown"; } 
            public override ReaL.Protocol Create() { return new Values(); }
        }
    }
    
    /// <summary>
    /// Loads only the WD_ProtocolTown sheet. Data starts at zero-based row 4 and stops at EOF or an
    /// empty first cell, and rows beginning with # are skipped.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType)
    {
        int row = 0, col = 0;
        ExcelImporter wb = new ExcelImporter();

        try
        {
            wb.Open(path);
        
            string[,] table = wb.GetSheet("WD_ProtocolTown", language);

            list.Clear();
            
            for(row = 4; row < table.GetLength(0); ++row)
            {
                Values it = new Values();
                col = 0;
                if(table[row, 0].ToUpper() == "EOF" || table[row, 0].Length == 0)
                {
                    break;
                }            
                if ( table[row, 0][0] == '#' ) 
                {
                    continue;
                }
                it.AutoIndex = Convert.ToInt16( table[row, 0] ); ++col;
                it.AlertLevel = Convert.ToInt16( table[row, 1] ); ++col;
                it.UseCheck = Convert.ToInt16( table[row, 2] ); ++col;
                it.Protocol = Convert.ToString( table[row, 3] ); ++col;
                // Message column chosen by languageType as in WD_ProtocolHero; an unknown type
                // leaves it empty.
                if(languageType == "KOR")
                {
                    it.Message = Convert.ToString( table[row, 4] ); ++col;
  
                }
                else if(languageType == "ENG")
                {
                    it.Message = Convert.ToString( table[row, 5] ); ++col;
                }
                else if(languageType == "THA")
                {
                    it.Message = Convert.ToString( table[row, 6] ); ++col;
                }
                else if(languageType == "PER")
                {
                    it.Message = Convert.ToString( table[row, 7] ); ++col;
                }
                else if(languageType == "ARB")
                {
                    it.Message = Convert.ToString( table[row, 8] ); ++col;
                }
                // Duplicates are checked only against Town rows already loaded, not against the
                // other tables.
                foreach(Values item in list)
                    if(item.AutoIndex == it.AutoIndex)
                        throw new Exception("WD_ProtocolTown.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
                
                Add(it);
            }
        
        }
        catch (Exception ex)
        {
            // Reports the Town sheet with a 1-based row and the column letter derived from col.
            throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolTown) row:" + (row + 1) + " col:" + Convert.ToChar(col + ('A')) + "\n" + ex.ToString()); 
        }
        wb.Dispose();
    }    
    
    public static void ReadString(Dictionary<string, string> map)
    {
        
    }
    
    /// <summary>
    /// Writes the Town rows only, one packet each, in list order.
    /// </summary>
    public static void WriteFile(Stream stream)
    {
        Packet packet = new Packet();
        foreach(Values it in list)
        {
            packet.clear();
            it.WritePacket(packet);
            
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());    
        }
    }
}
/// <summary>
/// Same pattern again for sheet WD_ProtocolAuth, with factory number 3 and its own static list and
/// map.
/// </summary>
public class WD_ProtocolAuth 
{
    public WD_ProtocolAuth()
    {
    }
    
    public static List<Values> list = new List<Values>();
    public static Dictionary<short, Values> map = new Dictionary<short, Values>();
    /// <summary>
    /// A duplicate AutoIndex overwrites the map entry but still appends to list.
    /// </summary>
    public static void Add(Values item)
    {
        list.Add(item);
        map[item.AutoIndex] = item;
    }
    
    
    [System.Serializable]
    public class Values : ReaL.Protocol
    {        
        public short AutoIndex;        //index        /// que index
        public short AlertLevel;        // Level        /// 표기 레벨 1이 1순위
        public short UseCheck;        //사용여부
        public string Protocol = string.Empty;        //프로토콜        /// 프로토콜 명 이 내용과 일치한 프로토콜이 실행될 시 오류 메시지 띄움
        public string Message = string.Empty;        //메시지        /// 메시지 창에 띄워질 메시지
        public override ReaL.Protocol Create() {
            return new WD_ProtocolAuth.Values();
        }

        /// <summary>
        /// Identifier distinct from the other tables and equal to Factory.repository_id.
        /// </summary>
        public override string repository_id() {
            return "TBL.WD_ErrorMessage.WD_ProtocolAuth";
        }

        public override void Init() {
            Init(this);        
        }
        
        public static void Init(Values self)
        {
            self.AutoIndex = 0;
            self.AlertLevel = 0;
            self.UseCheck = 0;
            self.Protocol = string.Empty;
            self.Message = string.Empty;
        }        
        /// <summary>
        /// Null until this Auth Factory's Init has been called.
        /// </summary>
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        
        public void CopyFrom(Values arg) {
            AutoIndex = arg.AutoIndex;
            AlertLevel = arg.AlertLevel;
            UseCheck = arg.UseCheck;
            Protocol = arg.Protocol;
            Message = arg.Message;
        }
        
        public bool Compare(Values arg) {
            bool ret = true;
            ret &= (AutoIndex == arg.AutoIndex);
            ret &= (AlertLevel == arg.AlertLevel);
            ret &= (UseCheck == arg.UseCheck);
            ret &= (Protocol == arg.Protocol);
            ret &= (Message == arg.Message);
            return ret;
        }        
        
        /// <summary>
        /// Base Protocol part first, then the five fields in the fixed order.
        /// </summary>
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);    
            Write(packet, this);
        }

        /// <summary>
        /// Fills this object through a local reference, since this cannot be passed by ref.
        /// </summary>
        public override void ReadPacket(ReaL.Packet packet) {
            Values self = this;
            Read(packet, ref self);
        }

        public static void Write(Packet packet, Values arg) {
            Write(packet, arg.AutoIndex);
            Write(packet, arg.AlertLevel);
            Write(packet, arg.UseCheck);
            Write(packet, arg.Protocol);
            Write(packet, arg.Message);
        }

        public static void Read(Packet packet, ref Values arg) {
            Read(packet, ref arg.AutoIndex);
            Read(packet, ref arg.AlertLevel);
            Read(packet, ref arg.UseCheck);
            Read(packet, ref arg.Protocol);
            Read(packet, ref arg.Message);
        }
        
        public class Factory : ReaL.ProtocolFactory
        {
            public Factory() {}
            public static Factory selfInstance = null;
            
            /// <summary>
            /// Registers once under WD_ErrorMessage with number 3.
            /// </summary>
            public static void Init()
            {
                if(selfInstance != null)
                    return;            
                selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_ErrorMessage",3, new Factory());
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
                
            public override string repository_id() { return "TBL.WD_ErrorMessage.WD_ProtocolAuth"; } 
            public override ReaL.Protocol Create() { return new Values(); }
        }
    }
    
    /// <summary>
    /// Loads the WD_ProtocolAuth sheet with the same header skip, EOF stop, # skip and duplicate
    /// check.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType)
    {
        int row = 0, col = 0;
        ExcelImporter wb = new ExcelImporter();

        try
        {
            wb.Open(path);
        
            string[,] table = wb.GetSheet("WD_ProtocolAuth", language);

            list.Clear();
            
            for(row = 4; row < table.GetLength(0); ++row)
            {
                Values it = new Values();
                col = 0;
                if(table[row, 0].ToUpper() == "EOF" || table[row, 0].Length == 0)
                {
                    break;
                }            
                if ( table[row, 0][0] == '#' ) 
                {
                    continue;
                }
                // A conversion failure here reports the column reached so far; a bad UseCheck, for
                // example, leaves col at 2 and reports C.
                it.AutoIndex = Convert.ToInt16( table[row, 0] ); ++col;
                it.AlertLevel = Convert.ToInt16( table[row, 1] ); ++col;
                it.UseCheck = Convert.ToInt16( table[row, 2] ); ++col;
                it.Protocol = Convert.ToString( table[row, 3] ); ++col;
                if(languageType == "KOR")
                {
                    it.Message = Convert.ToString( table[row, 4] ); ++col;
  
                }
                else if(languageType == "ENG")
                {
                    it.Message = Convert.ToString( table[row, 5] ); ++col;
                }
                else if(languageType == "THA")
                {
                    it.Message = Convert.ToString( table[row, 6] ); ++col;
                }
                else if(languageType == "PER")
                {
                    it.Message = Convert.ToString( table[row, 7] ); ++col;
                }
                else if(languageType == "ARB")
                {
                    it.Message = Convert.ToString( table[row, 8] ); ++col;
                }
                // Throws on the first repeated AutoIndex among Auth rows; the catch adds the row
                // and column.
                foreach(Values item in list)
                    if(item.AutoIndex == it.AutoIndex)
                        throw new Exception("WD_ProtocolAuth.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
                
                Add(it);
            }
        
        }
        catch (Exception ex)
        {
            throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolAuth) row:" + (row + 1) + " col:" + Convert.ToChar(col + ('A')) + "\n" + ex.ToString()); 
        }
        // Reached only when the whole sheet converted without an exception.
        wb.Dispose();
    }    
    
    public static void ReadString(Dictionary<string, string> map)
    {
        
    }
    
    /// <summary>
    /// Writes Auth rows to stream in list order, reusing one packet.
    /// </summary>
    public static void WriteFile(Stream stream)
    {
        Packet packet = new Packet();
        foreach(Values it in list)
        {
            packet.clear();
            it.WritePacket(packet);
            
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());    
        }
    }
}
/// <summary>
/// Final table with the same pattern, for sheet WD_ProtocolBattle and factory number 4.
/// </summary>
public class WD_ProtocolBattle 
{
    public WD_ProtocolBattle()
    {
    }
    
    public static List<Values> list = new List<Values>();
    public static Dictionary<short, Values> map = new Dictionary<short, Values>();
    /// <summary>
    /// Appends to list and maps by AutoIndex, overwriting any entry with the same key.
    /// </summary>
    public static void Add(Values item)
    {
        list.Add(item);
        map[item.AutoIndex] = item;
    }
    
    
    [System.Serializable]
    public class Values : ReaL.Protocol
    {        
        public short AutoIndex;        //index        /// que index
        public short AlertLevel;        // Level        /// 표기 레벨 1이 1순위
        public short UseCheck;        //사용여부
        public string Protocol = string.Empty;        //프로토콜        /// 프로토콜 명 이 내용과 일치한 프로토콜이 실행될 시 오류 메시지 띄움
        public string Message = string.Empty;        //메시지        /// 메시지 창에 띄워질 메시지
        public override ReaL.Protocol Create() {
            return new WD_ProtocolBattle.Values();
        }

        /// <summary>
        /// Identifier distinct from the other three tables and equal to Factory.repository_id.
        /// </summary>
        public override string repository_id() {
            return "TBL.WD_ErrorMessage.WD_ProtocolBattle";
        }

        public override void Init() {
            Init(this);        
        }
        
        public static void Init(Values self)
        {
            self.AutoIndex = 0;
            self.AlertLevel = 0;
            self.UseCheck = 0;
            self.Protocol = string.Empty;
            self.Message = string.Empty;
        }        
        /// <summary>
        /// Null before this Battle Factory's Init has been called.
        /// </summary>
        public override ReaL.ProtocolFactory factoryObject() {
            return Factory.Instance();
        }
        
        public void CopyFrom(Values arg) {
            AutoIndex = arg.AutoIndex;
            AlertLevel = arg.AlertLevel;
            UseCheck = arg.UseCheck;
            Protocol = arg.Protocol;
            Message = arg.Message;
        }
        
        /// <summary>
        /// True only when all five fields match; strings are compared by value.
        /// </summary>
        public bool Compare(Values arg) {
            bool ret = true;
            ret &= (AutoIndex == arg.AutoIndex);
            ret &= (AlertLevel == arg.AlertLevel);
            ret &= (UseCheck == arg.UseCheck);
            ret &= (Protocol == arg.Protocol);
            ret &= (Message == arg.Message);
            return ret;
        }        
        
        public override void WritePacket(ReaL.Packet packet) {
            ReaL.Protocol.Write(packet, (ReaL.Protocol)this);    
            Write(packet, this);
        }

        public override void ReadPacket(ReaL.Packet packet) {
            Values self = this;
            Read(packet, ref self);
        }

        /// <summary>
        /// Field order must match Read below.
        /// </summary>
        public static void Write(Packet packet, Values arg) {
            Write(packet, arg.AutoIndex);
            Write(packet, arg.AlertLevel);
            Write(packet, arg.UseCheck);
            Write(packet, arg.Protocol);
            Write(packet, arg.Message);
        }

        public static void Read(Packet packet, ref Values arg) {
            Read(packet, ref arg.AutoIndex);
            Read(packet, ref arg.AlertLevel);
            Read(packet, ref arg.UseCheck);
            Read(packet, ref arg.Protocol);
            Read(packet, ref arg.Message);
        }
        
        public class Factory : ReaL.ProtocolFactory
        {
            public Factory() {}
            public static Factory selfInstance = null;
            
            public static void Init()
            {
                if(selfInstance != null)
                    return;            
                // Registers once under WD_ErrorMessage with number 4, the last of the four groups.
                selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_ErrorMessage",4, new Factory());
            }
            public static Factory Instance()
            {
                return selfInstance;
            }
                
            public override string repository_id() { return "TBL.WD_ErrorMessage.WD_ProtocolBattle"; } 
            public override ReaL.Protocol Create() { return new Values(); }
        }
    }
    
    /// <summary>
    /// Loads the WD_ProtocolBattle sheet with the same row rules as the other tables; the Message
    /// column depends on languageType.
    /// </summary>
    public static void ExcelLoad(string path, string language, string languageType)
    {
        int row = 0, col = 0;
        ExcelImporter wb = new ExcelImporter();

        try
        {
            wb.Open(path);
        
            string[,] table = wb.GetSheet("WD_ProtocolBattle", language);

            list.Clear();
            
            for(row = 4; row < table.GetLength(0); ++row)
            {
                Values it = new Values();
                col = 0;
                if(table[row, 0].ToUpper() == "EOF" || table[row, 0].Length == 0)
                {
                    break;
                }            
                if ( table[row, 0][0] == '#' ) 
                {
                    continue;
                }
                // AutoIndex must parse as a short; text like 40000 overflows and is reported as
                // column A.
                it.AutoIndex = Convert.ToInt16( table[row, 0] ); ++col;
                it.AlertLevel = Convert.ToInt16( table[row, 1] ); ++col;
                it.UseCheck = Convert.ToInt16( table[row, 2] ); ++col;
                it.Protocol = Convert.ToString( table[row, 3] ); ++col;
                if(languageType == "KOR")
                {
                    it.Message = Convert.ToString( table[row, 4] ); ++col;
  
                }
                else if(languageType == "ENG")
                {
                    it.Message = Convert.ToString( table[row, 5] ); ++col;
                }
                else if(languageType == "THA")
                {
                    it.Message = Convert.ToString( table[row, 6] ); ++col;
                }
                else if(languageType == "PER")
                {
                    it.Message = Convert.ToString( table[row, 7] ); ++col;
                }
                else if(languageType == "ARB")
                {
                    it.Message = Convert.ToString( table[row, 8] ); ++col;
                }
                // Compared only against Battle rows already added.
                foreach(Values item in list)
                    if(item.AutoIndex == it.AutoIndex)
                        throw new Exception("WD_ProtocolBattle.AutoIndex:" + item.AutoIndex.ToString() + ") Duplicated!!");
                
                Add(it);
            }
        
        }
        catch (Exception ex)
        {
            // Error names the Battle sheet; row + 1 and 'A' plus col locate the cell in
            // spreadsheet terms.
            throw new Exception(" convert failure : excel(WD_ErrorMessage).sheet(WD_ProtocolBattle) row:" + (row + 1) + " col:" + Convert.ToChar(col + ('A')) + "\n" + ex.ToString()); 
        }
        wb.Dispose();
    }    
    
    public static void ReadString(Dictionary<string, string> map)
    {
        
    }
    
    /// <summary>
    /// Writes every Battle row as its own packet; nothing is written when list is empty.
    /// </summary>
    public static void WriteFile(Stream stream)
    {
        Packet packet = new Packet();
        foreach(Values it in list)
        {
            packet.clear();
            it.WritePacket(packet);
            
            packet.setValidPacket(true);
            stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());    
        }
    }
}
}
