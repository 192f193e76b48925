/*
 * Loads the Reward sheet into static Values rows keyed by Index and writes them out as packets.
 * ExcelLoad reads Index, Day and Reward_MailBox from each row, rejects a repeated Index and stores
 * the row through Add into list and map. WriteFile serializes list in sheet order. The nested
 * Factory must be registered by Factory.Init before factoryObject returns it.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_MonthPackage
{
	/// <summary>
	/// Monthly package reward per Day; Reward_MailBox is the WD_MailBox row that is sent.
	/// </summary>
	public class Reward
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Keyed by Index, not by Day, so two rows may share a Day. The map indexer overwrites an
		/// existing key, which is why ExcelLoad checks list before this call.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.Index] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("Reward", language);

				list.Clear();
				// Zero-based row 4 is the first data row. EOF or an empty first cell ends the
				// table, and a leading # skips the row.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					data.Index = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Column 1 is skipped. Convert.ToByte accepts only 0 to 255, so a Day of 300
					// throws an OverflowException, which the catch reports with the row number.
					data.Day = Convert.ToByte(sheet[row, 2]);
					++col;
					data.Reward_MailBox = Convert.ToInt32(sheet[row, 3]);
					++col;

					// A second row with the same Index throws here and is never added.
					foreach (Values _data in list)
					{
						if( _data.Index == data.Index )
						{
							throw new Exception("Reward.Index:" + _data.Index.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// row is zero-based, so index 4 is reported as row 5.
				throw new Exception(" convert failure : excel(WD_MonthPackage).sheet(Reward) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		/// <summary>
		/// Reuses one packet, clearing it per row, and writes only getPacketSize bytes per record.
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
			public Int32 Index;
			public byte Day;
			public Int32 Reward_MailBox;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_MonthPackage.Reward"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.Index = 0;
				self.Day = 0;
				self.Reward_MailBox = 0;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				Index = arg.Index;
				Day = arg.Day;
				Reward_MailBox = arg.Reward_MailBox;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= Index == arg.Index;
				bRet &= Day == arg.Day;
				bRet &= Reward_MailBox == arg.Reward_MailBox;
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
			/// Wire order is Int32, byte, Int32. Read must consume the same types in the same
			/// order, because a size mismatch on Day would shift Reward_MailBox.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.Index);
				ReaL.Protocol.Write(packet, arg.Day);
				ReaL.Protocol.Write(packet, arg.Reward_MailBox);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.Index);
				ReaL.Protocol.Read(packet, ref arg.Day);
				ReaL.Protocol.Read(packet, ref arg.Reward_MailBox);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registered once under WD_MonthPackage with number 0.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_MonthPackage", 0, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_MonthPackage.Reward"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
