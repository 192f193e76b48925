/*
 * Holds the base skill table, one row per skill index with type, attribute, level, a link to the
 * next level, cooldowns, SP cost, sprite names and text indices. Rows come from the "SkillBase"
 * sheet through ExcelLoad or from decoded packets through Add. They are kept in the static list in
 * arrival order and in map by SkillIndex. Each row is a Values that is also a ReaL.Protocol: Write
 * and Read fix its field order in a packet, WriteFile emits the list as consecutive packets, and
 * the factory registered for group "WD_Skill", number 0 creates empty rows. Loader calls Init,
 * ExcelLoad, WriteFile and ReadStream for this table together with the other skill tables.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_Skill
{
//  0.SkillBase
    public class SkillBase
    {
//          0.스킬 인덱스
//          1.이펙트 인덱스
//          2.스킬 타입
//          3.공격 속성타입
//          4.스킬 레벨
//          5.다음 레벨 스킬 인덱스
//          6.초기 스킬 쿨타임
//          7.실제 스킬 쿨타임
//          8.필요 SP
//          9.필요 사냥 쿨타임
//         10.아틀라스 이름
//         11.스프라이트 이름
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            /// <summary>
            /// Row key: ExcelLoad rejects a repeat within the sheet, and Add uses it as the map
            /// key.
            /// </summary>
            public int      SkillIndex;
            /// <summary>
            /// String fields start as empty, not null, in a new row, and Init restores that.
            /// </summary>
            public string   SkillType                           = string.Empty;             // s30
            public string   AttributeType                       = string.Empty;             // s30
            /// <summary>
            /// A byte, so ExcelLoad accepts only 0 to 255; a cell such as 300 makes Convert.ToByte
            /// throw and the row is reported.
            /// </summary>
            public byte     SkillLevel;
            /// <summary>
            /// Stored as read; nothing here checks that this index exists in map.
            /// </summary>
            public int      NextLevelSkillIndex;
            /// <summary>
            /// Both cooldowns are parsed with Convert.ToSingle, which follows the current culture's
            /// number format.
            /// </summary>
            public float    InitCoolTime;
            public float    CoolTime;
            /// <summary>
            /// A short, so the sheet value must lie between -32768 and 32767.
            /// </summary>
            public short    Need_SP;
            public float    Need_CooltimeForPvE;

            public string   AtlasName                           = string.Empty;             // s20
            public string   SpriteName                          = string.Empty;             // s20
            /// <summary>
            /// These text indices come from sheet columns 12 to 14 as plain integers.
            /// </summary>
            public int      SkillName_Index;
            public int      SkillDescription_Index;
            public int      SkillDescription_Index2;
            /// <summary>
            /// Last field both in the sheet (column 15) and in the packet.
            /// </summary>
            public int      BattleObj_SkillIndex;

//          0.스킬 인덱스
//          1.이펙트 인덱스
//          2.스킬 타입
//          3.공격 속성타입
//          4.스킬 레벨
//          5.다음 레벨 스킬 인덱스
//          6.초기 스킬 쿨타임
//          7.실제 스킬 쿨타임
//          8.필요 SP
//          9.필요 사냥 쿨타임
//         10.아틀라스 이름
//         11.스프라이트 이름
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Null until Init registers the factory; factoryObject returns this field.
                /// </summary>
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // Later calls return here, so only the first call registers with the broker.
                    if (selfInstance != null)
                        return;
                    selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
                        "WD_Skill",0,new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.WD_Skill.SkillBase";
                }
                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
                        

            /// <summary>
            /// Returns a new, unfilled row, as the factory's Create does.
            /// </summary>
            public override ReaL.Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                // Loader.ReadStream switches on this exact string; if it changes without the
                // matching case there, decoded rows are dropped.
                return "TBL.WD_Skill.SkillBase";
            }
            public override void Init()
            {
                Init(this);
            }
            
            /// <summary>
            /// Numbers go to zero and strings to empty, matching a newly constructed row.
            /// </summary>
            public static void Init( Values self )
            {
                self.SkillIndex = 0;                            // n
                self.SkillType = string.Empty;                  // s30
                self.AttributeType = string.Empty;              // s30
                self.SkillLevel = 0;                            // b
                self.NextLevelSkillIndex = 0;                   // n  
                self.InitCoolTime = 0.0f;
                self.CoolTime = 0.0f;
                self.Need_SP = 0;
                self.Need_CooltimeForPvE = 0;

                self.AtlasName = string.Empty;                  // s20
                self.SpriteName = string.Empty;                 // s20
                self.SkillName_Index = 0;                       // n  
                self.SkillDescription_Index = 0;                // n  
                self.SkillDescription_Index2 = 0;               // n  
				self.BattleObj_SkillIndex = 0;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }        
            /// <summary>
            /// Copies field by field; strings are immutable, so sharing their references leaves the
            /// two rows independent.
            /// </summary>
            public void CopyFrom( Values arg )
            {
                SkillIndex = arg.SkillIndex;
                SkillType = arg.SkillType;
                AttributeType = arg.AttributeType;
                SkillLevel = arg.SkillLevel;
                NextLevelSkillIndex = arg.NextLevelSkillIndex;
                InitCoolTime = arg.InitCoolTime;
                CoolTime = arg.CoolTime;
                Need_SP = arg.Need_SP;
                Need_CooltimeForPvE = arg.Need_CooltimeForPvE;
                AtlasName = arg.AtlasName;
                SpriteName = arg.SpriteName;
                SkillName_Index = arg.SkillName_Index;
                SkillDescription_Index = arg.SkillDescription_Index;

                SkillDescription_Index2 = arg.SkillDescription_Index2;
                BattleObj_SkillIndex = arg.BattleObj_SkillIndex;
            }
            public bool Compare( Values arg )
            {
                // &= evaluates all fifteen comparisons; floats compare exactly and strings by
                // content, so the result is true only when every field is equal.
                bool __eq__ = true;
                __eq__ &= ( SkillIndex == arg.SkillIndex );
                __eq__ &= ( SkillType == arg.SkillType );
                __eq__ &= ( AttributeType == arg.AttributeType );
                __eq__ &= ( SkillLevel == arg.SkillLevel );
                __eq__ &= ( NextLevelSkillIndex == arg.NextLevelSkillIndex );
                __eq__ &= ( InitCoolTime == arg.InitCoolTime );
                __eq__ &= ( CoolTime == arg.CoolTime );
                __eq__ &= ( Need_SP == arg.Need_SP );
                __eq__ &= ( Need_CooltimeForPvE == arg.Need_CooltimeForPvE );
                __eq__ &= ( AtlasName == arg.AtlasName );
                __eq__ &= ( SpriteName == arg.SpriteName );
                __eq__ &= ( SkillName_Index == arg.SkillName_Index );
                __eq__ &= ( SkillDescription_Index == arg.SkillDescription_Index );
                __eq__ &= ( SkillDescription_Index2 == arg.SkillDescription_Index2 );
                __eq__ &= ( BattleObj_SkillIndex == arg.BattleObj_SkillIndex );
                return __eq__;
            }
            public override void WritePacket(ReaL.Packet packet)
            {
                // The base protocol part goes first, then the fifteen fields from Write.
                ReaL.Protocol.Write( packet, (ReaL.Protocol) this );
                Write( packet, this );
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                // `this` cannot be passed by ref in a class, so a local reference is passed; Read
                // fills this object in place.
                Values arg_reference = this;
                Read( packet, ref arg_reference );
            }
            /// <summary>
            /// This list is the packet layout; Read mirrors it field for field, so adding, removing
            /// or moving a field needs both changed together.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write( packet, arg.SkillIndex );
                ReaL.Protocol.Write( packet, arg.SkillType );
                ReaL.Protocol.Write( packet, arg.AttributeType );
                ReaL.Protocol.Write( packet, arg.SkillLevel );
                ReaL.Protocol.Write( packet, arg.NextLevelSkillIndex );
                ReaL.Protocol.Write( packet, arg.InitCoolTime );
                ReaL.Protocol.Write( packet, arg.CoolTime );
                ReaL.Protocol.Write( packet, arg.Need_SP );
                ReaL.Protocol.Write( packet, arg.Need_CooltimeForPvE );
                ReaL.Protocol.Write( packet, arg.AtlasName );
                ReaL.Protocol.Write( packet, arg.SpriteName );
                ReaL.Protocol.Write( packet, arg.SkillName_Index );
                ReaL.Protocol.Write( packet, arg.SkillDescription_Index );
                ReaL.Protocol.Write( packet, arg.SkillDescription_Index2 );
                ReaL.Protocol.Write( packet, arg.BattleObj_SkillIndex );
            }
            /// <summary>
            /// Types must match Write exactly, e.g. SkillLevel as one byte and Need_SP as a short,
            /// or every following field is misread.
            /// </summary>
            public static void Read( ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read( packet, ref arg.SkillIndex );
                ReaL.Protocol.Read( packet, ref arg.SkillType );
                ReaL.Protocol.Read( packet, ref arg.AttributeType );
                ReaL.Protocol.Read( packet, ref arg.SkillLevel );
                ReaL.Protocol.Read( packet, ref arg.NextLevelSkillIndex );
                ReaL.Protocol.Read( packet, ref arg.InitCoolTime );
                ReaL.Protocol.Read( packet, ref arg.CoolTime );
                ReaL.Protocol.Read( packet, ref arg.Need_SP );
                ReaL.Protocol.Read( packet, ref arg.Need_CooltimeForPvE );
                ReaL.Protocol.Read( packet, ref arg.AtlasName );
                ReaL.Protocol.Read( packet, ref arg.SpriteName );
                ReaL.Protocol.Read( packet, ref arg.SkillName_Index );
                ReaL.Protocol.Read( packet, ref arg.SkillDescription_Index );
                ReaL.Protocol.Read( packet, ref arg.SkillDescription_Index2 );
                ReaL.Protocol.Read( packet, ref arg.BattleObj_SkillIndex );
            }
        } //Values

        /// <summary>
        /// Rows in the order they were added; WriteFile writes them in this order.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// Add assigns through the indexer, so a repeated key replaces the earlier entry here while
        /// list keeps both rows.
        /// </summary>
        public static Dictionary<int, Values > map = new Dictionary<int, Values >();
        public static void Add(Values item)
        {
            list.Add( item );
            map[item.SkillIndex] = item;
        }
        public static void ExcelLoad( string path, string language, string languageType )
        {
            // Kept outside the try so the catch can report the position that failed.
            int _row_ = 0;
            int _col_ = 0;
            TBL.ExcelImporter obj = new TBL.ExcelImporter();
                    try
                    {
            obj.Open(path);
            string[,] dataArray = obj.GetSheet( "SkillBase", language );
            list.Clear();
            // Sheet rows 0 to 3 are skipped; data begins at index 4, reported as row 5.
            _row_ = 4;
            for (; _row_ < dataArray.GetLength(0); ++_row_)
            {
                Values item = new Values();
                // "EOF" in any case, or an empty first cell, ends the table; rows below it are not
                // read.
                if (dataArray[_row_,0].ToUpper() == "EOF" || dataArray[_row_,0].Length == 0)
                    break;
                // A first cell starting with '#' skips that row only.
                if (dataArray[_row_,0][0] == '#')
                {
                continue;
                }
                // _col_ numbers the field being converted, not the sheet column.
                _col_ = 0;
                item.SkillIndex = System.Convert.ToInt32( dataArray[_row_, 0] );
                _col_ = 1;
                // Sheet column 1 is skipped; from here each field's sheet column is its _col_
                // value plus one, up to column 15.
                item.SkillType = System.Convert.ToString( dataArray[_row_, 2] );
                _col_ = 2;
                item.AttributeType = System.Convert.ToString( dataArray[_row_, 3] );
                _col_ = 3;
                // Convert.ToByte throws on values outside 0 to 255, which the catch reports with
                // col D.
                item.SkillLevel = System.Convert.ToByte( dataArray[_row_, 4] );
                _col_ = 4;
                item.NextLevelSkillIndex = System.Convert.ToInt32( dataArray[_row_, 5] );
                _col_ = 5;
                item.InitCoolTime = System.Convert.ToSingle( dataArray[_row_, 6] );
                _col_ = 6;
                item.CoolTime = System.Convert.ToSingle( dataArray[_row_, 7] );
                _col_ = 7;
                item.Need_SP = System.Convert.ToInt16( dataArray[_row_, 8] );
                _col_ = 8;
                item.Need_CooltimeForPvE = System.Convert.ToSingle( dataArray[_row_, 9] );
                _col_ = 9;
                item.AtlasName = System.Convert.ToString( dataArray[_row_, 10] );
                _col_ = 10;
                item.SpriteName = System.Convert.ToString( dataArray[_row_, 11] );
                _col_ = 11;
                item.SkillName_Index = System.Convert.ToInt32( dataArray[_row_, 12] );
                _col_ = 12;
                item.SkillDescription_Index = System.Convert.ToInt32( dataArray[_row_, 13] );
                _col_ = 13;

                item.SkillDescription_Index2 = System.Convert.ToInt32( dataArray[_row_, 14] );
                _col_ = 14;
                item.BattleObj_SkillIndex = System.Convert.ToInt32( dataArray[_row_, 15] );
                _col_ = 15;
                // Each key is compared with every row kept so far; a repeat throws, and the catch
                // reports col P because _col_ is already 15.
                foreach( Values _item_ in list ) {
                    if (_item_.SkillIndex == item.SkillIndex )
                        throw new Exception( "SkillBase.SkillIndex:" + _item_.SkillIndex .ToString() + ") Duplicated!!" );
                }
                Add( item );
            }
                    }
                    catch ( Exception e )
                    {
                        // Row is one-based (_row_ + 1) and the column letter is 'A' + _col_: a
                        // failure on SkillLevel at index 10 reads "row:11 col:D", followed by the
                        // inner exception text.
                        throw new Exception(" convert failure : excel(WD_Skill).sheet(SkillBase)"  + " row:" + ( _row_ + 1 ) + " col:" + System.Convert.ToChar( _col_ + 65 ) + "\n" + e.ToString() );
                    }
            obj.Dispose();
        }
        public static void ReadString( System.Collections.Generic.Dictionary<string, string> map )
        {
        }
        /// <summary>
        /// One packet is reused per row: cleared, filled, marked valid and appended as
        /// getPacketSize bytes; an empty list writes nothing.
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
    } //SkillBase
}
//TBL.WD_Skill
