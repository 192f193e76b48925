/*
 * Holds the quest-condition table as Values records, one per row and keyed by QuestIndex, in the
 * static list and map. ExcelLoad fills them from the QuestCondition sheet. WriteFile turns each
 * record into one packet and appends it to a stream. Factory lets ProtocolBroker create empty
 * Values that ReadPacket then fills. The field sequence shared by Write and Read is the binary
 * layout, so both must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ReaL;
using TBL.WD_Quest;

namespace TBL.WD_Quest
{
	public class QuestCondition
	{
		[System.Serializable]
		public class Values : Protocol
		{
			
			public class Factory : ProtocolFactory
			{
				/// <summary>
				/// Stays null until Init runs, so Instance() and factoryObject() return null before
				/// that.
				/// </summary>
				static public Factory selfInstance = null;

				static public void Init()
				{
					if (selfInstance != null)
						return;
					// Registration happens only once because a second Init returns at the null
					// check. The factory the broker returns is what Instance() hands out
					// afterwards.
					selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_Quest", 4, new Factory());
				}

				static public WD_Quest.QuestCondition.Values.Factory Instance()
				{
					return selfInstance;
				}
				public override string repository_id()
				{
					return "TBL.WD_Quest.QuestCondition";
				}

				public override Protocol Create()
				{
					return new Values();
				}
			}

			/// <summary>
			/// Key of the record: Add indexes map by it, and ExcelLoad rejects a second row with
			/// the same value.
			/// </summary>
			public Int32	 QuestIndex;
			public string	 QuestType  = String.Empty;
			public Int32	 BuildingIndex;
			public Int32	 HeroIndex;
			public Int32	 SoldierIndex;
			public Int32	 SkillIndex;
			public Int32	 ItemIndex;
			public Int32	 BuffIndex;
			public Int32	 StageIndex;
			public Int16	 StagelLevel;
			public Int16	 StageThema;
			public Byte	 Class;
			public Int16	 Level;
			public Byte	 Grade;
			
			public Int32	 AllCount;


			#region Override
			public override Protocol Create() { return new Values();}
			// rtti repository id
			public override string repository_id() { return "TBL.WD_Quest.QuestCondition"; }

			// 초기화
			public override void Init() { Init(this); }
			/// <summary>
			/// Sets every numeric field to zero and QuestType to the empty string, the same state
			/// as a freshly constructed object.
			/// </summary>
			public static void Init(Values self)
			{
				self.QuestIndex  = 0;
				self.QuestType  = String.Empty;
				self.BuildingIndex  = 0;
				self.HeroIndex  = 0;
				self.SoldierIndex  = 0;
				self.SkillIndex  = 0;
				self.ItemIndex  = 0;
				self.BuffIndex  = 0;
				self.StageIndex  = 0;
				self.StagelLevel  = 0;
				self.StageThema  = 0;
				self.Class  = 0;
				self.Level  = 0;
				self.Grade  = 0;
				
				self.AllCount  = 0;
			}

			// factoryObject
			public override ProtocolFactory factoryObject() { return Factory.Instance(); }

			// copy & compare
			public void CopyFrom(Values arg)
			{
				this.QuestIndex  = arg.QuestIndex;
				this.QuestType  =  arg.QuestType;
				this.BuildingIndex  = arg.BuildingIndex;
				this.HeroIndex  = arg.HeroIndex;
				this.SoldierIndex  = arg.SoldierIndex;
				this.SkillIndex  = arg.SkillIndex;
				this.ItemIndex  = arg.ItemIndex;
				this.BuffIndex  = arg.BuffIndex;
				this.StageIndex  = arg.StageIndex;
				this.StagelLevel  = arg.StagelLevel;
				this.StageThema  = arg.StageThema;
				this.Class  = arg.Class;
				this.Level  = arg.Level;
				this.Grade  = arg.Grade;
				
				this.AllCount  = arg.AllCount;
			}

			/// <summary>
			/// Compares field by field with short-circuit &amp;&amp;, so the remaining pairs are
			/// skipped once one pair differs. QuestType is compared by string value, not by
			/// reference.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool result = true;
				result = result && (this.QuestIndex == arg.QuestIndex);
				result = result && (this.QuestType == arg.QuestType);
				result = result && (this.BuildingIndex == arg.BuildingIndex);
				result = result && (this.HeroIndex == arg.HeroIndex);
				result = result && (this.SoldierIndex == arg.SoldierIndex);
				result = result && (this.SkillIndex == arg.SkillIndex);
				result = result && (this.ItemIndex == arg.ItemIndex);
				result = result && (this.BuffIndex == arg.BuffIndex);
				result = result && (this.StageIndex == arg.StageIndex);
				result = result && (this.StagelLevel == arg.StagelLevel);
				result = result && (this.StageThema == arg.StageThema);
				result = result && (this.Class == arg.Class);
				result = result && (this.Level == arg.Level);
				result = result && (this.Grade == arg.Grade);
				
				result = result && (this.AllCount == arg.AllCount); 
				return result;
			}

			// packet read/write
			public override void WritePacket(Packet packet)
			{
				// Writes the base Protocol part through the Protocol overload first, then this
				// record's own fields through the Values overload.
				Write(packet,(Protocol)this);
				Write(packet, this);
			}
			public override void ReadPacket(Packet packet) {Values arg = this; Read(packet, ref arg);}
			 

			// static method
			public static void Write(Packet packet, Values arg )
			{
				// This field sequence is the wire layout. Read must consume the same fields in the
				// same order and types, or every field after a mismatch is misread.
				Protocol.Write(packet, arg.QuestIndex);
				Protocol.Write(packet, arg.QuestType);
				Protocol.Write(packet, arg.BuildingIndex);
				Protocol.Write(packet, arg.HeroIndex);
				Protocol.Write(packet, arg.SoldierIndex);
				Protocol.Write(packet, arg.SkillIndex);
				Protocol.Write(packet, arg.ItemIndex);
				Protocol.Write(packet, arg.BuffIndex);
				Protocol.Write(packet, arg.StageIndex);
				Protocol.Write(packet, arg.StagelLevel);
				Protocol.Write(packet, arg.StageThema);
				Protocol.Write(packet, arg.Class);
				Protocol.Write(packet, arg.Level);
				Protocol.Write(packet, arg.Grade);
			    
				Protocol.Write(packet, arg.AllCount); 
			}

			/// <summary>
			/// Fills arg in place. Taking it by ref lets ReadPacket pass this object, and each read
			/// mirrors one Write call.
			/// </summary>
			public static void Read(Packet packet, ref Values arg)
			{
				
				Protocol.Read(packet, ref arg.QuestIndex);
				Protocol.Read(packet, ref arg.QuestType);
				Protocol.Read(packet, ref arg.BuildingIndex);
				Protocol.Read(packet, ref arg.HeroIndex);
				Protocol.Read(packet, ref arg.SoldierIndex);
				Protocol.Read(packet, ref arg.SkillIndex);
				Protocol.Read(packet, ref arg.ItemIndex);
				Protocol.Read(packet, ref arg.BuffIndex);
				Protocol.Read(packet, ref arg.StageIndex);
				Protocol.Read(packet, ref arg.StagelLevel);
				Protocol.Read(packet, ref arg.StageThema);
				Protocol.Read(packet, ref arg.Class);
				Protocol.Read(packet, ref arg.Level);
				Protocol.Read(packet, ref arg.Grade);
				
				Protocol.Read(packet, ref arg.AllCount);
			}
			#endregion

		}
		
		// static member
		public static System.Collections.Generic.List<QuestCondition.Values>			list = new System.Collections.Generic.List<QuestCondition.Values>();
		/// <summary>
		/// map keeps only the last item added for each QuestIndex, while list keeps every item in
		/// insertion order, including repeats that reach Add without the ExcelLoad check.
		/// </summary>
		public static System.Collections.Generic.Dictionary<Int32, QuestCondition.Values> 	map 	= new System.Collections.Generic.Dictionary<Int32, QuestCondition.Values>();
		public static void Add(QuestCondition.Values item)
		{
			list.Add(item);
			map[item.QuestIndex] = item;
		}
		
		public static void ExcelLoad(string path, string language, string languageType)
		{
            int row = 0, col = 0;
			ExcelImporter ei = new ExcelImporter();
			try
			{
                ei.Open(path);
                string[,] values = ei.GetSheet("QuestCondition", language);
				list.Clear();
                // Data starts at zero-based row 4, the fifth sheet row. The loop stops at the
                // sheet's last row, at an EOF marker in column A (any letter case), or at an empty
                // column A cell.
                for (row = 4; row < values.GetLength(0); row++)
                {
					QuestCondition.Values val = new QuestCondition.Values();
					if (values[row, 0].ToUpper() == "EOF" || values[row, 0].Length == 0)
                        break;
					// A row whose first cell starts with # is skipped without ending the load.
					if (values[row, 0][0] == '#') // comment
                        continue;
					// Column index 1 (B) is never read. The key comes from A and the remaining
					// fields from C through P (indices 2 to 15).
					val.QuestIndex 	= Convert.ToInt32(values[row, 0]);  col++;
					val.QuestType 	= Convert.ToString(values[row, 2]); col++;
					val.BuildingIndex 	= Convert.ToInt32(values[row, 3]);  col++;
					val.HeroIndex 	= Convert.ToInt32(values[row, 4]);  col++;
					val.SoldierIndex 	= Convert.ToInt32(values[row, 5]);  col++;
					val.SkillIndex 	= Convert.ToInt32(values[row, 6]);  col++;
					val.ItemIndex 	= Convert.ToInt32(values[row, 7]);  col++;
					val.BuffIndex 	= Convert.ToInt32(values[row, 8]);  col++;
					val.StageIndex 	= Convert.ToInt32(values[row, 9]);  col++;
					val.StagelLevel 	= Convert.ToInt16(values[row, 10]);  col++;
					val.StageThema 	= Convert.ToInt16(values[row, 11]);  col++;
					val.Class 	= Convert.ToByte(values[row, 12]);  col++;
					val.Level 	= Convert.ToInt16(values[row, 13]);  col++;
					val.Grade 	= Convert.ToByte(values[row, 14]);  col++;
					val.AllCount 	= Convert.ToInt32(values[row, 15]);  col++;
					
					// Checks each new row against every row already loaded, so n rows cost about
					// n²/2 comparisons. A repeated QuestIndex aborts the whole load.
					foreach(Values p in list)
					{
						if (p.QuestIndex == val.QuestIndex)
							throw (new Exception("QuestCondition.QuestIndex:" + p.QuestIndex + ") Duplicated!!"));
        			}
					Add(val);
				}
			}
			catch(Exception e)
			{
				// Every failure, including conversion errors and duplicates, is rethrown with a
				// one-based row number. For example, a fault at zero-based row 4 is reported as
				// row 5.
				throw (new Exception(" convert failure : excel(WD_Quest).sheet(QuestCondition) row:" + (row+1) + " col:" + (Char)(col + 'A') + "\n" + e.ToString()));
			}
			ei.Dispose();
		}
        public static void ReadString(Dictionary<string, string> map)
        {
        }
        public static void WriteFile(Stream stream)
		{
			Packet packet = new Packet();
            // Each record becomes one packet: the buffer is cleared, filled, marked valid, and its
            // first getPacketSize() bytes are appended. Records therefore land back to back in
            // list order.
            foreach (QuestCondition.Values val in list)
			{
				packet.clear();
                val.WritePacket(packet);
				packet.setValidPacket(true);
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}
	}
}
