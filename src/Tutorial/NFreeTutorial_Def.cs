namespace Tutorial
{
    /// <summary>
    /// Check_None sits last as an "off" value. Every check added above it renumbers it.
    /// </summary>
    public enum TutorialCheckType
    {
        Check_UnitGrid01_On = 0,
        Check_UnitGrid02_On,
        Check_FingerEffect1_On,
        Check_FingerEffect1_Off,
        Check_FingerEffect2_On,
        Check_FingerEffect2_Off,

        // 지구 본부
        Check_Cristyal_Focus,
        Check_Skill1_Use,
        Check_Skill2_Use,
        Check_Alter_Focus,

        Check_Defence_Skill,
        Check_Auto_Mode,
        Check_Auto_Visible,

        // 인공 지능 본부
        Check_WareHouse_Focus,

        // 하레바 이동
        Check_DesertEffect_On,
        Check_DesertEffect_Off,

        // 체크 옵션
        Check_None,
    }

    public enum IndicatorType
    {
        None,               // 인디케이터 없음
        IndicatorUI,        // UI유닛
        IndicatorWorld,     // 월드상 유닛
        IndicatorToMagiccore,   // 크리스털 코어 인디케이터
    }

    public enum TriggerType
    {
        None,
        First,
        SkillClick,
        DefenderAttacked,
        DestroyRate,
        GetQuest,
    }

    /// <summary>
    /// Each member is a condition that advances the tutorial step. DestroyArcherTowers waits for 8
    /// towers, and AfterUseSkill waits 5 seconds or more after a skill is used, according to the
    /// inline notes.
    /// </summary>
    public enum MoveStepType
    {
        ClickBG,            // 배경 Click을 받는 형태
        Immediate,          // 즉시 다음 Step 으로 넘어감
        WaitTime,           // TimeWait 대기

        CallbackFromIndicator2D,    // 매치되는 Indicator 2D에서 Notify 받을때
        CallbackFromIndicator3D,    // 매치되는 Indicator 3D에서 Notify 받을때

        UnitGenerationComplete,     // 유닛 소환 완료시
        HeroGenerationComplete,     // 영웅 소환 완료시
        QuestComplete,              // 퀘스트 완료시
        BuildEventComplete,         // 건물 생성 완료시
        UnitGenerationRequest,      // 유닛 생성 요청에 성공했을때.
        UnitHave,                   // 유닛 보유시.
        BuildingSelected,           // 해당 건물 선택 했을시.
        UsedSkill,                  // 스킬 사용 했을시.
        DestroyArcherTowers,        // 궁수 타워 8개 파괴시.
        DestroyStorehouse,          // 창고 파괴시
        AfterUseSkill,              // 스킬 사용 후 5초 이상.
        HeroMove,                   // 영웅 이동
    }

    public enum EventType
    {
        Normal,	            //!< Normal 이벤트
        UseSkill,	        //!< 스킬 사용
        HeroGeneration,	    //!< 영웅 생성
        UnitGeneration,	    //!< 유닛 생성
        UseDefenceSkill,	//!< 수비 스킬 사용
        HeroMove,	        //!< 영웅 이동
        HeroAttack,		    //!< 영웅의 공격
        /// <summary>
        /// The name says archer tower, but the note says destruction rate 10%. Trigger this by the
        /// condition the caller actually checks.
        /// </summary>
        HeroAttackArcherTower,	//!< 영웅의 파괴율 10%
        HeroUseSkillToTarget,	//!< 대상에게 스킬을 시전
        HeroAttackStorehouse, // 영웅이 창고를 공격
    }

    public enum TalkType
    {
        None,
        Small,
        Left,
        Right,
        SmallRight,
    }
}
