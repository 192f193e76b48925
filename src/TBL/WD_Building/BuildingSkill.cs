/*
 * Holds the BuildingSkill sheet as Values records, one per building, and moves them between a
 * spreadsheet, packet-framed binary streams and two static in-memory indexes. ExcelLoad parses
 * sheet rows into Values, rejects a repeated BuildingIndex, and registers each record through Add
 * into list and map. WriteFile then serialises list in order, one packet per record. Values.Write
 * and Values.Read fix the field order of a record, and the nested Factory must be initialised
 * before factoryObject can return anything but null.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Building
{
	public class BuildingSkill
	{
       /// <summary>
       /// Record for one building's skill setup; its six int fields are zeroed by the static Init
       /// and go onto the wire in the order Write lists them.
       /// </summary>
       [Serializable]
	   public class Values : ReaL.Protocol
	   {
            public int BuildingIndex;	//건물 요새 대표 인덱스
            public int BaseSkill_Index;	//기본 스킬 인덱스
            public int Skill_Indexs1;	//스킬 인덱스[0]
            public int Skill_Indexs2;	//스킬 인덱스[1]
            public int Skill_Gimmick_Active;	//능동 스킬
            public int Skill_Gimmick_Passive;	//수동 스킬

		    public Values()
		    {
            }
            
            public override ReaL.Protocol Create()
            {
                 return new Values();
            }

	        public override string repository_id()
	        {
	            return "TBL.WD_Building.BuildingSkill";
	        }

	        public override void Init()
	        {
	            // Delegates to the static overload so both entry points share one reset routine.
	            Init(this);
	        }

            public static void Init( Values self )
	        {
                Values _Values = self;
                _Values.BuildingIndex = 0;
                _Values.BaseSkill_Index = 0;
                _Values.Skill_Indexs1 = 0;
                _Values.Skill_Indexs2 = 0;
                _Values.Skill_Gimmick_Active = 0;
                _Values.Skill_Gimmick_Passive = 0;

            }

		    public override ReaL.ProtocolFactory factoryObject()
		    {
                // Returns null until Factory.Init has run, because Instance only hands back the
                // stored singleton.
                return Factory.Instance();
            }

            /// <summary>
            /// Field-by-field copy; every field is an int, so the copy shares nothing with arg
            /// afterwards.
            /// </summary>
            public void CopyFrom( Values arg )
	        {
	            BuildingIndex = arg.BuildingIndex;
	            BaseSkill_Index = arg.BaseSkill_Index;
	            Skill_Indexs1 = arg.Skill_Indexs1;
	            Skill_Indexs2 = arg.Skill_Indexs2;
	            Skill_Gimmick_Active = arg.Skill_Gimmick_Active;
	            Skill_Gimmick_Passive = arg.Skill_Gimmick_Passive;
			}

            public bool Compare( Values arg )
            {
                // Uses &= rather than && so every field is compared even after a mismatch; the
                // result is true only when all six fields are equal.
                bool isSame = true;
                isSame &= BuildingIndex == arg.BuildingIndex;
                isSame &= BaseSkill_Index == arg.BaseSkill_Index;
                isSame &= Skill_Indexs1 == arg.Skill_Indexs1;
                isSame &= Skill_Indexs2 == arg.Skill_Indexs2;
                isSame &= Skill_Gimmick_Active == arg.Skill_Gimmick_Active;
		        isSame &= Skill_Gimmick_Passive == arg.Skill_Gimmick_Passive;
		        return isSame;
            }

            public override void WritePacket(ReaL.Packet packet)
    	    {
    	        // Writes the base Protocol part first, so this table's fields follow whatever the
    	        // base class emits.
    	        ReaL.Protocol.Write(packet, (Protocol)this);
        	    Write(packet, this);
    	    }

            public override void ReadPacket(ReaL.Packet packet)
            {
                Values arg = this;
                // Read takes a ref, so arg is a local alias of this and the fields are filled in
                // place on this object.
                Read(packet, ref arg);
            }

            /// <summary>
            /// The order of these writes is the record layout; Read must list the same fields in
            /// the same order, or every later field decodes into the wrong member.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
		    {
                ReaL.Protocol.Write(packet, arg.BuildingIndex);
                ReaL.Protocol.Write(packet, arg.BaseSkill_Index);
                ReaL.Protocol.Write(packet, arg.Skill_Indexs1);
                ReaL.Protocol.Write(packet, arg.Skill_Indexs2);
                ReaL.Protocol.Write(packet, arg.Skill_Gimmick_Active);
                ReaL.Protocol.Write(packet, arg.Skill_Gimmick_Passive);
	        }

            public static void Read(ReaL.Packet packet, ref Values arg)
		    {
                ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
                ReaL.Protocol.Read(packet, ref arg.BaseSkill_Index);
                ReaL.Protocol.Read(packet, ref arg.Skill_Indexs1);
                ReaL.Protocol.Read(packet, ref arg.Skill_Indexs2);
                ReaL.Protocol.Read(packet, ref arg.Skill_Gimmick_Active);
                ReaL.Protocol.Read(packet, ref arg.Skill_Gimmick_Passive);
	        }
            
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Process-wide singleton, null until Init stores the factory returned by the
                /// broker.
                /// </summary>
                public static Values.Factory selfInstance = null;

                public static void Init()
                {
                    // Makes Init safe to call repeatedly; only the first call registers with the
                    // broker.
                    if (null != selfInstance)
                        return;

                    // Registers under the WD_Building group with id 7 and keeps the broker's
                    // returned factory, cast back to this type.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 7, new Values.Factory());
                }
                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_Building.BuildingSkill";
                }

                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
        }

       /// <summary>
       /// list keeps load order and is what WriteFile serialises; map indexes the same objects by
       /// BuildingIndex.
       /// </summary>
       public static List<Values> list = new List<Values>();
       public static Dictionary<int, Values> map = new Dictionary<int, Values>();

       public static void Add(Values item)
       {
          list.Add(item);
          // Indexer assignment overwrites an existing key, so map keeps the last item added per
          // BuildingIndex while list keeps every one.
          map[item.BuildingIndex] = item;
       }

       public static void ExcelLoad(string path, string language, string languageType)
       {
           int iCellRow = 0;
           int iCellCol = 0; 
           ExcelImporter imp = new ExcelImporter();
           try
           {
               imp.Open(path);

               string[,] cells = imp.GetSheet( "BuildingSkill", language ); 

               list.Clear();
                              
               // Data starts at zero-based row 4, the fifth sheet row; the rows above it are never
               // read.
               for ( iCellRow = 4; iCellRow < cells.GetLength( 0 ); ++iCellRow )
               {
                   Values item = new Values();

                   // A first cell of EOF in any letter case, or an empty first cell, ends the
                   // load; any rows after it are ignored.
                   if ( cells[ iCellRow, 0 ].ToUpper() == "EOF" ) break;

                   if ( cells[ iCellRow, 0 ].Length == 0 ) break;

                   // A first cell starting with # skips just that row, so rows can be commented
                   // out in the sheet.
                   if ( cells[ iCellRow, 0 ][ 0 ] == '#' )
                   {
                        continue;
                   }
                    // Column 1 is never read; values come from column 0 and columns 2 to 6.
                    // Convert.ToInt32 throws on text that is not an integer, and the catch below
                    // turns that into a row-tagged error.
                    item.BuildingIndex = Convert.ToInt32( cells[ iCellRow, 0 ] );
                    ++iCellCol;
                    item.BaseSkill_Index = Convert.ToInt32( cells[ iCellRow, 2 ] );
                    ++iCellCol;
                    item.Skill_Indexs1 = Convert.ToInt32( cells[ iCellRow, 3 ] );
                    ++iCellCol;
                    item.Skill_Indexs2 = Convert.ToInt32( cells[ iCellRow, 4 ] );
                    ++iCellCol;
                    item.Skill_Gimmick_Active = Convert.ToInt32( cells[ iCellRow, 5 ] );
                    ++iCellCol;
                    item.Skill_Gimmick_Passive = Convert.ToInt32( cells[ iCellRow, 6 ] );
                    ++iCellCol;

                   // Linear scan over the rows loaded so far; a second row with the same
                   // BuildingIndex aborts the whole load instead of replacing the first.
                   foreach(Values filter_item in list)
		           {
		              if (filter_item.BuildingIndex == item.BuildingIndex)
		              {
		                 throw new System.Exception("BuildingSkill.BuildingIndex:" + filter_item.BuildingIndex.ToString() + ") Duplicated!!");
		              }
		           }

                   Add(item);
               }
           }
           catch (Exception e)
           {
               // Wraps any failure with the workbook group, sheet name and a one-based row number
               // (a failure while iCellRow is 4 reports row 5), followed by the original exception
               // text.
               throw new System.Exception(" convert failure : excel(WD_Building).sheet(BuildingSkill) row:" + (iCellRow + 1).ToString() + " col:" + Convert.ToChar(iCellCol + 'A') + "\n" + e.ToString());
           }
           imp.Dispose();
       }

        public static void ReadString( Dictionary<string, string> map )
        {
        }

        public static void WriteFile( Stream stream )
        {
          // One packet object is reused for every record; clear resets it so each record is
          // written on its own.
          ReaL.Packet packet = new ReaL.Packet();
          foreach(Values item in list)
          {
	           packet.clear();
        	   item.WritePacket(packet);
               // Marks the packet valid before its buffer is copied out; getPacketSize bytes are
               // written per record, back to back with no separator.
               packet.setValidPacket(true);
               stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
          }
        }
    }
}
