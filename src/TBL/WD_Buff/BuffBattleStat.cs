using System;
using System.Collections.Generic;

namespace TBL.WD_Buff
{
	/// <summary>
	/// Battle stat changes of a buff, keyed by BuffIndex.
	/// </summary>
	public class BuffBattleStat
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		public static void Add(Values item)	{ list.Add(item);		map[item.BuffIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				string[,] sheet = ex.GetSheet("BuffBattleStat", language);

				list.Clear();
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					data.BuffIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					data.Stat_AP = Convert.ToSingle(sheet[row, 2]);
					++col;
					data.Stat_DP = Convert.ToSingle(sheet[row, 3]);
					++col;
					data.Stat_MulHP = Convert.ToSingle(sheet[row, 4]);
					++col;
					data.Stat_AddHP = Convert.ToSingle(sheet[row, 5]);
					++col;
					data.Stat_AtkRange = Convert.ToSingle(sheet[row, 6]);
					++col;
					data.ADD_APRate_Building = Convert.ToSingle(sheet[row, 7]);
					++col;

					foreach (Values _data in list)
					{
						if( _data.BuffIndex == data.BuffIndex )
						{
							throw new Exception("BuffBattleStat.BuffIndex:" + _data.BuffIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				throw new Exception(" convert failure : excel(WD_Buff).sheet(BuffBattleStat) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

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
			public Int32 BuffIndex;
			public float Stat_AP;
			public float Stat_DP;
			public float Stat_MulHP;
			public float Stat_AddHP;
			public float Stat_AtkRange;
			public float ADD_APRate_Building;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Buff.BuffBattleStat"; }

			public override void Init()
			{
				Init(this);
			}

			public static void Init(Values self)
			{
				self.BuffIndex = 0;
				self.Stat_AP = 0f;
				self.Stat_DP = 0f;
				self.Stat_MulHP = 0f;
				self.Stat_AddHP = 0f;
				self.Stat_AtkRange = 0f;
				self.ADD_APRate_Building = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			public void CopyFrom(Values arg)
			{
				BuffIndex = arg.BuffIndex;
				Stat_AP = arg.Stat_AP;
				Stat_DP = arg.Stat_DP;
				Stat_MulHP = arg.Stat_MulHP;
				Stat_AddHP = arg.Stat_AddHP;
				Stat_AtkRange = arg.Stat_AtkRange;
				ADD_APRate_Building = arg.ADD_APRate_Building;
			}

			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= BuffIndex == arg.BuffIndex;
				bRet &= Stat_AP == arg.Stat_AP;
				bRet &= Stat_DP == arg.Stat_DP;
				bRet &= Stat_MulHP == arg.Stat_MulHP;
				bRet &= Stat_AddHP == arg.Stat_AddHP;
				bRet &= Stat_AtkRange == arg.Stat_AtkRange;
				bRet &= ADD_APRate_Building == arg.ADD_APRate_Building;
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

			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.BuffIndex);
				ReaL.Protocol.Write(packet, arg.Stat_AP);
				ReaL.Protocol.Write(packet, arg.Stat_DP);
				ReaL.Protocol.Write(packet, arg.Stat_MulHP);
				ReaL.Protocol.Write(packet, arg.Stat_AddHP);
				ReaL.Protocol.Write(packet, arg.Stat_AtkRange);
				ReaL.Protocol.Write(packet, arg.ADD_APRate_Building);
			}

			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.BuffIndex);
				ReaL.Protocol.Read(packet, ref arg.Stat_AP);
				ReaL.Protocol.Read(packet, ref arg.Stat_DP);
				ReaL.Protocol.Read(packet, ref arg.Stat_MulHP);
				ReaL.Protocol.Read(packet, ref arg.Stat_AddHP);
				ReaL.Protocol.Read(packet, ref arg.Stat_AtkRange);
				ReaL.Protocol.Read(packet, ref arg.ADD_APRate_Building);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Buff", 2, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Buff.BuffBattleStat"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
