using System.Collections.Generic;

namespace TBL.WD_Skill
{
	/// <summary>
	/// Holds one table of buff rows that a skill applies to its caster. Rows are loaded from a
	/// worksheet into a static list and lookup, and written out as binary packets.
	/// </summary>
	public class SkillOwnerBuff
	{
		/// <summary>
		/// One worksheet row. Fields must stay in the same order in Init, CopyFrom, Compare, Write
		/// and Read.
		/// </summary>
		[System.Serializable()]
		public class Values : ReaL.Protocol
		{
			public int	SkillIndex;		// 999999999:level / 9999999:job / 99999:id
			public float	ContinueTime;		// 단위 : 초
			public float	ActionTime;		// 즉시 행동을 하는 단계 진입 전에 걸리는 딜레이 타임. 예) 미사일이 적을 향해 이동하는데 걸리는 시간. 활 스킬들의 경우 화살이 시간차로 적에게 도달 하기 때문에 대미지 패킷 큐에 쌓이므로 이들과 시간차를 두고 연출을 하기 위해 사용.
			public int	GroupNumber;		// 같은 숫자는 효과가 겹치지 않는다.
			public byte	GroupPriority;		// 그룹끼리 다른 우선순위 값을 가진 버프끼리 그룹에서 적용될 때 어떤 버프가 우선적용이 되는지를 결정한다. (낮을 수록 우선순위가 높다)
			public byte	IsDebuff;		// 1:디버프 / 0:버프
			public byte	Immunity_DebuffStat;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Fear;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Modification;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Stun;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Bind;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	BanAttack;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Poisoning;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Freezing;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Oppression;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public byte	Death;		// 1이면 해당이 적용되지 않는다 ex) 기절에 해당 설정 값이 1이면, 캐릭터가 기절하지 않는다.
			public float	Stat_HP;		// 단위 : % (변경 비율)
			public int	HPRecoveryAmount;		// 시간당 HP회복 값
			public float	HPRecoveryRate;		// 시간당 HP회복+ %단위 회복
			public int	RageRecoveryAmount;		// 시간당 RAGE회복 값
			public float	RageRecoveryRate;		// 시간당 RAGE회복+ %단위 회복
			public string	ChangeAttribute = System.String.Empty;		// 속성이 변경되면 공격이 변경된다.
			public float	Stat_AP;		// 단위 : % (변경 비율)
			public float	Stat_DP;		// 단위 : % (변경 비율)
			public float	Stat_Move;		// 단위 : % (변경 비율)
			public float	Stat_AtkSpeed;		// 단위 : % (변경 비율)
			public float	Stat_AtkRange;		// 단위 : % (변경 비율)
			public float	Buff_Reduce;		// 버프 유지시간 감소 상수 (발동시 출력을 제외한 버프 효과 시간 X초 감소)
			public float	Buff_MagicReduce;		// 버프 유지시간 감소 상수 (발동시 출력을 제외한 버프 효과 시간 X초 감소)
			public float	Buff_Reflect;		// 반사되는 피해 비율 (%)(해당 비율 만큼 공격자에게 피해 입힘)
			public short	Buff_AtkTargetCnt;		// 동시 타격 수 감소, 추가 %
			public short	Buff_ReduceCooltime;		// 스킬 쿨타임 회복 시간 감소, 추가 %
			public float	Buff_RangeDmgReduce;		// 200미터 이상 거리에서의 용병의 대미지 감소량 (추후 원거리 유닛이 나오게 되면 200m 이상 거리에서 용병의 대미지 감소량)
			public float	Buff_ReduceCooltimeWhenOurHeroDeath;		// 아군 용사가 죽었을 때 감소될 %단위 스킬 쿨타임 (해당 %만큼 용사가 부활할 때 쿨타임이 감소)
			public string	SkillAreaType = System.String.Empty;		// 스킬 사용 형태 (SINGLE:단일타격 / MULTI:다중타격)
			public float	Distance;		// 최대 시전 거리
			public float	HitArea;		// 단일 대상일 경우 스킬을 타격하는 범위 (m)
			public short	TargetCount;		// 최대 타격 수
			public float	RebirthHPRate;		// 부활 시 HP 비율 (%)

			public Values() {
			}
			/// <summary>
			/// Used by the protocol layer to make a fresh, empty instance of this type before
			/// reading into it.
			/// </summary>
			public override ReaL.Protocol Create() {
				return new Values();
			}
			/// <summary>
			/// This string must match Factory.repository_id, or lookups through the broker will not
			/// pair the row with its factory.
			/// </summary>
			public override string repository_id() {
				return "TBL.WD_Skill.SkillOwnerBuff";
			}
			public override void Init() {
				Init( this );
			}
			/// <summary>
			/// Resets every field to zero. The two strings become String.Empty rather than null, so
			/// later string writes and comparisons see a real value.
			/// </summary>
			public static void Init( Values self ) {
				self.SkillIndex	= 0;
				self.ContinueTime	= 0;
				self.ActionTime	= 0;
				self.GroupNumber	= 0;
				self.GroupPriority	= 0;
				self.IsDebuff	= 0;
				self.Immunity_DebuffStat	= 0;
				self.Fear	= 0;
				self.Modification	= 0;
				self.Stun	= 0;
				self.Bind	= 0;
				self.BanAttack	= 0;
				self.Poisoning	= 0;
				self.Freezing	= 0;
				self.Oppression	= 0;
				self.Death	= 0;
				self.Stat_HP	= 0;
				self.HPRecoveryAmount	= 0;
				self.HPRecoveryRate	= 0;
				self.RageRecoveryAmount	= 0;
				self.RageRecoveryRate	= 0;
				self.ChangeAttribute	= System.String.Empty;
				self.Stat_AP	= 0;
				self.Stat_DP	= 0;
				self.Stat_Move	= 0;
				self.Stat_AtkSpeed	= 0;
				self.Stat_AtkRange	= 0;
				self.Buff_Reduce	= 0;
				self.Buff_MagicReduce	= 0;
				self.Buff_Reflect	= 0;
				self.Buff_AtkTargetCnt	= 0;
				self.Buff_ReduceCooltime	= 0;
				self.Buff_RangeDmgReduce	= 0;
				self.Buff_ReduceCooltimeWhenOurHeroDeath	= 0;
				self.SkillAreaType	= System.String.Empty;
				self.Distance	= 0;
				self.HitArea	= 0;
				self.TargetCount	= 0;
				self.RebirthHPRate	= 0;
			}
			public override ReaL.ProtocolFactory factoryObject() {
				return Factory.Instance();
			}

			/// <summary>
			/// A field-by-field copy. The strings share the same reference, which is harmless
			/// because .NET strings are immutable.
			/// </summary>
			public void CopyFrom( Values arg ) {
				SkillIndex	= arg.SkillIndex;
				ContinueTime	= arg.ContinueTime;
				ActionTime	= arg.ActionTime;
				GroupNumber	= arg.GroupNumber;
				GroupPriority	= arg.GroupPriority;
				IsDebuff	= arg.IsDebuff;
				Immunity_DebuffStat	= arg.Immunity_DebuffStat;
				Fear	= arg.Fear;
				Modification	= arg.Modification;
				Stun	= arg.Stun;
				Bind	= arg.Bind;
				BanAttack	= arg.BanAttack;
				Poisoning	= arg.Poisoning;
				Freezing	= arg.Freezing;
				Oppression	= arg.Oppression;
				Death	= arg.Death;
				Stat_HP	= arg.Stat_HP;
				HPRecoveryAmount	= arg.HPRecoveryAmount;
				HPRecoveryRate	= arg.HPRecoveryRate;
				RageRecoveryAmount	= arg.RageRecoveryAmount;
				RageRecoveryRate	= arg.RageRecoveryRate;
				ChangeAttribute	= arg.ChangeAttribute;
				Stat_AP	= arg.Stat_AP;
				Stat_DP	= arg.Stat_DP;
				Stat_Move	= arg.Stat_Move;
				Stat_AtkSpeed	= arg.Stat_AtkSpeed;
				Stat_AtkRange	= arg.Stat_AtkRange;
				Buff_Reduce	= arg.Buff_Reduce;
				Buff_MagicReduce	= arg.Buff_MagicReduce;
				Buff_Reflect	= arg.Buff_Reflect;
				Buff_AtkTargetCnt	= arg.Buff_AtkTargetCnt;
				Buff_ReduceCooltime	= arg.Buff_ReduceCooltime;
				Buff_RangeDmgReduce	= arg.Buff_RangeDmgReduce;
				Buff_ReduceCooltimeWhenOurHeroDeath	= arg.Buff_ReduceCooltimeWhenOurHeroDeath;
				SkillAreaType	= arg.SkillAreaType;
				Distance	= arg.Distance;
				HitArea	= arg.HitArea;
				TargetCount	= arg.TargetCount;
				RebirthHPRate	= arg.RebirthHPRate;
			}
			/// <summary>
			/// Every field is compared with no early exit. Floats use exact equality, so 0.1f read
			/// back from text must match to the bit.
			/// </summary>
			public bool Compare( Values arg ) {
				bool result = true;
				result &= ( SkillIndex == arg.SkillIndex );
				result &= ( ContinueTime == arg.ContinueTime );
				result &= ( ActionTime == arg.ActionTime );
				result &= ( GroupNumber == arg.GroupNumber );
				result &= ( GroupPriority == arg.GroupPriority );
				result &= ( IsDebuff == arg.IsDebuff );
				result &= ( Immunity_DebuffStat == arg.Immunity_DebuffStat );
				result &= ( Fear == arg.Fear );
				result &= ( Modification == arg.Modification );
				result &= ( Stun == arg.Stun );
				result &= ( Bind == arg.Bind );
				result &= ( BanAttack == arg.BanAttack );
				result &= ( Poisoning == arg.Poisoning );
				result &= ( Freezing == arg.Freezing );
				result &= ( Oppression == arg.Oppression );
				result &= ( Death == arg.Death );
				result &= ( Stat_HP == arg.Stat_HP );
				result &= ( HPRecoveryAmount == arg.HPRecoveryAmount );
				result &= ( HPRecoveryRate == arg.HPRecoveryRate );
				result &= ( RageRecoveryAmount == arg.RageRecoveryAmount );
				result &= ( RageRecoveryRate == arg.RageRecoveryRate );
				result &= ( ChangeAttribute == arg.ChangeAttribute );
				result &= ( Stat_AP == arg.Stat_AP );
				result &= ( Stat_DP == arg.Stat_DP );
				result &= ( Stat_Move == arg.Stat_Move );
				result &= ( Stat_AtkSpeed == arg.Stat_AtkSpeed );
				result &= ( Stat_AtkRange == arg.Stat_AtkRange );
				result &= ( Buff_Reduce == arg.Buff_Reduce );
				result &= ( Buff_MagicReduce == arg.Buff_MagicReduce );
				result &= ( Buff_Reflect == arg.Buff_Reflect );
				result &= ( Buff_AtkTargetCnt == arg.Buff_AtkTargetCnt );
				result &= ( Buff_ReduceCooltime == arg.Buff_ReduceCooltime );
				result &= ( Buff_RangeDmgReduce == arg.Buff_RangeDmgReduce );
				result &= ( Buff_ReduceCooltimeWhenOurHeroDeath == arg.Buff_ReduceCooltimeWhenOurHeroDeath );
				result &= ( SkillAreaType == arg.SkillAreaType );
				result &= ( Distance == arg.Distance );
				result &= ( HitArea == arg.HitArea );
				result &= ( TargetCount == arg.TargetCount );
				result &= ( RebirthHPRate == arg.RebirthHPRate );
				return result;
			}
			/// <summary>
			/// Writes the base protocol part first, then the fields.
			/// </summary>
			public override void WritePacket( ReaL.Packet packet ) {
				ReaL.Protocol.Write( packet, this );
				Write( packet, this );
			}
			public override void ReadPacket( ReaL.Packet packet ) {
				Values temp = this;
				Read( packet, ref temp );
			}

			/// <summary>
			/// The write order here is the wire format. Read must consume the fields in exactly
			/// this order and with the same types. Changing a type here, for example short to int,
			/// shifts every later field.
			/// </summary>
			public static void Write( ReaL.Packet packet, Values arg ) {
				ReaL.Protocol.Write( packet, arg.SkillIndex );							// 일반
				ReaL.Protocol.Write( packet, arg.ContinueTime );							// 일반
				ReaL.Protocol.Write( packet, arg.ActionTime );							// 일반
				ReaL.Protocol.Write( packet, arg.GroupNumber );							// 일반
				ReaL.Protocol.Write( packet, arg.GroupPriority );							// 일반
				ReaL.Protocol.Write( packet, arg.IsDebuff );							// 일반
				ReaL.Protocol.Write( packet, arg.Immunity_DebuffStat );							// 일반
				ReaL.Protocol.Write( packet, arg.Fear );							// 일반
				ReaL.Protocol.Write( packet, arg.Modification );							// 일반
				ReaL.Protocol.Write( packet, arg.Stun );							// 일반
				ReaL.Protocol.Write( packet, arg.Bind );							// 일반
				ReaL.Protocol.Write( packet, arg.BanAttack );							// 일반
				ReaL.Protocol.Write( packet, arg.Poisoning );							// 일반
				ReaL.Protocol.Write( packet, arg.Freezing );							// 일반
				ReaL.Protocol.Write( packet, arg.Oppression );							// 일반
				ReaL.Protocol.Write( packet, arg.Death );							// 일반
				ReaL.Protocol.Write( packet, arg.Stat_HP );							// 일반
				ReaL.Protocol.Write( packet, arg.HPRecoveryAmount );							// 일반
				ReaL.Protocol.Write( packet, arg.HPRecoveryRate );							// 일반
				ReaL.Protocol.Write( packet, arg.RageRecoveryAmount );							// 일반
				ReaL.Protocol.Write( packet, arg.RageRecoveryRate );							// 일반
				ReaL.Protocol.Write( packet, arg.ChangeAttribute );							// 일반
				ReaL.Protocol.Write( packet, arg.Stat_AP );							// 일반
				ReaL.Protocol.Write( packet, arg.Stat_DP );							// 일반
				ReaL.Protocol.Write( packet, arg.Stat_Move );							// 일반
				ReaL.Protocol.Write( packet, arg.Stat_AtkSpeed );							// 일반
				ReaL.Protocol.Write( packet, arg.Stat_AtkRange );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_Reduce );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_MagicReduce );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_Reflect );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_AtkTargetCnt );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_ReduceCooltime );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_RangeDmgReduce );							// 일반
				ReaL.Protocol.Write( packet, arg.Buff_ReduceCooltimeWhenOurHeroDeath );							// 일반
				ReaL.Protocol.Write( packet, arg.SkillAreaType );							// 일반
				ReaL.Protocol.Write( packet, arg.Distance );							// 일반
				ReaL.Protocol.Write( packet, arg.HitArea );							// 일반
				ReaL.Protocol.Write( packet, arg.TargetCount );							// 일반
				ReaL.Protocol.Write( packet, arg.RebirthHPRate );							// 일반
			}

			/// <summary>
			/// The mirror of Write. It takes arg by ref so the protocol helpers can fill the fields
			/// of the existing object in place.
			/// </summary>
			public static void Read( ReaL.Packet packet, ref Values arg ) {
				ReaL.Protocol.Read( packet, ref arg.SkillIndex );							// 일반
				ReaL.Protocol.Read( packet, ref arg.ContinueTime );							// 일반
				ReaL.Protocol.Read( packet, ref arg.ActionTime );							// 일반
				ReaL.Protocol.Read( packet, ref arg.GroupNumber );							// 일반
				ReaL.Protocol.Read( packet, ref arg.GroupPriority );							// 일반
				ReaL.Protocol.Read( packet, ref arg.IsDebuff );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Immunity_DebuffStat );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Fear );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Modification );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stun );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Bind );							// 일반
				ReaL.Protocol.Read( packet, ref arg.BanAttack );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Poisoning );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Freezing );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Oppression );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Death );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stat_HP );							// 일반
				ReaL.Protocol.Read( packet, ref arg.HPRecoveryAmount );							// 일반
				ReaL.Protocol.Read( packet, ref arg.HPRecoveryRate );							// 일반
				ReaL.Protocol.Read( packet, ref arg.RageRecoveryAmount );							// 일반
				ReaL.Protocol.Read( packet, ref arg.RageRecoveryRate );							// 일반
				ReaL.Protocol.Read( packet, ref arg.ChangeAttribute );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stat_AP );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stat_DP );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stat_Move );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stat_AtkSpeed );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Stat_AtkRange );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_Reduce );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_MagicReduce );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_Reflect );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_AtkTargetCnt );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_ReduceCooltime );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_RangeDmgReduce );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Buff_ReduceCooltimeWhenOurHeroDeath );							// 일반
				ReaL.Protocol.Read( packet, ref arg.SkillAreaType );							// 일반
				ReaL.Protocol.Read( packet, ref arg.Distance );							// 일반
				ReaL.Protocol.Read( packet, ref arg.HitArea );							// 일반
				ReaL.Protocol.Read( packet, ref arg.TargetCount );							// 일반
				ReaL.Protocol.Read( packet, ref arg.RebirthHPRate );							// 일반
			}

			/// <summary>
			/// Creates Values instances for the broker under the "WD_Skill" group.
			/// </summary>
			public class Factory : ReaL.ProtocolFactory
			{
				public static Factory selfInstance = null;
				/// <summary>
				/// Safe to call more than once. Only the first call registers, so the broker never
				/// receives a second factory for the same id.
				/// </summary>
				public static void Init() {
					if( selfInstance != null ) return;
					selfInstance = (Factory)ReaL.ProtocolBroker.registProtocolFactory("WD_Skill", 5, new Factory() );
				}
				/// <summary>
				/// This returns null until Init has run, so factoryObject on any row depends on
				/// Init being called first.
				/// </summary>
				public static Factory Instance() { return selfInstance; }
				public Factory() {
				}
				public override string repository_id() {
					return "TBL.WD_Skill.SkillOwnerBuff";
				}
				public override ReaL.Protocol Create() {
					return new Values();
				}
			}			
		}

		/// <summary>
		/// The list keeps the sheet order and is what WriteFile emits. The map gives lookup by
		/// SkillIndex.
		/// </summary>
		public static List<Values> list = new List<Values>();
		public static Dictionary<int, Values> map = new Dictionary<int, Values>();
		/// <summary>
		/// If a SkillIndex repeats, the list gets both entries while the map keeps only the later
		/// one. ExcelLoad rejects repeats before calling this.
		/// </summary>
		public static void Add(Values item) {
			list.Add( item );
			map[ item.SkillIndex ] = item;
		}

		/// <summary>
		/// Fills list from the "SkillOwnerBuff" sheet. Any parse or duplicate error is rethrown
		/// with the sheet name, the row and a column letter.
		/// </summary>
		public static void ExcelLoad( string path, string language, string languageType ) {
			int row = 0;
			int col = 0;
			ExcelImporter excel = new ExcelImporter();
			try {
				excel.Open(  path );
				string[,] grid = excel.GetSheet( "SkillOwnerBuff", language );

				// Clearing the list and map first means a second load replaces the rows instead of
				// appending to them. It also keeps the duplicate scan limited to this load.
				list.Clear();
				map.Clear();

				// Grid rows 0 to 3 are header rows. Data starts at the fifth spreadsheet row.
				for( row = 4; row < grid.GetLength( 0 ); ++row ) {
					Values item = new Values();
					col = 0;

					// An empty first cell or "EOF" in any case ends the table, so rows after a
					// blank id are never read. Because the length is checked here, indexing [0] on
					// the next test always has a character.
					if( grid[ row, 0 ].ToUpper() == "EOF" || grid[ row, 0 ].Length == 0 )
					{
						break;
					}
					else if(grid[row, 0][0] == '#')
					{
						continue;
					}

					// Column 1 of the sheet is not read into any field. Convert throws
					// FormatException on empty or non-numeric text, and ToByte throws
					// OverflowException on values outside 0 to 255. Either exception is caught and
					// rethrown below with position details.
					item.SkillIndex		= System.Convert.ToInt32( grid[ row, 0 ] );					++col;
					item.ContinueTime		= System.Convert.ToSingle( grid[ row, 2 ] );				++col;
					item.ActionTime		= System.Convert.ToSingle( grid[ row, 3 ] );				++col;
					item.GroupNumber		= System.Convert.ToInt32( grid[ row, 4 ] );					++col;
					item.GroupPriority		= System.Convert.ToByte( grid[ row, 5 ] );					++col;
					item.IsDebuff		= System.Convert.ToByte( grid[ row, 6 ] );					++col;
					item.Immunity_DebuffStat		= System.Convert.ToByte( grid[ row, 7 ] );					++col;
					item.Fear		= System.Convert.ToByte( grid[ row, 8 ] );					++col;
					item.Modification		= System.Convert.ToByte( grid[ row, 9 ] );					++col;
					item.Stun		= System.Convert.ToByte( grid[ row, 10 ] );					++col;
					item.Bind		= System.Convert.ToByte( grid[ row, 11 ] );					++col;
					item.BanAttack		= System.Convert.ToByte( grid[ row, 12 ] );					++col;
					item.Poisoning		= System.Convert.ToByte( grid[ row, 13 ] );					++col;
					item.Freezing		= System.Convert.ToByte( grid[ row, 14 ] );					++col;
					item.Oppression		= System.Convert.ToByte( grid[ row, 15 ] );					++col;
					item.Death		= System.Convert.ToByte( grid[ row, 16 ] );					++col;
					item.Stat_HP		= System.Convert.ToSingle( grid[ row, 17 ] );				++col;
					item.HPRecoveryAmount		= System.Convert.ToInt32( grid[ row, 18 ] );					++col;
					item.HPRecoveryRate		= System.Convert.ToSingle( grid[ row, 19 ] );				++col;
					item.RageRecoveryAmount		= System.Convert.ToInt32( grid[ row, 20 ] );					++col;
					item.RageRecoveryRate		= System.Convert.ToSingle( grid[ row, 21 ] );				++col;
					item.ChangeAttribute		= System.Convert.ToString( grid[ row, 22 ] );				++col;
					item.Stat_AP		= System.Convert.ToSingle( grid[ row, 23 ] );				++col;
					item.Stat_DP		= System.Convert.ToSingle( grid[ row, 24 ] );				++col;
					item.Stat_Move		= System.Convert.ToSingle( grid[ row, 25 ] );				++col;
					item.Stat_AtkSpeed		= System.Convert.ToSingle( grid[ row, 26 ] );				++col;
					item.Stat_AtkRange		= System.Convert.ToSingle( grid[ row, 27 ] );				++col;
					item.Buff_Reduce		= System.Convert.ToSingle( grid[ row, 28 ] );				++col;
					item.Buff_MagicReduce		= System.Convert.ToSingle( grid[ row, 29 ] );				++col;
					item.Buff_Reflect		= System.Convert.ToSingle( grid[ row, 30 ] );				++col;
					item.Buff_AtkTargetCnt		= System.Convert.ToInt16( grid[ row, 31 ] );				++col;
					item.Buff_ReduceCooltime		= System.Convert.ToInt16( grid[ row, 32 ] );				++col;
					item.Buff_RangeDmgReduce		= System.Convert.ToSingle( grid[ row, 33 ] );				++col;
					item.Buff_ReduceCooltimeWhenOurHeroDeath		= System.Convert.ToSingle( grid[ row, 34 ] );				++col;
					item.SkillAreaType		= System.Convert.ToString( grid[ row, 35 ] );				++col;
					item.Distance		= System.Convert.ToSingle( grid[ row, 36 ] );				++col;
					item.HitArea		= System.Convert.ToSingle( grid[ row, 37 ] );				++col;
					item.TargetCount		= System.Convert.ToInt16( grid[ row, 38 ] );				++col;
					item.RebirthHPRate		= System.Convert.ToSingle( grid[ row, 39 ] );				++col;

					// This is a linear scan, so a load costs O(n²) comparisons. That is acceptable
					// for table-sized sheets. The first repeated SkillIndex aborts the whole load.
					foreach(Values chkItem in list)
					{
						if(chkItem.SkillIndex == item.SkillIndex)
						{
							throw new System.Exception("SkillOwnerBuff.SkillIndex:" + chkItem.SkillIndex + ") Duplicated!!");
						}
					}

					Add( item );
				}
			}
			catch(System.Exception e) {
				// Row is reported one-based to match the spreadsheet, so grid row 4 shows as row
				// 5. The column letter is 'A' plus col, so col 2 shows as 'C'. The original
				// exception text is appended after a newline.
				throw new System.Exception( " convert failure : excel(" + "WD_Skill" + ").sheet(" + "SkillOwnerBuff" + ") row:" + ( row + 1 ) + " col:" + System.Convert.ToChar( col + 65 ) + "\n" + e.ToString() );
			}
			excel.Dispose();
		}
		
		/// <summary>
		/// Takes part in the shared table interface. This table has no localized strings to
		/// collect.
		/// </summary>
		public static void ReadString( Dictionary<string, string> map) {
		}

		/// <summary>
		/// Each row goes out as its own packet in list order, and the reader expects them back to
		/// back. One Packet object is reused and cleared before each row, so no bytes carry over
		/// from the previous row.
		/// </summary>
		public static void WriteFile( System.IO.Stream stream ) {
			ReaL.Packet sendpacket = new ReaL.Packet();

			foreach( Values item in list ) {
				sendpacket.clear();
				item.WritePacket( sendpacket );
				// The packet is marked valid before its buffer is taken. Only getPacketSize bytes
				// are written, not the whole buffer.
				sendpacket.setValidPacket( true );
				stream.Write( sendpacket.getPacketBuffer(), 0, sendpacket.getPacketSize() );
			}
		}
	}
}
