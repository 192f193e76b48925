/*
 * Holds the Base sheet of the building shop: one Values per entry, keyed by Index, carrying a
 * thumbnail name, a category string, two int fields and the BuildingIndex it refers to. ExcelLoad
 * reads the sheet into Values, rejects a repeated Index and stores each record through Add into
 * list and map. WriteFile serialises list one packet per record in the field order set by
 * Values.Write. The nested Factory registers this type with the protocol broker as id 0 of the
 * WD_BuildingShop group.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.WD_BuildingShop
{
	public class Base
	{
       /// <summary>
       /// Shop entry record mixing int and string fields, written to packets in the order Write
       /// lists them.
       /// </summary>
       [Serializable]
	   public class Values : ReaL.Protocol
	   {
            public int Index;
            /// <summary>
            /// String fields start as string.Empty, so a new or reset record never holds null
            /// strings.
            /// </summary>
            public string Thumbnail = string.Empty;	//썸네일
            public int Name;	//건물명
            public string CategoryType = string.Empty;	//카테고리
            public int Desc;	//설명
            public int BuildingIndex;	//건물관리 인덱스

		    public Values()
		    {
            }
            
            public override ReaL.Protocol Create()
            {
                 return new Values();
            }

	        public override string repository_id()
	        {
	            return "TBL.WD_BuildingShop.Base";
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
                // Strings are reset to string.Empty, not null, matching their initialisers.
                _Values.Thumbnail = string.Empty;
                _Values.Name = 0;
                _Values.CategoryType = string.Empty;
                _Values.Desc = 0;
                _Values.BuildingIndex = 0;

            }

		    public override ReaL.ProtocolFactory factoryObject()
		    {
                // Null until Factory.Init has run.
                return Factory.Instance();
            }

            /// <summary>
            /// Strings are copied by reference, but since strings are immutable, later changes to
            /// arg's fields cannot alter this copy.
            /// </summary>
            public void CopyFrom( Values arg )
	        {
	            Index = arg.Index;
	            Thumbnail = arg.Thumbnail;
	            Name = arg.Name;
	            CategoryType = arg.CategoryType;
	            Desc = arg.Desc;
	            BuildingIndex = arg.BuildingIndex;
			}

            public bool Compare( Values arg )
            {
                // For the string fields == compares contents, so two records with equal text but
                // different string objects still compare equal; &= checks every field.
                bool isSame = true;
                isSame &= Index == arg.Index;
                isSame &= Thumbnail == arg.Thumbnail;
                isSame &= Name == arg.Name;
                isSame &= CategoryType == arg.CategoryType;
                isSame &= Desc == arg.Desc;
		        isSame &= BuildingIndex == arg.BuildingIndex;
		        return isSame;
            }

            public override void WritePacket(ReaL.Packet packet)
    	    {
    	        ReaL.Protocol.Write(packet, (Protocol)this);
        	    Write(packet, this);
    	    }

            public override void ReadPacket(ReaL.Packet packet)
            {
                Values arg = this;
                Read(packet, ref arg);
            }

            /// <summary>
            /// Field order here is the record layout; ints and strings are interleaved, so Read
            /// must use the same order and types.
            /// </summary>
            public static void Write(ReaL.Packet packet, Values arg)
		    {
                ReaL.Protocol.Write(packet, arg.Index);
                ReaL.Protocol.Write(packet, arg.Thumbnail);
                ReaL.Protocol.Write(packet, arg.Name);
                ReaL.Protocol.Write(packet, arg.CategoryType);
                ReaL.Protocol.Write(packet, arg.Desc);
                ReaL.Protocol.Write(packet, arg.BuildingIndex);
	        }

            public static void Read(ReaL.Packet packet, ref Values arg)
		    {
                ReaL.Protocol.Read(packet, ref arg.Index);
                ReaL.Protocol.Read(packet, ref arg.Thumbnail);
                ReaL.Protocol.Read(packet, ref arg.Name);
                ReaL.Protocol.Read(packet, ref arg.CategoryType);
                ReaL.Protocol.Read(packet, ref arg.Desc);
                ReaL.Protocol.Read(packet, ref arg.BuildingIndex);
	        }
            
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Singleton factory, null until Init.
                /// </summary>
                public static Values.Factory selfInstance = null;

                public static void Init()
                {
                    if (null != selfInstance)
                        return;

                    // Registered as id 0 in the WD_BuildingShop group; Need uses id 1 in the same
                    // group, and Loader writes both tables into one file.
                    selfInstance = (Values.Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_BuildingShop", 0, new Values.Factory());
                }
                public static Values.Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_BuildingShop.Base";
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
          // Keyed by Index, not BuildingIndex, so several entries may point at the same building.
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

               string[,] cells = imp.GetSheet( "Base", language ); 

               list.Clear();
                              
               // Data starts at zero-based row 3, the fourth sheet row; this sheet has no # skip,
               // so a key cell starting with # reaches Convert.ToInt32 and fails the load.
               for ( iCellRow = 3; iCellRow < cells.GetLength( 0 ); ++iCellRow )
               {
                   Values item = new Values();

                   if ( cells[ iCellRow, 0 ].ToUpper() == "EOF" ) break;

                   if ( cells[ iCellRow, 0 ].Length == 0 ) break;

                    // Column 1 is never read; values come from column 0 and columns 2 to 6.
                    item.Index = Convert.ToInt32( cells[ iCellRow, 0 ] );
                    ++iCellCol;
                    // Convert.ToString of a string returns the same text, so the cell is stored as
                    // is.
                    item.Thumbnail = Convert.ToString( cells[ iCellRow, 2 ] );
                    ++iCellCol;
                    item.Name = Convert.ToInt32( cells[ iCellRow, 3 ] );
                    ++iCellCol;
                    item.CategoryType = Convert.ToString( cells[ iCellRow, 4 ] );
                    ++iCellCol;
                    item.Desc = Convert.ToInt32( cells[ iCellRow, 5 ] );
                    ++iCellCol;
                    item.BuildingIndex = Convert.ToInt32( cells[ iCellRow, 6 ] );
                    ++iCellCol;

                   // A repeated Index in a later row aborts the load rather than replacing the
                   // earlier entry.
                   foreach(Values filter_item in list)
		           {
		              if (filter_item.Index == item.Index)
		              {
		                 throw new System.Exception("Base.Index:" + filter_item.Index.ToString() + ") Duplicated!!");
		              }
		           }

                   Add(item);
               }
           }
           catch (Exception e)
           {
               // Reports the sheet and a one-based row number, e.g. iCellRow 3 is reported as row
               // 4, followed by the original exception.
               throw new System.Exception(" convert failure : excel(WD_BuildingShop).sheet(Base) row:" + (iCellRow + 1).ToString() + " col:" + Convert.ToChar(iCellCol + 'A') + "\n" + e.ToString());
           }
           imp.Dispose();
       }

        public static void ReadString( Dictionary<string, string> map )
        {
        }

        public static void WriteFile( Stream stream )
        {
          // One reusable packet; clear empties it before each record.
          ReaL.Packet packet = new ReaL.Packet();
          foreach(Values item in list)
          {
	           packet.clear();
        	   item.WritePacket(packet);
               // Marks the packet valid, then appends getPacketSize bytes of it to the stream.
               packet.setValidPacket(true);
               stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
          }
        }
    }
}
