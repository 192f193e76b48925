/*
 * Holds the TutorialFree table as a static list plus a map keyed by AutoIndex, filled from the
 * "TutorialFree" sheet or from decoded packets. WriteFile writes one packet per row: the Protocol
 * part, then six fields, in the same order that Read expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ReaL.ExcelUtility;
using ReaL;

namespace TBL.WD_Tutorial
{
	public class TutorialFree
	{
		/// <summary>
		/// One table row. The field order used in Write and Read is the stored layout, so both
		/// methods must change together.
		/// </summary>
		[Serializable]
		public class Values : Protocol
		{
			public int AutoIndex;		//	일련번호
			public string Type = string.Empty;		//	함정타입
			public int Building_Index;		//	건물ID
			public int Count;		//	생성되는 자동타워 개수
			public int Soldier_Index;		//	병사ID
			public int Level;		//	병사레벨
			public Values(){}
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Tutorial.TutorialFree"; }
			/// <summary>
			/// Sets every field back to 0 or the empty string.
			/// </summary>
			public override void Init() { Init( this ); }
			public static void Init(Values self)
			{
				self.AutoIndex = 0;
				self.Type = string.Empty;
				self.Building_Index = 0;
				self.Count = 0;
				self.Soldier_Index = 0;
				self.Level = 0;
			}
			/// <summary>
			/// Stays null until Factory.Init has registered the factory.
			/// </summary>
			public override ProtocolFactory factoryObject()
			{
				return TutorialFree.Values.Factory.Instance();
			}
			public void CopyFrom ( Values arg )
			{
				AutoIndex = arg.AutoIndex;
				Type = arg.Type;
				Building_Index = arg.Building_Index;
				Count = arg.Count;
				Soldier_Index = arg.Soldier_Index;
				Level = arg.Level;
			}
			/// <summary>
			/// All six comparisons run. Type is compared by string value.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool ret = true;
				ret &= ( AutoIndex == arg.AutoIndex );
				ret &= ( Type == arg.Type );
				ret &= ( Building_Index == arg.Building_Index );
				ret &= ( Count == arg.Count );
				ret &= ( Soldier_Index == arg.Soldier_Index );
				ret &= ( Level == arg.Level );
				return ret;
			}
			/// <summary>
			/// The base Protocol part is written first, then the fields. Read must read the fields
			/// in exactly the order written here.
			/// </summary>
			public override void WritePacket( Packet packet )
			{
				Write( packet, (Protocol)this );
				Write( packet, this );
			}
			/// <summary>
			/// The local copy exists only because `this` cannot be passed by ref in a class.
			/// </summary>
			public override void ReadPacket( Packet packet )
			{
				Values tempThis = this;
				Read( packet, ref tempThis );
			}
			public static void Write( Packet packet, Values arg )
			{
				Write( packet, arg.AutoIndex );
				Write( packet, arg.Type );
				Write( packet, arg.Building_Index );
				Write( packet, arg.Count );
				Write( packet, arg.Soldier_Index );
				Write( packet, arg.Level );
			}
			public static void Read( Packet packet, ref Values arg )
			{
				Read( packet, ref arg.AutoIndex );
				Read( packet, ref arg.Type );
				Read( packet, ref arg.Building_Index );
				Read( packet, ref arg.Count );
				Read( packet, ref arg.Soldier_Index );
				Read( packet, ref arg.Level );
			}
			public class Factory : ProtocolFactory
			{
				public Factory(){}
				public static TutorialFree.Values.Factory selfInstance = null;
				/// <summary>
				/// Registers a single instance under group "WD_Tutorial" with index 2; later calls
				/// do nothing.
				/// </summary>
				public static void Init()
				{
					if( selfInstance != null )
						return;
					
					selfInstance = (TutorialFree.Values.Factory)ProtocolBroker.registProtocolFactory( "WD_Tutorial", 2, new TutorialFree.Values.Factory() );
				}
				public static TutorialFree.Values.Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() { return "TBL.WD_Tutorial.TutorialFree"; }
				public override Protocol Create() { return new Values();}
			}
		}
		public static List< TutorialFree.Values > list = new List<TutorialFree.Values>();
		public static Dictionary< int, TutorialFree.Values > map = new Dictionary< int, TutorialFree.Values >();
		/// <summary>
		/// When an AutoIndex repeats, the map keeps the later row and the list keeps both;
		/// duplicates are rejected only in ExcelLoad.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter ex = new ExcelImporter();
			try {
				ex.Open( path );
				string[,] sheet = ex.GetSheet("TutorialFree", language );
				// Only the list is cleared here; Loader.InitContainers clears the map.
				list.Clear();
				
				// Rows 0 to 3 are skipped, and column 1 is never read. "EOF" in any case, or an
				// empty first cell, ends the sheet. A '#' first character skips the row.
				for(row = 4; row < sheet.GetLength(0); ++row) {
					Values temp = new Values();
					if( sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0 )
						break;
					else if(sheet[row,0][0] == '#')
						continue;
					temp.AutoIndex = Convert.ToInt32(sheet[row,0]); ++col;
					temp.Type = Convert.ToString(sheet[row,2]); ++col;
					temp.Building_Index = Convert.ToInt32(sheet[row,3]); ++col;
					temp.Count = Convert.ToInt32(sheet[row,4]); ++col;
					temp.Soldier_Index = Convert.ToInt32(sheet[row,5]); ++col;
					temp.Level = Convert.ToInt32(sheet[row,6]); ++col;
					
					// A repeated AutoIndex throws. The catch below rethrows it with the row
					// number.
					foreach( TutorialFree.Values item in list )
					{
						if( item.AutoIndex == temp.AutoIndex ) {
							throw new Exception(string.Format("TutorialFree.AutoIndex:{0}) Duplicated!!",item.AutoIndex));
						}
					}
					Add(temp);
				}
			}
			catch( Exception e) {
				// row+1 gives the row counted from 1. col+65 maps the counter to a letter, so 2
				// gives 'C'.
				throw new Exception( " convert failure : excel(WD_Tutorial).sheet(TutorialFree) row:" + ( row+1 ) + " col:" + Convert.ToChar( col+65 ) + "\n" + e.ToString() );
			}
			ex.Dispose();
		
		}
		public static void ReadString( Dictionary< string, string > map )
		{
		}
		/// <summary>
		/// The packet is cleared, refilled and marked valid for each row, then appended to the
		/// stream in list order.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			Packet packet = new Packet();
			foreach( TutorialFree.Values item in list )
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

	}
}
