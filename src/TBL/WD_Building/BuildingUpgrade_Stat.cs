/*
 * Holds the BuildingUpgrade_Stat sheet, one Values record of combat stats per building, and moves
 * it between a spreadsheet, packet-framed binary streams and two static indexes. ExcelLoad
 * converts each data row into a Values, parsing float, int and short columns, refuses a repeated
 * BuildingIndex and stores the record through Add into list and map. WriteFile writes list back
 * out one packet per record, using the field order fixed by Values.Write and Values.Read. The
 * nested Factory registers the type with the protocol broker and must be initialised before
 * factoryObject returns a non-null factory.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_Building
{
	public class BuildingUpgrade_Stat
	{
       /// <summary>
       /// Record of one building's stats: a key, nine float or int values and a short shown in the
       /// upgrade UI, written to packets in the order Write lists them.
       /// </summary>
       [Serializable]
	   public class Values : ReaL.Protocol
	   {
            public int BuildingIndex;	//건물 요새 대표 인덱스
            public float AtkRate_Hero;	//영웅 대상 공격 배율
            public float AtkRate_Soldier;	//병사 대상 공격 배율
            public float AtkRate_Building;	//건물 대상 공격 배율
            public float RangeDmg_Reduce;	//원거리공격 데미지 감소량
            public int HitPoint;	//체력
            public float AtkPoint;	//공격력
            public float DefPoint;	//공격력에 대한 방어력
            public float DetectRange;	//적 탐색거리
            public float AtkDelay;	//공격사이의 대기시간
            public float AtkRate;	//건설중일때 공격력 보정율
            /// <summary>
            /// A 16-bit short, so sheet values for it must lie between -32768 and 32767.
            /// </summary>
            public short UIAtkSpeed;	//업그레이드 UI에 표시하는 공격속도

		    public Values()
		    {
            }
            
            public override ReaL.Protocol Create()
            {
                 return new Values();
            }

	        public override string repository_id()
	        {
	            return "TBL.WD_Building.BuildingUpgrade_Stat";
	        }

	        public override void Init()
	        {
	            // Delegates to the static overload so both reset paths stay identical.
	            Init(this);
	        }

            public static void Init( Values self )
	        {
                Values _Values = self;
                _Values.BuildingIndex = 0;
                _Values.AtkRate_Hero = 0.0f;
                _Values.AtkRate_Soldier = 0.0f;
                _Values.AtkRate_Building = 0.0f;
                _Values.RangeDmg_Reduce = 0.0f;
                _Values.HitPoint = 0;
                _Values.AtkPoint = 0.0f;
                _Values.DefPoint = 0.0f;
                _Values.DetectRange = 0.0f;
                _Values.AtkDelay = 0.0f;
                _Values.AtkRate = 0.0f;
                // The cast keeps the assigned value typed as short, matching the field.
                _Values.UIAtkSpeed = (short)0;

            }

		    public override ReaL.ProtocolFactory factoryObject()
		    {
                // Null until Factory.Init has stored the singleton.
                return Factory.Instance();
            }

            /// <summary>
            /// Copies all twelve value-type fields, so the copy holds no references into arg.
            /// </summary>
            public void CopyFrom( Values arg )
	        {
	            BuildingIndex = arg.BuildingIndex;
	            AtkRate_Hero = arg.AtkRate_Hero;
	            AtkRate_Soldier = arg.AtkRate_Soldier;
	            AtkRate_Building = arg.AtkRate_Building;
	            RangeDmg_Reduce = arg.RangeDmg_Reduce;
	            HitPoint = arg.HitPoint;
	            AtkPoint = arg.AtkPoint;
	            DefPoint = arg.DefPoint;
	            DetectRange = arg.DetectRange;
	            AtkDelay = arg.AtkDelay;
	            AtkRate = arg.AtkRate;
	            UIAtkSpeed = arg.UIAtkSpeed;
			}

            public bool Compare( Values arg )
            {
                // Every field is compared because &= does not short-circuit; the float fields use
                // exact ==, so values that differ only by rounding, such as 0.1f+0.2f against
                // 0.3f, make the result false.
                bool isSame = true;
                isSame &= BuildingIndex == arg.BuildingIndex;
                isSame &= AtkRate_Hero == arg.AtkRate_Hero;
                isSame &= AtkRate_Soldier == arg.AtkRate_Soldier;
                isSame &= AtkRate_Building == arg.AtkRate_Building;
                isSame &= RangeDmg_Reduce == arg.RangeDmg_Reduce;
                isSame &= HitPoint == arg.HitPoint;
                isSame &= AtkPoint == arg.AtkPoint;
                isSame &= DefPoint == arg.DefPoint;
                isSame &= DetectRange == arg.DetectRange;
                isSame &= AtkDelay == arg.AtkDelay;
                isSame &= AtkRate == arg.AtkRate;
		        isSame &= UIAtkSpeed == arg.UIAtkSpeed;
		        return isSame;
            }

            public override void WritePacket(ReaL.Packet packet)
    	    {
    	        // The base Protocol part is written ahead of the stat fields.
    	        ReaL.Protocol.Write(packet, (Protocol)this);
        	    Write(packet, this);
    	    }

            public override void ReadPacket(ReaL.Packet packet)
            {
                // arg aliases this, so Read fills this object's fields in place.
                Values arg = this;
                Read(packet, ref arg);
            }

            /// <summary>
            /// This sequence is the wire layout of a record. Each call picks the Write overload for
            /// the field's type, so changing a field's type changes how it is encoded, and Read
            /// must follow the same order and types.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
		    {
                ReaL.Protocol.Write(packet, arg.BuildingIndex);
                ReaL.Protocol.Write(packet, arg.AtkRate_Hero);
                ReaL.Protocol.Write(packet, arg.AtkRate_Soldier);
                ReaL.Protocol.Write(packet, arg.AtkRate_Building);
                ReaL.Protocol.Write(packet, arg.RangeDmg_Reduce);
                ReaL.Protocol.Write(packet, arg.HitPoint);
                ReaL.Protocol.Write(packet, arg.AtkPoint);
                ReaL.Protocol.Write(packet, arg.DefPoint);
                ReaL.Protocol.Write(packet, arg.DetectRange);
                ReaL.Protocol.Write(packet, arg.AtkDelay);
                ReaL.Protocol.Write(packet, arg.AtkRate);
                ReaL.Protocol.Write(packet, arg.UIAtkSpeed);
	        }

            /// <summary>
            /// Must mirror Write field for field; a skipped or reordered line shifts every later
            /// field onto the wrong bytes.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref Values arg)
		    {
                ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
                ReaL.Protocol.Read(packet, ref arg.AtkRate_Hero);
                ReaL.Protocol.Read(packet, ref arg.AtkRate_Soldier);
                ReaL.Protocol.Read(packet, ref arg.AtkRate_Building);
                ReaL.Protocol.Read(packet, ref arg.RangeDmg_Reduce);
                ReaL.Protocol.Read(packet, ref arg.HitPoint);
                ReaL.Protocol.Read(packet, ref arg.AtkPoint);
                ReaL.Protocol.Read(packet, ref arg.DefPoint);
                ReaL.Protocol.Read(packet, ref arg.DetectRange);
                ReaL.Protocol.Read(packet, ref arg.AtkDelay);
                ReaL.Protocol.Read(packet, ref arg.AtkRate);
                ReaL.Protocol.Read(packet, ref arg.UIAtkSpeed);
	        }
            
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Singleton factory, null until Init runs.
                /// </summary>
                public static Values.Factory selfInstance = null;

                public static void Init()
                {
                    // Repeated Init calls return early, so registration happens only once.
                    if (null != selfInstance)
                        return;

                    // Registers under the WD_Building group with id 6.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Building", 6, new Values.Factory());
                }
                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_Building.BuildingUpgrade_Stat";
                }

                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
        }

       /// <summary>
       /// list is the ordered set WriteFile writes; map points at the same objects keyed by
       /// BuildingIndex.
       /// </summary>
       public static List<Values> list = new List<Values>();
       public static Dictionary<int, Values> map = new Dictionary<int, Values>();

       public static void Add(Values item)
       {
          list.Add(item);
          // A repeated key replaces the map entry while list keeps both objects.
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

               string[,] cells = imp.GetSheet( "BuildingUpgrade_Stat", language ); 

               list.Clear();
                              
               // Zero-based row 4, the fifth row of the sheet, is the first data row.
               for ( iCellRow = 4; iCellRow < cells.GetLength( 0 ); ++iCellRow )
               {
                   Values item = new Values();

                   // EOF in any case or an empty key cell stops reading; anything below is
                   // ignored.
                   if ( cells[ iCellRow, 0 ].ToUpper() == "EOF" ) break;

                   if ( cells[ iCellRow, 0 ].Length == 0 ) break;

                   // A key cell starting with # skips only that row.
                   if ( cells[ iCellRow, 0 ][ 0 ] == '#' )
                   {
                        continue;
                   }
                    item.BuildingIndex = Convert.ToInt32( cells[ iCellRow, 0 ] );
                    ++iCellCol;
                    // Convert.ToSingle parses with the current culture, so the decimal separator
                    // accepted in these cells depends on the machine's culture settings; column 1
                    // is never read.
                    item.AtkRate_Hero = Convert.ToSingle( cells[ iCellRow, 2 ] );
                    ++iCellCol;
                    item.AtkRate_Soldier = Convert.ToSingle( cells[ iCellRow, 3 ] );
                    ++iCellCol;
                    item.AtkRate_Building = Convert.ToSingle( cells[ iCellRow, 4 ] );
                    ++iCellCol;
                    item.RangeDmg_Reduce = Convert.ToSingle( cells[ iCellRow, 5 ] );
                    ++iCellCol;
                    // HitPoint is parsed as an int, so fractional text such as 1.5 throws here
                    // instead of being rounded.
                    item.HitPoint = Convert.ToInt32( cells[ iCellRow, 6 ] );
                    ++iCellCol;
                    item.AtkPoint = Convert.ToSingle( cells[ iCellRow, 7 ] );
                    ++iCellCol;
                    item.DefPoint = Convert.ToSingle( cells[ iCellRow, 8 ] );
                    ++iCellCol;
                    item.DetectRange = Convert.ToSingle( cells[ iCellRow, 9 ] );
                    ++iCellCol;
                    item.AtkDelay = Convert.ToSingle( cells[ iCellRow, 10 ] );
                    ++iCellCol;
                    item.AtkRate = Convert.ToSingle( cells[ iCellRow, 11 ] );
                    ++iCellCol;
                    // Convert.ToInt16 throws an OverflowException for numbers outside the short
                    // range, for example 40000, which the catch reports with the row.
                    item.UIAtkSpeed = Convert.ToInt16( cells[ iCellRow, 12 ] );
                    ++iCellCol;

                   // Any earlier row with the same BuildingIndex aborts the load with a duplicate
                   // error.
                   foreach(Values filter_item in list)
		           {
		              if (filter_item.BuildingIndex == item.BuildingIndex)
		              {
		                 throw new System.Exception("BuildingUpgrade_Stat.BuildingIndex:" + filter_item.BuildingIndex.ToString() + ") Duplicated!!");
		              }
		           }

                   Add(item);
               }
           }
           catch (Exception e)
           {
               // Rethrows with the sheet name, a one-based row number (iCellRow 10 is reported as
               // row 11) and the original exception text.
               throw new System.Exception(" convert failure : excel(WD_Building).sheet(BuildingUpgrade_Stat) row:" + (iCellRow + 1).ToString() + " col:" + Convert.ToChar(iCellCol + 'A') + "\n" + e.ToString());
           }
           imp.Dispose();
       }

        public static void ReadString( Dictionary<string, string> map )
        {
        }

        public static void WriteFile( Stream stream )
        {
          // A single packet is cleared and refilled for each record.
          ReaL.Packet packet = new ReaL.Packet();
          foreach(Values item in list)
          {
	           packet.clear();
        	   item.WritePacket(packet);
               // The packet is marked valid before getPacketSize bytes of its buffer are appended
               // to the stream.
               packet.setValidPacket(true);
               stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
          }
        }
    }
}
