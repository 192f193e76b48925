using System;
using System.Collections.Generic;
using UnityEngine;
using EntitySystem;
using GameCore;

/// <summary>
/// A defence skill a hero can summon, as its prefab carries it.
/// </summary>
[Serializable]
public class HeroDefenceSkillSlot
{
    public DefenceSkill Prefab;
}

/// <summary>
/// A hero: a SoldierUnit whose stats and skills come from the hero tables. Its HP, attack and
/// defence grow with level and transcendence (TableManager.GetHeroTotalState_*) and with the gems
/// it wears; the remaining stats come from its HeroStat row. Heroes get a control UI above their
/// head, may carry two defence skills, and an illusion copy of a hero lives for
/// IllusionRemainTime seconds.
/// </summary>
public class HeroUnit : SoldierUnit
{
    [HideInInspector]
    [NonSerialized]
    public long DBKeyForServer = 0;
    [HideInInspector]
    [NonSerialized]
    public bool IsLeaderHero = false;
    [HideInInspector]
    [NonSerialized]
    public int GenerateCount = 0;
    [NonSerialized]
    public WD_Struct.LongList GemList = new WD_Struct.LongList();

    public HeroDefenceSkillSlot DefenceSkill01 = new HeroDefenceSkillSlot();
    public HeroDefenceSkillSlot DefenceSkill02 = new HeroDefenceSkillSlot();

    /// <summary>Seconds an illusion copy has left; negative once it has run out.</summary>
    [HideInInspector]
    public float IllusionRemainTime = 0.0f;

    [HideInInspector]
    [NonSerialized]
    public bool _componentActived = false;
    [HideInInspector]
    [NonSerialized]
    public int currentSkillDistance = 0;

    private GameObject mControlUI;
    private float mTalkBoxHideTime = -1.0f;

    protected override void Awake2()
    {
        IsHero = true;
        base.Awake2();
    }

    protected override void Start2()
    {
        base.Start2();
        _componentActived = true;
    }

    protected override void Update2(int CurFrame, float DeltaTime)
    {
        base.Update2(CurFrame, DeltaTime);

        if (mTalkBoxHideTime > 0.0f)
        {
            mTalkBoxHideTime -= DeltaTime;
            if (mTalkBoxHideTime <= 0.0f)
            {
                mTalkBoxHideTime = -1.0f;
                UnitTalkBox kTalkBox = GetControlTalkBox();
                if (kTalkBox != null)
                {
                    kTalkBox.HideTalkBox();
                }
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (mControlUI != null)
        {
            Destroy(mControlUI);
            mControlUI = null;
        }
        base.Dispose(disposing);
    }

    #region Tables
    public TBL.WD_Hero.HeroSkill.Values GetHeroSkill()
    {
        return TableManager.GetHeroSkill(TableIndex);
    }

    public TBL.WD_Hero.HeroStat.Values GetHeroStat()
    {
        return TableManager.GetHeroStat(TableIndex);
    }

    /// <summary>The hero's class (star rank) from its HeroBase row; 0 without one.</summary>
    public int GetClass()
    {
        TBL.WD_Hero.HeroBase.Values kBase = TableManager.GetHeroBase(TableIndex);
        return kBase != null ? kBase.Class : 0;
    }

    public override string GetUnitName()
    {
        return TableManager.GetHeroName(TableIndex);
    }

    /// <summary>
    /// Base attack, defence and one slot skill from the HeroSkill row, and the two defence skills
    /// the hero can cast by itself.
    /// </summary>
    protected override void SettingSkill()
    {
        MakeCurrentSkill();
        NextSkill = null;

        TBL.WD_Hero.HeroSkill.Values kTable = GetHeroSkill();
        if (kTable == null)
        {
            return;
        }

        EntityMaster.SetEntitySkill(kTable.BaseSkill, GetName(), ref BaseSkill);
        EntityMaster.SetEntitySkill(kTable.BaseSkill, GetName(), ref BaseSkill2);

        if (kTable.ActiveSkill_1 > 0)
        {
            EntityMaster.SetEntitySkill(kTable.ActiveSkill_1, GetName(), ref Skill01);
        }

        if (kTable.ActiveSkill_2 > 0)
        {
            EntityMaster.SetEntitySkill(kTable.ActiveSkill_2, GetName(), ref Skill02);
        }

        DefenceSkillList.Clear();
        AddDefenceSkill(kTable.DefenceSkill_1);
        AddDefenceSkill(kTable.DefenceSkill_2);
    }

    private void AddDefenceSkill(int iSkillIndex)
    {
        if (iSkillIndex <= 0)
        {
            return;
        }

        TBL.WD_Skill.SkillBase.Values kBase = TableManager.GetSkillBase(iSkillIndex);
        TBL.WD_Skill.SkillRange.Values kRange = TableManager.GetSkillRange(iSkillIndex);
        if (kBase == null || kRange == null)
        {
            return;
        }

        DefenceSkillInfo kInfo = new DefenceSkillInfo();
        kInfo.SkillIndex = iSkillIndex;
        kInfo.Need_SP = kBase.Need_SP;
        kInfo.eAttackType = TableManager.GetSkillAttackTarget(iSkillIndex);
        DefenceSkillList.Add(kInfo);
    }
    #endregion

    #region Stats
    private int GetGemHP()
    {
        int iHP = 0;
        for (int i = 0; i < GemList.elementVector.Count; ++i)
        {
            iHP += TableManager.GetGemHP(GemList.elementVector[i]);
        }
        return iHP;
    }

    private int GetGemAtkPoint()
    {
        int iAtk = 0;
        for (int i = 0; i < GemList.elementVector.Count; ++i)
        {
            iAtk += TableManager.GetGemAtkPoint(GemList.elementVector[i]);
        }
        return iAtk;
    }

    private int GetGemDefPoint()
    {
        int iDef = 0;
        for (int i = 0; i < GemList.elementVector.Count; ++i)
        {
            iDef += TableManager.GetGemDefPoint(GemList.elementVector[i]);
        }
        return iDef;
    }

    /// <summary>
    /// Level and transcendence HP plus gems; flat buffs are added before the percentage, as for
    /// soldiers.
    /// </summary>
    public override int GetMaxHP()
    {
        float fMaxHP = TableManager.GetHeroTotalState_HP(TableIndex, Level, Transcendence) + GetGemHP();
        fMaxHP += (int)BuffList.GetAddHP();
        fMaxHP *= 1.0f + BuffList.GetMulHP();
        return (int)fMaxHP;
    }

    public override float GetBaseAtkPoint()
    {
        return TableManager.GetHeroTotalState_ATK(TableIndex, Level, Transcendence) + GetGemAtkPoint();
    }

    public override float GetDefPoint()
    {
        float fDefPoint = TableManager.GetHeroTotalState_DEF(TableIndex, Level, Transcendence) + GetGemDefPoint();
        fDefPoint += fDefPoint * BuffList.GetDefencePoint();
        if (fDefPoint < 1.0f)
        {
            fDefPoint = 1.0f;
        }
        return FixedFloat.Create(fDefPoint).ToFloat();
    }

    /// <summary>Fear pins the speed at 1, as for soldiers.</summary>
    public override float GetMoveSpeed()
    {
        TBL.WD_Hero.HeroStat.Values kStat = GetHeroStat();
        if (kStat == null)
        {
            return 1.0f;
        }

        float fMoveSpeed = FixedFloat.Create(kStat.MoveSpeed + kStat.MoveSpeed * BuffList.GetMoveSpeed()).ToFloat();
        if (BuffList.IsFear())
        {
            fMoveSpeed = 1.0f;
        }
        return fMoveSpeed;
    }

    public override float GetAtkDelay()
    {
        TBL.WD_Hero.HeroStat.Values kStat = GetHeroStat();
        float fDelay = kStat != null ? kStat.AtkDelay : 1.0f;
        return FixedFloat.Create(fDelay / (1.0f + BuffList.GetAttackSpeed())).ToFloat();
    }

    public override float GetAPRate_Building()
    {
        TBL.WD_Hero.HeroStat.Values kStat = GetHeroStat();
        return kStat != null ? kStat.APRate_Building : 1.0f;
    }

    public override float GetAPRate_Soldier()
    {
        TBL.WD_Hero.HeroStat.Values kStat = GetHeroStat();
        return kStat != null ? kStat.APRate_Soldier : 1.0f;
    }

    public override float GetAPRate_Hero()
    {
        TBL.WD_Hero.HeroStat.Values kStat = GetHeroStat();
        return kStat != null ? kStat.APRate_Hero : 1.0f;
    }

    public override float GetReduceRangeDmgRate()
    {
        TBL.WD_Hero.HeroStat.Values kStat = GetHeroStat();
        return (kStat != null ? kStat.RangeDmg_Reduce : 0.0f) + BuffList.GetRangeDmgReduce();
    }

    /// <summary>Heroes roam as far as their base attack reaches; no row means no limit.</summary>
    public override float GetAIRange()
    {
        float fRange = TableManager.GetHeroARange(TableIndex);
        return fRange > 0.0f ? fRange : 0.0f;
    }

    public override int GetPopPoint()
    {
        return 0;
    }
    #endregion

    #region Control UI
    protected override void MakeHeroControllUI()
    {
        if (mControlUI != null || ObjectManager.Instance == null || ObjectManager.Instance.Prefab_Control_Ui == null)
        {
            return;
        }

        mControlUI = Instantiate(ObjectManager.Instance.Prefab_Control_Ui) as GameObject;
        if (mControlUI != null)
        {
            mControlUI.transform.parent = GetHPTransform();
            mControlUI.transform.localPosition = Vector3.zero;
            mControlUI.SetActive(false);
        }
    }

    public void ShowControlUI(bool bShow)
    {
        if (mControlUI != null)
        {
            mControlUI.SetActive(bShow);
        }
    }

    private UnitTalkBox GetControlTalkBox()
    {
        return mControlUI != null ? mControlUI.GetComponentInChildren<UnitTalkBox>(true) : null;
    }

    /// <summary>Shows szText over the hero for fTime seconds.</summary>
    public void ShowControlUITalkBox(string szText, float fTime)
    {
        UnitTalkBox kTalkBox = GetControlTalkBox();
        if (kTalkBox == null)
        {
            return;
        }

        mControlUI.SetActive(true);
        kTalkBox.ShowTalkBox(szText, true);
        mTalkBoxHideTime = fTime;
    }

    /// <summary>Sets the HP bar up again for the hero's current stats.</summary>
    public void RecalculateHPBarScale()
    {
        if (InstanceOfHPBar != null)
        {
            InstanceOfHPBar.Initialize(this);
        }
    }
    #endregion
}
