/*
 * Gives the rest of the game static access to the data tables that the TBL loader classes fill.
 * Most getters find a row in a WD_* table, either by map key or by a linear scan of its list, and
 * return null, -1, 0, an empty string or the key as text when nothing matches. On top of these
 * lookups it derives values such as hero stat totals, grade-up gains, exchange costs, next stages
 * and content-lock results, and it masks slang in user text. Loading goes through LoadTable,
 * LoadAllTables, LoadStringTable, LoadBaseTable and LoadLoginStringTable, each guarded by a static
 * flag, and every load ends in _LoadTable. Getters expect their tables to be loaded first, and
 * several also read live player state from UserDataManager and GlobalData.
 */
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using UnityEngine;

using ReaL;
using TBL;
/// <summary>
/// Every member that does work is static, and wwwAsyncProcess is the only instance field, so
/// callers use the class as TableManager.GetX(...) without creating it.
/// </summary>
public class TableManager
{
	static Dictionary<string, int> adr;
	static Dictionary<string, int> ads;
	static Dictionary<string, int> adt;

    public WWWAsyncProcess wwwAsyncProcess = new WWWAsyncProcess();

    public static bool isUseWebTable = false; //Web서버로부터 Table을 받아서 사용하는 로직은 현재 구현되어있지 않음. 해당 프로토콜 전까진 무조건 false로 얘의 값은 변경 되지 않음.
    /// <summary>
    /// Set by LoadTable once LoadAllTables returns. While it is true, LoadTable does nothing, so a
    /// full reload needs this flag cleared first.
    /// </summary>
    public static bool isLoaded = false;
	public static bool isLoadedString = false;
	/// <summary>
	/// Guards LoadLoginStringTable. It is set to true at the end of that method whether or not
	/// anything was loaded on that call.
	/// </summary>
	public static  bool isLoadedLoginStringTable = false;
    /// <summary>
    /// Guards LoadBaseTable. That method loads the quest, global, balance and loading-image tables,
    /// not only quest strings.
    /// </summary>
    public static bool isLoadedQuestString = false;
    /// <summary>
    /// Guards LoadStringTable. Only that method's bForceReload argument bypasses it.
    /// </summary>
    public static bool isLoadedStringTable = false;

	static List<eRegionCode> LoadedString = new List<eRegionCode>();
	// ----- [Table ADR 2013.01.23] -----
	// 유저 정보 관련 테이블	UserDefaultInfo 1명 
	public static WD_UserDefault.UserInfo.Values GetUserDafaultInfo()
	{
		// Reads the single row keyed (short)1. The indexer throws KeyNotFoundException if the
		// UserDefault table is not loaded or has no such row.
		return WD_UserDefault.UserInfo.map[ (short)1 ];
	}
	// ----- UserDefaultInfo 테이블
	// 스킬 베이스 정보 테이블            138개.
	public static WD_Skill.SkillBase.Values GetSkillBase( int iIndex )
	{
		// Checks the key before indexing, so a missing skill gives null instead of
		// KeyNotFoundException. Most map getters below follow this check-then-index pattern.
		if( !WD_Skill.SkillBase.map.ContainsKey( iIndex ) )
		{
			return null;
		}
		return WD_Skill.SkillBase.map[ iIndex ];
	}
	// 스킬 필요한 자원/마력재 정보 테이블  
	public static WD_Skill.SkillNeed.Values GetSkillNeed( int iIndex )
	{
		// Same null-on-miss pattern for the resource and mana-stone requirements of a skill, keyed
		// by skill index.
		if(WD_Skill.SkillNeed.map.ContainsKey(iIndex)==false)
		{
			return null;
		}
		return WD_Skill.SkillNeed.map[iIndex];	
	}
	// 스킬 Type 이름 테이블
	public static string GetSkillTypeName(int SkillIndex)
	{
		// Turns the SkillType text of the skill's base row into a label by mapping each known type
		// to an ETC message index. A missing skill gives null, and an unrecognised type text gives
		// the literal "No Skill Type" rather than a table string.
		if(!WD_Skill.SkillBase.map.ContainsKey(SkillIndex))
		{
			return null;
		}

		switch(WD_Skill.SkillBase.map[SkillIndex].SkillType)
		{
		case "ST_ATTACK":
			return GetETCString(350001600,eRegionCode.NONE);
		case "ST_DEFENCE":
			return GetETCString(350001601, eRegionCode.NONE);
		case "ST_BATTLE_PASSIVE":
			return GetETCString(350001602, eRegionCode.NONE);
		case "ST_TOWN_PASSIVE":
			return GetETCString(350001603, eRegionCode.NONE);
		case "ST_DISPLAY":
			return GetETCString(350001602, eRegionCode.NONE);
		default:
			return "No Skill Type";
		}

	}
	//스킬 공격 대상 테이블 
	public static ATTACK_TARGET GetSkillAttackTarget(int iSkillIndex )
	{
		// With no range row, the skill is treated as targeting everything (ATT_ALL). Otherwise the
		// TargetType text is parsed by name, and Enum.Parse throws ArgumentException when the text
		// is not an ATTACK_TARGET member.
		WD_Skill.SkillRange.Values _skill = GetSkillRange( iSkillIndex );
		if( _skill == null )
		{
			return ATTACK_TARGET.ATT_ALL;
		}

		return (ATTACK_TARGET)System.Enum.Parse( typeof(ATTACK_TARGET), _skill.TargetType );
	}
	// 스킬 사거리 테이블  
	public static WD_Skill.SkillRange.Values GetSkillRange( int iIndex )
	{
		if(WD_Skill.SkillBase.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Skill.SkillRange.map[ iIndex ];	
	}
	// SKU 가격 테이블 
	public static int GetSkuPriceInTable( string szCashCode )
	{
		// Scans the SKU list in table order, and the first row whose CashCode compares equal wins.
		// CompareTo is a culture-sensitive comparison. -1 means no SKU has that code, so callers
		// can tell it apart from a real price.
		for( int iIdx = 0; iIdx < WD_Publish.SkuIAP.list.Count; ++iIdx )
		{
			WD_Publish.SkuIAP.Values _iap = WD_Publish.SkuIAP.list[ iIdx ];
			if( _iap.CashCode.CompareTo( szCashCode ) == 0 )
			{
				return _iap.Price;
			}
		}

		return -1;
	}
	public static WD_DefenceStage.Base.Values GetDefencestage( int iIndex )
	{
		// Returns null for an unknown defence-stage index instead of letting the map indexer
		// throw.
		if( !WD_DefenceStage.Base.map.ContainsKey( iIndex ) )
		{
			return null;
		}

		return WD_DefenceStage.Base.map[ iIndex ];
	}
	
	public static WD_DefenceStage.Base.Values GetDefencestageByFloorNumber( int Floor )
	{
		// Returns the first row in list order with the given FloorNumber, or null when no floor
		// matches.
		for(int i = 0; i < WD_DefenceStage.Base.list.Count; i++)
		{
			if(WD_DefenceStage.Base.list[i].FloorNumber == Floor)
				return WD_DefenceStage.Base.list[i];
		}

		return null;
	}
	//교환이 가능한 광클자원량을 계산하여 반환한다.
	public static int GetExchangeCrystalAmount(int iShopIndex)
	{
		// Works out the premium-currency cost of a resource-shop exchange. TC_GOLD and
		// TC_MANASTONE rows go through the same steps on different resources. Any other category,
		// or an unknown shop index (which GetCashShopResource logs as an error), gives -1.
		WD_Shop.Resource_Shop.Values _tempCashS = GetCashShopResource( iShopIndex );
		
		if(_tempCashS == null)
		{
			return -1;
		}
			
		
		if(_tempCashS.Category.CompareTo("TC_GOLD")==0)
		{
			int CrystalAmt = 0;			
			int iBefore = UserDataManager.Instance.GetGold(false);
			int iMax = UserDataManager.Instance.GetMaxGold();
			
			// The target amount is the fraction ExchangeGold of the player's gold cap, floored.
			// Example: a cap of 10000 with ExchangeGold 0.7 gives 7000.
			CrystalAmt = (int)Mathf.Floor(iMax * GetCashShopResource(iShopIndex).ExchangeGold);
			
			// If the player already holds at least the target amount, the amount becomes 0.
			// Otherwise it is capped at the free space iMax - iBefore. Example: cap 10000, target
			// 7000, held 5000 gives 7000 > 5000, so the amount is cut to 5000.
			if(CrystalAmt <= iBefore)
			{
				CrystalAmt = 0;
			}
			else
			{
				if(CrystalAmt > iMax - iBefore)
				{
					CrystalAmt = iMax - iBefore;
				}
			}
			
			// Converts the resource amount to currency by dividing by the GT_USE_BUILDING_CASH
			// global value and flooring: 5000 with a value of 100 gives 50. GetGlobalBaseByType
			// returns null when that global row is missing, and reading GlobalTypeValue would then
			// throw.
			int ExchangeGem = (int)Mathf.Floor(CrystalAmt / GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_BUILDING_CASH).GlobalTypeValue);
			
			return ExchangeGem;
		}
		else if(_tempCashS.Category.CompareTo("TC_MANASTONE")==0)
		{
			// Same steps as the gold branch, using the player's mana stone count and mana stone
			// cap with the row's ExchangeManaStone fraction.
			int CrystalAmt = 0;			
			int iBefore = UserDataManager.Instance.GetManaStone(false);
			int iMax = UserDataManager.Instance.GetMaxManaStone();
			
			CrystalAmt = (int)Mathf.Floor(iMax*GetCashShopResource(iShopIndex).ExchangeManaStone);
			
			if(CrystalAmt <= iBefore)
			{
				CrystalAmt = 0;
			}
			else
			{
				if(CrystalAmt > iMax - iBefore)
				{
					CrystalAmt = iMax - iBefore;
				}
			}
			
			int ExchangeGem = (int)Mathf.Floor(CrystalAmt / GetGlobalBaseByType(WD_Define.GLOBALVALUE_TYPE.GT_USE_BUILDING_CASH).GlobalTypeValue);
			
			return ExchangeGem;
		}
		return -1;
	}
	//------------------------------------------------------------------------------- Skill Info
	// 스킬 효과 영역 테이블        44개
	public static WD_Skill.SkillOwnerBuff.Values GetSkillOwnerBuff( int iIndex )
	{
		// Null-on-miss lookup of the buff a skill applies to its owner, keyed by skill index.
		if(WD_Skill.SkillOwnerBuff.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Skill.SkillOwnerBuff.map[ iIndex ];
	}
	// 스킬 대사 정보 테이블        20개.
	public static WD_Script.Script.Values GetScriptInfo( int iIndex )
	{
		// Null-on-miss lookup of a skill script line by index.
		if(WD_Script.Script.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Script.Script.map[ iIndex ];
	}
	public static WD_TutorialStory.Story.Values GetTutorialStory( int iIndex )
	{
		// Returns the story row or null, in one expression.
		return WD_TutorialStory.Story.map.ContainsKey( iIndex ) ? WD_TutorialStory.Story.map[ iIndex ] : null;
	}
	public static WD_TutorialStory.Story.Values GetNextTutorialStory( int iIndex )
	{
		// Follows one link of the story chain. A missing story, or a NextStoryIndex of 0 or below,
		// ends the chain with null. Otherwise the next index is looked up, which is also null when
		// it has no row.
		WD_TutorialStory.Story.Values _story = GetTutorialStory( iIndex );
		if( _story == null || _story.NextStoryIndex <= 0 )
		{
			return null;
		}
		return GetTutorialStory( _story.NextStoryIndex );
	}
	// 스킬 발동사건 테이블         15개.
	public static WD_Skill.SkillConditionalActivation.Values GetConditionalInfo( int iIndex )
	{
		// Null-on-miss lookup of a skill's conditional-activation row.
		if(WD_Skill.SkillConditionalActivation.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Skill.SkillConditionalActivation.map[ iIndex ];
	}
	// 스킬 대상 버프 테이블          30개.
	public static WD_Skill.SkillTargetBuff.Values GetSkillTargetBuff( int iIndex )
	{
		// Null-on-miss lookup of the buff a skill applies to its target.
		if( !WD_Skill.SkillTargetBuff.map.ContainsKey( iIndex ) )
		{
			return null;
		}
		return WD_Skill.SkillTargetBuff.map[ iIndex ];
	}
	// 스킬 방어효과 테이블         20개.
	public static WD_Skill.SkillDefence.Values GetSkillDefence( int iIndex )
	{
		// Null-on-miss lookup of a skill's defence effect.
		if(WD_Skill.SkillDefence.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Skill.SkillDefence.map[ iIndex ];
	}
	//------------------------------------------------------------------------------- Skill String
	// 스킬 이름 문자열 테이블        14개.
	public static string GetSkillName( int iSkillIndex )
	{
		// Resolves through two tables: the skill base row, then its SkillName_Index in the
		// skill-name strings. Either miss returns the skill index as text, so the UI shows a
		// number rather than an empty label.
		if(WD_Skill.SkillBase.map.ContainsKey( iSkillIndex ) == false)
		{
			return iSkillIndex.ToString();
		}
		
		int _index = WD_Skill.SkillBase.map[ iSkillIndex ].SkillName_Index;
		if(WD_String.SkillName.map.ContainsKey( _index ) == false)
		{
			return iSkillIndex.ToString();
		}
		return WD_String.SkillName.map[ _index ].Name;
	}
	//------------------------------------------------------------------------------- NPC String
	public static WD_NPC.NPCInfo.Values GetNPCInfo( int iNPCIndex )
	{
		// Null-on-miss lookup of an NPC row by NPC index.
		if( WD_NPC.NPCInfo.map.ContainsKey(iNPCIndex) == false )
		{
			return null;
		}
		return  WD_NPC.NPCInfo.map[iNPCIndex];
	}
	// NPC 이름 문자열 테이블       42개.
	
	public static string GetNPCNameString( int iNPCIndex )
	{
		// A missing NPC returns the NPC index as text, but a missing name string returns the
		// NameIndex instead. The number shown therefore tells which of the two lookups failed.
		WD_NPC.NPCInfo.Values _npc = GetNPCInfo(iNPCIndex);
		if( _npc == null )
		{
			return iNPCIndex.ToString();
		}

		if( WD_String.NPCName.map.ContainsKey( _npc.NameIndex) == false )
		{
			return _npc.NameIndex.ToString();
		}
		return WD_String.NPCName.map[ _npc.NameIndex ].Name;
	}
	//------------------------------------------------------------------------------- Skill String
	// 스킬 설명 문자열 테이블      138개.
	public static string GetSkillDesc( int iSkillIndex )
	{
		// Same two-step lookup as GetSkillName, through SkillDescription_Index. Both misses fall
		// back to the skill index as text.
		if( WD_Skill.SkillBase.map.ContainsKey(iSkillIndex) == false)
		{
			return iSkillIndex.ToString();
		}
			
		int _index = WD_Skill.SkillBase.map[ iSkillIndex ].SkillDescription_Index;
		if(WD_String.SkillDescription.map.ContainsKey( _index ) == false)
		{
			return iSkillIndex.ToString();
		}
		
		return WD_String.SkillDescription.map[ _index ].Description;
	}
	public static string GetSkillDesc2( int iSkillIndex )
	{
		// -1 stands for no skill and gives an empty string rather than "-1". Any other index reads
		// the second description, SkillDescription_Index2, with the same fallbacks as
		// GetSkillDesc.
		if( iSkillIndex == -1 )
		{
			return string.Empty;
		}
		
		if( WD_Skill.SkillBase.map.ContainsKey(iSkillIndex) == false)
		{
			return iSkillIndex.ToString();
		}
			
		int _index = WD_Skill.SkillBase.map[ iSkillIndex ].SkillDescription_Index2;
		if(WD_String.SkillDescription.map.ContainsKey( _index ) == false)
		{
			return iSkillIndex.ToString();
		}
		
		return WD_String.SkillDescription.map[ _index ].Description;
	}
	public static string GetSkillRangeAndTargetDesc( int iSkillIndex )
	{
		// Builds a sentence from two description fragments, one for the skill's area shape and one
		// for its target group, joined with no separator. -1, or a skill with no range row, gives
		// an empty string.
		if( iSkillIndex == -1 )
		{
			return string.Empty;
		}
		
		if( WD_Skill.SkillRange.map.ContainsKey( iSkillIndex ) == false )
		{
			return string.Empty;
		}
		
		SKILL_AREA_TYPE eSkillArea = SKILL_AREA_TYPE.SA_MAX;
		// SkillAreaType is parsed by name, and Enum.Parse throws ArgumentException for text that
		// is not a SKILL_AREA_TYPE member. The initial SA_MAX value is replaced by the parse
		// result.
		eSkillArea = (SKILL_AREA_TYPE)System.Enum.Parse( typeof(SKILL_AREA_TYPE), WD_Skill.SkillRange.map[ iSkillIndex ].SkillAreaType );

		int nAreaIdx = -1;
		// Area kinds map to one of two description indexes. SA_ONETARGET and SA_MAX share one; the
		// own-ground, target-ground, sector and gradual kinds share the other. A kind with no case
		// here leaves -1, which then fails the key check below.
		switch( eSkillArea )
		{
			case SKILL_AREA_TYPE.SA_ONETARGET		: { nAreaIdx = 439000927; break; }
			case SKILL_AREA_TYPE.SA_OWNGROUND 		: { nAreaIdx = 439000926; break; }
			case SKILL_AREA_TYPE.SA_TARGETGRADUAL	: { nAreaIdx = 439000926; break; }
			case SKILL_AREA_TYPE.SA_TARGETGROUND	: { nAreaIdx = 439000926; break; }
			case SKILL_AREA_TYPE.SA_TARGETSECTOR	: { nAreaIdx = 439000926; break; }
			case SKILL_AREA_TYPE.SA_MAX				: { nAreaIdx = 439000927; break; }
		}
		
		ATTACK_TARGET eTargetType = ATTACK_TARGET.ATT_MAX;
		// TargetType is parsed the same way. Each ATTACK_TARGET member picks its own fragment,
		// except that the two our-building targets share one and ATT_MAX shares the ATT_ALL
		// fragment.
		eTargetType = (ATTACK_TARGET)System.Enum.Parse( typeof(ATTACK_TARGET), WD_Skill.SkillRange.map[ iSkillIndex ].TargetType );

		int nTargetIdx = -1;
		switch( eTargetType )
		{
			case ATTACK_TARGET.ATT_ALL							: { nTargetIdx = 439000956; break; }
			case ATTACK_TARGET.ATT_ENEMY_ALL					: { nTargetIdx = 439000929; break; }
			case ATTACK_TARGET.ATT_ENEMY_BUILDING				: { nTargetIdx = 439000930; break; }
			case ATTACK_TARGET.ATT_ENEMY_DEFENCE_BUILDING		: { nTargetIdx = 439000931; break; }
			case ATTACK_TARGET.ATT_ENEMY_HERO					: { nTargetIdx = 439000933; break; }
			case ATTACK_TARGET.ATT_ENEMY_SOLDIER				: { nTargetIdx = 439000934; break; }
			case ATTACK_TARGET.ATT_ENEMY_UNIT					: { nTargetIdx = 439000932; break; }
			case ATTACK_TARGET.ATT_OUR_ALL						: { nTargetIdx = 439000935; break; }
			case ATTACK_TARGET.ATT_OUR_BUILDING					: { nTargetIdx = 439000936; break; }
			case ATTACK_TARGET.ATT_OUR_BUILDING_EXCEPT_GIMMICK	: { nTargetIdx = 439000936; break; }
			case ATTACK_TARGET.ATT_OUR_DEFENCE_BUILDING			: { nTargetIdx = 439000952; break; }
			case ATTACK_TARGET.ATT_OUR_HERO						: { nTargetIdx = 439000954; break; }
			case ATTACK_TARGET.ATT_OUR_SOLDIER					: { nTargetIdx = 439000955; break; }
			case ATTACK_TARGET.ATT_OUR_UNIT						: { nTargetIdx = 439000953; break; }
			case ATTACK_TARGET.ATT_SELF							: { nTargetIdx = 439000928; break; }
			case ATTACK_TARGET.ATT_MAX							: { nTargetIdx = 439000956; break; }
		}
		
		// If either fragment index has no description row, the whole text is dropped, so half a
		// sentence is never returned.
		if( WD_String.SkillDescription.map.ContainsKey( nAreaIdx ) == false )
		{
			return string.Empty;
		}
		
		if( WD_String.SkillDescription.map.ContainsKey( nTargetIdx ) == false )
		{
			return string.Empty;
		}
		
		return WD_String.SkillDescription.map[ nAreaIdx ].Description + WD_String.SkillDescription.map[ nTargetIdx ].Description;
	}
	// 스킬 강화 테이블             167개.
	public static WD_Skill.SkillUp.Values GetSkillCondition( int iIndex )
	{
		if(WD_Skill.SkillUp.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Skill.SkillUp.map[ iIndex ];
	}
	// 스킬 피해 테이블             44개.
	public static WD_Skill.SkillDamage.Values GetSkillDamage( int iIndex )
	{
		if(WD_Skill.SkillDamage.map.ContainsKey( iIndex ) == false)
		{
			return null;
		}
		return WD_Skill.SkillDamage.map[ iIndex ];
	}	

	// ------------------------------------------------------------------------------------------------------------------------ WD_Hero
	// 캐릭터 스텟 테이블.
	public static int GetHeroTotalState_HP(int HeroIndex,int NowLevel , int NowTranscendenceLevel,short HeroClass = -1, int Base_HP = -1)
	{
		// Totals a hero's HP as base plus per-level gains plus the transcendence bonus. The hero
		// needs both a base row and a stat row, or the result is 0. A HeroClass or Base_HP of 0 or
		// more replaces the table value; the defaults of -1 mean read it from the hero's rows.
		if(GetHeroBase(HeroIndex) == null || GetHeroStat(HeroIndex) == null)
			return 0;
		
		if(HeroClass < 0)
		{
			HeroClass = GetHeroBase(HeroIndex).Class;
		}
		if(Base_HP < 0)
		{
			Base_HP = GetHeroStat(HeroIndex).HitPoint;
		}
		
		int LevelUpHP = 0;
		// Levels count from 1 up to but not including NowLevel, so a level-1 hero gets no gain and
		// a level-5 hero gets four. Each gain is the same rounded Lv_HitPoint: 20.4 per level at
		// level 5 adds 4 x 20 = 80.
		for(int i = 1;i < NowLevel;i++)
			LevelUpHP += GetHeroLevelUpState_HP(HeroIndex,HeroClass,i,0);
		
		int TranscendenceHP = 0;
		// The transcendence row is chosen by the hero's Kind and NowTranscendenceLevel, and no row
		// means no bonus. Example: base 500, level gains 80 and HPPoint 30 give 610.
		if(GetHeroTranscendenceLevelState(HeroIndex,NowTranscendenceLevel)==null)
		{
			TranscendenceHP = 0;
		}
		else
		{
			TranscendenceHP += (int)GetHeroTranscendenceLevelState(HeroIndex,NowTranscendenceLevel).HPPoint;
		}

		// All three terms are whole numbers here, so the rounding leaves the sum as it is.
		return (int)Mathf.Round(Base_HP + LevelUpHP + TranscendenceHP);
	}
	
	
	public static int GetHeroLevelUpState_HP(int HeroIndex, int NowClass, int NowLevel, int NowGrade)
	{
		// Returns the hero's per-level HP gain rounded to a whole number, or 0 without a stat row.
		// NowClass, NowLevel and NowGrade do not enter the result, so every level adds the same
		// amount.
		if(GetHeroStat(HeroIndex) != null)
			return (int)Mathf.Round(GetHeroStat(HeroIndex).Lv_HitPoint);
		else
			return 0;
	}

	// 캐릭터 스텟 테이블.
	public static float GetHeroTotalState_DEF(int HeroIndex,int NowLevel , int NowTranscendenceLevel,int HeroClass = -1, float Base_Def = -1)
	{
		// Defence counterpart of GetHeroTotalState_HP, kept as a float. The result is base defence
		// plus (NowLevel - 1) copies of Lv_DefPoint plus the transcendence DefPoint, and a missing
		// base or stat row gives 0.
		if(GetHeroBase(HeroIndex) == null || GetHeroStat(HeroIndex) == null)
			return 0;
		
		if(HeroClass < 0)
		{
			HeroClass = GetHeroBase(HeroIndex).Class;
		}
		if(Base_Def < 0)
		{
			Base_Def = GetHeroStat(HeroIndex).DefPoint;
		}
		
		float LevelUp_Def = 0;
		for(int i = 1;i < NowLevel;i++)
			LevelUp_Def += GetHeroLevelUpState_DEF(HeroIndex,HeroClass,i,0);
		
		float Transcendence_Def = 0;
		if(GetHeroTranscendenceLevelState(HeroIndex,NowTranscendenceLevel)==null)
		{
			Transcendence_Def = 0;
		}
		else
		{
			Transcendence_Def += GetHeroTranscendenceLevelState(HeroIndex,NowTranscendenceLevel).DefPoint;
		}

		// Dividing by 0.01, rounding and multiplying back keeps two decimal places, within float
		// precision. Example: 12.347 becomes 12.35.
		return Mathf.Round((Base_Def + LevelUp_Def + Transcendence_Def) / 0.01f) * 0.01f;
	}
	// 캐릭터 스텟 테이블.
	public static float GetHeroLevelUpState_DEF(int HeroIndex, int NowClass, int NowLevel, int NowGrade)
	{
		// Per-level defence gain, not rounded here. As with the HP version, only HeroIndex affects
		// the value.
		if(GetHeroStat(HeroIndex) != null)
			return GetHeroStat(HeroIndex).Lv_DefPoint;
		else
			return 0;
	}

	// 캐릭터 스텟 테이블.
	public static float GetHeroTotalState_ATK(int HeroIndex,int NowLevel , int NowTranscendenceLevel,int HeroClass = -1, float Base_Atk = -1)
	{
		// Attack counterpart built like the defence total: base AtkPoint, (NowLevel - 1) copies of
		// Lv_AtkPoint and the transcendence attack bonus, rounded to two decimals.
		if(GetHeroBase(HeroIndex) == null || GetHeroStat(HeroIndex) == null)
			return 0;

		if(HeroClass < 0)
		{
			HeroClass = GetHeroBase(HeroIndex).Class;
		}
		if(Base_Atk < 0)
		{
			Base_Atk = GetHeroStat(HeroIndex).AtkPoint;
		}

		float LevelUpAtk = 0;
		for(int i = 1;i < NowLevel;i++)
			LevelUpAtk += GetHeroLevelUpState_ATK(HeroIndex,HeroClass,i,0);
		
		float TranscendenceAtk = 0;
		
		if(GetHeroTranscendenceLevelState(HeroIndex,NowTranscendenceLevel)==null)
		{
			TranscendenceAtk =0;
		}
		else
		{
			TranscendenceAtk += (int)GetHeroTranscendenceLevelState(HeroIndex,NowTranscendenceLevel).AtkPoint;
		}

		return Mathf.Round((Base_Atk + LevelUpAtk + TranscendenceAtk) / 0.01f) * 0.01f;
	}
	// 캐릭터 스텟 테이블.
	public static float GetHeroLevelUpState_ATK(int HeroIndex, int NowClass, int NowLevel, int NowGrade)
	{
		// Per-level attack gain, not rounded. Only HeroIndex affects the value, and a missing stat
		// row gives 0.
		if(GetHeroStat(HeroIndex) != null)
			return GetHeroStat(HeroIndex).Lv_AtkPoint;
		else
			return 0;
	}

	// 밸런스 작업용 캐릭 성장 테이블
	public static WD_Balance.HeroGradeUpCalc.Values GetBalanceHeroGradeUpCalcTable(WD_Define.HERO_GRADEUP_CALC_TYPE TYPE)
	{
		// Matches the row whose HeroGradeUpCalcType text equals the enum member's name, so the
		// table text must spell the member exactly. The first match wins, or null is returned.
		int nSize = WD_Balance.HeroGradeUpCalc.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Balance.HeroGradeUpCalc.list[i].HeroGradeUpCalcType == TYPE.ToString())
				return WD_Balance.HeroGradeUpCalc.list[i];
		}
		
		return null;
	}
		
	// 초월 스텟 테이블.
	public static WD_HeroCombination.HeroGrade.Values GetHeroTranscendenceLevelState(int HeroIndex,int NowranscendenceLevel)
	{
		// Transcendence rows are shared by every hero of a Kind. The hero's Kind from HeroBase and
		// the grade select the row by a linear scan, and a hero missing from HeroBase gives null.
		if(GetHeroBase(HeroIndex) == null)
			return null;
		
		int HeroGradeTableCount = WD_HeroCombination.HeroGrade.list.Count;
		int Kind = (int)GetHeroBase(HeroIndex).Kind;
			
		for(int i=0;i<HeroGradeTableCount;i++)
			if(WD_HeroCombination.HeroGrade.list[i].Kind == Kind && WD_HeroCombination.HeroGrade.list[i].Grade == NowranscendenceLevel)
				return WD_HeroCombination.HeroGrade.list[i];
		
		return null;
	}
	public static int GetHeroGradeUpState_HP(int NowClass, int NowLevel, int NowGrade)
	{
		// Returns the HP gained by raising a hero from NowGrade to the next grade, computed from
		// eight HGCT_HP balance constants read through BalanceTblCaching.
		int maxlevel =  BalanceTblCaching.GetMaxHeroLevel();
		int maxgrade = BalanceTblCaching.GetMaxHeroGrade();

		float level_sum = maxlevel * (maxlevel + 1) / 2.0f;
		float grade_sum = maxgrade * (maxgrade + 1) / 2.0f;

		// The next grade is capped at the maximum grade. At the cap the two totals below are
		// equal, so the gain is 0.
		int nextGrade = NowGrade + 1;
		if(nextGrade > maxgrade) nextGrade = maxgrade;

		float aa = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_A);
		float ab = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_B);
		float ac = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_C);
		float ad = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_D);
		float ae = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_E);
		float af = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_F);
		float ag = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_G);
		float ah = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_HP_H);

		// A class term is computed as (NowClass x G)^H + F, where G, H and F are the HGCT_HP_G, _H
		// and _F constants. Every part of both totals is scaled by it.
		float s = Mathf.Pow(NowClass * ag,ah) + af;

		// Both totals use the same formula, one at the next grade and one at the current grade.
		// The constant part and the level part cancel in the difference, leaving class term x B /
		// C x (nextGrade - NowGrade). Example: class term 4, B 3 and C 1 give 12 HP per grade.
		float tempResult = s * aa + s * ab / ac * nextGrade + s * ad / ae * NowLevel;
		float originTempResult = (s * aa + s * ab / ac * NowGrade + s * ad / ae * NowLevel);
		// Each total is rounded to two decimals before the subtraction, and the difference is then
		// rounded to a whole number.
		tempResult = Mathf.Round((tempResult)/0.01f) * 0.01f;
		originTempResult = Mathf.Round((originTempResult)/0.01f) * 0.01f;

		return (int)Mathf.Round(tempResult  - originTempResult);
	}
	
	public static float GetHeroGradeUpState_DEF(int NowClass, int NowLevel, int NowGrade)
	{		
		// Defence version of GetHeroGradeUpState_HP, using the HGCT_DEF constants. Here the totals
		// are not rounded before subtracting, and the gain keeps two decimals.
		int maxlevel =  BalanceTblCaching.GetMaxHeroLevel();
		int maxgrade = BalanceTblCaching.GetMaxHeroGrade();

		float level_sum = maxlevel * (maxlevel + 1) / 2.0f;
		float grade_sum = maxgrade * (maxgrade + 1) / 2.0f;

		int nextGrade = NowGrade + 1;
		if(nextGrade > maxgrade) nextGrade = maxgrade;

		float aa = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_A);
		float ab = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_B);
		float ac = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_C);
		float ad = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_D);
		float ae = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_E);
		float af = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_F);
		float ag = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_G);
		float ah = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_DEF_H);
		
		float s = Mathf.Pow(NowClass * ag,ah) + af;
		
		float tempResult = s * aa + s * ab / ac * nextGrade + s * ad / ae * NowLevel;
		float originTempResult = (s * aa + s * ab / ac * NowGrade + s * ad / ae * NowLevel);

		return Mathf.Round((tempResult - originTempResult) / 0.01f) * 0.01f;
	}
	
	public static float GetHeroGradeUpState_ATK(int NowClass, int NowLevel, int NowGrade)
	{		
		// Attack version using the HGCT_ATK constants, rounded like the defence version.
		int maxlevel =  BalanceTblCaching.GetMaxHeroLevel();
		int maxgrade = BalanceTblCaching.GetMaxHeroGrade();

		float level_sum = maxlevel * (maxlevel + 1) / 2.0f;
		float grade_sum = maxgrade * (maxgrade + 1) / 2.0f;

		int nextGrade = NowGrade + 1;
		if(nextGrade > maxgrade) nextGrade = maxgrade;

		float aa = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_A);
		float ab = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_B);
		float ac = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_C);
		float ad = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_D);
		float ae = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_E);
		float af = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_F);
		float ag = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_G);
		float ah = BalanceTblCaching.GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE.HGCT_ATK_H);
		
		float s = Mathf.Pow(NowClass * ag,ah) + af;
		
		float tempResult = s * aa + s * ab / ac * nextGrade + s * ad / ae * NowLevel;
		float originTempResult = (s * aa + s * ab / ac * NowGrade + s * ad / ae * NowLevel);
		
		return Mathf.Round((tempResult - originTempResult) / 0.01f) * 0.01f;
	}

	// 스킬 베이스 테이블 
	public static WD_Hero.HeroSkill.Values GetHeroSkill( int iIndex )
	{	
		// Null-on-miss lookup of a hero's skill set, whose BaseSkill field the range helpers
		// follow.
		if( !WD_Hero.HeroSkill.map.ContainsKey( iIndex ) )
		{
			return null;
		}
		
		return WD_Hero.HeroSkill.map[ iIndex ];
	}
	public static int GetNextEvolveHeroIndex( int iIndex )
	{
		// The next-class hero is taken to be the row at iIndex + 1. A hero already at MaxClass, or
		// one missing from HeroBase, returns its own index, so callers can compare the result with
		// the input to see whether evolving is possible.
		WD_Hero.HeroBase.Values _data = GetHeroBase( iIndex );
		if( _data == null || _data.Class == _data.MaxClass )
		{
			return iIndex;
		}
		
		return iIndex + 1;
	}
	public static WD_Hero.HeroBase.Values GetNextClassHero( WD_Hero.HeroBase.Values NowHeroBase )
	{
		// Unlike GetNextEvolveHeroIndex, this searches by Kind and Class + 1. It skips rows marked
		// Unservice == 1, the first match in list order wins, and null means there is no next
		// class.
		if(NowHeroBase == null) return null;
		
		for(int i=0;i<WD_Hero.HeroBase.list.Count;i++)
		{
			if(WD_Hero.HeroBase.list[i].Unservice==1) continue;

			if(WD_Hero.HeroBase.list[i].Kind==NowHeroBase.Kind &&
			WD_Hero.HeroBase.list[i].Class == NowHeroBase.Class + 1)
			{
				return WD_Hero.HeroBase.list[i];
			}
		}
		
		return null;
	}
	public static WD_Hero.HeroBase.Values GetBeforeClassHero( WD_Hero.HeroBase.Values NowHeroBase )
	{
		// Mirror of GetNextClassHero for Class - 1. NowHeroBase must not be null here, since its
		// fields are read on the first pass.
		for(int i=0;i<WD_Hero.HeroBase.list.Count;i++)
		{
			if(WD_Hero.HeroBase.list[i].Unservice==1) continue;

			if(WD_Hero.HeroBase.list[i].Kind==NowHeroBase.Kind &&
			WD_Hero.HeroBase.list[i].Class == NowHeroBase.Class - 1)
			{
				return WD_Hero.HeroBase.list[i];
			}
		}
		
		return null;
	}
	// 스킬 공격 방식 테이블
	public static string GetHeroInfoDesc( WD_Hero.HeroBase.Values HeroBaseData, bool bLine = true )
	{
		// Builds a two-part label: an attack-range label, then the hero's sub-category label. A
		// base-skill Distance above 3 picks one range label and 3 or less picks the other. The
		// chain hero skill, base skill, range row must all exist, or a null access throws.
		string ATType = string.Empty;
		string BasicAttack = string.Empty;
		string HaratType = string.Empty;
		
		// 근접형	원거리형
		if( GetSkillRange( GetHeroSkill(HeroBaseData.HeroIndex).BaseSkill ).Distance > 3 )
			ATType = GetETCString(350002477, eRegionCode.NONE);
		else
			ATType = GetETCString(350002476, eRegionCode.NONE);
		
		// HeroSubCategory is parsed by name and throws for text outside HERO_SUBCATEGORY. Each
		// sub-category picks its own ETC message, and any member without a case uses the
		// HSC_NOTBEAST message.
		WD_Define.HERO_SUBCATEGORY HaratStyle = (WD_Define.HERO_SUBCATEGORY)System.Enum.Parse( typeof(WD_Define.HERO_SUBCATEGORY), HeroBaseData.HeroSubCategory );
		switch( HaratStyle )
		{
		case WD_Define.HERO_SUBCATEGORY.HSC_CORN:
			HaratType = GetETCString(350002472, eRegionCode.NONE);
			break;
		case WD_Define.HERO_SUBCATEGORY.HSC_FEMALE:
			HaratType = GetETCString(350002470, eRegionCode.NONE);
			break;
		case WD_Define.HERO_SUBCATEGORY.HSC_MALE:
			HaratType = GetETCString(350002471, eRegionCode.NONE);
			break;
		case WD_Define.HERO_SUBCATEGORY.HSC_SPIRIT:
			HaratType = GetETCString(350002473, eRegionCode.NONE);
			break;
		case WD_Define.HERO_SUBCATEGORY.HSC_NOTBEAST:
			HaratType = GetETCString(350002474, eRegionCode.NONE);
			break;
		case WD_Define.HERO_SUBCATEGORY.HSC_BEAST:
			HaratType = GetETCString(350002475, eRegionCode.NONE);
			break;
		default:
			HaratType = GetETCString(350002474, eRegionCode.NONE);
			break;
		}
		
		// bLine chooses between a two-line label (newline separator) and a single-line one joined
		// with ", ".
		if( bLine )
			return ATType + "\n" + HaratType;
		else
			return ATType + ", " + HaratType;
	}
	
	// ------------------------------------------------------------------------------------------------------------------------ WD_Soldier
	// 유닛 스킬 테이블 
    public static WD_Soldier.SoldierSkill.Values GetSoldierSkill( int iIndex, int iLevel = 1 )
    {
		// Soldier rows are identified by the pair (SoldierIndex, Level), so the soldier getters
		// scan the list instead of using a map. Level defaults to 1, and the first matching row
		// wins.
		int nCount = WD_Soldier.SoldierSkill.list.Count;
        for( int i = 0; i < nCount;i++)
        {
            WD_Soldier.SoldierSkill.Values v = WD_Soldier.SoldierSkill.list[i];
            
            if( v.SoldierIndex == iIndex && v.Level == iLevel )
            {
                return v;
            }
        }
        
		return null;    
    }
	// 유닛 외형 테이블.
	public static WD_Soldier.SoldierBase.Values GetSoldierBase( int iIndex, int iLevel = 1 )
	{
		// Same (index, level) scan over the soldier base rows, returning null when the pair has no
		// row.
		int nCount = WD_Soldier.SoldierBase.list.Count;
		for( int i = 0;i<nCount;++i)
		{
			WD_Soldier.SoldierBase.Values v = WD_Soldier.SoldierBase.list[i];
			if( v.SoldierIndex == iIndex && v.Level == iLevel )
			{
				return v;
			}
		}
		return null;
	}
	public static int GetSoldierAutoIndex( int iIndex, int iLevel )
	{
		// Maps (index, level) to the row's SoldierAutoIndex, or -1 when the pair has no row.
		// MakeAutoIndexBySoldierInfo gives the same mapping as a byte.
		int nCount = WD_Soldier.SoldierBase.list.Count;
		for( int i = 0;i<nCount;++i)
		{
			WD_Soldier.SoldierBase.Values _table = WD_Soldier.SoldierBase.list[i];
			if( _table.SoldierIndex == iIndex && _table.Level == iLevel )
			{
				return _table.SoldierAutoIndex;
			}
		}
		return -1;
	}

	// 유닛 리소스 테이블
	public static WD_Soldier.SoldierResource.Values GetSoldierResource( int iIndex, int iLevel = 1 )
    {
		// Same (index, level) scan over the soldier resource rows.
		int nCount = WD_Soldier.SoldierResource.list.Count;
        for( int i = 0; i < nCount;i++)
        {
            WD_Soldier.SoldierResource.Values v = WD_Soldier.SoldierResource.list[i];
            
            if( v.SoldierIndex == iIndex && v.Level == iLevel )
            {
                return v;
            }
        }
        
        return null;
    }
	// 유닛 레벨업 테이블.
	public static WD_Soldier.SoldierLevelGrowth.Values GetSoldierLevelGrowth( int iIndex, int iLevel )
    {
		// Same scan over level-growth rows. Here the level has no default.
		int nCount = WD_Soldier.SoldierLevelGrowth.list.Count;
        for( int i = 0; i < nCount;i++)
        {
            WD_Soldier.SoldierLevelGrowth.Values v = WD_Soldier.SoldierLevelGrowth.list[i];
            
            if( v.SoldierIndex == iIndex && v.Level == iLevel )
            {
                return v;
            }
        }

        return null;
    }
	
	// 유닛 생산량 테이블.
	public static WD_Soldier.SoldierProduction.Values GetSoldierProduction( int iIndex, int iLevel = 1 )
	{
		// Same scan over production rows, with level defaulting to 1.
		int nCount = WD_Soldier.SoldierProduction.list.Count;
		for( int i = 0; i < nCount; i++)
		{
			WD_Soldier.SoldierProduction.Values v = WD_Soldier.SoldierProduction.list[i];
			
			if( v.SoldierIndex == iIndex && v.Level == iLevel )
			{
				return v;
			}
		}
		
		return null;
	}
		
	// ------------------------------------------------------------------------------------------------------------------------ WD_Hero
	// 캐릭터 베이스 테이블.
    public static bool IsHeroByIndex( int iIndex )
    {
        if( !WD_Hero.HeroBase.map.ContainsKey( iIndex ) )
        {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Null-on-miss hero base lookup. Most hero helpers call it several times rather than keeping
    /// the row in a local.
    /// </summary>
    public static WD_Hero.HeroBase.Values GetHeroBase( int iIndex )
    {
		if(WD_Hero.HeroBase.map.ContainsKey( iIndex )==false)
        {
            return null;
        }
        return WD_Hero.HeroBase.map[ iIndex ];
    }
    
	// 캐릭터 외형 테이블.
	public static WD_Hero.HeroResource.Values GetHeroResource( int iIndex )
	{
		// Null-on-miss lookup of a hero's resource row.
		if(WD_Hero.HeroResource.map.ContainsKey( iIndex )==false)
		{	
			return null;
		}
		return WD_Hero.HeroResource.map[ iIndex ];
	}
	
		
		
		
	// 초월 정보
	public static WD_HeroCombination.HeroTypeClass.Values GetHeroTypeClass(string Type,short Class)
	{
		// Rows are matched on both the TypeClass text and the Class number. The first match wins,
		// or null is returned.
		int nSize = WD_HeroCombination.HeroTypeClass.list.Count;
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroTypeClass.list[i].TypeClass == Type && WD_HeroCombination.HeroTypeClass.list[i].Class == Class)
				return WD_HeroCombination.HeroTypeClass.list[i];
		}
		
		return null;
	}
	
	public static int GetHeroMaxTranscendence()
	{
		// The highest transcendence grade is taken to be the number of rows in the transcendence
		// table, one row per grade.
		return (int)WD_HeroCombination.HeroTranscendence.list.Count;
	}

	public static WD_HeroCombination.HeroTranscendence.Values GetHeroTranscendence(int TranscendenceGrade)
	{
		// Finds the row whose GradeIndex equals the grade, or null.
		int nSize = WD_HeroCombination.HeroTranscendence.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroTranscendence.list[i].GradeIndex == TranscendenceGrade)
				return WD_HeroCombination.HeroTranscendence.list[i];
		}
		
		return null;
		
	}

	public static WD_HeroCombination.HeroEvolution.Values GetHeroComninationEvolution(string Type,short Class)
	{
		// Matches both TypeClass text and Class, like GetHeroTypeClass, but in the evolution
		// table.
		int nSize = WD_HeroCombination.HeroEvolution.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroEvolution.list[i].TypeClass == Type && WD_HeroCombination.HeroEvolution.list[i].Class == Class)
				return WD_HeroCombination.HeroEvolution.list[i];
		}
		
		
		return null;
	}
	
	// Evolve 도우미
	public static int GetHeroGradeUpAddPoint(short TargetClass, short FoodClass)
	{
		int nSize = WD_HeroCombination.HeroStrength.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			// Finds the strength row for the target's class and reads the points a food hero of
			// FoodClass adds. Class_AddValues is indexed from 0, so FoodClass 1 reads element 0,
			// and a FoodClass outside the array throws. No row for TargetClass gives -1.
			if(WD_HeroCombination.HeroStrength.list[i].Class == TargetClass)
				return (int)WD_HeroCombination.HeroStrength.list[i].Class_AddValues[FoodClass-1];
		}
		
		return -1;
	}

	public static int GetHeroGradeUpPrice(short Class, int Step)
	{
		int nSize = WD_HeroCombination.HeroStrength.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			// Step indexes NeedManaStones from 0, so step 0 is the first price. An unknown class
			// gives -1, and a Step past the end of the array throws.
			if(WD_HeroCombination.HeroStrength.list[i].Class == Class)
				return (int)WD_HeroCombination.HeroStrength.list[i].NeedManaStones[Step];
		}
		
		return -1;
	}
	
	public static WD_HeroCombination.HeroCompose.Values GetHeroCompose(int Class)
	{
		// Returns the first compose row whose ClassIndex equals the class, or null.
		int nSize = WD_HeroCombination.HeroCompose.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroCompose.list[i].ClassIndex == Class)
				return WD_HeroCombination.HeroCompose.list[i];
		}
		
		return null;
	}
	
	public static int GetHeroMixPrice(short Class)
	{
		// Mana-stone cost to compose heroes of the given class, or -1 when no compose row has that
		// ClassIndex.
		int nSize = WD_HeroCombination.HeroCompose.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroCompose.list[i].ClassIndex == Class)
				return WD_HeroCombination.HeroCompose.list[i].NeedManaStone;
		}
		
		return -1;
	}
	
	public static int GetHeroEvolvePrice(short Class)
	{
		// Matches on Class alone, so the first evolution row of that class in list order gives the
		// price whatever its TypeClass.
		int nSize = WD_HeroCombination.HeroEvolution.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroEvolution.list[i].Class == Class)
				return WD_HeroCombination.HeroEvolution.list[i].NeedManaStone;
		}
		
		return -1;
	}
	
	public static int GetHeroOverLimitPrice(short OverLevel)
	{
		// Mana-stone cost of the transcendence step whose GradeIndex equals OverLevel, or -1 when
		// there is none.
		int nSize = WD_HeroCombination.HeroTranscendence.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroTranscendence.list[i].GradeIndex == OverLevel)
				return (int)WD_HeroCombination.HeroTranscendence.list[i].NeedManaStone;
		}
		
		return -1;
	}
	
	public static int GetHeroOverLimitPriceGold(short OverLevel)
	{
		// Gold cost of the same transcendence step, with the same -1 on a miss.
		int nSize = WD_HeroCombination.HeroTranscendence.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_HeroCombination.HeroTranscendence.list[i].GradeIndex == OverLevel)
				return (int)WD_HeroCombination.HeroTranscendence.list[i].NeedGold;
		}
		
		return -1;
	}
	
	public static WD_Hero.HeroBase.Values GetEvolveHeroIndex(int HeroIndex)
	{
		if(WD_Hero.HeroBase.map.ContainsKey(HeroIndex) == false)
			return null;
		
		
		// Searches the same Kind for Class + 1. It does not filter on Unservice the way
		// GetNextClassHero does, so out-of-service rows can be returned here.
		int Kind = GetHeroBase(HeroIndex).Kind;
		int Class = GetHeroBase(HeroIndex).Class;
		int HeroTableCount = WD_Hero.HeroBase.list.Count;
		
		
		for(int i=0;i<HeroTableCount;i++)
		{
			if(WD_Hero.HeroBase.list[i].Kind == Kind && WD_Hero.HeroBase.list[i].Class == Class+1)
				return WD_Hero.HeroBase.list[i];
		}
		
		return null;
		
	}	
	
	// 캐릭터 버프 테이블.
	public static int GetHeroSocialBuffIndex(int iIndex )
	{
		// Returns the KeeperBuff of the hero's skill row. A missing row is logged as an error in
		// every build and gives -1.
		if(WD_Hero.HeroSkill.map.ContainsKey(iIndex)==false)
		{
			Debug.LogError( "ERROR - GetHeroSocialBuffs() : " + iIndex );
			return -1;
		}
		return WD_Hero.HeroSkill.map[iIndex].KeeperBuff;
	}
	// ------------------------------------------------------------------------------------------------------------------------ WD_Buff
	// 기본 버프 테이블        27개.
	public static WD_Buff.BuffBase.Values GetBuffBase( int iIndex )
	{
		// Null-on-miss buff lookups follow for the base, battle-stat, town-stat, range and
		// production buff tables, each keyed by buff index.
		if(WD_Buff.BuffBase.map.ContainsKey( iIndex )==false)
		{
			return null;
		}
		return WD_Buff.BuffBase.map[iIndex];
	}
	// 전투능력치 버프 테이블  307개.
	public static WD_Buff.BuffBattleStat.Values GetBuffBattle( int iIndex )
	{
		if(WD_Buff.BuffBattleStat.map.ContainsKey( iIndex )==false)
		{
			return null;
		}
		return WD_Buff.BuffBattleStat.map[iIndex];
	}
	
	
	// 내정능력치 버프 테이블  23개.
	public static WD_Buff.BuffTownStat.Values GetBuffTown( int iIndex )
	{
		if(WD_Buff.BuffTownStat.map.ContainsKey( iIndex )==false)
		{
			return null;
		}
		return WD_Buff.BuffTownStat.map[iIndex];
	}
	// 범위 버프 테이블        24개.
	public static WD_Buff.BuffRange.Values GetBuffRange( int iIndex )
	{
		if(WD_Buff.BuffRange.map.ContainsKey( iIndex )==false)
		{
			return null;
		}
		return WD_Buff.BuffRange.map[iIndex];

	}
	// 생산량 버프 테이블     92개.
	public static WD_Buff.BuffProduction.Values GetBuffProduction( int iIndex )
	{
		if(WD_Buff.BuffProduction.map.ContainsKey( iIndex )==false)
		{
			return null;
		}
		return WD_Buff.BuffProduction.map[iIndex];
	}
	//------------------------------------------------------------------------------- Buff String
	// 버프 이름 문자열 테이블     27개.
	public static string GetBuffName( int BuffIndex )
	{
		// Reads the base row first, then its name string. Both misses return the buff index as
		// text.
		WD_Buff.BuffBase.Values _buffbase = GetBuffBase(BuffIndex);
		
		if(_buffbase == null)
		{
			return BuffIndex.ToString();
		}
		
		if(WD_String.BuffName.map.ContainsKey(_buffbase.BuffName_Index)==false)
		{
			return BuffIndex.ToString();
		}
		
		return WD_String.BuffName.map[_buffbase.BuffName_Index].Name;
	}
	
	public static string GetBuffNameString(int iStringIndex)
	{
		// Takes a string index directly and skips the buff base table.
		if(WD_String.BuffName.map.ContainsKey(iStringIndex)==false)
		{
			return iStringIndex.ToString();
		}
		
		return WD_String.BuffName.map[iStringIndex].Name;
	}
	
	// 버프 설명 문자열 테이블    27개.
	public static string GetBuffDesc( int BuffIndex )
	{
		// -1 is returned as the text "-1". A base row whose BuffDescription_Index is -1 has no
		// description and also returns the buff index as text, as do a missing description string
		// and an unknown buff.
		if(BuffIndex == -1)
		{
			return BuffIndex.ToString();
		}
		
		if( WD_Buff.BuffBase.map.ContainsKey( BuffIndex ) )
		{
			if( WD_Buff.BuffBase.map[BuffIndex].BuffDescription_Index == -1 )
			{
				return BuffIndex.ToString();
			}

			if(WD_String.BuffDescription.map.ContainsKey(WD_Buff.BuffBase.map[BuffIndex].BuffDescription_Index)==false)
			{
				return BuffIndex.ToString();
			}
			
			return WD_String.BuffDescription.map[WD_Buff.BuffBase.map[BuffIndex].BuffDescription_Index].Description;	
		}
		
		
		return BuffIndex.ToString();
	}
	//------------------------------------------------------------------------------- Material Guide
	// 재료 가이드 기본 테이블        27개.
	public static WD_MaterialGuide.MaterialGuideBase.Values GetMaterialGuideBase( int GuideIndex )
	{
		// The map only gates the lookup. The row returned is the first one in list order with the
		// same MaterialGuideIndex, or null when the map lacks the key.
		if( WD_MaterialGuide.MaterialGuideBase.map.ContainsKey( GuideIndex ) )
		{
			int nSize = WD_MaterialGuide.MaterialGuideBase.list.Count;
			for( int i = 0; i < nSize; ++i )
			{
				WD_MaterialGuide.MaterialGuideBase.Values _Guide = WD_MaterialGuide.MaterialGuideBase.list[i];
				if( _Guide.MaterialGuideIndex == GuideIndex )
				{
					return _Guide;
				}					
			}		
		}
		
		return null;
	}
	//------------------------------------------------------------------------------- Material String
	// 재료 가이드 기본 문구 테이블        27개.
	public static string GetMaterialGuideDesc( int GuideDescIndex )
	{
		// Material guide texts live in the ETC message table, keyed directly by the description
		// index. A miss returns the index as text.
		if(WD_String.ETCMessage.map.ContainsKey(GuideDescIndex))
			return WD_String.ETCMessage.map[GuideDescIndex].Message;
		else
			return GuideDescIndex.ToString();
	}
	//------------------------------------------------------------------------------- WD_Item
	
	// 아이템 베이스 테이블.
    public static WD_Item.ItemInfo.Values GetItemBase( int iItemIndex )
    {
		
		// Same gating as GetMaterialGuideBase. A key missing from the map logs a warning in
		// development builds only and returns null; GetItemInfoByIndex gives the same result with
		// a single map read.
		if(WD_Item.ItemInfo.map.ContainsKey(iItemIndex))
		{
			for(int i = 0;i < WD_Item.ItemInfo.list.Count; i++)
			{
				WD_Item.ItemInfo.Values v = WD_Item.ItemInfo.list[i];
				if(v.ItemIndex == iItemIndex)
				{
					return v;	
				}
			}
		}
		else
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning("GetItemBase null error : [ " + iItemIndex.ToString() + " ]" );
		}
		

		return null;		
    }
	
	public static bool IsGemType( int iItemIndex )
	{
		// True only for a known item whose ItemType text equals the IDT_GEM member name. Unknown
		// items count as not gems.
		WD_Item.ItemInfo.Values _item = GetItemBase(iItemIndex);
		
		if(_item == null)
			return false;
		if(_item.ItemType == WD_Define.ITEM_TYPE.IDT_GEM.ToString())
			return true;
		
		return false;
	}
	
	// 아이템 생산 테이블.
	public static WD_Item.ItemProduction.Values GetItemProductionBase( int iItemIndex )
	{
		// Null-on-miss lookups of an item's production row and material-guide row, keyed by item
		// index.
		if(WD_Item.ItemProduction.map.ContainsKey(iItemIndex))
		{
			return WD_Item.ItemProduction.map[iItemIndex];
		}
		
		return null;
	}

	// 아이템 재료 가이드 테이블.
	public static WD_Item.ItemMaterialGuide.Values GetItemMaterialGuide( int iItemIndex )
	{
		if(WD_Item.ItemMaterialGuide.map.ContainsKey(iItemIndex))
		{
			return WD_Item.ItemMaterialGuide.map[iItemIndex];
		}
		
		return null;
	}

	// 영웅 재료 가이드 테이블
	public static WD_Hero.HeroMaterialGuide.Values GetHeroMaterialGuide( int iHeroIndex )
	{
		// Null-on-miss lookup of a hero's material-guide row, keyed by hero index.
		if(WD_Hero.HeroMaterialGuide.map.ContainsKey(iHeroIndex))
		{
			return WD_Hero.HeroMaterialGuide.map[iHeroIndex];
		}
		
		return null;
	}
	public static WD_InBox.InBoxBase.Values GetInBoxBase( WD_Define.GIFT_TYPE Type )
	{
		// Compares the gift enum name with each row's DropType text. The first match wins, or null
		// is returned.
		for(int i=0;i<WD_InBox.InBoxBase.list.Count;i++)
		{
			if(WD_InBox.InBoxBase.list[i].DropType == Type.ToString())
			{
				return WD_InBox.InBoxBase.list[i];
			}
		}
		
		return null;
		
	}
	// ------------------------------------------------------------------------------------------------------------------------ WD_MailBox
	// 우편함 리스트 
	public static string NumberFormatConverter(int number)
	{
		// Adds group separators, e.g. 1234567 becomes "1,234,567" with the current culture's
		// separator. Zero is handled separately because the "#,###" pattern prints 0 as an empty
		// string. Negatives are formatted from their absolute value with "-" in front, so -1500
		// gives "-1,500".
		if(number > 0)
			return string.Format("{0:#,###}",number).ToString();
		else if(number == 0)
			return "0";
		else
			return "-" + string.Format("{0:#,###}",Mathf.Abs(number)).ToString();
	}
	
	public static string GetMailItemValueByType(int MailBoxIndex)
	{
		// Returns the display amount of a mail gift. Gold, mana stone, soul, cash and stage-key
		// gifts show their formatted amount, and any other category shows the item's name. A
		// currency gift whose amount is -1 leaves the switch and returns the mail index as text,
		// like a missing mail row.
		if(WD_MailBox.MainMailBox.map.ContainsKey( MailBoxIndex ))
		{
			// GiftCategory is parsed by name, so text outside GIFT_CATEGORY throws
			// ArgumentException.
			switch((WD_Define.GIFT_CATEGORY)System.Enum.Parse( typeof(WD_Define.GIFT_CATEGORY), WD_MailBox.MainMailBox.map[MailBoxIndex].GiftCategory ))
			{
				case WD_Define.GIFT_CATEGORY.GC_GOLD		: { if( WD_MailBox.MainMailBox.map[MailBoxIndex].Gold != -1 )		return NumberFormatConverter(WD_MailBox.MainMailBox.map[MailBoxIndex].Gold); break; }
				case WD_Define.GIFT_CATEGORY.GC_MANASTONE 	: { if( WD_MailBox.MainMailBox.map[MailBoxIndex].Manastone != -1 )		return NumberFormatConverter(WD_MailBox.MainMailBox.map[MailBoxIndex].Manastone); break; }
				case WD_Define.GIFT_CATEGORY.GC_SOUL 		: { if( WD_MailBox.MainMailBox.map[MailBoxIndex].Soul != -1 )		return NumberFormatConverter(WD_MailBox.MainMailBox.map[MailBoxIndex].Soul); break; }
				case WD_Define.GIFT_CATEGORY.GC_CASHPOINT 	: {	if( WD_MailBox.MainMailBox.map[MailBoxIndex].Cash != -1 )		return NumberFormatConverter(WD_MailBox.MainMailBox.map[MailBoxIndex].Cash); break; }
				case WD_Define.GIFT_CATEGORY.GC_STAGEKEY 	: { if( WD_MailBox.MainMailBox.map[MailBoxIndex].Count != -1 )		return NumberFormatConverter(WD_MailBox.MainMailBox.map[MailBoxIndex].Count); break; }
				default 									: { return GetMailItemName(MailBoxIndex); }
			}
		}
		
		return MailBoxIndex.ToString();
	}
	
	public static string GetMailItemCount(int MailBoxIndex)
	{
		if(WD_MailBox.MainMailBox.map.ContainsKey( MailBoxIndex ))
		{
			switch((WD_Define.GIFT_CATEGORY)System.Enum.Parse( typeof(WD_Define.GIFT_CATEGORY), WD_MailBox.MainMailBox.map[MailBoxIndex].GiftCategory ))
			{
				// Only item gifts get a count suffix, written as "*" plus the formatted count,
				// e.g. "*1,200". Every other case returns an empty string.
				case WD_Define.GIFT_CATEGORY.GC_ITEM			: { if( WD_MailBox.MainMailBox.map[MailBoxIndex].Count != -1 )		return "*" + NumberFormatConverter(WD_MailBox.MainMailBox.map[MailBoxIndex].Count); break; }
				default										: { break; }
			}
		}
		
		return string.Empty;
	}
	
	
	
	public static string GetMailItemName( int MailBoxIndex )
	{
		if(WD_MailBox.MainMailBox.map.ContainsKey( MailBoxIndex ))
		{
			// Goes mail row, then item row, then item name string. Any missing link returns the
			// mail index as text rather than the item index.
			int nItemIndex = WD_MailBox.MainMailBox.map[MailBoxIndex].ItemIndex;
			
			if(WD_Item.ItemInfo.map.ContainsKey(nItemIndex) == false)
				return MailBoxIndex.ToString();
			
			WD_Item.ItemInfo.Values _item = WD_Item.ItemInfo.map[nItemIndex];
			
			if(WD_String.ItemName.map.ContainsKey(_item.ItemName_Index)==false)
			{
				return MailBoxIndex.ToString();
			}
			
			return WD_String.ItemName.map[_item.ItemName_Index].Name;
		}
		
		return MailBoxIndex.ToString();
	}

	//------------------------------------------------------------------------------- ItemInfo String
	// 아이템 이름 테이블      51개
	public static string GetItemNameByNameIndex(int ItemNameIndex)
	{
		// Takes a name-string index directly, falling back to that index as text.
		if(WD_String.ItemName.map.ContainsKey(ItemNameIndex) ==false)
			return ItemNameIndex.ToString();
		
		return WD_String.ItemName.map[ItemNameIndex].Name;
	}

	public static string GetItemName( int ItemIndex )
	{
		// GetItemInfoByIndex logs a development warning on a miss. Both misses return the item
		// index as text.
		WD_Item.ItemInfo.Values _item = GetItemInfoByIndex(ItemIndex);
		if(_item == null)
		{
			return ItemIndex.ToString();
		}
		
		if(WD_String.ItemName.map.ContainsKey(_item.ItemName_Index)==false)
		{
			return ItemIndex.ToString();
		}
		
		return WD_String.ItemName.map[_item.ItemName_Index].Name;
	}
	public static string GetItemNameForWareHouse( int ItemIndex )
	{
		WD_Item.ItemInfo.Values _item = GetItemInfoByIndex(ItemIndex);
		if(_item == null)
		{
			return ItemIndex.ToString();
		}
		
		// Reads ItemName_Index_ForWareHouse, a second name index kept on the item row, from the
		// same item-name strings.
		if(WD_String.ItemName.map.ContainsKey(_item.ItemName_Index_ForWareHouse)==false)
		{
			return ItemIndex.ToString();
		}
		
		return WD_String.ItemName.map[_item.ItemName_Index_ForWareHouse].Name;
	}
	
	
	public static string GetItemSubName( int ItemIndex )
	{
		WD_Item.ItemInfo.Values _item = GetItemInfoByIndex(ItemIndex);
		if(_item == null)
		{
			return ItemIndex.ToString();
		}
		
		// Same pattern for the sub-name index, with the same item-index fallback.
		if(WD_String.ItemName.map.ContainsKey(_item.ItemSubName_Index)==false)
		{
			return ItemIndex.ToString();
		}
		
		return WD_String.ItemName.map[_item.ItemSubName_Index].Name;
	}
	

	// 아이템 설명 테이블            51개
	public static string GetItemDesc( int ItemIndex )
	{
		if(WD_Item.ItemInfo.map.ContainsKey(ItemIndex))
		{
			// Description via ItemDescription_Index. An unknown item or missing description
			// returns the item index as text.
			if(WD_String.ItemDescription.map.ContainsKey(WD_Item.ItemInfo.map[ItemIndex].ItemDescription_Index)==false)
			{
				return ItemIndex.ToString();
			}
			
			return WD_String.ItemDescription.map[WD_Item.ItemInfo.map[ItemIndex].ItemDescription_Index].Description;	
		}
	
		return ItemIndex.ToString();
	}
	// 아이템 설명 테이블            51개
	public static string GetItemDescByDescIndex( int ItemDescIndex )
	{
		if(WD_String.ItemDescription.map.ContainsKey(ItemDescIndex)==false)
		{
			return ItemDescIndex.ToString();
		}
		
		return WD_String.ItemDescription.map[ItemDescIndex].Description;	
	}
	//------------------------------------------------------------------------------- WD_Gem
	// 잼 베이스 테이블.
	public static WD_Gem.GemInfo.Values GetGemBase( int iGemIndex )
	{
		// Same map-gated list scan as GetItemBase, returning null for an unknown gem.
		if(WD_Gem.GemInfo.map.ContainsKey( iGemIndex ) == false )
		{
			return null;
		}
		
		int nSize = WD_Gem.GemInfo.list.Count;
		for(int i = 0; i < nSize; i++)
		{
			WD_Gem.GemInfo.Values v = WD_Gem.GemInfo.list[i];
			if(v.GemIndex == iGemIndex)
			{
				return v;	
			}
		}

		return null;
	}
	public static string GetGemDesc( int iGemIndex )
	{
		// Builds a colour-tagged stat list for the gem. Each non-zero HP, attack or defence value
		// adds a white label followed by a red "+value", formatted with "f0" so an attack of 12.6
		// shows as 13. The HP and attack lines end with a newline and the defence line does not.
		// An unknown gem gives an empty string.
		string _szDesc = string.Empty;
		if(WD_Gem.GemInfo.map.ContainsKey(iGemIndex)==false)
		{
			return _szDesc;
		}

		// Every row with this GemIndex is appended, so rows sharing one index would each add their
		// lines.
		int nSize = WD_Gem.GemInfo.list.Count;
		for(int i = 0; i < nSize; i++)
		{
			WD_Gem.GemInfo.Values _table = WD_Gem.GemInfo.list[i];
			
			if(_table.GemIndex == iGemIndex)
			{
				if( _table.HitPoint != 0 )
				{
					_szDesc += "[ffffff]" + GetETCString( 350000001, eRegionCode.NONE ) + "[ff0000] +" + _table.HitPoint.ToString( "f0" ) + "\n";
				}
				if( _table.AtkPoint != 0 )
				{
					_szDesc += "[ffffff]" + GetETCString( 350000006, eRegionCode.NONE ) + "[ff0000] +" + _table.AtkPoint.ToString( "f0" ) + "\n";
				}
				if( _table.DefPoint != 0 )
				{
					_szDesc += "[ffffff]" + GetETCString( 350000007, eRegionCode.NONE ) + "[ff0000] +" + _table.DefPoint.ToString( "f0" );
				}
			}
		}
		return _szDesc;
	}
	// 잼 강화 테이블.
	public static int GetGemHP( int iGemIndex )
	{
		// A missing gem gives 0 for each of these stat getters.
		WD_Gem.GemInfo.Values _gem = GetGemBase( iGemIndex );
		if( _gem == null )
		{
			return 0;
		}
		return _gem.HitPoint;
	}
	public static int GetGemAtkPoint( int iGemIndex )
	{
		WD_Gem.GemInfo.Values _gem = GetGemBase( iGemIndex );
		if( _gem == null )
		{
			return 0;
		}
		// The int cast truncates toward zero, so an AtkPoint of 7.9 returns 7. The defence getter
		// below does the same.
		return (int)_gem.AtkPoint;
	}
	public static int GetGemDefPoint( int iGemIndex )
	{
		WD_Gem.GemInfo.Values _gem = GetGemBase( iGemIndex );
		if( _gem == null )
		{
			return 0;
		}
		return (int)_gem.DefPoint;
	}
	public static WD_Gem.GemInfo.Values GetGemBaseByGemGroup(int iGemGroupIndex)
	{
		// Compares the argument with each row's GemIndex, the same field GetGemBase uses, and
		// returns the first match without the map check.
		int nSize = WD_Gem.GemInfo.list.Count;
		for(int i=0;i<nSize;i++)
		{
			WD_Gem.GemInfo.Values v = WD_Gem.GemInfo.list[i];
			if(v.GemIndex == iGemGroupIndex)
			{
				return v;	
			}
		}
		
		return null;
	}
	public static WD_Item.ItemInfo.Values GetItemByGemGroupIndex(int iGemGroupIndex)
	{
		// Reverse lookup from a gem index to the first item whose GemIndex field holds it, or
		// null.
		int nSize = WD_Item.ItemInfo.list.Count;
		for(int i=0;i<nSize;i++)
		{
			WD_Item.ItemInfo.Values v = WD_Item.ItemInfo.list[i];
			if(v.GemIndex == iGemGroupIndex)
			{
				return v;	
			}
		}
		
		return null;
	}
	
	//유닛 
	// ----- [Table ADR 2013.02.19] -----
	// Monster 캐릭터의 경우의 유닛 스텟 테이블..
	public static WD_Soldier.SoldierStat.Values GetSoldierStat( int iSoldierIndex, int iSoldierLevel )
	{
		// Indexes below 1 are raised to 1, so 0 or a negative index reads soldier 1's stats at the
		// given level.
		if(iSoldierIndex < 1)
			iSoldierIndex = 1;

		int SoldierStatCount = WD_Soldier.SoldierStat.list.Count;
		for(int i=0;i<SoldierStatCount;i++)
		{
			WD_Soldier.SoldierStat.Values v = WD_Soldier.SoldierStat.list[i];
			if(v.SoldierIndex==iSoldierIndex && v.Level == iSoldierLevel)
			{
				return v;	
			}
		}
		
		return null;	
	}
	public static float GetSoldierARange( int iSoldierIndex )
	{
		// Attack range of a soldier's base skill, looked up in SoldierSkill by soldier index
		// alone. Either missing row is logged as an error and gives -1.
		if( WD_Soldier.SoldierSkill.map.ContainsKey( iSoldierIndex ) == false )
		{
			Debug.LogError( "ERROR - GetTowerRange() : Not Data - " + iSoldierIndex );
			return -1.0f;
		}
		
		if( WD_Skill.SkillRange.map.ContainsKey( WD_Soldier.SoldierSkill.map[ iSoldierIndex ].BaseSkill ) == false )
		{
			Debug.LogError( "ERROR - GetTowerRange() : Not Data - " + iSoldierIndex );
			return -1.0f;
		}
		
		return WD_Skill.SkillRange.map[ WD_Soldier.SoldierSkill.map[ iSoldierIndex ].BaseSkill ].Distance;
	}
	
	
	
	// 유닛
	public static float GetSoldierARange( int iSoldierIndex, int iSoldierLevel )
	{
		// Finds the (index, level) skill row and reads its base skill's Distance. The SkillRange
		// map is indexed directly, so that skill needs a range row. No matching soldier row logs
		// an error and gives -1.
		for( int i = 0, icnt = WD_Soldier.SoldierSkill.list.Count; i < icnt; i++ )
		{
			WD_Soldier.SoldierSkill.Values _sin = WD_Soldier.SoldierSkill.list[i];
			
			if( _sin.SoldierIndex == iSoldierIndex && _sin.Level == iSoldierLevel )
			{
				return WD_Skill.SkillRange.map[ _sin.BaseSkill ].Distance;
			}
		}
		
		Debug.LogError( "ERROR - GetTowerRange() : Not Data - " + iSoldierIndex );
		return -1.0f;
	}
	// 환경 오바젝트 테이블 
	public static WD_EnvObject.EnvObj_Base.Values GetEnvObject( int iEnvObjIndex )
	{
		// Null-on-miss lookup of an environment object row.
		if( !WD_EnvObject.EnvObj_Base.map.ContainsKey( iEnvObjIndex ) )
		{
			return null;
		}
		return WD_EnvObject.EnvObj_Base.map[ iEnvObjIndex ];
	}
	// 캐릭터 스텟 테이블.
	public static WD_Hero.HeroStat.Values GetHeroStat( int iHeroIndex )
	{
		// Null-on-miss hero stat lookup. The stat totals above treat a null here as a hero without
		// stats.
		if( !WD_Hero.HeroStat.map.ContainsKey( iHeroIndex ) )
		{
			return null;
		}
		return WD_Hero.HeroStat.map[iHeroIndex];
	}
		
	public static float GetHeroARange( int iHeroIndex )
	{
		// Attack range of a hero's base skill. A missing skill row or range row gives -1 without
		// logging.
		if(WD_Hero.HeroSkill.map.ContainsKey(iHeroIndex)==false)
		{
			return -1.0f;
		}
		if(WD_Skill.SkillRange.map.ContainsKey( WD_Hero.HeroSkill.map[iHeroIndex].BaseSkill )==false)
		{
			return -1.0f;
		}
		return WD_Skill.SkillRange.map[WD_Hero.HeroSkill.map[iHeroIndex].BaseSkill].Distance;
	}
	
	
	// 영웅 스테이터스 팝업 함수
	public static int GetHeroHPByLevel(WD_Define.HERO_TYPE Type, int HeroIndex, short HeroLevel, int HeroGrade )
	{
		// Sums the HP gained from levels and grades for the status popup. HeroIndex must exist in
		// HeroBase, or reading Class throws. Type does not enter the result.
		int Class = GetHeroBase(HeroIndex).Class;
		// The level loop runs from 1 through HeroLevel inclusive, so it adds HeroLevel gains. That
		// is one more than GetHeroTotalState_HP adds for the same level.
		int addatk = 0;
		
		// 레벨업으로 증가하는 수치
		for(int i = 1;i <= HeroLevel;i++)
			addatk += GetHeroLevelUpState_HP(HeroIndex,Class,i,HeroGrade);
		
		// The grade loop runs from 0 through HeroGrade, and step i is the gain from grade i to i +
		// 1. HeroGrade 2 therefore adds the steps 0 to 1, 1 to 2 and 2 to 3.
		int addatk2 = 0;
		
		// 등급업으로 증가하는 수치
		for(int i = 0;i <= HeroGrade;i++)
			addatk2 += GetHeroGradeUpState_HP(Class,HeroLevel,i);
		
		return (int)Mathf.Round(addatk + addatk2);
	}

	public static int GetHeroAddHPByGrade(WD_Define.HERO_TYPE Type, int HeroIndex,int HeroLevel , short HeroGrade)
	{
		// Same two sums as GetHeroHPByLevel with the level and grade argument types swapped,
		// returned as a plain integer sum.
		int Class = GetHeroBase(HeroIndex).Class;
		int addatk = 0;
		
		// 레벨업으로 증가하는 수치
		for(int i = 1;i <= HeroLevel;i++)
			addatk += GetHeroLevelUpState_HP(HeroIndex,Class,i, (int)HeroGrade);
		
		// 등급업으로 증가하는 수치
		int addatk2 = 0;
		
		for(int i = 0;i <= HeroGrade;i++)
			addatk2 += GetHeroGradeUpState_HP(Class,HeroLevel,i);
			
		return addatk + addatk2;
	}
	
	public static float GetHeroAPByLevel(WD_Define.HERO_TYPE Type, int HeroIndex,int HeroLevel ,int HeroGrade)
	{
		// Attack version of the popup sum. Both sums are floats, and the total keeps two decimals.
		int Class = GetHeroBase(HeroIndex).Class;
		float addatk = 0;
				
		// 레벨업으로 증가하는 수치
		for(int i = 1;i <= HeroLevel;i++)
			addatk += GetHeroLevelUpState_ATK(HeroIndex,Class,i, (int)HeroGrade);
		
		// 등급업으로 증가하는 수치
		float addatk2 = 0;
		
		for(int i = 0;i <= HeroGrade;i++)
			addatk2 += GetHeroGradeUpState_ATK(Class,HeroLevel,i);
		
		return Mathf.Round((addatk + addatk2) / 0.01f) * 0.01f;
	}

	public static float GetHeroAddAPByGrade(WD_Define.HERO_TYPE Type, int HeroIndex,int HeroLevel , int HeroGrade)
	{
		// Same sums and rounding as GetHeroAPByLevel.
		int Class = GetHeroBase(HeroIndex).Class;
		float addatk = 0;
		
		// 레벨업으로 증가하는 수치
		for(int i = 1;i <= HeroLevel;i++)
			addatk += GetHeroLevelUpState_ATK(HeroIndex,Class,i, (int)HeroGrade);		

		// 등급업으로 증가하는 수치
		float addatk2 = 0;
		
		for(int i = 0;i <= HeroGrade;i++)
			addatk2 += GetHeroGradeUpState_ATK(Class,HeroLevel,i);
		
		return Mathf.Round((addatk + addatk2) / 0.01f) * 0.01f;
	}
	
	public static float GetHeroDPByLevel(WD_Define.HERO_TYPE Type, int HeroIndex,int HeroLevel , int HeroGrade)
	{
		// Defence version of the popup sum, using the per-level and per-grade defence helpers.
		int Class = GetHeroBase(HeroIndex).Class;
		float addatk = 0;
		
		// 레벨업으로 증가하는 수치
		for(int i = 1;i <= HeroLevel;i++)
			addatk += GetHeroLevelUpState_DEF(HeroIndex,Class,i, (int)HeroGrade);

		// 등급업으로 증가하는 수치
		float addatk2 = 0;
		
		for(int i = 0;i <= HeroGrade;i++)
			addatk2 += GetHeroGradeUpState_DEF(Class,HeroLevel,i);

		return Mathf.Round((addatk + addatk2) / 0.01f) * 0.01f;
	}
	
	public static float GetHeroAddDPByGrade(WD_Define.HERO_TYPE Type, int HeroIndex,int HeroLevel,int HeroGrade)
	{
		// Same sums and rounding as GetHeroDPByLevel.
		int Class = GetHeroBase(HeroIndex).Class;
		float addatk = 0;
	
		// 레벨업으로 증가하는 수치
		for(int i = 1;i <= HeroLevel;i++)
			addatk += GetHeroLevelUpState_DEF(HeroIndex,Class,i, (int)HeroGrade);

		float addatk2 = 0;
		
		for(int i = 0;i <= HeroGrade;i++)
			addatk2 += GetHeroGradeUpState_DEF(Class,HeroLevel,i);
	
		return Mathf.Round((addatk + addatk2) / 0.01f) * 0.01f;
	}
	
	public static WD_Shop.Hero_Shop.Values GetHeroShop( int ShopIndex )
	{
		// Shop getters such as this one log a miss as an error in every build; the debug-only ones
		// check Debug.isDebugBuild first.
		if(WD_Shop.Hero_Shop.map.ContainsKey( ShopIndex ) == false )
		{
			Debug.LogError( "ERROR - GetHeroShop() : ShopIndex = " + ShopIndex.ToString() );
			return null;
		}
		
		return WD_Shop.Hero_Shop.map[ ShopIndex ];
	}
	public static WD_Shop.Evolution_Shop.Values GetEStoneShop( int ShopIndex )
	{
		if(WD_Shop.Evolution_Shop.map.ContainsKey( ShopIndex ) == false )
		{
			Debug.LogError( "ERROR - GetEStoneShop() : ShopIndex = " + ShopIndex.ToString() );
			return null;
		}
		
		return WD_Shop.Evolution_Shop.map[ ShopIndex ];
	}
	
	public static WD_Publish.SkuIAP.Values GetSkulAp(string CashCode)
	{
		// Exact-equality scan for the SKU row with this cash code, or null.
		for(int i=0;i<WD_Publish.SkuIAP.list.Count;i++)
		{
			if(WD_Publish.SkuIAP.list[i].CashCode == CashCode)
				return WD_Publish.SkuIAP.list[i];
		}
		
		return null;
	}
	
	
	// 레벨 리스트

	public static WD_HeroLevel.HeroLevel_Base.Values GetHeroLevel( int HeroLevel, int HeroClass )
	{
		// Hero level rows are identified by (Level, Class), so this scans the list for both.
		for(int i=0; i<WD_HeroLevel.HeroLevel_Base.list.Count; ++i)
		{
			if(WD_HeroLevel.HeroLevel_Base.list[i].Level == HeroLevel && WD_HeroLevel.HeroLevel_Base.list[i].Class == HeroClass)
				return WD_HeroLevel.HeroLevel_Base.list[i];
		}
		
		return null;
	}
	
	// 레벨 별 요구하한
	public static int GetHeroLevelUpWithClass_Lower( int HeroLevel, int HeroClass )
	{
		// The table's map, checked with HeroLevel as key, only gates the call. The limit comes
		// from the first list row matching both level and class, and either miss gives -1.
		if(WD_HeroLevel.HeroLevel_Base.map.ContainsKey( HeroLevel )==false)
		{
			return -1;
		}
		
		for(int i=0; i<WD_HeroLevel.HeroLevel_Base.list.Count; ++i)
		{
			if(WD_HeroLevel.HeroLevel_Base.list[i].Level == HeroLevel && WD_HeroLevel.HeroLevel_Base.list[i].Class == HeroClass)
				return WD_HeroLevel.HeroLevel_Base.list[i].LowerLimit;
		}
		
		return -1;
	}
	
	// 레벨 별 요구상한
	public static int GetHeroLevelUpWithClass_Upper( int HeroLevel, int HeroClass )
	{
		// Same lookup as the lower limit, returning UpperLimit.
		if(WD_HeroLevel.HeroLevel_Base.map.ContainsKey( HeroLevel )==false)
		{
			return -1;
		}
		
		for(int i=0; i<WD_HeroLevel.HeroLevel_Base.list.Count; ++i)
		{
			if(WD_HeroLevel.HeroLevel_Base.list[i].Level == HeroLevel && WD_HeroLevel.HeroLevel_Base.list[i].Class == HeroClass)
				return WD_HeroLevel.HeroLevel_Base.list[i].UpperLimit;
		}
		
		return -1;
	}
	
	// ------------------------------------------------------------------------------------------------------------------------
	// ADR 클라 테이블
	// ----- [Table ADR 2013.02.04] -----
	// ---------------- Building ---------------
	// 건물 베이스 테이블.
	public static WD_Building.BuildingBase.Values GetBuildingBase( int iBuildingBaseIndex )
	{
		// Scans for BaseBuildingIndex. Building tables are searched through their lists here
		// rather than through their maps.
		int nCount = WD_Building.BuildingBase.list.Count;
		for( int i = 0; i < nCount; i++ )
		{
			WD_Building.BuildingBase.Values v = WD_Building.BuildingBase.list[i];
			if( v.BaseBuildingIndex == iBuildingBaseIndex )
			{
				return v;
			}
		}

		return null;
	}
	
	public static int GetBuildingLevel(int iBuildingIndex)
	{
		// A building index with no info row counts as level 1.
		WD_Building.BuildingInfo.Values _info = GetBuildingInfo(iBuildingIndex);
		if(_info == null)
		{
			return 1;
		}
		
		return _info.BuildingLevel;
	}
	// 건물 정보 테이블.
	public static WD_Building.BuildingInfo.Values GetBuildingInfo( int iBuildingTableIndex )
	{
		// Returns the first info row whose BuildingIndex matches, or null.
		int nCount = WD_Building.BuildingInfo.list.Count;

		for( int i = 0; i < nCount; i++ )
		{
			WD_Building.BuildingInfo.Values v = WD_Building.BuildingInfo.list[i];
			if( v.BuildingIndex == iBuildingTableIndex )
			{
				return v;
			}
		}
		
		return null;
	}
	public static WD_Building.BuildingBase.Values GetBuildingBaseByTableIndex(int iBuildingTableIndex)
	{
		// Two-step lookup: the table index gives the info row, whose BaseBuilding_Index gives the
		// base row. Null if either is missing.
		WD_Building.BuildingInfo.Values _table = GetBuildingInfo(iBuildingTableIndex);
		if(_table == null)
		{
			return null;
		}
		
		return GetBuildingBase(_table.BaseBuilding_Index);
	}
	//건물 업그레이드에 따른 능력치 변화값. 
	public static WD_Building.BuildingUpgrade_Stat.Values GetBuildingUpgradeStateInfo(int iBuildingTableIndex)
	{
		// First upgrade-stat row for the building index, or null.
		int nCount = WD_Building.BuildingUpgrade_Stat.list.Count;

		for( int i = 0; i < nCount; i++ )
		{
			WD_Building.BuildingUpgrade_Stat.Values v = WD_Building.BuildingUpgrade_Stat.list[i];
			if( v.BuildingIndex == iBuildingTableIndex )
			{
				return v;
			}
		}
		
		return null;
	}
	public static WD_Building.BuildingBase.Values GetBuildingBaseByType( WD_Define.BUILDING_TYPE Type )
	{
		// Compares the building type enum name with each row's BuildingType text, and the first
		// match wins.
		for(int i=0;i<WD_Building.BuildingBase.list.Count;i++)
		{
			if(WD_Building.BuildingBase.list[i].BuildingType == Type.ToString())
			{
				return WD_Building.BuildingBase.list[i];	
			}
		}
		
		return null;
	}
	// 건물 스킬 테이블.
	public static int GetBuildingBaseSkill( int iBuildingTableIndex )
	{
		// Returns the base skill index of the building's skill row, or -1.
		if( !WD_Building.BuildingSkill.map.ContainsKey( iBuildingTableIndex ) )
		{
			return -1;
		}

		return ( WD_Building.BuildingSkill.map[ iBuildingTableIndex ].BaseSkill_Index );
	}
	public static List<int> GetBuildingSkillListInfo( int iBuildingTableIndex )
	{
		// Returns five skill indexes in a fixed order: base skill, skill 1, skill 2, active
		// gimmick, passive gimmick. Callers rely on the positions. An unknown building gives an
		// empty list, not null.
		int nCount = WD_Building.BuildingSkill.list.Count;	
		List<int> _list = new List<int>();
		
		for( int i = 0; i < nCount; i++ )
		{
			WD_Building.BuildingSkill.Values v = WD_Building.BuildingSkill.list[i];

			if( v.BuildingIndex == iBuildingTableIndex )
			{
				_list.Add( v.BaseSkill_Index );
				_list.Add( v.Skill_Indexs1 );
				_list.Add( v.Skill_Indexs2 );
				_list.Add( v.Skill_Gimmick_Active );
				_list.Add( v.Skill_Gimmick_Passive );
				return _list;
			}
		}

		return _list;
	}
	// 건물 테크 트리.
	public static WD_Building.BuildingTechTree.Values GetBuildingTechInfo( int iBuildingTableIndex )
	{
		// Tech tree, function, resource and produce rows are each found by a BuildingIndex scan,
		// with null on a miss.
		int nCount = WD_Building.BuildingTechTree.list.Count;
		
		for( int i = 0; i < nCount; i++ )
		{
			WD_Building.BuildingTechTree.Values v = WD_Building.BuildingTechTree.list[i];
			
			if( v.BuildingIndex == iBuildingTableIndex )
			{
				return v;
			}
		}

		return null;
	}
	// 건물 기능 테이블.
	public static WD_Building.BuildingFunction.Values GetBuildingFunctionInfo( int iBuildingTableIndex )
	{
		int nCount = WD_Building.BuildingFunction.list.Count;
		for( int i = 0; i < nCount; i++)
		{
			WD_Building.BuildingFunction.Values v = WD_Building.BuildingFunction.list[i];
			if( v.BuildingIndex == iBuildingTableIndex )
			{
				return v;
			}
		}
		return null;
		
	}
	
	// 건물 외형 테이블.
	public static WD_Building.BuildingResource.Values GetBuildingResource( int iBuildingTableIndex )
	{
		int nCount = WD_Building.BuildingResource.list.Count;
		for( int i = 0; i < nCount; i++)
		{
			WD_Building.BuildingResource.Values v = WD_Building.BuildingResource.list[i];
			if( v.BuildingIndex == iBuildingTableIndex )
			{
				return v;
			}
		}
		return null;
	}


	// 건물 생성 테이블.
	public static WD_Building.BuildingProduce.Values GetBuildingProduce( int iBuildingTableIndex )
	{
		int nCount = WD_Building.BuildingProduce.list.Count;
		for( int i = 0; i < nCount; i++)
		{
			WD_Building.BuildingProduce.Values v = WD_Building.BuildingProduce.list[i];
			if( v.BuildingIndex == iBuildingTableIndex )
			{
				return v;
			}
		}
		return null;
	}

	// 건물 베이스,레벨로 테이블의 인덱스를 구한다.
	public static int GetBuildingTableIndex(int BuildingBaseIndex, int BuildingLevel )
	{
		// Turns a base building and a level into the table index of that level's info row.
		// Example: (base, 3) gives the BuildingIndex of the level-3 row. -1 when that level does
		// not exist.
		int nCount = WD_Building.BuildingInfo.list.Count;
		for( int i = 0; i < nCount; i++ )
		{
			WD_Building.BuildingInfo.Values v = WD_Building.BuildingInfo.list[i];
			if( v.BaseBuilding_Index == BuildingBaseIndex && v.BuildingLevel == BuildingLevel )
			{
				return v.BuildingIndex;
			}
		}
		return -1;
	}
	
	public static int GetBuildingMaxGold( int TableIndex )
	{
		// Storage caps come from the building's function row. A building without one has a cap of
		// 0 for gold, mana stone and soul alike.
		if(WD_Building.BuildingFunction.map.ContainsKey(TableIndex))
		{
			return WD_Building.BuildingFunction.map[TableIndex].MaxGold;
		}
		return 0;
	}
	
	public static int GetBuildingMaxMana( int TableIndex )
	{
		if(WD_Building.BuildingFunction.map.ContainsKey(TableIndex))
		{
			return WD_Building.BuildingFunction.map[TableIndex].MaxManaStone;
		}
		return 0;
	}
	
	public static int GetBuildingMaxSoul( int TableIndex )
	{
		if(WD_Building.BuildingFunction.map.ContainsKey(TableIndex))
		{
			return WD_Building.BuildingFunction.map[TableIndex].MaxSoul;
		}
		return 0;
	}
	
	//건물 베이스와 필요건물로 건물 테이블의 인덱스를 구한다.
	public static int GetBuildingTableIndexByNeedIndex(int BuildingBaseIndex, int NeedBuildingIndex )
	{
		// For each info row of the base building, searches the tech tree for a row of that
		// building whose first requirement is NeedBuildingIndex. The first info row in list order
		// with such a tech row wins. The nested scan costs info rows times tech rows.
		int iBuildingCount = WD_Building.BuildingInfo.list.Count;
		
		for( int i = 0; i < iBuildingCount; i++ )
		{
			WD_Building.BuildingInfo.Values v = WD_Building.BuildingInfo.list[i];
			if( v.BaseBuilding_Index == BuildingBaseIndex )
			{
				int iTechCount = WD_Building.BuildingTechTree.list.Count;
				for(int j=0;j<iTechCount;j++)
				{
					WD_Building.BuildingTechTree.Values t = WD_Building.BuildingTechTree.list[j];
					
					if(v.BuildingIndex == t.BuildingIndex && t.Needbuilding1_Index == NeedBuildingIndex)
						return v.BuildingIndex;
				}
			}
		}
		return -1;
	}
	
	// 병사 생성 건물 명
	public static string GetBuildingNameForBarrack()
	{
		// Returns the name of the first info row whose base building has type BT_BARRACKS.
		// GetBuildingBase must find a base row for every info row scanned, or the type read
		// throws. Empty string when no barracks exists.
		int iBuildingCount = WD_Building.BuildingInfo.list.Count;
		
		for( int i = 0; i < iBuildingCount; i++ )
		{
			WD_Building.BuildingInfo.Values v = WD_Building.BuildingInfo.list[i];
			
			if(GetBuildingBase(v.BaseBuilding_Index).BuildingType== WD_Define.BUILDING_TYPE.BT_BARRACKS.ToString())
			{
				if(WD_String.BuildingName.map.ContainsKey(v.BuildingName_Index)==false)
				{
					return v.BuildingIndex.ToString();
				}
				return WD_String.BuildingName.map[WD_Building.BuildingInfo.map[v.BuildingIndex].BuildingName_Index].Name;
			}
		}		
				

		return string.Empty;
	}
	
	public static string GetBuildingNameForTableIndex( int BuildingIndex, eRegionCode NationCode )
	{
		// NationCode does not affect the lookup. The language comes from which string file was
		// loaded.
		if(WD_Building.BuildingInfo.map.ContainsKey(BuildingIndex))
		{
			if(WD_String.BuildingName.map.ContainsKey(WD_Building.BuildingInfo.map[BuildingIndex].BuildingName_Index)==false)
			{
				return BuildingIndex.ToString();
			}

			return WD_String.BuildingName.map[WD_Building.BuildingInfo.map[BuildingIndex].BuildingName_Index].Name;	
		}

		return BuildingIndex.ToString();
	}
	public static string GetBuildingNameForTableIndex( int BuildingIndex )
	{
		if(WD_Building.BuildingInfo.map.ContainsKey(BuildingIndex))
		{
			if(WD_String.BuildingName.map.ContainsKey(WD_Building.BuildingInfo.map[BuildingIndex].BuildingName_Index)==false)
			{
				return BuildingIndex.ToString();
			}

			return WD_String.BuildingName.map[WD_Building.BuildingInfo.map[BuildingIndex].BuildingName_Index].Name;	
		}

		return BuildingIndex.ToString();
	}

	public static string GetBuildingDescForTableIndex( int BuildingIndex, eRegionCode NationCode )
	{
		if(WD_Building.BuildingInfo.map.ContainsKey(BuildingIndex))
		{
			// Reads BuildingDescriptioin_Index from the building description strings, with the
			// building index as text on a miss.
			if(WD_String.BuildingDescription.map.ContainsKey(WD_Building.BuildingInfo.map[BuildingIndex].BuildingDescriptioin_Index)==false)
			{
				return BuildingIndex.ToString();
			}
			return WD_String.BuildingDescription.map[WD_Building.BuildingInfo.map[BuildingIndex].BuildingDescriptioin_Index].Description;	
		}
	
		return BuildingIndex.ToString();		
	}

	public static string GetBuildingSubDescForTableIndex( int BuildingIndex, eRegionCode NationCode )
	{
		if(WD_Building.BuildingInfo.map.ContainsKey(BuildingIndex))
		{
			// Same lookup through BuildingDescription03_Index.
			if(WD_String.BuildingDescription.map.ContainsKey(WD_Building.BuildingInfo.map[BuildingIndex].BuildingDescription03_Index)==false)
			{
				return BuildingIndex.ToString();
			}
			return WD_String.BuildingDescription.map[WD_Building.BuildingInfo.map[BuildingIndex].BuildingDescription03_Index].Description;	
		}
	
		return BuildingIndex.ToString();		
	}
	public static string GetBuildingSpecialDescForTableIndex( int BuildingIndex)
	{
		if(WD_Building.BuildingInfo.map.ContainsKey(BuildingIndex))
		{
			// BuildingDescription02_Index is read from the ETC message table, not the building
			// description table.
			if(WD_String.ETCMessage.map.ContainsKey(WD_Building.BuildingInfo.map[BuildingIndex].BuildingDescription02_Index)==false)
			{
				return BuildingIndex.ToString();
			}
			return WD_String.ETCMessage.map[WD_Building.BuildingInfo.map[BuildingIndex].BuildingDescription02_Index].Message;	
		}
	
		return BuildingIndex.ToString();		
	}

	//인덱스를 기반으로 건물이 생성하는 자원의 최대치를 구한다.
	public static WD_Building.BuildingProduce.Values GetBuildingMaxProduce( int TableIndex )
	{
		// Returns the production row of the max-level building with the same base as TableIndex,
		// where max level is GlobalData.Instance.MaxBuildingLv. This says nothing about whether
		// the player has that level built. TableIndex must have a production row, and null comes
		// back when no info row of that base reaches the max level.
		WD_Building.BuildingProduce.Values _value = null;
		
		if(!WD_Building.BuildingProduce.map.ContainsKey(TableIndex))
			return null;
		
		int iBuildingCount = WD_Building.BuildingInfo.list.Count;
		
		for( int i = 0; i < iBuildingCount; i++ )
		{
			WD_Building.BuildingInfo.Values v = WD_Building.BuildingInfo.list[i];
			
			//같은 계열의 건물을 구하고 건물의 레벨이 최대인것을 구한다.
			//해당 건물은 현재 건설된 건물인지는 모른다..
			if( v.BaseBuilding_Index == GetBuildingBaseByTableIndex(TableIndex).BaseBuildingIndex && v.BuildingLevel == GlobalData.Instance.MaxBuildingLv)
			{
				// _value is still null at the first match, so the first max-level row found is
				// returned at once. Its production row must exist, or the map indexer throws.
				if(_value == null || _value.BuildingIndex == 0 )
				{
					_value = WD_Building.BuildingProduce.map[v.BuildingIndex];
					return _value;
				}
				
			}
		}
		
		
		return _value;
	}
	
	/// <summary>
	/// Scans every level of the same base building in list order and returns the level of the first
	/// one whose ItemProduceIndexs contains ItemIndex. If none does, the result is 1; a TableIndex
	/// with no production row gives -1. Each info row of that base needs a production row, or the
	/// foreach throws.
	/// </summary>
	public static int GetProduceBuildingLevel(int TableIndex, int ItemIndex)
	{
		//지정된 아이템 생산에 필요한 건물의 레벨값을 구해온다.
		if(!WD_Building.BuildingProduce.map.ContainsKey(TableIndex))
		{
			return -1;
		}
		
		int iBuildingCount = WD_Building.BuildingInfo.list.Count;
		
		for( int i = 0; i < iBuildingCount; i++ )
		{
			WD_Building.BuildingInfo.Values v = WD_Building.BuildingInfo.list[i];
			
			if( v.BaseBuilding_Index == GetBuildingBaseByTableIndex(TableIndex).BaseBuildingIndex )
			{
				foreach(int j in GetBuildingProduce(v.BuildingIndex).ItemProduceIndexs)
				{
					if(ItemIndex == j)
					{
						return v.BuildingLevel;
					}
				}
			}
		}
		
		return 1;
	}
	
	// ----- [Table ADR 2013.06.08] -----
	public static short GetClassForGuildSkill(int GuildSkillIndex)
	{
		return -1;
	}
	public static string GetClassNameForGuildSkill(int GuildSkillIndex)
	{
		return string.Empty;
	}
	//수비 병사 slotNumber 인덱스로 건물 기능 정보를 구한다.
	public static WD_Building.BuildingFunction.Values GetBuildingFuncByGuardianSlotNumber(int SlotNumber)
	{
		// SlotNumber counts from 0 while DefenseMySoldierSlot counts from 1, so slot 0 matches the
		// row holding 1.
		int nCount = WD_Building.BuildingFunction.list.Count;
		for(int i = 0; i < nCount; i++)
		{
			WD_Building.BuildingFunction.Values v = WD_Building.BuildingFunction.list[i];
			if(v.DefenseMySoldierSlot == SlotNumber + 1)
			{
				return v;
			}
		}
		return null;
	}
	
	
	// 아이템 테이블
	public static WD_Item.ItemInfo.Values GetItemInfoByIndex( int Index )
	{
		// Map-based item lookup. A miss logs a warning in development builds only.
		if( !WD_Item.ItemInfo.map.ContainsKey( Index ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning("GetItemBase null error : [ " + Index.ToString() + " ]" );
			return null;
		}
		return WD_Item.ItemInfo.map[Index];
	}
	
	public static WD_MailBox.MainMailBox.Values GetMailBox( int AutoIndex )
	{
		// Mail rows are keyed by AutoIndex, and a miss is logged only in development builds.
		if( !WD_MailBox.MainMailBox.map.ContainsKey( AutoIndex ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning("GetMailBox null error : [ " + AutoIndex.ToString() + " ]" );
			return null;
		}
		return WD_MailBox.MainMailBox.map[AutoIndex];
	}
	
//------- 우편함 테이블 ------
	//보상 타입의 이름을 구한다.
	public static string GetGiftTypeString_Name(WD_Define.GIFT_TYPE GiftType)
	{
		string _szString = string.Empty;
		// GetInBoxBase must find a row for GiftType, or reading InBoxName throws. The name index
		// is then resolved through the ETC message table.
		_szString = GetETCString(GetInBoxBase(GiftType).InBoxName, eRegionCode.NONE);
		return _szString;
	}
	
	//보상 타입의 설명을 구한다.
	public static string GetGiftTypeString(WD_Define.GIFT_TYPE GiftType)
	{
		string _szString = string.Empty;
		// Same as the name getter, using InBoxDesc.
		_szString = GetETCString(GetInBoxBase(GiftType).InBoxDesc, eRegionCode.NONE);
		return _szString;
	}
	
	// ------------------------------------------------------------------------------------------------------------------------ WD_Quest
	// 퀘스트 베이스 테이블
	public static WD_Quest.QuestBase.Values GetQuestBase( int Index )
	{
		// Unlike most getters, a missing quest is logged as an error in every build.
		if( !WD_Quest.QuestBase.map.ContainsKey( Index ) )
		{
			Debug.LogError( "ERROR - GetQuestBase() : " + Index );
			return null;
		}
		
		return WD_Quest.QuestBase.map[ Index ];
	}
	//퀘스트 이름 테이블
	public static string GetQuestName( int QuestIndex )
	{
		// Quest names go through the quest script row. A missing script or name string is logged
		// and returns the quest index as text.
		if( !WD_Quest.QuestScript.map.ContainsKey( QuestIndex ) )
		{
			Debug.LogError( "ERROR - GetQuestDesc() : " + QuestIndex );
			return QuestIndex.ToString();
		}
		
		WD_Quest.QuestScript.Values _script = WD_Quest.QuestScript.map[ QuestIndex ];
		
		if( !WD_String.QuestName.map.ContainsKey( _script.QuestName_Index ) )
		{
			Debug.LogError( "ERROR - GetQuestDesc() : " + QuestIndex + "," + _script.QuestName_Index );
			return QuestIndex.ToString();
		}

		return WD_String.QuestName.map[ _script.QuestName_Index ].Message;		
	}
	
	//퀘스트 세부 설명 테이블
	public static string GetQuestDesc( int QuestIndex )
	{
		WD_Quest.QuestScript.Values _script = GetQuestScript( QuestIndex );
		if( _script == null )
		{
			return QuestIndex.ToString();
		}

		WD_String.QuestDescription.Values _desc;
		// TryGetValue does the key test and the read in one lookup.
		if( !WD_String.QuestDescription.map.TryGetValue( _script.QuestDescription_Index, out _desc ) )
		{
			return QuestIndex.ToString();
		}
		
		return _desc.Description;
	}
	
	//퀘스트 세부 설명 테이블
	public static string GetQuestDescByDescriptIndex( int DescIndex )
	{
		// Reads a description string by its own index and logs misses in every build.
		if( !WD_String.QuestDescription.map.ContainsKey( DescIndex ) )
		{
			Debug.LogError( "ERROR - GetQuestDesc() : " + DescIndex.ToString() );
			return DescIndex.ToString();
		}
		
		return WD_String.QuestDescription.map[ DescIndex ].Description;
	}

	// 퀘스트 분류 테이블
	public static WD_Define.QUEST_CATEGORY GetQuestCategory( int iQstIdx )
	{
		// A missing quest gives eQUEST_MAX as a no-category value. Otherwise QuestBaseType text is
		// parsed by name and throws if it is not a QUEST_CATEGORY member.
		WD_Quest.QuestBase.Values _qst = GetQuestBase( iQstIdx );
		if( _qst == null )
		{
			return WD_Define.QUEST_CATEGORY.eQUEST_MAX;
		}
		WD_Define.QUEST_CATEGORY _category = (WD_Define.QUEST_CATEGORY)System.Enum.Parse( typeof(WD_Define.QUEST_CATEGORY), _qst.QuestBaseType );

		return _category;
	}
	// 도전과제 테이블
	public static WD_Quest.QuestChallenge.Values GetQuestChallenge( int iQstIdx )
	{
		if( !WD_Quest.QuestChallenge.map.ContainsKey( iQstIdx ) )
		{
			return null;
		}
		
		return WD_Quest.QuestChallenge.map[iQstIdx];
	}
	// 퀘스트 보상 테이블
	public static WD_Quest.QuestReward.Values GetQuestReward( int iQstIdx )
	{
		// Unlike GetQuestBase, misses here are logged only when Debug.isDebugBuild is true.
		if( !WD_Quest.QuestReward.map.ContainsKey( iQstIdx ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogError( "error - GetQuestReward() : " + iQstIdx );
			return null;
		}
		
		return WD_Quest.QuestReward.map[ iQstIdx ];
	}
	
	public static WD_Quest.QuestScript.Values GetQuestScript( int iQstIdx )
	{
		if( !WD_Quest.QuestScript.map.ContainsKey( iQstIdx ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogError( "error - GetQuestScript() : " + iQstIdx );
			return null;
		}
		
		return WD_Quest.QuestScript.map[ iQstIdx ];
	}	
	
	// 퀘스트 조건 테이블
	public static WD_Quest.QuestCondition.Values GetQuestChallengeCondition( int iQstIdx  )
	{
		// Challenge conditions live in the same QuestCondition table, keyed by quest index.
		return GetQuestCondition( iQstIdx );
	}
	
	// 퀘스트 조건 테이블
	public static WD_Quest.QuestCondition.Values GetQuestCondition( int Index )
	{
		if( !WD_Quest.QuestCondition.map.ContainsKey( Index ) )
		{
			return null;
		}
		
		return WD_Quest.QuestCondition.map[ Index ];
	}
	
	public static int GetMissionBonusQuestIndex( WD_Define.QUEST_CONDITION qusetCondition )
	{
		// Returns the quest index of the first condition row whose QuestType text equals the
		// condition's enum name, or -1 if none does.
		int iTableCount = WD_Quest.QuestCondition.list.Count;
		
		for( int i=0;i<iTableCount;++i)
		{
			WD_Quest.QuestCondition.Values v = WD_Quest.QuestCondition.list[i];
			if( v.QuestType == qusetCondition.ToString() )
			{
				return v.QuestIndex;
			}
		}
		
		return -1;
	}
	
	// ----- [Table ADR 2013.08.05] -----
	// 개인랭킹 등급 정보
	public static WD_SingleRanking.SingleRankingInfo.Values GetSingleRankingInfo( int RankingClass )
	{
		// Ranking tables are keyed by short, so the int is cast before both the check and the
		// read. Values outside the short range wrap.
		if( !WD_SingleRanking.SingleRankingInfo.map.ContainsKey( (short)RankingClass ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "GetSingleRankingInfo error : " + RankingClass );
			return null;
		}
		
		return WD_SingleRanking.SingleRankingInfo.map[(short)RankingClass];
	}
	
	// 개인랭킹 등급별 보상
	public static WD_SingleRanking.SingleRankingReward.Values GetSingleRankingReward( int RankingClass )
	{
		if( !WD_SingleRanking.SingleRankingReward.map.ContainsKey( (short)RankingClass ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "error - GetSingleRankingReward() : " + RankingClass );
			return null;
		}
		return WD_SingleRanking.SingleRankingReward.map[(short)RankingClass];
	}

	public static int GetClassNameIndexForRankingClass(int RankingClass)
	{
		// Matches on the SingleRangkingReward field, not the row key, and returns the class-name
		// string index. -1 when no row matches.
		int iCount = WD_SingleRanking.SingleRankingInfo.list.Count;
		for(int i=0;i<iCount;++i)
		{
			WD_SingleRanking.SingleRankingInfo.Values _info = WD_SingleRanking.SingleRankingInfo.list[i];
			if(_info.SingleRangkingReward == RankingClass)
			{
				return _info.SingleRangkingClassName_Index;
			}
		}
		
		return -1;
	}

	public static int GetRankingStepNameIndexForRankingClass(int RankingClass)
	{
		// Same match as above, returning the step-name string index.
		int iCount = WD_SingleRanking.SingleRankingInfo.list.Count;
		for(int i=0;i<iCount;++i)
		{
			WD_SingleRanking.SingleRankingInfo.Values _info = WD_SingleRanking.SingleRankingInfo.list[i];
			if(_info.SingleRangkingReward == RankingClass)
			{
				return _info.SingleRangkingStepName_Index;
			}
		}
		
		return -1;
	}

	public static int GetSingleRankingGradeForMailBox( int nMailBox )
	{
		// Reverse lookup from a mail box index to the ranking grade whose reward uses that mail.
		// -1 when no reward row does.
		int iSize = WD_SingleRanking.SingleRankingReward.list.Count;
		for(int i=0; i<iSize; ++i)
		{
			WD_SingleRanking.SingleRankingReward.Values rkValue = WD_SingleRanking.SingleRankingReward.list[i];
			if(rkValue.MailBoxIndex == nMailBox)
			{
				return rkValue.SingleRangkingReward;
			}
		}
		
		return -1;
	}

	//이벤트 스크립트 테이블-------------------
	public static string GetScriptString( int iTextIndex )
	{
		WD_String.Script.Values v = null;
		// A missing script line logs a development warning and returns its index as text.
		if(WD_String.Script.map.TryGetValue(iTextIndex, out v) == false)
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "GetScriptString null error!!!" + iTextIndex.ToString() );
			return iTextIndex.ToString();
		}
		
		return v.Text;		
	}

	// 캐릭터 정보 테이블.
	public static string GetHeroName( int iUnitIndex )
	{
		// Hero name via HeroName_Index. Both an unknown hero and a missing string give the hero
		// index as text.
		WD_Hero.HeroBase.Values _hero = GetHeroBase(iUnitIndex);
		if( _hero == null )
		{
			return iUnitIndex.ToString();
		}
		if(WD_String.HeroName.map.ContainsKey(_hero.HeroName_Index))
			return WD_String.HeroName.map[_hero.HeroName_Index].Name;
		
		return iUnitIndex.ToString();
	}
	
	public static string GetHeroTypeName( int iUnitIndex )
	{
		WD_Hero.HeroBase.Values _hero = GetHeroBase(iUnitIndex);
		if(_hero==null)
		{
			return iUnitIndex.ToString();
		}
		
		
		// The type name is the HeroNickName_Index entry, read from the same hero-name strings.
		if(WD_String.HeroName.map.ContainsKey(_hero.HeroNickName_Index))
			return WD_String.HeroName.map[_hero.HeroNickName_Index].Name;
		
		return iUnitIndex.ToString();
	}
	public static string GetHeroDesc( int iUnitIndex )
	{
		WD_Hero.HeroBase.Values _hero = GetHeroBase(iUnitIndex);
		if(_hero==null)
		{
			return iUnitIndex.ToString();
		}
		// Description via HeroDescription_Index, with the same fallbacks.
		if(WD_String.HeroDescription.map.ContainsKey(_hero.HeroDescription_Index))
			return WD_String.HeroDescription.map[_hero.HeroDescription_Index].Description;
		
		return iUnitIndex.ToString();
	}
	
	public static string GetSoldierName( int iUnitIndex, int iUnitLevel = 1 )
	{
		WD_Soldier.SoldierBase.Values _data = GetSoldierBase( iUnitIndex, iUnitLevel );
		if(_data==null)
		{
			return iUnitIndex.ToString();
		}
		// Soldier name for the (index, level) row, with level defaulting to 1.
		if(WD_String.SoldierName.map.ContainsKey(_data.SoldierName_Index))
			return WD_String.SoldierName.map[_data.SoldierName_Index].Name;
		
		return iUnitIndex.ToString();
	}
	
	public static string GetSoldierDesc( int iUnitIndex, int iUnitLevel = 1 )
	{
		WD_Soldier.SoldierBase.Values _data = GetSoldierBase( iUnitIndex, iUnitLevel );
		if(_data==null)
		{
			return iUnitIndex.ToString();
		}
		// Unlike GetSoldierName, the description string is read without a key check, so
		// SoldierDescription_Index must exist in that table.
		return WD_String.SoldierDescription.map[_data.SoldierDescription_Index].Description;
	}
	
	public static string GetSoldierSubDesc( int iUnitIndex, int iUnitLevel = 1 )
	{
		WD_Soldier.SoldierBase.Values _data = GetSoldierBase( iUnitIndex, iUnitLevel );
		if(_data==null)
		{
			return iUnitIndex.ToString();
		}
		// Same as GetSoldierDesc through SoldierSubDescription_Index.
		return WD_String.SoldierDescription.map[_data.SoldierSubDescription_Index].Description;		
	}
	
	public static WD_HeroDismantle.HeroDismantle.Values GetHeroDismantleByClass(int HeroClass)
	{
		// Dismantle rows are keyed by hero class.
		if(WD_HeroDismantle.HeroDismantle.map.ContainsKey(HeroClass)==false)
		{
			return null;
		}
		
		return WD_HeroDismantle.HeroDismantle.map[HeroClass];
	}
	// 아이템 상점 테이블.
	public static WD_Shop.Item_Shop.Values GetItemShop( int Index )
	{
		if( !WD_Shop.Item_Shop.map.ContainsKey( Index ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "ERROR - getItemShop() : ShopIndex = " + Index.ToString() );
			return null;
		}
		
		return WD_Shop.Item_Shop.map[ Index ];
	}
	
	// 결제 상점 리소스 테이블.
	public static WD_Shop.Resource_Shop.Values GetCashShopResource( int Index )
	{
		// Resource shop rows. A miss is logged in every build and returns null, which
		// GetExchangeCrystalAmount turns into -1.
		if( !WD_Shop.Resource_Shop.map.ContainsKey( Index ) )
		{
			Debug.LogError( "ERROR - GetCashShopResource() : Index = " + Index.ToString() );
			return null;
		}
		
		return WD_Shop.Resource_Shop.map[ Index ];
	}
	
	// 결제 상점 잼 테이블.
	public static WD_Shop.Gem_Shop.Values GetCashShopGem( int Index )
	{
		if( !WD_Shop.Gem_Shop.map.ContainsKey( Index ) )
		{
			Debug.LogError( "ERROR - GetCashShopGem() : Index = " + Index.ToString() );
			return null;
		}
		
		return WD_Shop.Gem_Shop.map[ Index ];
	}
	
	public static WD_HonorShop.HonorShop.Values GetHonorShop( int AutoIndex )
	{
		if(WD_HonorShop.HonorShop.map.ContainsKey( AutoIndex ) == false )
		{
			return null;
		}
		
		return WD_HonorShop.HonorShop.map[AutoIndex];
	}
	
	public static WD_Publish.Leaderboard.Values GetLeaderboardCode()
	{
		// Uses leaderboard row 1 as the single leaderboard entry, or null.
		int _index = 1;
		if( !WD_Publish.Leaderboard.map.ContainsKey( _index ) )
		{
			return null;
		}
		
		return WD_Publish.Leaderboard.map[ _index ];
	}
	// 결제 상점 캐쉬 테이블.
	public static WD_Publish.InAppItem.Values GetCashShopCash( int Index )
	{
		if( !WD_Publish.InAppItem.map.ContainsKey( Index ) )
		{
			Debug.LogError( "ERROR - GetCashShopCash() : Index = " + Index.ToString() );
			return null;
		}
		
		return WD_Publish.InAppItem.map[ Index ];
	}
	// 결제 상점 이벤트 상품 테이블.
	public static WD_Publish.EventItem.Values GetEventShopByGroup( int nGroup )
	{				
		// Returns the first event item in list order with this group number.
		for(int i = 0; i< WD_Publish.EventItem.list.Count; ++i )
		{
			WD_Publish.EventItem.Values val = WD_Publish.EventItem.list[i];
			if(val.Group_Number == nGroup )
			{
				return val;
			}
		}
		return null;
	}
	
	public static WD_Publish.EventItem.Values GetEventShopByIndex( int nIndex )
	{	
		WD_Publish.EventItem.Values val = null;
		
		// TryGetValue leaves val null on a miss, so null is returned for an unknown index.
		WD_Publish.EventItem.map.TryGetValue(nIndex, out val);
		
		return val;
	}
	
	public static WD_Publish.EventItem.Values GetEventShopByCategory( WD_Define.PACKAGEITEM_TYPE eCategory )
	{				
		for(int i = 0; i< WD_Publish.EventItem.list.Count; ++i )
		{
			WD_Publish.EventItem.Values val = WD_Publish.EventItem.list[i];
			// Each row's Category is parsed until a match is found, so a row before the match
			// whose text is outside PACKAGEITEM_TYPE throws.
			WD_Define.PACKAGEITEM_TYPE category = (WD_Define.PACKAGEITEM_TYPE)System.Enum.Parse( typeof(WD_Define.PACKAGEITEM_TYPE), val.Category );
			if( category == eCategory )
			{
				return val;
			}
		}
		return null;
	}
	
	public static string GetPackageGuideURL( WD_Define.PACKAGEITEM_TYPE PackageType )
	{	
		string url = string.Empty;
		
		return url;
	}
	
	public static WD_Publish.EventItem.Values GetCashShopEventCash( int Index )
	{
		if( !WD_Publish.EventItem.map.ContainsKey( Index ) )
		{
			Debug.LogWarning( "GetCashShopEventCash null error!!!Index = " + Index.ToString() );
			return null;
		}
		
		return WD_Publish.EventItem.map[ Index ];
	}
	
	public static WD_Publish.EventItem.Values GetBasicSurpriseByPremium( int ShopIndex )
	{
		// Finds the PIT_BASIC_SURPRISE item of the same group as the given shop item, re-reading
		// the given item from the map on each pass. Null if the shop index is unknown or its group
		// has no such item.
		if( !WD_Publish.EventItem.map.ContainsKey( ShopIndex ) )
		{
			Debug.LogWarning( "GetCashShopEventCash null error!!! ShopIndex = " + ShopIndex.ToString() );
			return null;
		}
		
		for( int i = 0; i < WD_Publish.EventItem.list.Count; ++i)
		{
			if( WD_Publish.EventItem.map[ ShopIndex ].Group_Number == WD_Publish.EventItem.list[i].Group_Number && WD_Publish.EventItem.list[i].Category == WD_Define.PACKAGEITEM_TYPE.PIT_BASIC_SURPRISE.ToString() )
			{
				return WD_Publish.EventItem.list[i];
			}
		}
		
		return null;
	}
	public static WD_Publish.EventItem.Values GetCashShopEventCashByType( TownMaster.EVENTCASHITEMTYPE TYPE )
	{
		int index = -1;
		
		if( !WD_Publish.EventItem.map.ContainsKey( index ) )
		{
			return null;
		}
		
		return WD_Publish.EventItem.map[ index ];
	}

	public static WD_Publish.EventItem.Values GetCashShopEventCashByCashCode( string CashCode )
	{
		// The first item with this CashCode is re-read from the map by its ShopIndex, giving null
		// if that index has no map row. With no matching code, index stays -1 and the final lookup
		// uses -1.
		int index = -1;
		for( int i=0;i<WD_Publish.EventItem.list.Count;++i)
		{
			WD_Publish.EventItem.Values v = WD_Publish.EventItem.list[i];
			
			if( v.CashCode == CashCode )
			{
				index = v.ShopIndex;
				
				if( !WD_Publish.EventItem.map.ContainsKey( index ) )
				{
					return null;
				}
				
				return WD_Publish.EventItem.map[ index ];
			}
		}

		if( !WD_Publish.EventItem.map.ContainsKey( index ) )
		{
			return null;
		}
		
		return WD_Publish.EventItem.map[ index ];	
	}
	
	public static WD_Shop.Shield_Shop.Values GetCashShopShield( int AutoIndex )
	{
		// Shield, ticket and gacha shop rows log misses only in development builds.
		if( !WD_Shop.Shield_Shop.map.ContainsKey( AutoIndex ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogError( "ERROR - GetCashShopShield() : Index = " + AutoIndex.ToString() );
			return null;
		}
		
		return WD_Shop.Shield_Shop.map[ AutoIndex ];
	}
	
	public static WD_Shop.Ticket_Shop.Values GetCashShopTicket( int AutoIndex )
	{
		if( !WD_Shop.Ticket_Shop.map.ContainsKey( AutoIndex ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogError( "ERROR - GetCashShopTicket() : Index = " + AutoIndex.ToString() );
			return null;
		}
		
		return WD_Shop.Ticket_Shop.map[ AutoIndex ];
	}
	
	public static WD_Shop.GachaBox_Shop.Values GetGachaBox( int AutoIndex )
	{
		if(WD_Shop.GachaBox_Shop.map.ContainsKey( AutoIndex ) == false)
		{
			if(Debug.isDebugBuild)
				Debug.LogError("ERROR - GetGachaBox() : Index = " + AutoIndex.ToString() );
			return null;
		}
		
		return WD_Shop.GachaBox_Shop.map[AutoIndex];
	}
	
	public static WD_Publish.InAppItem.Values GetCashShopByCode( string szCode )
	{
		// First in-app item whose CashCode compares equal, or null.
		for(int i=0;i<WD_Publish.InAppItem.list.Count;++i)
		{
			WD_Publish.InAppItem.Values	v = WD_Publish.InAppItem.list[i];
			if( v.CashCode.CompareTo( szCode ) == 0 )
			{
				return v;
			}
		}		
		return null;
	}
	
	public static WD_Struct.NpcShop GetNPCShopInfo( int Index )
	{
		// Reads the player's own NPC shop list held by UserDataManager rather than a static table,
		// so the result follows the last user data received.
		for( int i = 0; i < UserDataManager.Instance.MyNpcShopList.elementVector.Count; i++ )
		{
			if( UserDataManager.Instance.MyNpcShopList.elementVector[i].ShopIndex == Index )
			{
				return UserDataManager.Instance.MyNpcShopList.elementVector[i];
			}
		}
		
		return null;
	}
	
	public static WD_NPCShop.NPC_Shop.Values GetNPCShop( int ShopIndex )
	{
		// Static NPC shop row; misses are logged in every build.
		if(WD_NPCShop.NPC_Shop.map.ContainsKey( ShopIndex ) == false )
		{
			Debug.LogError("ERROR - GetNPCShop() : ShopIndex = " + ShopIndex.ToString());
			return null;
		}
		
		return WD_NPCShop.NPC_Shop.map[ShopIndex];
	}
	
	// ----- [Table ADR 2014.05.06] -----
	public static WD_Present.Present.Values GetPresent( short TableIndex )
	{
		// Present rows are keyed by short table index.
		if( !WD_Present.Present.map.ContainsKey( TableIndex ) )
		{
			if( Debug.isDebugBuild == true )
				Debug.LogError("GetPresentation null error!");
			
			return null;
		}
		return WD_Present.Present.map [TableIndex];
	}
	
	// ----- [Table ADR 2014.05.28] -----
	public static WD_UserLevel.UserLevel.Values GetUserLevel( short LevelIndex )
	{
		if( !WD_UserLevel.UserLevel.map.ContainsKey( LevelIndex ) )
		{
			if( Debug.isDebugBuild == true )
				Debug.LogError("GetUserLevel null error! LevelIndex = " + LevelIndex.ToString() );
			
			return null;
		}
		return WD_UserLevel.UserLevel.map[ LevelIndex ];
	}
	public static short GetUserLevelByExp( int NowExp )
	{
		// Bounds are inclusive, so experience equal to a row's UpperLimit still belongs to that
		// level. The first row covering NowExp wins. -1, with a development-build error, means no
		// row covers it.
		foreach( WD_UserLevel.UserLevel.Values _userLevel in WD_UserLevel.UserLevel.list )
		{
			if( _userLevel.LowerLimit <= NowExp && _userLevel.UpperLimit >= NowExp )
			{
				return _userLevel.UserLevel;
			}
		}
		
		if( Debug.isDebugBuild == true )
			Debug.LogError("GetUserLevel null error! NowExp = " + NowExp.ToString() );
		return -1;
	}
	
	// PVP ----------------------------------------------------------------------------------------
	public static float GetMatchGoldValue()
	{
		// 0 when the MTV_PVP_COST row is missing. Otherwise its Value, found by a second scan of
		// the same table.
		if( GetBalanceBattleCalcTable( WD_Define.MATCHING_VALUE_TYPE.MTV_PVP_COST ) == null )
			return 0.0f;
		return GetBalanceBattleCalcTable( WD_Define.MATCHING_VALUE_TYPE.MTV_PVP_COST ).Value;
	}
	
	public static WD_Matching.MatchingValue.Values GetBalanceBattleCalcTable(WD_Define.MATCHING_VALUE_TYPE TYPE) 
	{
		// Reads the WD_Matching MatchingValue row whose Type text equals the enum name; first
		// match or null.
		int nSize = WD_Matching.MatchingValue.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Matching.MatchingValue.list[i].Type == TYPE.ToString())
				return WD_Matching.MatchingValue.list[i];
		}
		
		return null;
	}

	// ----- [Table ADR 2012.09.30] -----
	// ===================== WD_Matching ==========================
	public static int GetPVPMatchingCost( int HallLevel, int MatchCount )
	{
		// 특정대상 건물의 레벨에 따라 PVP매칭 비용을 리턴함. MatchCount는 매칭된 숫자에 따라 변동치가 다름.
		for(int i=0;i<WD_Matching.FindGold.list.Count;++i)
		{
			// Costs are stored per hall level, one entry per match count. A count past the end of
			// the array uses the last entry: with three entries, MatchCount 5 reads index 2. -1
			// when no row has that HallLevel.
			if(WD_Matching.FindGold.list[i].HallLevel == HallLevel)
			{
				if(WD_Matching.FindGold.list[i].FindGolds.Length > MatchCount)
					return WD_Matching.FindGold.list[i].FindGolds[MatchCount];
				else
				{
					MatchCount = WD_Matching.FindGold.list[i].FindGolds.Length-1;
					return WD_Matching.FindGold.list[i].FindGolds[MatchCount];
				}
			}
		}
		return -1;
	}
	
	// ============== 밸런스작업을 위한 상수 함수군들 ============
	public static WD_Balance.BattleResultCalc.Values GetBalanceBattleResultCalcTable(WD_Define.BATTLE_RESULT_CALC_TYPE TYPE)
	{
		// Balance lookups below all compare a text column with the enum member's name and return
		// the first match or null.
		int nSize = WD_Balance.BattleResultCalc.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Balance.BattleResultCalc.list[i].Variable == TYPE.ToString())
				return WD_Balance.BattleResultCalc.list[i];
		}
		
		return null;	
	}
	public static WD_Balance.EtcCalc.Values GetBalanceEtcCalcTable(WD_Define.ETC_CALC_TYPE TYPE)
	{
		int nSize = WD_Balance.EtcCalc.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Balance.EtcCalc.list[i].EctCalcType == TYPE.ToString())
				return WD_Balance.EtcCalc.list[i];
		}
		
		return null;
	}
	
	// 밸런스작업을 위한 캐릭 해체 테이블.
	public static WD_Balance.HeroEtcCalc.Values GetBalanceHeroEtcCalcTable(WD_Define.HERO_DISMANTLE_CALC_TYPE TYPE)
	{
		int nSize = WD_Balance.HeroEtcCalc.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Balance.HeroEtcCalc.list[i].HeroDismantleCalcType == TYPE.ToString())
				return WD_Balance.HeroEtcCalc.list[i];
		}
		
		return null;
	}
	
	//공격 시에 관련하여 획특할수있는 비율들.
	public static WD_Balance.PVPAttackCalc.Values GetBalancePvPAttackCalcTable(int iUserCityHallLevel)
	{
		// PvP attack ratios are matched by exact city hall level.
		int nSize = WD_Balance.PVPAttackCalc.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Balance.PVPAttackCalc.list[i].Cityhalllv == iUserCityHallLevel )
				return WD_Balance.PVPAttackCalc.list[i];
		}
		
		return null;
	}
	
	//약탈관련 수치
	public static int GetBalancePlunderBonus( int iCityHallLevelDiff)
    {
        // Rows give inclusive ranges of city-hall level difference. The first range with
        // BPRangeMin <= diff <= BPRangeMax gives the bonus, and 0 is returned if none does. Null
        // rows are skipped.
        for(int i=0; i<WD_Balance.Plunder.list.Count; ++i)
        {
            WD_Balance.Plunder.Values balance = WD_Balance.Plunder.list[i];
            if( balance != null )
            {
                if( iCityHallLevelDiff >= balance.BPRangeMin &&
                    iCityHallLevelDiff <= balance.BPRangeMax )
                {
                    return balance.PlunderBouns;
                }
            }
        }
            
        return 0;            
    }
	
	//방벽관련 수치
	public static int GetBalanceShieldAttack( int _AttackCount)
    {
        // Exact match on attack count. 0 when that count has no row.
        for(int i=0; i<WD_Balance.ShieldAttack.list.Count; ++i)
        {
            WD_Balance.ShieldAttack.Values balance = WD_Balance.ShieldAttack.list[i];
            if( balance != null )
            {
                if( balance.AttackCount == _AttackCount)
                {
                    return balance.MinusShieldTime;
                }
            }
        }
            
        return 0;            
    }


	public static float GetDestroyGoldDelValue()
	{
		// Requires the BRC_BUILDINGDESTROYREWARD_GOLD row. GetBalanceBattleResultCalcTable returns
		// null otherwise, and reading Value then throws.
		return GetBalanceBattleResultCalcTable( WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_BUILDINGDESTROYREWARD_GOLD ).Value;
	}
	
	public static float GetDestroyManaDelValue()
	{
		// Same requirement for the mana row.
		return GetBalanceBattleResultCalcTable( WD_Define.BATTLE_RESULT_CALC_TYPE.BRC_BUILDINGDESTROYREWARD_MANA ).Value;
	}
	// ----- [Table ADR 2012.11.09] -----
	// ============================ WD_ZenValue ==========================
	public static WD_ZenValue.ZenValue.Values GetZenValue( int ZenIndex )
	{
		// Zen values log misses only in development builds.
		if( !WD_ZenValue.ZenValue.map.ContainsKey( ZenIndex ) )
		{
			if( Debug.isDebugBuild == true )
				Debug.LogWarning("GetZenValue null error!!!  ZenIndex = " + ZenIndex.ToString() );
			return null;
		}
		
		return WD_ZenValue.ZenValue.map[ZenIndex];
	}

	
	public static string GetGuildClassName( short ClassIndex )
	{
		// The ranking row is checked, but its class-name index is read from the ETC message table
		// without a check, so that index must exist.
		if(WD_GuildRanking.GuildRankingInfo.map.ContainsKey(ClassIndex)==false)
		{
			return ClassIndex.ToString();
		}
		return WD_String.ETCMessage.map[WD_GuildRanking.GuildRankingInfo.map[ClassIndex].GuildRangkingClassName_Index].Message;		
	}

	public static WD_GuildClass.GuildClassGP.Values GetGuildClassGP( short ClassIndex )
	{
		if(WD_GuildClass.GuildClassGP.map.ContainsKey(ClassIndex) == false)
		{
			return null;
		}
		
		return WD_GuildClass.GuildClassGP.map[ClassIndex];
	}
	
	// 최대 공격 한계 수치
	public static int GetGuildWarMaxAttackCount()
	{
		// The first row typed ATTACKCOUNT gives the limit, or 0 when there is none.
		for(int i=0; i<WD_GuildBattle.GuildBattleManager.list.Count; ++i)
		{
			if(WD_GuildBattle.GuildBattleManager.list[i].Type == "ATTACKCOUNT")
			{
				return WD_GuildBattle.GuildBattleManager.list[i].Value;
			}
		}
		
		return 0;
	}

	// 스테이지별 정보.
	public static WD_GuildBattle.GuildStage.Values GetGuildWarStageInfo(int StageIndex)
	{
		if(WD_GuildBattle.GuildStage.map.ContainsKey(StageIndex)==false)
		{
			return null;
		}
		
		return WD_GuildBattle.GuildStage.map[StageIndex];
	}

	// 할당된 결과 파괴율을 계산해 보너스 비율 수치를 리턴함.
	public static float GetGuildWarRewardBonusRate(int iStageIndex, float myDestroyRate)
	{
		// Among rows for iStageIndex, the first whose range holds myDestroyRate gives the bonus.
		// The lower bound is inclusive and the upper exclusive, so with ranges 0-50 and 50-100 a
		// rate of 50 falls in the second. 0 when no range matches.
		float fBonusRate = 0f;
		for(int i = 0; i < WD_GuildBattle.Reward.list.Count; ++i)
		{
			WD_GuildBattle.Reward.Values v = WD_GuildBattle.Reward.list[i];
			if( v != null )
			{
				if(v.Stage != iStageIndex)
					continue;
				
				if(myDestroyRate >= v.MinDestroyRate && myDestroyRate < v.MaxDestroyRate)
					fBonusRate = v.BonusRate;
				else
					continue;
				
				break;
			}
		}
		
		return fBonusRate;
	}

	// 스타 랭킹 정보
	public static WD_GuildRanking.GuildRankingInfo.Values GetGuildRankingInfo(short GuildRankingIndex)
	{
		// Matches GuildRankingAutoIndex against each row, not the map key.
		for(int i=0; i< WD_GuildRanking.GuildRankingInfo.list.Count; ++i)
		{
			if(GuildRankingIndex == WD_GuildRanking.GuildRankingInfo.list[i].GuildRankingAutoIndex)
			{
				return WD_GuildRanking.GuildRankingInfo.list[i];
			}
		}
		return null;
	}

	// 스타 랭킹 보상 
	public static int GetGuildRankingReward( int iRankingReward)
	{
		// Mail box index of the first reward row for this reward value, or -1.
		for(int i=0; i < WD_GuildRanking.GuildRankingReward.list.Count; ++i)
		{
			if(iRankingReward == WD_GuildRanking.GuildRankingReward.list[i].GuildRangkingReward)
			{
				return WD_GuildRanking.GuildRankingReward.list[i].MailBoxIndex;	
			}
		}
		
		return -1;
	}

	// 스타 랭킹순서별 보상 
	public static int GetGuildRankingRewardByAutoIndex( short GuildRankAutoIndex )
	{
		for(int i=0; i < WD_GuildRanking.GuildRankingReward.list.Count; ++i)
		{
			if( GuildRankAutoIndex == WD_GuildRanking.GuildRankingReward.list[i].GuildRankingAutoIndex)
			{
				return WD_GuildRanking.GuildRankingReward.list[i].MailBoxIndex;	
			}
		}
		
		return -1;
	}

	// 스타 각 스테이지 파괴함수 
	public static int GetGuildWarStageDestroyPoint( int GuildWarStageNumber )
	{
		// Destroy points of the guild stage whose Index matches, or -1.
		for(int i=0; i< WD_GuildBattle.GuildStage.list.Count; ++i)
		{
			if(GuildWarStageNumber == WD_GuildBattle.GuildStage.list[i].Index)
			{
				return WD_GuildBattle.GuildStage.list[i].DestroyPoint;
			}
		}
		
		return -1;
	}
	
	//매칭이 안된 유저들에게 제공되는 보상
	public static void GetGuildMatchingFailReward(out int iGold,out int iManaStone,out int iSoul,out int iHonorPoint, out int iGP)
	{
		// Every output starts at 0, and each row of a known NOMATCHING_REWARD type overwrites its
		// output. A type with no row therefore gives 0, and a repeated type takes the last row's
		// value.
		iGold = iManaStone = iSoul = iHonorPoint = iGP = 0;
		
		for(int i=0; i < WD_GuildBattle.GuildBattleManager.list.Count; ++i)
		{
			if(WD_GuildBattle.GuildBattleManager.list[i].Type == "NOMATCHING_REWARD_GOLD")
			{
				iGold = WD_GuildBattle.GuildBattleManager.list[i].Value;
			}
			if(WD_GuildBattle.GuildBattleManager.list[i].Type == "NOMATCHING_REWARD_MANASTONE")
			{
				iManaStone = WD_GuildBattle.GuildBattleManager.list[i].Value;
			}
			if(WD_GuildBattle.GuildBattleManager.list[i].Type == "NOMATCHING_REWARD_SOUL")
			{
				iSoul = WD_GuildBattle.GuildBattleManager.list[i].Value;
			}
			if(WD_GuildBattle.GuildBattleManager.list[i].Type == "NOMATCHING_REWARD_HONOR")
			{
				iHonorPoint = WD_GuildBattle.GuildBattleManager.list[i].Value;
			}
			if(WD_GuildBattle.GuildBattleManager.list[i].Type == "NOMATCHING_REWARD_GP")
			{
				iGP = WD_GuildBattle.GuildBattleManager.list[i].Value;
			}
		}
	}
	
	// ----- [Table ADR 2013.07.04] -----
	// ================= WD_Global ===================
	public static string GetGlobalString(string Type)
	{
		// The loop does not stop at a match, so with repeated types the last row wins. A type with
		// no row returns the type text itself. A found StringIndex is read from the ETC message
		// table without a check.
		int StringIndex = -1;
		foreach(WD_Global.GlobalString.Values _value in WD_Global.GlobalString.list)
		{
			if(Type == _value.GlobalStringType)
			{
				StringIndex = _value.StringIndex;
			}
		}
		
		if(StringIndex == -1)
		{
			return Type;
		}
		
		return WD_String.ETCMessage.map[StringIndex].Message;
	}
	
	
	// 상점 레벨 테이블
	// ================ WD_StoreLevel =================
	public static WD_StoreLevel.StoreLevelInfo.Values GetStoreLevel( int StoreLevel )
	{
		// Level 0 means no store level and gives null without logging. Other missing levels are
		// logged in development builds.
		if( StoreLevel == 0 )
		{
			return null;
		}
		
		if( !WD_StoreLevel.StoreLevelInfo.map.ContainsKey( StoreLevel ) )
		{
			if( Debug.isDebugBuild == true )
				Debug.LogError("GetStoreLevel null error! StoreLevel = " + StoreLevel.ToString() );
			return null;
		}
		
		return WD_StoreLevel.StoreLevelInfo.map[ StoreLevel ];
	}
	
	public static WD_StoreLevel.StoreLevelInfo.Values GetMaxStoreLevel()
	{
		// The max row is the one whose StoreLevelAutoIndex equals the row count, which holds when
		// auto indexes run 1..N with no gaps.
		foreach( WD_StoreLevel.StoreLevelInfo.Values _value in WD_StoreLevel.StoreLevelInfo.list )
		{
			if( _value.StoreLevelAutoIndex == WD_StoreLevel.StoreLevelInfo.list.Count )
			{
				return _value;
			}
		}
		
		if( Debug.isDebugBuild == true )
			Debug.LogError("GetMaxStoreLevel null error!!! ");
		return null;
	}
	
	// ----- [Table ADR 2013.08.28] -----
	public static int GetStageFirstClearReward( int iIndex )
	{
		int ret = 0;
	
		return ret;
	}

	public static int GetStageFirstClearRewardMagnification( int iIndex )
	{
		// Stage indexes are tried in the easy, normal and hard tables in that order, and the first
		// table holding the index answers. -1 when none does. Each miss logs a development
		// warning, so a hard stage logs twice.
		int ret = -1;
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			ret = _data.FIRSTREWARD;
			return ret;
		}
			
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );	// for normal stage
		if( _dataNormal != null )
		{
			ret = _dataNormal.FIRSTREWARD;
			return ret;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			ret = _dataHard.FIRSTREWARD;
			return ret;
		}
		
		return ret;
	}
	
	public static int GetStageRewardGold( int iIndex )
	{
		// Same three-table lookup for the gold drop, 0 when no table holds the index.
		int ret = 0;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			ret = _data.Drop_Gold;
			return ret;
		}
		
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );	// for normal stage
		if( _dataNormal != null )
		{
			ret = _dataNormal.Drop_Gold;
			return ret;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			ret = _dataHard.Drop_Gold;
			return ret;
		}
		
		return ret;
	}
	
	public static int GetStageRewardManaStone( int iIndex )
	{
		// Same lookup for the mana stone drop.
		int ret = 0;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			ret = _data.Drop_Manastone;
			return ret;
		}
		
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );	// for normal stage
		if( _dataNormal != null )
		{
			ret = _dataNormal.Drop_Manastone;
			return ret;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			ret = _dataHard.Drop_Manastone;
			return ret;
		}
		
		return ret;
	}

	public static int GetStageRewardSoul( int iIndex )
	{
		// Same lookup for the soul drop.
		int ret = 0;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			ret = _data.Drop_Soul;
			return ret;
		}
		
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );	// for normal stage
		if( _dataNormal != null )
		{
			ret = _dataNormal.Drop_Soul;
			return ret;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			ret = _dataHard.Drop_Soul;
			return ret;
		}
		
		return ret;
	}
	
	public static bool IsThemaClear( int TargetStageLevel, int TargetThemaNumber, int iNowLastStageIndex )
	{
		// Decides whether the player's last stage lies past the end of the target theme. It is
		// true when the stage's StageLevel is higher; or the level is equal and its theme is
		// higher; or level and theme are equal and it is the theme's last stage. Example: target
		// level 1 theme 2 with a last stage of level 1 theme 2 and IsLastStageNumOfThema 1 gives
		// true, while a non-last stage of that theme gives false.
		bool ret = false;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iNowLastStageIndex );
		
		if( _data != null )
		{
			if( _data.StageLevel > TargetStageLevel )
			{
				ret = true;
			}
			else if(_data.StageLevel == TargetStageLevel)
			{
				if( _data.StageThema > TargetThemaNumber )
				{
					ret = true;
				}
				else if( _data.StageThema == TargetThemaNumber)
				{
					if( _data.IsLastStageNumOfThema == 1 )
					{
						ret = true;
					}
					else
					{
						ret = false;
					}
				}
				else
				{
					ret = false;	
				}
			}
			else
			{
				ret = false;
			}
		}
		
		// All three tables are checked without stopping. If an index were in more than one table,
		// the last table holding it (hard over normal over easy) would decide.
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iNowLastStageIndex );
		
		if( _dataNormal != null )
		{
			if( _dataNormal.StageLevel > TargetStageLevel )
			{
				ret = true;
			}
			else if(_dataNormal.StageLevel == TargetStageLevel)
			{
				if( _dataNormal.StageThema > TargetThemaNumber )
				{
					ret = true;
				}
				else if( _dataNormal.StageThema == TargetThemaNumber)
				{
					if( _dataNormal.IsLastStageNumOfThema == 1 )
					{
						ret = true;
					}
					else
					{
						ret = false;
					}
				}
				else
				{
					ret = false;	
				}
			}
			else
			{
				ret = false;
			}
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iNowLastStageIndex );
		
		if( _dataHard != null )
		{
			if( _dataHard.StageLevel > TargetStageLevel )
			{
				ret = true;
			}
			else if(_dataHard.StageLevel == TargetStageLevel)
			{
				if( _dataHard.StageThema > TargetThemaNumber )
				{
					ret = true;
				}
				else if( _dataHard.StageThema == TargetThemaNumber)
				{
					if( _dataHard.IsLastStageNumOfThema == 1 )
					{
						ret = true;
					}
					else
					{
						ret = false;
					}
				}
				else
				{
					ret = false;	
				}
			}
			else
			{
				ret = false;
			}
		}
		
		return ret;
	}

	// ------------------------------------------------------------------------------------------------------------------------ Stage
	// 이지 모드 테이블.
	public static short GetStageLevel( int iIndex )
	{	
		// StageLevel from the first table holding the index, or 0.
		short sLevel = 0;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			sLevel = _data.StageLevel;
			return sLevel;
		}
		
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );
		if( _dataNormal != null )
		{
			sLevel = _dataNormal.StageLevel;
			return sLevel;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			sLevel = _dataHard.StageLevel;
			return sLevel;
		}
		
		return sLevel;
	}
	
	public static short GetStageThema( int iIndex )
	{
		// StageThema from the first table holding the index, or 0.
		short sThema = 0;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			sThema = _data.StageThema;
			return sThema;
		}
		
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );
		if( _dataNormal != null )
		{
			sThema = _dataNormal.StageThema;
			return sThema;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			sThema = _dataHard.StageThema;
			return sThema;
		}
		
		return sThema;
	}
	
	public static short GetStageLast( int iIndex )
	{
		// IsLastStageNumOfThema from the first table holding the index, or 0 when none does.
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			return _data.IsLastStageNumOfThema;
		}
		
		WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );
		if( _dataNormal != null )
		{
			return _dataNormal.IsLastStageNumOfThema;
		}
		
		WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
		if( _dataHard != null )
		{
			return _dataHard.IsLastStageNumOfThema;
		}
		
		return 0;
	}

	// 이지 모드 프리팹 이름.
	public static string GetStageTerrainNameByXML( string szXMLName )
	{	
		// Searches easy, then normal, then hard rows for the XML name and returns the first prefab
		// name. Empty when no stage uses that XML.
		for( int i = 0;i < WD_Stage.Stage_Easy.list.Count; ++i )
		{
			if( WD_Stage.Stage_Easy.list[i].Xml_Name.CompareTo( szXMLName ) == 0 )
			{
				return WD_Stage.Stage_Easy.list[i].Prefab_Name;
			}
		}
		for( int i = 0;i < WD_Stage.Stage_Normal.list.Count; ++i )
		{
			if( WD_Stage.Stage_Normal.list[i].Xml_Name.CompareTo( szXMLName ) == 0 )
			{
				return WD_Stage.Stage_Normal.list[i].Prefab_Name;
			}
		}
		for( int i = 0;i < WD_Stage.Stage_Hard.list.Count; ++i )
		{
			if( WD_Stage.Stage_Hard.list[i].Xml_Name.CompareTo( szXMLName ) == 0 )
			{
				return WD_Stage.Stage_Hard.list[i].Prefab_Name;
			}
		}
		
		return string.Empty;
	}

	// 이지 모드 트리거 파일.
	public static string GetStageTriggerFileByXML( string szXMLName )
	{
		// Same search, returning the trigger XML file name.
		for( int i = 0;i < WD_Stage.Stage_Easy.list.Count; ++i )
		{
			if( WD_Stage.Stage_Easy.list[i].Xml_Name.CompareTo( szXMLName ) == 0 )
			{
				return WD_Stage.Stage_Easy.list[i].TriggerXml_Name;
			}
		}
		for( int i = 0;i < WD_Stage.Stage_Normal.list.Count; ++i )
		{
			if( WD_Stage.Stage_Normal.list[i].Xml_Name.CompareTo( szXMLName ) == 0 )
			{
				return WD_Stage.Stage_Normal.list[i].TriggerXml_Name;
			}
		}
		for( int i = 0;i < WD_Stage.Stage_Hard.list.Count; ++i )
		{
			if( WD_Stage.Stage_Hard.list[i].Xml_Name.CompareTo( szXMLName ) == 0 )
			{
				return WD_Stage.Stage_Hard.list[i].TriggerXml_Name;
			}
		}
		
		return string.Empty;
	}

	// 이지 모드 스테이지 이름.
	public static string GetStageName( int iStageIndex )
	{	
		// Formats the stage as "theme-number", a space and a difficulty label from the ETC table.
		// Example: theme 3 stage 5 on normal gives "3-5 " followed by the normal label. Empty when
		// no table holds the index.
		string szName = string.Empty;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iStageIndex );
		if( _data != null )
		{
			szName = _data.StageThema.ToString();
			szName += "-" + _data.StageNumber.ToString();
			szName += " " + GetETCString( 350002164, eRegionCode.NONE );
			
			return szName;
		}
		WD_Stage.Stage_Normal.Values _data2 = GetNormalStage( iStageIndex );
		if( _data2 != null )
		{
			szName = _data2.StageThema.ToString();
			szName += "-" + _data2.StageNumber.ToString();
			szName += " " + GetETCString( 350002165, eRegionCode.NONE );
			
			return szName;
		}
		WD_Stage.Stage_Hard.Values _data3 = GetHardStage( iStageIndex );
		if( _data3 != null )
		{
			szName = _data3.StageThema.ToString();
			szName += "-" + _data3.StageNumber.ToString();
			szName += " " + GetETCString( 350002166, eRegionCode.NONE );

			return szName;
		}

		return szName;
	}

	// 이지모드 기본 정보.
	public static void GetStageBase( int iIndex, out short sStageTheme, out short sStageNumber, out string szPrefabName, out string szXMLName, out string szTriggerXMLName )
	{
		// Fills every output from the first table holding the index. With no match the numbers are
		// 0 and the names empty.
		short sThema = 0, sNum = 0;
		string sPrefab = string.Empty, sXML = string.Empty, sTrigger = string.Empty;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			sThema = _data.StageThema;
			sNum = _data.StageNumber;
			sPrefab = _data.Prefab_Name;
			sXML = _data.Xml_Name;
			sTrigger = _data.TriggerXml_Name;
			
		}
		else
		{
			WD_Stage.Stage_Normal.Values _dataNormal = GetNormalStage( iIndex );
			if( _dataNormal != null )
			{
				sThema = _dataNormal.StageThema;
				sNum = _dataNormal.StageNumber;
				sPrefab = _dataNormal.Prefab_Name;
				sXML = _dataNormal.Xml_Name;
				sTrigger = _dataNormal.TriggerXml_Name;	
			}
			else
			{
				WD_Stage.Stage_Hard.Values _dataHard = GetHardStage( iIndex );
				if( _dataHard != null )
				{
					sThema = _dataHard.StageThema;
					sNum = _dataHard.StageNumber;
					sPrefab = _dataHard.Prefab_Name;
					sXML = _dataHard.Xml_Name;
					sTrigger = _dataHard.TriggerXml_Name;
				}
				else
				{
					sThema = 0;
					sNum = 0;
				}
			}
		}
		
		sStageTheme = sThema;
		sStageNumber = sNum;
		szPrefabName = sPrefab;
		szXMLName = sXML;
		szTriggerXMLName = sTrigger;
	}

	// 이지모드 정보.
	public static WD_Stage.Stage_Easy.Values GetEasyStage( int iIndex )
	{
		if( !WD_Stage.Stage_Easy.map.ContainsKey( iIndex ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "ERROR - getStageInfo() : " + iIndex.ToString());
			return null;
		}

		return WD_Stage.Stage_Easy.map[ iIndex ];
	}
	
	public static WD_Stage.Stage_Easy.Values GetEasyStageByNumber( short sThema, short sNumber )
	{
		// List.Find returns null when no row has that theme and number.
		return WD_Stage.Stage_Easy.list.Find( x => x.StageThema == sThema && x.StageNumber == sNumber );
	}
	
	// 다음 스테이지
	public static WD_Stage.Stage_Easy.Values GetNextEasyStage( int iIndex, short sMaxTheme )
	{
		// Works out the stage after iIndex within the easy table.
		short sRetThema = 0, sRetNum = 0;
		
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		// An unknown index starts from theme 1 stage 1, which must exist or the reads below throw.
		// That start stage is itself the result unless it is the last stage of its theme.
		if( _data == null )
		{
			_data = GetEasyStageByNumber( 1, 1 );
			sRetThema = _data.StageThema;
			sRetNum = _data.StageNumber;	
		}
		else
		{
			sRetThema = _data.StageThema;
			// Normally the next stage is the same theme with number + 1.
			sRetNum = (short)(_data.StageNumber + 1);
		}
		
		// After the last stage of a theme, play moves to stage 1 of the next theme. If that theme
		// is above sMaxTheme, the current stage is returned again, e.g. theme 2 stage 5 as last
		// with sMaxTheme 2 yields 2-5. The final lookup gives null when the computed pair has no
		// row.
		if( _data.IsLastStageNumOfThema != 0 )
		{
			sRetThema = (short)(_data.StageThema + 1);
			sRetNum = 1;
			
			if( sRetThema > sMaxTheme )
			{
				sRetThema = _data.StageThema;
				sRetNum = _data.StageNumber;
			}
		}
		
		return GetEasyStageByNumber( sRetThema, sRetNum );	
	}
	
	// 노멀모드 테이블.
	// 노멀모드 정보.
	public static WD_Stage.Stage_Normal.Values GetNormalStage( int iIndex )
	{
		if( !WD_Stage.Stage_Normal.map.ContainsKey( iIndex ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "ERROR - getStageInfo() : " + iIndex.ToString());
			return null;
		}

		return WD_Stage.Stage_Normal.map[ iIndex ];
	}
	
	public static WD_Stage.Stage_Normal.Values GetNormalStageByNumber( short sThema, int iNumber )
	{
		return WD_Stage.Stage_Normal.list.Find( x => x.StageThema == sThema && x.StageNumber == iNumber );
	}
	
	// 다음 스테이지
	public static WD_Stage.Stage_Normal.Values GetNextNormalStage( int iIndex, short sMaxTheme )
	{
		// Normal-mode copy of GetNextEasyStage with the same start, step and cap rules.
		short sRetThema = 0, sRetNum = 0;
		
		WD_Stage.Stage_Normal.Values _data = GetNormalStage( iIndex );
		if( _data == null )
		{
			_data = GetNormalStageByNumber( 1, 1 );
			sRetThema = _data.StageThema;
			sRetNum = _data.StageNumber;	
		}
		else
		{
			sRetThema = _data.StageThema;
			sRetNum = (short)(_data.StageNumber + 1);
		}
		
		if( _data.IsLastStageNumOfThema != 0 )
		{
			sRetThema = (short)(_data.StageThema + 1);
			sRetNum = 1;
			
			if( sRetThema > sMaxTheme )
			{
				sRetThema = _data.StageThema;
				sRetNum = _data.StageNumber;
			}
		}
		
		return GetNormalStageByNumber( sRetThema, sRetNum );	
	}
	
	// 하드모드 테이블.
	// 하드모드 정보.
	public static WD_Stage.Stage_Hard.Values GetHardStage( int iIndex )
	{
		if( !WD_Stage.Stage_Hard.map.ContainsKey( iIndex ) )
		{
			if( Debug.isDebugBuild )
				Debug.LogWarning( "ERROR - getStageInfo() : " + iIndex.ToString());
			return null;
		}

		return WD_Stage.Stage_Hard.map[ iIndex ];
	}
	
	public static WD_Stage.Stage_Hard.Values GetHardStageByNumber( short sThema, int iNumber )
	{
		return WD_Stage.Stage_Hard.list.Find( x => x.StageThema == sThema && x.StageNumber == iNumber );
	}
	
	// 다음 스테이지
	public static WD_Stage.Stage_Hard.Values GetNextHardStage( int iIndex, short sMaxTheme )
	{
		// Hard-mode copy of GetNextEasyStage with the same start, step and cap rules.
		short sRetThema = 0, sRetNum = 0;
		
		WD_Stage.Stage_Hard.Values _data = GetHardStage( iIndex );
		if( _data == null )
		{
			_data = GetHardStageByNumber( 1, 1 );
			sRetThema = _data.StageThema;
			sRetNum = _data.StageNumber;	
		}
		else
		{
			sRetThema = _data.StageThema;
			sRetNum = (short)(_data.StageNumber + 1);
		}
		
		if( _data.IsLastStageNumOfThema != 0 )
		{
			sRetThema = (short)(_data.StageThema + 1);
			sRetNum = 1;
			
			if( sRetThema > sMaxTheme )
			{
				sRetThema = _data.StageThema;
				sRetNum = _data.StageNumber;
			}
		}
		
		return GetHardStageByNumber( sRetThema, sRetNum );	
	}
	// ----- [Table ADR 2013.11.20] -----
	// ============================== WD_DefenceStage ===================================
	public static WD_DefenceStage.Base.Values GetDefenceStage( int iIndex )
	{
		// Same null-on-miss lookup as GetDefencestage.
		if( !WD_DefenceStage.Base.map.ContainsKey( iIndex ) )
			return null;
		
		return WD_DefenceStage.Base.map[ iIndex ];
	}
	
	// ----- [Table ADR 2012.09.30] -----
	// ===================== WD_Global ==========================
	public static WD_Global.GlobalBase.Values GetGlobalBaseByType( WD_Define.GLOBALVALUE_TYPE Type )
	{
		// Compares the enum member name with the GlobalType text. A miss logs an error in
		// development builds and returns null, which callers such as GetExchangeCrystalAmount then
		// dereference.
		int nSize = WD_Global.GlobalBase.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Global.GlobalBase.list[i].GlobalType == Type.ToString())
				return WD_Global.GlobalBase.list[i];
		}
		
		if( Debug.isDebugBuild )
			Debug.LogError("GlobalType : " + Type.ToString() );
		
		return null;
	}
	//--------------------- 글로벌 커뮤니티 값  ------------------
	public static WD_Global.GlobalCommunity.Values GetGlobalCommunityByType( WD_Define.COMMUNITY_VALUE_TYPE Type)
	{
		// Same name match over the community globals.
		int nSize = WD_Global.GlobalCommunity.list.Count;
		
		for(int i=0;i<nSize;++i)
		{
			if(WD_Global.GlobalCommunity.list[i].GlobalType == Type.ToString())
				return WD_Global.GlobalCommunity.list[i];
		}
		
		if( Debug.isDebugBuild )
			Debug.LogError("GlobalType : " + Type.ToString() );
		
		return null;
	}
	//------------------- 퀘스트 인덱스로 연결 Type 을 구한다. ---------------------
	public static TownMaster.TOWN_LINK GetQuestLinkTypeByQuestIndex( int QuestIndex )
	{
		// LT_CUSTOM is the fallback when the quest has no script, no material guide (index 0 or
		// below) or an unknown guide. Otherwise the guide's LinkType text is parsed by name and
		// throws if it is not a TOWN_LINK member.
		string szType = string.Empty;
		WD_Quest.QuestScript.Values _script = GetQuestScript( QuestIndex );
		if( _script == null )
		{
			return TownMaster.TOWN_LINK.LT_CUSTOM;
		}
		
		if( 0 >= _script.MaterialGuideIndexs )
		{
			return TownMaster.TOWN_LINK.LT_CUSTOM;
		}
		
		WD_MaterialGuide.MaterialGuideBase.Values _guide = GetMaterialGuideBase( _script.MaterialGuideIndexs );
		if( _guide == null )
		{
			return TownMaster.TOWN_LINK.LT_CUSTOM;
		}
		
		szType = _guide.LinkType;
		
		return (TownMaster.TOWN_LINK)System.Enum.Parse( typeof( TownMaster.TOWN_LINK ), szType );
		
	}
	
	public static string GetQuestLeaderBoardCode( int iQstID ) 
	{
		// Failures log an error and return the text "-1". Success returns the AOS_Code of the
		// achievement row linked by the quest's LeaderBoardID.
		if( !WD_Quest.QuestBase.map.ContainsKey(iQstID) )
		{
			Debug.LogError( "Key is not vaild! = " + iQstID );
			return "-1";
		}
		
		int _code = WD_Quest.QuestBase.map[iQstID].LeaderBoardID;
		
		if( !WD_Publish.Achievements.map.ContainsKey(_code) )
		{
			Debug.LogError( "Code is not vaild! = " + iQstID );
			return "-1";
		}
		
		return WD_Publish.Achievements.map[_code].AOS_Code;
	}
	
	public static bool IsPlayableQuest( int iQstID )
	{
		// Only checks that the quest exists in QuestBase, logging when it does not.
		if( !WD_Quest.QuestBase.map.ContainsKey(iQstID) )
		{
			Debug.LogError( "Key is not vaild! = " + iQstID );
			return false;
		}
		
		return true;
	}

	// 툴팁 테이블 
	public static string GetToolTipString( int iIdx, eRegionCode eCode = eRegionCode.NONE )
	{
		// A NONE code is replaced by the current region, but the lookup below does not use eCode;
		// the language comes from which string file was loaded. A missing index returns the index
		// as text, as in the string getters that follow.
		if( eCode == eRegionCode.NONE )
			eCode = GlobalData.Instance.mRegionCode;
		
		if(WD_String.TooltipMessage.map.ContainsKey( iIdx )==false)
		{
			return iIdx.ToString();
		}
		
		return WD_String.TooltipMessage.map[ iIdx ].Message;
	}
	//------------------------------------------------------------------------------- Login String
	// 로그인 문자열 테이블          58개.
	public static string GetLoginString( int iIdx, eRegionCode eCode = eRegionCode.NONE )
	{
		if( eCode == eRegionCode.NONE )
			eCode = GlobalData.Instance.mRegionCode;
		// Login strings come from their own table, loaded early by LoadLoginStringTable.
		if(WD_LoginString.Base.map.ContainsKey( iIdx )==false)
		{
			return iIdx.ToString();
		}
		return WD_LoginString.Base.map[ iIdx ].Name;
	}
	//------------------------------------------------------------------------------- ETC String
	// ETC 문자열 테이블             39개.
	public static string GetETCString( int iIdx, eRegionCode eCode = eRegionCode.NONE )
	{
		if( eCode == eRegionCode.NONE )
			eCode = GlobalData.Instance.mRegionCode;
		// The ETC table is the general message store that most labels in this class go through.
		if(WD_String.ETCMessage.map.ContainsKey( iIdx ) ==false)
		{
			return iIdx.ToString();
		}
		return WD_String.ETCMessage.map[ iIdx ].Message;
	}
	//------------------------------------------------------------------------------- Option String
	// Option 문구 테이블          27개.
	public static string GetOptionMessageString( int iIdx, eRegionCode eCode = eRegionCode.NONE )
	{
		if( eCode == eRegionCode.NONE )
			eCode = GlobalData.Instance.mRegionCode;
		if( WD_String.OptionMessage.map.ContainsKey( iIdx ) == false)
		{
			return iIdx.ToString();
		}
		return WD_String.OptionMessage.map[ iIdx ].Message;
	}

	public static string GetURLString( int iIdx, eRegionCode eCode = eRegionCode.NONE )
	{
		if( eCode == eRegionCode.NONE )
			eCode = GlobalData.Instance.mRegionCode;
		if( WD_String.URLString.map.ContainsKey( iIdx ) == false)
		{
			return iIdx.ToString();
		}
		return WD_String.URLString.map[ iIdx ].URL;
	}
	
	public static string GetTutorialString( int iIdx, eRegionCode eCode = eRegionCode.NONE )
	{
		if( eCode == eRegionCode.NONE )
			eCode = GlobalData.Instance.mRegionCode;
		if( WD_String.TutorialString.map.ContainsKey( iIdx ) == false)
		{
			return iIdx.ToString();
		}
		return WD_String.TutorialString.map[ iIdx ].TutorialString;		
	}
	//------------------------------------------------------------------------------- Globalization
	// 언어 패키지 설정 테이블.
	public static WD_Globalization.LanguagePackBase.Values GetLanguagePackInfoFromIndex(int iIdx)
	{
		// Falls back to the first language pack row when no row matches, so an empty table throws
		// ArgumentOutOfRangeException.
		for( int i = 0; i < WD_Globalization.LanguagePackBase.list.Count; ++i )
		{
			if(WD_Globalization.LanguagePackBase.list[i].LanguagePackBase == iIdx )
				return WD_Globalization.LanguagePackBase.list[i];	
		}
		
		return WD_Globalization.LanguagePackBase.list[0];
	}
	
	// 사운드 패키지 설정 테이블.
	public static WD_Globalization.SoundPackBase.Values GetSoundPackInfoFromIndex(int iIdx)
	{
		// Same first-row fallback for sound packs.
		for( int i = 0; i < WD_Globalization.SoundPackBase.list.Count; ++i )
		{
			if(WD_Globalization.SoundPackBase.list[i].SoundPackIndex == iIdx )
				return WD_Globalization.SoundPackBase.list[i];	
		}
		
		return WD_Globalization.SoundPackBase.list[0];
	}
	
	public static WD_BGM.BGMBase.Values GetBGMPath(int iIdx)
	{
		if(WD_BGM.BGMBase.map.ContainsKey(iIdx) == false)
			return null;
		else
			return WD_BGM.BGMBase.map[iIdx];
	}
	
	public static int GetBGMType(string strBGM)
	{
		// Returns the 1-based position of the first row with this path, 0 when there is none. The
		// result is a list position, not the row key.
		for(int i = 0; i < WD_BGM.BGMBase.list.Count; ++i)
		{
			if(WD_BGM.BGMBase.list[i].Path == strBGM)
				return i + 1;
		}
		return 0;
	}
	
	public static WD_Publish.Facebook.Values GetSnsLinkFacebook(int iIdx)
	{
		if( !WD_Publish.Facebook.map.ContainsKey( iIdx ) )
		{
			Debug.LogError( "GetSnsLinkFacebook can't find array index : "+iIdx);
			return null;
		}
		
		return WD_Publish.Facebook.map[ iIdx ];
	}

	// -- 약탈 추가 탭의 약탈 계산식 사용 관련 정보 2013.10.31 //
	public static WD_Plunder.Hall.Values GetPlunderInfoFromEnemyCityHallLevel(int iEnemyCityHallLevel)
	{
		// Plunder row for the enemy's exact city hall level, or null.
		for(int i = 0; i < WD_Plunder.Hall.list.Count; ++i)
		{
			if(WD_Plunder.Hall.list[i].Hall_Level == iEnemyCityHallLevel)
				  return WD_Plunder.Hall.list[i];
		}
		
		return null;
	}
	
	// 해머허트의 Builder 정보 가져오기
	public static WD_Builder.Builder.Values GetBuilderByType(string Type)
	{
		// Builder rows can be found by their BuilderType text or by Index, first match or null.
		for(int i=0; i<WD_Builder.Builder.list.Count; ++i)
		{
			if( WD_Builder.Builder.list[i].BuilderType == Type )
				return WD_Builder.Builder.list[i];
		}
		
		return null;
	}
	public static WD_Builder.Builder.Values GetBuilderByIndex(int BuilderIndex)
	{
		for(int i=0; i<WD_Builder.Builder.list.Count; ++i)
		{
			if( WD_Builder.Builder.list[i].Index == BuilderIndex )
				return WD_Builder.Builder.list[i];
		}
		
		return null;
	}
	
	//---------------- ERROR CODE --------------------
	//테이블 형식의 ERROR_MSG를 프로토콜별로 구분해서 GET할 수 있는 함수.
	public static string GetErrorMessage(string ProtocolType, string MsgType)
	{
		// Looks the message key up in the error table of the named protocol; four protocols are
		// handled here. Anything unmatched logs in development builds and returns the fixed text
		// "Not Define Error Message".
		switch(ProtocolType)
		{
		case "WD_ProtocolAuth":
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolAuth.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolAuth.Values rkValue = WD_ErrorMessage.WD_ProtocolAuth.list[i];
				if(rkValue.Protocol == MsgType)
				{
					return rkValue.Message;
				}
			}
			break;
		case "WD_ProtocolTown":
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolTown.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolTown.Values rkValue = WD_ErrorMessage.WD_ProtocolTown.list[i];
				if(rkValue.Protocol == MsgType)
				{
					return rkValue.Message;
				}
			}
			break;
		case "WD_ProtocolBattle":
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolBattle.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolBattle.Values rkValue = WD_ErrorMessage.WD_ProtocolBattle.list[i];
				if(rkValue.Protocol == MsgType)
				{
					return rkValue.Message;
				}
			}	
			break;
		case "WD_ProtocolHero":
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolHero.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolHero.Values rkValue = WD_ErrorMessage.WD_ProtocolHero.list[i];
				if(rkValue.Protocol == MsgType)
				{
					return rkValue.Message;
				}
			}				
			break;
		}
		
		if( Debug.isDebugBuild )
			Debug.LogWarning(" not Find!!! MsgType = " + MsgType );
		
		return "Not Define Error Message";
	}
	
	public static string GetErrorMessage(int ErrorCode, string ProtocolType, eRegionCode NationCode)
	{
		// Turns a numeric error code into the member name of that protocol's result enum, then
		// looks the name up in the protocol's error table. Enum.GetName returns null for a code
		// with no member, which matches no row.
		string Msg = string.Empty;
		
		switch(ProtocolType)
		{
		case "WD_ProtocolAuth":
			Msg = System.Enum.GetName(typeof(WD_ProtocolAuth.eNetResultLogin),ErrorCode);
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolAuth.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolAuth.Values rkValue = WD_ErrorMessage.WD_ProtocolAuth.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}
			break;
		case "WD_ProtocolTown":
			Msg = System.Enum.GetName(typeof(WD_ProtocolTown.eNetResultGame),ErrorCode);
			// This one code returns its own name instead of a table message.
			if(Msg=="eFailure_Temp_AbnormalData")
				return "eFailure_Temp_AbnormalData";
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolTown.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolTown.Values rkValue = WD_ErrorMessage.WD_ProtocolTown.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}
			break;
		case "WD_ProtocolBattle":
			Msg = System.Enum.GetName(typeof(WD_ProtocolBattle.eNetResultBattle),ErrorCode);
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolBattle.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolBattle.Values rkValue = WD_ErrorMessage.WD_ProtocolBattle.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}	
			break;
		case "WD_ProtocolHero":
			Msg = System.Enum.GetName(typeof(WD_ProtocolHero.eNetResultHero),ErrorCode);
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolHero.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolHero.Values rkValue = WD_ErrorMessage.WD_ProtocolHero.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}				
			break;
		case "WD_ProtocolCommunity":
			Msg = System.Enum.GetName(typeof(WD_ProtocolCommunity.eNetResultCommunity),ErrorCode);
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolCommunity.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolCommunity.Values rkValue = WD_ErrorMessage.WD_ProtocolCommunity.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}
			break;
		case "WD_ProtocolGuild":
			Msg = System.Enum.GetName(typeof(WD_ProtocolGuild.eNetResultGuild),ErrorCode);
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolGuild.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolGuild.Values rkValue = WD_ErrorMessage.WD_ProtocolGuild.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}
		break;
		case "WD_ProtocolShop":
			Msg = System.Enum.GetName(typeof(WD_ProtocolShop.eNetResultShop),ErrorCode);
			for(int i=0;i<WD_ErrorMessage.WD_ProtocolShop.list.Count;++i)
			{
				WD_ErrorMessage.WD_ProtocolShop.Values rkValue = WD_ErrorMessage.WD_ProtocolShop.list[i];
				if(rkValue.Protocol == Msg)
				{
					return rkValue.Message;
				}
			}
			break;
		// Chat errors have no table here and fall through to the generic text.
		case "WD_ProtocolChat":
			break;
		}
		// The fallback text names the protocol, code and language so an unmapped error can still
		// be told apart, e.g. "Not Define Error : Protocol[WD_ProtocolShop] Code[7] Lang[ENG]".
		return "Not Define Error : Protocol[" + ProtocolType + "] Code[" + ErrorCode.ToString()+"] Lang["+NationCode.ToString()+"]";
	}
	
	

	// ----- [Table ADR 2013.02.04] -----
	// 로드된 어셈블리 이름을 출력.
	private static void AssemblyCheck()
	{
		// Debug helper that logs every assembly loaded in the current domain, then the executing
		// assembly's name.
		System.AppDomain __cd = System.AppDomain.CurrentDomain;
		Assembly[] _assemblies = __cd.GetAssemblies();
		foreach( Assembly cd in _assemblies )
		{
			Debug.Log( cd.ToString() );
		}
		
		Assembly _ass = System.Reflection.Assembly.GetExecutingAssembly ();
		Debug.Log(_ass.GetName().Name);
	}
	// ----- [Table ADR 2013.02.04] -----
	// 테이블 로드 
	// PreLoad
	public static void LoadTable()
	{
		// Loads everything once. Later calls return at once because isLoaded stays true.
		if ( isLoaded == true )
			return;

		LoadAllTables();

        isLoaded = true;
	}
	
	// Load
	public static void LoadLoginStringTable()
	{
		// Loads only the login strings and login BGM.
		if ( isLoadedLoginStringTable == false )
		{
			// Login Language Table.
			_LoadTable( new WD_LoginString.Loader() );
			// Login BGM Table
			_LoadTable( new WD_BGM.Loader() );
		}

		isLoadedLoginStringTable = true;
	}
	
    public static WD_Publish.Languages.Values GetLanguageInfo( eRegionCode eCode )
    {
        // Matches the region enum name against LanguageCode. Null rows are skipped, and null means
        // no language row for that region.
        for (int i = 0; i < WD_Publish.Languages.list.Count; ++i )
        {
            WD_Publish.Languages.Values value = WD_Publish.Languages.list[i];
            if( value == null )
                continue;
            if( value.LanguageCode.CompareTo( eCode.ToString() ) == 0 )
            {
                return value;
            }
        }

        return null;
    }
    /// <summary>
    /// 문자열 테이블 로드
    /// </summary>
    /// <param name='bForceReload'>캐쉬 데어터를 읽지 않고 테이블 파일을 강제 로드함.</param>
	public static void LoadStringTable( bool bForceReload = false )
	{
		// Loads the global strings and error messages, which are per-language files, unless they
		// are already loaded and no reload is forced.
		if ( bForceReload == true || isLoadedStringTable == false )
		{
			// GlobalString.
			_LoadTable( new WD_String.Loader() );
			//ErrorMessage.
			_LoadTable( new WD_ErrorMessage.Loader() );
		}

		isLoadedStringTable = true;
	}
	
	// 퀘스트 테이블 로드
	public static void LoadBaseTable()
	{
		// Loads the quest, global, balance and loading-image tables once.
		if ( isLoadedQuestString == false )
		{
			// QuestList.
			_LoadTable( new WD_Quest.Loader() );
			// Global.
			_LoadTable( new WD_Global.Loader() );
			// Balance.
			_LoadTable( new WD_Balance.Loader() );
			// LoadingImage
			_LoadTable( new WD_LoadingImage.Loader() );
		}
		
		isLoadedQuestString = true;
	}
	
	/// <summary>
    /// 문자열 이외의 테이블 파일 로드.
    /// </summary>
	public static void LoadAllTables( )
	{
		// Strings load first, then the quest, global, balance and loading-image tables, then the
		// remaining tables. Each _LoadTable call fills one loader's tables.
		LoadStringTable(); // Globalstring(60), ErrorMsg(233)
		LoadBaseTable(); //QuestScript(126), Global(461), BattleCalc(29), Balance(64)
		
		// BattleCalc.
		_LoadTable( new WD_BattleCalc.Loader() );
		// Emoticon
		_LoadTable( new WD_Emoticon.Loader() );
		// Buff.
		_LoadTable( new WD_Buff.Loader() );
		// Building.
		_LoadTable( new WD_Building.Loader() );	
		// Stage Clear Reward.
		_LoadTable( new WD_StageReward.Loader() );
		// Gem.
		_LoadTable( new WD_Gem.Loader() );
		// GemCombination.
		_LoadTable( new WD_GemCombination.Loader() );
		// GuildClass
		_LoadTable( new WD_GuildClass.Loader() );
		// GuildEmblem
		_LoadTable( new WD_GuildEmblem.Loader() );							
		// GuildRanking
		_LoadTable( new WD_GuildRanking.Loader() );
		// GuildRankingReward
		_LoadTable( new WD_GuildRankingReward.Loader() );
		// GuildBattle
		_LoadTable( new WD_GuildBattle.Loader() );
		// Hero
		_LoadTable( new WD_Hero.Loader() );
		// HeroCombination
		_LoadTable( new WD_HeroCombination.Loader() );
		// HeroDismantle
		_LoadTable( new WD_HeroDismantle.Loader() );
		// HeroEffect
		_LoadTable( new WD_HeroEffect.Loader() );
		// HeroLevel
		_LoadTable( new WD_HeroLevel.Loader() );
		// Item
		_LoadTable( new WD_Item.Loader() );
		// Present
		_LoadTable( new WD_Present.Loader() );
		// RollBook
		_LoadTable( new WD_RollBook.Loader() );		
		// Shop
		_LoadTable( new WD_Shop.Loader() );
		// Skill
		_LoadTable( new WD_Skill.Loader() );
		// Soldier
		_LoadTable( new WD_Soldier.Loader() );
		// Stage
		_LoadTable( new WD_Stage.Loader() );
		// StoreLevel
		_LoadTable( new WD_StoreLevel.Loader() );
		// Terrain
		_LoadTable( new WD_Terrain.Loader() );
		// UserDefault
		_LoadTable( new WD_UserDefault.Loader() );
		// UserLevel
		_LoadTable( new WD_UserLevel.Loader() );
		
		// TutorialString
		_LoadTable( new WD_TutorialString.Loader() );
		// Tutorial
		_LoadTable( new WD_Tutorial.Loader() );
		// ContentsLock
		_LoadTable( new WD_ContentsLock.Loader () );
		
		// isLoadedStringTable is already true from the first call, so this call loads nothing
		// unless the flag was cleared in between.
		LoadStringTable();
		
		// Globalization
		_LoadTable( new WD_Globalization.Loader() );
		// ===================== 2013.01.17
		// WD_HeroFriend
		_LoadTable( new WD_HeroFriend.Loader() );
		// WD_MaterialGuide
		_LoadTable( new WD_MaterialGuide.Loader() );
		// WD_InBox
		_LoadTable( new WD_InBox.Loader() );
		// WD_SingleRanking
		_LoadTable( new WD_SingleRanking.Loader() );
		
		// =============== ADD 2013.09.09 PackageItem Table	
		_LoadTable( new WD_EventItem.Loader() );		
		
		// ================ ADD 2013.09.11
		_LoadTable( new WD_DebugString.Loader() );
		
		// ================ ADD 2013.11.20
		_LoadTable( new WD_DefenceStage.Loader() );
		
		// ================ ADD 2013.12.04
		_LoadTable( new WD_Script.Loader() );
		_LoadTable( new WD_NPC.Loader() );
		_LoadTable( new WD_TutorialStory.Loader() );
		
		// ================ ADD 2014.01.20
		_LoadTable( new WD_CityHallLevel.Loader() );
		
		// ================ ADD 2014.02.05
		_LoadTable( new WD_EnvObject.Loader() );
		
		// ================ ADD 2014.01.21
		_LoadTable( new	WD_MailBox.Loader() );
		
		// ================ ADD 2014.03.24
		_LoadTable( new WD_Minigame.Loader() );
		
		// ================ ADD 2014.03.28
		_LoadTable( new WD_Matching.Loader() );
		
		// ================ ADD 2014.06.14
		_LoadTable( new WD_MonthPackage.Loader() );
		
		// ================ ADD 2014.07.18
		_LoadTable( new WD_NPCShop.Loader() );
		
		// ================ ADD 2014.07.18
		_LoadTable( new WD_Publish.Loader() );
		
		// ================ ADD 2014.06.16
		_LoadTable( new WD_Plunder.Loader() );

		// ================ ADD 2014.06.20
		_LoadTable( new WD_Stamina.Loader() );
		
		// ================ ADD 2014.07.08
		_LoadTable( new WD_HonorShop.Loader() );
		
		//------20141014 해머허트 미니게임 Builder 테이블을 추가함.
		_LoadTable( new WD_Builder.Loader() );
	}
	
    /// <summary>
    /// 언어 Type에 따른 테이블 파일 이름을 만든다.
    /// </summary>
	private static string CheckMakeStringFile( string szFileName )
    {
        //NationCode -> RegionCode의 변경에 의해 해당 함수를 수정
        eRegionCode NationCode = GlobalData.Instance.mRegionCode;

        // A region of 0 or MAX falls back to ENG.
        if ((int)GlobalData.Instance.mRegionCode == 0 || GlobalData.Instance.mRegionCode == eRegionCode.MAX)
        {
            NationCode = eRegionCode.ENG;
        }
        // Only the three per-language tables get a region suffix: "WD_String" with KOR becomes
        // "WD_String_KOR", while other names pass through unchanged.
        if (szFileName.CompareTo("WD_String") == 0 ||
            szFileName.CompareTo("WD_ErrorMessage") == 0 ||
            szFileName.CompareTo("WD_LoginString") == 0
            )
        {
			szFileName = szFileName + "_" + NationCode.ToString();
        }

        return szFileName;
    }
	
	/// <summary>
	/// 어떤 국가 코드의 테이블 파일일 경우 판단하는 함수.
	/// </summary>
	/// <returns>
	/// The current valid language file.
	/// </returns>
	static bool IsCurrentValidLanguageFile(string szFileName)
	{
		// For string and error-message files, the name must contain the current region name, so
		// "WD_String_ENG" is rejected while the region is KOR. Other files always pass. The ENG
		// fallback of CheckMakeStringFile is not applied here.
		eRegionCode NationCode = GlobalData.Instance.mRegionCode;
		
		if(szFileName.Contains("WD_String") || szFileName.Contains("WD_ErrorMessage"))
		{
			if(!szFileName.Contains(NationCode.ToString()))
			{
				return false;
			}
		}
		
		return true;
	}
		
	static void _LoadTable( ILoader kLoader )
	{	
		// Packet encryption is switched off while a table is read and switched back on after a
		// completed read.
		Packet.SetEnableEncrypt( false );
		// The loader supplies the base file name, and per-language tables get the region suffix.
		string szFilenameNation = CheckMakeStringFile(kLoader.GetFileName());
		
        //웹 서버로부터 받아와서 사용하려한 로직은 현재 구현되지 않음. 해당 사항 프로토콜이 구현되면 값 변경 가능성 있음.
		if( isUseWebTable == true )
		{	
			// Tables are read from the patch bundle folder as <name>.bytes under Table. A missing
			// file is logged, and the Resources path below is tried instead.
			if(File.Exists(PatchManager.GetBundleTargetPath() + "/Table/" +szFilenameNation+".bytes"))
			{
				byte[] dataBuffer = File.ReadAllBytes(PatchManager.GetBundleTargetPath() + "/Table/" +szFilenameNation+".bytes");
				
				MemoryStream stream = new MemoryStream( dataBuffer );
				kLoader.Init();
				kLoader.ReadStream( stream );
				stream.Close();
				
				// 파일 다 읽고 난 이후엔 언제나 암호화를 할 수 있도록  세팅
				Packet.SetEnableEncrypt( true );
				return;
			}
			else
				Debug.LogError(PatchManager.GetBundleTargetPath() + "/Table/" +szFilenameNation+".bytes is not found!");
		}
		
		TextAsset asset = null;
		
		// Only login-string and BGM files are loaded from Resources/Table here. For other names
		// asset stays null, which is logged and ends the call without reading.
		if(szFilenameNation.Contains("WD_LoginString") || szFilenameNation.Contains("WD_BGM"))
		{
			asset = Resources.Load("Table/"+szFilenameNation) as TextAsset;
		}

		if(asset == null)
		{
			Debug.LogError( "TextAsset Load Error! :"+ szFilenameNation );
			return;
		}

		// Init is called before ReadStream, and the stream is closed once the loader has read it.
		MemoryStream stream2 = new MemoryStream( asset.bytes );
		kLoader.Init();
		kLoader.ReadStream( stream2 );
		stream2.Close();
		
		// 파일 다 읽고 난 이후엔 언제나 암호화를 할 수 있도록  세팅
		Packet.SetEnableEncrypt( true );
	}
	
	public static void ReloadTable( string szFileName )
	{
		//언어 타입에 맞지 않는 파일 로드일 경우
		if(IsCurrentValidLanguageFile(szFileName) == false)
		{
			// Files for another language are ignored, so a reload does not replace the current
			// strings with the wrong language.
			return;
		}
		
		string szFilenameNation = CheckMakeStringFile(szFileName);
		Assembly _ass = System.Reflection.Assembly.GetExecutingAssembly ();
		
		eRegionCode NationCode = GlobalData.Instance.mRegionCode;
		
		if((int)GlobalData.Instance.mRegionCode == 0 || GlobalData.Instance.mRegionCode == eRegionCode.MAX)
		{
			NationCode = eRegionCode.ENG;
		}		
		
		Packet.SetEnableEncrypt( false );
		// Stripping "_" plus the region name recovers the table class name, e.g. "WD_String_KOR"
		// gives "WD_String".
		string className = szFileName.Replace("_" + NationCode.ToString(), string.Empty);
		
		
        //웹 서버로부터 받아와서 사용하려한 로직은 현재 구현되지 않음. 해당 사항 프로토콜이 구현되면 값 변경 가능성 있음.
		if(isUseWebTable == true)
		{	
			if(File.Exists(PatchManager.GetBundleTargetPath() + "/Table/" +szFilenameNation+".bytes"))
			{
				byte[] dataBuffer = File.ReadAllBytes(PatchManager.GetBundleTargetPath() + "/Table/" +szFilenameNation+".bytes");
				
				// The loader type is found by name through reflection in the executing assembly,
				// as TBL.<class>.Loader. A name with no such type logs an error.
				string _classStr = "TBL." + className + ".Loader";
				ILoader kLoader = _ass.CreateInstance(_classStr) as ILoader;
				if(kLoader==null)
				{
					Debug.LogError("TableKloader is null! : " + _classStr);
				}
				else
				{
					MemoryStream stream = new MemoryStream( dataBuffer );
					kLoader.Init();
					kLoader.ReadStream( stream );
					stream.Close();
							
					// 파일 다 읽고 난 이후엔 언제나 암호화를 할 수 있도록  세팅	
					Packet.SetEnableEncrypt( true );
					return;
				}
			}
		}
		
		//LoadPath : Resources.Load("Table/" + szFilenameNation)
		TextAsset asset = null;
		if(szFilenameNation.Contains("WD_LoginString"))
		{
			asset = Resources.Load("Table/" + szFilenameNation) as TextAsset;
		}
		
		ILoader kLoader2 = _ass.CreateInstance(className) as ILoader;
		if(kLoader2==null)
		{
			Debug.LogError("TextAsset Load Error! : "+ szFilenameNation);
			return;
		}
		MemoryStream stream2 = new MemoryStream( asset.bytes );
		kLoader2.ReadStream( stream2 );
		stream2.Close();
		
		// 파일 다 읽고 난 이후엔 언제나 암호화를 할 수 있도록  세팅	
		Packet.SetEnableEncrypt( true );
		// The TextAsset is unloaded once its bytes have been read.
		Resources.UnloadAsset(asset);
	}
	
	//----------------- Tutorial String ---------------
	public static WD_TutorialString.TutorialStringBase.Values GetTutorialBase(int iIndex)
	{
		// Null-on-miss lookups of tutorial strings, tutorial rewards and emoticons follow.
		if(WD_TutorialString.TutorialStringBase.map.ContainsKey(iIndex)==false)
		{
			return null;
		}
		return WD_TutorialString.TutorialStringBase.map[iIndex];
	}
	
	//----------------- Tutorial Table ---------------
	public static WD_Tutorial.Tutorial.Values GetTutorialReward(int iIndex)
	{
		if(WD_Tutorial.Tutorial.map.ContainsKey(iIndex)==false)
		{
			return null;
		}
		return WD_Tutorial.Tutorial.map[iIndex];
	}

	public static WD_String.Subtitles.Values GetSubtitleBaseInfo( int iIndex )
	{
		if(WD_String.Subtitles.map.ContainsKey(iIndex)==false)
		{
			// Subtitle misses are logged in every build.
			Debug.LogError("GetSubtitleBaseInfo is Null!!!!");
			return null;
		}
		return WD_String.Subtitles.map[iIndex];
	}
	
	public static WD_Emoticon.EmoticonBase.Values GetEmoticon(int iIndex)
	{
		if(WD_Emoticon.EmoticonBase.map.ContainsKey(iIndex)==false)
		{
			return null;
		}
		return WD_Emoticon.EmoticonBase.map[iIndex];		
	}
	
	
	/// <summary>
	/// Picks a random loading image of the given type. All rows of that type are collected, and one
	/// is chosen with Random.Range(0, count), whose int upper bound is exclusive. With no rows, the
	/// outputs stay empty and 0.
	/// </summary>
	public static void GetLoadingImage(LoadingImageType eType, out string szAtlasName, out string szSpriteName, out int nGroupIndex)
	{
		nGroupIndex = 0;
		szAtlasName = string.Empty;
		szSpriteName = string.Empty;
		
		List<WD_LoadingImage.LoadingImage.Values> _values = new List<WD_LoadingImage.LoadingImage.Values>();
		for(int i=0;i<WD_LoadingImage.LoadingImage.list.Count;++i)
		{
			WD_LoadingImage.LoadingImage.Values value = WD_LoadingImage.LoadingImage.list[i];
			if( value == null )
				continue;
			if( value.Type.CompareTo(eType.ToString())==0 )
			{
				_values.Add(value);
			}
		}
		
		if(_values.Count==0)
		{
			if( Debug.isDebugBuild )
				Debug.LogError( "GetLoadingImage Table is null!!! : " +  eType.ToString());
			return;
		}
		
		int index = UnityEngine.Random.Range(0,_values.Count);
		WD_LoadingImage.LoadingImage.Values _value = _values[index];
		
		szAtlasName = _value.AtlasName;
		szSpriteName = _value.SpriteName;
		nGroupIndex = _value.GroupIndex;
	}
	
	//-----------FORMAT STRING-------------//
	
	public static string SubGap(string _str)
	{
		// Removes spaces one at a time. The loop tests IndexOf > 0, so it stops when a space is at
		// position 0: "a b c" becomes "abc", while " a b" is returned unchanged.
		int index = 0;
		int next = 0;
		string dest = _str;
		
		while(dest.IndexOf(" ")>0)
		{
			next = dest.IndexOf(" ");
			string temp = dest.Substring(0,next);

			index = next+1;
			
			temp += dest.Substring((next+1));
			
			dest = temp;
		}

		return dest;
	}
	
	//////////////////////////////////
	//닉네임을 생성하는 곳에서만 사용하는 함수.
	//닉네임에 사용할수 없는 단어가 사용되었는지 테스트 하는 함수. 
    /// <summary>
	/// 입력한 닉네임을 테스트
	/// </summary>
	/// <param name="Msg">
	/// A <see cref="System.String"/>
	/// 닉네임에 입력한 문장
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// <br>True : 닉네임 입력 실패</br>
	/// <br>False : 닉네임 입력 성공</br>
	/// </returns>
	public static bool IsTestMakeBadNickName( string Msg)
	{
		// 영문자와 숫자 이외의 문자 사용을 막았음.
		bool ismatched = System.Text.RegularExpressions.Regex.IsMatch( Msg, "^[a-zA-Z0-9]+$" );
		// The pattern needs at least one character, so an empty nickname is rejected too. Any
		// character outside ASCII letters and digits fails the match.
		if ( ismatched == false ) {
			return true;
		}

		// Slang is matched as a case-insensitive substring anywhere in the name, so an entry "abc"
		// also rejects "xabcx".
		string Format = GameCore.Utility.TrimSpecialChar(Msg).ToLower();
		
		for(int i=0; i<GlobalData.Instance.SlangListCSV.Count; ++i)
		{
			string slang = GlobalData.Instance.SlangListCSV[i].ToLower();
			if( Format.Contains(slang) == true)
			{
				return true;
			}
		}
		
		return false;
	}

	//문자열 안에 BadWord가 섞여 있는지 판단. 
    /// <summary>
	/// 대화, 상점 개인 메시지, 길드 공지사항과 같은 사용자 입력필드에 사용되므로 중단 처리할 수 없음. 
	/// </summary>
	public static bool IsContainSlang( string Msg )
	{
		// Same substring test without the character-set check. The text goes through
		// GameCore.Utility.TrimSpecialChar and is lowercased first.
		string Format = GameCore.Utility.TrimSpecialChar(Msg).ToLower();

		for(int i=0; i<GlobalData.Instance.SlangListCSV.Count; ++i)
		{
			string slang = GlobalData.Instance.SlangListCSV[i].ToLower();
			if( Format.Contains(slang) == true)
			{
				return true;
			}
		}
		
		return false;
	}

	public static string TestSlangSmart(string Msg)
	{
		string OriginalMsg = Msg; //임시 버퍼.
		
		// Masks slang case-insensitively while keeping the original casing. Matches are starred in
		// a lowercase copy, and each '*' position in that copy is then copied into the original.
		// Example: slang "bad" turns "BadWord" into "***Word".
		string msg = Msg.ToLower();

		for(int i=0; i<GlobalData.Instance.SlangListCSV.Count; ++i)
		{
			string slang = GlobalData.Instance.SlangListCSV[i].ToLower();
			if( msg.Contains( slang ) == true )
			{
				string slangStar = string.Empty;
				for(int j = 0; j < slang.Length; j++)	//*치환
				{
					slangStar += "*";
				}
				msg = msg.Replace(slang, slangStar);
			}
		}
		
		//대문자 원본 메시지 내 단어를 *로 치환
		char[] arrFormat = msg.ToCharArray();
		char[] arrOriginal = OriginalMsg.ToCharArray();
		
		// Positions are copied index by index, so this relies on ToLower keeping the string
		// length. A '*' already in the message is kept as it is.
		for(int i = 0; i < msg.Length; ++i)
		{
			if(arrFormat[i] == '*')
			{
				arrOriginal[i] = '*';
			}
		}		
		string result = new string(arrOriginal);
		
		return result;
	}
	
	/// <summary>
	/// 채팅 메시지, 닉네임 변경 시, 상점 개인 메시지 전송 시 사용함.
	/// 슬랭 테이블에 있는 문구가 있을 경우 *로 치환한다.
	/// </summary>
	public static string TestSlang(string Msg)
	{
		// Replaces only all-lowercase or all-uppercase occurrences of each entry, and checks the
		// uppercase form only when no lowercase one is present. Mixed case such as "Bad" for entry
		// "bad" is left as it is. Each match becomes as many stars as the entry has characters.
		for(int i=0; i<GlobalData.Instance.SlangListCSV.Count; ++i)
		{
			if( Msg.Contains(GlobalData.Instance.SlangListCSV[i].ToLower()) )
			{
				string slangStar = string.Empty;
				for(int j = 0; j < GlobalData.Instance.SlangListCSV[i].Length; j++)
				{
					slangStar += "*";
				}
				Msg = Msg.Replace(GlobalData.Instance.SlangListCSV[i].ToLower(), slangStar);
			}
			else if( Msg.Contains(GlobalData.Instance.SlangListCSV[i].ToUpper()) )
			{
				string slangStar = string.Empty;
				for(int j = 0; j < GlobalData.Instance.SlangListCSV[i].Length; j++)
				{
					slangStar += "*";
				}
				Msg = Msg.Replace(GlobalData.Instance.SlangListCSV[i].ToUpper(), slangStar);
			}
		}
		return Msg;
	}
		
	//Table Index로 Stage Index를 구한다. 
	public static int GetStageIndexByThemeAndNumber( short sThema, short sNumber, int iDifficulty = 1 )
	{
		// The difficulty picks the table, as in GetStageKeyCount: 1 is easy (the default), 2 normal,
		// 3 hard; the theme and number are matched in that table's rows.
		if( iDifficulty == 1 )
		{
			WD_Stage.Stage_Easy.Values _data = GetEasyStageByNumber( sThema, sNumber );
			if( _data != null )
			{
				return _data.StageIndex;
			}
		}
		else if( iDifficulty == 2 )
		{
			WD_Stage.Stage_Normal.Values _data = GetNormalStageByNumber( sThema, sNumber );
			if( _data != null )
			{
				return _data.StageIndex;
			}
		}
		else if( iDifficulty == 3 )
		{
			WD_Stage.Stage_Hard.Values _data = GetHardStageByNumber( sThema, sNumber );
			if( _data != null )
			{
				return _data.StageIndex;
			}
		}
		
		// 0 is returned when the difficulty is outside 1 to 3 or no row has that theme and number.
		return 0;
	}
	
	// 난이도에 따라 스테이지 입장에 필요한 키 개수를 구한다.
	public static int GetStageKeyCount( int iIndex, int iDifficulty )
	{
		// Any difficulty other than 1 to 3 needs 0 keys, as does a stage missing from the chosen
		// table.
		if( iDifficulty == 1 )
		{
			return GetStageKeyCountEasy( iIndex );
		}
		else if( iDifficulty == 2 )
		{
			return GetStageKeyCountNormal( iIndex );
		}
		else if( iDifficulty == 3 )
		{
			return GetStageKeyCountHard( iIndex );
		}

		return 0;
	}
	
	public static int GetStageKeyCountEasy( int iIndex )
	{
		WD_Stage.Stage_Easy.Values _data = GetEasyStage( iIndex );
		if( _data != null )
		{
			return _data.Need_Key;
		}

		return 0;
	}
	
	public static int GetStageKeyCountNormal( int iIndex )
	{
		WD_Stage.Stage_Normal.Values _data = GetNormalStage( iIndex );
		if( _data != null )
		{
			return _data.Need_Key;
		}
		
		return 0;
	}
	
	public static int GetStageKeyCountHard( int iIndex )
	{
		WD_Stage.Stage_Hard.Values _data = GetHardStage( iIndex );
		if( _data != null )
		{
			return _data.Need_Key;
		}
		
		return 0;
	}
	
	// ----- [Table ADR 2013.02.03] -----
	// 2013.02.03 시스템 대리 영웅 가져오는 함수
	public static WD_HeroFriend.HeroFriend_Base.Values GetSystemRentHeroByHeroIndex(int iIndex )
	{
		// First rental hero row for this hero index. Null rows are skipped, and null is returned
		// if none match.
		for(int i=0;i<WD_HeroFriend.HeroFriend_Base.list.Count;++i)
		{
			WD_HeroFriend.HeroFriend_Base.Values Val = WD_HeroFriend.HeroFriend_Base.list[i];
			if(Val == null) 
				continue;
			if(Val.HeroIndex == iIndex)
			{
				return Val;
			}
		}
		
		
		return null;
	}
	// ----- [Table ADR 2013.02.03] -----
	
	// ===================== WD_RollBook ==========================
	// 2013.02.03 출석보상의 배열 타입과 배열 카운트를 넣으면 해당하는 출석 보상 AutoIndex를 돌려보내는 함수
	public static int GetAttendentDropBoxIndex(int iAttendentType, int iAttendentCount)
	{
		// Types 0, 1 and 2 select the normal, return and new attendance tables. The day count is
		// matched against each row's AutoIndex, and that row's mail or drop box index is returned.
		// -1 for an unknown type or count.
		if(iAttendentType == 0)
		{
			//____________
			// RollBook Normal
			for(int i=0;i<WD_RollBook.Normal.list.Count;++i)
			{
				WD_RollBook.Normal.Values Val = WD_RollBook.Normal.list[i];
				
				if(Val.AutoIndex == iAttendentCount )
				{
					return Val.RollBook_Normal_MailBoxIndex;
				}
			}
			
			return -1;
		}
		else if(iAttendentType == 1)
		{
			//____________
			// RollBook Return
			for(int i=0;i<WD_RollBook.Return.list.Count;++i)
			{
				WD_RollBook.Return.Values Val = WD_RollBook.Return.list[i];
				if(Val.AutoIndex == iAttendentCount )
				{
					return Val.RollBook_Return_MailBoxIndex;
				}				
			}
		
			return -1;
		}
		else if(iAttendentType == 2)
		{
			//____________
			// RollBook New
			for(int i=0;i<WD_RollBook.New.list.Count;++i)
			{
				WD_RollBook.New.Values Val = WD_RollBook.New.list[i];
				if(Val.AutoIndex == iAttendentCount )
				{
					return Val.RollBook_Mail_DropBoxIndex;
				}
			}
			
			return -1;
		}
		
		return -1;
	}
	
	/// <summary>
	/// 컨텐츠 오픈 여부 체크.
	/// </summary>
	/// <returns>
	/// 컨텐츠 오픈 여부 
	/// </returns>
	/// <param name='eType'>
	/// 자신의 컨텐츠 Type.
	/// </param>
	public static bool IsOpenContentsChecker( WD_Define.CONTENTS_TYPE eType, bool IsWarnning = true )
	{
		// The global ContentLockRemove switch opens every content type.
		if( GlobalData.Instance.ContentLockRemove == true )
			return true;
		
		if(UserDataManager.Instance == null)
		{
			Debug.LogWarning(" UserDataManager is null! " + eType.ToString());
			return false;
		}
		
		string szWarning = string.Empty;
		string szFormat = string.Empty;
		
		// Only the first lock row for the type is used. Conditions are tested in the order
		// city-hall level, tutorial step, cleared quest, user level, and a condition of 0 or below
		// is not required. The first unmet one returns false; when IsWarnning is set, it also
		// shows the row's condition text with its placeholder filled. A type with no lock row
		// counts as closed.
		for(int i=0; i<WD_ContentsLock.ContentsLockBase.list.Count; ++i)
		{
			WD_ContentsLock.ContentsLockBase.Values _lock = WD_ContentsLock.ContentsLockBase.list[i];
			if(_lock.Type.CompareTo( eType.ToString() ) == 0)
			{
				if(_lock.CityHallLevel>0 && _lock.CityHallLevel>UserDataManager.Instance.GetMyCityhallLevel(false))
				{
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						szFormat = szFormat.Replace( "[$CITYHALL_LEVEL]", _lock.CityHallLevel.ToString() );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				if(_lock.TutorialStep>0 && _lock.TutorialStep>UserDataManager.Instance.GetUserData().m_byTutorialStep)
				{
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				if(_lock.ClearQuestIndex>0 && !QuestManager.Instance.IsRewardQuest(_lock.ClearQuestIndex))
				{
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						
						string questName = GetQuestName(_lock.ClearQuestIndex);
						szFormat = szFormat.Replace( "[$QUEST_NAME]", questName );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				if(_lock.UserLevel>0 && _lock.UserLevel>UserDataManager.Instance.GetLevel())
				{
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						szFormat = szFormat.Replace( "[$USER_LEVEL]", _lock.UserLevel.ToString() );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				return true;
			}
		}
		
		return false;
	}
	public static bool IsOpenableContents( WD_Define.CONTENTS_TYPE eType )
	{
		// Silent version of IsOpenContentsChecker. It checks user level first, has no global
		// override and shows no warning.
		for(int i=0; i<WD_ContentsLock.ContentsLockBase.list.Count; ++i)
		{
			WD_ContentsLock.ContentsLockBase.Values _lock = WD_ContentsLock.ContentsLockBase.list[i];
			if(_lock.Type.CompareTo( eType.ToString() ) == 0)
			{
				if(_lock.UserLevel>0 && _lock.UserLevel>UserDataManager.Instance.GetLevel())
				{
					return false;
				}
				
				if(_lock.CityHallLevel>0 && _lock.CityHallLevel>UserDataManager.Instance.GetMyCityhallLevel(false))
				{
					return false;
				}
				
				if(_lock.TutorialStep>0 && _lock.TutorialStep>UserDataManager.Instance.GetUserData().m_byTutorialStep)
				{				
					return false;
				}
				
				if(_lock.ClearQuestIndex>0 && !QuestManager.Instance.IsRewardQuest(_lock.ClearQuestIndex))
				{
					return false;
				}
				
				return true;
			}
		}
				
		return false;
	}
	
	// 진화소 열쇠 사용 막기 컨텐츠 잠금 처리 추가
	public static bool IsOpenableContentsForEvolve( WD_Define.CONTENTS_TYPE eType, bool IsWarnning = false )
	{
		string szWarning = string.Empty;
		string szFormat = string.Empty;
		// Checks user level, city hall, tutorial step and quest, in that order.
		for(int i=0; i<WD_ContentsLock.ContentsLockBase.list.Count; ++i)
		{
			WD_ContentsLock.ContentsLockBase.Values _lock = WD_ContentsLock.ContentsLockBase.list[i];
			if(_lock.Type.CompareTo( eType.ToString() ) == 0)
			{
				if(_lock.UserLevel>0 && _lock.UserLevel > UserDataManager.Instance.GetLevel())
				{ 
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						szFormat = szFormat.Replace( "[$USER_LEVEL]", _lock.UserLevel.ToString() );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				if(_lock.CityHallLevel>0 && _lock.CityHallLevel > UserDataManager.Instance.GetMyCityhallLevel(false))
				{
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						szFormat = szFormat.Replace( "[$CITYHALL_LEVEL]", _lock.CityHallLevel.ToString() );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				if(_lock.TutorialStep>0 && _lock.TutorialStep > UserDataManager.Instance.GetUserData().m_byTutorialStep)
				{
					// A tutorial requirement also passes when MainTutorial's running tutorial
					// number has reached the required step. That returns true at once and skips
					// the quest check.
					if( MainTutorial.Instance != null && MainTutorial.Instance.CurTutorialNum >= _lock.TutorialStep )
					{
						return true;
					}
					
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				if(_lock.ClearQuestIndex>0 && !QuestManager.Instance.IsRewardQuest(_lock.ClearQuestIndex))
				{
					if( IsWarnning == true )
					{
						szFormat = GetETCString( _lock.Condition_String, eRegionCode.NONE );
						string questName = GetQuestName(_lock.ClearQuestIndex);
						szFormat = szFormat.Replace( "[$QUEST_NAME]", questName );
						
						if( TownMaster.Instance != null )
							TownMaster.Instance.OnWarnningMessage(szFormat );
					}
					return false;
				}
				
				return true;
			}
		}
		
		return false;
	}
	
	public static WD_ContentsLock.ContentsLockBase.Values GetContentsLock( WD_Define.CONTENTS_TYPE eType )
	{
		// Returns the first lock row for the type, or null.
		for(int i=0; i<WD_ContentsLock.ContentsLockBase.list.Count; ++i)
		{
			WD_ContentsLock.ContentsLockBase.Values _lock = WD_ContentsLock.ContentsLockBase.list[i];
			if(_lock.Type.CompareTo( eType.ToString() ) == 0)
			{
				return _lock;
			}
		}
		
		return null;
	}
	
	//도시회관 컨텐츠 체크. 로비 잠금 처리시.
	public static short GetCityHallLevelUpNeedUserLevel( int CityHallLv )
	{
		// Returns the user level the city hall level requires, or 0 when no row has that level.
		for(int i=0; i<WD_CityHallLevel.CityHallBase.list.Count; ++i)
		{
			WD_CityHallLevel.CityHallBase.Values _cityhall = WD_CityHallLevel.CityHallBase.list[i];
			if(_cityhall.CityHallLevel ==  CityHallLv)
			{
				return _cityhall.NeedUserLevel;
			}
		}
		
		return 0;
	}
	
	public static WD_CityHallLevel.CityHallBase.Values GetCityHallReward( int cityHallLv )
	{
		// First city hall row for that level, or null.
		for(int i=0;i<WD_CityHallLevel.CityHallBase.list.Count; ++i)
		{
			WD_CityHallLevel.CityHallBase.Values _inBox = WD_CityHallLevel.CityHallBase.list[i];
			if( _inBox.CityHallLevel == cityHallLv)
			{
				return _inBox;
			}
		}
		return null;
	}
	
	public static bool IsCityHallLevelUpRewardExist( int cityHallLv )
	{
		// True when any row for that level has a positive gold, mana stone, soul or cash reward.
		for(int i=0;i<WD_CityHallLevel.CityHallBase.list.Count; ++i)
		{
			WD_CityHallLevel.CityHallBase.Values _inBox = WD_CityHallLevel.CityHallBase.list[i];
			if( _inBox.CityHallLevel == cityHallLv)
			{
				if( _inBox.RewardGold > 0 || _inBox.RewardManaStone > 0 || _inBox.RewardSoul > 0 || _inBox.RewardCash > 0 )
				{
					return true;
				}
			}				
		}
		return false;
	}
	
	// byAutoIndex -> SoldierIndex, Level
	public static bool MakeSoldierInfoByAutoIndex( byte byAutoIndex, ref int iSoldierIndex, ref byte byLevel )
	{
		// Outputs are reset to 0 first, so on false they hold 0. The first SoldierBase row with
		// that auto index supplies index and level, with Level cast to byte.
		iSoldierIndex	= 0;
		byLevel			= 0;
		
		for(int i = 0; i < WD_Soldier.SoldierBase.list.Count; ++i)
		{
			WD_Soldier.SoldierBase.Values _temp = WD_Soldier.SoldierBase.list[i];
			if(_temp.SoldierAutoIndex == byAutoIndex)
			{
				iSoldierIndex	= _temp.SoldierIndex;
				byLevel			= (byte)_temp.Level;
				return true;
			}
		}
		
		return false;
	}
	
	// SoldierIndex, Level -> byAutoIndex
	public static bool MakeAutoIndexBySoldierInfo( int iSoldierIndex, byte byLevel, ref byte byAutoIndex )
	{
		// byAutoIndex is reset to 0. The auto index is cast to byte, which keeps only its low 8
		// bits.
		byAutoIndex		= 0;
		
		for(int i = 0; i < WD_Soldier.SoldierBase.list.Count; ++i)
		{
			WD_Soldier.SoldierBase.Values _temp = WD_Soldier.SoldierBase.list[i];
			if(_temp.SoldierIndex == iSoldierIndex && _temp.Level == byLevel)
			{
				byAutoIndex	= (byte)_temp.SoldierAutoIndex;
				return true;
			}
		}
		
		return false;
	}
	
	// ----- 체력 관련 테이블
	public static WD_Stamina.Stamina.Values GetStaminaInfo(int HeroClass)
	{
		
		// Stamina rows are matched by comparing their Index with the hero class.
		for(int i=0; i<WD_Stamina.Stamina.list.Count; i++)
		{
			if( WD_Stamina.Stamina.list[i].Index == HeroClass)
			{
				return WD_Stamina.Stamina.list[i];
			}
		}
		
		return null;
	}
	
	// 한판할인 - 판수별 보상정보 테이블
	public static WD_Minigame.MiniGameReward.Values GetMiniGameReward(int Index)
	{

		// Mini-game reward row whose Index matches, or null.
		for(int i=0; i<WD_Minigame.MiniGameReward.list.Count; i++)
		{
			if( WD_Minigame.MiniGameReward.list[i].Index == Index)
			{
				return WD_Minigame.MiniGameReward.list[i];
			}
		}
		
		return null;
	}
	
	public static int[] GetMiniGameManagerReward(WD_Define.MINIGAME_TYPE type)
	{
		// Collects reward item indexes from this mini-game type's row by reflection. Each public
		// field whose name contains "Items" is converted to int, and -1 values are skipped as
		// empty slots. Returns null when no row has the type, and an empty array when the row has
		// no items.
		List<int> ReturnList = new List<int>();
		
		int MinigameCount = WD_Minigame.MiniGameManager.list.Count;
		for(int i = 0; i < MinigameCount; i++)
		{
			if(WD_Minigame.MiniGameManager.list[i].Type == type.ToString())
			{
				System.Reflection.FieldInfo[] Fields = WD_Minigame.MiniGameManager.list[i].GetType().GetFields();
				
				
				for(int j=0;j<Fields.Length;++j)
				{
					if(Fields[j].Name.Contains("Items"))
					{
						Debug.Log(Fields[j].Name);
						int val = System.Convert.ToInt32(Fields[j].GetValue(WD_Minigame.MiniGameManager.list[i]));
						if(val!=-1)
						{
							ReturnList.Add(val);
						}
					}
				}			
				return ReturnList.ToArray();
			}
		}
		return null;
	}
	
	//2013.12.10 구조체에서 미니게임 매니저 테이블 가져오기
	public static WD_Minigame.MiniGameManager.Values GetMiniGameManagerForType(WD_Define.MINIGAME_TYPE type)
	{
		// First manager row whose Type text equals the enum name, or null.
		int MinigameCount = WD_Minigame.MiniGameManager.list.Count;
		for(int i = 0; i < MinigameCount; i++)
		{
			if(WD_Minigame.MiniGameManager.list[i].Type == type.ToString())
			{
				return WD_Minigame.MiniGameManager.list[i];
			}
		}
		return null;
	}
	
	public static WD_Minigame.MIniGamePoint.Values GetMinigamePointForType(WD_Define.MINIGAME_POINT_TYPE type)
	{
		// Same name match over the point rows.
		int _count = WD_Minigame.MIniGamePoint.list.Count;
		for(int i=0; i<_count; ++i)
		{
			if(WD_Minigame.MIniGamePoint.list[i].Type == type.ToString())
				return WD_Minigame.MIniGamePoint.list[i];
		}
		
		return null;
	}
	
	//2013.12.10 해머허트 리스트 테이블 
	public static List<WD_Minigame.MiniGameThiefManager.Values> GetHammerHuntStageList()
	{
		// Returns the loaded list itself, so changes the caller makes show up in the table.
		return WD_Minigame.MiniGameThiefManager.list;
	}
	
	public static List<List<HammerHunt.HammerManagerStruct>> GetHammerList()
	{
		// Builds one list per thief-manager row, in row order, from the row's public fields.
		List<List<HammerHunt.HammerManagerStruct>> ReturnList = new List<List<HammerHunt.HammerManagerStruct>>();
		
		for(int i=0;i<WD_Minigame.MiniGameThiefManager.list.Count;++i)
		{
		
			System.Reflection.FieldInfo[] Fields = WD_Minigame.MiniGameThiefManager.list[i].GetType().GetFields();
			
			List<HammerHunt.HammerManagerStruct> List = new List<HammerHunt.HammerManagerStruct>();
			for(int j=0;j<Fields.Length;++j)
			{
				HammerHunt.HammerManagerStruct value = new HammerHunt.HammerManagerStruct();
				value.count = -1;
				value.index = -1;
				
				// Only a field whose name contains "monster" and whose value is not -1 adds an
				// entry. Count is filled only when that same field's name also contains "Count";
				// otherwise the entry keeps count -1.
				if(Fields[j].Name.Contains("monster"))
				{
					int val = System.Convert.ToInt32(Fields[j].GetValue(WD_Minigame.MiniGameThiefManager.list[i]));
					if(val!=-1)
					{
						value.index =val;
					}
				}
				
				if(Fields[j].Name.Contains("Count"))
				{
					int val = System.Convert.ToInt32(Fields[j].GetValue(WD_Minigame.MiniGameThiefManager.list[i]));
					if(val!=-1)
					{
						value.count = val;
					}
				}
				
				if(value.index != -1)
				{
					List.Add(value);	
				}				
			}		
			
			ReturnList.Add(List);
		}
		
		return ReturnList;
	}
	
	//2013.12.10 해머허트 Mistake 테이블 
	public static WD_Minigame.MiniGameThief.Values GetHammerHuntThief(int index)
	{
		// Thief row keyed by index, or null.
		if(WD_Minigame.MiniGameThief.map.ContainsKey(index))
		{
			return WD_Minigame.MiniGameThief.map[index];
		}
		
		return null;
	}
	
	public static int GetHammerHuntMissTime()
	{
		// Returns LostTime of the first thief row whose UnitType is the MISS mole type name, or 0
		// when none.
		for(int i=0;i<WD_Minigame.MiniGameThief.list.Count;++i)
		{
			if(WD_Minigame.MiniGameThief.list[i].UnitType == HammerHunt.GameManager.MoleType.MISS.ToString())
			{
				return WD_Minigame.MiniGameThief.list[i].LostTime;
			}
		}
		
		return 0;
	}
	
	public static int GetMinigame_GetCard_Reward( int resourceType ) // 0,1,2 골드/마나/솔 == 건물테이블의 인덱스 , 상한 수량, -1 == 로직 에러
	{
		// Finds the mine-level row whose inclusive user-level range holds the player's level and
		// takes its storage level. It then returns the gold (0), mana stone (1) or soul (2) cap of
		// the player's warehouse building at that level. -1 when no range matches or the type is
		// not 0 to 2.
		int userlevel = UserDataManager.Instance.GetLevel() ;
		
		for(int i=0; i<WD_Minigame.MiniGameMineLevel.list.Count;i++)
		{
			int userlevelmin = WD_Minigame.MiniGameMineLevel.list[i].UserLevelMin;
			
			int userlevelmax = WD_Minigame.MiniGameMineLevel.list[i].UserLevelmax;
			
			if( userlevel >= userlevelmin && userlevel <= userlevelmax )
			{
				int storagelevel = WD_Minigame.MiniGameMineLevel.list[i].StorageLevel;
				
				int basehouseindex = UserDataManager.Instance.GetWarehoueBaseIndex();
				
				if( resourceType == 0)
				{
					// GetBuildingTableIndex returns -1 for a missing level, and
					// GetBuildingFunctionInfo then returns null, so the warehouse needs a row at
					// that storage level.
					return (int)GetBuildingFunctionInfo(GetBuildingTableIndex(basehouseindex,storagelevel)).MaxGold ;
				}
				else if( resourceType == 1)
				{
					return (int)GetBuildingFunctionInfo(GetBuildingTableIndex(basehouseindex,storagelevel)).MaxManaStone ;
				}
				else if( resourceType == 2)
				{
					return (int)GetBuildingFunctionInfo(GetBuildingTableIndex(basehouseindex,storagelevel)).MaxSoul ;
				}
			}
		}
		
		return -1;
	}
	
	// 2013.12.13 이벤트 배너 URL 가져오기
	public static string GetPromotionBannerURL( int nEventIndex )
	{
		WD_Publish.PromotionBanner.Values _data = null;
		
		// An unknown event index gives an empty URL.
		if( !WD_Publish.PromotionBanner.map.TryGetValue( nEventIndex, out _data ) )
		{
			return string.Empty;
		}
		
		return _data.URL;
	}
	
	// EventURL 베이스 가져오기
	public static string GetEventURLBase( eRegionCode eCode = eRegionCode.MAX )
	{
		// Uses URL row 1 (GetFacebookURLBase uses row 2). A region of MAX means the current
		// region.
		int _index = 1;
		if( eCode == eRegionCode.MAX ) eCode = GlobalData.Instance.mRegionCode;

		// 사용자 언어가 지원되는 언어인지 확인
		string[] _sSupportLanguages = WD_Publish.URLs.map[_index].SupportLanguages.Split(',');	// ex) ENG,KOR
		
		// 사용자 언어가 지원된다면
		if( WD_Publish.URLs.map[_index].SupportLanguages.Contains( eCode.ToString() ) )
		{
			// The support check is a substring test on the whole comma list. A supported code is
			// appended with a slash, e.g. URL "base/" and KOR give "base/KOR/"; otherwise the
			// first listed language is used.
			return WD_Publish.URLs.map[_index].URL + eCode.ToString() + "/";
		}
		else // 지원하는 언어가 아니라면 언어 우선순위에 따른 언어를 가져오기
		{
			return WD_Publish.URLs.map[_index].URL + _sSupportLanguages[0] + "/";
		}
	}
	
	public static string GetFacebookURLBase( eRegionCode eCode = eRegionCode.MAX )
	{
		// Same rules as GetEventURLBase, on URL row 2.
		int _index = 2;
		if( eCode == eRegionCode.MAX ) eCode = GlobalData.Instance.mRegionCode;

		// 사용자 언어가 지원되는 언어인지 확인
		string[] _sSupportLanguages = WD_Publish.URLs.map[_index].SupportLanguages.Split(',');	// ex) ENG,KOR
		
		// 사용자 언어가 지원된다면
		if( WD_Publish.URLs.map[_index].SupportLanguages.Contains( eCode.ToString() ) )
		{
			return WD_Publish.URLs.map[_index].URL + eCode.ToString() + "/";
		}
		else // 지원하는 언어가 아니라면 언어 우선순위에 따른 언어를 가져오기
		{
			return WD_Publish.URLs.map[_index].URL + _sSupportLanguages[0] + "/";
		}
	}
	
	// stage reward
	public static WD_StageReward.StageClearReward.Values GetStageThemeReward( int nTheme, int nDifficulty, int nNeedStarCount )
	{
		// Matches theme, difficulty and required star count together. Null when no reward row has
		// that combination.
		for(int i=0;i<WD_StageReward.StageClearReward.list.Count;i++)
		{
			WD_StageReward.StageClearReward.Values _idx = WD_StageReward.StageClearReward.list[i];
			
			if( _idx.ThemeNum == nTheme && _idx.Difficulty == nDifficulty && _idx.NeedStarCount == nNeedStarCount )
			{
				return _idx;
			}
		}
		
		return null;
	}
}
