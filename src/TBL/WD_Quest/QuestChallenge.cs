/*
 * Loads the QuestChallenge sheet into static Values rows keyed by QuestIndex and writes them out
 * as packets. ExcelLoad reads the type and the two step counts from each row, rejects a repeated
 * QuestIndex and stores the row through Add into list and map. WriteFile serializes list in sheet
 * order. Factory.Init must run before factoryObject returns a factory.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Quest
{
	/// <summary>
	/// Challenge steps keyed by QuestIndex; QuestChallenge_Type picks the challenge list tab.
	/// </summary>
	public class QuestChallenge
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// The map indexer overwrites an existing key, so a repeated QuestIndex is stopped only by
		/// the scan in ExcelLoad before this call.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.QuestIndex] = item;			}

		/// <summary>
		/// Replaces the rows in list with the sheet for the given language. Any conversion error or
		/// repeated key is rethrown with the row number.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("QuestChallenge", language);

				list.Clear();
				// Data starts at zero-based row 4. EOF in any letter case or an empty first cell
				// stops the loop, and a leading # skips the row.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					data.QuestIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Column 1 is skipped. QuestChallenge_Type, StepCount and MaxStepCount come
					// from columns 2, 3 and 4. The loader does not check whether StepCount exceeds
					// MaxStepCount.
					data.QuestChallenge_Type = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.StepCount = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.MaxStepCount = Convert.ToInt32(sheet[row, 4]);
					++col;

					// Linear scan of earlier rows. A repeated QuestIndex throws here before Add.
					foreach (Values _data in list)
					{
						if( _data.QuestIndex == data.QuestIndex )
						{
							throw new Exception("QuestChallenge.QuestIndex:" + _data.QuestIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// row is zero-based, so the first data row is reported as row 5.
				throw new Exception(" convert failure : excel(WD_Quest).sheet(QuestChallenge) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// One Packet is reused: cleared per row, with only its current size written to stream.
		/// </summary>
		public static void WriteFile(System.IO.Stream stream)
		{
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 QuestIndex;
			public Int32 QuestChallenge_Type;
			public Int32 StepCount;
			public Int32 MaxStepCount;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Quest.QuestChallenge"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.QuestIndex = 0;
				self.QuestChallenge_Type = 0;
				self.StepCount = 0;
				self.MaxStepCount = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				QuestIndex = arg.QuestIndex;
				QuestChallenge_Type = arg.QuestChallenge_Type;
				StepCount = arg.StepCount;
				MaxStepCount = arg.MaxStepCount;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= QuestIndex == arg.QuestIndex;
				bRet &= QuestChallenge_Type == arg.QuestChallenge_Type;
				bRet &= StepCount == arg.StepCount;
				bRet &= MaxStepCount == arg.MaxStepCount;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// Four Int32 values in wire order. Read must take them in the same order.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.QuestIndex);
				ReaL.Protocol.Write(packet, arg.QuestChallenge_Type);
				ReaL.Protocol.Write(packet, arg.StepCount);
				ReaL.Protocol.Write(packet, arg.MaxStepCount);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.QuestIndex);
				ReaL.Protocol.Read(packet, ref arg.QuestChallenge_Type);
				ReaL.Protocol.Read(packet, ref arg.StepCount);
				ReaL.Protocol.Read(packet, ref arg.MaxStepCount);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registered once under WD_Quest with number 3.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Quest", 3, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Quest.QuestChallenge"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
