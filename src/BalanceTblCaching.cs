/// <summary>
/// 밸런스 테이블을 캐싱해서 사용한다.
/// </summary>
public class BalanceTblCaching
{
    /// <summary>
    /// Lookup array for battle-result values, indexed by each row's AutoIndex. It stays null until
    /// LoadData runs, which is why every getter calls LoadData before indexing.
    /// </summary>
    static float[] mBattleResultCalc = null;
    static float[] mCashValueCalc = null;
    /// <summary>
    /// This is the only int array. LoadHeroDismantleCalc fills it by truncating the table's values,
    /// so 2.9 is stored as 2.
    /// </summary>
    static int[] mHeroDismantleCalc = null;
    static float[] mEtcCalc = null;
    static float[] mHeroLevelUp = null;
    static float[] mHeroGradeUp = null;
    /// <summary>
    /// LoadData returns early only when this is true and no forced reload is asked for.
    /// </summary>
    static bool mIsLoaded = false;
    /// <summary>
    /// Set from the dismantle-table row whose index is 1. It is not cleared on reload, so without
    /// such a row it keeps its earlier value, which is 0 before any load.
    /// </summary>
    static int mMaxHeroLevel = 0;
    /// <summary>
    /// Set from the dismantle-table row whose index is 2. Like the max level, it is never reset by
    /// a reload.
    /// </summary>
    static int mMaxHeroGrade = 0;

	/// <summary>
	/// 최대 영웅 레벨을 반환한다.
	/// </summary>
    public static int GetMaxHeroLevel () { LoadData(); return mMaxHeroLevel; }

	/// <summary>
	/// 최대 영웅 등급을 반환한다.
	/// </summary>
    public static int GetMaxHeroGrade () { LoadData(); return mMaxHeroGrade; }

    /// <summary>
    /// 최종 승리 보상 계산 정보를 반환한다.
    /// </summary>
    public static float GetBattleResultCalc(WD_Define.BATTLE_RESULT_CALC_TYPE eType) { LoadData(); return mBattleResultCalc[(int)eType]; }

    /// <summary>
    /// 캐시 가치 계산 체계를 반환한다.
    /// </summary>
    public static float GetCashValueCalc(WD_Define.CASH_VALUE_TYPE eType) { LoadData(); return mCashValueCalc[(int)eType]; }

    /// <summary>
    /// 영웅해고 계산 정보를 반환한다.
    /// </summary>
    public static int GetHeroDismantleCalc(WD_Define.HERO_DISMANTLE_CALC_TYPE eType) { LoadData(); return mHeroDismantleCalc[(int)eType]; }

    /// <summary>
    /// 기타 계산 정보를 반환한다.
    /// </summary>
    public static float GetEtcCalc(WD_Define.ETC_CALC_TYPE eType) { LoadData(); return mEtcCalc[(int)eType]; }

    /// <summary>
    /// 히어로 레벨업 계산 정보를 반환한다.
    /// </summary>
    public static float GetHeroLevelUp(WD_Define.HERO_LEVELUP_CALC_TYPE eType) { LoadData(); return mHeroLevelUp[(int)eType]; }

    /// <summary>
    /// 히어로 진급 계산 정보를 반환한다.
    /// </summary>
    public static float GetHeroGradeUp(WD_Define.HERO_GRADEUP_CALC_TYPE eType) { LoadData(); return mHeroGradeUp[(int)eType]; }



    /// <summary>
    /// 데이터를 로드한다.
    /// </summary>
    public static void LoadData(bool bForceReload = false)
    {
        // A forced reload skips this guard and rebuilds every array.
        if(false == bForceReload && mIsLoaded) { return; }
        // Each loader allocates a fresh array before filling it, so a reload drops all old values
        // rather than merging with them.
        LoadBattleResultCalc();
        LoadCashValueCalc();
        LoadHeroDismantleCalc();
        LoadEtcCalc();
        LoadHeroLevelUp();
        LoadHeroGradeUp();
    }
    /// <summary>
    /// Copies the battle-result table into a flat array, so a getter is a single index lookup.
    /// </summary>
    static void LoadBattleResultCalc()
    {
        // Has 31 slots. A row whose AutoIndex is 31 or more throws IndexOutOfRangeException, and a
        // slot that no row names stays 0.
        mBattleResultCalc = new float[31];

        for(int i = 0; i < TBL.WD_Balance.BattleResultCalc.list.Count; ++i)
        {
            TBL.WD_Balance.BattleResultCalc.Values curT_Balance_BattleResultCalc_Values = TBL.WD_Balance.BattleResultCalc.list[i];
            // If two rows share an index, the later row in the list wins.
            mBattleResultCalc[(int)curT_Balance_BattleResultCalc_Values.AutoIndex] = curT_Balance_BattleResultCalc_Values.Value;
        }
    }
    static void LoadCashValueCalc()
    {
        // Has four slots, keyed by ZenValueAutoIndex rather than AutoIndex.
        mCashValueCalc = new float[4];

        for(int i = 0; i < TBL.WD_Balance.CashValueCalc.list.Count; ++i)
        {
            TBL.WD_Balance.CashValueCalc.Values curT_Balance_CashValueCalc_Values = TBL.WD_Balance.CashValueCalc.list[i];
            mCashValueCalc[(int)curT_Balance_CashValueCalc_Values.ZenValueAutoIndex] = curT_Balance_CashValueCalc_Values.Value;
        }
    }
    static void LoadHeroDismantleCalc()
    {
        // Has six slots, filled from the HeroEtcCalc table.
        mHeroDismantleCalc = new int[6];

        for(int i = 0; i < TBL.WD_Balance.HeroEtcCalc.list.Count; ++i)
        {
            TBL.WD_Balance.HeroEtcCalc.Values curT_Balance_HeroEtcCalc_Values = TBL.WD_Balance.HeroEtcCalc.list[i];
            // The cast to int truncates the table value toward zero.
            mHeroDismantleCalc[(int)curT_Balance_HeroEtcCalc_Values.DismantleAutoIndex] = (int)curT_Balance_HeroEtcCalc_Values.Value;

            // Besides filling the array, rows 1 and 2 also refresh the cached max hero level and
            // max hero grade.
            if(1 == curT_Balance_HeroEtcCalc_Values.DismantleAutoIndex) { mMaxHeroLevel = (int)curT_Balance_HeroEtcCalc_Values.Value; }
            else if(2 == curT_Balance_HeroEtcCalc_Values.DismantleAutoIndex) { mMaxHeroGrade = (int)curT_Balance_HeroEtcCalc_Values.Value; }
        }
    }
    static void LoadEtcCalc()
    {
        // Has seven slots, keyed by EtcAutoIndex.
        mEtcCalc = new float[7];

        for(int i = 0; i < TBL.WD_Balance.EtcCalc.list.Count; ++i)
        {
            TBL.WD_Balance.EtcCalc.Values curT_Balance_EtcCalc_Values = TBL.WD_Balance.EtcCalc.list[i];
            mEtcCalc[(int)curT_Balance_EtcCalc_Values.EtcAutoIndex] = curT_Balance_EtcCalc_Values.Value;
        }
    }
    static void LoadHeroLevelUp()
    {
        // Has 25 slots, filled from the level-up table.
        mHeroLevelUp = new float[25];

        for(int i = 0; i < TBL.WD_Balance.HeroLevelUpCalc.list.Count; ++i)
        {
            TBL.WD_Balance.HeroLevelUpCalc.Values curT_Balance_HeroLevelUpCalc_Values = TBL.WD_Balance.HeroLevelUpCalc.list[i];
            mHeroLevelUp[(int)curT_Balance_HeroLevelUpCalc_Values.AutoIndex] = curT_Balance_HeroLevelUpCalc_Values.Value;
        }
    }
    static void LoadHeroGradeUp()
    {
        // Has 25 slots, filled from a separate grade-up table, so matching indexes in the level-up
        // and grade-up arrays are unrelated.
        mHeroGradeUp = new float[25];

        for(int i = 0; i < TBL.WD_Balance.HeroGradeUpCalc.list.Count; ++i)
        {
            TBL.WD_Balance.HeroGradeUpCalc.Values curT_Balance_HeroGradeUpCalc_Values = TBL.WD_Balance.HeroGradeUpCalc.list[i];
            mHeroGradeUp[(int)curT_Balance_HeroGradeUpCalc_Values.AutoIndex] = curT_Balance_HeroGradeUpCalc_Values.Value;
        }
    }
}
