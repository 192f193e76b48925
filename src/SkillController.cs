using UnityEngine;
using EntitySystem;

/// <summary>
/// One skill button of a hero's battle panel (HeroController.Ctrl_Skill_1/2). It knows the
/// hero's skill and decides whether it may be used: not while blocked (tutorial), cooling down,
/// or, for a defender's skill, while the defenders' shared gauge holds less than the skill's SP.
/// Clicking reserves the skill (IsReserved) until the player picks where to use it; using it
/// starts its cooldown and, for a defender's skill, spends its SP.
/// </summary>
public class SkillController : MonoBehaviour
{
    [HideInInspector]
    public int SkillIndex;
    [HideInInspector]
    public short SlotNumber;
    [HideInInspector]
    public bool IsDefenderSkill = false;
    [HideInInspector]
    public bool IsReserved = false;

    [HideInInspector]
    public int mHeroIndex;
    [HideInInspector]
    public int mHeroLevel;
    [HideInInspector]
    public int mHeroGrade;
    [HideInInspector]
    public int mHeroTranscendenceLevel;
    [HideInInspector]
    public int mHeroGemAtkPoint;

    [HideInInspector]
    public HeroController OwnerController;
    [HideInInspector]
    public TBL.WD_Skill.SkillRange.Values Skill_Range;

    /// <summary>Shows the cooldown left, filled 1 while cooling down and 0 when ready.</summary>
    public UISprite Spr_CoolTime;
    public UILabel Label_CoolTime;

    private HeroUnit mOwnerHero;
    private TBL.WD_Skill.SkillBase.Values mSkillBase;
    private bool mBlocked = false;
    private bool mForceEnable = false;
    private float mCoolTime = 0.0f;
    private float mCoolTimeLeft = 0.0f;
    private bool mUsedForAutoMode = false;

    /// <summary>Sets the button up for one skill of a hero (a defender's skill when bDefender).</summary>
    public void SettingData(HeroController kOwner, HeroUnit kHero, int iSkillIndex, short sSlotNumber, bool bDefender)
    {
        OwnerController = kOwner;
        mOwnerHero = kHero;
        SkillIndex = iSkillIndex;
        SlotNumber = sSlotNumber;
        IsDefenderSkill = bDefender;
        IsReserved = false;
        mBlocked = false;
        mForceEnable = false;
        mCoolTimeLeft = 0.0f;

        if (kHero != null)
        {
            mHeroIndex = kHero.TableIndex;
            mHeroLevel = kHero.Level;
            mHeroGrade = kHero.Grade;
            mHeroTranscendenceLevel = kHero.Transcendence;
        }

        Skill_Range = TableManager.GetSkillRange(iSkillIndex);
        mSkillBase = TableManager.GetSkillBase(iSkillIndex);
        mCoolTime = mSkillBase != null ? BattleDebugger.Instance.CalculateCooltime(mSkillBase.CoolTime) : 0.0f;
        ShowCoolTime();
    }

    void Update()
    {
        if (mCoolTimeLeft > 0.0f)
        {
            mCoolTimeLeft = Mathf.Max(0.0f, mCoolTimeLeft - Time.deltaTime);
            ShowCoolTime();
        }
    }

    private void ShowCoolTime()
    {
        if (Spr_CoolTime != null)
        {
            Spr_CoolTime.fillAmount = mCoolTime > 0.0f ? mCoolTimeLeft / mCoolTime : 0.0f;
        }

        if (Label_CoolTime != null)
        {
            Label_CoolTime.text = mCoolTimeLeft > 0.0f ? Mathf.CeilToInt(mCoolTimeLeft).ToString() : string.Empty;
        }
    }

    public HeroUnit GetOwnerHero()
    {
        return mOwnerHero;
    }

    public bool IsMatchHeroAndSkillIndex(int iHeroIndex, int iSkillIndex)
    {
        return mHeroIndex == iHeroIndex && SkillIndex == iSkillIndex;
    }

    public SKILL_AREA_TYPE GetSkillAreaType()
    {
        if (Skill_Range == null || Skill_Range.SkillAreaType.Length <= 2)
        {
            return SKILL_AREA_TYPE.SA_MAX;
        }
        return (SKILL_AREA_TYPE)System.Enum.Parse(typeof(SKILL_AREA_TYPE), Skill_Range.SkillAreaType);
    }

    /// <summary>A skill aimed at one enemy, which must be picked.</summary>
    public bool IsOneTargetSkill
    {
        get { return GetSkillAreaType() == SKILL_AREA_TYPE.SA_ONETARGET; }
    }

    public bool IsTargetToEnemy()
    {
        return Skill_Range == null || Skill_Range.TargetType.StartsWith("ATT_ENEMY") || Skill_Range.TargetType == "ATT_ALL";
    }

    public float GetSkillNeedSP()
    {
        return mSkillBase != null ? mSkillBase.Need_SP : 0.0f;
    }

    /// <summary>The tutorial blocks or frees the button.</summary>
    public void SetBlockSkill(bool bBlock)
    {
        mBlocked = bBlock;
    }

    /// <summary>A defender's skill the tutorial lets the player use whatever the checks say.</summary>
    public void SetForceEnableForDefenceSkill()
    {
        mForceEnable = true;
        mCoolTimeLeft = 0.0f;
        ShowCoolTime();
    }

    /// <summary>Cooled down, and, for a defender's skill, affordable.</summary>
    public bool IsUsableSkill()
    {
        if (SkillIndex <= 0)
        {
            return false;
        }

        if (mForceEnable)
        {
            return true;
        }

        if (mCoolTimeLeft > 0.0f)
        {
            return false;
        }

        if (IsDefenderSkill && GameData.Instance.CurrentDefenderSkillGauge < GetSkillNeedSP())
        {
            return false;
        }

        if (!IsDefenderSkill && mOwnerHero != null && mOwnerHero.IsSkillCoolTimeByIndex(SkillIndex))
        {
            return false;
        }

        return true;
    }

    /// <summary>Whether the skill goes with the hero's next order.</summary>
    public bool IsEnableToUse
    {
        get { return IsReserved && IsUsableSkill(); }
    }

    /// <summary>The button reacts to a click: not blocked, usable and its hero alive.</summary>
    public bool IsEnableToClick()
    {
        if (mBlocked || !IsUsableSkill())
        {
            return false;
        }

        return IsDefenderSkill || (mOwnerHero != null && mOwnerHero.IsAlive());
    }

    public void Reserve(bool bReserve)
    {
        IsReserved = bReserve;
    }

    /// <summary>
    /// Whether an order on kTarget uses this skill: it must be reserved and usable, and aimed at
    /// the right side. A skill aimed at enemies is not used on an ally and the other way round.
    /// </summary>
    public void CheckReserveSkill(Entity kTarget, out bool bReserveSkill)
    {
        bReserveSkill = IsEnableToUse;
        if (bReserveSkill && kTarget != null && mOwnerHero != null)
        {
            bool bEnemy = kTarget.Team != mOwnerHero.Team;
            if (bEnemy != IsTargetToEnemy())
            {
                bReserveSkill = false;
            }
        }
    }

    public void CheckReserveSkill(Vector3 kPos, out bool bReserveSkill)
    {
        bReserveSkill = IsEnableToUse;
    }

    /// <summary>
    /// Finds the enemy closest to kPos within the skill's hit area around it. True when the
    /// skill needs no single target or one was found.
    /// </summary>
    public bool CheckFindOneTargetEnemy(Vector3 kPos, ref Entity kTarget)
    {
        if (!IsOneTargetSkill)
        {
            return true;
        }

        float fArea = Skill_Range != null ? Mathf.Max(1.0f, Skill_Range.HitArea) : 1.0f;
        Entity kBest = null;
        float fBest = float.MaxValue;
        for (int i = 0; i < EntityMaster.Instance.UpdateHittableEntities.size; ++i)
        {
            Entity kEntity = EntityMaster.Instance.UpdateHittableEntities[i];
            if (kEntity == null || !kEntity.IsAlive() || !kEntity.IsHittable || kEntity.IsEntityIllusion())
            {
                continue;
            }

            if (mOwnerHero != null && kEntity.Team == mOwnerHero.Team)
            {
                continue;
            }

            Vector3 kDelta = kEntity.GetPosition() - kPos;
            kDelta.y = 0.0f;
            float fDistance = kDelta.magnitude - kEntity.Size;
            if (fDistance <= fArea && fDistance < fBest)
            {
                fBest = fDistance;
                kBest = kEntity;
            }
        }

        kTarget = kBest;
        return kBest != null;
    }

    /// <summary>A defender's skill may land on kTarget's side and within the map.</summary>
    public bool CheckUsableDefenceSkill(Entity kTarget, Vector3 kPos)
    {
        if (!IsUsableSkill())
        {
            return false;
        }

        if (kTarget != null && mOwnerHero == null && IsTargetToEnemy() && kTarget.Team == TeamType.Defender)
        {
            return false;
        }

        return CheckUsableDefenceSkill(kPos);
    }

    public bool CheckUsableDefenceSkill(Vector3 kPos)
    {
        return IsUsableSkill() && (TileLayerHelper.Instance == null || TileLayerHelper.Instance.PtInRect(kPos));
    }

    /// <summary>The skill was used: its cooldown starts and a defender's skill spends its SP.</summary>
    public void ProcessAfterUsedSkill()
    {
        IsReserved = false;
        mForceEnable = false;
        mCoolTimeLeft = mCoolTime;
        ShowCoolTime();

        if (IsDefenderSkill)
        {
            GameData.Instance.CurrentDefenderSkillGauge = Mathf.Max(0.0f, GameData.Instance.CurrentDefenderSkillGauge - GetSkillNeedSP());
        }
    }

    /// <summary>The hero used the skill on its own (auto mode): the button stops waiting for it.</summary>
    public void OnUsedSkillForAutoMode()
    {
        mUsedForAutoMode = true;
        IsReserved = false;
    }

    public bool IsUsedForAutoMode()
    {
        return mUsedForAutoMode;
    }
}
