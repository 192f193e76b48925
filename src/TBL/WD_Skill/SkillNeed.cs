/*
 * Holds the skill requirement table, one row per skill index with an HP amount, an HP rate and a
 * trigger type with its value. Rows come from the "SkillNeed" sheet through ExcelLoad or from
 * decoded packets through Add. They are kept in the static list in arrival order and in map keyed
 * by SkillIndex. Values is a ReaL.Protocol whose Write and Read fix the field order in each
 * packet, and its factory is registered for group "WD_Skill", number 1. SkillIndex is keyed like
 * SkillBase's, but nothing here checks that a matching SkillBase row exists.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TBL.WD_Skill
{
//  1.SkillNeed
    public class SkillNeed
    {
//          0.스킬 인덱스
//          1.필요 HP 값
//          2.필요 HP 확률
//          3.트리거 조건 타입
//          4.트리거 수치 값
        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            /// <summary>
            /// Row key: unique within one ExcelLoad of this sheet, and the map key for Add.
            /// </summary>
            public int      SkillIndex;
            public int      HPAmount;
            public float    HPRate;
            /// <summary>
            /// Held as text from sheet column 4; TriggerValue below is its number from column 5.
            /// </summary>
            public string   TriggerType                     = string.Empty;             // s30
            public float    TriggerValue;

//          0.스킬 인덱스
//          1.필요 HP 값
//          2.필요 HP 확률
//          3.트리거 조건 타입
//          4.트리거 수치 값
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Null until Init registers the factory, so factoryObject returns null before
                /// that.
                /// </summary>
                public static Factory selfInstance = null;
                public static void Init()
                {
                    // Later calls return here, so the factory is registered once.
                    if (selfInstance != null)
                        return;
                    selfInstance = (Factory) ReaL.ProtocolBroker.registProtocolFactory(
                        "WD_Skill",1,new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }
                public override string repository_id()
                {
                    return "TBL.WD_Skill.SkillNeed";
                }
                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
                        

            public override ReaL.Protocol Create()
            {
                return new Values();
            }
            /// <summary>
            /// Loader.ReadStream dispatches on this string to SkillNeed.Add.
            /// </summary>
            public override string repository_id()
            {
                return "TBL.WD_Skill.SkillNeed";
            }
            public override void Init()
            {
                Init(this);
            }
            
            /// <summary>
            /// Numbers go to zero and TriggerType to empty, as in a new row.
            /// </summary>
            public static void Init( Values self )
            {
                self.SkillIndex = 0;                            // n  
                self.HPAmount = 0;                              // n
                self.HPRate = 0.0f;
                self.TriggerType = string.Empty;                // s30
                self.TriggerValue = 0.0f;
            }
            public override ReaL.ProtocolFactory factoryObject()
            {
                return Factory.Instance();
            }        
            /// <summary>
            /// Strings are immutable, so copying the TriggerType reference leaves the rows
            /// independent.
            /// </summary>
            public void CopyFrom( Values arg )
            {
                SkillIndex = arg.SkillIndex;
                HPAmount = arg.HPAmount;
                HPRate = arg.HPRate;
                TriggerType = arg.TriggerType;
                TriggerValue = arg.TriggerValue;
            }
            public bool Compare( Values arg )
            {
                // &= compares all five fields; floats compare exactly, so the result is true only
                // when every field matches.
                bool __eq__ = true;
                __eq__ &= ( SkillIndex == arg.SkillIndex );
                __eq__ &= ( HPAmount == arg.HPAmount );
                __eq__ &= ( HPRate == arg.HPRate );
                __eq__ &= ( TriggerType == arg.TriggerType );
                __eq__ &= ( TriggerValue == arg.TriggerValue );
                return __eq__;
            }
            public override void WritePacket(ReaL.Packet packet)
            {
                // The base protocol part first, then the five fields.
                ReaL.Protocol.Write( packet, (ReaL.Protocol) this );
                Write( packet, this );
            }
            public override void ReadPacket(ReaL.Packet packet)
            {
                // `this` cannot be passed by ref in a class; the local reference lets Read fill
                // this object.
                Values arg_reference = this;
                Read( packet, ref arg_reference );
            }
            /// <summary>
            /// Packet layout: Read must list the same fields in the same order and types.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
            {
                ReaL.Protocol.Write( packet, arg.SkillIndex );
                ReaL.Protocol.Write( packet, arg.HPAmount );
                ReaL.Protocol.Write( packet, arg.HPRate );
                ReaL.Protocol.Write( packet, arg.TriggerType );
                ReaL.Protocol.Write( packet, arg.TriggerValue );
            }
            public static void Read( ReaL.Packet packet, ref Values arg)
            {
                ReaL.Protocol.Read( packet, ref arg.SkillIndex );
                ReaL.Protocol.Read( packet, ref arg.HPAmount );
                ReaL.Protocol.Read( packet, ref arg.HPRate );
                ReaL.Protocol.Read( packet, ref arg.TriggerType );
                ReaL.Protocol.Read( packet, ref arg.TriggerValue );
            }
        } //Values

        /// <summary>
        /// Rows in arrival order, as WriteFile writes them.
        /// </summary>
        public static List<Values> list = new List<Values>();
        /// <summary>
        /// A repeated key replaces the earlier entry here while list keeps both.
        /// </summary>
        public static Dictionary<int, Values > map = new Dictionary<int, Values >();
        public static void Add(Values item)
        {
            list.Add( item );
            map[item.SkillIndex] = item;
        }
        public static void ExcelLoad( string path, string language, string languageType )
        {
            int _row_ = 0;
            int _col_ = 0;
            TBL.ExcelImporter obj = new TBL.ExcelImporter();
                    try
                    {
            obj.Open(path);
            string[,] dataArray = obj.GetSheet( "SkillNeed", language );
            list.Clear();
            // Sheet rows 0 to 3 are skipped; index 4 is reported as row 5.
            _row_ = 4;
            for (; _row_ < dataArray.GetLength(0); ++_row_)
            {
                Values item = new Values();
                // "EOF" in any case, or an empty first cell, ends reading.
                if (dataArray[_row_,0].ToUpper() == "EOF" || dataArray[_row_,0].Length == 0)
                    break;
                // Rows whose first cell starts with '#' are skipped.
                if (dataArray[_row_,0][0] == '#')
                {
                continue;
                }
                _col_ = 0;
                item.SkillIndex = System.Convert.ToInt32( dataArray[_row_, 0] );
                _col_ = 1;
                // Sheet column 1 is skipped; _col_ is one less than the sheet column for these
                // fields.
                item.HPAmount = System.Convert.ToInt32( dataArray[_row_, 2] );
                _col_ = 2;
                // Convert.ToSingle follows the current culture's number format.
                item.HPRate = System.Convert.ToSingle( dataArray[_row_, 3] );
                _col_ = 3;
                item.TriggerType = System.Convert.ToString( dataArray[_row_, 4] );
                _col_ = 4;
                item.TriggerValue = System.Convert.ToSingle( dataArray[_row_, 5] );
                _col_ = 5;
                // A repeated key throws, reported as col F since _col_ is already 5.
                foreach( Values _item_ in list ) {
                    if (_item_.SkillIndex == item.SkillIndex )
                        throw new Exception( "SkillNeed.SkillIndex:" + _item_.SkillIndex .ToString() + ") Duplicated!!" );
                }
                Add( item );
            }
                    }
                    catch ( Exception e )
                    {
                        // Row is _row_ + 1 and the column letter is 'A' + _col_, so a bad HPRate
                        // at index 7 reads "row:8 col:C".
                        throw new Exception(" convert failure : excel(WD_Skill).sheet(SkillNeed)"  + " row:" + ( _row_ + 1 ) + " col:" + System.Convert.ToChar( _col_ + 65 ) + "\n" + e.ToString() );
                    }
            obj.Dispose();
        }
        public static void ReadString( System.Collections.Generic.Dictionary<string, string> map )
        {
        }
        /// <summary>
        /// Each row becomes one packet appended to the stream; an empty list writes nothing.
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
    } //SkillNeed
}
//TBL.WD_Skill
