/*
 * Loads per-skill target buff records from the SkillTargetBuff sheet into a list and a
 * SkillIndex-keyed map, and serializes them as packets. ExcelLoad converts 39 columns per row into
 * a Values record: floats for times, stats and ranges, bytes for the flag columns, Int16 for
 * counts and strings for two free-text fields. It then rejects a repeated SkillIndex and calls
 * Add. WriteFile streams the list in sheet order. ExcelLoad, Init, CopyFrom, Compare, Write and
 * Read each list all forty fields, so a new field must be added to every one of them, at the same
 * position in Write and Read. The nested Factory registers under "WD_Skill" number 6.
 */
using System;
using System.Collections.Generic;

namespace TBL.WD_Skill
{
	/// <summary>
	/// The buff a skill puts on its target, keyed by SkillIndex; the counterpart of SkillOwnerBuff
	/// with the provocation and erase rules that apply only to targets.
	/// </summary>
	public class SkillTargetBuff
	{
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// Keeps list and map in step; the map silently replaces an existing key, so the duplicate
		/// scan in ExcelLoad must run first.
		/// </summary>
		public static void Add(Values item)	{ list.Add(item);		map[item.SkillIndex] = item;			}

		public static void ExcelLoad(string path, string language, string languageType)
		{
			int row = 0;
			int col = 0;
			ExcelImporter ex = new ExcelImporter();

			try
			{
				ex.Open(path);
				// The language argument picks which variant of the sheet is read.
				string[,] sheet = ex.GetSheet("SkillTargetBuff", language);

				list.Clear();
				// Skips the four header rows (indices 0 to 3); errors report index+1, so the first
				// data row shows as row 5.
				for(row = 4; row < sheet.GetLength(0); ++row)
				{
					Values data = new Values();
					
					// A blank key or "EOF" ends the load. Testing this first guarantees a
					// non-empty string for the '#' skip test below.
					if( sheet[row, 0].ToUpper() == "EOF" || sheet[row, 0].Length == 0 )
						break;
					if( sheet[row, 0][0] == '#' )
						continue;

					// Column A is the key and column B is never read; data runs from column C
					// (index 2) to index 40.
					data.SkillIndex = Convert.ToInt32(sheet[row, 0]);
					++col;
					// Convert.ToSingle parses with the current culture's number format, so the
					// decimal separator written in the sheet must match the machine that runs the
					// load.
					data.ContinueTime = Convert.ToSingle(sheet[row, 2]);
					++col;
					data.ActionTime = Convert.ToSingle(sheet[row, 3]);
					++col;
					data.GroupNumber = Convert.ToInt32(sheet[row, 4]);
					++col;
					// Byte columns accept only whole numbers from 0 to 255; "1.0", "-1" or "TRUE"
					// throw and abort the load.
					data.GroupPriority = Convert.ToByte(sheet[row, 5]);
					++col;
					// Every column from here to IsEraseByDistance (indices 6 to 19) is a byte flag
					// or value and has the 0 to 255 limit.
					data.IsDebuff = Convert.ToByte(sheet[row, 6]);
					++col;
					data.Immunity_DebuffStat = Convert.ToByte(sheet[row, 7]);
					++col;
					data.Fear = Convert.ToByte(sheet[row, 8]);
					++col;
					data.Modification = Convert.ToByte(sheet[row, 9]);
					++col;
					data.Stun = Convert.ToByte(sheet[row, 10]);
					++col;
					data.Bind = Convert.ToByte(sheet[row, 11]);
					++col;
					data.BanAttack = Convert.ToByte(sheet[row, 12]);
					++col;
					data.Poisoning = Convert.ToByte(sheet[row, 13]);
					++col;
					data.Freezing = Convert.ToByte(sheet[row, 14]);
					++col;
					data.Oppression = Convert.ToByte(sheet[row, 15]);
					++col;
					data.Death = Convert.ToByte(sheet[row, 16]);
					++col;
					data.Provocation = Convert.ToByte(sheet[row, 17]);
					++col;
					data.IsEraseAtAttackerDie = Convert.ToByte(sheet[row, 18]);
					++col;
					data.IsEraseByDistance = Convert.ToByte(sheet[row, 19]);
					++col;
					// From index 20 the columns mix floats, an Int32 amount and one text column,
					// so the parser for each must match its field type.
					data.Stat_HP = Convert.ToSingle(sheet[row, 20]);
					++col;
					// HPRecoveryAmount is Int32 and takes whole numbers only, while the rate next
					// to it is a float.
					data.HPRecoveryAmount = Convert.ToInt32(sheet[row, 21]);
					++col;
					data.HPRecoveryRate = Convert.ToSingle(sheet[row, 22]);
					++col;
					// Kept as raw text with no validation; an empty cell stays an empty string.
					data.ChangeAttribute = Convert.ToString(sheet[row, 23]);
					++col;
					data.Stat_AP = Convert.ToSingle(sheet[row, 24]);
					++col;
					data.Stat_DP = Convert.ToSingle(sheet[row, 25]);
					++col;
					data.Stat_Move = Convert.ToSingle(sheet[row, 26]);
					++col;
					data.Stat_AtkSpeed = Convert.ToSingle(sheet[row, 27]);
					++col;
					data.Stat_AtkRange = Convert.ToSingle(sheet[row, 28]);
					++col;
					data.Buff_Reduce = Convert.ToSingle(sheet[row, 29]);
					++col;
					data.Buff_MagicReduce = Convert.ToSingle(sheet[row, 30]);
					++col;
					data.Buff_Reflect = Convert.ToSingle(sheet[row, 31]);
					++col;
					// The two Buff_ counts are Int16, so "2.5" throws FormatException and "40000"
					// throws OverflowException.
					data.Buff_AtkTargetCnt = Convert.ToInt16(sheet[row, 32]);
					++col;
					data.Buff_ReduceCoolTime = Convert.ToInt16(sheet[row, 33]);
					++col;
					data.Buff_RangeDmgReduce = Convert.ToSingle(sheet[row, 34]);
					++col;
					data.Buff_ReduceCooltimeWhenOurHeroDeath = Convert.ToSingle(sheet[row, 35]);
					++col;
					// Raw text like ChangeAttribute; this load checks no allowed values.
					data.SkillAreaType = Convert.ToString(sheet[row, 36]);
					++col;
					data.Distance = Convert.ToSingle(sheet[row, 37]);
					++col;
					data.HitArea = Convert.ToSingle(sheet[row, 38]);
					++col;
					// TargetCount is Int16; the float columns on either side accept fractions.
					data.TargetCount = Convert.ToInt16(sheet[row, 39]);
					++col;
					data.RebirthHPRate = Convert.ToSingle(sheet[row, 40]);
					++col;

					// Scans every loaded record, so the load time grows with the square of the row
					// count; a repeated SkillIndex throws here rather than being overwritten in
					// the map.
					foreach (Values _data in list)
					{
						if( _data.SkillIndex == data.SkillIndex )
						{
							throw new Exception("SkillTargetBuff.SkillIndex:" + _data.SkillIndex.ToString() + ") Duplicated!!");
						}
					}

					Add(data);
				}
			}
			catch(Exception _e)
			{
				// Wraps any conversion or duplicate error with the sheet, the 1-based row, a
				// character built as col+65 (0 gives 'A', 2 gives 'C') and the inner exception
				// text.
				throw new Exception(" convert failure : excel(WD_Skill).sheet(SkillTargetBuff) row:"
				+(row+1).ToString()+" col:"+Convert.ToChar(col+65)+"\n"+_e.ToString());
			}

			ex.Dispose();
		}

		public static void ReadString(Dictionary<string, string> map)
		{
		}

		public static void WriteFile(System.IO.Stream stream)
		{
			// A single packet is reused: it is cleared, filled, marked valid and copied to the
			// stream for each record in turn.
			ReaL.Packet packet = new ReaL.Packet();

			foreach (Values iter in list)
			{
				packet.clear();
				iter.WritePacket(packet);
				packet.setValidPacket(true);

				// Only getPacketSize bytes are written, so records follow each other with no
				// padding or count.
				stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
			}
		}

		/// <summary>
		/// Fields are declared in the same order as the sheet columns and as Write and Read, which
		/// keeps the three easy to check against each other.
		/// </summary>
		[System.Serializable]
		public class Values : ReaL.Protocol
		{
			public Int32 SkillIndex;
			public float ContinueTime;
			public float ActionTime;
			public Int32 GroupNumber;
			public byte GroupPriority;
			public byte IsDebuff;
			public byte Immunity_DebuffStat;
			public byte Fear;
			public byte Modification;
			public byte Stun;
			public byte Bind;
			public byte BanAttack;
			public byte Poisoning;
			public byte Freezing;
			public byte Oppression;
			public byte Death;
			public byte Provocation;
			public byte IsEraseAtAttackerDie;
			public byte IsEraseByDistance;
			public float Stat_HP;
			public Int32 HPRecoveryAmount;
			public float HPRecoveryRate;
			public string ChangeAttribute = string.Empty;
			public float Stat_AP;
			public float Stat_DP;
			public float Stat_Move;
			public float Stat_AtkSpeed;
			public float Stat_AtkRange;
			public float Buff_Reduce;
			public float Buff_MagicReduce;
			public float Buff_Reflect;
			public Int16 Buff_AtkTargetCnt;
			public Int16 Buff_ReduceCoolTime;
			public float Buff_RangeDmgReduce;
			public float Buff_ReduceCooltimeWhenOurHeroDeath;
			public string SkillAreaType = string.Empty;
			public float Distance;
			public float HitArea;
			public Int16 TargetCount;
			public float RebirthHPRate;
			
			public Values(){}
			public override ReaL.Protocol Create() { return new Values(); }
			public override string repository_id() { return "TBL.WD_Skill.SkillTargetBuff"; }

			public override void Init()
			{
				Init(this);
			}

			/// <summary>
			/// Resets every field to zero or an empty string, the same state as a freshly built
			/// object, so a pooled instance can be reused.
			/// </summary>
			public static void Init(Values self)
			{
				self.SkillIndex = 0;
				self.ContinueTime = 0f;
				self.ActionTime = 0f;
				self.GroupNumber = 0;
				self.GroupPriority = 0;
				self.IsDebuff = 0;
				self.Immunity_DebuffStat = 0;
				self.Fear = 0;
				self.Modification = 0;
				self.Stun = 0;
				self.Bind = 0;
				self.BanAttack = 0;
				self.Poisoning = 0;
				self.Freezing = 0;
				self.Oppression = 0;
				self.Death = 0;
				self.Provocation = 0;
				self.IsEraseAtAttackerDie = 0;
				self.IsEraseByDistance = 0;
				self.Stat_HP = 0f;
				self.HPRecoveryAmount = 0;
				self.HPRecoveryRate = 0f;
				self.ChangeAttribute = string.Empty;
				self.Stat_AP = 0f;
				self.Stat_DP = 0f;
				self.Stat_Move = 0f;
				self.Stat_AtkSpeed = 0f;
				self.Stat_AtkRange = 0f;
				self.Buff_Reduce = 0f;
				self.Buff_MagicReduce = 0f;
				self.Buff_Reflect = 0f;
				self.Buff_AtkTargetCnt = 0;
				self.Buff_ReduceCoolTime = 0;
				self.Buff_RangeDmgReduce = 0f;
				self.Buff_ReduceCooltimeWhenOurHeroDeath = 0f;
				self.SkillAreaType = string.Empty;
				self.Distance = 0f;
				self.HitArea = 0f;
				self.TargetCount = 0;
				self.RebirthHPRate = 0f;
			}

			/// <summary>
			/// Null until Factory.Init has registered the factory.
			/// </summary>
			public override ReaL.ProtocolFactory factoryObject() { return Factory.Instance(); }

			/// <summary>
			/// Copies field by field; the two strings are immutable, so sharing their references
			/// has no side effect.
			/// </summary>
			public void CopyFrom(Values arg)
			{
				SkillIndex = arg.SkillIndex;
				ContinueTime = arg.ContinueTime;
				ActionTime = arg.ActionTime;
				GroupNumber = arg.GroupNumber;
				GroupPriority = arg.GroupPriority;
				IsDebuff = arg.IsDebuff;
				Immunity_DebuffStat = arg.Immunity_DebuffStat;
				Fear = arg.Fear;
				Modification = arg.Modification;
				Stun = arg.Stun;
				Bind = arg.Bind;
				BanAttack = arg.BanAttack;
				Poisoning = arg.Poisoning;
				Freezing = arg.Freezing;
				Oppression = arg.Oppression;
				Death = arg.Death;
				Provocation = arg.Provocation;
				IsEraseAtAttackerDie = arg.IsEraseAtAttackerDie;
				IsEraseByDistance = arg.IsEraseByDistance;
				Stat_HP = arg.Stat_HP;
				HPRecoveryAmount = arg.HPRecoveryAmount;
				HPRecoveryRate = arg.HPRecoveryRate;
				ChangeAttribute = arg.ChangeAttribute;
				Stat_AP = arg.Stat_AP;
				Stat_DP = arg.Stat_DP;
				Stat_Move = arg.Stat_Move;
				Stat_AtkSpeed = arg.Stat_AtkSpeed;
				Stat_AtkRange = arg.Stat_AtkRange;
				Buff_Reduce = arg.Buff_Reduce;
				Buff_MagicReduce = arg.Buff_MagicReduce;
				Buff_Reflect = arg.Buff_Reflect;
				Buff_AtkTargetCnt = arg.Buff_AtkTargetCnt;
				Buff_ReduceCoolTime = arg.Buff_ReduceCoolTime;
				Buff_RangeDmgReduce = arg.Buff_RangeDmgReduce;
				Buff_ReduceCooltimeWhenOurHeroDeath = arg.Buff_ReduceCooltimeWhenOurHeroDeath;
				SkillAreaType = arg.SkillAreaType;
				Distance = arg.Distance;
				HitArea = arg.HitArea;
				TargetCount = arg.TargetCount;
				RebirthHPRate = arg.RebirthHPRate;
			}

			/// <summary>
			/// Floats are compared exactly, so values that differ only by rounding count as
			/// different, and a NaN field never matches. &amp;= still evaluates all forty fields.
			/// </summary>
			public bool Compare(Values arg)
			{
				bool bRet = true;
				bRet &= SkillIndex == arg.SkillIndex;
				bRet &= ContinueTime == arg.ContinueTime;
				bRet &= ActionTime == arg.ActionTime;
				bRet &= GroupNumber == arg.GroupNumber;
				bRet &= GroupPriority == arg.GroupPriority;
				bRet &= IsDebuff == arg.IsDebuff;
				bRet &= Immunity_DebuffStat == arg.Immunity_DebuffStat;
				bRet &= Fear == arg.Fear;
				bRet &= Modification == arg.Modification;
				bRet &= Stun == arg.Stun;
				bRet &= Bind == arg.Bind;
				bRet &= BanAttack == arg.BanAttack;
				bRet &= Poisoning == arg.Poisoning;
				bRet &= Freezing == arg.Freezing;
				bRet &= Oppression == arg.Oppression;
				bRet &= Death == arg.Death;
				bRet &= Provocation == arg.Provocation;
				bRet &= IsEraseAtAttackerDie == arg.IsEraseAtAttackerDie;
				bRet &= IsEraseByDistance == arg.IsEraseByDistance;
				bRet &= Stat_HP == arg.Stat_HP;
				bRet &= HPRecoveryAmount == arg.HPRecoveryAmount;
				bRet &= HPRecoveryRate == arg.HPRecoveryRate;
				bRet &= ChangeAttribute == arg.ChangeAttribute;
				bRet &= Stat_AP == arg.Stat_AP;
				bRet &= Stat_DP == arg.Stat_DP;
				bRet &= Stat_Move == arg.Stat_Move;
				bRet &= Stat_AtkSpeed == arg.Stat_AtkSpeed;
				bRet &= Stat_AtkRange == arg.Stat_AtkRange;
				bRet &= Buff_Reduce == arg.Buff_Reduce;
				bRet &= Buff_MagicReduce == arg.Buff_MagicReduce;
				bRet &= Buff_Reflect == arg.Buff_Reflect;
				bRet &= Buff_AtkTargetCnt == arg.Buff_AtkTargetCnt;
				bRet &= Buff_ReduceCoolTime == arg.Buff_ReduceCoolTime;
				bRet &= Buff_RangeDmgReduce == arg.Buff_RangeDmgReduce;
				bRet &= Buff_ReduceCooltimeWhenOurHeroDeath == arg.Buff_ReduceCooltimeWhenOurHeroDeath;
				bRet &= SkillAreaType == arg.SkillAreaType;
				bRet &= Distance == arg.Distance;
				bRet &= HitArea == arg.HitArea;
				bRet &= TargetCount == arg.TargetCount;
				bRet &= RebirthHPRate == arg.RebirthHPRate;
				return bRet;
			}

			/// <summary>
			/// The base Protocol part is written before the fields.
			/// </summary>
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
			/// The wire order is fixed by this list; Read below must follow it field for field and
			/// type for type.
			/// </summary>
			public static void Write(ReaL.Packet packet, Values arg)
			{
				ReaL.Protocol.Write(packet, arg.SkillIndex);
				ReaL.Protocol.Write(packet, arg.ContinueTime);
				ReaL.Protocol.Write(packet, arg.ActionTime);
				ReaL.Protocol.Write(packet, arg.GroupNumber);
				ReaL.Protocol.Write(packet, arg.GroupPriority);
				ReaL.Protocol.Write(packet, arg.IsDebuff);
				ReaL.Protocol.Write(packet, arg.Immunity_DebuffStat);
				ReaL.Protocol.Write(packet, arg.Fear);
				ReaL.Protocol.Write(packet, arg.Modification);
				ReaL.Protocol.Write(packet, arg.Stun);
				ReaL.Protocol.Write(packet, arg.Bind);
				ReaL.Protocol.Write(packet, arg.BanAttack);
				ReaL.Protocol.Write(packet, arg.Poisoning);
				ReaL.Protocol.Write(packet, arg.Freezing);
				ReaL.Protocol.Write(packet, arg.Oppression);
				ReaL.Protocol.Write(packet, arg.Death);
				ReaL.Protocol.Write(packet, arg.Provocation);
				ReaL.Protocol.Write(packet, arg.IsEraseAtAttackerDie);
				ReaL.Protocol.Write(packet, arg.IsEraseByDistance);
				ReaL.Protocol.Write(packet, arg.Stat_HP);
				ReaL.Protocol.Write(packet, arg.HPRecoveryAmount);
				ReaL.Protocol.Write(packet, arg.HPRecoveryRate);
				ReaL.Protocol.Write(packet, arg.ChangeAttribute);
				ReaL.Protocol.Write(packet, arg.Stat_AP);
				ReaL.Protocol.Write(packet, arg.Stat_DP);
				ReaL.Protocol.Write(packet, arg.Stat_Move);
				ReaL.Protocol.Write(packet, arg.Stat_AtkSpeed);
				ReaL.Protocol.Write(packet, arg.Stat_AtkRange);
				ReaL.Protocol.Write(packet, arg.Buff_Reduce);
				ReaL.Protocol.Write(packet, arg.Buff_MagicReduce);
				ReaL.Protocol.Write(packet, arg.Buff_Reflect);
				ReaL.Protocol.Write(packet, arg.Buff_AtkTargetCnt);
				ReaL.Protocol.Write(packet, arg.Buff_ReduceCoolTime);
				ReaL.Protocol.Write(packet, arg.Buff_RangeDmgReduce);
				ReaL.Protocol.Write(packet, arg.Buff_ReduceCooltimeWhenOurHeroDeath);
				ReaL.Protocol.Write(packet, arg.SkillAreaType);
				ReaL.Protocol.Write(packet, arg.Distance);
				ReaL.Protocol.Write(packet, arg.HitArea);
				ReaL.Protocol.Write(packet, arg.TargetCount);
				ReaL.Protocol.Write(packet, arg.RebirthHPRate);
			}

			/// <summary>
			/// Any change in order or type here makes every later field read from the wrong bytes,
			/// because nothing in the record marks where one field ends.
			/// </summary>
			public static void Read(ReaL.Packet packet, ref Values arg)
			{
				ReaL.Protocol.Read(packet, ref arg.SkillIndex);
				ReaL.Protocol.Read(packet, ref arg.ContinueTime);
				ReaL.Protocol.Read(packet, ref arg.ActionTime);
				ReaL.Protocol.Read(packet, ref arg.GroupNumber);
				ReaL.Protocol.Read(packet, ref arg.GroupPriority);
				ReaL.Protocol.Read(packet, ref arg.IsDebuff);
				ReaL.Protocol.Read(packet, ref arg.Immunity_DebuffStat);
				ReaL.Protocol.Read(packet, ref arg.Fear);
				ReaL.Protocol.Read(packet, ref arg.Modification);
				ReaL.Protocol.Read(packet, ref arg.Stun);
				ReaL.Protocol.Read(packet, ref arg.Bind);
				ReaL.Protocol.Read(packet, ref arg.BanAttack);
				ReaL.Protocol.Read(packet, ref arg.Poisoning);
				ReaL.Protocol.Read(packet, ref arg.Freezing);
				ReaL.Protocol.Read(packet, ref arg.Oppression);
				ReaL.Protocol.Read(packet, ref arg.Death);
				ReaL.Protocol.Read(packet, ref arg.Provocation);
				ReaL.Protocol.Read(packet, ref arg.IsEraseAtAttackerDie);
				ReaL.Protocol.Read(packet, ref arg.IsEraseByDistance);
				ReaL.Protocol.Read(packet, ref arg.Stat_HP);
				ReaL.Protocol.Read(packet, ref arg.HPRecoveryAmount);
				ReaL.Protocol.Read(packet, ref arg.HPRecoveryRate);
				ReaL.Protocol.Read(packet, ref arg.ChangeAttribute);
				ReaL.Protocol.Read(packet, ref arg.Stat_AP);
				ReaL.Protocol.Read(packet, ref arg.Stat_DP);
				ReaL.Protocol.Read(packet, ref arg.Stat_Move);
				ReaL.Protocol.Read(packet, ref arg.Stat_AtkSpeed);
				ReaL.Protocol.Read(packet, ref arg.Stat_AtkRange);
				ReaL.Protocol.Read(packet, ref arg.Buff_Reduce);
				ReaL.Protocol.Read(packet, ref arg.Buff_MagicReduce);
				ReaL.Protocol.Read(packet, ref arg.Buff_Reflect);
				ReaL.Protocol.Read(packet, ref arg.Buff_AtkTargetCnt);
				ReaL.Protocol.Read(packet, ref arg.Buff_ReduceCoolTime);
				ReaL.Protocol.Read(packet, ref arg.Buff_RangeDmgReduce);
				ReaL.Protocol.Read(packet, ref arg.Buff_ReduceCooltimeWhenOurHeroDeath);
				ReaL.Protocol.Read(packet, ref arg.SkillAreaType);
				ReaL.Protocol.Read(packet, ref arg.Distance);
				ReaL.Protocol.Read(packet, ref arg.HitArea);
				ReaL.Protocol.Read(packet, ref arg.TargetCount);
				ReaL.Protocol.Read(packet, ref arg.RebirthHPRate);
			}
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				public static void Init()
				{
					if( selfInstance != null )
						return;
					// Registers once under "WD_Skill" number 6; the guard makes later Init calls
					// no-ops.
					selfInstance = ((Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Skill", 6, new Factory()));
				}
				public static Factory Instance()
				{
					return selfInstance;
				}

				public override string repository_id() { return "TBL.WD_Skill.SkillTargetBuff"; }
				public override ReaL.Protocol Create() { return new Values(); }
			}
		}
	}
}
