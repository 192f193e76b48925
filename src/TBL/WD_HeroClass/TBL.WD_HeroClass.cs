/*
 * Defines two hero tables, HeroDismantle and HeroRecovery, which share one record layout: an
 * index, a class byte, two floats and two ints. Each table's ExcelLoad fills a static list and an
 * AutoIndex-keyed map from a spreadsheet sheet. WriteFile serialises the records in list order as
 * packets onto a stream, and Values.ReadPacket reads one record back. Values.Factory.Init
 * registers the factory under group "WD_HeroClass", with index 0 for dismantle and 1 for recovery,
 * and factoryObject returns that registered instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ReaL;

namespace TBL.WD_HeroClass
{
	//
	//	HeroDismantle class
	//
	public class HeroDismantle
	{
		/// <summary>
		/// One row of the dismantle table; it is both a protocol message for packet encoding and
		/// the in-memory record held in list and map.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol
{
			new public class Factory : ReaL.ProtocolFactory
{
				public static HeroDismantle.Values.Factory selfInstance = null;
				public static void Init()
				{
					// A second call keeps the first registration instead of registering another
					// factory for the same group and index.
					if( selfInstance != null ) return;
					// The broker's return value is cast back to Factory, so it must hand back a
					// factory of this type.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_HeroClass", 0, new Factory() );
				}
				
				public static Factory Instance()
				{
					// Null until Init has run, which also makes factoryObject return null until
					// then.
					return selfInstance;
				}
	
				public override string repository_id()
				{
					return "TBL.WD_HeroClass.HeroDismantle";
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
	
			public override string repository_id()
			{
				return "TBL.WD_HeroClass.HeroDismantle";
			}
	
			public override void Init()
			{
				Init( this );
			}
			
			/// <summary>
			/// Resets every field to zero; the static form lets the same reset be applied to any
			/// record passed in.
			/// </summary>
			public static void Init( Values self )
			{
				
		self.AutoIndex = 0;
		self.Class = 0;
		self.Needtime = 0.0f;
		self.Levelup_ratio = 0;
		self.grade_ratio = 0;
		self.evolution_time = 0.0f;
			}
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Values.Factory.Instance();
			}
				public int AutoIndex;
				public byte Class;
				public float Needtime;
				public int Levelup_ratio;
				public int grade_ratio;
				public float evolution_time;
				
			public void CopyFrom( Values arg )
			{
					this.AutoIndex = arg.AutoIndex;
					this.Class = arg.Class;
					this.Needtime = arg.Needtime;
					this.Levelup_ratio = arg.Levelup_ratio;
					this.grade_ratio = arg.grade_ratio;
					this.evolution_time = arg.evolution_time;
			}
			/// <summary>
			/// Uses &amp;= rather than an early return, so every field is compared; floats are
			/// compared exactly, so values differing only in the last bit count as different.
			/// </summary>
			public bool Compare( Values arg )
			{
				bool b = true;
					b &= this.AutoIndex == arg.AutoIndex;
					b &= this.Class == arg.Class;
					b &= this.Needtime == arg.Needtime;
					b &= this.Levelup_ratio == arg.Levelup_ratio;
					b &= this.grade_ratio == arg.grade_ratio;
					b &= this.evolution_time == arg.evolution_time;
				return b;
			}
			
		public override void WritePacket( ReaL.Packet packet )
		{
			// The protocol header is written before the fields; the fields then follow in the
			// exact order Read consumes them.
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this );
		}
	
		public override void ReadPacket( ReaL.Packet packet )
		{
			// The this of a class instance cannot be passed by ref, so a local copy of the
			// reference is used; the fields are still filled on this object.
			Values arg = this;
			Read( packet, ref arg );
		}
			
		/// <summary>
		/// Field order and types here define the wire layout: int, byte, float, int, int, float.
		/// Changing this or Read without the other makes every later field misaligned.
		/// </summary>
		public static void Write( ReaL.Packet packet, Values arg )
		{
			ReaL.Protocol.Write( packet, (int)arg.AutoIndex );
			ReaL.Protocol.Write( packet, (byte)arg.Class );
			ReaL.Protocol.Write( packet, (float)arg.Needtime );
			ReaL.Protocol.Write( packet, (int)arg.Levelup_ratio );
			ReaL.Protocol.Write( packet, (int)arg.grade_ratio );
			ReaL.Protocol.Write( packet, (float)arg.evolution_time );
		}
	
		public static void Read( ReaL.Packet packet, ref Values arg )
		{
			ReaL.Protocol.Read( packet, ref arg.AutoIndex );
			ReaL.Protocol.Read( packet, ref arg.Class );
			ReaL.Protocol.Read( packet, ref arg.Needtime );
			ReaL.Protocol.Read( packet, ref arg.Levelup_ratio );
			ReaL.Protocol.Read( packet, ref arg.grade_ratio );
			ReaL.Protocol.Read( packet, ref arg.evolution_time );
		}
		}
	
		/// <summary>
		/// list keeps spreadsheet row order for WriteFile; map indexes the same objects by
		/// AutoIndex.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item )
		{
			list.Add(item);
			// Indexer assignment, so a repeated AutoIndex replaces the earlier map entry while
			// list keeps both.
			map[item.AutoIndex] = item;
		}
		
		public static void ExcelLoad(string path, string language)
		{
			int idx = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try 
			{
				excel.Open( path );
				string[,] sheet = excel.GetSheet(@"HeroDismantle", language);
				list.Clear();		//원본데이타를 삭제합니다.
				// Rows 0 to 3 are header rows, so data starts at index 4, the fifth sheet row.
				for( idx=4; idx<sheet.GetLength(0); ++idx ) 
				{
					Values item = new Values();
					// A first cell of "EOF" in any letter case, or an empty first cell, ends the
					// table and later rows are ignored.
					if(sheet[idx, 0].ToUpper() == "EOF" || sheet[idx, 0].Length == 0)
						break;
					// Rows whose first cell starts with '#' are skipped as comment rows.
					if(sheet[idx, 0][0] == '#') continue;
					
						// Column 1 is never read; the fields come from columns 0 and 2 to 6. col
						// is advanced after each conversion so the error message can name a column
						// letter.
						item.AutoIndex = Convert.ToInt32(sheet[idx, 0]);
						++col;
						item.Class = Convert.ToByte(sheet[idx, 2]);
						++col;
						item.Needtime = Convert.ToSingle(sheet[idx, 3]);
						++col;
						item.Levelup_ratio = Convert.ToInt32(sheet[idx, 4]);
						++col;
						item.grade_ratio = Convert.ToInt32(sheet[idx, 5]);
						++col;
						item.evolution_time = Convert.ToSingle(sheet[idx, 6]);
						++col;
					
					// Linear scan over the records loaded so far; a repeated AutoIndex throws, and
					// the catch below wraps it with the row position.
					foreach ( Values i in list)
					{
						if (i.AutoIndex == item.AutoIndex)
						{
							throw new Exception("HeroDismantle.AutoIndex:" + i.AutoIndex + ") Duplicated!!");
						}
					}
				
					Add(item);
				}
		 	} catch( Exception e ) {
				// idx + 1 gives a 1-based row, e.g. idx 4 reports row 5; col + 65 turns the count
				// into a letter, 0 giving 'A' and 3 giving 'D'.
				throw new Exception(" convert failure : excel(WD_HeroClass).sheet(HeroDismantle) row:" + ( idx + 1 ) + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			excel.Dispose();
		}
			
		public static void ReadString(Dictionary<string, string> map)
		{
		}
                
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach ( Values item in list )
			{
				// Each record is its own packet: clear resets it, WritePacket fills it and
				// setValidPacket marks it before its bytes are copied, so records land back to
				// back in the stream.
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
	
	//
	//	HeroRecovery class
	//
	public class HeroRecovery
	{
		/// <summary>
		/// Same fields and serialisation as HeroDismantle.Values, but with its own repository id,
		/// so the two tables stay distinct in one stream.
		/// </summary>
		[Serializable]
		public class Values : ReaL.Protocol
{
			new public class Factory : ReaL.ProtocolFactory
{
				public static HeroRecovery.Values.Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null ) return;
					// Index 1 keeps this factory apart from HeroDismantle's index 0 in the same
					// group.
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory( "WD_HeroClass", 1, new Factory() );
				}
				
				public static Factory Instance()
				{
					return selfInstance;
				}
	
				public override string repository_id()
				{
					return "TBL.WD_HeroClass.HeroRecovery";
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
	
			public override string repository_id()
			{
				return "TBL.WD_HeroClass.HeroRecovery";
			}
	
			public override void Init()
			{
				Init( this );
			}
			
			public static void Init( Values self )
			{
				
		self.AutoIndex = 0;
		self.Class = 0;
		self.Needtime = 0.0f;
		self.Levelup_ratio = 0;
		self.grade_ratio = 0;
		self.evolution_time = 0.0f;
			}
			public override ReaL.ProtocolFactory factoryObject()
			{
				return Values.Factory.Instance();
			}
				public int AutoIndex;
				public byte Class;
				public float Needtime;
				public int Levelup_ratio;
				public int grade_ratio;
				public float evolution_time;
				
			public void CopyFrom( Values arg )
			{
					this.AutoIndex = arg.AutoIndex;
					this.Class = arg.Class;
					this.Needtime = arg.Needtime;
					this.Levelup_ratio = arg.Levelup_ratio;
					this.grade_ratio = arg.grade_ratio;
					this.evolution_time = arg.evolution_time;
			}
			public bool Compare( Values arg )
			{
				bool b = true;
					b &= this.AutoIndex == arg.AutoIndex;
					b &= this.Class == arg.Class;
					b &= this.Needtime == arg.Needtime;
					b &= this.Levelup_ratio == arg.Levelup_ratio;
					b &= this.grade_ratio == arg.grade_ratio;
					b &= this.evolution_time == arg.evolution_time;
				return b;
			}
			
		public override void WritePacket( ReaL.Packet packet )
		{
			ReaL.Protocol.Write( packet, (ReaL.Protocol)this );
			Write( packet, this );
		}
	
		public override void ReadPacket( ReaL.Packet packet )
		{
			Values arg = this;
			Read( packet, ref arg );
		}
			
		public static void Write( ReaL.Packet packet, Values arg )
		{
			ReaL.Protocol.Write( packet, (int)arg.AutoIndex );
			ReaL.Protocol.Write( packet, (byte)arg.Class );
			ReaL.Protocol.Write( packet, (float)arg.Needtime );
			ReaL.Protocol.Write( packet, (int)arg.Levelup_ratio );
			ReaL.Protocol.Write( packet, (int)arg.grade_ratio );
			ReaL.Protocol.Write( packet, (float)arg.evolution_time );
		}
	
		public static void Read( ReaL.Packet packet, ref Values arg )
		{
			ReaL.Protocol.Read( packet, ref arg.AutoIndex );
			ReaL.Protocol.Read( packet, ref arg.Class );
			ReaL.Protocol.Read( packet, ref arg.Needtime );
			ReaL.Protocol.Read( packet, ref arg.Levelup_ratio );
			ReaL.Protocol.Read( packet, ref arg.grade_ratio );
			ReaL.Protocol.Read( packet, ref arg.evolution_time );
		}
		}
	
		public static List<Values> list = new List<Values>();
		public static Dictionary< int, Values > map = new Dictionary<int, Values>();
		
		public static void Add( Values item )
		{
			list.Add(item);
			map[item.AutoIndex] = item;
		}
		
		public static void ExcelLoad(string path, string language)
		{
			int idx = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try 
			{
				excel.Open( path );
				// The HeroRecovery sheet follows the same header, EOF, comment and column rules as
				// HeroDismantle.ExcelLoad.
				string[,] sheet = excel.GetSheet(@"HeroRecovery", language);
				list.Clear();		//원본데이타를 삭제합니다.
				for( idx=4; idx<sheet.GetLength(0); ++idx ) 
				{
					Values item = new Values();
					if(sheet[idx, 0].ToUpper() == "EOF" || sheet[idx, 0].Length == 0)
						break;
					if(sheet[idx, 0][0] == '#') continue;
					
						item.AutoIndex = Convert.ToInt32(sheet[idx, 0]);
						++col;
						item.Class = Convert.ToByte(sheet[idx, 2]);
						++col;
						item.Needtime = Convert.ToSingle(sheet[idx, 3]);
						++col;
						item.Levelup_ratio = Convert.ToInt32(sheet[idx, 4]);
						++col;
						item.grade_ratio = Convert.ToInt32(sheet[idx, 5]);
						++col;
						item.evolution_time = Convert.ToSingle(sheet[idx, 6]);
						++col;
					
					foreach ( Values i in list)
					{
						if (i.AutoIndex == item.AutoIndex)
						{
							throw new Exception("HeroRecovery.AutoIndex:" + i.AutoIndex + ") Duplicated!!");
						}
					}
				
					Add(item);
				}
		 	} catch( Exception e ) {
				throw new Exception(" convert failure : excel(WD_HeroClass).sheet(HeroRecovery) row:" + ( idx + 1 ) + " col:" + Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			excel.Dispose();
		}
			
		public static void ReadString(Dictionary<string, string> map)
		{
		}
                
		/// <summary>
		/// Writes each record as a separate packet, in list order.
		/// </summary>
		public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
			foreach ( Values item in list )
			{
				packet.clear();
				item.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
