/*
 * Holds the ToturialEvent table as a static list plus a map keyed by TutorialAutoIndex. Rows enter
 * either from the "ToturialEvent" sheet through ExcelLoad or from packets that the loader decodes
 * with this type's factory. WriteFile emits one packet per row. Each packet carries the Protocol
 * part and then the ten fields, in the order that Read expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ReaL.ExcelUtility;
using ReaL;

namespace TBL.WD_Tutorial
{
	public class ToturialEvent
	{
		/// <summary>
		/// One table row. The order of the fields in Write and Read is the wire format, so the two
		/// methods must be changed together.
		/// </summary>
		[Serializable]
		public class Values : Protocol
		{
			public int TutorialAutoIndex;		//	튜토리얼이벤트일련번호
			public int NPCIndex;		//	NPC번호
			public int NPCLookIndex;		//	캐릭터NPC줌레벨
			public int Start_Ment;		//	CaYoonNPC일러스트대사
			public string DeleteType = string.Empty;		//	소멸조건유형
			public int DeleteType_Building;		//	건물
			public int DeleteType_ShopIndex;		//	상점ID
			public int Delete_Ment;		//	봄CaYoonNPC일러스트
			public int Cancel_Ment;		//	CaYoonNPC일러스트대사2
			public int OrderNum;		//	출력순서
			public Values(){}
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Tutorial.ToturialEvent"; }
			/// <summary>
			/// Resets every field to 0 or the empty string, so a reused instance carries nothing
			/// over from the previous row.
			/// </summary>
			public override void Init() { Init( this ); }
			public static void Init(Values self)
			{
				self.TutorialAutoIndex = 0;
				self.NPCIndex = 0;
				self.NPCLookIndex = 0;
				self.Start_Ment = 0;
				self.DeleteType = string.Empty;
				self.DeleteType_Building = 0;
				self.DeleteType_ShopIndex = 0;
				self.Delete_Ment = 0;
				self.Cancel_Ment = 0;
				self.OrderNum = 0;
			}
			/// <summary>
			/// Returns null until Factory.Init has run, which Loader.Init triggers.
			/// </summary>
			public override ProtocolFactory factoryObject()
			{
				return ToturialEvent.Values.Factory.Instance();
			}
			public void CopyFrom ( Values arg )
			{
				TutorialAutoIndex = arg.TutorialAutoIndex;
				NPCIndex = arg.NPCIndex;
				NPCLookIndex = arg.NPCLookIndex;
				Start_Ment = arg.Start_Ment;
				DeleteType = arg.DeleteType;
				DeleteType_Building = arg.DeleteType_Building;
				DeleteType_ShopIndex = arg.DeleteType_ShopIndex;
				Delete_Ment = arg.Delete_Ment;
				Cancel_Ment = arg.Cancel_Ment;
				OrderNum = arg.OrderNum;
			}
			/// <summary>
			/// Every comparison is evaluated, with no early exit. DeleteType is compared by string
			/// value, not by reference.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool ret = true;
				ret &= ( TutorialAutoIndex == arg.TutorialAutoIndex );
				ret &= ( NPCIndex == arg.NPCIndex );
				ret &= ( NPCLookIndex == arg.NPCLookIndex );
				ret &= ( Start_Ment == arg.Start_Ment );
				ret &= ( DeleteType == arg.DeleteType );
				ret &= ( DeleteType_Building == arg.DeleteType_Building );
				ret &= ( DeleteType_ShopIndex == arg.DeleteType_ShopIndex );
				ret &= ( Delete_Ment == arg.Delete_Ment );
				ret &= ( Cancel_Ment == arg.Cancel_Ment );
				ret &= ( OrderNum == arg.OrderNum );
				return ret;
			}
			/// <summary>
			/// The Protocol-typed overload writes the base part first, then the fields follow.
			/// Adding a field means adding it at the same position in Read.
			/// </summary>
			public override void WritePacket( Packet packet )
			{
				Write( packet, (Protocol)this );
				Write( packet, this );
			}
			/// <summary>
			/// A copy is needed because `this` cannot be passed by ref inside a class; Read fills
			/// this same object in place.
			/// </summary>
			public override void ReadPacket( Packet packet )
			{
				Values tempThis = this;
				Read( packet, ref tempThis );
			}
			public static void Write( Packet packet, Values arg )
			{
				Write( packet, arg.TutorialAutoIndex );
				Write( packet, arg.NPCIndex );
				Write( packet, arg.NPCLookIndex );
				Write( packet, arg.Start_Ment );
				Write( packet, arg.DeleteType );
				Write( packet, arg.DeleteType_Building );
				Write( packet, arg.DeleteType_ShopIndex );
				Write( packet, arg.Delete_Ment );
				Write( packet, arg.Cancel_Ment );
				Write( packet, arg.OrderNum );
			}
			public static void Read( Packet packet, ref Values arg )
			{
				Read( packet, ref arg.TutorialAutoIndex );
				Read( packet, ref arg.NPCIndex );
				Read( packet, ref arg.NPCLookIndex );
				Read( packet, ref arg.Start_Ment );
				Read( packet, ref arg.DeleteType );
				Read( packet, ref arg.DeleteType_Building );
				Read( packet, ref arg.DeleteType_ShopIndex );
				Read( packet, ref arg.Delete_Ment );
				Read( packet, ref arg.Cancel_Ment );
				Read( packet, ref arg.OrderNum );
			}
			public class Factory : ProtocolFactory
			{
				public Factory(){}
				public static ToturialEvent.Values.Factory selfInstance = null;
				/// <summary>
				/// Registers a single instance under group "WD_Tutorial" with index 1; repeated
				/// calls return early.
				/// </summary>
				public static void Init()
				{
					if( selfInstance != null )
						return;
					
					selfInstance = (ToturialEvent.Values.Factory)ProtocolBroker.registProtocolFactory( "WD_Tutorial", 1, new ToturialEvent.Values.Factory() );
				}
				public static ToturialEvent.Values.Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() { return "TBL.WD_Tutorial.ToturialEvent"; }
				public override Protocol Create() { return new Values();}
			}
		}
		public static List< ToturialEvent.Values > list = new List<ToturialEvent.Values>();
		public static Dictionary< int, ToturialEvent.Values > map = new Dictionary< int, ToturialEvent.Values >();
		/// <summary>
		/// The map indexer overwrites. For a repeated TutorialAutoIndex, the list keeps both rows
		/// and the map keeps the later one. Only ExcelLoad checks for repeats.
		/// </summary>
		public static void Add(Values item)
		{
			list.Add(item);
			map[item.TutorialAutoIndex] = item;
		}
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			
			ExcelImporter ex = new ExcelImporter();
			try {
				ex.Open( path );
				string[,] sheet = ex.GetSheet("ToturialEvent", language );
				// Only the list is cleared here; the map is cleared by Loader.InitContainers.
				list.Clear();
				
				// Rows 0 to 3 are never read as data, and column 1 is never read. A first cell of
				// "EOF" in any case, or an empty first cell, ends the sheet. A first cell starting
				// with '#' skips the row.
				for(row = 4; row < sheet.GetLength(0); ++row) {
					Values temp = new Values();
					if( sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0 )
						break;
					else if(sheet[row,0][0] == '#')
						continue;
					temp.TutorialAutoIndex = Convert.ToInt32(sheet[row,0]); ++col;
					temp.NPCIndex = Convert.ToInt32(sheet[row,2]); ++col;
					temp.NPCLookIndex = Convert.ToInt32(sheet[row,3]); ++col;
					temp.Start_Ment = Convert.ToInt32(sheet[row,4]); ++col;
					temp.DeleteType = Convert.ToString(sheet[row,5]); ++col;
					temp.DeleteType_Building = Convert.ToInt32(sheet[row,6]); ++col;
					temp.DeleteType_ShopIndex = Convert.ToInt32(sheet[row,7]); ++col;
					temp.Delete_Ment = Convert.ToInt32(sheet[row,8]); ++col;
					temp.Cancel_Ment = Convert.ToInt32(sheet[row,9]); ++col;
					temp.OrderNum = Convert.ToInt32(sheet[row,10]); ++col;
					
					// A linear scan of the rows accepted so far. A repeated key throws, and the
					// catch below wraps the error with the row.
					foreach( ToturialEvent.Values item in list )
					{
						if( item.TutorialAutoIndex == temp.TutorialAutoIndex ) {
							throw new Exception(string.Format("ToturialEvent.TutorialAutoIndex:{0}) Duplicated!!",item.TutorialAutoIndex));
						}
					}
					Add(temp);
				}
			}
			catch( Exception e) {
				// row+1 reports the row counted from 1. col+65 turns the counter into a letter: 0
				// gives 'A' and 3 gives 'D'.
				throw new Exception( " convert failure : excel(WD_Tutorial).sheet(ToturialEvent) row:" + ( row+1 ) + " col:" + Convert.ToChar( col+65 ) + "\n" + e.ToString() );
			}
			ex.Dispose();
		
		}
		public static void ReadString( Dictionary< string, string > map )
		{
		}
		/// <summary>
		/// A single Packet is cleared and reused for each row. Every row is written as its own
		/// packet, in list order, and is marked valid before its bytes are taken.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			Packet packet = new Packet();
			foreach( ToturialEvent.Values item in list )
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

	}
}
