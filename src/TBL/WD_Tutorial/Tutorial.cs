/*
 * Holds the Tutorial table as a static list plus a map keyed by TutorialAutoIndex. Spreadsheet
 * import fills both from the "Tutorial" sheet and rejects repeated keys. ReadStream in the loader
 * fills them from packets, which this type's factory turns back into Values. WriteFile turns each
 * row into one packet. That packet holds the Protocol part and then the eighteen fields, in the
 * order Read consumes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ReaL.ExcelUtility;
using ReaL;

namespace TBL.WD_Tutorial
{
	public class Tutorial
	{
		/// <summary>
		/// One row of the Tutorial table. The sequence of the fields in Write and Read defines the
		/// binary layout of WD_Tutorial.bytes, so a field added, removed or reordered in one method
		/// must be matched in the other.
		/// </summary>
		[Serializable]
		public class Values : Protocol
		{
			public int TutorialAutoIndex;		//	튜토리얼일련번호
			public string TutorialType = string.Empty;		//	튜토리얼타입
			public int Condition_PrevTutorial;		//	선행튜토리얼번호
			public int Condition_CityhallLevel;		//	시청레벨
			public int Condition_Building;		//	건물
			public int Condition_Stage;		//	Stage
			public int Condition_BuildUP;		//	건설여부
			public int StoryIndex;		//	StoryIndex
			public int RewardGold;		//	RewardGold
			public int RewardManaStone;		//	RewardManaStone
			public int RewardSoul;		//	RewardSoul
			public int RewardCash;		//	RewardCash
			public int RewardHeroIndex;		//	RewardHeroIndex
			public int RewardHeroLevel;		//	RewardHeroLevel
			public int RewardHeroGrade;		//	RewardHeroGrade
			public int RewardItmeIndex;		//	RewardItmeIndex
			public int RewardItemCount;		//	RewardItemCount
			public int NextTutorialDescIndex;		//	DescIndex
			public Values(){}
			public override Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Tutorial.Tutorial"; }
			/// <summary>
			/// Resets all eighteen fields to 0 or the empty string.
			/// </summary>
			public override void Init() { Init( this ); }
			public static void Init(Values self)
			{
				self.TutorialAutoIndex = 0;
				self.TutorialType = string.Empty;
				self.Condition_PrevTutorial = 0;
				self.Condition_CityhallLevel = 0;
				self.Condition_Building = 0;
				self.Condition_Stage = 0;
				self.Condition_BuildUP = 0;
				self.StoryIndex = 0;
				self.RewardGold = 0;
				self.RewardManaStone = 0;
				self.RewardSoul = 0;
				self.RewardCash = 0;
				self.RewardHeroIndex = 0;
				self.RewardHeroLevel = 0;
				self.RewardHeroGrade = 0;
				self.RewardItmeIndex = 0;
				self.RewardItemCount = 0;
				self.NextTutorialDescIndex = 0;
			}
			/// <summary>
			/// Returns null until Factory.Init has run; Loader.Init calls it before any stream is
			/// read.
			/// </summary>
			public override ProtocolFactory factoryObject()
			{
				return Tutorial.Values.Factory.Instance();
			}
			/// <summary>
			/// A field-by-field copy. TutorialType shares the same string reference, which is
			/// harmless because strings are immutable.
			/// </summary>
			public void CopyFrom ( Values arg )
			{
				TutorialAutoIndex = arg.TutorialAutoIndex;
				TutorialType = arg.TutorialType;
				Condition_PrevTutorial = arg.Condition_PrevTutorial;
				Condition_CityhallLevel = arg.Condition_CityhallLevel;
				Condition_Building = arg.Condition_Building;
				Condition_Stage = arg.Condition_Stage;
				Condition_BuildUP = arg.Condition_BuildUP;
				StoryIndex = arg.StoryIndex;
				RewardGold = arg.RewardGold;
				RewardManaStone = arg.RewardManaStone;
				RewardSoul = arg.RewardSoul;
				RewardCash = arg.RewardCash;
				RewardHeroIndex = arg.RewardHeroIndex;
				RewardHeroLevel = arg.RewardHeroLevel;
				RewardHeroGrade = arg.RewardHeroGrade;
				RewardItmeIndex = arg.RewardItmeIndex;
				RewardItemCount = arg.RewardItemCount;
				NextTutorialDescIndex = arg.NextTutorialDescIndex;
			}
			/// <summary>
			/// Every field is compared with &amp;=, so all comparisons run even after one fails.
			/// TutorialType is compared by value.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool ret = true;
				ret &= ( TutorialAutoIndex == arg.TutorialAutoIndex );
				ret &= ( TutorialType == arg.TutorialType );
				ret &= ( Condition_PrevTutorial == arg.Condition_PrevTutorial );
				ret &= ( Condition_CityhallLevel == arg.Condition_CityhallLevel );
				ret &= ( Condition_Building == arg.Condition_Building );
				ret &= ( Condition_Stage == arg.Condition_Stage );
				ret &= ( Condition_BuildUP == arg.Condition_BuildUP );
				ret &= ( StoryIndex == arg.StoryIndex );
				ret &= ( RewardGold == arg.RewardGold );
				ret &= ( RewardManaStone == arg.RewardManaStone );
				ret &= ( RewardSoul == arg.RewardSoul );
				ret &= ( RewardCash == arg.RewardCash );
				ret &= ( RewardHeroIndex == arg.RewardHeroIndex );
				ret &= ( RewardHeroLevel == arg.RewardHeroLevel );
				ret &= ( RewardHeroGrade == arg.RewardHeroGrade );
				ret &= ( RewardItmeIndex == arg.RewardItmeIndex );
				ret &= ( RewardItemCount == arg.RewardItemCount );
				ret &= ( NextTutorialDescIndex == arg.NextTutorialDescIndex );
				return ret;
			}
			/// <summary>
			/// The Protocol-typed overload writes the base part, then the static Write adds the
			/// fields. ReadPacket reads only the fields, so the base part is consumed elsewhere
			/// before ReadPacket runs.
			/// </summary>
			public override void WritePacket( Packet packet )
			{
				Write( packet, (Protocol)this );
				Write( packet, this );
			}
			/// <summary>
			/// `this` cannot be passed by ref in a class, so a local copy of the reference is
			/// passed; Read then fills this same object.
			/// </summary>
			public override void ReadPacket( Packet packet )
			{
				Values tempThis = this;
				Read( packet, ref tempThis );
			}
			public static void Write( Packet packet, Values arg )
			{
				Write( packet, arg.TutorialAutoIndex );
				Write( packet, arg.TutorialType );
				Write( packet, arg.Condition_PrevTutorial );
				Write( packet, arg.Condition_CityhallLevel );
				Write( packet, arg.Condition_Building );
				Write( packet, arg.Condition_Stage );
				Write( packet, arg.Condition_BuildUP );
				Write( packet, arg.StoryIndex );
				Write( packet, arg.RewardGold );
				Write( packet, arg.RewardManaStone );
				Write( packet, arg.RewardSoul );
				Write( packet, arg.RewardCash );
				Write( packet, arg.RewardHeroIndex );
				Write( packet, arg.RewardHeroLevel );
				Write( packet, arg.RewardHeroGrade );
				Write( packet, arg.RewardItmeIndex );
				Write( packet, arg.RewardItemCount );
				Write( packet, arg.NextTutorialDescIndex );
			}
			public static void Read( Packet packet, ref Values arg )
			{
				Read( packet, ref arg.TutorialAutoIndex );
				Read( packet, ref arg.TutorialType );
				Read( packet, ref arg.Condition_PrevTutorial );
				Read( packet, ref arg.Condition_CityhallLevel );
				Read( packet, ref arg.Condition_Building );
				Read( packet, ref arg.Condition_Stage );
				Read( packet, ref arg.Condition_BuildUP );
				Read( packet, ref arg.StoryIndex );
				Read( packet, ref arg.RewardGold );
				Read( packet, ref arg.RewardManaStone );
				Read( packet, ref arg.RewardSoul );
				Read( packet, ref arg.RewardCash );
				Read( packet, ref arg.RewardHeroIndex );
				Read( packet, ref arg.RewardHeroLevel );
				Read( packet, ref arg.RewardHeroGrade );
				Read( packet, ref arg.RewardItmeIndex );
				Read( packet, ref arg.RewardItemCount );
				Read( packet, ref arg.NextTutorialDescIndex );
			}
			public class Factory : ProtocolFactory
			{
				public Factory(){}
				public static Tutorial.Values.Factory selfInstance = null;
				/// <summary>
				/// Registers a single factory under group "WD_Tutorial" with index 0. This index is
				/// distinct from ToturialEvent's 1 and TutorialFree's 2. Later calls return early.
				/// </summary>
				public static void Init()
				{
					if( selfInstance != null )
						return;
					
					selfInstance = (Tutorial.Values.Factory)ProtocolBroker.registProtocolFactory( "WD_Tutorial", 0, new Tutorial.Values.Factory() );
				}
				public static Tutorial.Values.Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id() { return "TBL.WD_Tutorial.Tutorial"; }
				public override Protocol Create() { return new Values();}
			}
		}
		/// <summary>
		/// The list keeps rows in the order they were added, which is also the order WriteFile
		/// emits them in. The map gives lookup by TutorialAutoIndex.
		/// </summary>
		public static List< Tutorial.Values > list = new List<Tutorial.Values>();
		public static Dictionary< int, Tutorial.Values > map = new Dictionary< int, Tutorial.Values >();
		/// <summary>
		/// The map indexer replaces an existing key instead of throwing, so stream loading accepts
		/// repeated keys: the list holds both rows and the map holds the later one.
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
				string[,] sheet = ex.GetSheet("Tutorial", language );
				// The map is not cleared here; Loader.InitContainers clears both containers.
				list.Clear();
				
				// Data starts at row 4, so rows 0 to 3 are never parsed. An "EOF" first cell in
				// any case, or an empty first cell, stops the import. A '#' prefix skips only that
				// row.
				for(row = 4; row < sheet.GetLength(0); ++row) {
					Values temp = new Values();
					if( sheet[row,0].ToUpper() == "EOF" || sheet[row,0].Length == 0 )
						break;
					else if(sheet[row,0][0] == '#')
						continue;
					// Column 0 holds the key, and column 1 is never read. A cell that is not an
					// integer, such as text, makes Convert.ToInt32 throw FormatException, which
					// the catch below reports.
					temp.TutorialAutoIndex = Convert.ToInt32(sheet[row,0]); ++col;
					temp.TutorialType = Convert.ToString(sheet[row,2]); ++col;
					temp.Condition_PrevTutorial = Convert.ToInt32(sheet[row,3]); ++col;
					temp.Condition_CityhallLevel = Convert.ToInt32(sheet[row,4]); ++col;
					temp.Condition_Building = Convert.ToInt32(sheet[row,5]); ++col;
					temp.Condition_Stage = Convert.ToInt32(sheet[row,6]); ++col;
					temp.Condition_BuildUP = Convert.ToInt32(sheet[row,7]); ++col;
					temp.StoryIndex = Convert.ToInt32(sheet[row,8]); ++col;
					temp.RewardGold = Convert.ToInt32(sheet[row,9]); ++col;
					temp.RewardManaStone = Convert.ToInt32(sheet[row,10]); ++col;
					temp.RewardSoul = Convert.ToInt32(sheet[row,11]); ++col;
					temp.RewardCash = Convert.ToInt32(sheet[row,12]); ++col;
					temp.RewardHeroIndex = Convert.ToInt32(sheet[row,13]); ++col;
					temp.RewardHeroLevel = Convert.ToInt32(sheet[row,14]); ++col;
					temp.RewardHeroGrade = Convert.ToInt32(sheet[row,15]); ++col;
					temp.RewardItmeIndex = Convert.ToInt32(sheet[row,16]); ++col;
					temp.RewardItemCount = Convert.ToInt32(sheet[row,17]); ++col;
					temp.NextTutorialDescIndex = Convert.ToInt32(sheet[row,18]); ++col;
					
					// Checks the new key against every row already accepted, so import is
					// quadratic in the row count.
					foreach( Tutorial.Values item in list )
					{
						if( item.TutorialAutoIndex == temp.TutorialAutoIndex ) {
							throw new Exception(string.Format("Tutorial.TutorialAutoIndex:{0}) Duplicated!!",item.TutorialAutoIndex));
						}
					}
					Add(temp);
				}
			}
			catch( Exception e) {
				// Wraps any failure, including the repeated-key error, with the sheet name and a
				// 1-based row. col+65 maps the counter to a letter: 0 gives 'A' and 5 gives 'F'.
				throw new Exception( " convert failure : excel(WD_Tutorial).sheet(Tutorial) row:" + ( row+1 ) + " col:" + Convert.ToChar( col+65 ) + "\n" + e.ToString() );
			}
			ex.Dispose();
		
		}
		public static void ReadString( Dictionary< string, string > map )
		{
		}
		/// <summary>
		/// A single Packet is cleared before each row, filled, marked valid, and then written to
		/// the stream up to its reported size.
		/// </summary>
		public static void WriteFile( Stream stream )
		{
			Packet packet = new Packet();
			foreach( Tutorial.Values item in list )
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

	}
}
