using System;
using System.Collections.Generic;
using UnityEngine;
using EntitySystem;
using GameCore;

/// <summary>
/// A battle unit: a soldier or a hero. It carries the unit's level, grade and transcendence, its
/// skills (two base attacks and three slot skills), its model resources and animations, and the
/// two behaviours every unit has: it takes hits (HittableBehavior) and, when IsMovable, walks the
/// grid (GridPathFinderBehavior). SoldierUnit holds the battle logic.
/// </summary>
public class DefaultUnit : Entity
{
    [HideInInspector]
    public int Level = 1;
    [HideInInspector]
    public int Grade = 1;
    [HideInInspector]
    public int Transcendence = 0;
    [HideInInspector]
    public int Group = 0;

    public eUnitType UnitType;

    public bool IsHero = false;
    [HideInInspector]
    public bool IsIllusion = false;
    public bool IsMovable = true;
    /// <summary>The unit is leaving the field: no spawn, walk or death visuals.</summary>
    [HideInInspector]
    public bool IsGetOut = false;
    [HideInInspector]
    public bool ApplyDestroyRate = true;

    public UnitAnimation Animations = new UnitAnimation();
    public GameObject AnimationParent;
    public UnitResource UnitResources = new UnitResource();
    [NonSerialized]
    public BuffEffect[] BuffEffectList = new BuffEffect[0];

    [HideInInspector]
    [NonSerialized]
    public HitableBehavior HittableBehavior;
    [HideInInspector]
    [NonSerialized]
    public GridPathfinderBehavior GridPathFinderBehavior;

    public Skill BaseSkill = new Skill();
    public Skill BaseSkill2 = new Skill();
    public Skill Skill01 = new Skill();
    public Skill Skill02 = new Skill();
    public Skill Skill03 = new Skill();
    [NonSerialized]
    public List<Skill> SkillList = new List<Skill>();

    private GameObject mModificationInst;

    /// <summary>The number the server knows the unit by in a battle.</summary>
    public int Index
    {
        get { return (int)UniqueKey; }
    }

    #region Life cycle
    /// <summary>
    /// Skills are loaded and listed before the behaviours are made, so subclasses that add skills
    /// of their own do so before calling here.
    /// </summary>
    protected override void Awake2()
    {
        LoadSkillResources(BaseSkill);
        LoadSkillResources(BaseSkill2);
        LoadSkillResources(Skill01);
        LoadSkillResources(Skill02);
        LoadSkillResources(Skill03);

        BaseSkill.IsBaseSkill = true;
        BaseSkill2.IsBaseSkill = true;

        SkillList.Clear();
        AddToSkillList(BaseSkill);
        AddToSkillList(BaseSkill2);
        AddToSkillList(Skill01);
        AddToSkillList(Skill02);
        AddToSkillList(Skill03);

        base.Awake2();

        if (IsHittable)
        {
            HittableBehavior = AddBehavior<HitableBehavior>();
        }

        if (IsMovable)
        {
            GridPathFinderBehavior = AddBehavior<GridPathfinderBehavior>();
        }
    }

    private void AddToSkillList(Skill kSkill)
    {
        if (kSkill != null && kSkill.Clip != null && !SkillList.Contains(kSkill))
        {
            SkillList.Add(kSkill);
        }
    }

    /// <summary>Loads the skill assets that the prefab names only by path.</summary>
    protected static void LoadSkillResources(Skill kSkill)
    {
        if (kSkill == null)
        {
            return;
        }

        LoadEffectResources(kSkill.SkillStartEffect);
        LoadEffectResources(kSkill.SkillCastingEffect);
        LoadEffectResources(kSkill.SkillEndEffect);
        LoadEffectResources(kSkill.HitEffect);

        if (kSkill.Bullet == null && !string.IsNullOrEmpty(kSkill.Bullet_path))
        {
            kSkill.Bullet = BundleResources.Load(kSkill.Bullet_path) as GameObject;
        }
    }

    private static void LoadEffectResources(EffectInfo kInfo)
    {
        if (kInfo == null)
        {
            return;
        }

        if (kInfo.Prefab == null && !string.IsNullOrEmpty(kInfo.Prefab_path))
        {
            kInfo.Prefab = BundleResources.Load(kInfo.Prefab_path) as GameObject;
        }

        if (kInfo.Clip == null && !string.IsNullOrEmpty(kInfo.Clip_path))
        {
            kInfo.Clip = BundleResources.Load(kInfo.Clip_path) as AudioClip;
        }
    }

    public override void Initialize()
    {
        base.Initialize();
        IsGetOut = false;
        if (HittableBehavior != null)
        {
            HittableBehavior.HittedEntities.Clear();
        }
    }

    protected override void Dispose(bool disposing)
    {
        HittableBehavior = null;
        GridPathFinderBehavior = null;
        base.Dispose(disposing);
    }
    #endregion

    #region Queries
    public override bool IsEntityIllusion()
    {
        return IsIllusion;
    }

    public override bool IsEnableToMove()
    {
        return IsMovable && BuffList.IsMovable();
    }

    /// <summary>The latest living unit that hit this one.</summary>
    public Entity GetHittedEntity()
    {
        return HittableBehavior != null ? HittableBehavior.GetLastHittedEntity() : null;
    }

    public virtual float GetAnimationPlayTime(Skill usedSkill)
    {
        if (usedSkill == null || usedSkill.Clip == null)
        {
            return 0.0f;
        }
        return FixedFloat.Create(usedSkill.Clip.length * GetAtkAniRate(usedSkill)).ToFloat();
    }

    /// <summary>How far from its guard post the unit's AI looks; 0 means no limit.</summary>
    public virtual float GetAIRange()
    {
        return 0.0f;
    }

    public virtual float GetMoveAniRate()
    {
        return 1.0f;
    }

    /// <summary>Population the unit takes.</summary>
    public virtual int GetPopPoint()
    {
        return 0;
    }

    public virtual bool IsAtkTargetIncludeSelf()
    {
        return false;
    }

    public virtual bool CheckIgnoreDamage(float fDamage)
    {
        return false;
    }

    /// <summary>Where to stand to hit kTarget.</summary>
    public virtual Vector3 FindHittablePosition(Entity kTarget)
    {
        return kTarget != null ? kTarget.GetPosition() : GetPosition();
    }
    #endregion

    #region Commands
    public virtual void CommandMoveTo(Vector3 kMovePosition, Vector3 kSkillPosition, int iSkillIndex, Vector3 kDirection)
    {
    }

    public virtual void CommandAttack(HitableBehavior target, int iSkillIndex, Vector3 kDirection)
    {
    }

    public override void SetReduceCoolTime(int iTime)
    {
        for (int i = 0; i < SkillList.Count; ++i)
        {
            if (SkillList[i].SkillEnableTime > 0.0f)
            {
                SkillList[i].SkillEnableTime = Mathf.Max(0.0f, SkillList[i].SkillEnableTime - iTime);
            }
        }
    }

    /// <summary>
    /// Brings a unit back after death when a rebirth buff left a positive rate: it gets that
    /// share of its max HP (at least 1) and the rebirth buffs are used up.
    /// </summary>
    public bool DoCheckRebirth(float fRebirthHPRate)
    {
        if (fRebirthHPRate <= 0.0f)
        {
            return false;
        }

        SetCurHP(Mathf.Max(1, (int)(GetMaxHP() * fRebirthHPRate)));
        BuffList.ClearRebirthHPRate();
        return true;
    }
    #endregion

    #region Visuals
    public virtual void ChangeMaterialByLevel(int iLevel)
    {
    }

    protected virtual void CheckCalculateTargetRenderer()
    {
    }

    public virtual void OnSelectMark()
    {
    }

    public virtual void FadeOut(float fTime)
    {
        UnitFadeController kFade = GetComponent<UnitFadeController>();
        if (kFade != null)
        {
            kFade.SetFadeOut(fTime);
        }
    }

    /// <summary>Hides the unit's own model and shows the given one in its place.</summary>
    protected virtual void ChangeModelToModification(GameObject Prefab_Modification)
    {
        if (Prefab_Modification == null || mModificationInst != null)
        {
            return;
        }

        SetModelVisible(false);
        mModificationInst = Instantiate(Prefab_Modification) as GameObject;
        if (mModificationInst != null)
        {
            mModificationInst.transform.parent = OwnerTransform;
            mModificationInst.transform.localPosition = Vector3.zero;
            mModificationInst.transform.localRotation = Quaternion.identity;
        }
    }

    protected virtual void ChangeModelToOrigin()
    {
        if (mModificationInst == null)
        {
            return;
        }

        Destroy(mModificationInst);
        mModificationInst = null;
        SetModelVisible(true);
    }

    private void SetModelVisible(bool bVisible)
    {
        Renderer[] kRenderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < kRenderers.Length; ++i)
        {
            kRenderers[i].enabled = bVisible;
        }
    }

    /// <summary>The walk clip follows the move speed and the base attacks the attack speed.</summary>
    protected override void ChangeMoveAndAtkSpeed()
    {
        Animation kAnimation = AnimationParent != null ? AnimationParent.animation : animation;
        if (kAnimation == null)
        {
            return;
        }

        if (Animations.Walk != null && kAnimation[Animations.Walk.name] != null)
        {
            kAnimation[Animations.Walk.name].speed = GetMoveAniRate();
        }

        SetClipSpeed(kAnimation, BaseSkill);
        SetClipSpeed(kAnimation, BaseSkill2);
    }

    private void SetClipSpeed(Animation kAnimation, Skill kSkill)
    {
        if (kSkill == null || kSkill.Clip == null || kAnimation[kSkill.Clip.name] == null)
        {
            return;
        }

        float fRate = GetAtkAniRate(kSkill);
        kAnimation[kSkill.Clip.name].speed = fRate > 0.0f ? 1.0f / fRate : 1.0f;
    }

    public override void OnAddSkillBuff(SkillBuffActive kInfo, bool bCreateEffect)
    {
        base.OnAddSkillBuff(kInfo, bCreateEffect);
        ChangeMoveAndAtkSpeed();

        if (kInfo.Prefab_Modification != null && BuffList.IsModification())
        {
            ChangeModelToModification(kInfo.Prefab_Modification);
        }

        if (bCreateEffect)
        {
            ShowBuffEffect(kInfo.Index.get(), kInfo.IsOwner, ref kInfo.ActiveParticle);
        }
    }

    public override void OnDelSkillBuff(SkillBuffActive kInfo)
    {
        base.OnDelSkillBuff(kInfo);
        ChangeMoveAndAtkSpeed();

        if (!BuffList.IsModification())
        {
            ChangeModelToOrigin();
        }

        HideBuffEffect(ref kInfo.ActiveParticle);
    }

    public override void OnAddBuff(BuffActive kInfo)
    {
        base.OnAddBuff(kInfo);
        ChangeMoveAndAtkSpeed();
        ShowBuffEffect(kInfo.Index.get(), true, ref kInfo.ActiveParticle);
    }

    public override void OnDelBuff(BuffActive kInfo)
    {
        base.OnDelBuff(kInfo);
        ChangeMoveAndAtkSpeed();
        HideBuffEffect(ref kInfo.ActiveParticle);
    }

    /// <summary>
    /// Shows the first configured effect for the buff at the node it names, unless one is
    /// showing already.
    /// </summary>
    private void ShowBuffEffect(int iBuffIndex, bool bOwner, ref GameObject kParticle)
    {
        if (kParticle != null || BuffEffectList == null || EffectManager.Instance == null)
        {
            return;
        }

        for (int i = 0; i < BuffEffectList.Length; ++i)
        {
            BuffEffect kEffect = BuffEffectList[i];
            if (kEffect == null || kEffect.EffInfo == null || !kEffect.BuffIndexes.Contains(iBuffIndex))
            {
                continue;
            }

            EffectNode eNode = bOwner ? kEffect.EffInfo.Node : kEffect.EffInfo.TargetNode;
            kEffect.EffInfo.Parent = GetNode(eNode);
            kParticle = EffectManager.Instance.CreateEffect(kEffect.EffInfo, null, false, bOwner, true);
            return;
        }
    }

    private void HideBuffEffect(ref GameObject kParticle)
    {
        if (kParticle == null)
        {
            return;
        }

        if (MasterPool.Instance != null)
        {
            MasterPool.Instance.Recycle(kParticle);
        }
        else
        {
            Destroy(kParticle);
        }
        kParticle = null;
    }

    public Transform GetNode(EffectNode eNode)
    {
        Transform kNode = null;
        if (eNode == EffectNode.NodeTop) kNode = NodeTop;
        else if (eNode == EffectNode.NodeCenter) kNode = NodeCenter;
        else if (eNode == EffectNode.NodeBottom) kNode = NodeBottom;
        return kNode != null ? kNode : OwnerTransform;
    }

    public override void MakeAnimationLists(ref List<AniAndSndClip> kClipLists)
    {
        base.MakeAnimationLists(ref kClipLists);
        if (Animations.Idle != null) kClipLists.Add(new AniAndSndClip(Animations.Idle, null));
        if (Animations.Walk != null) kClipLists.Add(new AniAndSndClip(Animations.Walk, null));
        if (Animations.Death != null) kClipLists.Add(new AniAndSndClip(Animations.Death, null));
    }
    #endregion
}

/// <summary>A unit spawned by a defence building or skill; it is not counted as a kill.</summary>
public class DefenceUnit : DefaultUnit
{
}
