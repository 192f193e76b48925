/*
 * Holds the Need sheet of the building shop: for each entry Index, the costs and prerequisite
 * building and hero indexes for construction, as five int fields. ExcelLoad reads the sheet into
 * Values, rejects a repeated Index and stores each record through Add into list and map. WriteFile
 * serialises list one packet per record in the order set by Values.Write. The nested Factory
 * registers this type with the protocol broker as id 1 of the WD_BuildingShop group.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_BuildingShop
{
	public class Need
	{
       /// <summary>
       /// Construction requirement record; all five fields are ints and are written in the order
       /// Write lists them.
       /// </summary>
       [Serializable]
	   public class Values : ReaL.Protocol
	   {
            public int Index;
            public int NeedZen;	//건설에 필요한 금액
            public int NeedCrystal;	//건설에 필요한 비취
            public int NeedBuildingIndex;	//건설에 필요한 성 인덱스
            public int NeedHeroIndex;	//건설에 필요한 영웅 인덱스

		    public Values()
		    {
            }
            
            public override ReaL.Protocol Create()
            {
                 return new Values();
            }

	        public override string repository_id()
	        {
	            return "TBL.WD_BuildingShop.Need";
	        }

	        public override void Init()
	        {
	            // Shares the reset logic of the static overload.
	            Init(this);
	        }

            public static void Init( Values self )
	        {
                Values _Values = self;
                _Values.Index = 0;
                _Values.NeedZen = 0;
                _Values.NeedCrystal = 0;
                _Values.NeedBuildingIndex = 0;
                _Values.NeedHeroIndex = 0;

            }

		    public override ReaL.ProtocolFactory factoryObject()
		    {
                // Null until Factory.Init has run.
                return Factory.Instance();
            }

            /// <summary>
            /// Copies the five int fields, leaving no shared state with arg.
            /// </summary>
            public void CopyFrom( Values arg )
	        {
	            Index = arg.Index;
	            NeedZen = arg.NeedZen;
	            NeedCrystal = arg.NeedCrystal;
	            NeedBuildingIndex = arg.NeedBuildingIndex;
	            NeedHeroIndex = arg.NeedHeroIndex;
			}

            public bool Compare( Values arg )
            {
                // &= compares every field; the result is true only if all five match.
                bool isSame = true;
                isSame &= Index == arg.Index;
                isSame &= NeedZen == arg.NeedZen;
                isSame &= NeedCrystal == arg.NeedCrystal;
                isSame &= NeedBuildingIndex == arg.NeedBuildingIndex;
		        isSame &= NeedHeroIndex == arg.NeedHeroIndex;
		        return isSame;
            }

            public override void WritePacket(ReaL.Packet packet)
    	    {
    	        // The base Protocol part goes first, then the requirement fields.
    	        ReaL.Protocol.Write(packet, (Protocol)this);
        	    Write(packet, this);
    	    }

            public override void ReadPacket(ReaL.Packet packet)
            {
                // arg is an alias of this, so the fields are filled in place.
                Values arg = this;
                Read(packet, ref arg);
            }

            /// <summary>
            /// This order is the record layout that Read and stored files depend on.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
		    {
                ReaL.Protocol.Write(packet, arg.Index);
                ReaL.Protocol.Write(packet, arg.NeedZen);
                ReaL.Protocol.Write(packet, arg.NeedCrystal);
                ReaL.Protocol.Write(packet, arg.NeedBuildingIndex);
                ReaL.Protocol.Write(packet, arg.NeedHeroIndex);
	        }

            /// <summary>
            /// Must read the same fields in the same order as Write.
            /// </summary>
            public static void Read(ReaL.Packet packet, ref Values arg)
		    {
                ReaL.Protocol.Read(packet, ref arg.Index);
                ReaL.Protocol.Read(packet, ref arg.NeedZen);
                ReaL.Protocol.Read(packet, ref arg.NeedCrystal);
                ReaL.Protocol.Read(packet, ref arg.NeedBuildingIndex);
                ReaL.Protocol.Read(packet, ref arg.NeedHeroIndex);
	        }
            
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Singleton factory, null until Init.
                /// </summary>
                public static Values.Factory selfInstance = null;

                public static void Init()
                {
                    // Later Init calls return early, so the broker sees one registration.
                    if (null != selfInstance)
                        return;

                    // Registered as id 1 in the WD_BuildingShop group, next to Base at id 0.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_BuildingShop", 1, new Values.Factory());
                }
                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_BuildingShop.Need";
                }

                public override ReaL.Protocol Create()
                {
                    return new Values();
                }
            }
        }

       public static List<Values> list = new List<Values>();
       public static Dictionary<int, Values> map = new Dictionary<int, Values>();

       public static void Add(Values item)
       {
          list.Add(item);
          // A repeated Index replaces the map entry while list keeps every item.
          map[item.Index] = item;
       }

       public static void ExcelLoad(string path, string language)
       {
           int iCellRow = 0;
           int iCellCol = 0; 
           ExcelImporter imp = new ExcelImporter();
           try
           {
               imp.Open(path);

               string[,] cells = imp.GetSheet( "Need", language ); 

               list.Clear();
                              
               // First data row is zero-based row 3, the fourth sheet row; there is no # skip on
               // this sheet.
               for ( iCellRow = 3; iCellRow < cells.GetLength( 0 ); ++iCellRow )
               {
                   Values item = new Values();

                   // An EOF key cell in any letter case or an empty key cell stops reading.
                   if ( cells[ iCellRow, 0 ].ToUpper() == "EOF" ) break;

                   if ( cells[ iCellRow, 0 ].Length == 0 ) break;

                    // Column 1 is never read; a non-integer cell makes Convert.ToInt32 throw,
                    // which the catch reports with the row.
                    item.Index = Convert.ToInt32( cells[ iCellRow, 0 ] );
                    ++iCellCol;
                    item.NeedZen = Convert.ToInt32( cells[ iCellRow, 2 ] );
                    ++iCellCol;
                    item.NeedCrystal = Convert.ToInt32( cells[ iCellRow, 3 ] );
                    ++iCellCol;
                    item.NeedBuildingIndex = Convert.ToInt32( cells[ iCellRow, 4 ] );
                    ++iCellCol;
                    item.NeedHeroIndex = Convert.ToInt32( cells[ iCellRow, 5 ] );
                    ++iCellCol;

                   // A second row with an Index already loaded aborts the whole load.
                   foreach(Values filter_item in list)
		           {
		              if (filter_item.Index == item.Index)
		              {
		                 throw new System.Exception("Need.Index:" + filter_item.Index.ToString() + ") Duplicated!!");
		              }
		           }

                   Add(item);
               }
           }
           catch (Exception e)
           {
               // Adds the sheet name and one-based row number (iCellRow 7 becomes row 8) to the
               // original exception text.
               throw new System.Exception(" convert failure : excel(WD_BuildingShop).sheet(Need) row:" + (iCellRow + 1).ToString() + " col:" + Convert.ToChar(iCellCol + 'A') + "\n" + e.ToString());
           }
           imp.Dispose();
       }

        public static void ReadString( Dictionary<string, string> map )
        {
        }

        public static void WriteFile( Stream stream )
        {
          // One packet is cleared and refilled per record.
          ReaL.Packet packet = new ReaL.Packet();
          foreach(Values item in list)
          {
	           packet.clear();
        	   item.WritePacket(packet);
               // The packet is marked valid before getPacketSize bytes are appended, with no
               // separator between records.
               packet.setValidPacket(true);
               stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
          }
        }
    }
}
