/*
 * Loads the QuestReward sheet into static Values rows keyed by QuestIndex and writes them out as
 * packets. ExcelLoad reads the currency amounts, the item and its count, and the drop box index
 * from each row. It rejects a repeated QuestIndex and stores the row through Add into list and
 * map. WriteFile serializes list in sheet order. The nested Factory must be registered through
 * Factory.Init before factoryObject returns it.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Quest
{
	/// <summary>
	/// Rewards of a quest, challenge or mission bonus keyed by QuestIndex; -1 means no reward of
	/// that kind.
	/// </summary>
	public class QuestReward
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Keyed by QuestIndex. The indexer overwrites an existing key, so uniqueness comes from
		/// the scan in ExcelLoad.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.QuestIndex] = item;			}

		/// <summary>
		/// Replaces the rows in list with the sheet for the given language. A failure is rethrown
		/// with the row number and the inner exception text.
		/// </summary>
		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("QuestReward", language);

				list.Clear();
				// Zero-based row 4 is the first data row. EOF in any case or an empty first cell
				// ends the table.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					// A leading # skips this row without ending the load.
					if( sheet[row, 0][0] == '#' )
						continue;

					data.QuestIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Column 1 is skipped. The reward fields come from columns 2 through 8 in
					// order. A value of -1 parses as an ordinary integer, so it passes through
					// unchanged.
					data.Reward_Gold = Convert.ToInt32(sheet[row, 2]);
					++col;
					data.Reward_ManaStone = Convert.ToInt32(sheet[row, 3]);
					++col;
					data.Reward_Soul = Convert.ToInt32(sheet[row, 4]);
					++col;
					data.Reward_Cash = Convert.ToInt32(sheet[row, 5]);
					++col;
					data.Reward_Item = Convert.ToInt32(sheet[row, 6]);
					++col;
					data.Reward_Item_Count = Convert.ToInt32(sheet[row, 7]);
					++col;
					data.Reward_DropBox_Index = Convert.ToInt32(sheet[row, 8]);
					++col;

					// A second row with the same QuestIndex throws here and is never added.
					foreach (Values _data in list)
					{
						if( _data.QuestIndex == data.QuestIndex )
						{
							throw new Exception("QuestReward.QuestIndex:" + _data.QuestIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// row is zero-based, so index 4 is reported as row 5.
				throw new Exception(" convert failure : excel(WD_Quest).sheet(QuestReward) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Reuses one packet per row, clearing it first, and writes only getPacketSize bytes from
		/// its buffer.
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
			public Int32 Reward_Gold;
			public Int32 Reward_ManaStone;
			public Int32 Reward_Soul;
			public Int32 Reward_Cash;
			public Int32 Reward_Item;
			public Int32 Reward_Item_Count;
			public Int32 Reward_DropBox_Index;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Quest.QuestReward"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Resets every field to zero, which is not the -1 no-reward value, so a reset row
			/// reads as a zero amount.
			/// </summary>
			public static void Init(Values self)
			{
				self.QuestIndex = 0;
				self.Reward_Gold = 0;
				self.Reward_ManaStone = 0;
				self.Reward_Soul = 0;
				self.Reward_Cash = 0;
				self.Reward_Item = 0;
				self.Reward_Item_Count = 0;
				self.Reward_DropBox_Index = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				QuestIndex = arg.QuestIndex;
				Reward_Gold = arg.Reward_Gold;
				Reward_ManaStone = arg.Reward_ManaStone;
				Reward_Soul = arg.Reward_Soul;
				Reward_Cash = arg.Reward_Cash;
				Reward_Item = arg.Reward_Item;
				Reward_Item_Count = arg.Reward_Item_Count;
				Reward_DropBox_Index = arg.Reward_DropBox_Index;
			}

			/// <summary>
			/// Compares every field, with no short-circuit, and returns true only if all eight
			/// match.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= QuestIndex == arg.QuestIndex;
				bRet &= Reward_Gold == arg.Reward_Gold;
				bRet &= Reward_ManaStone == arg.Reward_ManaStone;
				bRet &= Reward_Soul == arg.Reward_Soul;
				bRet &= Reward_Cash == arg.Reward_Cash;
				bRet &= Reward_Item == arg.Reward_Item;
				bRet &= Reward_Item_Count == arg.Reward_Item_Count;
				bRet &= Reward_DropBox_Index == arg.Reward_DropBox_Index;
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
			/// Eight Int32 values in wire order. Read must consume them in this exact order.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.QuestIndex);
				ReaL.Protocol.Write(packet, arg.Reward_Gold);
				ReaL.Protocol.Write(packet, arg.Reward_ManaStone);
				ReaL.Protocol.Write(packet, arg.Reward_Soul);
				ReaL.Protocol.Write(packet, arg.Reward_Cash);
				ReaL.Protocol.Write(packet, arg.Reward_Item);
				ReaL.Protocol.Write(packet, arg.Reward_Item_Count);
				ReaL.Protocol.Write(packet, arg.Reward_DropBox_Index);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.QuestIndex);
				ReaL.Protocol.Read(packet, ref arg.Reward_Gold);
				ReaL.Protocol.Read(packet, ref arg.Reward_ManaStone);
				ReaL.Protocol.Read(packet, ref arg.Reward_Soul);
				ReaL.Protocol.Read(packet, ref arg.Reward_Cash);
				ReaL.Protocol.Read(packet, ref arg.Reward_Item);
				ReaL.Protocol.Read(packet, ref arg.Reward_Item_Count);
				ReaL.Protocol.Read(packet, ref arg.Reward_DropBox_Index);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registered once under WD_Quest with number 1. Instance returns null until
					// then.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Quest", 1, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Quest.QuestReward"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
