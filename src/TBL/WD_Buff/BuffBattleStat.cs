/*
 * Loads per-buff battle modifiers from the BuffBattleStat worksheet, one row per buff, keyed by an
 * integer. Each row holds mostly floats, two Int16 values and one text field. ExcelLoad reads the
 * cells by fixed column position into Values, rejects a repeated key, and stores each row through
 * Add. WriteFile then serializes the rows in sheet order. The same field order appears in
 * ExcelLoad, Init, CopyFrom, Compare, Write and Read, and the packet layout depends on Write and
 * Read staying in step.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Buff
{
	/// <summary>
	/// Battle stat changes of a buff, keyed by BuffIndex.
	/// </summary>
	public class BuffBattleStat
	{
		/// <summary>
		/// Rows in the order they appeared in the sheet; this is the order WriteFile uses.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Keys map entries by BuffIndex, so a later row with the same key would overwrite the
		/// earlier one; ExcelLoad throws before that can happen.
		/// </summary>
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
				// Data starts at the fifth sheet row, and the first four rows are never read.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// The table ends at the first row whose key cell is empty or reads EOF.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// The key comes from column A; a cell that is not an integer throws, and the
					// load stops with the row reported.
					data.BuffIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Column index 1 (B) is never read; fields come from indices 2 through 20, so
					// column C feeds Stat_AP. Convert.ToSingle parses with the current culture, so
					// the decimal separator expected depends on the machine.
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
					data.HPRecoveryAmount = Convert.ToSingle(sheet[row, 8]);
					++col;
					data.HPRecoveryRate = Convert.ToSingle(sheet[row, 9]);
					++col;
					data.HPRecoveryInterval = Convert.ToSingle(sheet[row, 10]);
					++col;
					// This cell is stored as text without parsing.
					data.ChangeAttribute = Convert.ToString(sheet[row, 11]);
					++col;
					data.Stat_Move = Convert.ToSingle(sheet[row, 12]);
					++col;
					data.Stat_AtkSpeed = Convert.ToSingle(sheet[row, 13]);
					++col;
					data.Buff_Reduce = Convert.ToSingle(sheet[row, 14]);
					++col;
					data.Buff_MagicReduce = Convert.ToSingle(sheet[row, 15]);
					++col;
					data.Buff_Reflect = Convert.ToSingle(sheet[row, 16]);
					++col;
					// Parsed as Int16, so a value outside -32768 to 32767 throws
					// OverflowException, which the catch block reports with the row.
					data.Buff_AtkTargetCnt = Convert.ToInt16(sheet[row, 17]);
					++col;
					data.Buff_ReduceCooltime = Convert.ToInt16(sheet[row, 18]);
					++col;
					data.ADD_APRate_Hero = Convert.ToSingle(sheet[row, 19]);
					++col;
					data.ADD_APRate_Soldier = Convert.ToSingle(sheet[row, 20]);
					++col;

					// A linear scan of the rows already stored, so a key that appears twice fails
					// the load on its second appearance.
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
				// The reported row is 1-based, so index 4 appears as row 5, and the inner
				// exception is appended in full.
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
				// Clearing the reused packet first keeps the previous row's fields out of this
				// one.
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
			public float HPRecoveryAmount;
			public float HPRecoveryRate;
			public float HPRecoveryInterval;
			/// <summary>
			/// Starts as String.Empty rather than null, and Init restores that value.
			/// </summary>
			public string ChangeAttribute = String.Empty;
			public float Stat_Move;
			public float Stat_AtkSpeed;
			public float Buff_Reduce;
			public float Buff_MagicReduce;
			public float Buff_Reflect;
			/// <summary>
			/// These two fields are 16-bit, matching the Int16 parse in ExcelLoad and the Int16
			/// overloads picked in Write and Read.
			/// </summary>
			public Int16 Buff_AtkTargetCnt;
			public Int16 Buff_ReduceCooltime;
			public float ADD_APRate_Hero;
			public float ADD_APRate_Soldier;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Buff.BuffBattleStat"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Sets every field back to zero or String.Empty, the same state a new instance has.
			/// </summary>
			public static void Init(Values self)
			{
				self.BuffIndex = 0;
				self.Stat_AP = 0f;
				self.Stat_DP = 0f;
				self.Stat_MulHP = 0f;
				self.Stat_AddHP = 0f;
				self.Stat_AtkRange = 0f;
				self.ADD_APRate_Building = 0f;
				self.HPRecoveryAmount = 0f;
				self.HPRecoveryRate = 0f;
				self.HPRecoveryInterval = 0f;
				self.ChangeAttribute = String.Empty;
				self.Stat_Move = 0f;
				self.Stat_AtkSpeed = 0f;
				self.Buff_Reduce = 0f;
				self.Buff_MagicReduce = 0f;
				self.Buff_Reflect = 0f;
				self.Buff_AtkTargetCnt = 0;
				self.Buff_ReduceCooltime = 0;
				self.ADD_APRate_Hero = 0f;
				self.ADD_APRate_Soldier = 0f;
			}

			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			/// <summary>
			/// Copies all twenty fields one by one; the string field ends up referring to the same
			/// string as arg.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				BuffIndex = arg.BuffIndex;
				Stat_AP = arg.Stat_AP;
				Stat_DP = arg.Stat_DP;
				Stat_MulHP = arg.Stat_MulHP;
				Stat_AddHP = arg.Stat_AddHP;
				Stat_AtkRange = arg.Stat_AtkRange;
				ADD_APRate_Building = arg.ADD_APRate_Building;
				HPRecoveryAmount = arg.HPRecoveryAmount;
				HPRecoveryRate = arg.HPRecoveryRate;
				HPRecoveryInterval = arg.HPRecoveryInterval;
				ChangeAttribute = arg.ChangeAttribute;
				Stat_Move = arg.Stat_Move;
				Stat_AtkSpeed = arg.Stat_AtkSpeed;
				Buff_Reduce = arg.Buff_Reduce;
				Buff_MagicReduce = arg.Buff_MagicReduce;
				Buff_Reflect = arg.Buff_Reflect;
				Buff_AtkTargetCnt = arg.Buff_AtkTargetCnt;
				Buff_ReduceCooltime = arg.Buff_ReduceCooltime;
				ADD_APRate_Hero = arg.ADD_APRate_Hero;
				ADD_APRate_Soldier = arg.ADD_APRate_Soldier;
			}

			/// <summary>
			/// &amp;= keeps evaluating after a mismatch, and floats are compared exactly, so 0.1f
			/// and a value that differs only in its last bit count as different. The string
			/// comparison uses == and compares content.
			/// </summary>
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
				bRet &= HPRecoveryAmount == arg.HPRecoveryAmount;
				bRet &= HPRecoveryRate == arg.HPRecoveryRate;
				bRet &= HPRecoveryInterval == arg.HPRecoveryInterval;
				bRet &= ChangeAttribute == arg.ChangeAttribute;
				bRet &= Stat_Move == arg.Stat_Move;
				bRet &= Stat_AtkSpeed == arg.Stat_AtkSpeed;
				bRet &= Buff_Reduce == arg.Buff_Reduce;
				bRet &= Buff_MagicReduce == arg.Buff_MagicReduce;
				bRet &= Buff_Reflect == arg.Buff_Reflect;
				bRet &= Buff_AtkTargetCnt == arg.Buff_AtkTargetCnt;
				bRet &= Buff_ReduceCooltime == arg.Buff_ReduceCooltime;
				bRet &= ADD_APRate_Hero == arg.ADD_APRate_Hero;
				bRet &= ADD_APRate_Soldier == arg.ADD_APRate_Soldier;
				return bRet;
			}

			public override void WritePacket(ReaL.Packet packet)
			{
					// Writes the base Protocol part first, then the twenty fields through the
					// static Write.
					ReaL.Protocol.Write(packet, (ReaL.Protocol)this);
					Write(packet, this);
			}

			public override void ReadPacket(ReaL.Packet packet)
			{
				Values value = this;
				Read(packet, ref value);
			}

			/// <summary>
			/// The order of these calls is the packet layout. A new field has to be added at the
			/// same position here and in Read, and also in ExcelLoad, Init, CopyFrom and Compare.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.BuffIndex);
				ReaL.Protocol.Write(packet, arg.Stat_AP);
				ReaL.Protocol.Write(packet, arg.Stat_DP);
				ReaL.Protocol.Write(packet, arg.Stat_MulHP);
				ReaL.Protocol.Write(packet, arg.Stat_AddHP);
				ReaL.Protocol.Write(packet, arg.Stat_AtkRange);
				ReaL.Protocol.Write(packet, arg.ADD_APRate_Building);
				ReaL.Protocol.Write(packet, arg.HPRecoveryAmount);
				ReaL.Protocol.Write(packet, arg.HPRecoveryRate);
				ReaL.Protocol.Write(packet, arg.HPRecoveryInterval);
				ReaL.Protocol.Write(packet, arg.ChangeAttribute);
				ReaL.Protocol.Write(packet, arg.Stat_Move);
				ReaL.Protocol.Write(packet, arg.Stat_AtkSpeed);
				ReaL.Protocol.Write(packet, arg.Buff_Reduce);
				ReaL.Protocol.Write(packet, arg.Buff_MagicReduce);
				ReaL.Protocol.Write(packet, arg.Buff_Reflect);
				ReaL.Protocol.Write(packet, arg.Buff_AtkTargetCnt);
				ReaL.Protocol.Write(packet, arg.Buff_ReduceCooltime);
				ReaL.Protocol.Write(packet, arg.ADD_APRate_Hero);
				ReaL.Protocol.Write(packet, arg.ADD_APRate_Soldier);
			}

			/// <summary>
			/// Must read the fields in exactly the order Write wrote them; a swap would put one
			/// field's bytes into another field.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.BuffIndex);
				ReaL.Protocol.Read(packet, ref arg.Stat_AP);
				ReaL.Protocol.Read(packet, ref arg.Stat_DP);
				ReaL.Protocol.Read(packet, ref arg.Stat_MulHP);
				ReaL.Protocol.Read(packet, ref arg.Stat_AddHP);
				ReaL.Protocol.Read(packet, ref arg.Stat_AtkRange);
				ReaL.Protocol.Read(packet, ref arg.ADD_APRate_Building);
				ReaL.Protocol.Read(packet, ref arg.HPRecoveryAmount);
				ReaL.Protocol.Read(packet, ref arg.HPRecoveryRate);
				ReaL.Protocol.Read(packet, ref arg.HPRecoveryInterval);
				ReaL.Protocol.Read(packet, ref arg.ChangeAttribute);
				ReaL.Protocol.Read(packet, ref arg.Stat_Move);
				ReaL.Protocol.Read(packet, ref arg.Stat_AtkSpeed);
				ReaL.Protocol.Read(packet, ref arg.Buff_Reduce);
				ReaL.Protocol.Read(packet, ref arg.Buff_MagicReduce);
				ReaL.Protocol.Read(packet, ref arg.Buff_Reflect);
				ReaL.Protocol.Read(packet, ref arg.Buff_AtkTargetCnt);
				ReaL.Protocol.Read(packet, ref arg.Buff_ReduceCooltime);
				ReaL.Protocol.Read(packet, ref arg.ADD_APRate_Hero);
				ReaL.Protocol.Read(packet, ref arg.ADD_APRate_Soldier);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers under group "WD_Buff" with number 2; a repeated call to Init
					// returns early.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Buff", 2, new Factory()));
				}
				public static Factory Instance()
				{
					// Null until Init has run.
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Buff.BuffBattleStat"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
